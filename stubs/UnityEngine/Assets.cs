// Stand-in for the Unity engine: assets. Textures, materials, shaders and renderers keep their values and draw nothing.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        public TextAsset() : this(string.Empty) { }
        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? string.Empty); }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
        public byte[] bytes { get { return m_Bytes; } }
        public override string ToString() { return text; }
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, ETC_RGB4 = 34, ETC2_RGBA8 = 47 }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
        public int anisoLevel { get; set; }
    }

    public class Texture2D : Texture
    {
        internal byte[] m_Data;
        Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { this.format = format; }
        public TextureFormat format { get; private set; } = TextureFormat.RGBA32;
        /// <summary>Keeps the bytes; no image is decoded here.</summary>
        public bool LoadImage(byte[] data) { m_Data = data; return data != null; }
        public bool LoadImage(byte[] data, bool markNonReadable) { return LoadImage(data); }
        /// <summary>
        /// Gives back the bytes passed to LoadImage, or an empty array. It is not a PNG of the
        /// pixels, as Unity would encode.
        /// </summary>
        public byte[] EncodeToPNG() { return m_Data ?? new byte[0]; }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void SetPixel(int x, int y, Color color) { }
        public Color GetPixel(int x, int y) { return Color.clear; }
        public void Resize(int width, int height) { this.width = width; this.height = height; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Gives a shader for any name here. Unity returns null when no shader has that name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; color = source.color; }
        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public Color color { get; set; } = Color.white;
        public int renderQueue { get; set; }
        readonly System.Collections.Generic.Dictionary<string, object> m_Properties = new System.Collections.Generic.Dictionary<string, object>();
        public void SetTexture(string name, Texture value) { m_Properties[name] = value; if (name == "_MainTex") mainTexture = value; }
        public Texture GetTexture(string name) { object v; return m_Properties.TryGetValue(name, out v) ? v as Texture : null; }
        public void SetColor(string name, Color value) { m_Properties[name] = value; if (name == "_Color") color = value; }
        public void SetFloat(string name, float value) { m_Properties[name] = value; }
    }

    public class Renderer : Component
    {
        Material[] m_Materials = new Material[1];
        /// <summary>
        /// Here this is the same object as sharedMaterial, filled with a shader-less material when
        /// empty. Unity copies the shared material for this renderer on first use.
        /// </summary>
        public Material material { get { return m_Materials[0] ?? (m_Materials[0] = new Material((Shader)null)); } set { m_Materials[0] = value; } }   // its own, blank where the art gave none
        public Material sharedMaterial { get { return m_Materials[0]; } set { m_Materials[0] = value; } }
        public Material[] materials { get { return m_Materials; } set { m_Materials = value; } }
        public Material[] sharedMaterials { get { return m_Materials; } set { m_Materials = value; } }
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; }
    }
}
