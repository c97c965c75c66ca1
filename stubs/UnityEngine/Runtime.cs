// Stand-in for the Unity engine (UnityEngine): time, input, GUI, application, logging, saved settings, resources,
// camera, rendering, audio, animation, textures and web requests. Not Unity's code; a plain replacement that keeps what
// the game's scripts set and gives back what they read, with no renderer or sound behind it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// deltaTime here is always fixedDeltaTime, and time moves forward by exactly that amount
        /// at each BeginFrame. At the default 1/60, frame 3 reads 0.05 s. In Unity both follow the
        /// real clock.
        /// </summary>
        public static float deltaTime { get { return fixedDeltaTime; } }
        public static float fixedDeltaTime = 1f / 60f;
        public static int frameCount { get; private set; }
        public static float time { get; private set; }
        public static float timeSinceLevelLoad { get { return time - s_fLevelStart; } }
        static float s_fLevelStart;
        internal static void Reset() { frameCount = 0; time = 0f; s_fLevelStart = 0f; }
        internal static void BeginFrame() { frameCount++; time = frameCount * fixedDeltaTime; }
        internal static void LevelLoaded() { s_fLevelStart = time; }
    }

    public enum KeyCode
    {
        None = 0, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12
    }

    // Virtual axes and buttons by name, and keys; the host and tests set them before a frame.
    public static class Input
    {
        static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        static readonly HashSet<string> s_Held = new HashSet<string>();
        static readonly HashSet<string> s_Down = new HashSet<string>();

        internal static void Reset() { s_Axes.Clear(); s_Held.Clear(); s_Down.Clear(); }
        internal static void EndFrame() { s_Down.Clear(); }

        public static void SetButton(string a_Name, bool a_bHeld)
        {
            if (a_bHeld && !s_Held.Contains(a_Name)) { s_Held.Add(a_Name); s_Down.Add(a_Name); }
            else if (!a_bHeld) s_Held.Remove(a_Name);
        }
        public static void SetKey(KeyCode a_Key, bool a_bHeld) { SetButton("key:" + a_Key, a_bHeld); }
        public static void SetAxis(string a_Name, float a_fValue) { s_Axes[a_Name] = a_fValue; }

        /// <summary>
        /// An axis or button that was never set reads as 0 or false in this stub. Unity instead
        /// throws an ArgumentException for a name that is not set up in its Input Manager.
        /// </summary>
        public static float GetAxisRaw(string a_Name) { float v; return s_Axes.TryGetValue(a_Name, out v) ? v : 0f; }
        public static bool GetButton(string a_Name) { return s_Held.Contains(a_Name); }
        public static bool GetButtonDown(string a_Name) { return s_Down.Contains(a_Name); }
        public static bool GetKeyDown(KeyCode a_Key) { return GetButtonDown("key:" + a_Key); }
        public static bool anyKey { get { return s_Held.Count > 0; } }
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 600;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static readonly List<string> OpenedURLs = new List<string>();
        public static event Action<string> URLOpened;
        internal static void Reset() { OpenedURLs.Clear(); }

        public static void LoadLevel(string a_Name) { Engine.s_PendingLoad = a_Name; }
        public static void OpenURL(string a_URL)
        {
            OpenedURLs.Add(a_URL);
            if (URLOpened != null) URLOpened(a_URL);
        }
        public static void CaptureScreenshot(string a_FileName)
        {
            Texture2D shot = new Texture2D(Screen.width, Screen.height);
            shot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            File.WriteAllBytes(a_FileName, shot.EncodeToPNG());
        }
    }

    public static class Debug
    {
        public static readonly List<string> History = new List<string>();
        public static void Log(object a_Message) { Write(Convert.ToString(a_Message, CultureInfo.InvariantCulture)); }
        public static void LogError(object a_Message) { Write("Error: " + a_Message); }
        public static void LogException(Exception a_Exception) { Write("Exception: " + a_Exception); }
        static void Write(string a_Line)
        {
            History.Add(a_Line);
            Console.Out.WriteLine(a_Line);
        }
    }

    // Kept in a file in the working folder, as Unity keeps them across runs.
    public static class PlayerPrefs
    {
        const string c_FileName = "PlayerPrefs.txt";
        static Dictionary<string, string> s_Values;
        static string s_LoadedFrom;

        static Dictionary<string, string> Values
        {
            get
            {
                string path = Path.GetFullPath(c_FileName);
                if (s_Values == null || s_LoadedFrom != path)
                {
                    s_LoadedFrom = path;
                    s_Values = new Dictionary<string, string>();
                    if (File.Exists(path))
                        foreach (string line in File.ReadAllLines(path))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) s_Values[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                }
                return s_Values;
            }
        }
        /// <summary>
        /// Every Set rewrites the whole file at once in this stub. Unity keeps changes in memory
        /// until Save is called or the game quits normally.
        /// </summary>
        static void Set(string a_Key, string a_Value) { Values[a_Key] = a_Value; Save(); }
        public static void Save() { File.WriteAllLines(s_LoadedFrom, Values.Select(kv => kv.Key + "\t" + kv.Value)); }
        public static bool HasKey(string a_Key) { return Values.ContainsKey(a_Key); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void SetInt(string a_Key, int a_Value) { Set(a_Key, a_Value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string a_Key, float a_Value) { Set(a_Key, a_Value.ToString("R", CultureInfo.InvariantCulture)); }
        public static int GetInt(string a_Key, int a_Default = 0)
        {
            int v; string s;
            return Values.TryGetValue(a_Key, out s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : a_Default;
        }
        public static float GetFloat(string a_Key, float a_Default = 0f)
        {
            float v; string s;
            return Values.TryGetValue(a_Key, out s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : a_Default;
        }
    }

    public static class Resources
    {
        // The game's Resources folder beside the build: a file at the asked path, any extension.
        public static Object Load(string a_Path) { return Load(a_Path, typeof(Object)); }
        public static T Load<T>(string a_Path) where T : Object { return Load(a_Path, typeof(T)) as T; }
        public static Object Load(string a_Path, Type a_Type)
        {
            string dir = Path.GetDirectoryName(Path.Combine("Resources", a_Path));
            if (!Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir, Path.GetFileName(a_Path) + ".*").FirstOrDefault();
            if (file == null) return null;
            Object asset;
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".png": asset = Texture2D.FromPNG(File.ReadAllBytes(file)); break;
                case ".ttf": case ".otf": asset = new Font(); break;
                case ".wav": case ".ogg": asset = AudioClip.Create(a_Path, 0, 1, 44100, false); break;
                default: asset = new TextAsset { text = File.ReadAllText(file) }; break;
            }
            asset.name = Path.GetFileName(a_Path);
            if (a_Type == typeof(Sprite) && asset is Texture2D) asset = Sprite.Create((Texture2D)asset, new Rect(0, 0, ((Texture2D)asset).width, ((Texture2D)asset).height), new Vector2(0.5f, 0.5f));
            return a_Type.IsInstanceOfType(asset) ? asset : null;
        }
    }

    public class TextAsset : Object { public string text; }
    public class Font : Object { }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState
    {
        public Color textColor = Color.black;
        public Texture2D background;
    }

    public class GUIStyle
    {
        public Font font;
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool richText;
        public bool wordWrap;
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyle() { }
        public GUIStyle(GUIStyle a_Other)
        {
            font = a_Other.font; fontSize = a_Other.fontSize; fontStyle = a_Other.fontStyle; alignment = a_Other.alignment;
            richText = a_Other.richText; wordWrap = a_Other.wordWrap;
            normal = new GUIStyleState { textColor = a_Other.normal.textColor, background = a_Other.normal.background };
        }
    }

    // Immediate-mode GUI: each call is recorded for the frame; a Button is true when the host's click lies in it.
    public static class GUI
    {
        public class Call
        {
            public string kind;
            public Rect rect;
            public string text;
            public Texture texture;
            public Color color;
            public int depth;
        }

        public static Color color = Color.white;
        public static int depth;
        public static List<Call> Drawn = new List<Call>();
        static Vector2? s_Click;

        internal static void Reset() { Drawn = new List<Call>(); s_Click = null; color = Color.white; depth = 0; }
        internal static void BeginFrame() { Drawn = new List<Call>(); color = Color.white; depth = 0; }
        // A click at a point of the screen (GUI coordinates, origin top left) for the next frame.
        public static void Click(float x, float y) { s_Click = new Vector2(x, y); }
        internal static void EndFrame() { s_Click = null; }

        static void Record(string a_Kind, Rect a_Rect, string a_Text, Texture a_Texture)
        {
            Drawn.Add(new Call { kind = a_Kind, rect = a_Rect, text = a_Text, texture = a_Texture, color = color, depth = depth });
        }
        public static void Label(Rect r, string text) { Record("Label", r, text, null); }
        /// <summary>
        /// The style argument is ignored here, and only the kind, rect, text, colour and depth are
        /// recorded. Unity lays out and draws the content with that style.
        /// </summary>
        public static void Label(Rect r, string text, GUIStyle style) { Record("Label", r, text, null); }
        public static void Label(Rect r, Texture image) { Record("Label", r, null, image); }
        public static void Box(Rect r, string text) { Record("Box", r, text, null); }
        public static void Box(Rect r, string text, GUIStyle style) { Record("Box", r, text, null); }
        public static void Box(Rect r, Texture image) { Record("Box", r, null, image); }
        public static void Box(Rect r, Texture image, GUIStyle style) { Record("Box", r, null, image); }
        public static void DrawTextureWithTexCoords(Rect r, Texture image, Rect texCoords) { Record("Texture", r, null, image); }
        public static bool Button(Rect r, string text) { return Button(r, text, null); }
        public static bool Button(Rect r, string text, GUIStyle style)
        {
            Record("Button", r, text, null);
            return s_Click.HasValue && r.Contains(s_Click.Value);
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Color backgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.SceneObjects())
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
                return null;
            }
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            // Every camera is treated as orthographic here and its rotation is ignored, whereas
            // Unity uses the camera's real projection and transform. For a camera of size 5 at
            // 800x600, a point 5 units to its right gives x = 5 / (2 * 5 * 1.333) + 0.5 = 0.875.
            return new Vector3((p.x - c.x) / (2f * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2f * orthographicSize) + 0.5f, p.z - c.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public enum TextureFormat { ARGB32 = 5, RGBA32 = 4, RGB24 = 3 }

    public class Texture2D : Texture
    {
        Color[] m_Pixels;
        public Texture2D(int a_Width, int a_Height) : this(a_Width, a_Height, TextureFormat.ARGB32, false) { }
        public Texture2D(int a_Width, int a_Height, TextureFormat a_Format, bool a_bMipmap)
        {
            width = a_Width; height = a_Height;
            m_Pixels = new Color[a_Width * a_Height];
        }
        public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }
        public void SetPixels(Color[] a_Colors) { Array.Copy(a_Colors, m_Pixels, Math.Min(a_Colors.Length, m_Pixels.Length)); }
        /// <summary>
        /// Empty here because pixels live only in the array. In Unity, Apply is what uploads them
        /// to the GPU.
        /// </summary>
        public void Apply() { }

        // No renderer draws here: the screen holds the camera's background colour.
        public void ReadPixels(Rect a_Source, int a_DestX, int a_DestY)
        {
            Camera cam = Camera.main;
            Color bg = cam != null ? cam.backgroundColor : Color.black;
            bg.a = 1f;
            for (int y = 0; y < (int)a_Source.height && y + a_DestY < height; y++)
                for (int x = 0; x < (int)a_Source.width && x + a_DestX < width; x++)
                    m_Pixels[(y + a_DestY) * width + x + a_DestX] = bg;
        }

        // A real PNG: 8-bit RGBA, rows bottom-up as Unity stores them written top-down.
        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color c = m_Pixels[y * width + x];
                    raw.WriteByte(ToByte(c.r)); raw.WriteByte(ToByte(c.g)); raw.WriteByte(ToByte(c.b)); raw.WriteByte(ToByte(c.a));
                }
            }
            MemoryStream z = new MemoryStream();
            using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Fastest, true)) raw.WriteTo(zs);
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] ihdr = new byte[13];
            BigEndian(ihdr, 0, width); BigEndian(ihdr, 4, height);
            ihdr[8] = 8; ihdr[9] = 6;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static byte ToByte(float f) { return (byte)Math.Round(Mathf.Clamp01(f) * 255f); }
        static void BigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
        static void Chunk(Stream s, string a_Type, byte[] a_Data)
        {
            byte[] head = new byte[8];
            BigEndian(head, 0, a_Data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)a_Type[i];
            s.Write(head, 0, 8);
            s.Write(a_Data, 0, a_Data.Length);
            byte[] crc = new byte[4];
            BigEndian(crc, 0, (int)Crc(head.Skip(4).Concat(a_Data)));
            s.Write(crc, 0, 4);
        }
        static uint Crc(IEnumerable<byte> a_Bytes)
        {
            uint c = 0xFFFFFFFF;
            foreach (byte b in a_Bytes)
            {
                c ^= b;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            return c ^ 0xFFFFFFFF;
        }
        // Size from the header only: placeholder art, no pixels needed.
        internal static Texture2D FromPNG(byte[] a_Data)
        {
            int w = a_Data.Length >= 24 ? (a_Data[16] << 24) | (a_Data[17] << 16) | (a_Data[18] << 8) | a_Data[19] : 1;
            int h = a_Data.Length >= 24 ? (a_Data[20] << 24) | (a_Data[21] << 16) | (a_Data[22] << 8) | a_Data[23] : 1;
            return new Texture2D(w, h);
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public static Sprite Create(Texture2D a_Texture, Rect a_Rect, Vector2 a_Pivot) { return new Sprite { texture = a_Texture, rect = a_Rect, name = a_Texture.name }; }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Color color = Color.white;
        readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
        public Material() { }
        public Material(Material a_Source)
        {
            name = a_Source.name; mainTexture = a_Source.mainTexture; color = a_Source.color;
            foreach (KeyValuePair<string, Vector2> kv in a_Source.m_Offsets) m_Offsets[kv.Key] = kv.Value;
        }
        public void SetTextureOffset(string a_Name, Vector2 a_Offset) { m_Offsets[a_Name] = a_Offset; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        Material m_Material;
        public Material material { get { return m_Material ?? (m_Material = new Material()); } set { m_Material = value; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string a_Name, int a_LengthSamples, int a_Channels, int a_Frequency, bool a_bStream)
        {
            return new AudioClip { name = a_Name, length = (float)a_LengthSamples / a_Frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        bool m_bPlaying;
        float m_fStarted;
        public bool isPlaying { get { return m_bPlaying && clip != null && (loop || Time.time - m_fStarted < clip.length); } }
        public void Play() { m_bPlaying = true; m_fStarted = Time.time; }
        public void Stop() { m_bPlaying = false; }
        // Unity's one-shot: a source of its own at that point, playing the clip, gone when the clip ends.
        public static void PlayClipAtPoint(AudioClip a_Clip, Vector3 a_Position)
        {
            GameObject one = new GameObject("One shot audio");
            one.transform.position = a_Position;
            AudioSource source = one.AddComponent<AudioSource>();
            source.clip = a_Clip;
            source.Play();
            Destroy(one, a_Clip.length);
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();
        public float speed = 1f;
        public void SetBool(string a_Name, bool v) { m_Params[a_Name] = v; }
        public void SetFloat(string a_Name, float v) { m_Params[a_Name] = v; }
        /// <summary>
        /// A trigger here stays true until it is overwritten, whereas Unity resets a trigger once a
        /// transition uses it.
        /// </summary>
        public void SetTrigger(string a_Name) { m_Params[a_Name] = true; }
        public bool GetBool(string a_Name) { object v; return m_Params.TryGetValue(a_Name, out v) && v is bool && (bool)v; }
        public float GetFloat(string a_Name) { object v; return m_Params.TryGetValue(a_Name, out v) && v is float ? (float)v : 0f; }
        public void Play(string a_State) { m_Params["state:" + a_State] = true; }
    }

    public class ParticleSystem : Component
    {
        bool m_bPlaying;
        public bool isPlaying { get { return m_bPlaying; } }
        public void Play() { m_bPlaying = true; }
        public void Stop() { m_bPlaying = false; }
        /// <summary>
        /// Does nothing here, since no particles exist. In Unity it removes the particles that are
        /// alive.
        /// </summary>
        public void Clear() { }
    }

    // A real HTTP GET, finished when constructed; the http_proxy setting is honoured by HttpClient.
    public class WWW
    {
        static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public string url { get; private set; }
        public string text { get; private set; }
        public byte[] bytes { get; private set; }
        public string error { get; private set; }

        public WWW(string a_URL)
        {
            url = a_URL;
            try
            {
                HttpResponseMessage response = s_Client.GetAsync(a_URL).GetAwaiter().GetResult();
                bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                text = System.Text.Encoding.UTF8.GetString(bytes);
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                text = ""; bytes = new byte[0];
                error = e.GetBaseException().Message;
            }
        }
    }
}
