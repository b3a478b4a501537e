// Stand-in for 2D Toolkit (tk2d): sprites, clipped sprites and text meshes holding what the callers set (no art, no mesh).
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;
    // The name given to the last SetSprite.
    public string spriteName;

    public void SetSprite(string name)
    {
        spriteName = name;
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

// Shows only the part of the sprite between clipBottomLeft and clipTopRight (0..1 of its size).
public class tk2dClippedSprite : tk2dBaseSprite
{
    public Vector2 clipTopRight = new Vector2(1, 1);
    public Vector2 clipBottomLeft = new Vector2(0, 0);
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;
}
