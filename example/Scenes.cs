/*
 * Builds the objects of the two scenes the host loads and wires their fields by hand. MainMenu
 * holds a camera, an intro screen with its continue button, the menu buttons, a globe and a
 * background. Gman holds the managers, the Gman figure, a camera with camera_follow aimed at Gman
 * that carries the object creator and destroyer, the ground, two inactive house prefabs and the UI
 * screens. PlayerLoop.Load runs a builder with loading set, so AddComponent and SetActive wake
 * nothing until the loader wakes the root objects afterwards; by then every field assigned here is
 * in place for Awake and OnEnable.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes "MainMenu" and "Gman" from the game's components, wired as the inspector
/// would wire them. There is no art: nothing has a sprite and every clip is blank.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Every block is put on this layer, and clickableLayerMask is derived from it as 1 &lt;&lt; 8
    /// = 256, so the mask picks out exactly the objects on this layer.
    /// </summary>
    const int clickableLayer = 8;

    public static void Register()
    {
        PlayerLoop.AddScene("MainMenu", BuildMainMenu);
        PlayerLoop.AddScene("Gman", BuildGman);
    }

    static void BuildMainMenu()
    {
        MainCamera(0f);
        var intro = Make("IntroScreen");
        intro.AddComponent<DeactivateOnAwake>();
        var start = Make("StartButton").AddComponent<StartButton>();
        start.button = start.gameObject.AddComponent<Button>();
        start.introScreen = intro;
        // A child of the intro screen, so it counts as active only while the intro screen is, and
        // the host cannot click it otherwise.
        var continueButton = Make("ContinueButton", intro.transform).AddComponent<ContinueButton>();
        continueButton.button = continueButton.gameObject.AddComponent<Button>();
        var quit = Make("QuitButton").AddComponent<QuitButton>();
        quit.quitButton = quit.gameObject.AddComponent<Button>();
        VolumeButton(null);
        Make("Globe").AddComponent<RotateGlobe>();
        Make("Background").AddComponent<ParallaxBG>();
    }

    static void BuildGman()
    {
        // Roots are woken, and later updated, in creation order, so the Singleton object's Awake
        // and OnEnable run before those of the managers below it.
        Make("Singleton").AddComponent<Singleton>();
        Make("BlockManager").AddComponent<BlockManager>();
        var buildingManager = Make("BuildingManager").AddComponent<BuildingManager>();
        var gameManager = Make("GameManager").AddComponent<GameManager>();
        Make("InputManager").AddComponent<InputManager>();
        var sound = Make("SoundManager").AddComponent<SoundManager>();
        sound.laserAudio = Audio("LaserAudio", sound.transform);
        sound.buildingPlacedAudio = Audio("PlacedAudio", sound.transform);

        var gman = Make("Gman", null, 0f, -2f).AddComponent<Gman>();
        gman.animator = gman.gameObject.AddComponent<Animator>();
        gman.lineRenderer = gman.gameObject.AddComponent<LineRenderer>();
        gman.hand = Make("Hand", gman.transform, .5f, .5f).transform;
        gman.buildingPulse = Make("BuildingPulse", gman.transform).transform;

        var camera = MainCamera(-4f);
        camera.AddComponent<camera_follow>().Dman = gman.transform;
        // The camera sits at (-4, 0), so this child at local (0, -2) starts at world (-4, -2) and
        // moves with the camera.
        gameManager.objectCreator = Make("ObjectCreator", camera.transform, 0f, -2f).AddComponent<ObjectCreator>().transform;
        var destroyer = Make("ObjectDestroyer", camera.transform);
        destroyer.AddComponent<ObjectDestroyer>();
        var tall = destroyer.AddComponent<BoxCollider2D>();
        // A 1 by 100 box centred on the camera: it spans y from -50 to 50 but only half a unit
        // either side of the camera's x.
        tall.size = new Vector2(1f, 100f);
        gameManager.objectDestroyer = tall;
        destroyer.AddComponent<Rigidbody2D>().isKinematic = true;

        gameManager.groundObject = Make("Ground", null, 0f, -3f);
        gameManager.groundObject.AddComponent<BoxCollider2D>().size = new Vector2(10000f, 1f);
        gameManager.clickableLayerMask = 1 << clickableLayer;
        buildingManager.buildingHolder = Make("BuildingHolder").transform;
        // Index 0 is the intact House; index 1 is the BrokenHouse, whose roof is draggable.
        buildingManager.prefabs = new[] { Prefab("House", false), Prefab("BrokenHouse", true) };

        gameManager.instructionsScreen = Make("InstructionsScreen");
        gameManager.ingameUIScreen = Make("IngameUI");
        var saved = Make("SavedCounter", gameManager.ingameUIScreen.transform).AddComponent<NumberOfBuildingsSavedText>();
        saved.text = saved.gameObject.AddComponent<TextMeshProUGUI>();
        saved.text.text = "000";
        VolumeButton(gameManager.ingameUIScreen.transform);
        gameManager.gameOverScreen = EndScreen("GameOverScreen");
        gameManager.gameWonScreen = EndScreen("GameWonScreen");
        gameManager.gameWonScreen.AddComponent<DeactivateOnAwake>();
        Make("Background").AddComponent<ParallaxBG>();
    }

    /// <summary>
    /// The parent is set before the local position, so x and y are taken relative to the parent as
    /// it stands now, or as world coordinates when parent is null.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0f, float y = 0f)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    static GameObject MainCamera(float x)
    {
        var camera = Make("Main Camera", null, x);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        return camera;
    }

    static void VolumeButton(Transform parent)
    {
        var volume = Make("VolumeButton", parent).AddComponent<VolumeButton>();
        volume.volumeButton = volume.gameObject.AddComponent<Button>();
        volume.text = volume.gameObject.AddComponent<TextMeshProUGUI>();
        volume.text.text = "volume: off";
    }

    static AudioSource Audio(string name, Transform parent)
    {
        var source = Make(name, parent).AddComponent<AudioSource>();
        source.clip = new AudioClip();
        return source;
    }

    static GameObject EndScreen(string name)
    {
        var screen = Make(name);
        // Both buttons are children of the screen, so they are shown and hidden with it.
        var restart = Make("RestartButton", screen.transform).AddComponent<RestartButton>();
        restart.button = restart.gameObject.AddComponent<Button>();
        var menu = Make("MainMenuButton", screen.transform).AddComponent<MainMenuButton>();
        menu.button = menu.gameObject.AddComponent<Button>();
        return screen;
    }

    /// <summary>
    /// An inactive prefab: a Base block and, on it, a Roof block that only a broken house lets loose.
    /// </summary>
    static Building Prefab(string name, bool broken)
    {
        var root = Make(name);
        root.tag = "Building";
        root.AddComponent<BoxCollider2D>();
        var building = root.AddComponent<Building>();
        building.mustBeReconstructed = broken;
        // The Base block has no parent block and is never draggable; the Roof hangs under it and
        // is draggable only in the broken house.
        var bottom = NewBlock("Base", root.transform, false, null);
        building.childBlocks.Add(bottom);
        building.childBlocks.Add(NewBlock("Roof", bottom.transform, broken, bottom));
        // Deactivated last, so the loader's Wake stops at this object and the prefab's scripts
        // never wake; copies made by Instantiate keep activeSelf and so start inactive too.
        root.SetActive(false);
        return building;
    }

    static Block NewBlock(string name, Transform parent, bool draggable, Block parentBlock)
    {
        var block = Make(name, parent).AddComponent<Block>();
        block.gameObject.layer = clickableLayer;
        block.draggable = draggable;
        block.parentBlock = parentBlock;
        block.collider2D = block.gameObject.AddComponent<BoxCollider2D>();
        block.body = block.gameObject.AddComponent<Rigidbody2D>();
        block.sprite = block.gameObject.AddComponent<SpriteRenderer>();
        return block;
    }
}
