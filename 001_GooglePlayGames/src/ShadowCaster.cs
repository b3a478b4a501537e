using UnityEngine;

/// <summary>
/// A shadow kept on the ground (y 0) under what it belongs to; pooled, it is hidden.
/// </summary>
public class ShadowCaster : MonoBehaviour {
    void LateUpdate() {
        Vector3 pos = transform.position;
        pos.y = 0;
        transform.position = pos;
    }

    public void OnPool() {
        gameObject.SetActive(false);
    }
}
