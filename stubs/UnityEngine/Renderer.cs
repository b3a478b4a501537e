// Stand-in for the Unity engine: renderers, materials, sprites and textures; the art is missing, so they hold only what is set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        [NonSerialized] Material ownMaterial;

        // A blank 100x100 placeholder box centred on the transform, scaled by its world scale.
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x) * 100, Mathf.Abs(s.y) * 100, 0));
            }
        }

        // This renderer's own material, made on first use.
        public Material material
        {
            get
            {
                // Starts blank here. Unity instead copies the renderer's shared material on first
                // use, keeping its textures and settings.
                if (ownMaterial == null) ownMaterial = new Material();
                return ownMaterial;
            }
            set { ownMaterial = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Material : Object
    {
        Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }

        public Texture GetTexture(string propertyName)
        {
            Texture t;
            return textures.TryGetValue(propertyName, out t) ? t : null;
        }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class RenderTexture : Texture
    {
        public int depth;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public Vector2 pivot;
        public float pixelsPerUnit;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
        {
            Sprite s = new Sprite();
            s.texture = texture;
            s.rect = rect;
            // Kept as passed. Unity's Create takes the pivot as a fraction of the rect but reports
            // Sprite.pivot in pixels.
            s.pivot = pivot;
            s.pixelsPerUnit = pixelsPerUnit;
            return s;
        }
    }
}
