/*
 * A companion sprite that trails the main character using a spring-and-friction velocity model
 * plus a randomly wandering float push, driven each frame by the puppet's main update.
 * OnInstantiate registers the event listeners, picks a random trailing distance and eases friction
 * in. OnLaunch switches to a wider, stiffer follow, and subclasses can override each virtual hook.
 */
using UnityEngine;
using DG.Tweening;
using System;
using PowerTools;
using UnityEngine.SceneManagement;

public class Fairy : Base
{
	protected float dist=200, followForce=.01f,followFrict=.83f;
	protected Transform toFollow;
	protected float vX, vY;
	private float floatStr = 15f;
	private float floatPhase;
	protected float floatMult = 1f;
	private float floatPhaseSpd, floatPhaseSpdTarget, floatPhasePhaseTime, floatStrTarget, floatPhaseTarget;
	protected bool launched;
	protected virtual void OnInstantiate(){
		pup.Listen ("destroyFairies", OnDestroyFairies);
		pup.Listen<float> ("translateThem", onTranslate);
		pup.SetUpdate(FollowBurrito, "mainUpdate");
		pup.Listen ("LaunchBegin", OnLaunch);
		// The integer Random.Range excludes its upper bound, so the trailing distance is 50 to 99.
		dist=50+UnityEngine.Random.Range(0,50);
		float angle = UnityEngine.Random.Range(-45, 90);
		toFollow = MainChar.instance.transform;
		floatPhase = UnityEngine.Random.Range (0, 360);
		pup.WaitToDo (delegate {
			transform.Translate (0, 0, -200);
		}, 10);
		launched = false;
		followFrict = 0;
		// Friction starts at 0, so at time scale 1 velocity is wiped every frame, then tweens to
		// .83 over .2 so the fairy settles in gradually.
		pup.Tween ("followFrict", DOTween.To (() => followFrict, x => followFrict = x, .83f, .2f));
		floatMult = 0.5f;

	}
	protected virtual void OnDestroyFairies(){
		Destroy (gameObject);
	}

	protected virtual void OnLaunch(){
		followFrict = .87f;
		followForce = .015f;
		dist = 200;
		transform.Translate (0, 0, -100);
		launched = true;
		pup.CancelTween ("followFrict");
		floatMult = 1.25f;

	}
	protected virtual void onTranslate(float val){
		transform.Translate (val, 0, 0);
	}
	virtual protected void FollowBurrito(){
		Vector2 v;
		if(toFollow!=null){
			Vector2 difference = toFollow.position - transform.position;
			Vector2 differenceNormalized = difference.normalized;
			// The goal sits dist units short of the followed object on the fairy's side. For
			// example, a fairy 300 left of the target with dist 200 aims at 200 left of it.
			Vector3 finalDesiredPosition = toFollow.position - (Vector3)differenceNormalized * dist;
			finalDesiredPosition.z = transform.position.z;
			vX += ((finalDesiredPosition.x-(transform.position.x))*followForce)*time.timeScale;
			vY += ((finalDesiredPosition.y-(transform.position.y))*followForce)*time.timeScale;
			///////////////////////// floatArea
			v=new Vector2(0,floatStr*floatMult*time.timeScale);
			floatPhase += floatPhaseSpd * time.timeScale;
			{
				v=rotateVector(v,floatPhase);
			}
			vX+=v.x ;
			vY+=v.y ;
			///////////////////////// floatArea
			if(floatPhasePhaseTime--<=0){
				floatPhasePhaseTime=UnityEngine.Random.Range(3,20);
				floatStrTarget=UnityEngine.Random.Range(0,3f);
				floatPhaseSpdTarget=UnityEngine.Random.Range (-5f,5f);
			}
			floatStr=Mathf.Lerp(floatStr,floatStrTarget,.1f);
			floatPhaseSpd=Mathf.Lerp(floatPhaseSpd,floatPhaseSpdTarget,.1f);
			// Below the followed object and falling: damp the downward speed, push up by 2 and
			// stop the float rotation.
			if(y<toFollow.transform.position.y && vY<0){
				vY*=.8f;
				vY+=2;
				floatPhase=0;
				floatPhaseSpdTarget=0;
			}
		}
		transform.Translate (vX*time.timeScale,vY*time.timeScale,0);
		// Friction is blended by time scale: at 1 the full factor applies, and at 0 velocity is
		// kept unchanged.
		vX *= Mathf.Lerp (1, followFrict, time.timeScale);
		vY *= Mathf.Lerp (1, followFrict, time.timeScale);
	}
}
