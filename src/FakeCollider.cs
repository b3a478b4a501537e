using UnityEngine;

/// <summary>
/// A circle that finds the enemies it touches and tells its body (attachedRigidbody) with
/// OnFakeCollision.
/// </summary>
public class FakeCollider : MonoBehaviour {
    public float radius = 50;
    public Transform attachedRigidbody;

    public void CheckCollisions() {
        foreach (BasicEnemy enemy in BasicEnemy.all.ToArray()) {
            if ((enemy.transform.position - transform.position).magnitude < radius + enemy.radius)
                attachedRigidbody.SendMessage("OnFakeCollision", enemy);
        }
    }
}
