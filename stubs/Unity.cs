// A plain stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement)
// and TextMeshPro (TMPro), made so the scripts in src/ run here: only what they and example/Play.cs call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3 { x = v.x, y = v.y };
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
    }

    public struct Rect
    {
        public float width;
    }

    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        // The loaded scene's objects, for the host.
        public static List<GameObject> all = new();
        public string tag;
        public bool activeSelf = true;
        public Transform transform;
        public List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.components.OfType<T>().FirstOrDefault();
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal }

        public Rect rect;

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            rect.width = size;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 position
        {
            get { return transform.position; }
        }

        /// <summary>
        /// Unity moves a body there during the next physics step; this stub sets the transform at
        /// once.
        /// </summary>
        public void MovePosition(Vector2 position)
        {
            transform.position = position;
        }
    }

    // A circle: two touch when their centres are nearer than the sum of their radii.
    public class Collider2D : Component
    {
        public float radius = 0.5f;
    }

    // There is no sound device.
    public class AudioSource : Component
    {
        public void Play()
        {
            Console.WriteLine("sound: " + gameObject.name + " plays");
        }

        public void Stop()
        {
            Console.WriteLine("sound: " + gameObject.name + " stops");
        }
    }

    public enum KeyCode { Q }

    // Answers from the state that the host sets each frame.
    public static class Input
    {
        public static float horizontal, vertical;
        public static string keyDown;

        public static float GetAxis(string axisName)
        {
            return axisName == "Horizontal" ? horizontal : vertical;
        }

        public static bool GetKeyDown(string name)
        {
            return name == keyDown;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return GetKeyDown(key.ToString().ToLower());
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max)
        {
            return Math.Clamp(value, min, max);
        }

        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        /// <summary>
        /// In Unity this is the RectTransform of the image's own object; here it is a separate one
        /// that belongs to no object.
        /// </summary>
        public RectTransform rectTransform = new RectTransform();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scenes in build order, filled by the host; each makes its objects anew.
        public static List<Action> scenes = new();

        /// <summary>
        /// Unity finishes loading a scene in the next frame and destroys the old objects; this stub
        /// drops them from the list and builds the new scene at once, inside the call.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            GameObject.all.Clear();
            scenes[sceneBuildIndex]();
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
