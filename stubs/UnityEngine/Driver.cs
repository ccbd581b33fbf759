// The frame loop that Unity's engine runs, for host/ and tests (not Unity API): fixed-step frames on a simulated
// clock, pointer and key input, application pause/quit, the Android activity and UnitySendMessage, world reset,
// and what the GUI drew.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Driver
    {
        public const float DeltaTime = 1f / 60f;

        internal static readonly List<string> errors = new List<string>();
        static readonly Queue<string[]> messages = new Queue<string[]>();
        static bool quitSent;

        public static event Action Tick;
        public static event Action WorldReset;

        // the Android activity object (platform stand-in); AndroidJavaObject looks it up at each call
        public static object Activity;

        // where print, Debug.Log and logged exceptions go
        public static Action<string> Output = Console.WriteLine;

        public static List<string> Errors
        {
            get { return errors; }
        }

        // what GUI.Label drew in the last frame's repaint: where and what text
        public static List<KeyValuePair<Rect, string>> GuiLabels
        {
            get { return GUI.labels; }
        }

        public static int FrameCount
        {
            get { return World.frame; }
        }

        public static bool QuitRequested
        {
            get { return Application.quitRequested; }
        }

        // A new empty world: every object destroyed without callbacks, queues cleared, time 0, default screen.
        public static void Reset(string persistentDataPath)
        {
            World.Clear();
            Physics2D.Reset();
            Resources.ClearCache();
            messages.Clear();
            errors.Clear();
            Input.pending.Clear();
            Input.held.Clear();
            Input.m_MousePosition = Vector3.zero;
            Screen.m_Width = 640;
            Screen.m_Height = 1136;
            Application.quitRequested = false;
            quitSent = false;
            GUI.labels.Clear();
            Application.targetFrameRate = -1;
            Activity = null;
            string path = persistentDataPath ?? "";
            if (path.Length > 0)
            {
                path = Path.GetFullPath(path);
                Directory.CreateDirectory(path);
            }
            Application.m_PersistentDataPath = path;
            PlayerPrefs.LoadFrom(path);
            Action reset = WorldReset;
            if (reset != null)
            {
                reset();
            }
        }

        // One frame: messages, Start/Update, coroutines, Invokes, physics, destroys, Tick, OnGUI, end-of-frame coroutines,
        // and OnApplicationQuit once Application.Quit was called.
        public static void Step()
        {
            World.frame++;
            World.time += DeltaTime;
            Input.held.Clear();
            Input.held.UnionWith(Input.pending);
            Input.pending.Clear();

            int n = messages.Count;
            for (int i = 0; i < n; i++)
            {
                string[] m = messages.Dequeue();
                GameObject go = GameObject.Find(m[0]);
                if (go == null)
                {
                    World.LogError("UnitySendMessage: object " + m[0] + " not found!");
                    continue;
                }
                go.SendMessage(m[1], m[2]);
            }

            World.Starts();
            Physics2D.Step(DeltaTime);
            World.Updates("Update");
            World.ResumeCoroutines(false);
            World.RunInvokes();
            World.RunDestroys();
            Action tick = Tick;
            if (tick != null)
            {
                foreach (Action runner in tick.GetInvocationList())
                {
                    try
                    {
                        runner();
                    }
                    catch (Exception e)
                    {
                        World.LogException(e);
                    }
                }
            }
            GUI.labels.Clear();
            World.Updates("OnGUI");
            World.ResumeCoroutines(true);
            Input.held.Clear();
            if (QuitRequested)
            {
                ApplicationQuit();
            }
        }

        // Frames for that many seconds; stops early once Application.Quit was called.
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / DeltaTime);
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                Step();
            }
        }

        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            messages.Enqueue(new string[] { objectName, methodName, message });
        }

        // A GameObject outside the scene: no Awake or Update, not found by Find; children parented to it too.
        public static GameObject NewPrefab(string name)
        {
            return new GameObject(name, true);
        }

        // A scene object by name, active or not.
        public static GameObject FindAny(string name)
        {
            return World.Find(name, false);
        }

        public static void SetMouse(Vector3 position)
        {
            Input.m_MousePosition = position;
        }

        // Input.GetKey(key) is true during the next frame only.
        public static void PressKey(KeyCode key)
        {
            Input.pending.Add(key);
        }

        public static void PointerDown(GameObject go)
        {
            Deliver<IPointerDownHandler>(go, (h, e) => h.OnPointerDown(e));
        }

        public static void PointerUp(GameObject go)
        {
            Deliver<IPointerUpHandler>(go, (h, e) => h.OnPointerUp(e));
        }

        public static void PointerEnter(GameObject go)
        {
            Deliver<IPointerEnterHandler>(go, (h, e) => h.OnPointerEnter(e));
        }

        public static void PointerExit(GameObject go)
        {
            Deliver<IPointerExitHandler>(go, (h, e) => h.OnPointerExit(e));
        }

        // To the enabled handlers on the object, or on its nearest parent that has one.
        static void Deliver<T>(GameObject go, Action<T, PointerEventData> send) where T : class
        {
            if (go == null || !go.live)
            {
                return;
            }
            PointerEventData data = new PointerEventData(null);
            for (Transform t = go.transform; t != null; t = t.parentInternal)
            {
                bool handled = false;
                foreach (Component c in t.gameObject.components.ToArray())
                {
                    T h = c as T;
                    Behaviour b = c as Behaviour;
                    if (h == null || c.destroyed || (b != null && !b.m_Enabled))
                    {
                        continue;
                    }
                    handled = true;
                    try
                    {
                        send(h, data);
                    }
                    catch (Exception e)
                    {
                        World.LogException(e);
                    }
                }
                if (handled)
                {
                    return;
                }
            }
        }

        // OnApplicationPause(paused) to every MonoBehaviour on active objects.
        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour mb in World.behaviours.ToArray())
            {
                if (!mb.destroyed && mb.gameObject.live)
                {
                    System.Reflection.MethodInfo m = World.FindMethod(mb.GetType(), "OnApplicationPause", 1);
                    if (m != null)
                    {
                        World.Call(mb, m, new object[] { paused });
                    }
                }
            }
        }

        // OnApplicationQuit to every MonoBehaviour of the scene that has woken up, once: the app ends once.
        public static void ApplicationQuit()
        {
            if (quitSent)
            {
                return;
            }
            quitSent = true;
            foreach (MonoBehaviour mb in World.behaviours.ToArray())
            {
                if (!mb.destroyed && mb.awoken && mb.gameObject.InScene)
                {
                    World.CallByName(mb, "OnApplicationQuit");
                }
            }
        }
    }
}
