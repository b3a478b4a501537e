/*
 * Switches every child physical particle to no gravity and slows this object's local time to .025,
 * either at spawn inside a rift or on a noGravity event.
 */
using UnityEngine;

public class FloatInSpace:Base{
	PhysicalParticle[] parts;
	void Awake(){
		parts=GetComponentsInChildren <PhysicalParticle> ();
	}
	void OnInstantiate(){
		if (MainChar.instance.inRift) {
			OnNoGrav();
		}
		pup.Listen ("noGravity", OnNoGrav);
	}
	void OnNoGrav(){
		int a = parts.Length;
		while (a-->0) {
			parts [a].noGrav ();
		}
		time.FinishTimeScale ();
		time.localTimeScale = .025f;
		time.update2TimeScale2 ();
		GetComponent <NormalParticleExplosion> ().floatInSpace ();
	}
}
