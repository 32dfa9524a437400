/// <summary>
/// Holds the current level's number, which StarsManager and LMBallContact use as an array index.
/// </summary>
public class LevelSystem
{
    public static int LevelNum;
}
