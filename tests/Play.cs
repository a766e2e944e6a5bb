using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example's scenes frame by frame, as the host does.
/// </summary>
static class Play
{
    public const float Frame = 1f / 60;

    /// <summary>
    /// A fresh start on the title screen, then the scene through GameManager.MoveTo.
    /// </summary>
    public static void Load(string scene)
    {
        Host.Reset();
        Scenes.Register();
        SceneManager.LoadScene("TitleScreen");
        Host.Step(Frame);
        GameManager.instance.MoveTo(scene);
        Host.Step(Frame);
    }

    /// <summary>
    /// Level1 once the player is out of the entrance elevator and his charge is full.
    /// </summary>
    public static GameObject Level()
    {
        Load("Level1");
        Run(4.1f);
        return GameManager.instance.player;
    }

    public static void Run(float seconds)
    {
        for (int i = (int)Math.Round(seconds / Frame); i > 0; i--)
        {
            Host.Step(Frame);
        }
    }

    public static void Press(string name)
    {
        Input.Press(name);
        Host.Step(Frame);
    }

    /// <summary>
    /// Holds an axis for a while, then lets it go for a frame.
    /// </summary>
    public static void Hold(string axis, float value, float seconds)
    {
        Input.SetAxis(axis, value);
        Run(seconds);
        Input.SetAxis(axis, 0);
        Host.Step(Frame);
    }

    public static void Put(GameObject gameObject, float x, float y)
    {
        gameObject.transform.position = new Vector3(x, y, 0);
    }

    public static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    /// <summary>
    /// A box that falls and collides, placed in the running scene.
    /// </summary>
    public static GameObject Rock(float x, float y)
    {
        GameObject rock = Scenes.Box("Rock", x, y, 0.5f, 0.5f);
        rock.AddComponent<Rigidbody2D>();
        return rock;
    }
}
