using UnityEngine;

/// <summary>
/// A blast: it grows with its power, counts as a door blast when onDoor, and goes back to its pool
/// once played.
/// </summary>
public class Explosion : MonoBehaviour {
    public bool onDoor;

    public void init2(float power) {
        Puppet pup = GetComponent<Puppet>();
        transform.localScale = new Vector3(power, power, 1);
        if (onDoor)
            MissionMaster2.Call("doorExplosion");
        pup.WaitToDo(pup.Pool, 30);
    }
}
