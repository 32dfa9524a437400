using UnityEngine;

public class LevelsLangSystem : MonoBehaviour
{
    public static string[][] texts = new string[2][];

    // Only entry 22, the caption before the count of continues, is read.
    string[] RusWords = { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "Продолжений: " };
    string[] EngWords = { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "Continues: " };

    void Awake()
    {
        texts[0] = RusWords;
        texts[1] = EngWords;
    }
}
