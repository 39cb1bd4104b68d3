// Stand-in for Unity's rendering types that the game names: Renderer, SpriteRenderer,
// TrailRenderer, Sprite, RenderTexture, Material, Shader, Graphics, Gizmos, HideFlags and
// FontStyle. Nothing is drawn; renderers and materials hold what the code sets on them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        None = 0,
        DontSave = 52
    }

    public enum FontStyle
    {
        Normal,
        Bold
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, int> propertyIds = new Dictionary<string, int>();

        // Every shader name is found: a blank shader of that name, as missing art is elsewhere.
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }

        public static int PropertyToID(string name)
        {
            int id;
            if (!propertyIds.TryGetValue(name, out id))
            {
                id = propertyIds.Count + 1;
                propertyIds.Add(name, id);
            }
            return id;
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
        public int renderQueue = 2000;

        private readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        private readonly Dictionary<int, Vector4> vectors = new Dictionary<int, Vector4>();

        public Material()
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public void SetFloat(string name, float value)
        {
            SetFloat(Shader.PropertyToID(name), value);
        }

        public void SetFloat(int nameID, float value)
        {
            floats[nameID] = value;
        }

        public float GetFloat(string name)
        {
            float value;
            floats.TryGetValue(Shader.PropertyToID(name), out value);
            return value;
        }

        public void SetVector(string name, Vector4 value)
        {
            vectors[Shader.PropertyToID(name)] = value;
        }

        public Vector4 GetVector(string name)
        {
            Vector4 value;
            vectors.TryGetValue(Shader.PropertyToID(name), out value);
            return value;
        }
    }

    public class RenderTexture : Object
    {
    }

    public class Sprite : Object
    {
        // A placeholder sprite has no pixels, so its bounds are empty.
        public Bounds bounds;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;

        // A renderer always has a material to hand: a blank one until the code sets its own.
        public Material material
        {
            get
            {
                if (sharedMaterial == null)
                    sharedMaterial = new Material();
                return sharedMaterial;
            }
            set { sharedMaterial = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
        public bool flipY;
        public Vector2 size;
    }

    public class TrailRenderer : Renderer
    {
        public void Clear()
        {
        }
    }

    public static class Graphics
    {
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat)
        {
        }
    }

    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}
