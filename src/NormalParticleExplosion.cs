using UnityEngine;

/// <summary>
/// A burst of particles: its parts fly from the burst point in random directions, pushed by the
/// explosion forces, and the burst goes back to its pool once every part is out.
/// </summary>
public class NormalParticleExplosion : MonoBehaviour {
    public float explosionXForce;
    public float explosionYForce;
    public float explosionStrengthMin = 5;
    public float explosionStrengthMax = 20;
    public bool onDoor;
    protected Puppet pup;
    protected BaseParticle[] parts;
    Vector3[] startPositions;
    float[] startFalls;

    protected virtual void Awake() {
        pup = GetComponent<Puppet>();
        parts = GetComponentsInChildren<BaseParticle>(true);
        startPositions = new Vector3[parts.Length];
        startFalls = new float[parts.Length];
        for (int i = parts.Length; i-- > 0; ) {
            startPositions[i] = parts[i].transform.localPosition;
            startFalls[i] = parts[i].fY;
        }
    }

    /// <summary>
    /// Pooled, a weightless burst gets its weight back for the next spawn.
    /// </summary>
    void OnPool() {
        for (int i = parts.Length; i-- > 0; )
            parts[i].fY = startFalls[i];
    }

    public void explode(Vector3 position) {
        transform.position = position;
        explode2();
    }

    protected virtual void explode2() {
        for (int i = parts.Length; i-- > 0; ) {
            BaseParticle part = parts[i];
            float angle = Random.Range(0, Mathf.PI * 2);
            float strength = Random.Range(explosionStrengthMin, explosionStrengthMax);
            part.transform.localPosition = startPositions[i];
            part.vX = Mathf.Cos(angle) * strength + explosionXForce;
            part.vY = Mathf.Sin(angle) * strength + explosionYForce;
            part.vR = Random.Range(-10f, 10f);
            part.begin();
        }
        pup.SetUpdate(update, "explosion");
        pup.SetUpdate(fixUpdate, "explosionFixed", UpdatePhase.FIXED_UPDATE);
    }

    public virtual void update() {
        bool allOut = true;
        foreach (BaseParticle part in parts) {
            if (!part.gameObject.activeSelf)
                continue;
            part.update();
            if (part.isOut)
                part.gameObject.SetActive(false);
            else
                allOut = false;
        }
        if (allOut)
            pup.Pool();
    }

    void fixUpdate() {
        foreach (BaseParticle part in parts)
            part.fixUpdate();
    }

    /// <summary>
    /// Weightless: no part falls any more.
    /// </summary>
    public void floatInSpace() {
        foreach (BaseParticle part in parts)
            part.fY = 0;
    }
}
