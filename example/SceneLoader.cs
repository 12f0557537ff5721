// The start's scene: Unity would load the game's one scene from its file; here it is built in code,
// with every field that the scripts read wired. Art is a blank placeholder.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class SceneLoader
{
    /// <summary>
    /// Sixty frames a second, the same rate that the wait command uses to turn seconds into frames.
    /// </summary>
    public const float FrameTime = 1f / 60f;

    /// <summary>
    /// Builds the scene with its objects inactive, then wakes them all at once, the engine boot last,
    /// and runs the first frame.
    /// </summary>
    public static void Load(string dataFolder)
    {
        SceneManager.LoadScene("Game");
        // Set while everything is still inactive, so no script's Awake or Start can run before the
        // folder is chosen.
        Application.persistentDataPath = dataFolder;
        GameObject root = new GameObject("Scene");
        // While the root is inactive, no Awake, OnEnable or Start runs, so the scripts added below
        // see their fields only once every one of them is assigned when the root is activated at
        // the end.
        root.SetActive(false);

        // The tag lets Camera.main find this camera.
        GameObject camera = Go("Main Camera", root);
        camera.tag = "MainCamera";
        // The orthographic size is half the visible height in world units, so this shows 22.72
        // units from top to bottom.
        camera.AddComponent<Camera>().orthographicSize = 5.68f * 2f;
        // The camera sits at z -100, in front of the world, which is built at z 0, and it looks
        // along +z.
        camera.transform.position = new Vector3(0f, 0f, -100f);

        GameMgr gameMgr = Go("GameMgr", root).AddComponent<GameMgr>();
        gameMgr.m_uiButtonClickedSfx = Clip("click");
        gameMgr.uiButtonDeniedSfx = Clip("denied");

        GameObject sceneMgr = Go("OGSceneMgr", root);
        sceneMgr.AddComponent<OGSceneMgr>();
        // Every scene object starts inactive; the scene scripts decide which one is shown.
        BuildGameScene(Go("GameScene", sceneMgr, active: false));
        BuildHomeScene(Go("HomeScene", sceneMgr, active: false));
        GameObject results = Go("ResultsScene", sceneMgr, active: false);
        // The results scene has only a canvas and a Retry button.
        results.AddComponent<ResultsScene>().m_canvas = Go("Canvas", results);
        Button("Retry", results.GetComponent<ResultsScene>().m_canvas);
        BuildShopScene(Go("ShopSceneSample", sceneMgr, active: false));

        Go("OGEngine", root).AddComponent<OGEngine>();
        root.SetActive(true);
        Application.RunFrame(FrameTime);
    }

    private static void BuildGameScene(GameObject sceneObject)
    {
        GameScene scene = sceneObject.AddComponent<GameScene>();
        scene.m_canvas = Go("Canvas", sceneObject);
        scene.m_levelText = Label("LevelText", scene.m_canvas);
        Button("Skip", scene.m_canvas);
        scene.m_gameWorld = Go("World", sceneObject);
        scene.m_bgm = Clip("bgm");
        scene.m_successSfx = Clip("success");
        scene.m_deathSfx = Clip("death");
        // The background materials are blank and carry only a name.
        scene.m_backgroundGradientMaterial = new Material { name = "BackgroundGradient" };
        scene.m_backgroundTopMaterial = new Material { name = "BackgroundTop" };
        scene.m_backgroundBottomMaterial = new Material { name = "BackgroundBottom" };
        // The obstacle material is the only asset loaded from Resources rather than made here.
        scene.m_obstacleMaterial = Resources.Load<Material>("Materials/Obstacle");
        // The theme gives a top and a bottom background colour for each of the three states,
        // normal, game over and success, and the obstacle colour for the normal state.
        scene.m_theme = new Theme
        {
            m_backgroundColorTopNormal = new Color(0.2f, 0.6f, 0.9f),
            m_backgroundColorBottomNormal = new Color(0.1f, 0.3f, 0.6f),
            m_backgroundColorTopGameOver = new Color(0.9f, 0.3f, 0.2f),
            m_backgroundColorBottomGameOver = new Color(0.5f, 0.1f, 0.1f),
            m_backgroundColorTopSuccess = new Color(0.3f, 0.9f, 0.4f),
            m_backgroundColorBottomSuccess = new Color(0.1f, 0.5f, 0.2f),
            m_obstacleColorNormal = Color.white
        };

        GameObject playerObject = Go("Player", scene.m_gameWorld);
        // The tag comes from Player.Tag, so a lookup by that tag finds this object.
        playerObject.tag = Player.Tag;
        Player player = scene.m_player = playerObject.AddComponent<Player>();
        // The player's collider is a 16-segment circle of radius 0.5 on a child object, while the
        // finish's trigger below is 0.6, a little wider.
        Circle(Go("Collider", playerObject).AddComponent<PolygonCollider2D>(), 0.5f);
        player.m_selectionCircle = Go("SelectionCircle", playerObject);
        player.m_selectionCircle.AddComponent<SpriteRenderer>();
        player.m_coreSprite = Go("Core", playerObject).AddComponent<SpriteRenderer>();
        player.m_fillColorAlive = Color.white;
        player.m_fillColorDead = new Color(1f, 0.2f, 0.2f);
        player.m_fillColorSuccess = new Color(0.2f, 1f, 0.4f);

        GameObject finishObject = Go("Finish", scene.m_gameWorld);
        finishObject.tag = Finish.Tag;
        scene.m_finish = finishObject.AddComponent<Finish>();
        PolygonCollider2D goal = finishObject.AddComponent<PolygonCollider2D>();
        goal.isTrigger = true;
        Circle(goal, 0.6f);
        GameObject flag = Go("Flag", finishObject);
        flag.AddComponent<SpriteRenderer>();
        // The flag grows from zero to full size once in 0.5 s under the id "levelstart";
        // "levelpass" swings it between 1 and 1.5 times and keeps going, because its loop count is
        // left at -1.
        Scale(flag, "levelstart", Vector3.zero, Vector3.one, 0.5f, LeanTweenType.once);
        Scale(flag, "levelpass", Vector3.one, Vector3.one * 1.5f, 0.25f, LeanTweenType.pingPong);

        // The pass effect starts inactive, while the fail effect starts active.
        GameObject passEffect = Go("PassEffect", scene.m_gameWorld, active: false);
        scene.m_passEffect = passEffect.AddComponent<PassEffect>();
        scene.m_passEffect.m_fireworkTrail = Sprite("FireworkTrail", passEffect);
        scene.m_passEffect.m_fireworkHead = Sprite("FireworkHead", passEffect);
        scene.m_passEffect.m_fireworkBall = Sprite("FireworkBall", passEffect);
        GameObject failEffect = Go("FailEffect", scene.m_gameWorld);
        scene.m_failEffect = failEffect.AddComponent<FailEffect>();
        scene.m_failEffect.m_particleFx = Go("Particles", failEffect).AddComponent<ParticleSystem>();
        scene.m_activeLevelParent = Go("ActiveLevel", scene.m_gameWorld);

        // The levels hang under the scene object, outside World, and are named "0", "1" and "2".
        scene.m_levelsGroup = Go("Levels", sceneObject);
        GameObject level0 = Level("0", scene.m_levelsGroup);
        // Level 0 has a box of side 2 to the left and a circle of size 1 up to the right.
        MeshObstacle(level0, MeshTypeEnum.Box, -3.5f, 0f, 2f);
        MeshObstacle(level0, MeshTypeEnum.Circle, 3.5f, 2f, 1f);
        GameObject level1 = Level("1", scene.m_levelsGroup);
        // The arc has radius 3 and spans 120 degrees centred on +x, from -60 to +60 degrees; the
        // fan keeps the default 90 degrees.
        MeshObstacle(level1, MeshTypeEnum.Arc, 0f, 1.5f, 3f, 120f);
        MeshObstacle(level1, MeshTypeEnum.Fan, -3f, 4f, 1.5f);
        // The spiral turns 270 degrees while its radius grows from 1 to 2.
        MeshObstacle(level1, MeshTypeEnum.Spiral, -3f, -2f, 1f, 270f, 2f);
        GameObject level2 = Level("2", scene.m_levelsGroup);
        // Two poles of length 4 sit at x -6.4 and x 6.4; only the one on the left pulses, with a
        // loop count of 1, so isOverrideLoopCount is set.
        PoleObstacleBuilder flat = Go("Pole", level2, -6.4f, 2f).AddComponent<PoleObstacleBuilder>();
        flat.Length = 4f;
        Scale(flat.gameObject, "pulse", Vector3.one, new Vector3(1.3f, 1.3f, 1f), 0.5f, LeanTweenType.pingPong, 1);
        PoleObstacleBuilder pointed = Go("Pole", level2, 6.4f, -1f).AddComponent<PoleObstacleBuilder>();
        pointed.Length = 4f;
        pointed.IsFlipped = true;
        pointed.InnerCapType = PoleObstacleBuilder.CapType.Pointed;
        pointed.OuterCapType = PoleObstacleBuilder.CapType.Pointed;
        // Level 2 plays "pulse" after 0.5 s, and at 2 s RESET starts the list again, so it pulses
        // in a repeating cycle.
        level2.GetComponent<Level>().m_animationInstructions = new[]
        {
            new AnimationInstruction { m_name = "pulse", m_time = 0.5f },
            new AnimationInstruction { m_name = "RESET", m_time = 2f }
        };
    }

    private static void BuildHomeScene(GameObject sceneObject)
    {
        HomeScene scene = sceneObject.AddComponent<HomeScene>();
        scene.m_canvas = Go("Canvas", sceneObject);
        scene.m_uiGroup = Go("UI", scene.m_canvas);
        scene.m_uiContentGroup = Go("Content", scene.m_uiGroup);
        scene.m_levelText = Label("LevelText", scene.m_uiContentGroup);
        scene.m_homeGroup = Go("Home", scene.m_uiContentGroup);
        Button("Play", scene.m_homeGroup);
        Button("Levels", scene.m_homeGroup);
        Button("Info", scene.m_homeGroup);
        scene.m_enableAudioButton = Button("AudioOn", scene.m_homeGroup);
        scene.m_disableAudioButton = Button("AudioOff", scene.m_homeGroup);
        scene.m_failGroup = Go("Fail", scene.m_uiContentGroup);
        Label("Title", scene.m_failGroup, "FAILED");
        Button("Retry", scene.m_failGroup);
        scene.m_successGroup = Go("Success", scene.m_uiContentGroup);
        Label("Title", scene.m_successGroup, "PASSED");
        Button("Next", scene.m_successGroup);
        scene.m_comingSoonGroup = Go("ComingSoon", scene.m_uiContentGroup);
        Label("Title", scene.m_comingSoonGroup, "ALL LEVELS CLEARED! MORE COMING SOON");
        Button("Home", scene.m_comingSoonGroup);
        scene.m_bottomGroup = Go("Bottom", scene.m_uiGroup);
        Button("Share", scene.m_bottomGroup);
        Button("Rate", scene.m_bottomGroup);
        Button("Leaderboard", scene.m_bottomGroup);

        scene.m_levelsGroup = Go("Levels", scene.m_canvas);
        // The level button is made without Go: it gets a RectTransform and a Button at creation,
        // and its local position is not reset to zero.
        GameObject levelButton = new GameObject("LevelButton", typeof(RectTransform), typeof(Button));
        levelButton.transform.SetParent(Go("Grid", scene.m_levelsGroup).transform);
        scene.m_levelSelectButton = levelButton.AddComponent<LevelSelectButton>();
        scene.m_levelSelectButton.m_text = Label("Text", levelButton, "1");
        scene.m_infoGroup = Go("Info", scene.m_canvas);
        Label("Text", scene.m_infoGroup, "Drag the piece to the finish without touching anything.");
        Button("Back", scene.m_infoGroup);
    }

    private static void BuildShopScene(GameObject sceneObject)
    {
        ShopSceneSample scene = sceneObject.AddComponent<ShopSceneSample>();
        scene.m_canvas = Go("Canvas", sceneObject);
        scene.m_coinText = Label("Coins", scene.m_canvas);
        scene.m_highscoreText = Label("Best", scene.m_canvas);
        scene.m_contentPanel = Go("Content", scene.m_canvas).transform;
        Button("Back", scene.m_canvas);

        // The coin button template is deactivated once it is built; the milestone template is left
        // active.
        GameObject coinTemplate = scene.m_coinShopButtonTemplate = Button("CoinButton", scene.m_canvas);
        coinTemplate.SetActive(false);
        ShopButton(coinTemplate.AddComponent<CoinShopButtonSample>(), sceneObject);
        GameObject milestoneTemplate = scene.m_milestoneShopButtonTemplate = Button("MilestoneButton", scene.m_canvas);
        MilestoneShopButtonSample milestone = milestoneTemplate.AddComponent<MilestoneShopButtonSample>();
        ShopButton(milestone, sceneObject);
        // The lock button is a child of the milestone template, and the lock character and the
        // requirement text sit under it.
        milestone.lockButton = Button("Lock", milestoneTemplate);
        milestone.m_lockCharacterGObj = Go("LockCharacter", milestone.lockButton);
        milestone.unlockRequirementText = Label("Requirement", milestone.lockButton);
        milestone.m_newTagImage = Go("NewTag", milestoneTemplate);

        // The locked dialog starts hidden.
        scene.m_milestoneCharacterLockedDialog = Go("LockedDialog", scene.m_canvas, active: false);
        scene.m_milestoneLockedMessageText = Label("Message", scene.m_milestoneCharacterLockedDialog);
        Button("Close", scene.m_milestoneCharacterLockedDialog);
    }

    private static void ShopButton(BaseShopButtonSample button, GameObject shopScene)
    {
        // These are the fields that both kinds of shop button share; shopScene is the shop's own
        // scene object.
        button.shopScene = shopScene;
        button.characterGameObject = Go("Character", button.gameObject);
        button.characterNameText = Label("Name", button.gameObject);
        button.characterDescriptionText = Label("Description", button.gameObject);
    }

    /// <summary>
    /// The parent is set before the position, so x and y are local to the parent; children stay
    /// active themselves but run only once every ancestor is active.
    /// </summary>
    private static GameObject Go(string name, GameObject parent, float x = 0f, float y = 0f, bool active = true)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent.transform);
        gameObject.transform.localPosition = new Vector3(x, y, 0f);
        gameObject.SetActive(active);
        return gameObject;
    }

    private static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Go(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    private static GameObject Button(string name, GameObject parent)
    {
        GameObject button = Go(name, parent);
        button.AddComponent<Button>();
        return button;
    }

    private static GameObject Sprite(string name, GameObject parent)
    {
        GameObject sprite = Go(name, parent);
        sprite.AddComponent<SpriteRenderer>();
        return sprite;
    }

    /// <summary>
    /// The clip is a blank one that carries only its name.
    /// </summary>
    private static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    /// <summary>
    /// CreateCircle(16, r) gives 18 vertices: the centre, then 17 rim points, the last of them
    /// repeating the first, and the path takes them in that order.
    /// </summary>
    private static void Circle(PolygonCollider2D collider, float radius)
    {
        collider.pathCount = 1;
        collider.SetPath(0, MeshUtility.CreatePolygonCollider2DPathFromPerimeter(MeshUtility.CreateCircle(16, radius)));
    }

    private static GameObject Level(string name, GameObject parent)
    {
        GameObject level = Go(name, parent);
        // A level without instructions gets an empty array rather than null.
        level.AddComponent<Level>().m_animationInstructions = new AnimationInstruction[0];
        return level;
    }

    private static void MeshObstacle(GameObject level, MeshTypeEnum type, float x, float y, float size, float angle = 90f, float size2 = 1f)
    {
        // The object is named after its shape, such as "Box"; every obstacle is 0.4 thick and has
        // 16 subdivisions.
        MeshObstacleBuilder builder = Go(type.ToString(), level, x, y).AddComponent<MeshObstacleBuilder>();
        builder.MeshType = type;
        builder.Size = size;
        builder.Size2 = size2;
        builder.ArcAngleInDegrees = angle;
        builder.Thickness = 0.4f;
        builder.Subdivisions = 16;
    }

    /// <summary>
    /// A loop count above zero switches the override on; the default of -1 leaves the animation's
    /// own loop type in charge, and the ease is always easeOutSine.
    /// </summary>
    private static void Scale(GameObject target, string id, Vector3 from, Vector3 to, float duration, LeanTweenType loopType, int loopCount = -1)
    {
        OScaleAnimation animation = target.AddComponent<OScaleAnimation>();
        animation.animationId = id;
        animation.initialScale = from;
        animation.targetScale = to;
        animation.animationDuration = duration;
        animation.animationBaseLoopType = loopType;
        animation.isOverrideLoopCount = loopCount > 0;
        animation.loopCount = loopCount;
        animation.animationBaseEase = LeanTweenType.easeOutSine;
    }
}
