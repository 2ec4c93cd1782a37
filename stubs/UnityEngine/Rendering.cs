// Stand-in for Unity's rendering: cameras, renderers, materials and particle systems only hold their settings.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public void SetColor(string name, Color c) { colors[name] = c; }
        public Color GetColor(string name) { Color c; colors.TryGetValue(name, out c); return c; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        Material mat;
        // As in Unity, reading material gives the renderer its own instance.
        public Material material
        {
            get { if (mat == null) mat = new Material { name = "Material (Instance)" }; return mat; }
            set { mat = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class TrailRenderer : Renderer
    {
        public float time = 5f;
    }

    public class ParticleSystem : Component
    {
        public float emissionRate = 10f;
        public float startSize = 1f;
    }

    // Screen, viewport and world space are the same space here: the conversions return the point unchanged.
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                    if (c.enabled) return c;
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
        public Vector3 ViewportToWorldPoint(Vector3 p) { return p; }
        public Vector3 WorldToViewportPoint(Vector3 p) { return p; }
    }
}
