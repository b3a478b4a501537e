using UnityEngine;

/// <summary>
/// One colour for every sprite under its object.
/// </summary>
public class ColorUnifier : MonoBehaviour {
    Color _color = Color.white;

    public Color color {
        get { return _color; }
        set {
            _color = value;
            foreach (tk2dBaseSprite sprite in GetComponentsInChildren<tk2dBaseSprite>(true))
                sprite.color = value;
        }
    }
}
