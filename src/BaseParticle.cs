using UnityEngine;

/// <summary>
/// A part of a particle burst: it moves by its speed (vX, vY, turning vR) and falls by fY, along
/// its parent's axes, at its puppet's time scale.
/// </summary>
public class BaseParticle : MonoBehaviour {
    public float vX, vY, vR;
    public float fY = 1;
    public float frictX = 0.98f;
    public Transform trans;
    public Transform par;
    public Puppet pup;

    public virtual void Awake() {
        trans = transform;
        par = trans.parent;
        pup = GetComponentInParent<Puppet>();
    }

    /// <summary>
    /// The burst starts: the part shows.
    /// </summary>
    public virtual void begin() {
        gameObject.SetActive(true);
    }

    public virtual void update() {
        float timeScale = pup.time.timeScale;
        vY -= fY * timeScale;
        trans.Translate(vX * timeScale, vY * timeScale, 0, par);
        trans.Rotate(new Vector3(0, 0, vR * timeScale));
    }

    /// <summary>
    /// Same as update, at normal speed whatever the time scale.
    /// </summary>
    public virtual void updateNoTime() {
        vY -= fY;
        trans.Translate(vX, vY, 0, par);
        trans.Rotate(new Vector3(0, 0, vR));
    }

    /// <summary>
    /// The fixed step: air slows the part along x.
    /// </summary>
    public virtual void fixUpdate() {
        vX *= frictX;
    }

    /// <summary>
    /// Fallen below the screen.
    /// </summary>
    public virtual bool isOut {
        get { return trans.position.y < -1000; }
    }
}
