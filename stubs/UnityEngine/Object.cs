// Stand-in for UnityEngine.Object, GameObject, Component, Behaviour and MonoBehaviour: the object
// model the game's scripts run on (hierarchy, components, messages, coroutines); the life cycle
// itself is driven by StandIn.Engine. Also the MissingReferenceException a destroyed object throws.
using System;
using System.Collections;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Only three of Unity's HideFlags are defined here. Unity also has HideInInspector,
    /// NotEditable, HideAndDontSave and others.
    /// </summary>
    public enum HideFlags { None = 0, HideInHierarchy = 1, DontSave = 52 }

    public class Object
    {
        static int nextId;
        internal readonly int instanceId = ++nextId;
        internal bool destroyed;
        string objName = "";
        public HideFlags hideFlags { get; set; }

        public virtual string name { get => objName; set => objName = value ?? ""; }
        public int GetInstanceID() => instanceId;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
        public override int GetHashCode() => instanceId;
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static T Instantiate<T>(T original) where T : Object => Engine.Instantiate(original, null, false, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Instantiate(original, parent, false, null, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => Engine.Instantiate(original, parent, worldPositionStays, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Instantiate(original, null, false, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Engine.Instantiate(original, parent, false, position, rotation);

        public static void Destroy(Object obj) => Engine.Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target) => Engine.DontDestroyOnLoad(target);

        public static Object FindObjectOfType(Type type) => Engine.FindObjects(type).Find(_ => true);
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType<T>(false);
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object => Engine.FindObjects(typeof(T), includeInactive).ConvertAll(o => (T)o).ToArray();
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformRef;
        internal bool activeSelfFlag = true;
        /// <summary>False while a scene or prefab is being built, and for prefabs: no messages reach it.</summary>
        internal bool live;
        internal SceneData sceneData;
        /// <summary>
        /// Any string can be assigned as a tag in this stub. In Unity, setting a tag that is not
        /// defined in the project throws.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            transformRef = rect ? new RectTransform() : new Transform();
            transformRef.Attach(this);
            this.components.Add(transformRef);
            Engine.Created(this);
            foreach (var t in components)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public Transform transform => transformRef;
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => live && !destroyed && activeSelfFlag && (transformRef.parentRef == null || transformRef.parentRef.gameObject.activeInHierarchy);
        public SceneManagement.Scene scene => new SceneManagement.Scene(sceneData);
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value) => Engine.SetActive(this, value);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type) => Engine.AddComponent(this, type);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components) if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(transformRef, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy && t.gameObject.live) return;
            foreach (var c in t.gameObject.components) if (!c.destroyed && c is T x) list.Add(x);
            foreach (var child in t.children) Collect(child, includeInactive, list);
        }
        public T GetComponentInParent<T>()
        {
            for (var t = transformRef; t != null; t = t.parentRef)
            {
                if (live && !t.gameObject.activeInHierarchy) continue;
                var c = t.gameObject.GetComponent(typeof(T));
                if (c != null) return (T)(object)c;
            }
            return default;
        }

        public static GameObject Find(string name) => Engine.FindGameObject(name);

        public void SendMessage(string methodName) => Engine.SendMessage(this, methodName);
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal virtual void Attach(GameObject go) { owner = go; }

        public GameObject gameObject => owner;
        public Transform transform => owner?.transformRef;
        public override string name { get => owner != null ? owner.name : base.name; set { if (owner != null) owner.name = value; else base.name = value; } }
        public string tag { get => owner.tag; set => owner.tag = value; }
        public bool CompareTag(string t) => owner.tag == t;

        public T GetComponent<T>() => owner.GetComponent<T>();
        public Component GetComponent(Type type) => owner.GetComponent(type);
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => owner.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => owner.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
        public void SendMessage(string methodName) => Engine.SendMessage(owner, methodName);

        /// <summary>Called by the engine once a copy's serialized fields are set (Instantiate).</summary>
        internal virtual void AfterClone() { }
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool enabledFlag = true;
        internal bool awoken, started, enableCalled;
        public bool enabled { get => enabledFlag; set => Engine.SetEnabled(this, value); }
        public bool isActiveAndEnabled => enabledFlag && owner != null && owner.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => Engine.StartCoroutine(this, methodName);
        public void StopCoroutine(Coroutine routine) => Engine.StopCoroutine(routine);
        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutine(this, routine);
        public void StopCoroutine(string methodName) => Engine.StopCoroutine(this, methodName);
        public void StopAllCoroutines() => Engine.StopAllCoroutines(this);
        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
        public static void print(object message) => Debug.Log(message);
    }
}
