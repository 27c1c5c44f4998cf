/*
 * Build makes a complete scene from nothing each time it runs, both from Host.Load and after a
 * level load. Inactive prefab templates come first: seven ranked cubes with their model, animation
 * event and particles. Then come the camera, the board object with its pathfinding and ad scripts,
 * the canvas panels, music and graphics settings, all cross-wired by direct field assignment. Make
 * leaves a root object inactive, while a child is active itself and wakes whenever its parent
 * chain is active. The build ends by switching on the roots in an order that leaves the board's
 * Awake for last.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes in code, as the engine would load them: level 2 is the board, level 1
/// the same board as the tutorial. Every public field the scripts read is set; each object is built
/// inactive, filled in, then activated, so Awake sees a whole scene. Art is blank.
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// The time in the cubeDead clip passed to AddEvent below for the deletedObj event.
    /// </summary>
    public const float cubeDeadClip = 0.5f;

    public static void Build(int level)
    {
        // Prefabs live under an inactive parent and never run; their instances do.
        GameObject prefabs = new GameObject("prefabs");
        // The parent is switched off before any child is added, so the templates are inactive in
        // hierarchy and their scripts never wake. Instantiated copies land at the root with their
        // own flag still on, so they do wake.
        prefabs.SetActive(false);
        GameObject defautNode = Make("defautNode", prefabs);
        GameObject preview = Make("preview", prefabs);
        GameObject stopNode = Make("StopNode", prefabs);
        GameObject deleteNodeObj = Make("DeleteNodeObj", prefabs);
        GameObject mergerParticle = Make("mergerParticle", prefabs);
        mergerParticle.AddComponent<ParticleSystem>();
        mergerParticle.AddComponent<mergerDelete>();
        GameObject boom = Make("fishNodeBoom", prefabs);
        boom.AddComponent<ParticleSystem>();
        // cubs[i] holds rank i + 1, so cubs[0] is rank 1 and cubs[6] rank 7.
        GameObject[] cubs = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            cubs[i] = Make("cube" + (i + 1), prefabs, "chip");
            cube c = cubs[i].AddComponent<cube>();
            c.Rang = i + 1;
            c.preview = preview;
            c.fishNodeBoomParticleSystems = boom;
            cubs[i].AddComponent<BoxCollider>();
            cubs[i].AddComponent<group3D>();
            // A disabled marge3D gets no Start or Update from the frame loop until something
            // enables it.
            cubs[i].AddComponent<marge3D>().enabled = false;
            // The model child carries the Animator and animatorCube; instantiating a cube copies
            // the child along with it.
            GameObject model = Make("model", cubs[i]);
            model.AddComponent<animatorCube>().mergerParticle = mergerParticle;
            // The end of the "cubeDead" clip calls deletedObj through an animation event.
            model.AddComponent<Animator>().AddEvent("cubeDead", cubeDeadClip, "deletedObj");
        }

        // The MainCamera tag is what Camera.main looks for in Unity; Host.Point projects board
        // points through this camera.
        GameObject camera = Make("Main Camera", null, "MainCamera");
        camera.AddComponent<Camera>();
        // Ten up, ten back and tilted 45 degrees down, the view axis meets the board plane y = 0
        // at the origin.
        camera.transform.position = new Vector3(0, 10, -10);
        camera.transform.rotation = Quaternion.Euler(45, 0, 0);
        AudioSource effects = camera.AddComponent<AudioSource>();
        reycastCamera3D reycast = camera.AddComponent<reycastCamera3D>();
        reycast.audioBloak = effects;
        reycast.audioBloakOpen = new AudioClip("open");
        reycast.audioBloakRotate = new AudioClip("rotate");

        // The tag lets FindGameObjectWithTag("mapArray") reach the board object.
        GameObject mapObject = Make("mapArray", null, "mapArray");
        mapArray3D map = mapObject.AddComponent<mapArray3D>();
        aStar3D aStar = mapObject.AddComponent<aStar3D>();
        admobBox admob = mapObject.AddComponent<admobBox>();
        // The board, pathfinding and raycast scripts reference each other; every link is set
        // before the board object wakes.
        aStar.map = map;
        reycast.mapArray = map;
        map.aStar = aStar;
        map.cubs = cubs;
        map.defautNode = defautNode;
        map.StopNode = stopNode;
        map.DeleteNodeObj = deleteNodeObj;
        // Only level 1 gives the tutorial; any other number builds the plain board.
        map.RulesScens = level == 1;
        // The camera's AudioSource is shared by the board, the raycast script and volMusic's
        // efectsound; audioBloak2 is a second source on the board object.
        map.audioBloak = effects;
        map.audioBloak2 = mapObject.AddComponent<AudioSource>();
        map.audioBloakCloase = new AudioClip("close");
        map.audioBloakCloaseError = new AudioClip("closeError");
        map.audioBloakMerg = new AudioClip("merge");
        map.audioBloakDelete = new AudioClip("delete");
        map.pointNewChips = Make("pointNewChips", null);

        // The UI; panels start inactive.
        GameObject canvas = new GameObject("Canvas");
        map.CountBounsText = MakeText("CountBounsText", canvas, "0");
        map.recordCountBoun = MakeText("recordCountBoun", canvas, "").gameObject;
        // The record labels start hidden; State prints "-" for the record until the label is
        // shown.
        map.recordCountBoun.SetActive(false);
        map.GameObjectCristl = Make("GameObjectCristl", canvas);
        map.countAlmaz = MakeText("countAlmaz", canvas, "0");
        map.buttomRemoveNode = Make("buttomRemoveNode", canvas);
        map.buttomDeleteNode = Make("buttomDeleteNode", canvas);
        map.buttomRemovePublcNode = Make("buttomRemovePublcNode", canvas);
        map.Continuegame = Make("Continuegame", canvas);
        map.continueButtom = Make("continueButtom", canvas);
        // Both revive buttons sit inside continueButtom, so they can be visible only while it is
        // active.
        map.buttomReverAds = Make("buttomReverAds", map.continueButtom);
        map.buttomReverKiastal = Make("buttomReverKiastal", map.continueButtom);
        map.buttomRevertext = MakeText("buttomRevertext", map.buttomReverKiastal, "");
        map.GameOver = Make("GameOver", canvas);
        map.CountBounGameOverText = MakeText("CountBounGameOverText", map.GameOver, "0").gameObject;
        map.recordCountBounGameover = MakeText("recordCountBounGameover", map.GameOver, "").gameObject;
        map.recordCountBounGameover.SetActive(false);
        map.GameOverABSCristal = Make("GameOverABSCristal", map.GameOver);
        map.GameOverABSCristalOff = Make("GameOverABSCristalOff", map.GameOver);
        map.feedback = Make("feedback", canvas);
        RateUs rateUs = map.feedback.AddComponent<RateUs>();
        rateUs.Star = new Image[5];
        // Star[0] to Star[4] are the five rating stars, each a child of the feedback panel.
        for (int i = 0; i < 5; i++) rateUs.Star[i] = Make("Star" + (i + 1), map.feedback).AddComponent<Image>();
        rateUs.ButtonRatelt = Make("ButtonRatelt", map.feedback);
        rateUs.ButtonRatelt.SetActive(false);
        rateUs.gameOverPanel = map.GameOver;
        map.rulesPanel = Make("rulesPanel", canvas);
        GameObject trainingFinish = Make("TrainingFinishBottom", canvas);
        GameObject menu = Make("menu", canvas);
        GameObject options = Make("options", canvas);
        options.AddComponent<optionsGraphics>();
        // The panels are switched off after their contents are built; turning one on later shows
        // everything inside it.
        foreach (GameObject panel in new[] { map.GameObjectCristl, map.Continuegame, map.continueButtom, map.buttomReverKiastal, map.GameOver, map.GameOverABSCristal, map.GameOverABSCristalOff, map.feedback, map.rulesPanel, trainingFinish, menu, options })
            panel.SetActive(false);
        // The tutorial scene starts without the boost buttons; the board hides them in Awake.
        foreach (GameObject button in new[] { map.buttomRemoveNode, map.buttomDeleteNode, map.buttomRemovePublcNode })
            button.SetActive(level != 1);

        // The cursor is a root and stays inactive until the end, where it is switched on only for
        // the tutorial.
        map.cursor = Make("cursor", null);
        map.cursor.AddComponent<Animator>();
        map.cursor.AddComponent<cursor>();

        GameObject music = Make("music", null);
        AudioSource loop = music.AddComponent<AudioSource>();
        randomSound sound = music.AddComponent<randomSound>();
        // Twelve tracks fill loopList[0] to loopList[11], which must already exist with at least
        // that many slots.
        for (int i = 0; i < 12; i++) sound.loopList[i] = new AudioClip("track" + (i + 1));
        music.AddComponent<Slider>().value = 1f;
        volMusic vol = music.AddComponent<volMusic>();
        vol.loopBgSound = loop;
        vol.efectsound = effects;
        vol.efectsound1 = map.audioBloak2;

        // menu3D sits on the delete-node button and receives the panels, the ad script, the board
        // and the loop music it controls.
        menu3D menu3 = map.buttomDeleteNode.AddComponent<menu3D>();
        map.buttomDeleteNode.AddComponent<Image>();
        menu3.GameOver = map.GameOver;
        menu3.admobBoxCompanent = admob;
        menu3.ContinueOBJ = map.continueButtom;
        menu3.continuePanel = map.continueButtom;
        menu3.mapArray = map;
        menu3.TrainingFinishBottom = trainingFinish;
        menu3.bdLoop = loop;

        GameObject graphics = Make("loadGraphic", null);
        loadGraphic load = graphics.AddComponent<loadGraphic>();
        // The six settings controls are children of the inactive options panel; loadGraphic holds
        // them directly.
        load.QualityShadows = Make("QualityShadows", options).AddComponent<Dropdown>();
        load.ResolutionShadows = Make("ResolutionShadows", options).AddComponent<Dropdown>();
        load.Detailing = Make("Detailing", options).AddComponent<Dropdown>();
        load.Anisotropicfiltering = Make("Anisotropicfiltering", options).AddComponent<Dropdown>();
        load.Smoothing = Make("Smoothing", options).AddComponent<Dropdown>();
        load.vSync = Make("vSync", options).AddComponent<Toggle>();

        // The material is named so that Show prints "skybox" for it.
        RenderSettings.skybox = new Material { name = "skybox" };
        GameObject sky = Make("skyboxColor", null);
        sky.AddComponent<skyboxColor>();

        // Wake the scene: everything else first, the board last, since its Awake deals the pieces.
        foreach (GameObject go in new[] { camera, graphics, music, sky })
            go.SetActive(true);
        // In the tutorial the cursor wakes before the board object, so its Awake has already run
        // when the board's Awake starts.
        map.cursor.SetActive(map.RulesScens);
        mapObject.SetActive(true);
    }

    /// <summary>A new inactive object under parent, to be filled in before it wakes.</summary>
    static GameObject Make(string name, GameObject parent, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        // Any tag string is accepted here; the camera and the board rely on theirs being found.
        go.tag = tag;
        if (parent != null)
        {
            // The new object is at the world origin and SetParent keeps that world point. So a
            // parent at (1, 0, 0) gives the child a localPosition of (-1, 0, 0), not zero.
            go.transform.SetParent(parent.transform);
            go.SetActive(true);
        }
        return go;
    }

    static Text MakeText(string name, GameObject parent, string text)
    {
        // The Text is added after Make returns, so under an active parent it joins an object that
        // is already active.
        Text t = Make(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }
}
