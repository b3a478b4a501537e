using UnityEngine;

/// <summary>
/// A game object run by its puppet. Its parts are found when first used, so they are there even
/// before Awake.
/// </summary>
public class Base : MonoBehaviour {
    Puppet _pup;
    Transform _trans;
    tk2dSprite _spr;

    public Puppet pup {
        get {
            if (_pup == null)
                _pup = GetComponent<Puppet>();
            return _pup;
        }
    }

    public Transform trans {
        get {
            if (_trans == null)
                _trans = transform;
            return _trans;
        }
    }

    public tk2dSprite spr {
        get {
            if (_spr == null)
                _spr = GetComponent<tk2dSprite>();
            return _spr;
        }
    }

    public PuppetTime time { get { return pup.time; } }

    public float y { get { return trans.position.y; } }

    /// <summary>
    /// v turned by degrees, counter-clockwise.
    /// </summary>
    protected Vector2 rotateVector(Vector2 v, float degrees) {
        float a = degrees * Mathf.Deg2Rad;
        float cos = Mathf.Cos(a);
        float sin = Mathf.Sin(a);
        return new Vector2(v.x * cos - v.y * sin, v.x * sin + v.y * cos);
    }
}
