using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An enemy the hero can land on; every enabled one is in all.
/// </summary>
public class BasicEnemy : MonoBehaviour {
    public static List<BasicEnemy> all = new List<BasicEnemy>();
    public float radius = 50;

    void OnEnable() {
        all.Add(this);
    }

    void OnDisable() {
        all.Remove(this);
    }
}
