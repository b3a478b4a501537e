/*
 * Makes the last awakened camera operator reachable through inst, with its camera and its starting
 * size.
 */
using UnityEngine;

/// <summary>
/// The game camera's operator.
/// </summary>
public class Cameraman : MonoBehaviour {
    public static Cameraman inst;
    public Camera cam;
    public float baseSize;

    void Awake() {
        inst = this;
        cam = GetComponent<Camera>();
        // The size before any zoom, which MainChar.ZoomTo divides by the zoom factor and later
        // returns to.
        baseSize = cam.orthographicSize;
    }
}
