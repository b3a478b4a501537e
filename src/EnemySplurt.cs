using UnityEngine;

/// <summary>
/// An enemy's splash: it goes back to its pool when its particles are gone, or after 30 ticks
/// unless it is important.
/// </summary>
public class EnemySplurt : MonoBehaviour {
    public bool isImportant;

    void OnInstantiate() {
        Puppet pup = GetComponent<Puppet>();
        ParticleSystem ps = GetComponent<ParticleSystem>();
        ps.Play();
        pup.SetUpdate(() => {
            if (!ps.IsAlive())
                pup.Pool();
        }, "splurt");
        pup.WaitToDo(() => {
            if (!isImportant)
                pup.Pool();
        }, 30);
    }

    void OnPool() {
        isImportant = false;
    }
}
