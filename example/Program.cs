using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part: registers the scenes, loads the title screen and plays one scripted run through
/// the game's own calls and input, printing what it reads back from the game's objects.
/// </summary>
public static class Program
{
    /// <summary>
    /// Every Host.Step advances one sixtieth of a second, so Run(1f) is about 60 steps.
    /// </summary>
    const float Frame = 1f / 60;

    public static int Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("TitleScreen");
        // Lets the title scene run a few frames (0.1 s is about 6 steps) before its objects are
        // looked up.
        Run(0.1f);
        TitleScreenManager title = UnityEngine.Object.FindObjectOfType<TitleScreenManager>();
        title.goLevelSelect();
        Say("level select", $"title panel shown {title.TitleScreen.activeSelf}, level select shown {title.LevelSelect.activeSelf}");
        title.goScene("Level1");
        // One step so the requested level is in place before its player and elevator are read.
        Host.Step(Frame);
        GameObject player = GameManager.instance.player;
        ElevatorScript entrance = Find<ElevatorScript>("EntranceElevator");
        Say("load", $"scene {SceneManager.GetActiveScene().name}, player shown {player.activeSelf} at {player.transform.position}");
        Run(1.6f);
        Say("entrance", $"doors open {entrance.Open}, camera on {CamScript.instance.Target.name}");
        Run(1f);
        Say("step out", $"player shown {player.activeSelf}, camera on {CamScript.instance.Target.name}");
        Run(0.6f);
        Say("doors", $"entrance open {entrance.Open}");

        PlayerShoot shoot = player.GetComponent<PlayerShoot>();
        Spine.Unity.SkeletonAnimation anim = player.GetComponent<Spine.Unity.SkeletonAnimation>();
        WalkTo(player, 3);
        Say("walk", $"player at {player.transform.position}, facing {Math.Sign(player.transform.localScale.x)}, animation {anim.AnimationName}");
        Input.Press("Jump");
        Run(0.3f);
        Say("jump", $"player at {player.transform.position}, animation {anim.AnimationName}");
        Run(1.5f);
        Say("land", $"player at {player.transform.position}, animation {anim.AnimationName}");

        UIController ui = UnityEngine.Object.FindObjectOfType<UIController>();
        foreach (int step in new[] { 1, -1 })
        {
            // Each value is held for exactly one frame and released for one, so each loop pass is
            // one separate switch.
            Input.SetAxis("Switch Tool", step);
            Host.Step(Frame);
            Input.SetAxis("Switch Tool", 0);
            Host.Step(Frame);
            Say("switch tool", $"{shoot.ProjectileSelected}, tab alphas {string.Join(" ", ui.uiToolTabs.Select(t => t.color.a))}");
        }

        // The aim point is 10 units right of the player and 0.5 up, the same height as the scene's
        // distToHead.
        Vector3 head = player.transform.position + new Vector3(10, 0.5f, 0);
        Input.mousePosition = ScreenPoint(head);
        Input.Press("Fire1");
        Host.Step(Frame);
        Say("fire", $"{shoot.activeProjectile.GetType().Name} at {shoot.activeProjectile.transform.position}, shots {LevelDat.instance.CurShot}, shake {CamScript.instance.currentEffect}");
        Run(0.2f);
        Input.Press("Fire2");
        Host.Step(Frame);
        Say("teleport", $"player at {player.transform.position}, projectile gone {!shoot.activeProjectile}, charge {shoot.Recharge:F2}, particles {UnityEngine.Object.FindObjectsOfType<Destroyer>().Length}");
        Run(0.1f);
        Say("recharge", $"bar width {ui.transform.GetChild(3).localScale.x:F2}");

        Ammunition ammunition = UnityEngine.Object.FindObjectOfType<Ammunition>();
        WalkTo(player, 10);
        Say("ammunition", $"can shoot {shoot.CanShoot}, pickup regrowing {!ammunition.GetComponent<Collider2D>().enabled}");

        TriggerButton button = UnityEngine.Object.FindObjectOfType<TriggerButton>();
        DoorTrigger door = UnityEngine.Object.FindObjectOfType<DoorTrigger>();
        WalkTo(player, 12);
        Run(0.2f);
        Say("button", $"pressed {button.IsPressed}, door at height {door.transform.position.y}");
        WalkTo(player, 13.5f);
        Say("off button", $"pressed {button.IsPressed}, door at height {door.transform.position.y}");

        WalkTo(player, 15);
        Say("checkpoint", $"active checkpoint {CheckpointScript.active.name}");
        WalkTo(player, 18);
        Say("death ball", $"player shown {player.activeSelf}, dead {player.GetComponent<PlayerInfo>().dead}");
        Run(2.1f);
        Say("respawn", $"player shown {player.activeSelf} at {player.transform.position}, dead {player.GetComponent<PlayerInfo>().dead}");

        WalkTo(player, 16);
        Input.Press("Jump");
        WalkTo(player, 22);
        Run(0.5f);
        Say("camera zone", $"zone {CamScript.instance.activeZone?.name}, camera at {CamScript.instance.transform.position}, size {Camera.main.orthographicSize:F2}");
        ElevatorScript exit = Find<ElevatorScript>("ExitElevator");
        WalkTo(player, 26);
        Say("exit", $"doors open {exit.Open}, level time {LevelDat.instance.CurTime:F1}");
        Input.Press("W");
        Host.Step(Frame);
        Say("enter", $"player shown {player.activeSelf}");
        Run(3.1f);
        Say("results", $"scene {SceneManager.GetActiveScene().name}");

        LevelCompleteUI results = UnityEngine.Object.FindObjectOfType<LevelCompleteUI>();
        // Waits at most 60 × 30 = 1800 steps (30 s); if Continue never appears, the line still
        // prints with continue shown False.
        for (int i = 0; i < 60 * 30 && !results.Continue.gameObject.activeSelf; i++)
        {
            Host.Step(Frame);
        }
        Say("typed", $"{results.LevelName.text}: shots {results.myShots.text} (par {results.ParShots.text}), time {results.myTime.text} (par {results.ParTime.text}), grade {results.FinalGrade.text}, continue shown {results.Continue.gameObject.activeSelf}");
        results.GoNext();
        // Two frames for the requested scene to take over before the title manager is looked up
        // again.
        Run(2 * Frame);
        title = UnityEngine.Object.FindObjectOfType<TitleScreenManager>();
        Say("continue", $"scene {SceneManager.GetActiveScene().name}, game managers {UnityEngine.Object.FindObjectsOfType<GameManager>().Length}");
        title.ExitGame();
        Say("exit game", $"quit {Application.hasQuit}");
        // Exit code 0 only when ExitGame set Application.hasQuit.
        return Application.hasQuit ? 0 : 1;
    }

    static void Run(float seconds)
    {
        // Float rounding in t can add one step, so a call may run seconds × 60 + 1 frames.
        for (float t = 0; t < seconds; t += Frame)
        {
            Host.Step(Frame);
        }
    }

    /// <summary>
    /// Holds Horizontal toward x until the player gets there or is gone.
    /// </summary>
    static void WalkTo(GameObject player, float x)
    {
        // If the player is already at x, direction is 0 and the loop below takes no step.
        float direction = Math.Sign(x - player.transform.position.x);
        Input.SetAxis("Horizontal", direction);
        // Capped at 600 steps (10 s); stops early if the player is hidden, for example after
        // dying.
        for (int i = 0; i < 600 && player.activeSelf && (x - player.transform.position.x) * direction > 0; i++)
        {
            Host.Step(Frame);
        }
        Input.SetAxis("Horizontal", 0);
    }

    static T Find<T>(string name) where T : Component
    {
        // Throws if no active object has that name, because FindObjectsOfType skips inactive ones.
        return UnityEngine.Object.FindObjectsOfType<T>().First(c => c.gameObject.name == name);
    }

    /// <summary>
    /// The pixel where the main camera shows a world point.
    /// </summary>
    static Vector3 ScreenPoint(Vector3 world)
    {
        Camera cam = Camera.main;
        // halfWidth is halfHeight times the aspect ratio, for example size 7 on an 800×600 view
        // gives 9.33.
        float halfHeight = cam.orthographicSize, halfWidth = halfHeight * cam.pixelWidth / cam.pixelHeight;
        Vector3 offset = world - cam.transform.position;
        // Maps an offset from -half to +half onto 0 to the pixel size, so the camera's own
        // position lands at the screen centre; camera rotation and z are not taken into account.
        return new Vector3((offset.x / halfWidth + 1) / 2 * cam.pixelWidth, (offset.y / halfHeight + 1) / 2 * cam.pixelHeight, 0);
    }

    static void Say(string step, string result)
    {
        // The step name is left-aligned in 12 characters so the results line up.
        Console.WriteLine($"{step,-12} {result}");
    }
}
