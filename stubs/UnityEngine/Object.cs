// Stand-in for the game engine's object model (Unity's UnityEngine), not a rebuild of it: the members
// that the game's scripts call, behaving as the engine does where the scripts depend on it. The scene is
// one static list of root objects; Host (Host.cs) plays the engine's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        static bool Alive(Object o) => !(o is null) && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive(this);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Copies a GameObject with its children and components; fields that pointed inside the original point at the copy.</summary>
        public static Object Instantiate(Object original)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(source, map);
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = source.transform.position;
            Scene.Sync(copy);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.activeSelf);
            copy.tag = source.tag;
            copy.layer = source.layer;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            foreach (var component in source.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)Activator.CreateInstance(component.GetType());
                copy.Attach(clone);
                map[component] = clone;
            }
            foreach (var child in source.transform.children)
                CloneTree(child.gameObject, map).transform.Attach(copy.transform);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Only public instance fields are copied, whatever their attributes. Unity copies
            // serialized fields instead, so a private field marked SerializeField keeps its
            // default in this stub's copy, and a public field marked NonSerialized is copied here
            // but not in Unity.
            for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    field.SetValue(to, Remap(field.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var copy)) return copy;
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                var result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) result.SetValue(Remap(array.GetValue(i), map), i);
                return result;
            }
            // A list, or an array of anything but engine objects, is handed over by reference, so
            // the original and the copy share it; Unity's copy gets its own.
            return value;
        }

        /// <summary>
        /// Unity's Destroy waits until the end of the current frame, but this stub destroys at
        /// once, so the object is already gone for the rest of the calling code.
        /// </summary>
        public static void Destroy(Object obj) => DestroyImmediate(obj);

        /// <summary>Takes a GameObject (children included) or a component out of the scene at once, OnDisable first.</summary>
        public static void DestroyImmediate(Object obj)
        {
            if (!obj) return;
            // A Transform passed here is ignored without a word, whereas Unity logs an error and
            // keeps it.
            if (obj is GameObject go)
            {
                var tree = go.Tree().ToList();
                foreach (var each in tree) each.destroyed = true;
                foreach (var component in tree.SelectMany(each => each.components)) component.destroyed = true;
                // Going out, behaviours get OnDisable only: this stub never calls OnDestroy, which
                // Unity calls after OnDisable.
                foreach (var each in tree) Scene.Sync(each, false);
                go.transform.Detach();
            }
            else if (obj is Component component && !(component is Transform))
            {
                component.destroyed = true;
                if (component is MonoBehaviour behaviour) Scene.SyncBehaviour(behaviour);
                component.gameObject.components.Remove(component);
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool self;

        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool active)
        {
            this.name = name;
            self = active;
            transform = new Transform();
            components.Add(transform);
            transform.gameObject = this;
            Scene.roots.Add(this);
        }

        public bool activeSelf => self;
        public bool activeInHierarchy => self && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (destroyed || self == value) return;
            self = value;
            Scene.Sync(this);
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour) Scene.behaviours.Add(behaviour);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            if (component is MonoBehaviour behaviour) Scene.SyncBehaviour(behaviour);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>The components of that type on this object and its descendants that are active in the hierarchy.</summary>
        public Component[] GetComponentsInChildren(Type type) =>
            Tree().Where(go => go.activeInHierarchy).SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();

        internal IEnumerable<GameObject> Tree() =>
            new[] { this }.Concat(transform.children.ToList().SelectMany(child => child.gameObject.Tree()));

        /// <summary>Calls the method of that name on each behaviour of this object, as a coroutine where it returns IEnumerator.</summary>
        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                var method = Scene.FindMethod(behaviour.GetType(), methodName);
                if (method == null) continue;
                received = true;
                Scene.Guard(() =>
                {
                    if (Scene.Invoke(behaviour, method) is IEnumerator routine) behaviour.StartCoroutine(routine);
                });
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// The name is compared whole. Unity also reads a name that holds '/' as a path through the
        /// hierarchy, which this stub does not.
        /// </summary>
        public static GameObject Find(string name) => Scene.All().FirstOrDefault(go => go.activeInHierarchy && go.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Scene.All().FirstOrDefault(go => go.activeInHierarchy && go.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set { isEnabled = value; if (this is MonoBehaviour behaviour) Scene.SyncBehaviour(behaviour); }
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal int lastFrame;
        internal double until;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, running, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>Runs the coroutine at once up to its first yield; the host resumes it on later frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { routine = routine };
            coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)Scene.Invoke(this, Scene.FindMethod(GetType(), methodName)));

        internal void Advance(Coroutine coroutine)
        {
            coroutine.lastFrame = Host.FrameCount;
            bool more = false;
            Scene.Guard(() => more = coroutine.routine.MoveNext());
            if (!more) { coroutines.Remove(coroutine); return; }
            if (coroutine.routine.Current is WaitForSeconds wait) coroutine.until = Host.Time + wait.seconds;
        }

        internal bool Ready(Coroutine coroutine)
        {
            if (coroutine.lastFrame == Host.FrameCount) return false;
            switch (coroutine.routine.Current)
            {
                case WaitForSeconds _: return Host.Time + 1e-5 >= coroutine.until;
                case WWW request: return request.isDone;
                default: return true;
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get; set; }

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>Moves this object under p (the scene's root for null), keeping its world position.</summary>
        public void SetParent(Transform p)
        {
            var world = position;
            Attach(p);
            position = world;
            Scene.Sync(gameObject);
        }

        internal void Attach(Transform p)
        {
            Detach();
            parentTransform = p;
            if (p == null) Scene.roots.Add(gameObject); else p.children.Add(this);
        }

        internal void Detach()
        {
            if (parentTransform == null) Scene.roots.Remove(gameObject); else parentTransform.children.Remove(this);
            parentTransform = null;
        }

        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        /// <summary>World position: the parent's, plus localPosition scaled by the parent's world scale; rotation is not applied.</summary>
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition);
            set
            {
                if (parentTransform == null) { localPosition = value; return; }
                Vector3 offset = value - parentTransform.position, scale = parentTransform.lossyScale;
                localPosition = new Vector3(Divide(offset.x, scale.x), Divide(offset.y, scale.y), Divide(offset.z, scale.z));
            }
        }

        static float Divide(float value, float scale) => scale == 0f ? 0f : value / scale;
    }

    /// <summary>The scene's objects and the engine's calls into the behaviours.</summary>
    internal static class Scene
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

        internal static IEnumerable<GameObject> All() => roots.ToList().SelectMany(root => root.Tree());

        internal static T FindObjectOfType<T>() where T : Component =>
            All().Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<T>().FirstOrDefault();

        /// <summary>Brings each behaviour of the object and its descendants in step with its active state.</summary>
        internal static void Sync(GameObject go, bool children = true)
        {
            foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToList()) SyncBehaviour(behaviour);
            if (children) foreach (var child in go.transform.children.ToList()) Sync(child.gameObject);
        }

        internal static void SyncBehaviour(MonoBehaviour behaviour)
        {
            var go = behaviour.gameObject;
            bool active = go.activeInHierarchy && !behaviour.destroyed;
            if (active && !behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
                active = go.activeInHierarchy && !behaviour.destroyed;
            }
            if (active && behaviour.enabled && !behaviour.running)
            {
                behaviour.running = true;
                Call(behaviour, "OnEnable");
            }
            else if ((!active || !behaviour.enabled) && behaviour.running)
            {
                behaviour.running = false;
                Call(behaviour, "OnDisable");
            }
            if (!active) behaviour.coroutines.Clear();
            if (behaviour.destroyed) behaviours.Remove(behaviour);
        }

        internal static void Call(MonoBehaviour behaviour, string methodName)
        {
            var method = FindMethod(behaviour.GetType(), methodName);
            if (method != null) Guard(() => Invoke(behaviour, method));
        }

        internal static MethodInfo FindMethod(Type type, string methodName)
        {
            for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == 0);
                if (method != null) return method;
            }
            return null;
        }

        internal static object Invoke(MonoBehaviour behaviour, MethodInfo method)
        {
            try { return method.Invoke(behaviour, null); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        /// <summary>As the engine does, an exception thrown by a script is logged and the frame goes on.</summary>
        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogError(e); }
        }
    }
}
