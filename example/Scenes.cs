using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

/// <summary>
/// The game's three scenes, built in code with the serialized values the editor would hold, as
/// the engine's loader would; art is a blank placeholder sprite.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// PlayerMotor's ground mask is 1 &lt;&lt; 8 = 256, so only objects on this layer count as
    /// ground.
    /// </summary>
    public const int GroundLayer = 8;

    public static void Register()
    {
        Host.RegisterScene("TitleScreen", TitleScreen);
        Host.RegisterScene("Level1", Level1);
        Host.RegisterScene("InBetweenScene", InBetweenScene);
    }

    static void TitleScreen()
    {
        GameObject deathPart = Make("DeathParticles");
        Add<Destroyer>(deathPart, ("life", 1f));
        Add<GameManager>(Make("GameManager"), ("deathPart", Host.Prefab(deathPart)));
        GameObject title = Make("TitleScreen"), levelSelect = Make("LevelSelect");
        // Starts hidden so Program can show the switch that goLevelSelect makes.
        levelSelect.SetActive(false);
        Add<TitleScreenManager>(Make("TitleScreenManager"), ("TitleScreen", title), ("LevelSelect", levelSelect));
    }

    public static void Level1()
    {
        GameObject player = Make("Player", 0, 1);
        player.tag = "Player";
        Add<BoxCollider2D>(player, ("size", new Vector2(1, 2)));
        Add<Rigidbody2D>(player);
        Add<SkeletonAnimation>(player);
        Add<Renderer>(player);
        Animator chargeFlash = Add<Animator>(player);
        Add<PlayerInfo>(player);
        // The ground mask has to match the layer given to Ground below, or the player never counts
        // as grounded.
        Add<PlayerMotor>(player, ("speed", 5f), ("jumpSpeed", 8f), ("distToGround", 1f), ("radius", 0.3f), ("ground", (LayerMask)(1 << GroundLayer)));
        // Speed and gravity scale per projectile; the linear one has gravity scale 0 and flies
        // straight.
        GameObject[] projectiles = { Projectile<LinearProjectile>(15, 0), Projectile<BouncyProjectile>(500, 1), Projectile<StickyProjectile>(500, 1) };
        Add<PlayerShoot>(player, ("projectilePrefabs", projectiles), ("projectileSelected", PlayerShoot.Projectiles.Sticky), ("shakeOnShoot", 0.1f),
            ("velocityForgiveness", 1.5f), ("tpParticlesIn", Particles()), ("tpParticlesOut", Particles()), ("distToHead", 0.5f), ("ammoTimer", 1f), ("anim", chargeFlash));
        // Child of the player, 1 right and 0.5 up from its origin.
        Make("ShotOrigin", 1, 0.5f, player.transform);

        GameObject cam = Make("Main Camera", 0, 1);
        cam.tag = "MainCamera";
        // Replaces the position that Make gave; z -10 puts the camera in front of the z 0 plane.
        cam.transform.localPosition = new Vector3(0, 1, -10);
        Add<Camera>(cam, ("orthographicSize", 7f));
        Add<CamScript>(cam, ("Target", player.transform));

        GameObject canvas = Make("Canvas");
        Image[] tabs = new Image[3];
        for (int i = 0; i < tabs.Length; i++)
        {
            GameObject tab = Make("ToolTab" + i, 40 * i, 0, canvas.transform);
            // Added before the Image so the RectTransform takes the plain Transform's place.
            tab.AddComponent<RectTransform>();
            tabs[i] = tab.AddComponent<Image>();
        }
        // The bar is the canvas's fourth child, after the three tabs; Program reads it as
        // GetChild(3).
        GameObject bar = Make("RechargeBar", 0, -40, canvas.transform);
        bar.AddComponent<RectTransform>();
        Add<UIController>(canvas, ("uiToolTabs", tabs), ("barAnchor", bar), ("activeColor", Color.white), ("inactiveColor", new Color(1, 1, 1, 0.5f)));
        Add<LevelDat>(Make("LevelData"), ("SceneName", "Level1"), ("NextScene", "TitleScreen"), ("ShotPar", 3), ("TargetTime", 30f), ("WorstTime", 60f), ("minYBound", -20f));

        // Centred at x 15 and 60 wide, so it spans x -15 to 45 with its top at y 0.
        Box("Ground", 15, -0.5f, 60, 1).layer = GroundLayer;
        Elevator("EntranceElevator", 0, true);

        GameObject ammunition = Make("Ammunition", 9, 1);
        Add<BoxCollider2D>(ammunition, ("isTrigger", true));
        Add<SpriteRenderer>(Make("AmmunitionSprite", 0, 0, ammunition.transform), ("sprite", new Sprite()));
        Add<Ammunition>(ammunition, ("respawnTimer", 3f), ("growingColor", new Color(1, 1, 1, 0.5f)));

        GameObject door = Box("Door", 12, 6, 0.5f, 3);
        Add<DoorTrigger>(door, ("distanceToMove", 3f));
        // Centre -0.1 and height 0.2 put the button between y -0.2 and 0, flush with the ground
        // top.
        GameObject button = Box("Button", 12, -0.1f, 1, 0.2f);
        // The unpressed sprite reuses the one Box just made.
        Sprite off = button.GetComponent<SpriteRenderer>().sprite;
        Add<TriggerButton>(button, ("onSprite", new Sprite()), ("offSprite", off), ("linkedObject", door));

        GameObject checkpoint = Box("Checkpoint", 15, 1, 1, 2, true);
        Add<Animator>(checkpoint);
        Add<CheckpointScript>(checkpoint);
        GameObject deathBall = Make("DeathBall", 18, 0.5f);
        Add<CircleCollider2D>(deathBall, ("radius", 0.5f), ("isTrigger", true));
        Add<DeathBall>(deathBall);
        Add<ZoneScript>(Make("CameraZone", 22, 3), ("size", new Vector2(12, 10)), ("minOrthSize", 6f), ("maxOrthSize", 10f),
            ("accents", new System.Collections.Generic.List<Vector2> { new Vector2(0, 2) }));
        Elevator("ExitElevator", 26, false);
    }

    static void InBetweenScene()
    {
        GameObject panel = Make("Results");
        Text Line(string name) => Make(name, 0, 0, panel.transform).AddComponent<Text>();
        Add<LevelCompleteUI>(panel, ("LevelName", Line("LevelName")), ("myShots", Line("Shots")), ("ParShots", Line("ParShots")), ("myTime", Line("Time")),
            ("ParTime", Line("ParTime")), ("FinalGrade", Line("Grade")), ("Continue", Make("Continue", 0, -100, panel.transform).AddComponent<Button>()));
    }

    public static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null)
    {
        GameObject gameObject = new GameObject(name);
        // The parent is set first so the coordinates below are relative to it.
        gameObject.transform.parent = parent;
        gameObject.transform.localPosition = new Vector3(x, y, 0);
        return gameObject;
    }

    /// <summary>
    /// Fields are set by name after the component is added, in the order given.
    /// </summary>
    public static T Add<T>(GameObject gameObject, params (string field, object value)[] fields) where T : Component, new()
    {
        T component = gameObject.AddComponent<T>();
        foreach ((string field, object value) in fields)
        {
            Host.Set(component, field, value);
        }
        return component;
    }

    public static GameObject Box(string name, float x, float y, float width, float height, bool trigger = false)
    {
        GameObject box = Make(name, x, y);
        Add<BoxCollider2D>(box, ("size", new Vector2(width, height)), ("isTrigger", trigger));
        Add<SpriteRenderer>(box, ("sprite", new Sprite()));
        return box;
    }

    static void Elevator(string name, float x, bool entrance)
    {
        // Centre y 2 and height 4 make the elevator span y 0 to 4, standing on the ground.
        GameObject elevator = Make(name, x, 2);
        Add<BoxCollider2D>(elevator, ("size", new Vector2(2, 4)), ("isTrigger", true));
        GameObject monkaS = Make("MonkaS", 0, 0, elevator.transform);
        monkaS.SetActive(false);
        Add<ElevatorScript>(elevator, ("DoorL", Make("DoorL", 0, 0, elevator.transform)), ("DoorR", Make("DoorR", 0, 0, elevator.transform)),
            ("MonkaS", monkaS), ("EnteranceElevator", entrance));
    }

    static GameObject Projectile<T>(float speed, float gravityScale) where T : Projectile, new()
    {
        GameObject projectile = Make(typeof(T).Name);
        Add<Rigidbody2D>(projectile, ("gravityScale", gravityScale));
        Add<CircleCollider2D>(projectile, ("radius", 0.2f));
        Add<T>(projectile, ("speed", speed));
        return Host.Prefab(projectile);
    }

    static GameObject Particles()
    {
        GameObject particles = Make("TeleportParticles");
        Add<Destroyer>(particles, ("life", 0.5f));
        return Host.Prefab(particles);
    }
}
