// Stand-in of the Unity engine: the player loop. Host is this stand-in's own entry, not Unity's:
// a host program or a test calls RunFrame to run one frame and Reset for a fresh start.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal int frame;
        internal WWW www;
    }

    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        class Invocation { public MonoBehaviour owner; public string method; public double due; public float rate; }
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int frameCount;

        /// <summary>
        /// Runs one frame: a pending scene load, the Starts, FixedUpdate and Update, due Invokes and
        /// coroutines, then the destroys.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            frameCount++;
            // FixedUpdate then runs once per frame with this same scaled step, unlike Unity's
            // fixed timestep, which can call it zero or several times in a frame.
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.now += Time.deltaTime;
            SceneManager.LoadPending();
            RunStarts();
            foreach (string message in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
                    if (mb.started && Live(mb)) Call(mb, message);
            foreach (Invocation inv in invokes.OrderBy(i => i.due).ToList())
            {
                if (!invokes.Contains(inv) || inv.due > Time.now + 1e-6) continue;
                if (inv.rate > 0f) inv.due += inv.rate; else invokes.Remove(inv);
                Call(inv.owner, inv.method);
            }
            foreach (Coroutine co in coroutines.ToList())
            {
                if (!coroutines.Contains(co)) continue;
                if (co.www != null ? co.www.isDone : co.resumeAt >= 0 ? Time.now + 1e-6 >= co.resumeAt : frameCount > co.frame) Step(co);
            }
            foreach (Object o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
            Input.Clear();
        }

        /// <summary>
        /// A fresh start: clears what a scene load would (objects kept by DontDestroyOnLoad stay),
        /// pending Invokes, coroutines and loads, and resets the time and timeScale.
        /// </summary>
        public static void Reset()
        {
            SceneManager.DestroyScene();
            invokes.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            SceneManager.Clear();
            Time.now = 0;
            Time.deltaTime = 0f;
            Time.timeScale = 1f;
            Input.Clear();
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy; }

        static void RunStarts()
        {
            for (MonoBehaviour next; (next = components.OfType<MonoBehaviour>().FirstOrDefault(m => !m.started && Live(m))) != null;)
            {
                next.started = true;
                Call(next, "Start");
            }
        }

        /// <summary>
        /// Calls a message method found by name, private too, on the most derived class that
        /// declares it. An exception is written to standard error and the frame goes on.
        /// </summary>
        internal static void Call(MonoBehaviour mb, string name, params object[] args)
        {
            if (mb.destroyed) return;
            var key = (mb.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = mb.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1)
                        .OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
                methods[key] = method;
            }
            // A script without the method is skipped silently, unlike Unity's SendMessage, which
            // by default logs an error when no receiver exists.
            if (method == null) return;
            try
            {
                method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { args.Length > 0 ? args[0] : null });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine("Exception in " + mb.GetType().Name + "." + name + ": " + e.InnerException);
            }
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.gameObject = go;
            go.components.Add(c);
            components.Add(c);
        }

        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.awoken) return;
            mb.awoken = true;
            Call(mb, "Awake");
            Enable(mb);
        }

        internal static void Enable(MonoBehaviour mb)
        {
            if (mb.live || !mb.awoken || !mb.enabled || !mb.gameObject.activeInHierarchy) return;
            mb.live = true;
            Call(mb, "OnEnable");
        }

        /// <summary>
        /// Awake (once) and OnEnable run when an object becomes active in hierarchy; deactivation
        /// stops its coroutines.
        /// </summary>
        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (wasActive == go.activeInHierarchy) return;
            if (wasActive)
            {
                // No OnDisable runs here, unlike Unity; only the live flag and the coroutines are
                // cleared.
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>()) { mb.live = false; StopCoroutines(mb); }
                foreach (Transform child in go.transform.children.ToList())
                    if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, true);
                return;
            }
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!go.activeInHierarchy) return;
                if (!mb.awoken) Awaken(mb); else Enable(mb);
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, false);
        }

        internal static void Destroy(Object obj)
        {
            if (obj && !toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            // No OnDisable or OnDestroy is called on the scripts destroyed here, unlike Unity.
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                objects.Remove(go);
                foreach (Component c in go.components.ToList()) DestroyNow(c);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                components.Remove(c);
                if (c is MonoBehaviour mb)
                {
                    invokes.RemoveAll(i => i.owner == mb);
                    coroutines.RemoveAll(co => co.owner == mb);
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
        {
            invokes.Add(new Invocation { owner = mb, method = method, due = Time.now + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            invokes.RemoveAll(i => i.owner == mb && (method == null || i.method == method));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = mb, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb) { coroutines.RemoveAll(co => co.owner == mb); }

        static void Step(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e)
            {
                Console.Error.WriteLine("Exception in coroutine of " + co.owner.GetType().Name + ": " + e);
                more = false;
            }
            if (!more) { coroutines.Remove(co); return; }
            object current = co.routine.Current;
            co.www = current as WWW;
            // Any other yielded value, a nested Coroutine included, resumes at the next frame,
            // whereas Unity waits for a yielded coroutine to finish.
            co.resumeAt = current is WaitForSeconds wait ? Time.now + wait.seconds : -1;
            co.frame = frameCount;
        }

        /// <summary>
        /// Copies a GameObject with its children and components. Public fields are copied, and
        /// references into the original point to the copy's counterparts.
        /// </summary>
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (t.Assembly == typeof(Host).Assembly || (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false)))
                                f.SetValue(pair.Value, Remap(f.GetValue(from), map));
            ActiveChanged(copy, false);
            return copy;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            // Only the name, tag, active state, local position and rotation carry over. Because
            // the copied root has no parent, the original's local position becomes the copy's
            // world position, unlike Unity, which keeps the original's world position.
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            if (!original.activeSelf) copy.SetActive(false);
            if (parent != null) copy.transform.SetParent(parent, false);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType());
                if (c is Behaviour b) ((Behaviour)cc).m_enabled = b.m_enabled;
                Attach(copy, cc);
                map[c] = cc;
            }
            foreach (Transform child in original.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            if (value != null && value.GetType().IsClass && value.GetType().IsDefined(typeof(SerializableAttribute), false) && !(value is string) && !(value is Delegate))
            {
                object copy = Activator.CreateInstance(value.GetType());
                foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    f.SetValue(copy, Remap(f.GetValue(value), map));
                return copy;
            }
            return value;
        }
    }
}
