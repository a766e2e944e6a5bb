// Stand-in for the Unity engine: time, input set by the host, camera, rendering parts that keep
// what is set, logging and the editor's attributes. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
    }

    public enum KeyCode
    {
        R = 114,
        W = 119
    }

    /// <summary>
    /// Axes hold what the host set; a button or key is down for the one frame after it is pressed.
    /// </summary>
    public static class Input
    {
        static Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<string> down = new HashSet<string>();

        public static Vector3 mousePosition { get; set; }

        public static float GetAxisRaw(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }

        public static bool GetButtonDown(string buttonName)
        {
            return down.Contains(buttonName);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key.ToString());
        }

        /// <summary>
        /// Host call: holds an axis at a value.
        /// </summary>
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        /// <summary>
        /// Host call: a button ("Jump", "Fire1") or key ("W", "R") is down in the next frame.
        /// </summary>
        public static void Press(string name)
        {
            down.Add(name);
        }

        internal static void EndFrame()
        {
            down.Clear();
        }

        internal static void Clear()
        {
            down.Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }

    public static class Application
    {
        /// <summary>
        /// Host read: Quit was called.
        /// </summary>
        public static bool hasQuit { get; internal set; }

        public static void Quit()
        {
            hasQuit = true;
        }
    }

    /// <summary>
    /// Orthographic camera of pixelWidth by pixelHeight pixels, centred on its position.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public int pixelWidth = 800;
        public int pixelHeight = 600;

        public static Camera main
        {
            get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); }
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 viewport = ScreenToViewportPoint(position), centre = transform.position;
            float halfHeight = orthographicSize, halfWidth = orthographicSize * pixelWidth / pixelHeight;
            return new Vector3(centre.x + (viewport.x * 2 - 1) * halfWidth, centre.y + (viewport.y * 2 - 1) * halfHeight, centre.z + position.z);
        }
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;

        /// <summary>
        /// The transform's scaled unit box.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Bounds { center = transform.position, size = new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z)) };
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>
    /// Keeps the parameters that are set; a trigger stays set until reset.
    /// </summary>
    public class Animator : Behaviour
    {
        Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            return parameters.TryGetValue(name, out bool value) && value;
        }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }

        public void ResetTrigger(string name)
        {
            parameters[name] = false;
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }
}
