using UnityEngine;

/// <summary>
/// Turns its object rotateSpeed degrees a frame.
/// </summary>
public class Rotate : MonoBehaviour {
    public float rotateSpeed = 1;

    void Update() {
        transform.Rotate(new Vector3(0, 0, rotateSpeed));
    }
}
