// A level scene, built in code as the scene file would hold it. One plain layout serves every
// level: the balloon waits at the bottom; a tap below it adds a propeller whose wind blows it up
// past the checkpoint and the star to the finish. The traps wait beside that path: a tap beside
// the balloon blows it into the saw or the needle, a tap below and beside it sends it up past the
// checkpoint into the bird or the cloud's lightning.
using UnityEngine;
using UnityEngine.UI;
using Make = Build;

public static class LevelScene
{
    const int BalloonCount = 22;

    public static void Build(int level)
    {
        // The UI: the touch panel, the tutorial finger, the checkpoint notice, the win and lose panels.
        Transform canvas = Make.Ui("Canvas", null).transform;
        AddPropeller addPropeller = TouchPanel(canvas);
        TutorFinger(canvas);
        Text checkpointText = Make.Text("CheckpointText", canvas, "Checkpoint!");
        Make.Inactive(checkpointText.gameObject);
        WinScript winScript = GameUi(canvas);
        GameObject losePanel = LosePanel(canvas, addPropeller);

        // The level: its camera bounds, the balloons and what they meet on the way up.
        GameObject levelRoot = Make.Obj("Level" + level);
        levelRoot.tag = "Level";
        Transform root = levelRoot.transform;
        LevelBounds bounds = levelRoot.AddComponent<LevelBounds>();
        bounds.leftLimit = -3;
        bounds.rightLimit = 3;
        bounds.downLimit = 0;
        bounds.upLimit = 20;
        GameObject[] balls = Balloons(root, checkpointText, winScript);
        bounds.Checkpoints = new[] { Make.Box("Checkpoint", new Vector3(0, 8, 0), new Vector3(10, 1, 1), root, true, "Checkpoint") };
        Make.Box("Star", new Vector3(0, 16, 0), Vector3.one, root, true, "Star");
        Make.Box("Finish", new Vector3(0, 24, 0), new Vector3(10, 1, 1), root, true, "Finish");
        Traps(root);

        // The main camera follows the balloon; its child, the touch camera, maps taps to the level.
        GameObject mainCamera = Make.Obj("Main Camera", new Vector3(0, 0, -10), null, typeof(Camera));
        mainCamera.tag = "MainCamera";
        Camera touchCamera = Make.Obj("TouchCamera", mainCamera.transform, typeof(Camera)).GetComponent<Camera>();
        mainCamera.AddComponent<BallManager>().balls = balls;
        LMCameraMove cameraMove = mainCamera.AddComponent<LMCameraMove>();
        cameraMove.moveSpeed = 2;
        cameraMove.TouchCoordinatesCamera = touchCamera;
        mainCamera.AddComponent<LMLoseScript>().LosePanel = losePanel;
        addPropeller.TouchCoordinatesCamera = touchCamera;
    }

    // A tap on the panel adds a propeller facing the balloon.
    static AddPropeller TouchPanel(Transform canvas)
    {
        Image image = Make.Image("TouchPanel", canvas);
        AddPropeller addPropeller = image.gameObject.AddComponent<AddPropeller>();
        addPropeller.addPropImg = image;
        GameObject propeller = Make.Obj("Propeller");
        Wind<PropellerForce>(propeller, 6);
        addPropeller.propellerPrefab = Make.Prefab(propeller);
        return addPropeller;
    }

    // A wind: a "Wind" trigger reaching ahead of the blower along its forward, holding the force,
    // under a WindFlowManager whose -1 pushes the balloon away from the blower.
    static void Wind<T>(GameObject blower, float reach) where T : PropellerForce
    {
        blower.AddComponent<WindFlowManager>().windFlowDirection = -1;
        GameObject wind = Make.Box("Wind", Vector3.zero, reach * Vector3.one, blower.transform, true, "Wind");
        wind.transform.localPosition = new Vector3(0, 0, reach / 2);
        wind.AddComponent<T>().windForce = 4;
    }

    static void TutorFinger(Transform canvas)
    {
        LMTutorScript tutor = Make.Ui("TutorFinger", canvas, typeof(Image), typeof(Animation)).AddComponent<LMTutorScript>();
        tutor.toolAdded = Make.Prefab(Make.Obj("ToolAdded"));
        tutor.fingState = Make.Sprites(2);
        tutor.animPlayTime = 1;
        tutor.upTime = 0.5f;
        tutor.delay = 0.5f;
    }

    // The game's UI object: sounds, the win panel with its three stars, the stars count, the texts.
    static WinScript GameUi(Transform canvas)
    {
        GameObject winPanel = Make.Inactive(Make.Ui("WinPanel", canvas));
        Image[] stars = new Image[3];
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i] = Make.Ui("WinStar" + i, winPanel.transform, typeof(Animation)).AddComponent<Image>();
        }

        GameObject gameUi = Make.Ui("GameUI", canvas, typeof(AudioSource), typeof(StarsManager), typeof(LevelsLangSystem));
        LMGameUI sounds = gameUi.AddComponent<LMGameUI>();
        sounds.buttonsSource = gameUi.GetComponent<AudioSource>();
        sounds.clips = Make.Clips(5);
        WinScript winScript = gameUi.AddComponent<WinScript>();
        winScript.WinPanel = winPanel;
        winScript.Stars = stars;
        winScript.StarState = Make.Sprites(2);
        return winScript;
    }

    // The lose panel holds the continue offer: 10 loader images and the continues count.
    static GameObject LosePanel(Transform canvas, AddPropeller addPropeller)
    {
        GameObject losePanel = Make.Inactive(Make.Ui("LosePanel", canvas));
        GameObject contPanel = Make.Inactive(Make.Ui("ContPanel", losePanel.transform, typeof(Image), typeof(Animation)));
        Transform loader = Make.Ui("Loader", contPanel.transform).transform;
        Make.Text("ContText", contPanel.transform);
        Image[] loadImgs = new Image[10];
        for (int i = 0; i < loadImgs.Length; i++)
        {
            loadImgs[i] = Make.Image("Load" + i, loader);
        }

        LMContinueGame continueGame = losePanel.AddComponent<LMContinueGame>();
        continueGame.loadImgs = loadImgs;
        continueGame.loadSprites = Make.Sprites(2);
        continueGame.addPropeller = addPropeller;
        continueGame.ContPanel = contPanel;
        return losePanel;
    }

    // Every balloon of the shop, inactive until BallManager picks the chosen one.
    static GameObject[] Balloons(Transform level, Text checkpointText, WinScript winScript)
    {
        GameObject[] balls = new GameObject[BalloonCount];
        for (int i = 0; i < balls.Length; i++)
        {
            balls[i] = Make.Inactive(Make.Box("Balloon" + i, Vector3.zero, Vector3.one, level, false, "Player"));
            Rigidbody body = balls[i].AddComponent<Rigidbody>();
            body.useGravity = false;
            body.drag = 1;
            LMBallController controller = balls[i].AddComponent<LMBallController>();
            controller.UpMoveSpeed = 10;
            controller.VelocityYLimit = 8;
            controller.VelocityXLimit = 4;
            controller.InWindVelocityYLimit = 12;
            LMBallContact contact = balls[i].AddComponent<LMBallContact>();
            contact.checkpointText = checkpointText;
            contact.winScript = winScript;
        }
        return balls;
    }

    // The traps, beside the path: the saw and the bird on the right, the needle and the cloud on the
    // left, the needle ejector high on the left shooting away from the path, the wind trap high on
    // the right blowing toward it.
    static void Traps(Transform level)
    {
        LMSaw saw = Painted(Make.Box("Saw", new Vector3(4, 1, 0), Vector3.one, level, false, "Saw")).AddComponent<LMSaw>();
        saw.move = true;
        saw.moveSpeed = 1;
        saw.distance = 1;
        saw.rotateSpeed = 180;

        LMNeedle needle = Painted(Make.Box("Needle", new Vector3(-4, 1, 0), new Vector3(1.5f, 0.3f, 0.3f), level, true, "NeedleEdge")).AddComponent<LMNeedle>();
        needle.move = true;
        needle.moveSpeed = 1;
        needle.distance = 1;

        GameObject cloud = Make.Obj("Cloud", new Vector3(-4, 12, 0), level, typeof(AudioSource));
        GameObject lightning = Make.Inactive(Make.Box("Lightning", new Vector3(-4, 10, 0), new Vector3(1, 3, 1), cloud.transform, true));
        lightning.AddComponent<ParticleSystem>();
        lightning.AddComponent<LMLightAttack>();
        Make.Obj("LightDirection", new Vector3(-4, 8, 0), cloud.transform);
        cloud.AddComponent<LMCloudTrap>();

        GameObject bird = Make.Box("Bird", new Vector3(5, 10, 0), Vector3.one, level, false, "Bird");
        bird.transform.rotation = Quaternion.Euler(0, -90, 0);
        bird.AddComponent<Animator>();
        bird.AddComponent<AudioSource>();
        for (int i = 0; i < 5; i++)
        {
            Make.Obj("BirdPart" + i, bird.transform);
        }
        LMBirdCtrl birdCtrl = bird.AddComponent<LMBirdCtrl>();
        birdCtrl.move = true;
        birdCtrl.moveSpeed = 0.5f;
        birdCtrl.distance = 2;
        birdCtrl.angle = -90;

        GameObject ejector = Painted(Make.Obj("NeedleEjector", new Vector3(-5, 20, 0), level, typeof(AudioSource)));
        GameObject barrel = Painted(Make.Obj("Barrel", new Vector3(-6, 20, 0), ejector.transform));
        GameObject ejected = Painted(Make.Box("EjectedNeedle", Vector3.zero, new Vector3(0.3f, 1, 0.3f), null, true, "NeedleEdge"));
        ejected.AddComponent<Rigidbody>().useGravity = false;
        LMNeedleEjectios ejection = ejector.AddComponent<LMNeedleEjectios>();
        ejection.force = 3;
        ejection.needlePrefab = Make.Prefab(Make.Inactive(ejected));
        ejection.SpawnNeedles = barrel.transform;

        GameObject windTrap = Make.Obj("WindTrap", new Vector3(4, 18, 0), level);
        windTrap.transform.rotation = Quaternion.Euler(0, -90, 0);
        Wind<LMWindTrap>(windTrap, 3);
    }

    static GameObject Painted(GameObject go)
    {
        go.AddComponent<MeshRenderer>();
        return go;
    }
}
