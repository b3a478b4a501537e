/*
 * A Fairy that, once launched, is parented to Cameraman.inst and chases an anchor 200 left of and
 * 500 above it, ignoring translate events. On callFuel it stops the game, grows, and flies
 * off-screen, then pools itself and resumes play after a wait of 14.
 */
using UnityEngine;
using DG.Tweening;
using PowerTools;
using UnityEngine.SceneManagement;

public class FuelFajita:Fairy{void Start(){
		pup.Listen ("callFuel", OnCallFuel);
	}
	protected override void OnLaunch(){
		base.OnLaunch ();
		pup.CancelListen<float> ("translateThem", onTranslate);
		transform.parent = Cameraman.inst.transform;
		toFollow = new GameObject ().transform;
		toFollow.parent = transform.parent;
		toFollow.position = transform.parent.position + new Vector3 (-200, 500, 0);
	}
	protected override void onTranslate(float val){
		//do nothing
	}
	void OnCallFuel(){
		AudioController.Play ("BB3_SFX_Rocket_Fuel_Boost");
		PuppetMaster.gameState = GameState.Stop;
		pup.CancelEverything ();
		transform.Translate (0, 0, -100);
		pup.Tween ("tween2", transform.DOScale(new Vector3(2,2,1),.2f).SetEase(Ease.OutBack));
		// The move and shrink both wait .3, so they start after the .2 scale-up ends. OnComplete
		// then runs fajitaAtDestination.
		pup.Tween ("tween", transform.DOMove(new Vector3 (-1000, 200, 10), .3f).OnComplete(fajitaAtDestination).SetDelay(.3f).SetEase(Ease.InBack),
			      transform.DOScale(new Vector3(1,1,1),.2f).SetEase(Ease.InOutSine).SetDelay(.3f));
	}
	void fajitaAtDestination(){
		pup.Pool ();
		MainChar.instance.UpdateStompsWithBonus ();
		GameMaster.allPlaysPuppet.WaitToDo(delegate {
			PuppetMaster.gameState = GameState.Play;
		}, 14);
	}
}
