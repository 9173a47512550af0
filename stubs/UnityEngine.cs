// Stand-in for the Unity 4 engine, which no registry serves: only the members that src/ and example/
// call, each doing its work in the plainest form. What a player would see or hear is written as one
// line on standard output; that transcript is how a run is read. The frame loop and the levels are
// the example's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static Object FindObjectOfType(Type type) =>
            GameObject.live.SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);

        /// <summary>
        /// The cast throws when given a Component, unlike Unity, which also accepts a component and
        /// keeps its game object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        // The objects of the loaded level, and those kept across loads.
        public static readonly List<GameObject> live = new List<GameObject>();
        public readonly List<Component> components = new List<Component>();
        public bool kept;

        public GameObject(string name)
        {
            this.name = name;
            live.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public Animation animation => GetComponent<Animation>();

        // Calls the method of that name, private ones too, on each component; false when none has it.
        public bool TrySendMessage(string methodName, params object[] args)
        {
            bool received = false;
            foreach (var component in components)
            {
                var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method == null) continue;
                method.Invoke(component, method.GetParameters().Length == 0 ? null : args);
                received = true;
            }
            return received;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public AudioSource audio => gameObject.GetComponent<AudioSource>();

        public void SendMessage(string methodName)
        {
            // A message with no receiver throws here, unlike Unity, which logs an error and goes
            // on.
            if (!gameObject.TrySendMessage(methodName))
                throw new MissingMethodException($"SendMessage {methodName} has no receiver on {gameObject.name}");
        }
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                if (on != value) Console.WriteLine($"{gameObject.name} {(value ? "shown" : "hidden")}");
                on = value;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float resumeAt)> waiting = new();

        public void StartCoroutine(IEnumerator routine) => Step(this, routine);

        static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                waiting.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        // Once a frame: resumes each coroutine whose wait is over; those of unloaded objects end.
        public static void RunCoroutines()
        {
            foreach (var c in waiting.ToList())
            {
                if (GameObject.live.Contains(c.owner.gameObject) && Time.time < c.resumeAt) continue;
                waiting.Remove(c);
                if (GameObject.live.Contains(c.owner.gameObject)) Step(c.owner, c.routine);
            }
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        static float scale = 1;
        // Scaled game time, moved on by the engine.
        public static float time;

        public static float timeScale
        {
            get => scale;
            set
            {
                if (scale != value) Console.WriteLine($"time scale {value}");
                scale = value;
            }
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) => values.TryGetValue(key, out var value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            Console.WriteLine($"PlayerPrefs {key} = {value}");
        }

        public static void DeleteAll() => values.Clear();
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        // This frame's touches, set by the engine.
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;
    }

    public enum RuntimePlatform { WindowsPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
        // The level asked for, which the engine loads after the frame.
        public static string levelAsked;

        public static void LoadLevel(string name)
        {
            levelAsked = name;
            Console.WriteLine($"level {name} asked for");
        }
    }

    public static class Screen
    {
        public static int width = 1024, height = 768;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3();
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Matrix4x4
    {
        public Vector3 position, scale;

        /// <summary>
        /// The rotation argument is ignored and only position and scale are stored, unlike Unity,
        /// whose matrix includes the rotation.
        /// </summary>
        public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale) =>
            new Matrix4x4 { position = position, scale = scale };
    }

    // Screen pixels from the top left corner, for GUI rectangles, GUITextures and clicks alike.
    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector3 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        public override string ToString() => $"({x}, {y}, {width}, {height})";
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class AudioClip : Object { }

    public class Collision { }

    public class GUITexture : Behaviour
    {
        Texture image;
        public Rect pixelInset;

        public Texture texture
        {
            get => image;
            set
            {
                image = value;
                Console.WriteLine($"{gameObject.name} shows {value.name}");
            }
        }

        /// <summary>
        /// The point is tested with y measured from the top, unlike Unity, whose GUITexture hit
        /// test uses screen coordinates with y from the bottom.
        /// </summary>
        public bool HitTest(Vector3 screenPosition) => pixelInset.Contains(screenPosition);
    }

    public class AudioSource : Behaviour
    {
        float level = 1;
        public AudioClip clip;

        public float volume
        {
            get => level;
            set
            {
                level = value;
                Console.WriteLine($"volume of {clip.name} {value}");
            }
        }

        public void Play() => Console.WriteLine($"{clip.name} plays at volume {volume}");
        public void Pause() => Console.WriteLine($"{clip.name} paused");
        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"{clip.name} plays once");
    }

    public class Animation : Behaviour
    {
        public void Play() => Console.WriteLine($"{gameObject.name} animation plays");
    }

    public class GUIStyle
    {
        public string name;
        public int fontSize;
    }

    public class GUISkin : Object
    {
        public GUIStyle button = new GUIStyle { name = "button" };
        public GUIStyle[] customStyles = new GUIStyle[0];

        public GUIStyle GetStyle(string styleName) => customStyles.First(style => style.name == styleName);
    }

    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
        public static GUISkin skin = new GUISkin();
        // The click that this OnGUI pass handles; null in the pass that draws.
        public static Vector2? click;

        static Rect OnScreen(Rect r) => new Rect(r.x * matrix.scale.x + matrix.position.x, r.y * matrix.scale.y + matrix.position.y,
            r.width * matrix.scale.x, r.height * matrix.scale.y);

        static void Draw(string what, Rect position)
        {
            if (click == null) Console.WriteLine($"{what} drawn at {OnScreen(position)}");
        }

        public static void Box(Rect position, string text) => Draw("box", position);

        public static bool Button(Rect position, string text) => Button(position, text, skin.button);

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Draw($"button {style.name}", position);
            return click.HasValue && OnScreen(position).Contains(click.Value);
        }

        public static void DrawTexture(Rect position, Texture image) => Draw($"texture {image.name}", position);
    }
}
