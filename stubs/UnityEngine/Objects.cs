// Stand-in for the Unity engine (UnityEngine): objects, components, transforms and behaviours,
// only as far as the game's scripts and the example's scenes use them.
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
        internal bool destroyed;

        /// <summary>
        /// Unity also destroys a component passed here and removes it from its object; this stub
        /// casts to GameObject, so passing a component throws InvalidCastException.
        /// </summary>
        public static void Destroy(Object obj) => Engine.Remove((GameObject)obj);

        public static void DontDestroyOnLoad(Object target)
        {
            var root = (target as Component)?.transform ?? ((GameObject)target).transform;
            while (root.parent != null) root = root.parent;
            root.gameObject.kept = true;
        }

        public static T Instantiate<T>(T original) where T : Object => Copy(original, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            var copy = Copy(original, parent);
            var transform = (copy as Component)?.transform ?? ((GameObject)(Object)copy).transform;
            transform.position = position;
            // Unity's Instantiate takes this rotation as the world rotation; the stub stores it as
            // the local one.
            transform.localRotation = rotation;
            return copy;
        }

        // An active copy of the original's object, with its children and components, in the loaded scene.
        static T Copy<T>(T original, Transform parent) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copy = Clone(source, parent);
            copy.name = source.name + "(Clone)";
            // The copy is always made active here; Unity keeps the original's active state, so an
            // inactive original gives an inactive copy.
            copy.active = true;
            Engine.Wake(copy);
            return original is GameObject ? (T)(Object)copy : (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)];
        }

        static GameObject Clone(GameObject source, Transform parent)
        {
            var copy = new GameObject(source.name) { active = source.active };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (var component in source.components.Skip(1))
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour) behaviour.awake = behaviour.started = false;
                copy.components.Add(clone);
            }
            foreach (var child in source.transform.children.ToList()) Clone(child.gameObject, copy.transform);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            if (!value) Engine.Sleep(this);
            active = value;
            if (value) Engine.Wake(this);
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy) Engine.Wake(behaviour);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        // The object and its children, depth first; inactive objects only when asked for.
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var own = includeInactive || activeInHierarchy ? GetComponent<T>() : default;
            return own != null ? own : transform.children.Select(c => c.gameObject.GetComponentInChildren<T>(includeInactive)).FirstOrDefault(c => c != null);
        }

        public T[] GetComponentsInParent<T>()
        {
            var found = new List<T>();
            for (var t = transform; t != null; t = t.parent) found.AddRange(t.gameObject.components.OfType<T>());
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    // A child's world position follows its parent's position and scale; rotation is kept but moves nothing.
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion localRotation = new Quaternion(0, 0, 0, 1);
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public Vector3 lossyScale => parent == null ? localScale : Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Scale(parent.lossyScale, localPosition);
            set
            {
                if (parent == null) { localPosition = value; return; }
                Vector3 offset = value - parent.position, scale = parent.lossyScale;
                localPosition = new Vector3(Divide(offset.x, scale.x, localPosition.x), Divide(offset.y, scale.y, localPosition.y),
                    Divide(offset.z, scale.z, localPosition.z));
            }
        }

        // Keeps the world position.
        public void SetParent(Transform newParent)
        {
            var world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        /// <summary>
        /// Unity also reads a name with slashes as a path down the hierarchy; this stub matches
        /// only direct children by their whole name.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

        internal static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        // Along an axis of zero scale every local value gives the same world one, so the old one stays.
        static float Divide(float offset, float scale, float old) => scale == 0 ? old : offset / scale;
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting this is a plain field write here; in Unity it sends OnDisable or OnEnable to a
        /// script.
        /// </summary>
        public bool enabled = true;
    }

    // The engine calls a script's own methods by name: Awake, OnEnable, Start, Update, OnDisable and
    // OnCollisionEnter2D.
    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }
}
