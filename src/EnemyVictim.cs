using UnityEngine;

/// <summary>
/// What is left of a hit enemy: it bursts from where it was hit, thrown up when punched, down when
/// stomped.
/// </summary>
public class EnemyVictim : MonoBehaviour {
    public void Start2(bool onDoor, bool stomped, bool punched, bool silent) {
        if (!silent)
            AudioController.Play("BB3_SFX_Gummy_Hit");
        NormalParticleExplosion explosion = GetComponent<NormalParticleExplosion>();
        explosion.onDoor = onDoor;
        explosion.explosionYForce = punched ? 30 : stomped ? -10 : 0;
        explosion.explode(transform.position);
    }
}
