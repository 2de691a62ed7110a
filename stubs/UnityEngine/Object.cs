// Stand-in for the Unity engine (UnityEngine), not the engine: only the objects, components and
// transforms that the game's scripts call, with Unity's == and Destroy.
using System.Collections.Generic;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661 // as in Unity, == differs from Equals
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        // A destroyed object equals null, as Unity's == has it.
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = (object)a == null || a.destroyed;
            bool bGone = (object)b == null || b.destroyed;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        // A destroyed GameObject takes its components with it.
        public static void Destroy(Object obj)
        {
            // Unity defers destruction to the end of the frame and destroys child objects too;
            // this stub marks the object and its components at once, and has no children.
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                go.components.ForEach(c => c.destroyed = true);
                GameObject.all.Remove(go);
            }
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { name = name, gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)components.Find(c => c is T && !c.destroyed);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Vector3 eulerAngles { get; set; }
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetInteger(string name, int value)
        {
            integers[name] = value;
        }

        public int GetInteger(string name)
        {
            integers.TryGetValue(name, out int value);
            return value;
        }
    }

    public class Animation : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Unity's Play returns false without a default clip; here it always returns true.
        /// </summary>
        public bool Play()
        {
            return isPlaying = true;
        }
    }
}
