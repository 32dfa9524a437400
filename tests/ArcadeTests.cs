// The arcade's jobs (A1-A6 of jobs.md), each started as the player starts it: the arcade reached
// from the menu, the tool pressed and dragged, a contact made by placing a trap or bonus where the
// balloon is, the lose panel's handlers clicked.
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;
using Xunit;

public class ArcadeTests : GameTest
{
    // From the menu, once it has started, to the arcade, which starts on the next frame. The seed
    // is set again so that the arcade's fireballs and traps don't depend on the menu's draws.
    static string Play(params string[] lines)
    {
        Run("wait 1");
        Random.InitState(7);
        return Run(new[] { "click MenuUI.LoadLevel 2" }.Concat(lines).ToArray());
    }

    // Runs frames until the condition holds, for at most a minute of game time.
    static void Until(System.Func<bool> done)
    {
        for (int i = 0; i < 3000 && !done(); i++) StandInHost.Frame();
        Assert.True(done());
    }

    static GameObject Ball => GameObject.FindGameObjectWithTag("Player");
    static SpawnInfinityTraps Traps => Camera.main.GetComponent<SpawnInfinityTraps>();
    static SpawnBonuses Bonuses => Camera.main.GetComponent<SpawnBonuses>();
    static GameObject Tool => Object.FindObjectOfType<PropellerController>().instrum;

    static GameObject Put(GameObject prefab, Vector3 offset)
    {
        return Object.Instantiate(prefab, Ball.transform.position + offset, Quaternion.identity);
    }

    // The screen point where the main camera shows the balloon.
    static string At(GameObject go, float dy = 0)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
        return (int)p.x + " " + (int)(p.y + dy);
    }

    static string Pref(string key)
    {
        return StandInHost.Prefs.Where(p => p.Key == key).Select(p => p.Value).FirstOrDefault();
    }

    // Keeps a sized fireball beside the balloon, its edge touching it but not its flames.
    static void HoldBeside(GameObject fire)
    {
        fire.transform.position = Ball.transform.position + new Vector3(0.75f + fire.GetComponent<Collider>().bounds.extents.x - 0.3f, 0, 0);
    }

    static float HealthFill => Object.FindObjectsOfType<UnityEngine.UI.Image>().First(i => i.name == "HealthLine").fillAmount;

    [Fact]
    public void A1_TheToolsWindBlowsTheRisingBalloonPastFireballsAndTheCameraFollows()
    {
        Play("wait 2");
        float risen = Ball.transform.position.y;
        Assert.InRange(risen, 3, 5);  // 3.5 units a second at most without wind
        string shown = Run("press 540 600", "wait 7", "show");

        float blown = Ball.transform.position.y - risen;
        Assert.InRange(blown, 70, 84);  // the wind holds it near its 12 units a second
        Assert.InRange(Camera.main.transform.position.y - Ball.transform.position.y, 0.5f, 3.6f);
        Assert.Contains("Score: " + Score.score, shown);
        Assert.InRange(Score.score, 5, 7);  // one point per fireball passed, 13 units apart
        Assert.True(Traps.FireBalls.Count > 12);
        Assert.True(GameObject.Find("Walls").transform.childCount > 35 * 2);

        Run("release", "wait 4");
        Assert.InRange(Ball.GetComponent<Rigidbody>().velocity.y, 3, 4.5f);  // back to its own rise
        Assert.NotEmpty(Object.FindObjectsOfType<NeedleEjection>());  // from 7 to 14 s
    }

    // Scheme 1 (no saved choice) moves the tool by the drag's pixels, 12 units a screen width;
    // scheme 0 puts it 2.1 units above the touch. No script of the game saves the choice, so
    // scheme 0 starts from a saved one.
    [Theory]
    [InlineData(1, 0.667f, -8f)]
    [InlineData(0, -3.3952f, -4.69f)]
    public void A1_TheControlSchemeMovesTheTool(int scheme, float x, float belowCamera)
    {
        if (scheme == 0) PlayerPrefs.SetInt("controlSetNum", 0);
        Play("wait 1", "press 300 600", "drag 360 600", "release");
        Assert.Equal(x, Tool.transform.position.x, 2);
        Assert.Equal(belowCamera, Tool.transform.position.y - Camera.main.transform.position.y, 1);
    }

    [Fact]
    public void A1_SevenFireballsPassedInTimeEarnTheSpeedReward()
    {
        string shown = Play("press 540 600", "wait 11", "show");
        Assert.Contains("RewardForSpeedText: WOW! You're so fast!\\nx1", shown);
        Assert.Equal(1, TasksInfinityMode.YSFCountInOneGame);
    }

    // Every 7 points the gap to the next fireball shrinks by 0.5, and the speed reward's time with it.
    [Fact]
    public void A1_TheFireballGapShrinksEverySevenPoints()
    {
        Play("press 540 600");
        Until(() => Score.score >= 6);
        Assert.Equal(13f, Traps.delatbtwfireballs);
        Until(() => Score.score >= 7);
        Assert.Equal(12.5f, Traps.delatbtwfireballs);
        Assert.Equal(12.5f, TasksInfinityMode.timeLimit);
        int before = Traps.FireBalls.Count;
        Until(() => Traps.FireBalls.Count > before);
        float gap = Traps.FireBalls[before].transform.position.y - Traps.FireBalls[before - 1].transform.position.y;
        Assert.Equal(12.5f, gap, 3);
    }

    [Fact]
    public void A1_TheSpinningToolSmashesABirdAndItIsCounted()
    {
        Play("wait 1", "press 540 600");
        Object.Instantiate(Traps.BirdPrefab, Tool.transform.position, Quaternion.identity);
        Run("wait 0.1");
        Assert.Empty(Object.FindObjectsOfType<BirdCtrl>());
        Assert.Equal("1", Pref("KilledBirdCountTotal"));
        Assert.Equal(1, TasksInfinityMode.KilledBirdMaxCountInOneGame);
    }

    // A loss shows the run's score and the best one, which a worse run keeps.
    [Fact]
    public void A2_ALossShowsTheScoreAndKeepsTheBest()
    {
        Play("press 540 600");
        Until(() => Score.score >= 2);
        Put(Traps.BirdPrefab, Vector3.zero);
        string shown = Run("release", "wait 3", "show");
        Assert.Contains("LoseScoreText: your score: 2\\nbest score: 2", shown);
        Assert.DoesNotContain("\nScore: ", "\n" + shown);  // the score label hides
        Assert.Equal("2", Pref("maxScore"));
        Assert.Equal("1", Pref("KilledByBirdTotal"));

        Run("scene Menu");
        Play("wait 1");
        Put(Traps.BirdPrefab, Vector3.zero);
        shown = Run("wait 3", "show");
        Assert.Contains("LoseScoreText: your score: 0\\nbest score: 2", shown);
        Assert.Equal("2", Pref("KilledByBirdTotal"));
    }

    // A needle's edge, a bird, a saw, a cloud's lightning or a fireball's flames end the run.
    [Theory]
    [InlineData("needle", "KilledByNeedleTotal")]
    [InlineData("bird", "KilledByBirdTotal")]
    [InlineData("saw", null)]
    [InlineData("lightning", null)]
    [InlineData("flames", null)]
    public void A2_ATrapEndsTheRun(string trap, string counter)
    {
        Play("wait 1");
        if (trap == "needle") Put(Traps.NeedleGunPrefab.GetComponent<NeedleEjection>().needlePrefab, Vector3.zero).SetActive(true);
        if (trap == "bird") Put(Traps.BirdPrefab, Vector3.zero);
        if (trap == "saw") Put(Traps.SawPrefab, Vector3.zero);
        if (trap == "lightning") Put(Traps.CloudPrefabs[0], new Vector3(2, 2, 0));  // strikes a second later
        if (trap == "flames") Put(Traps.FireBallPrefab, Vector3.zero);
        Run("wait 0.1");
        Assert.Equal(trap == "lightning", Ball != null);

        string shown = Run("wait 4", "show");
        Assert.Null(Ball);
        Assert.True(LoseScript.lose);
        Assert.Contains("LoseScoreText: your score: 0\\nbest score: 0", shown);
        if (counter != null) Assert.Equal("1", Pref(counter));
    }

    // A fireball drains the health for 0.55 s; leaving it before then saves the balloon.
    [Theory]
    [InlineData(0.3f, false)]
    [InlineData(0.6f, true)]
    public void A2_AFireballDrainsHealthUnlessLeftInTime(float seconds, bool lost)
    {
        Play("wait 1");
        GameObject fire = Put(Traps.FireBallPrefab, new Vector3(0, -30, 0));
        Run("wait 0.02");  // its Start sizes it
        string shown = "";
        for (int i = 0; i < Mathf.RoundToInt(seconds / 0.02f) && Ball != null; i++)
        {
            HoldBeside(fire);
            StandInHost.Frame();
            if (HealthFill <= 0.5f && shown == "") shown = Run("show");
        }
        Assert.Contains("Danger: danger!", shown);
        fire.transform.position = new Vector3(0, -100, 0);
        shown = Run("wait 3", "show");

        Assert.Equal(lost, Ball == null);
        Assert.Equal(lost, shown.Contains("LoseScoreText"));
        Assert.Equal(lost ? "1" : null, Pref("KilledByFireballTotal"));
        Assert.DoesNotContain("Danger", shown);
        if (!lost) Assert.Equal(1f, HealthFill);
    }

    [Fact]
    public void A3_TheKickBonusIsCountedAndSaved()
    {
        Play("wait 1");
        Put(Bonuses.BallKickBonPrefab, Vector3.zero);
        Assert.Contains("BonText: You got a bonus!!!", Run("wait 0.1", "show"));
        Assert.Equal("1", Pref("BallKickBonusCount"));
        Assert.DoesNotContain(Object.FindObjectsOfType<Collider>(), c => c.tag == "BallKickBonus");
        Assert.Contains("BonText: \n", Run("wait 2", "show"));
    }

    // The shield bursts fireballs for 16 s while its bar shrinks; only the plain fireballs stay.
    [Theory]
    [InlineData(15.8f, true)]
    [InlineData(16.2f, false)]
    public void A3_TheFireballKillShieldLasts16Seconds(float seconds, bool shielded)
    {
        Play("wait 1");
        Put(Bonuses.FireballKillBonPrefab, Vector3.zero);
        string shown = Run("wait 8", "show");
        Assert.Contains("BonText: \n", shown);
        Assert.Contains("ArmorLabel: Armor", shown);
        Assert.Equal(540, GameObject.Find("ArmorLine").GetComponent<RectTransform>().sizeDelta.x, 0);

        Run("wait " + (seconds - 8.02f));
        GameObject plain = Put(Traps.FireBallPrefab, new Vector3(0, -30, 0));
        Run("wait 0.02");
        GameObject other = Put(Traps.FireBall2Prefab, Vector3.zero);
        plain.transform.position = Ball.transform.position;
        shown = Run("wait 0.1", "show");

        Assert.Equal(shielded, shown.Contains("ArmorLabel"));
        Assert.Equal(shielded, other == null);
        Assert.True(plain != null);
        Assert.Equal(shielded, Ball != null);
    }

    // A saved kick bonus makes the balloon wait; a drag down on it and a release launch it upwards.
    [Fact]
    public void A4_DraggingOnTheWaitingBalloonLaunchesItAndSpendsABonus()
    {
        Play("wait 1");
        Put(Bonuses.BallKickBonPrefab, Vector3.zero);
        Run("wait 0.1", "scene Menu");
        string shown = Play("wait 1", "show");
        Assert.Equal(Vector3.zero, Ball.transform.position);
        Assert.Contains("DontTouchText: you have kickbonuses: 1", shown);
        Assert.NotNull(GameObject.Find("KickTutor"));

        Run("press " + At(Ball), "drag " + At(Ball, -100), "drag " + At(Ball, -200));
        Assert.NotNull(GameObject.Find("DragPoints"));
        Assert.Null(GameObject.Find("KickTutor"));
        shown = Run("release", "show");
        Assert.InRange(Ball.GetComponent<Rigidbody>().velocity.y, 9, 20);
        Assert.Equal("0", Pref("BallKickBonusCount"));
        Assert.Contains("DontTouchText: don't touch for earn!", shown);
        Assert.Null(GameObject.Find("DragPoints"));
        Assert.DoesNotContain("DontTouchText", Run("wait 5", "show"));  // slowed to its own rise
    }

    // A crystal is collected by a tap, the pressed tool or the balloon, once, and flies to it.
    [Theory]
    [InlineData("tap")]
    [InlineData("tool")]
    [InlineData("balloon")]
    public void A5_ACrystalIsCollectedOnceAndFliesToTheBalloon(string how)
    {
        Play("wait 1");
        if (how == "tool") Run("press 540 600");
        Vector3 at = how == "tap" ? new Vector3(3, 5, 0) : how == "tool" ? Tool.transform.position - Ball.transform.position : Vector3.up;
        GameObject cristal = Put(Traps.CristalPrefab, at);
        if (how == "tap") Run("tap Cristal(Clone)");
        else Run("wait 0.02");

        Assert.Contains("PlusCristalsText: +1", Run("show"));
        Assert.Equal("1", Pref("intCristals"));
        Assert.Equal(1, BallContact.CoinsInOneGame);
        Assert.True(cristal.GetComponent<CristalScript>().move);
        if (how == "tool") Run("release");  // the wind would keep the balloon ahead of it
        Run("wait 1.5");
        Assert.True(cristal == null);
        Assert.Equal("1", Pref("intCristals"));
    }

    // After a loss a video continues the run: the balloon back below the camera, 3 s of armour.
    [Fact]
    public void A6_AVideoContinuesTheRunOnce()
    {
        Play("wait 1");
        Put(Traps.BirdPrefab, Vector3.zero);
        Assert.Contains("ContinueLabel: Continue", Run("wait 3", "show"));
        Object.Instantiate(Traps.blackWalls[0], Camera.main.transform.position, Quaternion.identity);

        string shown = Run("click GameContinue.ContinueGameButton", "show");
        Assert.False(LoseScript.lose);
        Assert.True(GameContinue.armor);
        Assert.Equal(Camera.main.transform.position.y - 6, Ball.transform.position.y, 0);
        Assert.Empty(Object.FindObjectsOfType<blackWallCtrl>());
        Assert.Contains("\nScore: 0", "\n" + shown);
        Assert.Contains("ArmorLabel: Armor", shown);
        Assert.DoesNotContain("ContinueLabel", shown);

        Run("wait 3.1");
        Assert.False(GameContinue.armor);
        Assert.Null(GameObject.Find("LosePanel"));
        Put(Traps.BirdPrefab, Vector3.zero);
        Assert.DoesNotContain("ContinueLabel", Run("wait 3", "show"));
        Assert.True(LoseScript.lose);
    }

    // The armour after a continue shields the balloon for 3 s.
    [Theory]
    [InlineData(2.9f, true)]
    [InlineData(3.1f, false)]
    public void A6_TheArmourAfterAContinueLasts3Seconds(float seconds, bool shielded)
    {
        Play("wait 1");
        Put(Traps.SawPrefab, Vector3.zero);
        Run("wait 3", "click GameContinue.ContinueGameButton", "wait " + (seconds - 0.02f));
        Put(Traps.SawPrefab, Vector3.zero);
        Run("wait 0.1");
        Assert.Equal(shielded, Ball != null);
    }

    // A loss by a fireball's flames ends the drain that fireball started and hides its warning:
    // the continued run goes on.
    [Fact]
    public void A6_AContinueAfterTheFlamesStartsNoDrain()
    {
        Play("wait 1");
        GameObject fire = Put(Traps.FireBallPrefab, new Vector3(0, -30, 0));
        Run("wait 0.02");
        Until(() => { HoldBeside(fire); return HealthFill <= 0.5f; });
        Assert.Contains("Danger: danger!", Run("show"));
        fire.transform.position = Ball.transform.position;
        Assert.DoesNotContain("Danger", Run("wait 3", "show"));
        Assert.DoesNotContain("Danger", Run("click GameContinue.ContinueGameButton", "wait 1", "show"));
        Assert.NotNull(Ball);
        Assert.False(BallContact.LoseTimerGO);
    }

    // The saws restarted by a continue keep coming after the armour ends.
    [Fact]
    public void A6_SawsKeepComingAfterAContinue()
    {
        Play("wait 1");
        Put(Traps.BirdPrefab, Vector3.zero);
        Run("wait 3", "click GameContinue.ContinueGameButton", "wait 3.1");
        foreach (Saw saw in Object.FindObjectsOfType<Saw>()) Object.Destroy(saw.gameObject);
        bool sawCame = false;
        for (int i = 0; i < 600 && !sawCame; i++)
        {
            StandInHost.Frame();
            sawCame = Object.FindObjectsOfType<Saw>().Length > 0;
        }
        Assert.True(sawCame);
    }

    [Fact]
    public void A6_CollectX2AddsTheRunsCrystalsAgain()
    {
        Play("wait 1");
        Put(Traps.CristalPrefab, Vector3.zero);
        Run("wait 0.5");
        Put(Traps.BirdPrefab, Vector3.zero);
        Assert.Contains("CollectX2Label: Collect X2", Run("wait 3", "show"));
        Assert.Equal("1", Pref("intCristals"));

        string shown = Run("click GameContinue.CollectX2Button", "show");
        Assert.Equal("2", Pref("intCristals"));
        Assert.DoesNotContain("CollectX2Label", shown);
        Run("wait 1.1");
        Assert.NotNull(GameObject.Find("CoinsParticle(Clone)"));
        Assert.DoesNotContain("CollectX2Label", Run("wait 1", "show"));
    }
}
