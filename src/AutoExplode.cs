/*
 * On instantiation, fires the attached particle explosion at this object's position.
 */
using UnityEngine;

public class AutoExplode : MonoBehaviour {
    private void OnInstantiate() {
        GetComponent<NormalParticleExplosion>().explode(transform.position);
    }
}
