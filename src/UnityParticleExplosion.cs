using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A collider that explosion particles hit: every enabled one is in allColliders.
/// </summary>
public class UnityParticleExplosion : MonoBehaviour {
    public static List<Transform> allColliders = new List<Transform>();

    void OnEnable() {
        allColliders.Add(transform);
    }

    void OnDisable() {
        allColliders.Remove(transform);
    }
}
