using UnityEngine;

/// <summary>
/// A particle that hits the explosion colliders: a collider is a plane through its position, facing
/// its up; a particle that moves behind it has hit it.
/// </summary>
public class PhysicalParticle : BaseParticle {
    public override void update() {
        base.update();
        for (int i = UnityParticleExplosion.allColliders.Count; i-- > 0; ) {
            Transform plane = UnityParticleExplosion.allColliders[i];
            Vector2 up = plane.up;
            if (Vector2.Dot(trans.position - plane.position, up) < 0)
                HitCollider(up, plane.position);
        }
    }

    /// <summary>
    /// Bounces off the collider, losing half its speed.
    /// </summary>
    protected virtual void HitCollider(Vector2 up, Vector3 col) {
        Vector2 v = new Vector2(vX, vY);
        v = (v - 2 * Vector2.Dot(v, up) * up) * 0.5f;
        vX = v.x;
        vY = v.y;
        Vector2 pos = trans.position;
        float depth = Vector2.Dot(pos - (Vector2)col, up);
        trans.position = new Vector3(pos.x - up.x * depth, pos.y - up.y * depth, trans.position.z);
    }

    public void noGrav() {
        fY = 0;
    }
}
