// Stands in for the Unity engine: cameras, renderers, sprites, meshes and materials (data only: nothing is drawn).
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public enum FilterMode { Point }
    public enum CameraClearFlags { Depth }

    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
        public FilterMode filterMode { get; set; }
    }

    public class RenderTexture : Texture
    {
        public int width { get; set; }
        public int height { get; set; }
        public int depth { get; set; }
        public bool useMipMap { get; set; }
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, whereas Unity returns null for a shader it cannot
        /// find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Material(Shader shader) { this.shader = shader; }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public void SetVertices(List<Vector3> inVertices) => vertices = inVertices.ToArray();
        public void SetTriangles(List<int> triangles, int submesh) => this.triangles = triangles.ToArray();
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public abstract class Renderer : Component
    {
        Material mat;
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public Material material { get => mat ?? (mat = new Material(Shader.Find("Standard"))); set => mat = value; }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public Vector2 size { get; set; }
    }

    public class Camera : Behaviour
    {
        internal static Camera cache;
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; }
        public RenderTexture targetTexture { get; set; }

        public static Camera main
        {
            get
            {
                if (cache != null && cache.gameObject.activeInHierarchy && cache.gameObject.tag == "MainCamera") return cache;
                foreach (var g in Engine.objs)
                    if (!g.dead && g.tag == "MainCamera" && g.activeInHierarchy)
                        foreach (var c in g.comps)
                            if (c is Camera k) return cache = k;
                // With no active camera tagged MainCamera, this stub creates one; Unity's
                // Camera.main returns null.
                var n = new GameObject("Main Camera") { tag = "MainCamera" };
                n.transform.position = new Vector3(0f, 0f, -10f);
                return cache = n.AddComponent<Camera>();
            }
        }

        // 540 px = 2 * orthographicSize (ワールド単位)
        float Unit => 2f * orthographicSize / Screen.height;

        /// <summary>
        /// This always maps orthographically, with Screen.height spanning twice orthographicSize;
        /// Unity uses the perspective projection for a camera that is not orthographic.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            transform.position + transform.rotation * new Vector3((position.x - Screen.width / 2f) * Unit, (position.y - Screen.height / 2f) * Unit, position.z);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(l.x / Unit + Screen.width / 2f, l.y / Unit + Screen.height / 2f, l.z);
        }

        public void CopyFrom(Camera other)
        {
            orthographicSize = other.orthographicSize;
            depth = other.depth;
            cullingMask = other.cullingMask;
            clearFlags = other.clearFlags;
            targetTexture = other.targetTexture;
            transform.position = other.transform.position;
            transform.rotation = other.transform.rotation;
        }

        // 描画はしないのでコマンドは使わない
        public void AddCommandBuffer(CameraEvent evt, CommandBuffer buffer) { }
    }
}

namespace UnityEngine.Rendering
{
    public enum CameraEvent { AfterEverything }
    public enum BuiltinRenderTextureType { CameraTarget }

    public struct RenderTargetIdentifier
    {
        public BuiltinRenderTextureType type;
        public static implicit operator RenderTargetIdentifier(BuiltinRenderTextureType type) => new RenderTargetIdentifier { type = type };
    }

    public class CommandBuffer
    {
        /// <summary>
        /// Blit records nothing here, whereas in Unity it adds a copy command to the buffer.
        /// </summary>
        public void Blit(Texture source, RenderTargetIdentifier dest) { }
    }
}
