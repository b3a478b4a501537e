using UnityEngine;

public class HideWhenAllBought : MonoBehaviour {

	void Awake(){
		// Hiding is never undone here; only later boughtAll events are caught.
		Master.caller.Listen("boughtAll", new System.Action(this.OnBoughtAll));
	}

	void OnBoughtAll(){
		this.gameObject.SetActive(false);
	}
}
