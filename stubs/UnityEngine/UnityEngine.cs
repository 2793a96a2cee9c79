// Stand-in for the Unity engine (namespace UnityEngine): no engine can be had here, so this holds only the
// members that the scripts in src/ and the graph window call, enough to build them and run them from example/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the Unity types used by the scripts and the graph window: objects sit in one static
    /// scene list that GameObject.Find searches, transforms form the parent-child tree, and
    /// AddComponent creates a component by reflection and runs its Awake at once.
    /// </summary>
    public class Object
    {
        public static void Destroy(Object obj)
        {//a GameObject leaves the scene with its children
            // Unlike Unity, which destroys at the end of the frame and can destroy components too,
            // this stub removes only a GameObject, and does so at once.
            if (obj is GameObject gameObject)
            {
                gameObject.transform.SetParent(null);
                GameObject.Remove(gameObject);
            }
        }
    }

    public class GameObject : Object
    {
        static readonly List<GameObject> scene = new List<GameObject>();
        readonly List<Component> components = new List<Component>();
        public string name;
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name, params Type[] components)
        {//a RectTransform among the components makes it a UI object
            this.name = name;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            foreach (Type type in components)
            {
                if (type != typeof(RectTransform)) AddComponent(type);
            }
            scene.Add(this);
        }
        public static GameObject Find(string name)
        {
            // Inactive objects match here as well, unlike Unity, whose GameObject.Find returns
            // only active ones.
            return scene.Find(g => g.name == name);
        }
        internal static void Remove(GameObject gameObject)
        {
            scene.Remove(gameObject);
            foreach (Transform child in gameObject.transform) Remove(child.gameObject);
        }
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            return new GameObject(type.ToString());
        }
        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found) return found;
            }
            return default;
        }
        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }
        public Component AddComponent(Type type)
        {//as the engine does: public List fields left null are made empty lists, then Awake runs
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>) && field.GetValue(component) == null)
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
            }
            type.GetMethod("Awake", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(component, null);
            return component;
        }
        public void SetActive(bool value)
        {
            activeSelf = value;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parent;
        public Vector3 position;
        public Transform Find(string name)
        {
            // Only a direct child's name matches, while Unity also accepts a slash-separated path.
            return children.Find(child => child.gameObject.name == name);
        }
        public void SetParent(Transform parent)
        {
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
        }
        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public float sqrMagnitude => x * x + y * y;
        public float magnitude => MathF.Sqrt(sqrMagnitude);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator *(float d, Vector2 a) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0);
        public static Color black => new Color(0, 0, 0);
    }

    public static class Mathf
    {
        public const float PI = MathF.PI;
        public static float Pow(float f, float p) => MathF.Pow(f, p);
        public static float Sin(float f) => MathF.Sin(f);
        public static float Sqrt(float f) => MathF.Sqrt(f);
        public static float Min(params float[] values)
        {
            // No values throws here, where Unity returns 0; Max does the same.
            float min = values[0];
            foreach (float value in values) min = MathF.Min(min, value);
            return min;
        }
        public static float Max(params float[] values)
        {
            float max = values[0];
            foreach (float value in values) max = MathF.Max(max, value);
            return max;
        }
    }

    public enum KeyCode { Return, Escape, Tab, RightShift, LeftArrow, RightArrow, Keypad0 }

    public static class Input
    {
        //the keys down in this frame, by name in lower case ("space", "a", "return"), set by the engine's part each frame
        public static readonly HashSet<string> keysDown = new HashSet<string>();
        /// <summary>
        /// Unity's GetKey is true in every frame a key is held, but here only in the frame it goes
        /// down.
        /// </summary>
        public static bool GetKey(KeyCode key) => GetKeyDown(key);
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString());
        public static bool GetKeyDown(string name) => keysDown.Contains(name.ToLowerInvariant());
    }

    public static class Time
    {
        public static float deltaTime = 0.02f;//a fixed frame time
    }

    public enum PrimitiveType { Cube }

    public class Sprite : Object { }

    public static class Random { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
