// Stand-in for Unity's engine: Object (with Unity's "destroyed equals null"), GameObject, Component,
// Behaviour, MonoBehaviour, Instantiate/Destroy, and the attributes and yield instructions scripts use.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int nextId = 1;
        internal readonly int id;
        internal bool destroyed;
        string m_Name = "";

        public Object()
        {
            id = nextId++;
        }

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a);
            bool bn = IsNull(b);
            if (an || bn)
            {
                return an && bn;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return destroyed;
            }
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return id;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj))
            {
                return;
            }
            World.QueueDestroy(obj, t);
        }

        public static void DestroyObject(Object obj, float t)
        {
            Destroy(obj, t);
        }

        /// <summary>
        /// The body is empty, so this call changes nothing here; in Unity it keeps the target alive
        /// when a new scene is loaded.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        /// <summary>
        /// Only a GameObject original is cloned here, because any other Object reaches the cloner
        /// as null through the as cast; Unity also accepts a component, clones its whole GameObject
        /// and returns the copy's matching component.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)(Object)Cloner.Instantiate(original as GameObject, position, rotation);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool isPrefab;        // meaningful on a root: the hierarchy lives outside the scene
        internal bool live;            // last activation state the lifecycle was told about
        internal bool destroying;

        /// <summary>
        /// This is a plain field that takes any string in this stub; in Unity tag is a property,
        /// and setting a tag that is not defined in the tag manager throws.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool prefab)
        {
            this.name = name;
            isPrefab = prefab;
            m_Transform = new Transform();
            m_Transform.gameObject = this;
            components.Add(m_Transform);
            World.Register(this);
            World.Refresh(this);
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        internal bool InScene
        {
            get
            {
                Transform t = m_Transform;
                while (t.parentInternal != null)
                {
                    t = t.parentInternal;
                }
                return !t.gameObject.isPrefab;
            }
        }

        internal bool ComputeActive()
        {
            if (destroyed || destroying)
            {
                return false;
            }
            Transform t = m_Transform;
            while (t != null)
            {
                GameObject g = t.gameObject;
                if (!g.m_ActiveSelf || g.destroying)
                {
                    return false;
                }
                if (t.parentInternal == null && g.isPrefab)
                {
                    return false;
                }
                t = t.parentInternal;
            }
            return true;
        }

        public bool activeInHierarchy
        {
            get { return ComputeActive(); }
        }

        public void SetActive(bool value)
        {
            if (destroyed || m_ActiveSelf == value)
            {
                return;
            }
            m_ActiveSelf = value;
            World.Refresh(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform))
            {
                if (type == typeof(RectTransform))
                {
                    World.EnsureRectTransform(this);
                }
                return m_Transform;
            }
            foreach (object a in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                Type req = ((RequireComponent)a).m_Type0;
                if (req != null && GetComponent(req) == null)
                {
                    AddComponent(req);
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            World.RegisterComponent(c);
            if (live)
            {
                World.ActivateComponent(c);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            if (found != null)
            {
                return found;
            }
            foreach (Transform child in m_Transform.children)
            {
                if (child.gameObject.activeInHierarchy)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return default(T);
        }

        public void SendMessage(string methodName, object value)
        {
            World.SendMessage(this, methodName, value);
        }

        public static GameObject Find(string name)
        {
            return World.Find(name, true);
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject
        {
            get { return m_GameObject; }
            internal set { m_GameObject = value; }
        }

        public Transform transform
        {
            get { return m_GameObject == null ? null : m_GameObject.transform; }
        }

        public override string name
        {
            get { return m_GameObject != null ? m_GameObject.name : base.name; }
            set
            {
                if (m_GameObject != null)
                {
                    m_GameObject.name = value;
                }
                else
                {
                    base.name = value;
                }
            }
        }

        public string tag
        {
            get { return m_GameObject.tag; }
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public void SendMessage(string methodName, object value)
        {
            m_GameObject.SendMessage(methodName, value);
        }

        // Engine components get told when they become active (AudioSource's playOnAwake).
        internal virtual void EngineOnEnable()
        {
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                World.EnabledChanged(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool enableCalled;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public void Invoke(string methodName, float time)
        {
            World.AddInvoke(this, methodName, time);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return World.StartCoroutine(this, routine);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal int lastFrame;
        internal double resumeAt;
        internal bool endOfFrame;
        internal Coroutine waitFor;
        internal CustomYieldInstruction waitCustom;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            World.Print(message == null ? "Null" : message.ToString());
        }

        public static void LogException(Exception e)
        {
            World.LogException(e);
        }
    }
}
