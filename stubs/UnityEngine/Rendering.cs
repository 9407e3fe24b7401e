// Stand-in for the Unity 4 rendering API the project touches: Camera (its settings, and screen/world
// point conversion by a plain perspective or orthographic projection), Renderer, MeshFilter, Mesh,
// Material, Shader, textures, RenderSettings, lightmaps, Terrain and Gizmos. Nothing is drawn; the
// objects keep the values they are given.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        /// <summary>
        /// The field of view is fixed at 60 degrees in this stub and HalfHeight always uses it,
        /// whereas Unity's Camera has a settable fieldOfView that feeds its projection.
        /// </summary>
        private const float FieldOfView = 60f;

        public static Camera main
        {
            get
            {
                foreach (Object o in Scene.FindObjects(typeof(Camera), false))
                {
                    Camera camera = (Camera)o;
                    if (camera.enabled && camera.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public RenderTexture targetTexture { get; set; }

        /// <summary>
        /// Stays identity unless set, and the point conversions below never read it; Unity's
        /// projectionMatrix getter returns the matrix built from the camera's settings.
        /// </summary>
        public Matrix4x4 projectionMatrix { get; set; } = Matrix4x4.identity;

        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;

        public Color backgroundColor { get; set; }

        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public bool orthographic { get; set; }

        public float orthographicSize { get; set; } = 5f;

        public float nearClipPlane { get; set; } = 0.3f;

        public float farClipPlane { get; set; } = 1000f;

        public int cullingMask { get; set; } = -1;

        // Half the view height at distance z, and the pixel rectangle (x, y, width, height).
        private float HalfHeight(float z)
        {
            return orthographic ? orthographicSize : z * MathF.Tan(FieldOfView * 0.5f * Mathf.Deg2Rad);
        }

        private Rect PixelRect()
        {
            Rect r = rect;
            return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Rect pixels = PixelRect();
            float halfHeight = HalfHeight(v.z);
            if (halfHeight == 0f || pixels.height == 0f)
            {
                return new Vector3(0f, 0f, v.z);
            }
            float halfWidth = halfHeight * pixels.width / pixels.height;
            return new Vector3(
                pixels.x + (v.x / halfWidth + 1f) * 0.5f * pixels.width,
                pixels.y + (v.y / halfHeight + 1f) * 0.5f * pixels.height,
                v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect pixels = PixelRect();
            float halfHeight = HalfHeight(position.z);
            float halfWidth = pixels.height == 0f ? 0f : halfHeight * pixels.width / pixels.height;
            float nx = pixels.width == 0f ? 0f : (position.x - pixels.x) / pixels.width * 2f - 1f;
            float ny = pixels.height == 0f ? 0f : (position.y - pixels.y) / pixels.height * 2f - 1f;
            return transform.position + transform.rotation * new Vector3(nx * halfWidth, ny * halfHeight, position.z);
        }

        /// <summary>
        /// Renders nothing and always returns false in this stub, while Unity renders the six faces
        /// and returns true when that succeeds.
        /// </summary>
        public bool RenderToCubemap(Cubemap cubemap)
        {
            return false;
        }

        public void RenderDontRestore()
        {
        }
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    public class Renderer : Component
    {
        private Material m_Material;

        public bool enabled { get; set; } = true;

        public Material material
        {
            get { return m_Material ?? (m_Material = new Material()); }
            set { m_Material = value; }
        }

        public int lightmapIndex { get; set; } = -1;

        public Vector4 lightmapTilingOffset { get; set; } = new Vector4(1f, 1f, 0f, 0f);
    }

    public sealed class MeshRenderer : Renderer
    {
    }

    public sealed class SkinnedMeshRenderer : Renderer
    {
    }

    public sealed class MeshFilter : Component
    {
        private Mesh m_Mesh;

        /// <summary>
        /// Unlike Unity, which gives the filter its own copy of the shared mesh on first access,
        /// mesh and sharedMesh share one field here, so both return the same object; mesh only
        /// creates an empty Mesh when none is set.
        /// </summary>
        public Mesh mesh
        {
            get { return m_Mesh ?? (m_Mesh = new Mesh()); }
            set { m_Mesh = value; }
        }

        public Mesh sharedMesh
        {
            get { return m_Mesh; }
            set { m_Mesh = value; }
        }
    }

    public sealed class Mesh : Object
    {
        private Vector3[] m_Vertices = new Vector3[0];
        private Vector3[] m_Normals = new Vector3[0];
        private Vector2[] m_Uv = new Vector2[0];

        // Like Unity, the arrays are copied in and out.
        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set { m_Vertices = (Vector3[])value.Clone(); }
        }

        public Vector3[] normals
        {
            get { return (Vector3[])m_Normals.Clone(); }
            set { m_Normals = (Vector3[])value.Clone(); }
        }

        public Vector2[] uv
        {
            get { return (Vector2[])m_Uv.Clone(); }
            set { m_Uv = (Vector2[])value.Clone(); }
        }

        public int subMeshCount { get; set; } = 1;

        public Bounds bounds { get; private set; }

        /// <summary>
        /// Empty in this stub: the indices are dropped, where Unity stores them as the given
        /// submesh's faces.
        /// </summary>
        public void SetIndices(int[] indices, MeshTopology topology, int submesh)
        {
        }

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0)
            {
                bounds = new Bounds();
                return;
            }
            Vector3 min = m_Vertices[0];
            Vector3 max = m_Vertices[0];
            foreach (Vector3 v in m_Vertices)
            {
                min = new Vector3(Math.Min(min.x, v.x), Math.Min(min.y, v.y), Math.Min(min.z, v.z));
                max = new Vector3(Math.Max(max.x, v.x), Math.Max(max.y, v.y), Math.Max(max.z, v.z));
            }
            bounds = new Bounds((min + max) * 0.5f, max - min);
        }

        /// <summary>
        /// Empty here, so normals stay as they were set; Unity computes them from the triangles.
        /// </summary>
        public void RecalculateNormals()
        {
        }

        public void Optimize()
        {
        }

        public void UploadMeshData(bool markNoLogerReadable)
        {
        }
    }

    public enum MeshTopology
    {
        Triangles = 0,
        Quads = 2
    }

    public class Material : Object
    {
        public int renderQueue { get; set; } = 2000;
    }

    public sealed class Shader : Object
    {
    }

    public class Texture : Object
    {
        public int width { get; internal set; }

        public int height { get; internal set; }
    }

    public sealed class Texture2D : Texture
    {
        internal Texture2D()
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Copies nothing in this stub, so the texture's pixels stay unset, where Unity reads them
        /// from the active render target.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        // A valid PNG of the texture's size, every pixel transparent black.
        public byte[] EncodeToPNG()
        {
            int w = Math.Max(1, width);
            int h = Math.Max(1, height);
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
            {
                byte[] row = new byte[1 + w * 4];
                for (int y = 0; y < h; y++)
                {
                    z.Write(row, 0, row.Length);
                }
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            WriteInt(header, 0, w);
            WriteInt(header, 4, h);
            header[8] = 8;
            header[9] = 6;
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", raw.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void WriteInt(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        private static void WriteChunk(Stream png, string type, byte[] data)
        {
            byte[] chunk = new byte[12 + data.Length];
            WriteInt(chunk, 0, data.Length);
            for (int i = 0; i < 4; i++)
            {
                chunk[4 + i] = (byte)type[i];
            }
            Array.Copy(data, 0, chunk, 8, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= chunk[i];
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            WriteInt(chunk, 8 + data.Length, (int)~crc);
            png.Write(chunk, 0, chunk.Length);
        }
    }

    public enum TextureFormat
    {
        ARGB32 = 5
    }

    public sealed class RenderTexture : Texture
    {
        internal RenderTexture()
        {
        }

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
    }

    public sealed class Cubemap : Texture
    {
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f);

        public static bool fog { get; set; }

        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;

        public static Color fogColor { get; set; } = Color.gray;

        public static float fogDensity { get; set; } = 0.01f;

        public static float fogStartDistance { get; set; }

        public static float fogEndDistance { get; set; } = 300f;
    }

    public enum FogMode
    {
        Linear = 1,
        Exponential = 2,
        ExponentialSquared = 3
    }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
    }

    public sealed class LightmapData
    {
        public Texture2D lightmapFar { get; set; }

        public Texture2D lightmapNear { get; set; }
    }

    public sealed class Terrain : MonoBehaviour
    {
        public int lightmapIndex { get; set; } = -1;
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawCube(Vector3 center, Vector3 size)
        {
        }
    }
}
