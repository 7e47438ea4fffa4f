// Stand-in for Unity's input, cameras, textures, sprites, materials, renderers, colliders, physics, animator,
// audio and the immediate-mode GUI (OnGUI buttons are clicked by the player through Host.ClickGUI).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2,
        JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3,
        Joystick1Button0 = 350, Joystick1Button1, Joystick1Button2, Joystick1Button3
    }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }
    public class Gyroscope
    {
        public bool enabled { get; set; }
        public Quaternion attitude { get { return Quaternion.identity; } }
        public Vector3 rotationRate { get { return Vector3.zero; } }
        public Vector3 rotationRateUnbiased { get { return Vector3.zero; } }
        public Vector3 gravity { get { return new Vector3(0, -1, 0); } }
        public Vector3 userAcceleration { get { return Vector3.zero; } }
        public float updateInterval { get; set; }
    }

    public static class Input
    {
        static readonly Gyroscope gyroscope = new Gyroscope();
        public static Gyroscope gyro { get { return gyroscope; } }
        public static bool backButtonLeavesApp { get; set; }
        public static Vector3 mousePosition { get { return new Vector3(Screen.width / 2, Screen.height / 2, 0); } }
        public static Vector3 acceleration { get { return new Vector3(0, -1, 0); } }
        public static int touchCount { get { return Host.Tapped != null ? 1 : 0; } }
        public static Touch[] touches { get { return Host.Tapped != null ? new[] { GetTouch(0) } : new Touch[0]; } }
        public static Touch GetTouch(int index) { return new Touch { phase = Host.TapPhase, position = new Vector2(Screen.width / 2, Screen.height / 2), tapCount = 1 }; }
        public static bool anyKey { get { return false; } }
        public static bool anyKeyDown { get { return false; } }
        public static bool GetKey(KeyCode key) { return Host.KeyHeld(key.ToString()); }
        public static bool GetKeyDown(KeyCode key) { return Host.KeyDown(key.ToString()); }
        public static bool GetKeyUp(KeyCode key) { return Host.KeyUp(key.ToString()); }
        public static bool GetKey(string name) { return Host.KeyHeld(name); }
        public static bool GetKeyDown(string name) { return Host.KeyDown(name); }
        public static bool GetKeyUp(string name) { return Host.KeyUp(name); }
        public static bool GetButton(string name) { return Host.KeyHeld(name); }
        public static bool GetButtonDown(string name) { return Host.KeyDown(name); }
        public static bool GetButtonUp(string name) { return Host.KeyUp(name); }
        public static bool GetMouseButton(int b) { return Host.KeyHeld("mouse" + b); }
        public static bool GetMouseButtonDown(int b) { return Host.KeyDown("mouse" + b); }
        public static bool GetMouseButtonUp(int b) { return Host.KeyUp("mouse" + b); }
        public static float GetAxis(string name) { return 0f; }
        public static float GetAxisRaw(string name) { return 0f; }
    }

    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
    public enum StereoTargetEyeMask { None, Left, Right, Both }
    public class Camera : Behaviour
    {
        public static Camera main { get { return Host.FindObjects(typeof(Camera), false).Cast<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }
        public static Camera[] allCameras { get { return Host.FindObjects(typeof(Camera), false).Cast<Camera>().Where(c => c.enabled).ToArray(); } }
        public static Camera current { get { return main; } }
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public int cullingMask { get; set; } = -1;
        public float depth { get; set; }
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; }
        public RenderTexture targetTexture { get; set; }
        public StereoTargetEyeMask stereoTargetEye { get; set; } = StereoTargetEyeMask.Both;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 l = transform.InverseTransformPoint(p); return new Vector3(Screen.width / 2 + l.x * 100, Screen.height / 2 + l.y * 100, l.z); }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return transform.TransformPoint(new Vector3((p.x - Screen.width / 2) / 100f, (p.y - Screen.height / 2) / 100f, p.z)); }
        public Vector3 WorldToViewportPoint(Vector3 p) { Vector3 s = WorldToScreenPoint(p); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(transform.position, transform.forward); }
        public Ray ViewportPointToRay(Vector3 p) { return new Ray(transform.position, transform.forward); }
        public void Render() { }
        public void ResetAspect() { }
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, ETC2_RGBA8 = 47 }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp, Mirror }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, Default = 7 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
        public int anisoLevel { get; set; }
    }

    /// <summary>A texture that keeps the bytes it was given and, for PNG/JPEG, the size they declare; no pixels.</summary>
    public class Texture2D : Texture
    {
        internal byte[] data;
        public TextureFormat format { get; private set; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; this.format = format; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain, bool linear) : this(width, height, format, mipChain) { }
        internal static Texture2D Blank(string name) { return new Texture2D(4, 4) { name = name }; }
        public static Texture2D whiteTexture { get { return Blank("white"); } }
        public static Texture2D blackTexture { get { return Blank("black"); } }
        public bool LoadImage(byte[] bytes) { return LoadImage(bytes, false); }
        public bool LoadImage(byte[] bytes, bool markNonReadable)
        {
            if (bytes == null || bytes.Length < 24) return false;
            bool png = bytes[0] == 0x89 && bytes[1] == 0x50, jpg = bytes[0] == 0xFF && bytes[1] == 0xD8, gif = bytes[0] == 'G' && bytes[1] == 'I';
            if (!png && !jpg && !gif) return false;
            data = bytes;
            if (png) { width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19]; height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23]; }
            else if (gif) { width = bytes[6] | bytes[7] << 8; height = bytes[8] | bytes[9] << 8; }
            return true;
        }
        public byte[] EncodeToPNG() { return data ?? new byte[0]; }
        public byte[] EncodeToJPG() { return data ?? new byte[0]; }
        public byte[] EncodeToJPG(int quality) { return EncodeToJPG(); }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
        public bool Resize(int w, int h) { width = w; height = h; return true; }
        public Color GetPixel(int x, int y) { return Color.clear; }
        public void SetPixel(int x, int y, Color c) { }
        public Color[] GetPixels() { return new Color[width * height]; }
        public void SetPixels(Color[] colors) { }
        public Color32[] GetPixels32() { return new Color32[width * height]; }
        public void SetPixels32(Color32[] colors) { }
        public void LoadRawTextureData(byte[] d) { data = d; }
        public void ReadPixels(Rect source, int x, int y) { }
    }

    public static class ImageConversion
    {
        public static bool LoadImage(Texture2D tex, byte[] data) { return tex.LoadImage(data); }
        public static byte[] EncodeToPNG(Texture2D tex) { return tex.EncodeToPNG(); }
    }
    public static class ColorUtility
    {
        public static bool TryParseHtmlString(string html, out Color color)
        {
            color = Color.white;
            if (string.IsNullOrEmpty(html) || html[0] != '#' || (html.Length != 7 && html.Length != 9)) return false;
            uint v;
            if (!uint.TryParse(html.Substring(1), System.Globalization.NumberStyles.HexNumber, null, out v)) return false;
            if (html.Length == 7) v = v << 8 | 0xFF;
            color = new Color32((byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v);
            return true;
        }
        public static string ToHtmlStringRGB(Color c) { Color32 k = c; return k.r.ToString("X2") + k.g.ToString("X2") + k.b.ToString("X2"); }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { }
        public static RenderTexture active { get; set; }
        public bool Create() { return true; }
        public void Release() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)); } }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
        }
    }

    public struct Bounds
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; }
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents { get { return size * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, float> globals = new Dictionary<string, float>();
        public static Shader Find(string name) { return new Shader { name = name }; }
        public static void SetGlobalInt(string name, int value) { globals[name] = value; }
        public static void SetGlobalFloat(string name, float value) { globals[name] = value; }
        public static int GetGlobalInt(string name) { float v; return globals.TryGetValue(name, out v) ? (int)v : 0; }
        public static float GetGlobalFloat(string name) { float v; return globals.TryGetValue(name, out v) ? v : 0f; }
        public static int PropertyToID(string name) { return name.GetHashCode(); }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; foreach (var p in source.props) props[p.Key] = p.Value; }
        public Shader shader { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureScale { get; set; } = Vector2.one;
        public Vector2 mainTextureOffset { get; set; }
        public int renderQueue { get; set; }
        public void SetFloat(string name, float value) { props[name] = value; }
        public float GetFloat(string name) { object v; return props.TryGetValue(name, out v) && v is float f ? f : 0f; }
        public void SetInt(string name, int value) { props[name] = (float)value; }
        public int GetInt(string name) { return (int)GetFloat(name); }
        public void SetColor(string name, Color value) { props[name] = value; }
        public Color GetColor(string name) { object v; return props.TryGetValue(name, out v) && v is Color c ? c : Color.white; }
        public void SetTexture(string name, Texture value) { props[name] = value; }
        public Texture GetTexture(string name) { object v; return props.TryGetValue(name, out v) ? v as Texture : null; }
        public void SetVector(string name, Vector4 value) { props[name] = value; }
        public void SetTextureScale(string name, Vector2 value) { props[name + "_ST"] = value; }
        public void SetTextureOffset(string name, Vector2 value) { props[name + "_SO"] = value; }
        public bool HasProperty(string name) { return true; }
        public void EnableKeyword(string k) { props["kw:" + k] = true; }
        public void DisableKeyword(string k) { props.Remove("kw:" + k); }
    }

    public class Mesh : Object { }
    public class MeshFilter : Component { public Mesh mesh { get; set; } = new Mesh(); public Mesh sharedMesh { get { return mesh; } set { mesh = value; } } }
    public class Renderer : Component
    {
        Material mat;
        public bool enabled { get; set; } = true;
        public Material material { get { return mat ?? (mat = new Material(Shader.Find("Standard"))); } set { mat = value; } }
        public Material sharedMaterial { get { return material; } set { material = value; } }
        public Material[] materials { get { return new[] { material }; } set { if (value.Length > 0) mat = value[0]; } }
        public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        public int sortingOrder { get; set; }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { public Sprite sprite { get; set; } public Color color { get; set; } = Color.white; }

    public class Collider : Component { public bool enabled { get; set; } = true; public bool isTrigger { get; set; } }
    public class BoxCollider : Collider { public Vector3 center { get; set; } public Vector3 size { get; set; } = Vector3.one; }
    public class SphereCollider : Collider { public float radius { get; set; } = 0.5f; }
    public class MeshCollider : Collider { }
    public class Rigidbody : Component { public bool isKinematic { get; set; } public bool useGravity { get; set; } }
    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }
    /// <summary>There is no geometry in the stand-in engine: a ray hits only the collider of what the player taps (on it, above or below it).</summary>
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask = -1)
        {
            GameObject g = Host.Tapped;
            Collider c = g == null ? null : g.GetComponentInParent<Collider>() ?? g.GetComponentInChildren<Collider>();
            hit = c != null && c.enabled ? new RaycastHit { collider = c, point = c.transform.position, distance = Vector3.Distance(ray.origin, c.transform.position) } : new RaycastHit();
            return hit.collider != null;
        }
    }
    public static class LayerMask
    {
        public static int NameToLayer(string name) { return name == "UI" ? 5 : 0; }
        public static int GetMask(params string[] names) { return names.Aggregate(0, (m, n) => m | 1 << NameToLayer(n)); }
        public static string LayerToName(int layer) { return layer == 5 ? "UI" : "Default"; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed { get; set; } = 1f;
        public string playing { get; private set; }
        public void Play(string stateName) { playing = stateName; }
        public void Play(string stateName, int layer) { playing = stateName; }
        public void Play(string stateName, int layer, float normalizedTime) { playing = stateName; }
        public void SetTrigger(string name) { parameters[name] = true; }
        public void ResetTrigger(string name) { parameters.Remove(name); }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && v is bool b && b; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) && v is int i ? i : 0; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) && v is float f ? f : 0f; }
    }
    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public bool Play() { isPlaying = true; return true; }
        public bool Play(string name) { isPlaying = true; return true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioClip : Object { public float length { get; set; } }
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void PlayOneShot(AudioClip c) { }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }
    public class AudioListener : Behaviour { public static float volume { get; set; } = 1f; }
    public class Light : Behaviour { public float intensity { get; set; } = 1f; public Color color { get; set; } = Color.white; }

    public class GUIStyle { public int fontSize { get; set; } }
    public class GUILayoutOption { }
    /// <summary>OnGUI buttons: a button is pressed when the player clicks its label (Host.ClickGUI).</summary>
    public static class GUILayout
    {
        internal static string clicked;
        internal static readonly List<string> labels = new List<string>();
        public static bool Button(string text, params GUILayoutOption[] options)
        {
            labels.Add(text);
            if (clicked != text) return false;
            clicked = null;
            return true;
        }
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return Button(text, options); }
        public static void Label(string text, params GUILayoutOption[] options) { labels.Add(text); }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static GUILayoutOption Width(float w) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float h) { return new GUILayoutOption(); }
    }
    public static class GUI
    {
        public static bool Button(Rect position, string text) { return GUILayout.Button(text); }
        public static void Label(Rect position, string text) { GUILayout.labels.Add(text); }
    }

    public enum TouchScreenKeyboardType { Default, Search = 10 }
    public class TouchScreenKeyboard
    {
        public enum Status { Visible, Done, Canceled, LostFocus }
        public static TouchScreenKeyboard Open(string text) { return new TouchScreenKeyboard { text = text }; }
        public static bool isSupported { get { return false; } }
        public static Status status_ = Status.Done;
        public Status status { get { return status_; } }
        public string text { get; set; }
        public bool active { get; set; }
    }
}
