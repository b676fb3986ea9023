// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, ScriptableObject): only the members the game and its host call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Destroys a GameObject after the current frame's Update, as Unity does.</summary>
        public static void Destroy(Object obj) => Engine.Schedule(() => { Engine.DestroyNow((GameObject)obj); return true; });
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();
        bool active = true;

        public GameObject(string name = "New Game Object") {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.Objects.Add(this);
        }

        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) {
            active = value;
            Engine.Sync();
        }

        /// <summary>
        /// Unlike Unity, this does not read the RequireComponent attribute, so no required
        /// component is added along with this one.
        /// </summary>
        public T AddComponent<T>() where T : Component {
            var component = (T)Activator.CreateInstance(typeof(T));
            component.gameObject = this;
            components.Add(component);
            Engine.Sync();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;
        public bool CompareTag(string tag) => this.tag == tag;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled {
            get => on;
            set { on = value; Engine.Sync(); }
        }

        public bool isActiveAndEnabled => on && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, wasOn, started;

        public void Invoke(string methodName, float time) {
            var due = Time.time + time;
            Engine.Schedule(() => {
                if (destroyed) return true;
                if (Time.time < due) return false;
                Engine.Send(this, methodName);
                return true;
            });
        }

        public static void print(object message) => Debug.Log(message);
    }

    /// <summary>Position is the parent's position plus the local one; rotation and scale are local.</summary>
    public class Transform : Component
    {
        Transform parentTransform;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion rotation { get => localRotation; set => localRotation = value; }

        public Vector3 position {
            get => (parent == null ? Vector3.zero : parent.position) + localPosition;
            set => localPosition = value - (parent == null ? Vector3.zero : parent.position);
        }

        /// <summary>Setting the parent keeps the world position, as Unity does.</summary>
        public Transform parent {
            get => parentTransform;
            set {
                var world = position;
                parentTransform = value;
                position = world;
            }
        }

        /// <summary>
        /// The offset is added in world space. Unity's Translate with no space argument moves along
        /// the object's own axes, so the two differ once the object is rotated.
        /// </summary>
        public void Translate(float x, float y, float z) => position += new Vector3(x, y, z);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject {
            var instance = Activator.CreateInstance<T>();
            // Only OnEnable is sent here. Unity also calls Awake on a new ScriptableObject, before
            // OnEnable.
            Engine.Send(instance, "OnEnable");
            return instance;
        }
    }
}
