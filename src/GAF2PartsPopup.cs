using UnityEngine;

/// <summary>
/// A popup whose movie clip plays in two parts: it opens, stops at its "opened" event, and plays
/// the closing part when played again.
/// </summary>
public class GAF2PartsPopup : MonoBehaviour {
    MovieClip mc;

    public void Awake2() {
        mc = GetComponent<MovieClip>();
        mc.Listen("opened", mc.Stop);
    }
}
