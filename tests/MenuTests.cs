// The menu's jobs (M1-M10 of jobs.md), played through the menu's buttons, taps and drags.
using System;
using System.Globalization;
using System.Linq;
using AppodealAds.Unity.Android;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : GameTest
{
    /// <summary>
    /// The '|' separators are split apart by Do. Shop alone leaves the tools list showing, which is
    /// why tool tests scroll right after it, while the two tabs switch to panel 1 (balloons) or 2
    /// (locations).
    /// </summary>
    const string Shop = "click MenuUI.OpenPanel|";
    const string BalloonsTab = Shop + "click InstrumentManager.panelChoose 1|";
    const string LocationsTab = Shop + "click InstrumentManager.panelChoose 2|";

    // Plays commands; each may hold several, separated by '|'.
    static string Do(params string[] commands)
    {
        // Flattens every argument into single commands, so Do(BalloonsTab + "tap X") runs three
        // clicks and a tap in order. It returns the printed output of all of them together.
        return Run(commands.SelectMany(c => c.Split('|')).ToArray());
    }

    // Drags the open shop list by that many items to the left.
    static string Scroll(int items)
    {
        // Presses at x 940 and drags left by ItemSpacing per item. A negative count drags right,
        // as Scroll(-1) does to step back to the previous item.
        return "press 940 960|drag " + (940 - MenuScene.ItemSpacing * items) + " 960|release";
    }

    static bool Shown(string name)
    {
        // GameObject.Find skips inactive objects, so Shown is false both for hidden panels and for
        // absent ones.
        return GameObject.Find(name) != null;
    }

    static string TextOf(string name)
    {
        // Needs the object to be active. A hidden or missing name makes GameObject.Find return
        // null and the call throw.
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    // The player closes the game and opens it again: the saved prefs stay, all else starts anew.
    static void Restart()
    {
        // Errors from the run so far are asserted before the host is reset.
        Assert.Empty(StandInHost.Errors);
        string prefs = StandInHost.PrefsPath;
        StandInHost.Reset();
        // The prefs path is carried over so the reopened game reads the same file. Unlike the
        // constructor, prefs are not deleted, the seed is not reset and no frame is run here.
        StandInHost.PrefsPath = prefs;
        Scenes.Register();
        SceneManager.LoadScene("Menu");
    }

    // A gift whose countdown ran out while the game was closed.
    static void RestartWithGiftDue()
    {
        // The short wait runs the menu first, so the back-dated LastSession set next is written
        // after the menu's own frames.
        Do("wait 0.1");
        // Nine hours back is more than the 8 h (28800 s) countdown the gift tests see on a fresh
        // start, so the gift is ready when the menu reopens.
        PlayerPrefs.SetString("LastSession", DateTime.Now.AddHours(-9).ToString());
        Restart();
    }

    [Fact]
    public void M1_OpeningTheMenuLoadsTheSavedStateMusicAndOneAdsManager()
    {
        PlayerPrefs.SetInt("intCristals", 30);
        PlayerPrefs.SetInt("langNum", 0);
        PlayerPrefs.SetInt("ballNum", 3);
        PlayerPrefs.SetInt("instrumentNum", 2);
        PlayerPrefs.SetInt("locNum", 1);
        Restart();

        // The 1.1 s wait lets the menu finish starting before its texts are read.
        string shown = Do("wait 1.1", "show");

        Assert.Contains("Cristals: 30", shown);
        Assert.Contains("ArcadeText: Аркада", shown);
        Assert.Equal(3, BallonsManager.ballNum);
        Assert.Equal(2, InstrumentManager.instrumentNum);
        Assert.Equal(1, LocationsManager.locNum);
        // sensitivityRatio and soundsVolume were never set, yet both read 1 after opening the
        // menu.
        Assert.Equal(1, SettingsScript.sensitivityRatio);
        Assert.Equal(1, PlayerPrefs.GetFloat("soundsVolume"));
        AudioSource music = GameObject.Find("BgMusic").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Assert.Contains(music.clip, Object.FindObjectOfType<MenuUI>().bgClips);
        Assert.True(GameObject.Find("ArcadeBut").GetComponent<Animation>().isPlaying);
        Assert.False(Shown("CtrlChooseTutorPan"));

        // A trip through Arcade and back must leave exactly one BgMusic source and one
        // AddsManagerr, so objects carried across scenes are not created twice.
        Do("scene Arcade", "scene Menu", "wait 0.1");
        Assert.Single(Object.FindObjectsOfType<AudioSource>(), a => a.name == "BgMusic");
        Assert.Single(Object.FindObjectsOfType<AddsManagerr>());
        Assert.NotNull(GameObject.Find("AdsManager(Clone)"));
    }

    [Fact]
    public void M1_ControlHintIsShownOnceWhenCtrlSelectTimeIsOne()
    {
        // With ctrlSelectTime at 1 the hint opens and tutorWasShown is saved as 1. After it is
        // closed, a menu reload no longer shows it.
        PlayerPrefs.SetInt("ctrlSelectTime", 1);
        Do("scene Menu", "wait 0.1");
        Assert.Contains("CtrlTutorText: You can select the control", Do("show"));
        Assert.Equal(1, PlayerPrefs.GetInt("tutorWasShown"));

        Do("click MenuUI.CtrlTutorClose");
        Assert.False(Shown("CtrlChooseTutorPan"));
        Do("scene Menu", "wait 0.1");
        Assert.False(Shown("CtrlChooseTutorPan"));
    }

    [Fact]
    public void M2_SwitchingLanguageRetextsWordsAndPricesAndSavesIt()
    {
        string shown = Do(BalloonsTab + "click MyLangSystem.SwitchToRus", "show");

        Assert.Contains("ArcadeText: Аркада", shown);
        Assert.Contains("GetCoinsText: Получить монеты", shown);
        Assert.Contains("BallonsForScoreTitle: СЧЁТ", shown);
        // langNum 0 stands for Russian and 1 for English, as the switch back below shows.
        Assert.Equal(0, PlayerPrefs.GetInt("langNum"));
        Assert.True(Object.FindObjectOfType<MyLangSystem>().LangButtons[0].color == new Color32(238, 171, 109, 255));

        shown = Do("click MyLangSystem.SwitchToEng", "show");
        Assert.Contains("BallonsForScoreTitle: SCORE", shown);
        Assert.Equal(1, PlayerPrefs.GetInt("langNum"));
    }

    [Theory]
    [InlineData("ru-RU", 0)]
    [InlineData("uk-UA", 0)]
    [InlineData("be-BY", 0)]
    [InlineData("en-US", 1)]
    [InlineData("de-DE", 1)]
    public void M2_FirstStartPicksTheLanguageFromTheSystem(string culture, int langNum)
    {
        // The culture is restored in finally so a failed assertion cannot leave later tests
        // running under another culture.
        CultureInfo before = CultureInfo.CurrentCulture;
        try
        {
            CultureInfo.CurrentCulture = new CultureInfo(culture);
            // Prefs are cleared first so there is no saved langNum. ru, uk and be then give 0
            // (Russian); the other cultures give 1.
            PlayerPrefs.DeleteAll();
            Restart();
            Assert.Equal(langNum, PlayerPrefs.GetInt("langNum"));
            Assert.Equal(langNum == 0 ? "Аркада" : "Arcade", TextOf("ArcadeText"));
        }
        finally
        {
            CultureInfo.CurrentCulture = before;
        }
    }

    [Fact]
    public void M3_PanelsOpenAndCloseAndEscapeClosesThem()
    {
        // Opening one panel hides the others, and a single Escape closes settings, the level
        // scroll and the shop together, bringing the title balloon back.
        Do("click MenuUI.OpenPanel");
        Assert.True(Shown("ShopPanel"));
        Assert.False(Shown("GameNameBalloon"));

        Do("click MenuUI.SettingsPanel");
        Assert.True(Shown("SettingsPanel"));
        Assert.False(Shown("ShopPanel"));

        Do("click MenuUI.LevelScrollActive");
        Assert.True(Shown("LevelScroll"));

        Do("key Escape");
        Assert.False(Shown("SettingsPanel") || Shown("LevelScroll") || Shown("ShopPanel"));
        Assert.True(Shown("GameNameBalloon"));
    }

    [Fact]
    public void M3_DeleteKeysClearsTheProgressAndExitQuits()
    {
        PlayerPrefs.SetInt("intCristals", 40);
        Do("wait 0.1", "click MenuUI.DeleteKeys");
        // Prefs must be empty after DeleteKeys, including the crystals saved just before. Exit
        // only records a quit request.
        Assert.Empty(StandInHost.Prefs);

        Do("click MenuUI.Exit");
        Assert.True(StandInHost.QuitRequested);
    }

    [Fact]
    public void M4_NewlyAvailableMissionBalloonsAreAnnounced()
    {
        PlayerPrefs.SetInt("maxScore", 50);
        PlayerPrefs.SetInt("bought[4]", 1);
        PlayerPrefs.SetInt("KilledByNeedleTotal", 12);
        Do("scene Menu", "wait 0.1");

        // From maxScore 50, bought[4] and KilledByNeedleTotal 12, two balloons count as new. The
        // message lists the 45-point one, then the mouse.
        Assert.Equal(2, UnlockedInfromation.newBalloons);
        Assert.Equal("You unlocked a new balloon for 45 points!\nYou unlocked the balloon-MOUSE!\n", TextOf("UnlockedText"));

        Do("click UnlockedInfromation.CloseUnlockPan");
        Assert.False(Shown("UnlockPan"));
    }

    [Fact]
    public void M5_TappedBalloonsAreUnlockedBoughtAndSelected()
    {
        PlayerPrefs.SetInt("maxScore", 45);
        PlayerPrefs.SetInt("intCristals", 100);
        // Ball2 (45 points) and BallonEggplant (30 points) are newly available.
        Do("scene Menu", "wait 0.1", BalloonsTab + "tap Ball2");

        // Tapping Ball2 both unlocks and selects it, and its price text becomes empty. newBalloons
        // drops from 2 to 1, with the eggplant still pending.
        Assert.Equal(1, PlayerPrefs.GetInt("bought[1]"));
        Assert.Equal(1, PlayerPrefs.GetInt("ballNum"));
        Assert.Equal("", TextOf("Ball2Price"));
        Assert.Equal(1, UnlockedInfromation.newBalloons);

        Do("tap BallonGearwheel");
        // BallonGearwheel costs 71 crystals: 100 - 71 leaves 29. It becomes index 15, bought and
        // selected, with its price hidden.
        Assert.Equal(29, PlayerPrefs.GetInt("intCristals"));
        Assert.Equal(1, PlayerPrefs.GetInt("bought[15]"));
        Assert.Equal(15, PlayerPrefs.GetInt("ballNum"));
        Assert.False(Shown("BallonGearwheelPrice"));

        Do("tap Ball");
        Assert.Equal(0, PlayerPrefs.GetInt("ballNum"));
    }

    [Fact]
    public void M5_MissionBalloonWithItsConditionUnmetShowsTheMission()
    {
        PlayerPrefs.SetInt("KilledByNeedleTotal", 5);
        Do("scene Menu", BalloonsTab + "tap BallonMouse");

        // A mission balloon whose goal is unmet (5 of 12) shows its mission and is neither bought
        // nor selected.
        Assert.Equal("Burst the ballon about needles 12 times in endless mode! \n Now:5/12", TextOf("MissionsText"));
        Assert.True(Shown("YUPBut"));
        Assert.Equal(0, PlayerPrefs.GetInt("bought[7]"));
        Assert.Equal(0, BallonsManager.ballNum);

        Do("click BallonsManager.YUPButton");
        Assert.False(Shown("MissionsPanel"));
    }

    [Fact]
    public void M5_CrystalBalloonWithTooFewCrystalsAsksForCoins()
    {
        // 122 crystals are not enough for BallonBigben. The tap only shows the notice and animates
        // GetCoinsBut; nothing is spent or bought.
        PlayerPrefs.SetInt("intCristals", 122);
        Do("scene Menu", BalloonsTab + "tap BallonBigben");

        Assert.Equal("You need more coins!", TextOf("MissionsText"));
        Assert.True(GameObject.Find("GetCoinsBut").GetComponent<Animation>().isPlaying);
        Assert.Equal(122, PlayerPrefs.GetInt("intCristals"));
        Assert.Equal(0, PlayerPrefs.GetInt("bought[16]"));
    }

    [Fact]
    public void M6_ScrolledToolIsBoughtSelectedAndTheShopLeft()
    {
        PlayerPrefs.SetInt("intCristals", 90);
        // Five videos already counted for tool 0 plus 90 crystals make the hairdryer buyable.
        // Buying it costs 85, leaving 5.
        PlayerPrefs.SetInt("toolsAdsWatchCount0", 5);
        Do("scene Menu", Shop + Scroll(1));
        Assert.Equal("hairdryer", TextOf("ToolName"));
        Assert.True(Shown("HairDryerBuy"));

        Do("click InstrumentManager.BuyTool");
        Assert.Equal(5, PlayerPrefs.GetInt("intCristals"));
        Assert.Equal(1, PlayerPrefs.GetInt("bought1"));
        Assert.Equal(1, PlayerPrefs.GetInt("instrumentNum"));
        Assert.True(Shown("ToolSelectedImg"));

        // Scrolling back to tool 0 shows SelectTool again, and selecting it sets instrumentNum
        // back to 0.
        Do(Scroll(-1));
        Assert.True(Shown("SelectTool"));
        Do("click InstrumentManager.InstrumentSelect");
        Assert.Equal(0, PlayerPrefs.GetInt("instrumentNum"));

        Do("click InstrumentManager.panelChoose 1");
        Assert.True(Shown("BalloonsPanel"));
        Assert.False(Shown("ToolsPanel"));
        Do("click InstrumentManager.ShopExit");
        Assert.False(Shown("ShopPanel"));
    }

    [Theory]
    [InlineData(4, false)]
    [InlineData(5, true)]
    public void M6_BlowerIsForSaleAfterLevelFive(int unlockedLevels, bool forSale)
    {
        PlayerPrefs.SetInt("UnlockedLevels", unlockedLevels);
        // The blower is the fourth tool (three drags along). It goes on sale only once
        // UnlockedLevels reaches 5; at 4 its price text names the level instead.
        Do("scene Menu", Shop + Scroll(3));

        Assert.Equal("blower", TextOf("ToolName"));
        Assert.Equal(forSale, Shown("BlowerBuy"));
        Assert.Equal(forSale ? "" : "You should unlock the 5th level !", TextOf("BlowerPrice"));
    }

    [Fact]
    public void M7_ScrolledLocationIsBoughtAndSelected()
    {
        PlayerPrefs.SetInt("intCristals", 100);
        Do("scene Menu", LocationsTab + Scroll(1));
        Assert.True(Shown("Location1Buy"));

        // Location 1 costs all 100 crystals, is saved as BoughtLoc1 and selected, and its image
        // turns white.
        Do("click LocationsManager.BuyLoc");
        Assert.Equal(0, PlayerPrefs.GetInt("intCristals"));
        Assert.Equal(1, PlayerPrefs.GetInt("BoughtLoc1"));
        Assert.Equal(1, PlayerPrefs.GetInt("locNum"));
        Assert.False(Shown("Location1Price"));
        Assert.True(Shown("LocSelectedImg"));
        Assert.True(GameObject.Find("Location1").GetComponent<Image>().color == Color.white);

        Do(Scroll(-1));
        Assert.True(Shown("SelectLocation"));
        Do("click LocationsManager.SelectLocation");
        Assert.Equal(0, PlayerPrefs.GetInt("locNum"));
    }

    // Which of BUY, WATCH and the notice a tool's or location's price shows.
    [Theory]
    [InlineData(Shop, 1, "toolsAdsWatchCount0", 0, 85, "HairDryerWatch", "0/5")]
    [InlineData(Shop, 1, "toolsAdsWatchCount0", 5, 84, "HairDryerNotice", "5/5")]
    [InlineData(Shop, 1, "toolsAdsWatchCount0", 5, 85, "HairDryerBuy", "5/5")]
    [InlineData(Shop, 2, "toolsAdsWatchCount1", 4, 90, "HooverWatch", "4/5")]
    [InlineData(Shop, 2, "toolsAdsWatchCount1", 5, 90, "HooverBuy", "5/5")]
    [InlineData(Shop, 4, "toolsAdsWatchCount2", 7, 140, "HeatGunWatch", "7/8")]
    [InlineData(Shop, 4, "toolsAdsWatchCount2", 8, 139, "HeatGunNotice", "8/8")]
    [InlineData(Shop, 4, "toolsAdsWatchCount2", 8, 140, "HeatGunBuy", "8/8")]
    [InlineData(LocationsTab, 1, "forestLocAdsWatchCount", 0, 99, "Location1Notice", null)]
    [InlineData(LocationsTab, 1, "forestLocAdsWatchCount", 0, 100, "Location1Buy", null)]
    [InlineData(LocationsTab, 2, "forestLocAdsWatchCount", 0, 85, "Location2Buy", null)]
    [InlineData(LocationsTab, 3, "forestLocAdsWatchCount", 0, 119, "Location3Notice", null)]
    [InlineData(LocationsTab, 4, "forestLocAdsWatchCount", 9, 110, "Location4Watch", "9/10")]
    [InlineData(LocationsTab, 4, "forestLocAdsWatchCount", 10, 109, "Location4Notice", "10/10")]
    [InlineData(LocationsTab, 4, "forestLocAdsWatchCount", 10, 110, "Location4Buy", "10/10")]
    [InlineData(LocationsTab, 5, "forestLocAdsWatchCount", 0, 0, "Location5Buy", null)]
    public void M6_M7_PriceFollowsVideosWatchedAndCrystals(string tab, int item, string counter, int videos, int crystals, string shown, string count)
    {
        // Each row gives the counter's video count and the crystals. For example, the hairdryer
        // needs 5 videos and 85 crystals: 0 videos shows WATCH with 0/5, 5 with 84 shows the
        // notice, and 5 with 85 shows BUY.
        PlayerPrefs.SetInt(counter, videos);
        PlayerPrefs.SetInt("intCristals", crystals);
        Do("scene Menu", tab + Scroll(item));

        // Strips the suffix to get the item's base name, then requires that exactly the named one
        // of Buy, Watch and Notice is active.
        string name = shown.Replace("Buy", "").Replace("Watch", "").Replace("Notice", "");
        foreach (string part in new[] { "Buy", "Watch", "Notice" })
        {
            Assert.Equal(name + part == shown, Shown(name + part));
        }
        // Only rows with a video requirement give a count, read from the item's Count text.
        if (count != null) Assert.Equal(count, TextOf(name + "Count"));
    }

    [Fact]
    public void M8_DueGiftIsCollectedAndTheCountdownRestarts()
    {
        // A fresh start begins the 8 h countdown, which reads 07:59:5x after 1 s. GetGift before
        // it is due opens no panel.
        Assert.Contains("TimeText: 07:59:5", Do("wait 1", "show"));
        Do("click PresentUI.GetGift");
        Assert.False(Shown("GiftPanel"));

        RestartWithGiftDue();
        Assert.Contains("TimeText: READY!", Do("wait 0.1", "show"));
        Do("click PresentUI.GetGift");
        Assert.True(Shown("GiftPanel"));

        Do("click PresentUI.Collect");
        Assert.Equal(10, PlayerPrefs.GetInt("intCristals"));
        Assert.False(Shown("GiftPanel"));
        Assert.Equal(0, PlayerPrefs.GetInt("giftReady"));
        // Collecting adds 10 crystals, clears giftReady and sets the timer back to 28800 s, that
        // is 8 h. The coin effect plays at volume 1.
        Assert.Equal(28800, PlayerPrefs.GetFloat("timer"));
        Assert.Equal(1, GameObject.Find("CoinsParticle(Clone)").GetComponent<AudioSource>().volume);
        Assert.Contains("TimeText: 07:59:5", Do("wait 1", "show"));
    }

    [Fact]
    public void M8_CollectX2AfterAVideoGivesTwenty()
    {
        RestartWithGiftDue();
        Do("wait 0.1", "click PresentUI.GetGift", "click PresentUI.CollectX2Button");

        // The doubled collect goes through the rewarded video named CollectX2Gift and adds 20.
        Assert.Equal(20, PlayerPrefs.GetInt("intCristals"));
        Assert.Equal("CollectX2Gift", AddsManagerr.RewardName);
        Assert.False(Shown("GiftPanel"));
        Assert.Equal(0, PresentTimeSystem.giftReady);
        Do("wait 1");
        Assert.NotNull(GameObject.Find("CoinsParticle(Clone)"));
    }

    [Fact]
    public void M8_CountdownGoesOnAcrossARestartLessTheTimeClosed()
    {
        // 28800 - 64.5 = 28735.5 s, shown as 07:58:55. "quit" saves the timer, which falls between
        // 28734 and 28739.
        Assert.Contains("TimeText: 07:58:55", Do("wait 64.5", "show", "quit"));
        float left = PlayerPrefs.GetFloat("timer");
        Assert.InRange(left, 28734, 28739);
        // 59.99 minutes is about 3599 s closed. The timer must drop by that much (between 3597 and
        // 3602 less), so the display moves to 06:58:5x.
        PlayerPrefs.SetString("LastSession", DateTime.Now.AddMinutes(-59.99).ToString());
        Restart();

        Assert.Contains("TimeText: 06:58:5", Do("wait 0.04", "show"));
        Do("quit");
        Assert.InRange(PlayerPrefs.GetFloat("timer"), left - 3602, left - 3597);
    }

    [Fact]
    public void M8_CountdownGoesOnWhileTheGameIsInTheBackground()
    {
        Do("wait 1");
        GameObject timeSystem = GameObject.Find("PresTimeSystem(Clone)");
        // The pause message is sent straight to the timer object. LastSession is back-dated 2 h
        // while paused, so on resume 8 h - 1 s - 2 h shows as 05:59:5x.
        timeSystem.SendMessage("OnApplicationPause", true);
        PlayerPrefs.SetString("LastSession", DateTime.Now.AddHours(-2).ToString());
        timeSystem.SendMessage("OnApplicationPause", false);

        Assert.Contains("TimeText: 05:59:5", Do("wait 0.1", "show"));
    }

    [Fact]
    public void M9_VideoGivesTwelveCrystalsWithTheCoinEffect()
    {
        Do(Shop + "click AdsUICtrl.GetCoinsForVideo");
        Assert.True(Shown("NoAdsBut"));
        // One video adds 12 crystals and keeps NoAdsBut shown. GetCoinsBut takes on the colour 0,
        // 219, 255.
        Assert.Equal(12, PlayerPrefs.GetInt("intCristals"));
        Assert.Contains("Cristals: 12", Do("show"));
        Assert.True(GameObject.Find("GetCoinsBut").GetComponent<Image>().color == new Color32(0, 219, 255, 255));

        Do("wait 1");
        Assert.NotNull(GameObject.Find("CoinsParticle(Clone)"));
    }

    [Theory]
    [InlineData(0, true, 1)]
    [InlineData(1, false, 0)]
    public void M9_NoAdsHidesItsButtonAndSkipsInterstitials(int noAds, bool buttonShown, int interstitials)
    {
        PlayerPrefs.SetInt("NoAds", noAds);
        PlayerPrefs.SetInt("intCristals", 100);
        Restart();
        Do("wait 0.1", LocationsTab);
        Assert.Equal(buttonShown, Shown("NoAdsBut"));

        // Counts interstitials across the purchase of location 1 with 100 crystals: one with NoAds
        // 0, none with NoAds 1.
        int before = AndroidAppodealClient.InterstitialsShown;
        Do(Scroll(1), "click LocationsManager.BuyLoc");
        Assert.Equal(interstitials, AndroidAppodealClient.InterstitialsShown - before);
    }

    // Each reward of a rewarded video started from the menu's buttons, saved under its counter.
    [Theory]
    [InlineData(BalloonsTab + "tap BallonClock|click BallonsManager.WatchVideoBalloons", "GetClockBalloon", "clockBallAdsWatchCount")]
    [InlineData(BalloonsTab + "tap BallonCloud|click BallonsManager.WatchVideoBalloons", "GetCloudBalloon", "cloudBallAdsWatchCount")]
    [InlineData(BalloonsTab + "tap Balloon_Planet|click BallonsManager.WatchVideoBalloons", "GetPlanetBalloon", "planetBallAdsWatchCount")]
    [InlineData(BalloonsTab + "tap Balloon_PlanetGreen|click BallonsManager.WatchVideoBalloons", "GetPlanetGreenBalloon", "planetGreenBallAdsWatchCount")]
    [InlineData(Shop + "press 940 960|drag 740 960|release|click InstrumentManager.ShowRewardedVideo", "GetHairDryer", "toolsAdsWatchCount0")]
    [InlineData(Shop + "press 940 960|drag 540 960|release|click InstrumentManager.ShowRewardedVideo", "GetVacCleaner", "toolsAdsWatchCount1")]
    [InlineData(Shop + "press 940 960|drag 140 960|release|click InstrumentManager.ShowRewardedVideo", "GetHeadGun", "toolsAdsWatchCount2")]
    [InlineData(LocationsTab + "press 940 960|drag 140 960|release|click LocationsManager.WatchAd", "ForestLocation", "forestLocAdsWatchCount")]
    public void RewardedVideoRaisesTheCounterOfTheButtonThatAskedForIt(string commands, string rewardName, string counter)
    {
        // Each counter starts at 2, so 3 afterwards shows one reward was credited to the counter
        // of that button. The crystals stay at 0, so no crystals are paid.
        PlayerPrefs.SetInt(counter, 2);
        Do("scene Menu", "wait 0.1", commands);

        Assert.Equal(rewardName, AddsManagerr.RewardName);
        Assert.Equal(3, PlayerPrefs.GetInt(counter));
        Assert.Equal(0, PlayerPrefs.GetInt("intCristals"));
    }

    [Fact]
    public void M10_UnlockedLevelAndArcadeLoadThroughThePreloader()
    {
        PlayerPrefs.SetInt("UnlockedLevels", 3);
        Do("scene Menu", "click MenuUI.LevelScrollActive");
        Image[] levels = Object.FindObjectOfType<LevelsManager>().LevelsImgs;
        // With UnlockedLevels 3, level index 2 is the last open one, coloured 20, 204, 204 with
        // its first child shown. Index 3 shows its second child instead.
        Assert.True(levels[2].color == new Color(20f / 255f, 204f / 255f, 204f / 255f));
        Assert.True(levels[2].transform.GetChild(0).gameObject.activeSelf);
        Assert.False(levels[2].transform.GetChild(1).gameObject.activeSelf);
        Assert.True(levels[3].transform.GetChild(1).gameObject.activeSelf);

        // Level number 2 with scene 5 (3 + level) loads Level2 and keeps 5 in SceneLoader.sceneID.
        // Level 0 with scene 2 loads Arcade.
        Assert.Contains("scene: Level2", Do("click MenuUI.SetLevelNum 2", "click MenuUI.LoadLevel 5"));
        Assert.Equal(5, SceneLoader.sceneID);

        Do("scene Menu");
        Assert.Contains("scene: Arcade", Do("click MenuUI.SetLevelNum 0", "click MenuUI.LoadLevel 2"));
    }

    [Fact]
    public void M10_LockedLevelIsRefused()
    {
        // sceneID is static, so it is reset first; a value left by an earlier test could otherwise
        // pass the check below.
        SceneLoader.sceneID = 0;
        // With fresh prefs level 1 is locked, so the menu stays active and sceneID stays 0.
        Do("click MenuUI.SetLevelNum 1", "click MenuUI.LoadLevel 4", "wait 0.1");

        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(0, SceneLoader.sceneID);
    }
}
