// The level scenes' jobs (L1-L3) and the rules they rest on, each level opened from the menu's
// buttons through the Preloader, as the player opens it.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The level classes keep static state (lastCheckPointNum, CanMove, LevelsStarsCount,
/// UnlockedLevels) that outlives a scene, and the assembly attribute in GameTest keeps tests from
/// running side by side, so each test reads only what its own run set.
/// </summary>
public class LevelTests : GameTest
{
    /// <summary>
    /// Sets the language to English first, because L2 and the continue tests match English panel
    /// text. It then loads scene 3 + level, so level 0 loads index 3 and Open(1) loads index 4. The
    /// 0.1 s wait lets the load take effect before the lookups that follow.
    /// </summary>
    static void Open(int level = 0)
    {
        Run("click MyLangSystem.SwitchToEng", "click MenuUI.SetLevelNum " + level, "click MenuUI.LoadLevel " + (3 + level), "wait 0.1");
    }

    /// <summary>
    /// These accessors are expression-bodied, so each use runs a fresh lookup. After a reload they
    /// reach the new scene's objects instead of keeping references to destroyed ones.
    /// </summary>
    static GameObject Balloon => Camera.main.GetComponent<LMCameraMove>().balloon.gameObject;
    static GameObject LosePanel => Camera.main.GetComponent<LMLoseScript>().LosePanel;
    static LMContinueGame ContinueGame => LosePanel.GetComponent<LMContinueGame>();
    static WinScript Win => Object.FindObjectOfType<WinScript>();

    // A tap below the balloon: its wind and the balloon's lift carry it past the checkpoint.
    static void PassCheckpoint()
    {
        // The 1.6 s wait is part of the step: callers check the checkpoint text and
        // lastCheckPointNum straight after it, with no wait of their own.
        Run("press 560 700", "release", "wait 1.6");
    }

    // Brings the needle onto the balloon, takes it back, and waits for the lose panel.
    static void Prick()
    {
        Transform needle = GameObject.Find("Needle").transform;
        // The needle's scene position is saved so it can be put back once the hit has happened.
        Vector3 home = needle.position;
        needle.position = Balloon.transform.position;
        // The needle sits on the balloon for one 0.1 s wait, long enough for the contact to
        // register.
        Run("wait 0.1");
        // Putting the needle back before the long wait means a later Prick, or the balloon's
        // restart at the checkpoint, finds the needle where the scene placed it.
        needle.position = home;
        // The hit (0.1 s) plus this wait give 3 s in all, after which callers expect the lose
        // panel to be up.
        Run("wait 2.9");
    }

    [Fact]
    public void L1_TheChosenBalloonWaitsThenATapBlowsItUpWithTheCameraWithinBounds()
    {
        // The constructor has already loaded Menu with cleared prefs, so the menu scene is loaded
        // again on the next line to make it read ballNum 2.
        PlayerPrefs.SetInt("ballNum", 2);
        Run("scene Menu");
        Open();
        GameObject[] balls = Camera.main.GetComponent<BallManager>().balls;
        // Collects the indexes of all active balls and requires exactly { 2 }, so the saved choice
        // is the only balloon shown.
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, balls.Length).Where(i => balls[i].activeSelf));
        // The start positions of the saw and bird are kept so that the checks after the wait can
        // show they move while the balloon stays at the origin.
        Vector3 saw = GameObject.Find("Saw").transform.position, bird = GameObject.Find("Bird").transform.position;

        Run("wait 1.2");
        LMTutorScript tutor = Object.FindObjectOfType<LMTutorScript>();
        Assert.Same(tutor.fingState[1], tutor.GetComponent<Image>().sprite);
        Assert.NotNull(GameObject.Find("ToolAdded(Clone)"));
        Assert.Equal(Vector3.zero, Balloon.transform.position);
        Assert.NotEqual(saw, GameObject.Find("Saw").transform.position);
        Assert.NotEqual(bird, GameObject.Find("Bird").transform.position);

        // Tapping at 560 700 spawns the propeller. The dot product above 0.999 means its forward
        // points at the origin, where the balloon waits, to within about 2.6 degrees.
        Run("press 560 700", "release");
        Transform propeller = GameObject.Find("Propeller(Clone)").transform;
        Assert.True(Vector3.Dot(propeller.forward, -propeller.position.normalized) > 0.999f);
        Run("wait 1");
        Assert.True(Balloon.transform.position.y > 3);
        Vector3 camera = Camera.main.transform.position;
        // After 1 s the camera is following but still below the balloon, and not under 0.5.
        Assert.InRange(camera.y, 0.5f, Balloon.transform.position.y);

        Run("wait 4");
        camera = Camera.main.transform.position;
        // After 5 s in all the camera's y is 20 to three decimals, while the balloon has gone past
        // 20. That shows the camera stops at an upper bound, and its x stays within ±3.
        Assert.Equal(20, camera.y, 3);
        Assert.InRange(camera.x, -3, 3);
        Assert.True(Balloon.transform.position.y > 20);
    }

    [Theory]
    [InlineData(300, 960)]
    [InlineData(780, 960)]
    [InlineData(560, 1220)]
    public void TheWindPushesTheBalloonAwayFromThePropeller(float x, float y)
    {
        Open();
        // The balloon starts at the origin (as L1 checks), so "away" is the direction from the
        // propeller through the balloon. More than 1 unit along it after 1 s means the wind pushed
        // the balloon that way.
        Run("press " + x + " " + y, "release");
        Vector3 away = -GameObject.Find("Propeller(Clone)").transform.position.normalized;
        Run("wait 1");
        Assert.True(Vector3.Dot(Balloon.transform.position, away) > 1);
    }

    [Fact]
    public void L2_AHitAfterTheCheckpointOffersAContinueThatRestartsFromIt()
    {
        Open();
        // Passing the checkpoint sets lastCheckPointNum to 0. Without it, the value stays -1 and
        // no continue is offered (see the trap test below).
        PassCheckpoint();
        GameObject checkpointText = Balloon.GetComponent<LMBallContact>().checkpointText.gameObject;
        Assert.True(checkpointText.activeSelf);
        Assert.Equal(0, LMBallContact.lastCheckPointNum);

        Prick();
        Assert.False(Balloon.activeSelf);
        Assert.True(LosePanel.activeSelf);
        // "0/3" is the count of continues already used, which the next test raises one per
        // continue.
        Assert.Contains("ContText: Continues: 0/3", Run("show"));

        Run("click LMContinueGame.ContinueGameButton");
        Assert.False(LosePanel.activeSelf);
        Assert.True(Balloon.activeSelf);
        // After a continue, addPropImg is back at 156, 183, 0 with full alpha.
        Assert.Equal(new Color32(156, 183, 0, 255), (Color32)Object.FindObjectOfType<AddPropeller>().addPropImg.color);
        Vector3 restart = Balloon.transform.position;
        // The balloon restarts within 0.5 units of the Checkpoint. The 1 s wait that follows shows
        // it does not move until a tap, and that tap lifts it more than 3 units.
        Assert.True(Vector3.Distance(restart, GameObject.Find("Checkpoint").transform.position) < 0.5f);
        Run("wait 1");
        Assert.Equal(restart, Balloon.transform.position);

        Run("press 560 700", "release", "wait 1");
        Assert.True(Balloon.transform.position.y > restart.y + 3);
    }

    // The trap is moved so that its harmful part (the lightning under the cloud, the ejector's
    // barrel where its needles come out) lies on the waiting balloon.
    [Theory]
    [InlineData("Saw", null)]
    [InlineData("Needle", null)]
    [InlineData("Bird", null)]
    [InlineData("Cloud", "Lightning")]
    [InlineData("NeedleEjector", "Barrel")]
    public void L2_AnyTrapEndsTheTryButNoContinueIsOfferedBeforeTheCheckpoint(string trap, string part)
    {
        Open();
        Transform trapTransform = GameObject.Find(trap).transform;
        Transform edge = part == null ? trapTransform : trapTransform.Find(part);
        // Shifts the whole trap by the offset from its harmful part to the balloon. For Saw,
        // Needle and Bird the part is the trap itself, so the trap's own position lands on the
        // balloon.
        trapTransform.position += Balloon.transform.position - edge.position;
        Run("wait 7");
        Assert.False(Balloon.activeSelf);
        Assert.True(LosePanel.activeSelf);
        Assert.False(ContinueGame.ContPanel.activeSelf);
        // -1 means no checkpoint was passed, which is why ContPanel stays hidden while the lose
        // panel shows.
        Assert.Equal(-1, LMBallContact.lastCheckPointNum);
    }

    [Fact]
    public void ABirdHitByTheBalloonFallsApart()
    {
        Open();
        GameObject bird = GameObject.Find("Bird");
        // The first five children are taken before the hit, because the bird object is destroyed
        // by it.
        GameObject[] parts = Enumerable.Range(0, 5).Select(i => bird.transform.GetChild(i).gameObject).ToArray();
        bird.transform.position = Balloon.transform.position;
        Run("wait 0.1");
        // Uses == rather than Assert.Null because Unity's overloaded equality reports a destroyed
        // object as null. The parts survive, detached and each given a Rigidbody.
        Assert.True(bird == null);
        Assert.All(parts, part => Assert.Null(part.transform.parent));
        Assert.All(parts, part => Assert.NotNull(part.GetComponent<Rigidbody>()));
    }

    [Fact]
    public void ALevelOffersThreeContinuesAtMost()
    {
        Open();
        PassCheckpoint();
        // Each round uses up one continue. Round i shows i/3 before its continue is clicked, so
        // after the third continue the fourth Prick leaves only the lose panel without ContPanel.
        for (int i = 0; i < 3; i++)
        {
            Prick();
            Assert.Contains("ContText: Continues: " + i + "/3", Run("show"));
            Run("click LMContinueGame.ContinueGameButton");
        }
        Prick();
        Assert.True(LosePanel.activeSelf);
        Assert.False(ContinueGame.ContPanel.activeSelf);
    }

    [Fact]
    public void TheContinueOfferExpiresAfterItsLoaderFills()
    {
        Open();
        PassCheckpoint();
        Prick();
        Run("wait 5");
        LMContinueGame offer = ContinueGame;
        // After 5 s on the lose panel exactly five loader images show the filled sprite. After 11
        // s all of them do, and the offer closes while the lose panel stays.
        Assert.Equal(5, offer.loadImgs.Count(image => image.sprite == offer.loadSprites[1]));
        Run("wait 6");
        Assert.All(offer.loadImgs, image => Assert.Same(offer.loadSprites[1], image.sprite));
        Assert.False(offer.ContPanel.activeSelf);
        Assert.True(LosePanel.activeSelf);
    }

    [Fact]
    public void TheWindTrapBlowsTheBalloonAlongItsForward()
    {
        Open();
        Run("press 540 700", "release");
        Transform trap = GameObject.Find("WindTrap").transform;
        // With the trap placed 3 right and 2 above the balloon, the check x < -0.5 after 0.5 s
        // expects the balloon to be pushed to the left, away from the trap's side.
        trap.position = Balloon.transform.position + new Vector3(3, 2, 0);
        Run("wait 0.5");
        Assert.True(Balloon.transform.position.x < -0.5f);
    }

    [Fact]
    public void L3_TheFinishShowsTheWinPanelWithTheStarsSavesThemAndUnlocksTheNextLevel()
    {
        Open();
        // Opening level 0 already saves NewLevel0 as 1, before anything is played.
        Assert.Equal(1, PlayerPrefs.GetInt("NewLevel0"));
        Run("press 560 700", "release", "wait 7");
        WinScript win = Win;
        Assert.True(win.WinPanel.activeSelf);
        // One star earned: the first star shows StarState[1], the second has no sprite. The count
        // is kept both in LevelsStarsCount and in LevStars0.
        Assert.Same(win.StarState[1], win.Stars[0].sprite);
        Assert.Null(win.Stars[1].sprite);
        Assert.Equal(1, StarsManager.LevelsStarsCount[0]);
        Assert.Equal(1, PlayerPrefs.GetInt("LevStars0"));
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevels"));
        Assert.Equal(2, LevelsManager.UnlockedLevels);

        // A tap on the win panel does not re-enable movement; CanMove stays 0.
        Run("press 560 700", "release");
        Assert.Equal(0, LMBallController.CanMove);
    }

    // A level entered after a won one waits for its first tap, its camera panning to TutorEmpty.
    [Fact]
    public void L3_TheLevelAfterAWinWaitsForItsFirstTap()
    {
        Open();
        Run("press 560 700", "release", "wait 7", "scene Menu");
        Open(1);
        LMCameraMove cameraMove = Camera.main.GetComponent<LMCameraMove>();
        // The test turns on tutorMove and gives TutorEmpty a position of (2, 10, 0) itself. After
        // 1 s the camera has passed y 5 and x 1 toward it, while CanMove is still 0.
        cameraMove.tutorMove = true;
        cameraMove.TutorEmpty = new GameObject("TutorEmpty").transform;
        cameraMove.TutorEmpty.position = new Vector3(2, 10, 0);
        Run("wait 1");
        Assert.Equal(0, LMBallController.CanMove);
        Assert.True(Camera.main.transform.position.y > 5);
        Assert.True(Camera.main.transform.position.x > 1);
    }

    [Theory]
    [InlineData(0, 3)]
    [InlineData(14, 15)]
    public void WinningAnOlderOrTheLastLevelUnlocksNothing(int level, int unlocked)
    {
        // (0, 3) replays an older level with three already unlocked; (14, 15) wins level 14,
        // loaded as scene 17. In both cases UnlockedLevels keeps its preset value and the one star
        // is still saved. The Menu reload on the next line makes the menu read it.
        PlayerPrefs.SetInt("UnlockedLevels", unlocked);
        Run("scene Menu");
        Open(level);
        Run("press 560 700", "release", "wait 7");
        Assert.True(Win.WinPanel.activeSelf);
        Assert.Equal(unlocked, PlayerPrefs.GetInt("UnlockedLevels"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevStars" + level));
    }
}
