// Stand-in for Unity's engine: camera, screen, application, time, input, renderers, animator, audio source and
// the immediate-mode GUI (which keeps the labels of the frame's repaint, for Driver.GuiLabels, and draws nothing).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic = true;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);

        // the enabled camera on an active object tagged MainCamera
        public static Camera main
        {
            get
            {
                foreach (Camera c in World.cameras)
                {
                    if (!c.destroyed && c.m_Enabled && c.gameObject.live && c.gameObject.tag == "MainCamera")
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        float PixelsPerUnit
        {
            get { return Screen.height / (2f * orthographicSize); }
        }

        /// <summary>
        /// Always an orthographic projection from the screen centre, whatever the orthographic
        /// field says; Unity projects with perspective when it is false.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
            float k = PixelsPerUnit;
            return new Vector3(local.x * k + Screen.width / 2f, local.y * k + Screen.height / 2f, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Transform t = transform;
            float k = PixelsPerUnit;
            Vector3 local = new Vector3((position.x - Screen.width / 2f) / k, (position.y - Screen.height / 2f) / k, position.z);
            return t.position + t.rotation * local;
        }
    }

    public static class Screen
    {
        internal static int m_Width = 640;
        internal static int m_Height = 1136;

        public static int width
        {
            get { return m_Width; }
        }

        public static int height
        {
            get { return m_Height; }
        }
    }

    public static class Application
    {
        internal static string m_PersistentDataPath = "";
        internal static bool quitRequested;

        public static int targetFrameRate = -1;

        public static string persistentDataPath
        {
            get { return m_PersistentDataPath; }
        }

        public static void Quit()
        {
            quitRequested = true;
        }

        /// <summary>
        /// Only prints the address here; Unity opens it in the device's browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            World.Print("Application.OpenURL: " + url);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 1/60 s here; Unity gives the measured length of the last frame.
        /// </summary>
        public static float deltaTime
        {
            get { return Driver.DeltaTime; }
        }

        /// <summary>
        /// The simulated clock here, which advances only with Driver frames; Unity gives real
        /// elapsed time.
        /// </summary>
        public static float realtimeSinceStartup
        {
            get { return (float)World.time; }
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        internal static Vector3 m_MousePosition;
        internal static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static Vector3 mousePosition
        {
            get { return m_MousePosition; }
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }
    }

    public class Renderer : Component
    {
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    // Records the triggers it is given; plays no animation.
    public sealed class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }
    }

    // Plays nothing; keeps the playing state on the simulated clock (a clip stops after its length unless it loops).
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;

        [NonSerialized] bool playing;
        [NonSerialized] bool paused;
        [NonSerialized] double startedAt;
        [NonSerialized] double pausedAt;

        public bool isPlaying
        {
            get
            {
                if (!playing || paused || clip == null)
                {
                    return false;
                }
                return loop || World.time - startedAt < clip.length;
            }
        }

        public void Play()
        {
            playing = true;
            paused = false;
            startedAt = World.time;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
        }

        public void Pause()
        {
            if (playing && !paused)
            {
                paused = true;
                pausedAt = World.time;
            }
        }

        public void UnPause()
        {
            if (paused)
            {
                paused = false;
                startedAt += World.time - pausedAt;
            }
        }

        internal override void EngineOnEnable()
        {
            if (playOnAwake && clip != null && !playing)
            {
                Play();
            }
        }
    }

    public sealed class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    public sealed class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize;
    }

    public static class GUI
    {
        internal static readonly List<KeyValuePair<Rect, string>> labels = new List<KeyValuePair<Rect, string>>();

        /// <summary>
        /// The style is ignored here; Unity renders the text with it.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style)
        {
            labels.Add(new KeyValuePair<Rect, string>(position, text));
        }
    }
}
