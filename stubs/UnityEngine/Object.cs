// Stand-in for the engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Coroutine, WaitForSeconds and SerializeField, with the script lifecycle the loop in Player.cs drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                go.pendingDestroy = true;
                if (!Scene.ToDestroy.Contains(go))
                    Scene.ToDestroy.Add(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                // A component is removed at once here, while Unity delays destruction until after
                // the current Update loop. A Transform is passed over silently, where Unity
                // reports an error.
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour mb)
                    mb.StopAll();
            }
        }

        // Only GameObjects are instantiated by the scripts.
        public static Object Instantiate(Object original)
        {
            // An original that is not a GameObject throws InvalidCastException here, while Unity
            // also clones a component's whole object and returns the copied component. The copy
            // keeps the source's name, where Unity appends "(Clone)".
            return Scene.Copy((GameObject)original);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Scene.Copy((GameObject)original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in Scene.Objects)
                if (go.activeInHierarchy && !go.pendingDestroy)
                    found.AddRange(go.components.OfType<T>());
            return found.ToArray();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool pendingDestroy;
        internal bool inScene;
        bool active = true;

        public string tag = "Untagged";

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = components.Contains(typeof(RectTransform));
            Attach(rect ? new RectTransform() : new Transform());
            foreach (Type type in components)
                if (type != typeof(RectTransform) && type != typeof(Transform))
                    Attach((Component)Activator.CreateInstance(type, true));
            inScene = true;
            Scene.Objects.Add(this);
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            if (!value)
            {
                foreach (MonoBehaviour mb in Scene.Behaviours(this, false))
                    mb.StopAll();
            }
            else if (activeInHierarchy && inScene && !Scene.Building)
            {
                foreach (MonoBehaviour mb in Scene.Behaviours(this, true))
                    mb.DoAwake();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Attach((Component)Activator.CreateInstance(typeof(T), true));
            if (c is MonoBehaviour mb && activeInHierarchy && inScene && !Scene.Building)
                mb.DoAwake();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t)
                    return t;
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            // The object's own component is returned even when that object is inactive, while
            // Unity returns a component only from an active GameObject.
            T own = GetComponent<T>();
            if (own != null)
                return own;
            foreach (Transform child in transform.children)
            {
                if (!child.gameObject.activeSelf)
                    continue;
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found)
        {
            if (!activeSelf)
                return;
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children)
                child.gameObject.Collect(found);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Scene.Objects)
                if (go.name == name && go.activeInHierarchy && !go.pendingDestroy)
                    return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } internal set { owner = value; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so changing it calls neither OnEnable nor OnDisable, while
        /// Unity's enabled property does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        internal void DoAwake()
        {
            if (awoken)
                return;
            awoken = true;
            Scene.Send(this, "Awake");
        }

        internal void StopAll()
        {
            foreach (Coroutine c in coroutines)
                c.done = true;
            coroutines.Clear();
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Run(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = Scene.FindMethod(GetType(), methodName, Type.EmptyTypes);
            return Run((IEnumerator)method.Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in coroutines.Where(c => c.methodName == methodName).ToList())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        Coroutine Run(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Player.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, routine = routine, methodName = methodName };
            coroutines.Add(c);
            c.Step();
            return c;
        }

        public static void print(object message)
        {
            Player.Log(message == null ? "Null" : message.ToString());
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal int resumeFrame;
        internal float resumeTime;

        // Runs the routine up to its next yield and works out when it is due again.
        internal void Step()
        {
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                string method = routine.GetType().Name;
                int open = method.IndexOf('<'), close = method.IndexOf('>');
                if (open >= 0 && close > open)
                    method = method.Substring(open + 1, close - open - 1);
                Player.Log("exception " + owner.GetType().Name + "." + method + ": " + e.GetType().Name + ": " + e.Message);
                more = false;
            }
            if (!more)
            {
                done = true;
                owner.coroutines.Remove(this);
                return;
            }
            resumeFrame = Player.FrameCount + 1;
            // Any yielded value other than WaitForSeconds resumes on the next frame, so yielding a
            // nested Coroutine or enumerator does not wait for it to finish as it would in Unity.
            resumeTime = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        internal bool Due
        {
            get { return !done && Player.FrameCount >= resumeFrame && Time.time >= resumeTime - 1e-4f; }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    // The current scene's objects, and the reflection that finds and calls the scripts' messages.
    internal static class Scene
    {
        internal static List<GameObject> Objects = new List<GameObject>();
        internal static List<GameObject> ToDestroy = new List<GameObject>();
        internal static bool Building;
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, Type[] parameters)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                    BindingFlags.DeclaredOnly, null, parameters, null);
                if (m != null)
                    return m;
            }
            return null;
        }

        // Calls the named message on the script when its type has it; an exception is logged and
        // the frame goes on.
        internal static void Send(MonoBehaviour mb, string message, object argument = null)
        {
            Type type = mb.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                Type[] parameters = argument == null ? Type.EmptyTypes : new[] { argument.GetType() };
                method = FindMethod(type, message, parameters);
                messages[(type, message)] = method;
            }
            if (method == null)
                return;
            try
            {
                method.Invoke(mb, argument == null ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Exception inner = e.InnerException;
                Player.Log("exception " + type.Name + "." + message + ": " + inner.GetType().Name + ": " + inner.Message);
            }
        }

        // The scripts on go and its children, depth first; only those active in the hierarchy when
        // activeOnly is set.
        internal static List<MonoBehaviour> Behaviours(GameObject go, bool activeOnly)
        {
            var found = new List<MonoBehaviour>();
            if (activeOnly && !go.activeInHierarchy)
                return found;
            found.AddRange(go.components.OfType<MonoBehaviour>());
            foreach (Transform child in go.transform.children)
                found.AddRange(Behaviours(child.gameObject, activeOnly));
            return found;
        }

        internal static void Remove(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList())
                Remove(child.gameObject);
            go.pendingDestroy = true;
            go.inScene = false;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>())
                mb.StopAll();
            Objects.Remove(go);
        }

        internal static void Clear()
        {
            foreach (GameObject go in Objects.ToList())
                Remove(go);
            ToDestroy.Clear();
        }

        // Deep copy of a hierarchy into the current scene: fields that point into the copied
        // hierarchy are pointed at the copy; engine state is not copied.
        internal static GameObject Copy(GameObject source)
        {
            var map = new Dictionary<object, object>();
            GameObject copy = CopyObjects(source, null, map);
            foreach (KeyValuePair<object, object> pair in map.ToList())
                if (pair.Key is Component c)
                    CopyFields(c, (Component)pair.Value, map);
            if (copy.activeInHierarchy && !Building)
                foreach (MonoBehaviour mb in Behaviours(copy, true))
                    mb.DoAwake();
            return copy;
        }

        static GameObject CopyObjects(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            if (!source.activeSelf)
                copy.SetActive(false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (source.transform is RectTransform)
            {
                copy.components[0] = new RectTransform();
                copy.components[0].gameObject = copy;
            }
            foreach (Component c in source.components.Skip(1))
                map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            copy.transform.parent = parent;
            foreach (Transform child in source.transform.children)
                CopyObjects(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Component source, Component copy, Dictionary<object, object> map)
        {
            for (Type t = source.GetType(); t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour))
                    continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                    BindingFlags.DeclaredOnly))
                {
                    if (f.Name == "children" || f.Name == "parentTransform")
                        continue;
                    // Every instance field is copied here, private and unmarked ones included,
                    // while Unity's Instantiate copies only serialized fields.
                    f.SetValue(copy, Remap(f.GetValue(source), map));
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value != null && map.TryGetValue(value, out object mapped))
                return mapped;
            if (value is Array array)
            {
                var clone = (Array)array.Clone();
                for (int i = 0; i < clone.Length; i++)
                    clone.SetValue(Remap(clone.GetValue(i), map), i);
                return clone;
            }
            return value;
        }
    }
}
