using UnityEngine;

/// <summary>
/// A shadow kept on the ground (y 0) under what it belongs to; pooled, it is hidden until its owner
/// is spawned again.
/// </summary>
public class ShadowCaster : MonoBehaviour {
    void OnEnable() {
        GetComponent<Renderer>().enabled = true;
    }

    void LateUpdate() {
        Vector3 pos = transform.position;
        pos.y = 0;
        transform.position = pos;
    }

    public void OnPool() {
        GetComponent<Renderer>().enabled = false;
    }
}
