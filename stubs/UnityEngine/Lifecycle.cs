// Stand-in for Unity's engine: the world behind the scene (objects, activation with Awake/OnEnable/OnDisable,
// messages and Invoke by name, coroutines, deferred Destroy) and Instantiate's cloning of a hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Runs a simulated Unity engine for scripts under test, with no real engine behind it. It
    /// keeps registries of live objects and components, and pending invokes, destroys and
    /// coroutines, all on a shared clock and frame counter. Activation changes call Awake, OnEnable
    /// and OnDisable through reflection. The frame phases run Start, Update and OnGUI, resume
    /// coroutines, and carry out deferred Destroy calls in order of due time and then queue order.
    /// Cloner builds Instantiate in two passes: it first clones the hierarchy and records
    /// source-to-copy pairs, then copies serialized fields, so references into the source tree
    /// point at the copy.
    /// </summary>
    internal static class World
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Camera> cameras = new List<Camera>();
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();

        internal static double time;
        internal static int frame;

        class PendingInvoke
        {
            public MonoBehaviour target;
            public string method;
            public double due;
            public long seq;
        }

        class PendingDestroy
        {
            public Object target;
            public double due;
            public long seq;
        }

        static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static long seq;

        // ---- registry -------------------------------------------------------------------------------

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static void RegisterComponent(Component c)
        {
            if (c is MonoBehaviour)
            {
                behaviours.Add((MonoBehaviour)c);
            }
            else if (c is Camera)
            {
                cameras.Add((Camera)c);
            }
            else if (c is Collider2D)
            {
                colliders.Add((Collider2D)c);
            }
            else if (c is Rigidbody2D)
            {
                bodies.Add((Rigidbody2D)c);
            }
        }

        static void UnregisterComponent(Component c)
        {
            if (c is MonoBehaviour)
            {
                behaviours.Remove((MonoBehaviour)c);
            }
            else if (c is Camera)
            {
                cameras.Remove((Camera)c);
            }
            else if (c is Collider2D)
            {
                colliders.Remove((Collider2D)c);
            }
            else if (c is Rigidbody2D)
            {
                bodies.Remove((Rigidbody2D)c);
            }
        }

        internal static void Clear()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            objects.Clear();
            behaviours.Clear();
            cameras.Clear();
            colliders.Clear();
            bodies.Clear();
            invokes.Clear();
            destroys.Clear();
            coroutines.Clear();
            time = 0;
            frame = 0;
        }

        internal static void EnsureRectTransform(GameObject go)
        {
            Transform old = go.m_Transform;
            if (old is RectTransform)
            {
                return;
            }
            RectTransform rt = new RectTransform();
            rt.gameObject = go;
            rt.m_LocalPosition = old.m_LocalPosition;
            rt.m_LocalRotation = old.m_LocalRotation;
            rt.m_LocalScale = old.m_LocalScale;
            rt.parentInternal = old.parentInternal;
            if (old.parentInternal != null)
            {
                int i = old.parentInternal.children.IndexOf(old);
                old.parentInternal.children[i] = rt;
            }
            foreach (Transform c in old.children)
            {
                c.parentInternal = rt;
                rt.children.Add(c);
            }
            old.children.Clear();
            old.parentInternal = null;
            old.destroyed = true;
            go.components[0] = rt;
            go.m_Transform = rt;
        }

        // ---- activation -------------------------------------------------------------------------------

        internal static void Refresh(GameObject go)
        {
            if (go == null || go.destroyed)
            {
                return;
            }
            bool now = go.ComputeActive();
            if (now == go.live)
            {
                return;
            }
            go.live = now;
            foreach (Component c in go.components.ToArray())
            {
                if (go.live != now)
                {
                    break;
                }
                if (c.destroyed)
                {
                    continue;
                }
                if (now)
                {
                    ActivateComponent(c);
                }
                else
                {
                    DeactivateComponent(c);
                }
            }
            foreach (Transform child in go.m_Transform.children.ToArray())
            {
                Refresh(child.gameObject);
            }
        }

        internal static void ActivateComponent(Component c)
        {
            GameObject go = c.gameObject;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    CallByName(mb, "Awake");
                }
                if (!go.live || mb.destroyed)
                {
                    return;
                }
                if (mb.m_Enabled && !mb.enableCalled)
                {
                    mb.enableCalled = true;
                    CallByName(mb, "OnEnable");
                }
            }
            else
            {
                Behaviour b = c as Behaviour;
                if (b == null || b.m_Enabled)
                {
                    c.EngineOnEnable();
                }
            }
        }

        static void DeactivateComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && mb.enableCalled)
            {
                mb.enableCalled = false;
                CallByName(mb, "OnDisable");
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.gameObject == null || !b.gameObject.live)
            {
                return;
            }
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null)
            {
                if (b.m_Enabled)
                {
                    b.EngineOnEnable();
                }
                return;
            }
            if (!mb.awoken)
            {
                return;
            }
            if (mb.m_Enabled && !mb.enableCalled)
            {
                mb.enableCalled = true;
                CallByName(mb, "OnEnable");
            }
            else if (!mb.m_Enabled && mb.enableCalled)
            {
                mb.enableCalled = false;
                CallByName(mb, "OnDisable");
            }
        }

        internal static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.m_Enabled && mb.awoken && mb.gameObject.live;
        }

        // ---- calling scripts --------------------------------------------------------------------------

        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

        // An instance method of that name (private too, inherited too) with that many parameters (-1: any).
        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            MethodInfo found;
            if (methodCache.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && (paramCount < 0 || m.GetParameters().Length == paramCount))
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            methodCache[key] = found;
            return found;
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                LogException(e);
                return null;
            }
        }

        internal static object CallByName(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 0);
            if (m == null)
            {
                return null;
            }
            return Call(mb, m, null);
        }

        internal static void CallOnAll(GameObject go, string name, object arg)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed)
                {
                    continue;
                }
                MethodInfo m = FindMethod(mb.GetType(), name, 1);
                if (m != null)
                {
                    Call(mb, m, new object[] { arg });
                }
            }
        }

        internal static void SendMessage(GameObject go, string name, object value)
        {
            if (go.destroyed || !go.live)
            {
                return;
            }
            int receivers = 0;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed)
                {
                    continue;
                }
                MethodInfo one = FindMethod(mb.GetType(), name, 1);
                MethodInfo none = FindMethod(mb.GetType(), name, 0);
                if (one != null)
                {
                    Type p = one.GetParameters()[0].ParameterType;
                    object arg = value;
                    if (arg == null && p.IsValueType)
                    {
                        arg = Activator.CreateInstance(p);
                    }
                    if (arg != null && !p.IsInstanceOfType(arg))
                    {
                        if (none == null)
                        {
                            continue;
                        }
                        receivers++;
                        Call(mb, none, null);
                        continue;
                    }
                    receivers++;
                    Call(mb, one, new object[] { arg });
                }
                else if (none != null)
                {
                    receivers++;
                    Call(mb, none, null);
                }
            }
            if (receivers == 0)
            {
                LogError("SendMessage " + name + " has no receiver!");
            }
        }

        // ---- logging ------------------------------------------------------------------------------------

        internal static void Print(string text)
        {
            Action<string> o = Driver.Output;
            if (o != null)
            {
                o(text);
            }
        }

        internal static void LogException(Exception e)
        {
            // the script's own frames, without the engine's reflection calls beneath them
            List<string> lines = new List<string>();
            foreach (string line in e.ToString().Split('\n'))
            {
                string l = line.TrimStart();
                if (l.StartsWith("at System.Reflection.") || l.StartsWith("at UnityEngine.World.") || l.StartsWith("at UnityEngine.Driver."))
                {
                    continue;
                }
                lines.Add(line.TrimEnd('\r'));
            }
            string text = string.Join("\n", lines);
            Driver.errors.Add(text);
            Print(text);
        }

        internal static void LogError(string text)
        {
            Driver.errors.Add(text);
            Print(text);
        }

        // ---- finding ------------------------------------------------------------------------------------

        internal static GameObject Find(string name, bool activeOnly)
        {
            if (name == null)
            {
                return null;
            }
            string[] parts = name.Trim('/').Split('/');
            bool rooted = name.StartsWith("/");
            foreach (GameObject go in objects)
            {
                if (go.destroyed || !go.InScene || (activeOnly && !go.live))
                {
                    continue;
                }
                if (MatchesPath(go, parts, rooted))
                {
                    return go;
                }
            }
            return null;
        }

        static bool MatchesPath(GameObject go, string[] parts, bool rooted)
        {
            Transform t = go.m_Transform;
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (t == null || t.gameObject.name != parts[i])
                {
                    return false;
                }
                t = t.parentInternal;
            }
            return !rooted || t == null;
        }

        // ---- invoke -------------------------------------------------------------------------------------

        internal static void AddInvoke(MonoBehaviour mb, string name, float delay)
        {
            if (FindMethod(mb.GetType(), name, 0) == null)
            {
                LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            invokes.Add(new PendingInvoke { target = mb, method = name, due = time + Math.Max(0f, delay), seq = seq++ });
        }

        internal static void RunInvokes()
        {
            List<PendingInvoke> due = invokes.FindAll(i => i.due <= time + 1e-6);
            if (due.Count == 0)
            {
                return;
            }
            due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.seq.CompareTo(b.seq));
            foreach (PendingInvoke i in due)
            {
                if (!invokes.Remove(i))
                {
                    continue;
                }
                if (i.target.destroyed)
                {
                    continue;
                }
                CallByName(i.target, i.method);
            }
        }

        // ---- coroutines ---------------------------------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (mb.destroyed || !mb.gameObject.live)
            {
                LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.owner = mb;
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            co.lastFrame = frame;
            co.resumeAt = -1;
            co.endOfFrame = false;
            co.waitFor = null;
            co.waitCustom = null;
            while (!co.done)
            {
                if (co.stack.Count == 0)
                {
                    co.done = true;
                    return;
                }
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    LogException(e);
                    co.done = true;
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y == null)
                {
                    return;
                }
                if (y is WaitForSeconds)
                {
                    co.resumeAt = time + ((WaitForSeconds)y).seconds;
                    return;
                }
                if (y is WaitForEndOfFrame)
                {
                    co.endOfFrame = true;
                    return;
                }
                if (y is Coroutine)
                {
                    co.waitFor = (Coroutine)y;
                    return;
                }
                if (y is CustomYieldInstruction)
                {
                    co.waitCustom = (CustomYieldInstruction)y;
                    return;
                }
                if (y is IEnumerator)
                {
                    co.stack.Push((IEnumerator)y);
                    continue;
                }
                // Any other yielded value, including WaitForFixedUpdate and AsyncOperation, only
                // waits until the next frame in this stub. Unity resumes after the fixed-step
                // physics update for WaitForFixedUpdate, and only once the operation is done for
                // AsyncOperation.
                return;
            }
        }

        internal static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done)
                {
                    continue;
                }
                if (co.owner.destroyed || !co.owner.gameObject.live)
                {
                    co.done = true;
                    continue;
                }
                if (co.endOfFrame != endOfFrame)
                {
                    continue;
                }
                if (!endOfFrame)
                {
                    if (co.lastFrame == frame)
                    {
                        continue;
                    }
                    if (co.resumeAt >= 0 && time + 1e-6 < co.resumeAt)
                    {
                        continue;
                    }
                    if (co.waitFor != null && !co.waitFor.done)
                    {
                        continue;
                    }
                    if (co.waitCustom != null && co.waitCustom.keepWaiting)
                    {
                        continue;
                    }
                }
                Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- destroy ------------------------------------------------------------------------------------

        internal static void QueueDestroy(Object obj, float delay)
        {
            destroys.Add(new PendingDestroy { target = obj, due = time + Math.Max(0f, delay), seq = seq++ });
        }

        internal static void RunDestroys()
        {
            List<PendingDestroy> due = destroys.FindAll(d => d.due <= time + 1e-6);
            if (due.Count == 0)
            {
                return;
            }
            due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.seq.CompareTo(b.seq));
            foreach (PendingDestroy d in due)
            {
                destroys.Remove(d);
                DestroyNow(d.target);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null || obj.destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                if (go.destroying)
                {
                    return;
                }
                go.destroying = true;
                Refresh(go);
                CallOnDestroy(go);
                if (go.m_Transform.parentInternal != null)
                {
                    go.m_Transform.parentInternal.children.Remove(go.m_Transform);
                    go.m_Transform.parentInternal = null;
                }
                MarkDestroyed(go);
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                if (c is Transform)
                {
                    LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    return;
                }
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    if (mb.enableCalled)
                    {
                        mb.enableCalled = false;
                        CallByName(mb, "OnDisable");
                    }
                    if (mb.awoken)
                    {
                        CallByName(mb, "OnDestroy");
                    }
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                UnregisterComponent(c);
                return;
            }
            obj.destroyed = true;
        }

        static void CallOnDestroy(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.awoken && !mb.destroyed)
                {
                    CallByName(mb, "OnDestroy");
                }
            }
            foreach (Transform child in go.m_Transform.children.ToArray())
            {
                CallOnDestroy(child.gameObject);
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            go.live = false;
            objects.Remove(go);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                UnregisterComponent(c);
            }
            foreach (Transform child in go.m_Transform.children.ToArray())
            {
                MarkDestroyed(child.gameObject);
            }
        }

        // ---- the frame's script phases ----------------------------------------------------------------

        // Unity's frame: Start for new scripts (initialization), then the physics step, then Update.
        internal static void Starts()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.started && Runs(mb))
                {
                    mb.started = true;
                    IEnumerator e = CallByName(mb, "Start") as IEnumerator;
                    if (e != null && !mb.destroyed && mb.gameObject.live)
                    {
                        StartCoroutine(mb, e);
                    }
                }
            }
        }

        internal static void Updates(string name)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started && Runs(mb))
                {
                    CallByName(mb, name);
                }
            }
        }
    }

    // Instantiate as Unity does it: a new instance of every component (field initialisers run), serialized fields
    // copied (public or [SerializeField]), arrays and lists copied, references into the original's hierarchy
    // pointing at the copy, children cloned.
    internal static class Cloner
    {
        internal static GameObject Instantiate(GameObject srcGo, Vector3 position, Quaternion rotation)
        {
            if (srcGo == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneTree(srcGo, map, pairs);
            root.name = srcGo.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> p in pairs)
            {
                CopyFields(p.Key, p.Value, map);
            }

            root.m_Transform.position = position;
            root.m_Transform.rotation = rotation;
            root.isPrefab = false;
            World.Refresh(root);
            return root;
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject go = new GameObject(src.name, true);
            go.tag = src.tag;
            go.layer = src.layer;
            go.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = go;
            Transform st = src.m_Transform;
            if (st is RectTransform)
            {
                World.EnsureRectTransform(go);
                RectTransform srt = (RectTransform)st;
                RectTransform drt = (RectTransform)go.m_Transform;
                drt.anchorMin = srt.anchorMin;
                drt.anchorMax = srt.anchorMax;
                drt.pivot = srt.pivot;
                drt.sizeDelta = srt.sizeDelta;
            }
            Transform dt = go.m_Transform;
            dt.m_LocalPosition = st.m_LocalPosition;
            dt.m_LocalRotation = st.m_LocalRotation;
            dt.m_LocalScale = st.m_LocalScale;
            map[st] = dt;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObject = go;
                go.components.Add(nc);
                World.RegisterComponent(nc);
                map[c] = nc;
                pairs.Add(new KeyValuePair<Component, Component>(c, nc));
            }
            foreach (Transform child in st.children)
            {
                GameObject cc = CloneTree(child.gameObject, map, pairs);
                cc.isPrefab = false;
                cc.m_Transform.parentInternal = dt;
                dt.children.Add(cc.m_Transform);
            }
            return go;
        }

        static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    yield return f;
                }
            }
        }

        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            if (src is Behaviour)
            {
                ((Behaviour)dst).m_Enabled = ((Behaviour)src).m_Enabled;
            }
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Serialized(f, engine))
                    {
                        continue;
                    }
                    object value;
                    if (CopyValue(f.GetValue(src), f.FieldType, map, 0, out value))
                    {
                        f.SetValue(dst, value);
                    }
                }
            }
        }

        static bool Serialized(FieldInfo f, bool engine)
        {
            if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
            {
                return false;
            }
            return engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        // false: the value is not something Unity serializes; the new instance keeps its initialiser's value
        static bool CopyValue(object v, Type declared, Dictionary<object, object> map, int depth, out object result)
        {
            result = v;
            if (v == null)
            {
                // A null array, List or [Serializable] class field stays null in the clone here.
                // Unity's serializer never keeps such fields null: arrays and lists come back
                // empty and custom classes get a new instance.
                return typeof(Object).IsAssignableFrom(declared) || declared.IsArray || declared == typeof(string)
                    || (declared.IsGenericType && declared.GetGenericTypeDefinition() == typeof(List<>))
                    || (declared.IsClass && declared.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(declared));
            }
            if (v is Object)
            {
                object mapped;
                if (map.TryGetValue(v, out mapped))
                {
                    result = mapped;
                }
                return true;
            }
            Type type = v.GetType();
            // Any struct is copied by value here, even one without [Serializable], and reference
            // fields inside it end up shared with the source. Unity does not serialize custom
            // structs that lack [Serializable], so in Unity the clone would keep its initialiser
            // value.
            if (type.IsPrimitive || type.IsEnum || v is string || type.IsValueType)
            {
                return true;
            }
            if (v is Delegate || depth > 7)
            {
                return false;
            }
            // Arrays of arrays are copied level by level here. Unity does not serialize jagged or
            // nested array types, so in Unity such a field keeps the new instance's initialiser
            // value.
            if (type.IsArray)
            {
                Array a = (Array)v;
                if (a.Rank != 1)
                {
                    return false;
                }
                Type et = type.GetElementType();
                Array copy = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object e;
                    if (CopyValue(a.GetValue(i), et, map, depth + 1, out e))
                    {
                        copy.SetValue(e, i);
                    }
                }
                result = copy;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = type.GetGenericArguments()[0];
                IList src = (IList)v;
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in src)
                {
                    object e;
                    // The return value is ignored, so a list of values the stub does not copy,
                    // such as dictionaries or delegates, still fills the new list with the same
                    // references. Nested lists are copied as well. Unity serializes neither lists
                    // of lists nor lists of unserializable types, and such fields keep their
                    // initialiser value.
                    CopyValue(item, et, map, depth + 1, out e);
                    copy.Add(e);
                }
                result = copy;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !(v is IEnumerable))
            {
                object copy = RuntimeHelpers.GetUninitializedObject(type);
                // Every instance field of a [Serializable] class is copied here, including
                // private, readonly and [NonSerialized] ones. Unity only copies public or
                // [SerializeField] fields inside such classes. Fields the stub declines to copy
                // stay at their type's default, because GetUninitializedObject runs no constructor
                // or initialisers.
                foreach (FieldInfo f in AllFields(type))
                {
                    object fv;
                    if (CopyValue(f.GetValue(v), f.FieldType, map, depth + 1, out fv))
                    {
                        f.SetValue(copy, fv);
                    }
                }
                result = copy;
                return true;
            }
            return false;
        }
    }
}
