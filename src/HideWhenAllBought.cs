/*
 * Deactivates this object when the "boughtAll" event is raised.
 */
using UnityEngine;

public class HideWhenAllBought : MonoBehaviour {

	void Awake(){
		Master.caller.Listen("boughtAll", this.OnBoughtAll);
	}

	void OnBoughtAll(){
		this.gameObject.SetActive(false);
	}
}
