// The Menu scene, built in code as the scene file would hold it.
using UnityEngine;
using UnityEngine.UI;
using Make = Build;

/// <summary>
/// Builds the menu's objects and wires every reference between them, each builder below filling its
/// own slots of the words and prices arrays that the language system retexts.
/// </summary>
public static class MenuScene
{
    // The shop lists' items are this many pixels apart: a drag of that much moves one item on.
    public const float ItemSpacing = 200;

    /// <summary>
    /// Indexed by balloon number: 0-5 score group, 6-13 missions, 14-17 crystals, 18-19 videos,
    /// 20-21 secret, as firsts in Balloons splits them, so reordering moves balloons between groups
    /// and prices.
    /// </summary>
    static readonly string[] BalloonNames =
    {
        "Ball", "Ball2", "Ball3", "BallonPing", "BallonEggplant", "BallonFlower",
        "BallonHeart", "BallonMouse", "BallonTooth", "BallonBee", "BallonChiken", "BallonBull", "BallonLight", "BallonDollar",
        "BallonGamepad", "BallonGearwheel", "BallonBigben", "BallonBoxingglove",
        "BallonClock", "BallonCloud",
        "Balloon_Planet", "Balloon_PlanetGreen"
    };

    /// <summary>
    /// Creates objects in dependency order: the shared coins particle and ads prefab, then camera,
    /// music and the canvas with its scripts, then the panels, and last the language system, once
    /// every text it retexts exists.
    /// </summary>
    public static void Build()
    {
        // The texts MyLangSystem retexts, in the order of LangsInMenu's word and price lists.
        Text[] words = new Text[17];
        // Every slot of both arrays gets filled: words 0-3 main buttons, 4-8 shop, 9-11 and 16
        // settings, 12-14 gift panel, 15 control tutorial; prices 0-11 tools, 12-20 balloons,
        // 21-32 locations.
        Text[] prices = new Text[33];

        // One coins particle object is handed to both the ads manager and PresentUI.
        GameObject coins = Make.Prefab(Make.Obj("CoinsParticle", null, typeof(AudioSource)));
        AddsManagerr ads = Make.Obj("AdsManager", null, typeof(AddsManagerr)).GetComponent<AddsManagerr>();
        ads.CoinsParticle = coins;
        GameObject adsPrefab = Make.Prefab(ads.gameObject);

        GameObject camera = Make.Obj("Main Camera", new Vector3(0, 0, -10), null, typeof(Camera), typeof(PresentUI));
        // Camera.main returns only an active, enabled camera whose object carries this tag.
        camera.tag = "MainCamera";
        PresentUI present = camera.GetComponent<PresentUI>();
        present.PresTimeSystem = Make.Prefab(Make.Obj("PresTimeSystem", null, typeof(PresentTimeSystem)));
        present.CoinsPart = coins;

        GameObject music = Make.Obj("BgMusic", null, typeof(AudioSource));

        GameObject canvas = Make.Ui("Canvas", null, typeof(AudioSource), typeof(MenuUI), typeof(MoneyScript),
            typeof(SettingsScript), typeof(UnlockedInfromation), typeof(LevelsManager), typeof(MenuButtonsAnimations));
        Transform c = canvas.transform;
        MenuUI menu = canvas.GetComponent<MenuUI>();
        menu.canvas = canvas;
        menu.bgMusic = music;
        menu.bgClips = Make.Clips(2);
        menu.AdsManager = adsPrefab;
        menu.setScript = canvas.GetComponent<SettingsScript>();
        menu.moneyScript = canvas.GetComponent<MoneyScript>();
        menu.moneyScript.intCristalsText = Make.Text("Cristals", c);
        menu.moneyScript.cristal = Make.Obj("Cristal", c).transform;

        // Button i's text goes to words[i] and its Animation to anims[i], so Arcade is 0 and Exit
        // 3 in both arrays.
        string[] mainButtons = { "Arcade", "Levels", "Shop", "Exit" };
        Animation[] anims = new Animation[mainButtons.Length];
        for (int i = 0; i < mainButtons.Length; i++)
        {
            GameObject button = Make.Ui(mainButtons[i] + "But", c, typeof(Animation));
            anims[i] = button.GetComponent<Animation>();
            words[i] = Make.Text(mainButtons[i] + "Text", button.transform);
        }
        canvas.GetComponent<MenuButtonsAnimations>().anims = anims;

        GameObject gameName = Make.Obj("GameNameBalloon", new Vector3(0, 3, 0), c, typeof(GameNameBalloonScript));
        gameName.GetComponent<GameNameBalloonScript>().distance = 0.5f;
        gameName.GetComponent<GameNameBalloonScript>().speed = 0.5f;
        menu.balloonGameName = gameName.transform;

        GameObject giftButton = Make.Ui("GiftBut", c, typeof(Animation));
        present.timeText = Make.Text("TimeText", giftButton.transform);

        // Shop fills words 4-8 and, through its tab builders, all 33 price slots.
        menu.shopPanel = Shop(c, words, prices);
        menu.settingsPanel = Settings(c, words);
        menu.CtrlChooseTutorPan = Make.Inactive(Make.Ui("CtrlChooseTutorPan", c));
        // Slot 15 is set only after the tutorial panel exists, since its text is that panel's
        // child.
        words[15] = Make.Text("CtrlTutorText", menu.CtrlChooseTutorPan.transform);
        // Levels makes one button per Scenes.LevelCount entry and fills LevelsManager.LevelsImgs
        // with them.
        menu.LevelScroll = Levels(c, canvas.GetComponent<LevelsManager>());

        menu.unlockPan = Make.Inactive(Make.Ui("UnlockPan", c));
        // UnlockedInfromation reads menuUI.unlockPan and unlockedText, so both are set here on the
        // canvas script.
        UnlockedInfromation unlocked = canvas.GetComponent<UnlockedInfromation>();
        unlocked.menuUI = menu;
        unlocked.unlockedText = Make.Text("UnlockedText", menu.unlockPan.transform);

        present.giftPanel = Make.Inactive(Make.Ui("GiftPanel", c));
        words[12] = Make.Text("GiftText", present.giftPanel.transform);
        words[13] = Make.Text("CollectText", present.giftPanel.transform);
        present.CollectX2Img = Make.Image("CollectX2But", present.giftPanel.transform);
        present.CollectX2Img.gameObject.AddComponent<Animation>();
        words[14] = Make.Text("CollectX2Text", present.CollectX2Img.transform);

        // By this point every slot of words and prices holds a text.
        MyLangSystem lang = Make.Obj("LangSystem", null, typeof(MyLangSystem), typeof(LangsInMenu)).GetComponent<MyLangSystem>();
        lang.Obelix = new Font();
        lang.LangButtons = new[] { Make.Image("RusBut", menu.settingsPanel.transform), Make.Image("EngBut", menu.settingsPanel.transform) };
        lang.MenuButtonsTexts = words;
        lang.MenuPricesTexts = prices;
    }

    // The shop: the tools, balloons and locations tabs, the coins-for-video and no-ads buttons.
    static GameObject Shop(Transform canvas, Text[] words, Text[] prices)
    {
        // The shop and its three tab panels start inactive; tools.Panels lists the tabs as tools,
        // balloons, locations.
        GameObject shop = Make.Inactive(Make.Ui("ShopPanel", canvas, typeof(AudioSource), typeof(InstrumentManager), typeof(AdsUICtrl)));
        Transform s = shop.transform;
        words[4] = Make.Text("ToolsTab", s);
        words[5] = Make.Text("BalloonsTab", s);
        words[6] = Make.Text("LocationsTab", s);
        // This one button is shared by the ads controller and the tools, balloons and locations
        // managers.
        GameObject getCoins = Make.Ui("GetCoinsBut", s, typeof(Image), typeof(Animation));
        words[7] = Make.Text("GetCoinsText", getCoins.transform);
        GameObject noAds = Make.Ui("NoAdsBut", s);
        words[8] = Make.Text("NoAdsText", noAds.transform);
        AdsUICtrl adsUI = shop.GetComponent<AdsUICtrl>();
        adsUI.GetCoinsForVideoBut = getCoins;
        adsUI.NoAdsButton = noAds;

        InstrumentManager tools = shop.GetComponent<InstrumentManager>();
        GameObject toolsPanel = Make.Ui("ToolsPanel", s);
        Transform t = toolsPanel.transform;
        // Five tools in list order; instruments takes the content's children right after, giving
        // one Transform per tool, 0 Fan to 4 HeatGun.
        tools.SnapScrollingShopInstuments = ScrollList<SnapScrollingShopInstuments>("ToolsList", t, "Fan", "HairDryer", "Hoover", "Blower", "HeatGun");
        tools.instruments = Children(tools.SnapScrollingShopInstuments.content);
        tools.toolMats = new Material[6];
        for (int i = 0; i < tools.toolMats.Length; i++) tools.toolMats[i] = new Material();
        tools.InstrNameText = Make.Text("ToolName", t);
        prices[11] = Make.Text("SelectTool", t);
        tools.SelectBut = prices[11].gameObject;
        tools.instrSelectedImg = Make.Image("ToolSelectedImg", t);
        // Blower's price is built by hand rather than by VideoPrice: a text at prices[6] with a
        // BUY child at prices[7], and no count, watch or notice texts.
        Text blower = Make.Text("BlowerPrice", t);
        prices[6] = blower;
        prices[7] = Make.Text("BlowerBuy", blower.transform);
        // Price slots run HairDryer 0-2, Hoover 3-5, Blower 6-7, HeatGun 8-10; the four panels
        // follow the list from HairDryer on, so Fan has no price panel.
        tools.Prices = new[] { VideoPrice("HairDryer", t, prices, 0), VideoPrice("Hoover", t, prices, 3), Make.Inactive(blower.gameObject), VideoPrice("HeatGun", t, prices, 8) };
        tools.clickAudios = Make.Clips(3);
        tools.GetCoinsBut = getCoins;

        GameObject balloonsPanel = Balloons(s, getCoins, prices);
        GameObject locationsPanel = Locations(s, tools, getCoins, prices);
        tools.Panels = new[] { toolsPanel, balloonsPanel, locationsPanel };
        return shop;
    }

    // The balloons tab: the 22 balloons in their groups, their prices and the missions panel.
    static GameObject Balloons(Transform shop, GameObject getCoins, Text[] prices)
    {
        GameObject panel = Make.Inactive(Make.Ui("BalloonsPanel", shop, typeof(AudioSource), typeof(BallonsManager)));
        BallonsManager manager = panel.GetComponent<BallonsManager>();
        manager.clips = Make.Clips(3);
        manager.GetCoinsForVideoBut = getCoins;

        string[] groups = { "BallonsForScore", "BallonsForMissions", "BalloonsForCristal", "BalloonsForVideos", "BalloonsForSecret" };
        // Each group's title goes to prices[headers[g]]: 12-15 for the first four groups and 18
        // for the secret one.
        int[] headers = { 12, 13, 14, 15, 18 };
        // Group g holds balloons firsts[g] to firsts[g+1]-1, so the last entry must equal
        // BalloonNames.Length, 22; group 2, crystals, for example holds 14-17.
        int[] firsts = { 0, 6, 14, 18, 20, 22 };
        Transform[] parents = new Transform[groups.Length];
        manager.ballons = new GameObject[BalloonNames.Length];
        for (int g = 0; g < groups.Length; g++)
        {
            parents[g] = Make.Ui(groups[g], panel.transform).transform;
            prices[headers[g]] = Make.Text(groups[g] + "Title", parents[g]);
            // Grid place comes from the global index, not the group's: i = 5 gives column 1, row
            // 1, so x = -2.1 + 1.4 = -0.7 and y = 4 - 1.6 = 2.4, and groups continue the rows
            // rather than restart them.
            for (int i = firsts[g]; i < firsts[g + 1]; i++)
            {
                // A 4-column grid inside the main camera's view, 10 units before it.
                manager.ballons[i] = Make.Box(BalloonNames[i], new Vector3(-2.1f + 1.4f * (i % 4), 4 - 1.6f * (i / 4), 0), Vector3.one, parents[g]);
                manager.ballons[i].AddComponent<MeshRenderer>();
            }
        }
        manager.ballsforScore = parents[0];
        manager.ballsforMissions = parents[1];
        manager.ballsforCristals = parents[2];
        manager.ballsforVideos = parents[3];
        manager.ballsforSecret = parents[4];
        // The selection mark starts hidden, placed under the score group.
        manager.BallSelectedImg = Make.Image("BallSelectedImg", parents[0]);
        Make.Inactive(manager.BallSelectedImg.gameObject);

        // Prices for balloons 1-5 only; slot 0 gets no text and stays null. These are the same
        // numbers UnlockedInfromation needs from maxScore for balloons 1-5.
        string[] scores = { "45", "55", "75", "30", "110" };
        manager.BallonForScorePrice = new Text[6];
        for (int i = 1; i < 6; i++) manager.BallonForScorePrice[i] = Make.Text(BalloonNames[i] + "Price", parents[0], scores[i - 1]);
        string[] crystals = { "93", "71", "123", "157" };
        manager.forCristalPrices = new GameObject[4];
        // Crystal prices go to balloons 14-17, the crystal group, kept as GameObjects rather than
        // Texts.
        for (int i = 0; i < 4; i++) manager.forCristalPrices[i] = Make.Text(BalloonNames[14 + i] + "Price", parents[2], crystals[i]).gameObject;
        // Video and secret prices are CountPrice panels, each with a count text as its child.
        manager.videoBallsPrices = new[] { CountPrice("ClockPrice", parents[3]), CountPrice("CloudPrice", parents[3]) };
        manager.secretBallsPrices = new[] { CountPrice("PlanetPrice", parents[4]), CountPrice("PlanetGreenPrice", parents[4]) };
        prices[16] = Make.Text("GetClockText", parents[3]);
        prices[17] = Make.Text("GetCloudText", parents[3]);
        // Both get-texts start hidden but stay in prices 16 and 17 for retexting.
        manager.GetClockText = Make.Inactive(prices[16].gameObject);
        manager.GetCloudText = Make.Inactive(prices[17].gameObject);

        // The secret balloons wait hidden behind black ones, named alike for the tap.
        manager.secretBlackBalls = new GameObject[2];
        // manager.ballons keeps the hidden secret balloons while secretBlackBalls holds the shown
        // black ones, each placed at the position its hidden balloon got from the grid.
        for (int i = 0; i < 2; i++)
        {
            Make.Inactive(manager.ballons[20 + i]);
            manager.secretBlackBalls[i] = Make.Box(BalloonNames[20 + i], manager.ballons[20 + i].transform.position, Vector3.one, parents[4]);
        }

        manager.MissionsPanel = Make.Inactive(Make.Ui("MissionsPanel", panel.transform));
        Transform m = manager.MissionsPanel.transform;
        manager.MissionsText = Make.Text("MissionsText", m);
        manager.YUPBut = Make.Text("YUPBut", m, "YUP!").gameObject;
        // The watch button and wait notice are these texts' own objects, at prices 19 and 20.
        prices[19] = Make.Text("WatchVideoBut", m);
        prices[20] = Make.Text("WaitText", m);
        manager.watchVideoButton = prices[19].gameObject;
        manager.waitText = prices[20].gameObject;
        return panel;
    }

    // The locations tab: the six locations (each but the first with a lock) and their prices.
    static GameObject Locations(Transform shop, InstrumentManager tools, GameObject getCoins, Text[] prices)
    {
        GameObject panel = Make.Inactive(Make.Ui("LocationsPanel", shop, typeof(LocationsManager)));
        Transform p = panel.transform;
        LocationsManager manager = panel.GetComponent<LocationsManager>();
        manager.instrumentManager = tools;
        manager.GetCoinsBut = getCoins;
        // Items Location0-5 are added in order; Locations below takes them back by child index, so
        // content must hold nothing before them.
        manager.scrollingLocations = ScrollList<SnapScrollingShopLocations>("LocationsList", p, "Location0", "Location1", "Location2", "Location3", "Location4", "Location5");
        manager.Locations = new GameObject[6];
        for (int i = 0; i < manager.Locations.Length; i++)
        {
            manager.Locations[i] = manager.scrollingLocations.content.GetChild(i).gameObject;
            // Location 0 is open: it gets no Image and no lock.
            if (i > 0)
            {
                manager.Locations[i].AddComponent<Image>();
                Make.Ui("Lock", manager.Locations[i].transform);
            }
        }
        // One price per locked location 1-5, using slots 21-22, 23-24, 25-26, 27-29 (Location4 is
        // bought by video, so three slots) and 30-31, which leaves 32 for the select button.
        manager.Prices = new[]
        {
            BuyPrice("Location1", p, prices, 21), BuyPrice("Location2", p, prices, 23), BuyPrice("Location3", p, prices, 25),
            VideoPrice("Location4", p, prices, 27), BuyPrice("Location5", p, prices, 30)
        };
        prices[32] = Make.Text("SelectLocation", p);
        manager.SelectButton = prices[32].gameObject;
        manager.locSelectedImg = Make.Image("LocSelectedImg", p).gameObject;
        return panel;
    }

    static GameObject Settings(Transform canvas, Text[] words)
    {
        // The four label texts go to words 9, 10, 11 and 16, the last coming after the gift and
        // tutorial slots 12-15.
        GameObject panel = Make.Inactive(Make.Ui("SettingsPanel", canvas));
        words[9] = Make.Text("LanguageText", panel.transform);
        words[10] = Make.Text("SoundText", panel.transform);
        words[11] = Make.Text("ControlText", panel.transform);
        words[16] = Make.Text("SensitivityText", panel.transform);
        return panel;
    }

    // The levels list: 15 level buttons, each with its number, a lock and a frame; the first is open.
    static GameObject Levels(Transform canvas, LevelsManager manager)
    {
        // The scroll starts inactive with one image per level; the images are named from Level1
        // while the level scenes are named from Level0.
        GameObject scroll = Make.Inactive(Make.Ui("LevelScroll", canvas));
        manager.LevelsImgs = new Image[Scenes.LevelCount];
        for (int i = 0; i < manager.LevelsImgs.Length; i++)
        {
            manager.LevelsImgs[i] = Make.Image("Level" + (i + 1), scroll.transform);
            manager.LevelsImgs[i].gameObject.AddComponent<Animation>();
            Transform level = manager.LevelsImgs[i].transform;
            Text number = Make.Text("Num", level, (i + 1).ToString());
            GameObject locked = Make.Ui("Lock", level);
            Make.Ui("Frame", level);
            // Level 1 hides its lock and shows its number; every other level hides its number and
            // shows the lock.
            Make.Inactive(i == 0 ? locked : number.gameObject);
        }
        return scroll;
    }

    // A scrolled list: a ScrollRect whose content holds the named items.
    static T ScrollList<T>(string name, Transform parent, params string[] items) where T : SnapScrollingShopInstuments
    {
        // T can be SnapScrollingShopInstuments or a subclass such as SnapScrollingShopLocations.
        GameObject list = Make.Ui(name, parent, typeof(ScrollRect), typeof(T));
        RectTransform content = (RectTransform)Make.Ui("Content", list.transform).transform;
        // The same content goes to the ScrollRect, which moves it, and to the snap script, which
        // reads its position.
        list.GetComponent<ScrollRect>().content = content;
        foreach (string item in items) Make.Ui(item, content);
        T snap = list.GetComponent<T>();
        snap.content = content;
        // With spacing 200, content dragged to x = -450 gives 450 / 200 = 2.25, rounded to item 2;
        // positions past either end clamp to 0 or the last item.
        snap.itemSpacing = ItemSpacing;
        return snap;
    }

    static Transform[] Children(Transform parent)
    {
        // Children come back in sibling order, as they were added; a parent with no children gives
        // an empty array.
        Transform[] children = new Transform[parent.childCount];
        for (int i = 0; i < children.Length; i++) children[i] = parent.GetChild(i);
        return children;
    }

    // A price bought after videos: the videos count, then BUY, WATCH and the notice.
    static GameObject VideoPrice(string name, Transform parent, Text[] prices, int first)
    {
        // Takes three consecutive slots, first to first + 2, so the next price's first must be
        // three further on; the panel starts inactive.
        GameObject panel = Make.Inactive(CountPrice(name + "Price", parent));
        prices[first] = Make.Text(name + "Buy", panel.transform);
        prices[first + 1] = Make.Text(name + "Watch", panel.transform);
        prices[first + 2] = Make.Text(name + "Notice", panel.transform);
        return panel;
    }

    // A price bought with crystals: BUY, then the notice.
    static GameObject BuyPrice(string name, Transform parent, Text[] prices, int first)
    {
        // Takes two slots, first and first + 1, and unlike VideoPrice has no count text.
        GameObject panel = Make.Inactive(Make.Ui(name + "Price", parent));
        prices[first] = Make.Text(name + "Buy", panel.transform);
        prices[first + 1] = Make.Text(name + "Notice", panel.transform);
        return panel;
    }

    // A price whose first child counts the videos watched.
    static GameObject CountPrice(string name, Transform parent)
    {
        GameObject panel = Make.Ui(name, parent);
        // The count text's name swaps Price for Count, so HairDryerPrice gives HairDryerCount.
        Make.Text(name.Replace("Price", "Count"), panel.transform);
        return panel;
    }
}
