// Stand-in for Unity's engine: assets and storage. Resources.Load reads src/Assets/Resources/, PlayerPrefs keeps a
// file under persistentDataPath, Texture2D encodes real PNGs, WWW loads local files (there is no network).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;

        internal TextAsset(byte[] bytes)
        {
            m_Bytes = bytes;
        }

        public string text
        {
            get
            {
                int start = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Bytes, start, m_Bytes.Length - start);
            }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }

        // reads the length from a RIFF/WAVE header (fmt and data chunks)
        internal static AudioClip FromWav(byte[] data, string name)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            if (data.Length < 12 || Encoding.ASCII.GetString(data, 0, 4) != "RIFF" || Encoding.ASCII.GetString(data, 8, 4) != "WAVE")
            {
                return clip;
            }
            int pos = 12;
            int byteRate = 0;
            while (pos + 8 <= data.Length)
            {
                string id = Encoding.ASCII.GetString(data, pos, 4);
                int size = BitConverter.ToInt32(data, pos + 4);
                if (id == "fmt " && pos + 24 <= data.Length)
                {
                    byteRate = BitConverter.ToInt32(data, pos + 16);
                }
                else if (id == "data")
                {
                    int dataSize = Math.Min(size, data.Length - pos - 8);
                    if (byteRate > 0)
                    {
                        clip.length = (float)dataSize / byteRate;
                    }
                    break;
                }
                pos += 8 + size + (size & 1);
            }
            return clip;
        }
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
        R16 = 9
    }

    public class Texture : Object
    {
    }

    public sealed class Texture2D : Texture
    {
        Color32[] pixels;
        int m_Width;
        int m_Height;

        struct Color32
        {
            public byte r, g, b, a;
        }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        /// <summary>
        /// The format and mipChain arguments are ignored in this stub: every texture stores 8-bit
        /// RGBA pixels with no mipmaps, whereas Unity allocates the requested format and mip
        /// levels.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            Resize(width, height);
        }

        void Resize(int w, int h)
        {
            m_Width = Math.Max(w, 0);
            m_Height = Math.Max(h, 0);
            pixels = new Color32[m_Width * m_Height];
        }

        public int width
        {
            get { return m_Width; }
        }

        public int height
        {
            get { return m_Height; }
        }

        static Color32 ToColor32(Color c)
        {
            return new Color32
            {
                r = (byte)Mathf.RoundToInt(Mathf.Clamp01(c.r) * 255f),
                g = (byte)Mathf.RoundToInt(Mathf.Clamp01(c.g) * 255f),
                b = (byte)Mathf.RoundToInt(Mathf.Clamp01(c.b) * 255f),
                a = (byte)Mathf.RoundToInt(Mathf.Clamp01(c.a) * 255f)
            };
        }

        // Nothing is drawn here: the "screen" is the main camera's background colour.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            Camera cam = Camera.main;
            Color bg = cam != null ? cam.backgroundColor : Color.black;
            bg.a = 1f;
            Color32 c = ToColor32(bg);
            int w = (int)source.width;
            int h = (int)source.height;
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    int px = destX + x;
                    int py = destY + y;
                    if (px >= 0 && py >= 0 && px < m_Width && py < m_Height)
                    {
                        pixels[py * m_Width + px] = c;
                    }
                }
            }
        }

        /// <summary>
        /// An empty body in this stub, since the pixels live only in the managed array; in Unity,
        /// Apply uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply()
        {
        }

        // Reads the size from a PNG (IHDR) or JPEG (SOF) header; the pixels are left blank white.
        public bool LoadImage(byte[] data)
        {
            int w, h;
            if (!ReadImageSize(data, out w, out h))
            {
                return false;
            }
            Resize(w, h);
            for (int i = 0; i < pixels.Length; i++)
            {
                pixels[i] = new Color32 { r = 255, g = 255, b = 255, a = 255 };
            }
            return true;
        }

        internal static bool ReadImageSize(byte[] data, out int w, out int h)
        {
            w = 0;
            h = 0;
            if (data == null)
            {
                return false;
            }
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                w = BigEndian(data, 16);
                h = BigEndian(data, 20);
                return true;
            }
            if (data.Length >= 4 && data[0] == 0xFF && data[1] == 0xD8)
            {
                int pos = 2;
                while (pos + 9 < data.Length)
                {
                    if (data[pos] != 0xFF)
                    {
                        pos++;
                        continue;
                    }
                    byte marker = data[pos + 1];
                    int len = (data[pos + 2] << 8) | data[pos + 3];
                    if (marker >= 0xC0 && marker <= 0xC3)
                    {
                        h = (data[pos + 5] << 8) | data[pos + 6];
                        w = (data[pos + 7] << 8) | data[pos + 8];
                        return true;
                    }
                    pos += 2 + len;
                }
            }
            return false;
        }

        static int BigEndian(byte[] d, int i)
        {
            return (d[i] << 24) | (d[i + 1] << 16) | (d[i + 2] << 8) | d[i + 3];
        }

        public byte[] EncodeToPNG()
        {
            return Png.Encode(m_Width, m_Height, (x, y) =>
            {
                // PNG rows go top to bottom; texture rows bottom to top
                Color32 c = pixels[(m_Height - 1 - y) * m_Width + x];
                return new byte[] { c.r, c.g, c.b, c.a };
            });
        }
    }

    // A minimal PNG writer: 8-bit RGBA, one IDAT chunk, no filtering.
    internal static class Png
    {
        static uint[] crcTable;

        internal static byte[] Encode(int width, int height, Func<int, int, byte[]> pixel)
        {
            MemoryStream raw = new MemoryStream();
            for (int y = 0; y < height; y++)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    raw.Write(pixel(x, y), 0, 4);
                }
            }
            MemoryStream packed = new MemoryStream();
            using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Optimal, true))
            {
                raw.Position = 0;
                raw.CopyTo(z);
            }

            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            byte[] ihdr = new byte[13];
            PutBigEndian(ihdr, 0, (uint)width);
            PutBigEndian(ihdr, 4, (uint)height);
            ihdr[8] = 8;    // bit depth
            ihdr[9] = 6;    // colour type RGBA
            WriteChunk(png, "IHDR", ihdr);
            WriteChunk(png, "IDAT", packed.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] len = new byte[4];
            PutBigEndian(len, 0, (uint)data.Length);
            s.Write(len, 0, 4);
            byte[] typeAndData = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type, 0, 4, typeAndData, 0);
            Buffer.BlockCopy(data, 0, typeAndData, 4, data.Length);
            s.Write(typeAndData, 0, typeAndData.Length);
            byte[] crc = new byte[4];
            PutBigEndian(crc, 0, Crc32(typeAndData));
            s.Write(crc, 0, 4);
        }

        static void PutBigEndian(byte[] b, int i, uint v)
        {
            b[i] = (byte)(v >> 24);
            b[i + 1] = (byte)(v >> 16);
            b[i + 2] = (byte)(v >> 8);
            b[i + 3] = (byte)v;
        }

        static uint Crc32(byte[] data)
        {
            if (crcTable == null)
            {
                uint[] table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                    {
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    }
                    table[n] = c;
                }
                crcTable = table;
            }
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in data)
            {
                crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            return crc ^ 0xFFFFFFFFu;
        }
    }

    public sealed class Sprite : Object
    {
        /// <summary>
        /// The rect and pivot are ignored in this stub, and the sprite keeps only the texture's
        /// name, while Unity builds the sprite from that part of the texture around that pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite s = new Sprite();
            s.name = texture != null ? texture.name : "";
            return s;
        }
    }

    public static class Resources
    {
        static string root;
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] textExtensions = { ".txt", ".csv", ".json", ".bytes", ".xml", ".html", ".htm", ".yaml" };
        static readonly string[] imageExtensions = { ".png", ".jpg", ".jpeg" };
        static readonly string[] audioExtensions = { ".wav" };

        internal static void ClearCache()
        {
            cache.Clear();
        }

        // src/Assets/Resources, found by walking up from the running program's folder
        internal static string Root
        {
            get
            {
                if (root != null)
                {
                    return root;
                }
                // from the program's folder, else from the working folder
                foreach (string start in new string[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
                {
                    DirectoryInfo d = new DirectoryInfo(start);
                    while (d != null)
                    {
                        string candidate = Path.Combine(d.FullName, "src", "Assets", "Resources");
                        if (Directory.Exists(candidate) || File.Exists(Path.Combine(d.FullName, "src", "Game.csproj")))
                        {
                            root = candidate;
                            return root;
                        }
                        d = d.Parent;
                    }
                }
                return Path.Combine(AppContext.BaseDirectory, "Resources");
            }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            string key = systemTypeInstance.FullName + "|" + path;
            Object cached;
            if (cache.TryGetValue(key, out cached) && cached != null)
            {
                return cached;
            }
            Object asset = LoadFile(path, systemTypeInstance);
            if (asset != null)
            {
                cache[key] = asset;
            }
            return asset;
        }

        static string FindFile(string path, string[] extensions)
        {
            string basePath = Path.Combine(Root, path.Replace('/', Path.DirectorySeparatorChar));
            foreach (string ext in extensions)
            {
                if (File.Exists(basePath + ext))
                {
                    return basePath + ext;
                }
            }
            return null;
        }

        static Object LoadFile(string path, Type type)
        {
            string name = Path.GetFileName(path);
            bool any = type == typeof(Object);
            if (any || type == typeof(TextAsset))
            {
                string f = FindFile(path, textExtensions);
                if (f != null)
                {
                    TextAsset t = new TextAsset(File.ReadAllBytes(f));
                    t.name = name;
                    return t;
                }
            }
            if (any || type == typeof(Sprite) || type == typeof(Texture2D) || type == typeof(Texture))
            {
                string f = FindFile(path, imageExtensions);
                if (f != null)
                {
                    Texture2D tex = new Texture2D(2, 2);
                    tex.LoadImage(File.ReadAllBytes(f));
                    tex.name = name;
                    if (type == typeof(Texture2D) || type == typeof(Texture))
                    {
                        return tex;
                    }
                    // When the type asked for is Object, an image comes back here as a Sprite;
                    // Unity's non-generic Load returns an image's main asset, its texture.
                    Sprite s = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                    s.name = name;
                    return s;
                }
            }
            if (any || type == typeof(AudioClip))
            {
                string f = FindFile(path, audioExtensions);
                if (f != null)
                {
                    return AudioClip.FromWav(File.ReadAllBytes(f), name);
                }
            }
            return null;
        }
    }

    // Kept in PlayerPrefs.json under persistentDataPath, written on every change.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        internal static void LoadFrom(string folder)
        {
            values.Clear();
            file = string.IsNullOrEmpty(folder) ? null : Path.Combine(folder, "PlayerPrefs.json");
            if (file == null || !File.Exists(file))
            {
                return;
            }
            Newtonsoft.Json.Linq.JObject o = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(file));
            foreach (var p in o)
            {
                Newtonsoft.Json.Linq.JToken v = p.Value;
                if (v.Type == Newtonsoft.Json.Linq.JTokenType.Integer)
                {
                    values[p.Key] = (int)v;
                }
                else if (v.Type == Newtonsoft.Json.Linq.JTokenType.Float)
                {
                    values[p.Key] = (float)v;
                }
                else
                {
                    values[p.Key] = (string)v;
                }
            }
        }

        public static void Save()
        {
            if (file == null)
            {
                return;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            Newtonsoft.Json.Linq.JObject o = new Newtonsoft.Json.Linq.JObject();
            foreach (KeyValuePair<string, object> p in values)
            {
                o[p.Key] = Newtonsoft.Json.Linq.JToken.FromObject(p.Value);
            }
            File.WriteAllText(file, o.ToString());
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            Save();
        }
    }

    // Local files only: file:// URLs and plain paths load at once; any other scheme or a missing file gives no data and an error.
    public sealed class WWW : CustomYieldInstruction, IDisposable
    {
        readonly byte[] m_Bytes;

        public WWW(string url)
        {
            string path = null;
            if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                path = Uri.UnescapeDataString(url.Substring(7));
                if (path.Length > 2 && path[0] == '/' && path[2] == ':')
                {
                    path = path.Substring(1);
                }
            }
            else if (url != null && !url.Contains("://"))
            {
                path = url;
            }
            if (path == null || !File.Exists(path))
            {
                m_Bytes = new byte[0];
                error = "Cannot connect to destination host";
                return;
            }
            m_Bytes = File.ReadAllBytes(path);
        }

        public string error { get; private set; }

        /// <summary>
        /// Always true in this stub because the constructor reads the file at once, so a coroutine
        /// that yields this WWW resumes without waiting; in Unity the download runs in the
        /// background.
        /// </summary>
        public bool isDone
        {
            get { return true; }
        }

        // As Unity: data that is no image gives a small placeholder texture.
        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(2, 2);
                if (!t.LoadImage(m_Bytes))
                {
                    t = new Texture2D(8, 8);
                }
                return t;
            }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        /// <summary>
        /// An empty body here; in Unity, Dispose aborts a running request and frees its resources.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
