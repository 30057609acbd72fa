// Stand-in for the Unity engine: drawing classes (Camera, Renderer, Material, Shader, Texture, Light, RenderSettings): they keep their state and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (Object o in EngineLoop.FindAll(typeof(Camera), false))
                    if (((Camera)o).gameObject.tag == "MainCamera") return (Camera)o;
                return null;
            }
        }
        /// <summary>
        /// In Unity, current is the camera that is rendering right now, and it is null outside
        /// rendering; here it always gives main.
        /// </summary>
        public static Camera current { get { return main; } }
        public static Camera[] allCameras { get { return Array.ConvertAll(EngineLoop.FindAll(typeof(Camera), false).ToArray(), o => (Camera)o); } }
        public float fieldOfView { get; set; } = 60f;
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; }
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public float aspect { get { return (float)pixelWidth / pixelHeight; } }
        /// <summary>
        /// Only rect.width and rect.height are used. Unity's screen coordinates also add the rect.x
        /// and rect.y offset, so an offset viewport maps to different points here.
        /// </summary>
        public int pixelWidth { get { return Math.Max(1, (int)(Screen.width * rect.width)); } }
        public int pixelHeight { get { return Math.Max(1, (int)(Screen.height * rect.height)); } }
        /// <summary>The old name of Camera.main.</summary>
        public static Camera mainCamera { get { return main; } }

        // Projection through the camera's position and rotation (scale ignored); z is the distance along the view.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float hx, hy;
            if (orthographic) { hy = orthographicSize; hx = hy * aspect; }
            else { float t = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * (l.z == 0f ? 1e-6f : l.z); hy = t; hx = t * aspect; }
            return new Vector3((l.x / hx + 1f) * 0.5f * pixelWidth, (l.y / hy + 1f) * 0.5f * pixelHeight, l.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float nx = position.x / pixelWidth * 2f - 1f, ny = position.y / pixelHeight * 2f - 1f, hx, hy;
            if (orthographic) { hy = orthographicSize; hx = hy * aspect; }
            else { hy = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * position.z; hx = hy * aspect; }
            return transform.position + transform.rotation * new Vector3(nx * hx, ny * hy, position.z);
        }
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 a = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 b = ScreenToWorldPoint(new Vector3(position.x, position.y, farClipPlane));
            return new Ray(a, b - a);
        }
    }

    public class Renderer : Component
    {
        Material m_Material;
        public bool enabled { get; set; } = true;
        public Material material { get { return m_Material ?? (m_Material = new Material((Shader)null)); } set { m_Material = value; } }
        /// <summary>
        /// Unity returns every material slot here; this stub keeps one material, and on set it
        /// keeps only the first element.
        /// </summary>
        public Material[] materials { get { return new[] { material }; } set { m_Material = value != null && value.Length > 0 ? value[0] : null; } }
        public int sortingOrder { get; set; }
        /// <summary>
        /// In Unity this is true only when some camera sees the renderer; here it only reflects
        /// enabled and activeInHierarchy.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        /// <summary>
        /// Unity gives the world-space box around the drawn mesh; here it is always a zero-size box
        /// at the transform's position.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }
    public class MeshRenderer : Renderer { }

    public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }
    public class Font : Object { }

    public class Shader : Object
    {
        /// <summary>
        /// Unity returns null for a shader name it cannot find; this stub always returns a new
        /// Shader with that name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; m_Props = new Dictionary<string, object>(source.m_Props); }
        public Shader shader { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public int renderQueue { get; set; } = 2000;
        public void SetColor(string n, Color c) { m_Props[n] = c; }
        public Color GetColor(string n) { return m_Props.TryGetValue(n, out object v) && v is Color c ? c : Color.white; }
        public void SetFloat(string n, float f) { m_Props[n] = f; }
        public void SetTexture(string n, Texture t) { m_Props[n] = t; }
        public Texture GetTexture(string n) { return m_Props.TryGetValue(n, out object v) ? v as Texture : null; }
        public bool HasProperty(string n) { return m_Props.ContainsKey(n); }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public TextureWrapMode wrapMode { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public int anisoLevel { get; set; } = 1;
    }

    public class Texture2D : Texture
    {
        Color[] m_Pixels;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height, format, mipmap) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width; this.height = height; this.format = format;
            m_Pixels = new Color[Math.Max(0, width * height)];
        }
        public TextureFormat format { get; private set; }
        /// <summary>
        /// Unity clamps or repeats out-of-range coordinates by wrapMode; this stub returns
        /// Color.clear instead.
        /// </summary>
        public Color GetPixel(int x, int y) { return In(x, y) ? m_Pixels[y * width + x] : Color.clear; }
        public void SetPixel(int x, int y, Color c) { if (In(x, y)) m_Pixels[y * width + x] = c; }
        public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var r = new Color[Math.Max(0, blockWidth * blockHeight)];
            for (int j = 0; j < blockHeight; j++) for (int i = 0; i < blockWidth; i++) r[j * blockWidth + i] = GetPixel(x + i, y + j);
            return r;
        }
        /// <summary>
        /// An array of the wrong length is silently ignored here, while Unity reports an error.
        /// </summary>
        public void SetPixels(Color[] colors) { if (colors != null && colors.Length == m_Pixels.Length) m_Pixels = (Color[])colors.Clone(); }
        /// <summary>
        /// Unity uploads the pixels to the GPU here; in this stub Apply does nothing.
        /// </summary>
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        bool In(int x, int y) { return x >= 0 && y >= 0 && x < width && y < height; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
        public int depth { get; set; }
        public static RenderTexture active { get; set; }
        public bool Create() { return true; }
        public void Release() { }
    }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static Color fogColor { get; set; }
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
        public static Color ambientLight { get; set; }
    }
}
