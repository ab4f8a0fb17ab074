// A stand-in for the Unity engine (UnityEngine's objects): not Unity's code, only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static void Destroy(Object obj)
        {
            EngineHost.Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            EngineHost.Destroy(obj, t);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return EngineHost.Instantiate(original, position);
        }

        /// <summary>
        /// The cast means a component argument throws InvalidCastException here; Unity accepts a
        /// component and keeps its GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keep = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool keep;
        internal bool inScene;
        internal readonly Dictionary<string, string> shown = new Dictionary<string, string>();
        internal readonly Dictionary<string, string> pending = new Dictionary<string, string>();
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            EngineHost.Add(this);
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public void SetActive(bool value)
        {
            EngineHost.Show(this, "", activeSelf ? "shown" : "hidden", value ? "shown" : "hidden");
            activeSelf = value;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }
    }

    /// <summary>
    /// Behaviour has no enabled flag in this stub, so a script can't be switched off apart from its
    /// object, as it can in Unity.
    /// </summary>
    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            EngineHost.StartCoroutine(this, routine);
        }
    }

    public class Transform : Component
    {
        private Vector3 _position;
        private Vector3 _localScale = new Vector3(1f, 1f, 1f);

        public Vector3 position
        {
            get { return _position; }
            set { EngineHost.Show(gameObject, "position ", _position.ToString(), value.ToString()); _position = value; }
        }

        /// <summary>
        /// Rotation is always the default value and can't be set; Unity's transform stores and
        /// returns a real rotation.
        /// </summary>
        public Quaternion rotation => default;

        public Vector3 localScale
        {
            get { return _localScale; }
            set { EngineHost.Show(gameObject, "scale ", _localScale.ToString(), value.ToString()); _localScale = value; }
        }

        // Physics motion moves the object without a printed line.
        internal void Move(Vector2 step)
        {
            _position = new Vector3(_position.x + step.x, _position.y + step.y, _position.z);
        }
    }
}
