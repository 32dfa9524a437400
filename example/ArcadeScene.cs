// The Arcade scene, built in code as the scene file would hold it.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Make = Build;

/// <summary>
/// Build creates the arcade objects and wires each component's references by direct assignment; the
/// private helpers each return one configured object, or a prefab made from it, for Build to hand
/// out.
/// </summary>
public static class ArcadeScene
{
    /// <summary>
    /// Order matters: Build gives index 2 (Hoover) a wind direction of 1 and index 0 (Fan) the
    /// blades, so reordering this array changes which tool sucks and which one spins.
    /// </summary>
    static readonly string[] ToolNames = { "Fan", "HairDryer", "Hoover", "Blower", "HeatGun" };
    /// <summary>
    /// Each name becomes one empty child of the bird prefab, in this order.
    /// </summary>
    static readonly string[] BirdParts = { "Head", "Body", "LeftWing", "RightWing", "Tail" };
    /// <summary>
    /// One left and one right wall prefab is made per entry, stored at the same index in
    /// LeftWallObj and RightWallObj, so this length also sizes both arrays.
    /// </summary>
    static readonly float[] WallSizes = { 6, 8, 10, 12, 14, 16 };

    /// <summary>
    /// Objects are made before they are assigned, so a reference can only be wired once both ends
    /// exist; nothing is returned and the whole scene hangs off the objects created here.
    /// </summary>
    public static void Build()
    {
        // The main camera: a perspective view 50 units back whose height at the balloons' plane is
        // that of the touch camera (CameraSize); the stand-in maps taps orthographically, so it holds
        // that half height too. Its children ride with it: the spawn limits and the touch camera.
        GameObject main = Make.Obj("Main Camera", new Vector3(0, 3.6f, -50), null, typeof(Camera), typeof(AudioSource));
        main.tag = "MainCamera";
        main.GetComponent<Camera>().orthographicSize = 18.1f;
        // The limits sit 12 units above and below the camera, 24 apart, and are handed to the
        // traps further down.
        Transform upLimit = Make.Obj("UpLimit", main.transform).transform;
        upLimit.localPosition = new Vector3(0, 12, 0);
        Transform downLimit = Make.Obj("DownLimit", main.transform).transform;
        downLimit.localPosition = new Vector3(0, -12, 0);
        // The touch camera is shared by CameraSize, every balloon's drag script and the
        // PropellerController.
        Camera touchCam = Make.Obj("TouchCoordinatesCam", main.transform, typeof(Camera)).GetComponent<Camera>();
        main.AddComponent<BonusesScripts>();
        // References to these components are kept because their fields are filled further down,
        // once the objects they need exist.
        SpawnInfinityTraps traps = main.AddComponent<SpawnInfinityTraps>();
        TasksInfinityMode tasks = main.AddComponent<TasksInfinityMode>();
        LoseScript loseScript = main.AddComponent<LoseScript>();
        main.AddComponent<cameraShake>();
        CameraMove cameraMove = main.AddComponent<CameraMove>();
        main.AddComponent<CameraSize>().TouchCoordinatesCamera = touchCam;
        SpawnBonuses bonuses = main.AddComponent<SpawnBonuses>();

        // World objects found by name: the kick finger and the slingshot's seven markers.
        GameObject kickTutor = Make.Obj("KickTutor");
        GameObject dragPoints = Make.Obj("DragPoints");
        // The markers are named DragPoint0 to DragPoint6, so a lookup by name must use exactly
        // these.
        for (int i = 0; i < 7; i++) Make.Obj("DragPoint" + i, dragPoints.transform);

        // The UI.
        List<Text> langTexts = new List<Text>();
        // A screen-space canvas sits at the screen's centre, in pixels.
        Transform canvas = Make.Ui("Canvas", null).transform;
        // A centre of (540, 960) puts the canvas in the middle of a 1080 by 1920 screen.
        canvas.position = new Vector3(540, 960, 0);
        GameObject touchPanel = Make.Ui("TouchPanel", canvas, typeof(Image));
        Text scoreText = Make.Text("Score", canvas, "0");
        scoreText.gameObject.AddComponent<Animation>();
        Score score = scoreText.gameObject.AddComponent<Score>();
        Text rewardText = AnimatedText("RewardForSpeedText", canvas);
        Text bonText = AnimatedText("BonText", canvas);
        Text plusCristals = AnimatedText("PlusCristalsText", canvas, "+1");
        Make.Inactive(plusCristals.gameObject);
        // Make.Inactive returns the GameObject, so GetComponent recovers the Text for the
        // balloons' drag scripts.
        Text dontTouch = Make.Inactive(Make.Text("DontTouchText", canvas).gameObject).GetComponent<Text>();
        // The health bar's child 1 is the warning shown once half the health is gone.
        Image healthLine = Make.Image("HealthLine", canvas);
        // HealthFill must be created before Danger: creation order sets the sibling index, and
        // this order puts Danger at child 1.
        Make.Image("HealthFill", healthLine.transform);
        Make.Inactive(Label("Danger", healthLine.transform, langTexts).gameObject);
        // The armor panel starts hidden; its ArmorLine is handed to each balloon and to
        // GameContinue.
        GameObject armorPanel = Make.Inactive(Make.Ui("ArmorPanel", canvas));
        Image armorLine = Make.Image("ArmorLine", armorPanel.transform);
        Label("ArmorLabel", armorPanel.transform, langTexts);
        GameObject pausePanel = Make.Inactive(Make.Ui("PausePanel", canvas));
        // Each pause label goes through Label, so all five reach the language system.
        foreach (string name in new[] { "PausedLabel", "ScoreLabel", "ResumeLabel", "RestartLabel", "MenuLabel" })
        {
            Label(name, pausePanel.transform, langTexts);
        }

        // The lose panel: child 1 is the score text LoseScript fills.
        GameObject losePanel = Make.Inactive(Make.Ui("LosePanel", canvas, typeof(Animation)));
        // ContPanel must stay the first child so that LoseScoreText, created next, is child 1.
        GameObject contPanel = Make.Inactive(Make.Ui("ContPanel", losePanel.transform, typeof(Image), typeof(Animation)));
        Make.Text("LoseScoreText", losePanel.transform);
        Text coinsInOne = Make.Text("CoinsInOneText", losePanel.transform, "0");
        Label("EarnedLabel", losePanel.transform, langTexts);
        GameObject collectX2 = Make.Inactive(Make.Ui("CollectX2But", losePanel.transform, typeof(Image), typeof(Animation)));
        Label("CollectX2Label", collectX2.transform, langTexts);
        // The ten images are named Loader0 to Loader9 and are created before ContinueLabel, so
        // they hold children 0 to 9 of ContPanel and ContinueLabel is child 10.
        Image[] loaders = new Image[10];
        for (int i = 0; i < loaders.Length; i++) loaders[i] = Make.Image("Loader" + i, contPanel.transform);
        Label("ContinueLabel", contPanel.transform, langTexts);
        // The array is taken here, so only labels made above are translated: Danger, ArmorLabel,
        // the five pause labels, EarnedLabel, CollectX2Label and ContinueLabel, ten texts in that
        // order.
        canvas.gameObject.AddComponent<ArcadeLangSystem>().texts = langTexts.ToArray();

        // The prefabs.
        GameObject cristal = CristalPrefab();
        // A single burst prefab is shared by all 22 balloons.
        GameObject burst = Make.Prefab(Make.Obj("BallEmissionParticle", null, typeof(AudioSource), typeof(BallExpSound)));

        // The balloons, one per shop balloon, and the tools, one per shop tool; PropellerController
        // wakes the chosen pair.
        GameObject ballsParent = Make.Obj("BallsParent");
        // Balloon returns each one inactive, so Ball0 to Ball21 all start hidden until one is
        // woken.
        for (int i = 0; i < 22; i++)
        {
            GameObject ball = Balloon("Ball" + i, ballsParent.transform);
            BallContact contact = ball.GetComponent<BallContact>();
            contact.BallEmissionParticle = burst;
            // Each balloon gets its own array of three clips and its own kick clip.
            contact.clips = Make.Clips(3);
            contact.bonText = bonText;
            contact.armorLine = armorLine;
            contact.healthLine = healthLine;
            contact.armorPanel = armorPanel;
            contact.coinPrefab = cristal;
            contact.CoinsInOneText = coinsInOne;
            BallDragScript drag = ball.GetComponent<BallDragScript>();
            drag.kickTutor = kickTutor;
            drag.dontTouchText = dontTouch;
            drag.TouchCoordCam = touchCam;
            drag.kickClip = new AudioClip();
        }
        // Its y of 3.6 matches the camera's, and each tool sits 8 units lower, at world y -4.4.
        GameObject instrumentsParent = Make.Obj("InstrumentsParent", new Vector3(0, 3.6f, 0));
        for (int i = 0; i < ToolNames.Length; i++)
        {
            // The hoover sucks the balloon towards itself; the others blow it away.
            Tool(ToolNames[i], instrumentsParent.transform, i == 2 ? 1 : -1, i == 0);
        }

        // The controller lives on the touch panel and is shared by the camera move, the traps, the
        // tasks and GameContinue.
        PropellerController controller = touchPanel.AddComponent<PropellerController>();
        controller.BallsParent = ballsParent;
        controller.InstrumentsParent = instrumentsParent;
        controller.TouchCoordinatesCam = touchCam;
        cameraMove.PropellerController = controller;
        cameraMove.moveSpeedInfinity = 5;
        cameraMove.Instrum = instrumentsParent;

        // The walls: the first of each side in the scene, six heights to build on.
        GameObject walls = Make.Obj("Walls");
        WallsSpawn wallsSpawn = walls.AddComponent<WallsSpawn>();
        wallsSpawn.Walls = walls;
        // The scene walls stand at x -10 and 10 with height 10; Wall places every wall at y -20.
        wallsSpawn.LeftWallsList.Add(Wall("LeftWall", -10, 10, walls.transform));
        wallsSpawn.RightWallsList.Add(Wall("RightWall", 10, 10, walls.transform));
        wallsSpawn.LeftWallObj = new GameObject[WallSizes.Length];
        wallsSpawn.RightWallObj = new GameObject[WallSizes.Length];
        for (int i = 0; i < WallSizes.Length; i++)
        {
            // These prefabs have no parent and are named LeftWall0 to LeftWall5 and RightWall0 to
            // RightWall5.
            wallsSpawn.LeftWallObj[i] = Make.Prefab(Wall("LeftWall" + i, -10, WallSizes[i], null));
            wallsSpawn.RightWallObj[i] = Make.Prefab(Wall("RightWall" + i, 10, WallSizes[i], null));
        }

        traps.propellerController = controller;
        traps.upLimit = upLimit;
        traps.downLimit = downLimit;
        // The three prefabs differ only in their size range: 0.5 to 0.8, 0.4 to 0.6 and 0.7 to
        // 0.9.
        traps.FireBallPrefab = Make.Prefab(Fireball("FireBall", 0.5f, 0.8f));
        traps.FireBall2Prefab = Make.Prefab(Fireball("FireBall2", 0.4f, 0.6f));
        traps.FireBall3Prefab = Make.Prefab(Fireball("FireBall3", 0.7f, 0.9f));
        // This is a separate scene fireball, not a prefab; Fireball places it at the origin, so
        // the next line moves it to (5, 8, 0).
        traps.FireBalls.Add(Fireball("FireBall", 0.5f, 0.8f));
        traps.FireBalls[0].transform.position = new Vector3(5, 8, 0);
        traps.NeedleGunPrefab = NeedleGunPrefab();
        traps.BirdPrefab = BirdPrefab();
        traps.CristalPrefab = cristal;
        traps.CloudPrefabs = new GameObject[6];
        // The names run from Cloud1 to Cloud6 because of the i + 1.
        for (int i = 0; i < traps.CloudPrefabs.Length; i++) traps.CloudPrefabs[i] = CloudPrefab("Cloud" + (i + 1));
        // Two beam prefabs, 4 and 6 units wide.
        traps.blackWalls = new[] { BlackWallPrefab("BlackWall1", 4), BlackWallPrefab("BlackWall2", 6) };
        traps.SawPrefab = SawPrefab();

        tasks.rewardClips = Make.Clips(2);
        tasks.propellerController = controller;
        tasks.rewardForSpeedText = rewardText;
        tasks.plusCristalsText = plusCristals;
        tasks.scoreAnim = scoreText.GetComponent<Animation>();
        score.scoreText = scoreText;
        score.SpawnInfinityTraps = traps;
        loseScript.LosePanel = losePanel;
        bonuses.BallKickBonPrefab = BonusPrefab("BallKickBonus");
        bonuses.FireballKillBonPrefab = BonusPrefab("FireballKillBonus");

        GameContinue cont = losePanel.AddComponent<GameContinue>();
        cont.loadImgs = loaders;
        // Two sprites for the loader images.
        cont.loadSprites = Make.Sprites(2);
        cont.spawnInfinity = traps;
        cont.ContPanel = contPanel;
        cont.CollectX2But = collectX2;
        cont.propellerController = controller;
        // These are passed as GameObjects rather than as their Text components.
        cont.ScoreText = scoreText.gameObject;
        cont.armorPanel = armorPanel;
        cont.armorLine = armorLine;
        cont.bonText = bonText.gameObject;
        cont.plusCristalsText = plusCristals.gameObject;
        cont.rewardText = rewardText.gameObject;
    }

    /// <summary>
    /// Adding the text to langTexts is what hands it to ArcadeLangSystem; a label made after Build
    /// copies the list is not included.
    /// </summary>
    static Text Label(string name, Transform parent, List<Text> langTexts)
    {
        Text text = Make.Text(name, parent);
        langTexts.Add(text);
        return text;
    }

    /// <summary>
    /// The Animation is added so callers can fetch it later, as Build does for the score text.
    /// </summary>
    static Text AnimatedText(string name, Transform parent, string text = "")
    {
        Text t = Make.Text(name, parent, text);
        t.gameObject.AddComponent<Animation>();
        return t;
    }

    // A balloon: a floating body (no gravity, some drag) pushed up by BallController, capped at
    // 8 units a second, 12 in the wind.
    static GameObject Balloon(string name, Transform parent)
    {
        // A solid 1.5-unit box tagged Player; its box collider scales with it.
        GameObject ball = Make.Box(name, Vector3.zero, Vector3.one * 1.5f, parent, false, "Player");
        Rigidbody rb = ball.AddComponent<Rigidbody>();
        rb.useGravity = false;
        rb.drag = 1;
        ball.AddComponent<AudioSource>();
        BallController controller = ball.AddComponent<BallController>();
        controller.rbBall = rb;
        // UpMoveSpeed is the upward push; WindForce is 10.
        controller.UpMoveSpeed = 3.5f;
        controller.WindForce = 10;
        controller.VelocityYLimit = 8;
        controller.VelocityXLimit = 8;
        controller.InWindVelocityYLimit = 12;
        ball.AddComponent<BallContact>();
        ball.AddComponent<BallDragScript>();
        // Returned inactive so every balloon starts hidden.
        return Make.Inactive(ball);
    }

    // A tool below the balloon, aimed at it: child 0 its wind, child 1 its body (the fan's blades),
    // child 2 the blade trigger that smashes birds and collects crystals.
    static void Tool(string name, Transform parent, int windFlowDirection, bool hasBlades)
    {
        GameObject tool = Make.Obj(name, parent);
        // This local offset puts the tool 8 units below InstrumentsParent.
        tool.transform.localPosition = new Vector3(0, -8, 0);
        tool.AddComponent<WindFlowManager>().windFlowDirection = windFlowDirection;
        // The wind is a 5-unit trigger tagged Wind; after Box places it at the origin, the local
        // position moves it 3.5 units ahead along the tool's forward.
        GameObject wind = Make.Box("Wind", Vector3.zero, Vector3.one * 5, tool.transform, true, "Wind");
        wind.transform.localPosition = new Vector3(0, 0, 3.5f);
        Make.Inactive(wind);
        // Created second, so it is child 1 whether it is named Blades or Body.
        GameObject body = Make.Obj(hasBlades ? "Blades" : "Body", tool.transform);
        // Box takes a world position, and the tool's own position gives the trigger a local offset
        // of zero.
        Make.Inactive(Make.Box("Propeller", tool.transform.position, Vector3.one * 1.5f, tool.transform, true, "Propeller"));
        // Only the fan gets a PropellerCtrl, spinning the Blades child.
        if (hasBlades) tool.AddComponent<PropellerCtrl>().blades = body.transform;
        Make.Inactive(tool);
    }

    static GameObject Wall(string name, float x, float size, Transform parent)
    {
        // Every wall sits at y -20; its height is the size, and its collider scales with it.
        GameObject wall = Make.Box(name, new Vector3(x, -20, 0), new Vector3(2, size, 2), parent, false, "Wall");
        wall.AddComponent<WallSize>().size = size;
        wall.AddComponent<DestroyRabbish>();
        return wall;
    }

    // A fireball: its trigger drains health; its flames, a particle core half as wide as the child
    // that FireballsSize scales, end the run at once.
    static GameObject Fireball(string name, float minSize, float maxSize)
    {
        // A 2-unit trigger tagged FireBall, left unparented at the origin; callers either make it
        // a prefab or place it in the scene.
        GameObject fire = Make.Box(name, Vector3.zero, Vector3.one * 2, null, true, "FireBall");
        FireballsSize size = fire.AddComponent<FireballsSize>();
        size.minSize = minSize;
        size.maxSize = maxSize;
        fire.AddComponent<DestroyRabbish>();
        // The core is a trigger too; its collider of 0.5 inside a unit-scale child gives the half
        // width.
        GameObject core = Make.Box("Particles", Vector3.zero, Vector3.one, fire.transform, true);
        core.GetComponent<BoxCollider>().size = Vector3.one * 0.5f;
        core.AddComponent<ParticleSystem>();
        core.AddComponent<FireBallCtrl>();
        return fire;
    }

    static GameObject CristalPrefab()
    {
        GameObject cristal = Make.Box("Cristal", Vector3.zero, Vector3.one, null, false);
        // The body keeps gravity on, which is Rigidbody's default, with a drag of 2.
        cristal.AddComponent<Rigidbody>().drag = 2;
        cristal.AddComponent<AudioSource>();
        cristal.AddComponent<CristalScript>();
        return Make.Prefab(cristal);
    }

    // A gun on a side wall: its needles wait inactive until it ejects them along -SpawnNeedles.right.
    static GameObject NeedleGunPrefab()
    {
        GameObject gun = Make.Box("NeedleGun", Vector3.zero, Vector3.one, null, true, "NeedleGun");
        gun.AddComponent<AudioSource>();
        gun.AddComponent<DestroyRabbish>();
        NeedleEjection ejection = gun.AddComponent<NeedleEjection>();
        // This overload sets the world position after parenting; with the gun at the origin, the
        // spawn point lands at local (-1, 0, 0).
        ejection.SpawnNeedles = Make.Obj("SpawnNeedles", new Vector3(-1, 0, 0), gun.transform).transform;
        // The needle is built unparented, a thin 0.8-unit trigger tagged NeedleEdge with a
        // gravity-affected body.
        GameObject needle = Make.Box("Needle", Vector3.zero, new Vector3(0.8f, 0.2f, 0.2f), null, true, "NeedleEdge");
        needle.AddComponent<MeshRenderer>().material = new Material();
        needle.AddComponent<Rigidbody>();
        // It is made inactive before becoming a prefab, so its copies start inactive.
        ejection.needlePrefab = Make.Prefab(Make.Inactive(needle));
        return Make.Prefab(gun);
    }

    static GameObject BirdPrefab()
    {
        GameObject bird = Make.Box("Bird", Vector3.zero, Vector3.one * 1.5f, null, false, "Bird");
        // The bird flies without gravity.
        bird.AddComponent<Rigidbody>().useGravity = false;
        bird.AddComponent<Animator>();
        bird.AddComponent<AudioSource>();
        bird.AddComponent<BirdCtrl>();
        foreach (string part in BirdParts) Make.Obj(part, bird.transform);
        return Make.Prefab(bird);
    }

    // A cloud whose lightning (child 0) strikes a balloon within about four units, a second after
    // the cloud appears.
    static GameObject CloudPrefab(string name)
    {
        GameObject cloud = Make.Obj(name, null, typeof(AudioSource), typeof(CloudTrap));
        // The lightning is a 6-unit trigger box; as the cloud's first child it is child 0.
        GameObject lightning = Make.Box("Lightning", Vector3.zero, Vector3.one * 6, cloud.transform, true);
        lightning.AddComponent<ParticleSystem>();
        lightning.AddComponent<CloudLightingAttack>();
        Make.Inactive(lightning);
        return Make.Prefab(cloud);
    }

    // A beam across the shaft; its last child (blood) sometimes shows.
    static GameObject BlackWallPrefab(string name, float width)
    {
        GameObject wall = Make.Box(name, Vector3.zero, new Vector3(width, 0.6f, 1), null, false, "BlackWall");
        blackWallCtrl ctrl = wall.AddComponent<blackWallCtrl>();
        // The beam's x is bounded to between -6 and 6.
        ctrl.minX = -6;
        ctrl.maxX = 6;
        wall.AddComponent<DestroyRabbish>();
        // Blood is created last, so it stays the last child, and it starts hidden.
        Make.Inactive(Make.Obj("Blood", wall.transform));
        return Make.Prefab(wall);
    }

    // A saw on a side wall, moved by transform (a kinematic body), up and down every 2 seconds.
    static GameObject SawPrefab()
    {
        GameObject saw = Make.Box("Saw", Vector3.zero, Vector3.one * 2, null, false, "Saw");
        // A kinematic body is moved by transform rather than by physics.
        saw.AddComponent<Rigidbody>().isKinematic = true;
        Saw script = saw.AddComponent<Saw>();
        script.moveSpeed = 3;
        script.time = 2;
        // The saw's size ranges from 2 to 4.
        script.minSize = 2;
        script.maxSize = 4;
        saw.AddComponent<DestroyRabbish>();
        return Make.Prefab(saw);
    }

    static GameObject BonusPrefab(string tag)
    {
        // The name doubles as the tag, so each bonus is a 1.5-unit trigger tagged with its own
        // name.
        GameObject bonus = Make.Box(tag, Vector3.zero, Vector3.one * 1.5f, null, true, tag);
        bonus.AddComponent<DestroyRabbish>();
        return Make.Prefab(bonus);
    }
}
