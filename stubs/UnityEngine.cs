// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): only the members that the plugin
// and the stand-in game call. There is no scene, frame loop or renderer; objects live in one list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<Object> Live = [];

        public string name { get; set; }

        public Object()
        {
            Live.Add(this);
        }

        /// <summary>
        /// Unlike Unity, the copy keeps the original name without "(Clone)" and does not take the
        /// original's position, because its Transform is made new.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name);
            foreach (var component in original.Components.Where(x => x is not Transform))
            {
                copy.AddComponent(component.GetType(), component);
            }

            return copy;
        }

        /// <summary>
        /// Here destruction happens at once, where Unity waits for the end of the frame. A
        /// destroyed object also still compares unequal to null, unlike in Unity.
        /// </summary>
        public static void Destroy(Object obj)
        {
            List<Component> components = obj is GameObject gameObject ? [.. gameObject.Components] : obj is Component component ? [component] : [];
            foreach (var each in components)
            {
                each.gameObject.CallMethod(each, "OnDestroy");
                each.gameObject.Components.Remove(each);
                Live.Remove(each);
            }

            Live.Remove(obj);
        }
    }

    public static class Resources
    {
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return Object.Live.OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = [];

        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// A copy of a prefab's component takes the original's public fields, as Unity's
        /// serialized fields are cloned.
        /// </summary>
        public Component AddComponent(Type type, Component original = null)
        {
            var component = (Component)Activator.CreateInstance(type);
            foreach (var field in original == null ? [] : type.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                field.SetValue(component, field.GetValue(original));
            }

            component.gameObject = this;
            Components.Add(component);
            CallMethod(component, "Awake");
            return component;
        }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Only the flag changes here; Unity also calls OnEnable or OnDisable on the components.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>
        /// Calls the method of that name on every component that has one, as Unity sends its
        /// messages (Awake, Start, OnDestroy).
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (var component in Components.ToList())
            {
                CallMethod(component, methodName);
            }
        }

        internal void CallMethod(Component component, string methodName)
        {
            component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(component, null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// With no frames to wait for, the coroutine runs to its end at once.
        /// </summary>
        public object StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
            }

            // Unity returns a Coroutine handle; this stub returns null.
            return null;
        }
    }

    public class ScriptableObject : Object
    {
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => default;

        public static float Distance(Vector3 a, Vector3 b)
        {
            return MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        }
    }

    public static class Mathf
    {
        public static int Min(int a, int b) => Math.Min(a, b);
        public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
    }

    public static class Random
    {
        private static readonly System.Random _random = new();

        public static int Range(int minInclusive, int maxExclusive) => _random.Next(minInclusive, maxExclusive);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        /// <summary>
        /// Here the channels are truncated and not clamped, where Unity clamps each to 0..1 and
        /// rounds.
        /// </summary>
        public static implicit operator Color32(Color c) => new((byte)(c.r * 255), (byte)(c.g * 255), (byte)(c.b * 255), (byte)(c.a * 255));
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c) => new(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Color color { get; set; }
    }
}
