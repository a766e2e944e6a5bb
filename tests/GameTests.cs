/*
 * Drives the game end to end: every fact starts with Play.Load or Play.Level, then builds extra
 * objects with the Scenes helpers, feeds input through Input and the Play helpers, and advances
 * time with Host.Step(Play.Frame) or Play.Run for a span of seconds. Assertions then read
 * component state, transforms and the active scene. SceneManager.LoadScene only records
 * Host.pendingScene, so a step must follow any scene change before the new scene can be checked.
 * Many checks bracket a timed event between two runs, with one run ending just before the moment
 * under test and the next just after it.
 */
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// One test for each thing the game does, through the example's scenes.
/// </summary>
public class GameTests
{
    [Fact]
    public void TitleScreenShowsOnePanelAndLoadsTheChosenScene()
    {
        Play.Load("TitleScreen");
        Host.Step(Play.Frame);
        // The reloaded title screen's GameManager removed itself.
        Assert.Single(Object.FindObjectsOfType<GameManager>());
        TitleScreenManager title = Play.Find<TitleScreenManager>();
        // goLevelSelect and goTitleScreen toggle the two panels so that exactly one is active;
        // each tuple checks both flags in one assertion.
        title.goLevelSelect();
        Assert.Equal((false, true), (title.TitleScreen.activeSelf, title.LevelSelect.activeSelf));
        title.goTitleScreen();
        Assert.Equal((true, false), (title.TitleScreen.activeSelf, title.LevelSelect.activeSelf));
        title.ExitGame();
        Assert.True(Application.hasQuit);
        // goScene only queues the load, so the active scene's name changes only after the
        // following step.
        title.goScene("Level1");
        Host.Step(Play.Frame);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EntranceElevatorHoldsThePlayerThenLetsHimOut()
    {
        Play.Load("TitleScreen");
        // The manager survives the load into Level1, as the Assert.Same after the step confirms,
        // so the player is read from that same manager.
        GameManager manager = GameManager.instance;
        manager.MoveTo("Level1");
        Host.Step(Play.Frame);
        Assert.Same(manager, GameManager.instance);
        GameObject player = manager.player;
        ElevatorScript entrance = Object.FindObjectsOfType<ElevatorScript>().First(e => e.EnteranceElevator);
        // The player is expected exactly at the entrance elevator's position shifted by -0.25 in x
        // and -1 in y, hidden, with the camera aimed at the elevator rather than at him.
        Vector3 spot = entrance.transform.position + new Vector3(-0.25f, -1, 0);
        Assert.Equal(spot, player.transform.position);
        Assert.False(player.activeSelf);
        Assert.Same(entrance.transform, CamScript.instance.Target);
        // The runs bracket the door opening between 1.4 s and 1.6 s after arrival; the player
        // appears and takes back the camera before 2.6 s, and the door has shut again by 3.1 s.
        Play.Run(1.4f);
        Assert.False(entrance.Open);
        Play.Run(0.2f);
        Assert.True(entrance.Open);
        Assert.False(player.activeSelf);
        Play.Run(1f);
        Assert.True(player.activeSelf);
        Assert.Same(player.transform, CamScript.instance.Target);
        Play.Run(0.5f);
        Assert.False(entrance.Open);
        // After moving the player away to (5, 1), QuickLoad must put him back on the same entrance
        // spot, compared exactly.
        Play.Put(player, 5, 1);
        manager.QuickLoad();
        Assert.Equal(spot, player.transform.position);
    }

    [Fact]
    public void PlayerWalksFlipsAndJumpsOnlyFromTheGround()
    {
        GameObject player = Play.Level();
        SkeletonAnimation anim = player.GetComponent<SkeletonAnimation>();
        Rigidbody2D rb = player.GetComponent<Rigidbody2D>();
        Play.Run(0.5f);
        // After half a second of settling, the player rests at y 1 to two decimal places and plays
        // the idle animation.
        Assert.Equal(1f, player.transform.position.y, 2);
        Assert.Equal("idle_0", anim.AnimationName);
        float x = player.transform.position.x;
        Input.SetAxis("Horizontal", 1);
        Play.Run(1f);
        // One second with the axis at 1 must cover 4.8 to 5.2 units, so walking runs at about 5
        // units per second.
        Assert.InRange(player.transform.position.x - x, 4.8f, 5.2f);
        Assert.Equal(("walk", true), (anim.AnimationName, anim.loop));
        Play.Hold("Horizontal", -1, 0.1f);
        // A tenth of a second with the axis at -1 is enough to mirror the player through a
        // negative x scale.
        Assert.True(player.transform.localScale.x < 0);
        Play.Press("Jump");
        Play.Run(0.2f);
        Assert.True(player.transform.position.y > 1.5f);
        Assert.Equal(("descend", false), (anim.AnimationName, anim.loop));
        // A second Jump press while airborne must leave vertical speed below 6, so no new jump is
        // given in the air.
        Play.Press("Jump");
        Assert.True(rb.velocity.y < 6);
        Play.Run(2f);
        // Up held through the landing jumps once.
        Play.Hold("Vertical", 1, 2.5f);
        Assert.Equal(1f, player.transform.position.y, 2);
    }

    [Fact]
    public void FireSendsTheSelectedProjectileTowardTheMouseAndReplacesTheOld()
    {
        GameObject player = Play.Level();
        PlayerShoot shoot = player.GetComponent<PlayerShoot>();
        Input.mousePosition = new Vector3(800, 300);
        Play.Press("Fire1");
        Projectile first = shoot.activeProjectile;
        Assert.IsType<LinearProjectile>(first);
        // Move.x above 0.9 means the projectile heads almost straight along +x toward this mouse
        // position.
        Assert.True(first.Move.x > 0.9f);
        Assert.Equal(1, LevelDat.instance.CurShot);
        Assert.Equal(CamScript.Effect.Shake, CamScript.instance.currentEffect);
        Play.Run(0.1f);
        // More than 2 units ahead after 0.1 s means the linear projectile travels faster than 20
        // units per second.
        Assert.True(first.transform.position.x > player.transform.position.x + 2);
        Play.Press("Fire1");
        // Firing again destroys the old projectile, so its implicit bool turns false, while a new
        // one takes its place and the shot count rises to 2.
        Assert.False(first);
        Assert.True(shoot.activeProjectile);
        Assert.Equal(2, LevelDat.instance.CurShot);
    }

    [Fact]
    public void TeleportMovesThePlayerOntoTheProjectileAndSpendsTheCharge()
    {
        GameObject player = Play.Level();
        PlayerShoot shoot = player.GetComponent<PlayerShoot>();
        Rigidbody2D rb = player.GetComponent<Rigidbody2D>();
        Animator flash = player.GetComponent<Animator>();
        Input.mousePosition = new Vector3(800, 300);
        Play.Press("Fire1");
        Play.Run(0.2f);
        Projectile projectile = shoot.activeProjectile;
        // Teleporting destroys the projectile; the player must then sit exactly where it was, with
        // velocity zeroed and the charge spent to 0.
        Play.Press("Fire2");
        Assert.False(projectile);
        Assert.Equal(projectile.transform.position, player.transform.position);
        Assert.Equal(Vector2.zero, rb.velocity);
        Assert.Equal(0, shoot.Recharge);
        // Two Destroyer objects appear at the teleport, and all of them are gone 0.6 s later.
        Assert.Equal(2, Object.FindObjectsOfType<Destroyer>().Length);
        // Clearing the full trigger here means any later true from GetBool must come from a new
        // fill.
        flash.ResetTrigger("full");
        Play.Run(0.1f);
        // Gravity is off shortly after the teleport and is back near 1 by the end of the test.
        Assert.Equal(0, rb.gravityScale);
        Play.Run(0.5f);
        Assert.Empty(Object.FindObjectsOfType<Destroyer>());
        // Charge 0.6 s after the teleport lies between 0.55 and 0.65, about one unit per second
        // from 0; while it is below full, Fire1 adds no shot, so CurShot stays 1.
        Assert.InRange(shoot.Recharge, 0.55f, 0.65f);
        Assert.False(shoot.CanShoot);
        Play.Press("Fire1");
        Assert.Equal(1, LevelDat.instance.CurShot);
        Assert.False(flash.GetBool("full"));
        Play.Run(0.5f);
        // By 1.1 s the charge is capped at exactly 1 and the full trigger has been set; after
        // clearing it, a further second with no new set shows it fires once per fill.
        Assert.True(shoot.CanShoot);
        Assert.Equal(1, shoot.Recharge);
        Assert.True(flash.GetBool("full"));
        flash.ResetTrigger("full");
        Play.Run(1f);
        Assert.False(flash.GetBool("full"));
        Assert.Equal(1, rb.gravityScale, 0.05f);
    }

    [Fact]
    public void LinearDiesOnAHitStickyPinsItselfAndBouncyMovesByPhysics()
    {
        GameObject player = Play.Level();
        PlayerShoot shoot = player.GetComponent<PlayerShoot>();
        Scenes.Box("Wall", 5, 2, 1, 4);
        Input.mousePosition = new Vector3(800, 300);
        Play.Press("Fire1");
        Projectile linear = shoot.activeProjectile;
        // Half a second is long enough for the linear projectile to reach the Wall box at x 5 and
        // be destroyed.
        Play.Run(0.5f);
        Assert.False(linear);

        shoot.ProjectileSelected = PlayerShoot.Projectiles.Sticky;
        Play.Press("Fire1");
        Projectile sticky = shoot.activeProjectile;
        Play.Run(0.6f);
        Vector3 stuck = sticky.transform.position;
        // The sticky projectile stops at x 4.3, and its position then stays exactly the same for
        // another half second.
        Assert.Equal(4.3f, stuck.x, 2);
        Play.Run(0.5f);
        Assert.Equal(stuck, sticky.transform.position);

        shoot.ProjectileSelected = PlayerShoot.Projectiles.Bouncy;
        Play.Press("Fire1");
        Rigidbody2D bouncy = shoot.activeProjectile.GetComponent<Rigidbody2D>();
        Play.Run(0.1f);
        // Equal x speed across 0.1 s means nothing slows the bouncy projectile horizontally, while
        // gravity already drives it downward faster than 1 unit per second.
        float speed = bouncy.velocity.x;
        Play.Run(0.1f);
        Assert.Equal(speed, bouncy.velocity.x);
        Assert.InRange(speed, 9, 11);
        Assert.True(bouncy.velocity.y < -1);
    }

    [Fact]
    public void ScrollOrSwitchToolStepsTheSelectionOncePerChangeAndTheTabsFollow()
    {
        Play.Level();
        PlayerShoot shoot = Play.Find<PlayerShoot>();
        UIController ui = Play.Find<UIController>();
        // Tab alphas show the selection, 1 for the selected tab and 0.5 for the others, in the
        // order Linear, Bouncy, Sticky that the three checks imply.
        Assert.Equal(PlayerShoot.Projectiles.Linear, shoot.ProjectileSelected);
        Assert.Equal(new[] { 1, 0.5f, 0.5f }, ui.uiToolTabs.Select(t => t.color.a));
        // Holding Switch Tool for half a second advances the selection just one step, Linear to
        // Bouncy; the two separate scroll holds then advance it once each, ending on Sticky.
        Play.Hold("Switch Tool", 1, 0.5f);
        Assert.Equal(PlayerShoot.Projectiles.Bouncy, shoot.ProjectileSelected);
        Assert.Equal(new[] { 0.5f, 1, 0.5f }, ui.uiToolTabs.Select(t => t.color.a));
        Assert.Equal(1, ui.uiToolTabs[1].GetComponent<RectTransform>().localScale.x);
        Play.Hold("Mouse ScrollWheel", 1, 0.1f);
        Play.Hold("Mouse ScrollWheel", 1, 0.1f);
        Assert.Equal(PlayerShoot.Projectiles.Sticky, shoot.ProjectileSelected);
        Assert.Equal(new[] { 0.5f, 0.5f, 1 }, ui.uiToolTabs.Select(t => t.color.a));
    }

    [Fact]
    public void RechargeBarFollowsTheChargeAndRReloadsTheLevel()
    {
        GameObject player = Play.Level();
        PlayerShoot shoot = player.GetComponent<PlayerShoot>();
        // Child 3 of the UI controller is the recharge bar, whose x scale mirrors the charge: 1
        // when full and about 0.5 half a second after a teleport empties it.
        Transform bar = Play.Find<UIController>().transform.GetChild(3);
        Assert.Equal(1, bar.localScale.x);
        Input.mousePosition = new Vector3(800, 300);
        Play.Press("Fire1");
        Play.Press("Fire2");
        Play.Run(0.5f);
        Assert.InRange(bar.localScale.x, 0.45f, 0.55f);
        Assert.Equal(shoot.Recharge, bar.localScale.x, 2);
        // After the R press the old player is destroyed, Level1 is active again and the manager
        // holds a new live player.
        Play.Press("R");
        Assert.False(player);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.True(GameManager.instance.player);
    }

    [Fact]
    public void AmmunitionRefillsAnEmptyChargeThenRegrows()
    {
        GameObject player = Play.Level();
        PlayerShoot shoot = player.GetComponent<PlayerShoot>();
        Ammunition ammunition = Play.Find<Ammunition>();
        Collider2D pickup = ammunition.GetComponent<Collider2D>();
        // With a full charge, standing at x 9 leaves the pickup enabled, so it refills only an
        // empty charge.
        Play.Put(player, 9, 1);
        Play.Run(0.1f);
        Assert.True(pickup.enabled);
        Play.Put(player, 6, 1);
        // Firing to the left and teleporting empties the charge; a rock placed at x 9 on its own
        // does not take the pickup.
        Input.mousePosition = new Vector3(0, 300);
        Play.Press("Fire1");
        Play.Press("Fire2");
        GameObject rock = Play.Rock(9, 1);
        Play.Run(0.1f);
        Assert.True(pickup.enabled);
        Object.Destroy(rock);
        Play.Put(player, 9, 1);
        Play.Run(0.1f);
        // Once the player returns, the charge is full again and the pickup turns off, regrows to a
        // scale between 0.4 and 0.7 after 1.5 s, and is enabled again with a white sprite by 3 s.
        Assert.True(shoot.CanShoot);
        Assert.False(pickup.enabled);
        Play.Run(1.5f);
        Assert.InRange(ammunition.transform.localScale.x, 0.4f, 0.7f);
        Assert.False(pickup.enabled);
        Play.Run(1.5f);
        Assert.True(pickup.enabled);
        Assert.Equal(Color.white, ammunition.GetComponentInChildren<SpriteRenderer>().color);
    }

    [Fact]
    public void ButtonHoldsTheDoorUpWhileAnythingRestsOnIt()
    {
        Play.Level();
        TriggerButton button = Play.Find<TriggerButton>();
        Transform door = Play.Find<DoorTrigger>().transform;
        float closed = door.position.y;
        // Two rocks rest on the button; the door stays 3 above its closed height while either
        // remains and drops back only after both are gone, so the button must count each occupant.
        GameObject left = Play.Rock(11.75f, 1), right = Play.Rock(12.25f, 1);
        Play.Run(1f);
        Assert.True(button.IsPressed);
        Assert.Equal(closed + 3, door.position.y);
        Object.Destroy(left);
        Play.Run(0.2f);
        Assert.True(button.IsPressed);
        Assert.Equal(closed + 3, door.position.y);
        Object.Destroy(right);
        Play.Run(0.2f);
        Assert.False(button.IsPressed);
        Assert.Equal(closed, door.position.y);
    }

    [Fact]
    public void SwitchLatchesOnAHitAndTurnsItsObjectOn()
    {
        Play.Level();
        GameObject gate = Scenes.Box("Gate", 30, 5, 1, 1);
        DoorTrigger door = Scenes.Add<DoorTrigger>(gate, ("distanceToMove", 2f));
        TriggerSwitch lever = Scenes.Add<TriggerSwitch>(Scenes.Box("Switch", 30, 0.25f, 1, 0.5f), ("linkedObject", gate));
        // The rock dropped at x 30 latches the switch: the gate rises by its distanceToMove of 2,
        // from y 5 to 7, and stays active after the rock is destroyed.
        GameObject rock = Play.Rock(30, 2);
        Play.Run(1f);
        Assert.True(lever.IsPressed);
        Assert.True(door.IsActive);
        Assert.Equal(7, gate.transform.position.y);
        Object.Destroy(rock);
        Play.Run(0.5f);
        Assert.True(lever.IsPressed);
        Assert.True(door.IsActive);
    }

    [Fact]
    public void TimedSwitchIsPressedForItsTimeByAHitFromAbove()
    {
        GameObject player = Play.Level();
        GameObject gate = Scenes.Box("Gate", 40, 8, 1, 1);
        DoorTrigger door = Scenes.Add<DoorTrigger>(gate, ("distanceToMove", 2f));
        TriggerTimedSwitch timed = Scenes.Add<TriggerTimedSwitch>(Scenes.Box("TimedSwitch", 30, 3.5f, 1, 0.5f), ("linkedObject", gate), ("time", 1f));
        Play.Put(player, 30, 1);
        Play.Run(0.1f);
        Play.Press("Jump");
        Play.Run(1f);
        // The player's head hit it from below.
        Assert.True(player.transform.position.y < 2.3f);
        // A hit from below leaves the timed switch unpressed; only the rock dropped from y 5
        // presses it.
        Assert.False(timed.IsPressed);
        Play.Rock(30, 5);
        Play.Run(0.5f);
        Assert.True(timed.IsPressed);
        Assert.True(door.IsActive);
        // One further second, matching the switch's time of 1, releases both the switch and the
        // linked door.
        Play.Run(1f);
        Assert.False(timed.IsPressed);
        Assert.False(door.IsActive);
    }

    [Fact]
    public void HazardsKillThePlayerAndDestroyOtherThings()
    {
        GameObject player = Play.Level();
        // Rocks at x 18 and inside the Field at x 50 are both destroyed within half a second.
        GameObject rock = Play.Rock(18, 2);
        GameObject fieldRock = Play.Rock(50, 3);
        Scenes.Add<Field>(Scenes.Box("Field", 50, 1, 2, 2, true));
        GameObject mover = Scenes.Box("Mover", 30, 1, 0.8f, 0.8f);
        Scenes.Add<Rigidbody2D>(mover, ("gravityScale", 0f));
        Scenes.Add<MovingDeathBall>(mover, ("speed", 2f), ("isHorizontal", true));
        Scenes.Box("Wall", 26, 1, 1, 1);
        GameObject flicker = Scenes.Box("Flicker", 40, 3, 2, 0.5f);
        CircleCollider2D spikes = Scenes.Make("Spikes", 0, 0, flicker.transform).AddComponent<CircleCollider2D>();
        DeathPlatform platform = Scenes.Add<DeathPlatform>(flicker, ("StateCD", 2f), ("PlatformRenderer", flicker.GetComponent<SpriteRenderer>()));
        Play.Put(player, 28, 1);
        Play.Run(0.5f);
        Assert.False(rock);
        Assert.False(fieldRock);
        // Half a second in, State is false with the solid box off, the spikes on and alpha at 0.2;
        // by 2.5 s State is true and the two colliders have swapped.
        Assert.False(platform.State);
        Assert.Equal((false, true), (flicker.GetComponent<BoxCollider2D>().enabled, spikes.enabled));
        Assert.Equal(0.2f, platform.PlatformRenderer.color.a);
        // The moving ball pushes on past the player and turns back at the wall.
        Play.Run(0.5f);
        Assert.True(mover.GetComponent<Rigidbody2D>().velocity.x < 0);
        Play.Put(player, 35, 1);
        Play.Run(1.5f);
        Assert.True(mover.GetComponent<Rigidbody2D>().velocity.x > 0);
        Assert.True(platform.State);
        Assert.Equal((true, false), (flicker.GetComponent<BoxCollider2D>().enabled, spikes.enabled));

        // At x 18 the player dies; after 2 s to respawn, the Field at x 50 kills him without
        // destroying his object, and after another 2 s a drop to y -21 kills and hides him.
        Play.Put(player, 18, 1);
        Play.Run(0.1f);
        Assert.True(player.GetComponent<PlayerInfo>().dead);
        Play.Run(2f);
        Play.Put(player, 50, 1);
        Play.Run(0.1f);
        Assert.True(player);
        Assert.True(player.GetComponent<PlayerInfo>().dead);
        Play.Run(2f);
        Play.Put(player, 60, -21);
        Play.Run(0.1f);
        Assert.True(player.GetComponent<PlayerInfo>().dead);
        Assert.False(player.activeSelf);
    }

    [Fact]
    public void DeathHidesThePlayerAndRespawnsHimAtTheLastCheckpoint()
    {
        GameObject player = Play.Level();
        PlayerShoot shoot = player.GetComponent<PlayerShoot>();
        CheckpointScript first = Play.Find<CheckpointScript>();
        GameObject secondBox = Scenes.Box("Checkpoint2", 20, 1, 1, 2, true);
        secondBox.AddComponent<Animator>();
        CheckpointScript second = secondBox.AddComponent<CheckpointScript>();
        // Touching a checkpoint makes it CheckpointScript.active and sets its Animator State,
        // while the previous one's State is cleared.
        Play.Put(player, 15, 1);
        Play.Run(0.1f);
        Assert.Same(first, CheckpointScript.active);
        Assert.True(first.GetComponent<Animator>().GetBool("State"));
        Play.Put(player, 20, 1);
        Play.Run(0.1f);
        Assert.Same(second, CheckpointScript.active);
        Assert.Equal((false, true), (first.GetComponent<Animator>().GetBool("State"), second.GetComponent<Animator>().GetBool("State")));
        Input.mousePosition = new Vector3(0, 300);
        Play.Press("Fire1");
        Projectile projectile = shoot.activeProjectile;
        // Dying at x 18 hides the player, destroys his live projectile and spawns a Destroyer
        // named DeathParticles.
        Play.Put(player, 18, 1);
        Play.Run(0.1f);
        Assert.False(player.activeSelf);
        Assert.False(projectile);
        Assert.Equal("DeathParticles", Play.Find<Destroyer>().name);
        // The runs place the respawn at about 2 s after death, at the last checkpoint's x of 20,
        // with dead cleared.
        Play.Run(1.8f);
        Assert.False(player.activeSelf);
        Play.Run(0.2f);
        Assert.True(player.activeSelf);
        Assert.False(player.GetComponent<PlayerInfo>().dead);
        Assert.Equal(20, player.transform.position.x, 0.05f);
    }

    [Fact]
    public void CameraFollowsLeansZoomsWithSpeedAndShakes()
    {
        GameObject player = Play.Level();
        CamScript cam = CamScript.instance;
        // With the mouse at (400, 300) the camera sits on the player's x at z -10; at (800, 300)
        // it leans 0.75 ahead. Orthographic size is 7 while standing and 7.5 to 8.5 while walking.
        Input.mousePosition = new Vector3(400, 300);
        Play.Run(2f);
        Assert.Equal(player.transform.position.x, cam.transform.position.x, 0.05f);
        Assert.Equal(-10, cam.transform.position.z);
        Input.mousePosition = new Vector3(800, 300);
        Play.Run(2f);
        Assert.Equal(player.transform.position.x + 0.75f, cam.transform.position.x, 0.05f);
        Assert.Equal(7, Camera.main.orthographicSize, 2);
        Input.SetAxis("Horizontal", -1);
        Play.Run(2f);
        Assert.InRange(Camera.main.orthographicSize, 7.5f, 8.5f);
        // The shake is still running at 0.4 s and has ended by 0.6 s.
        cam.ShakeScreen(1, 0.5f, true);
        Play.Run(0.4f);
        Assert.Equal(CamScript.Effect.Shake, cam.currentEffect);
        Play.Run(0.2f);
        Assert.Equal(CamScript.Effect.None, cam.currentEffect);
    }

    [Fact]
    public void LevelEndsThroughTheOpenExitElevatorAndTheResultsTypeOut()
    {
        GameObject player = Play.Level();
        ElevatorScript exit = Object.FindObjectsOfType<ElevatorScript>().First(e => !e.EnteranceElevator);
        LevelDat level = LevelDat.instance;
        Assert.Equal(4.1f, level.CurTime, 0.05f);
        // A rock alone leaves the exit closed; the player opens it, it stays open once the rock is
        // removed, and it closes when he walks off to x 20.
        GameObject rock = Play.Rock(26.5f, 2);
        Play.Run(0.5f);
        Assert.False(exit.Open);
        Play.Put(player, 26, 1);
        Play.Run(0.1f);
        Assert.True(exit.Open);
        Object.Destroy(rock);
        Play.Run(0.1f);
        Assert.True(exit.Open);
        Play.Put(player, 20, 1);
        Play.Run(0.1f);
        Assert.False(exit.Open);
        // W away from the exit does nothing; W inside it hides the player, and the scene changes
        // to InBetweenScene between 2.9 s and 3.1 s later.
        Play.Press("W");
        Assert.True(player.activeSelf);
        Play.Put(player, 26, 1);
        Play.Run(0.1f);
        Play.Press("W");
        Assert.False(player.activeSelf);
        Play.Run(2.9f);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Play.Run(0.2f);
        Assert.Equal("InBetweenScene", SceneManager.GetActiveScene().name);

        LevelCompleteUI results = Play.Find<LevelCompleteUI>();
        Assert.Equal(("3", "30"), (results.ParShots.text, results.ParTime.text));
        UnityEngine.UI.Text[] lines = { results.LevelName, results.myShots, results.myTime, results.FinalGrade };
        string[] expected = { "Level1", "0", level.CurTime.ToString(), "A" };
        // started and whole store the first step on which each line shows any text and its full
        // expected text; steps count from 1, so 0 means not yet seen, and the loop ends at the
        // Continue button or after 1799 steps.
        int[] started = new int[4], whole = new int[4];
        for (int frame = 1; frame < 60 * 30 && !results.Continue.gameObject.activeSelf; frame++)
        {
            Host.Step(Play.Frame);
            for (int i = 0; i < lines.Length; i++)
            {
                started[i] = started[i] == 0 && lines[i].text != "" ? frame : started[i];
                whole[i] = whole[i] == 0 && lines[i].text == expected[i] ? frame : whole[i];
            }
        }
        // Each line is typed only after the one before it is whole.
        Assert.All(Enumerable.Range(1, 3), i => Assert.True(started[i] > whole[i - 1]));
        Assert.Equal(expected, lines.Select(line => line.text));
        Assert.True(results.Continue.gameObject.activeSelf);
        // GoNext queues the title screen, which becomes active after one step; CloseGame then
        // quits.
        results.GoNext();
        Host.Step(Play.Frame);
        Assert.Equal("TitleScreen", SceneManager.GetActiveScene().name);
        GameManager.instance.CloseGame();
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void UIMoveLoopMovesByDirAndJumpsBackBelowYPoint()
    {
        Play.Load("TitleScreen");
        GameObject strip = Scenes.Make("Strip", 5, 0);
        RectTransform rect = strip.AddComponent<RectTransform>();
        // Dir moves the strip from (5, 0) by 10 down per frame, so after five frames it sits
        // exactly at (5, -50), equal to YPoint and not yet below it; the sixth step takes it below
        // and it lands exactly on YReset at 100, with x untouched.
        Scenes.Add<UIMoveLoop>(strip, ("Dir", new Vector2(0, -10)), ("YPoint", -50f), ("YReset", 100f));
        Play.Run(5 * Play.Frame);
        Assert.Equal(new Vector2(5, -50), rect.anchoredPosition);
        Host.Step(Play.Frame);
        Assert.Equal(new Vector2(5, 100), rect.anchoredPosition);
    }
}
