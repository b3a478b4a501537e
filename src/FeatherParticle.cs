/*
 * Feather-like particle that turns toward its direction of travel. The better its up axis matches
 * the velocity, the more it rotates and the more speed is redirected along that axis, with random
 * wobble added. update scales movement by the puppet time scale, while updateNoTime repeats the
 * same steps without it. isOut reports leaving past the left or bottom edge.
 */
using UnityEngine;
using System;

public class FeatherParticle:BaseParticle{
	float lastRotate;
	float rotateTarget;
	float thrustFriction=.99f,otherFriction=.96f;
	public override void begin(){
		base.begin ();
	}	
	public override void update(){
		Vector2 velo=new Vector2(vX,vY), gummyRotation=trans.up;
		float velo2=velo.magnitude;
		float similarity=Vector2.Dot(velo.normalized,gummyRotation);
		// A negative dot product means the feather points against its motion, so similarity is
		// mirrored to let either end count as aligned.
		Boolean turnedOver=(similarity<0);
		if(turnedOver) similarity*=-1;
		float rot1=trans.rotation.eulerAngles.z;
		float rot2=Vector3.Angle(new Vector3(0,1,0),turnedOver?-trans.up:trans.up);
		// Shift rot2 by 360 so the Lerp takes the short way round. For example, rot1 350 and rot2
		// 10 turn rot2 into 370.
		if(rot1 - rot2 > 180)
			rot2 += 360;
		else if(rot1 - rot2 < -180)
			rot2 -= 360;
		float val=.002f*velo2;
		float newRot=Mathf.Lerp(rot1,rot2,similarity*val);
		this.rotateTarget+=(newRot-trans.rotation.eulerAngles.z)*UnityEngine.Random.Range(-1,1+val)+UnityEngine.Random.Range(-1-val,1+val);
		// Clamped to ±15, then decayed harder above 10. A larger val raises the decay factor
		// toward 1, so faster feathers keep their turn longer.
		rotateTarget=Mathf.Clamp(rotateTarget,-15,15);
		if( Mathf.Abs(rotateTarget)>10){
			rotateTarget*=Mathf.Min(.8f+val*.5f,1);
		}
		else{
			rotateTarget*=Mathf.Min(.85f+val*.75f,1);
		}
		float realRotate=Mathf.Lerp(lastRotate,rotateTarget,.2f-val*.01f*pup.time.timeScale);
		trans.Rotate(new Vector3(0,0,realRotate*3.5f));
		// Friction blends from .99 when moving sideways to .96 when aligned, then up to half the
		// velocity is bent onto the up axis at the same speed.
		velo*=Mathf.Lerp(thrustFriction,otherFriction,similarity);
		velo=Vector2.Lerp(velo,trans.up*velo2*(turnedOver?-1:1),similarity*.5f);
		lastRotate=realRotate;
		vX = velo.x;
		vY = velo.y;
		vY -= fY * 3;
		trans.Translate (vX*pup.time.timeScale*.5f,vY*pup.time.timeScale*.6f,0,par);
	}
	public override void updateNoTime(){
		Vector2 velo=new Vector2(vX,vY), gummyRotation=trans.up;
		float velo2=velo.magnitude;
		float similarity=Vector2.Dot(velo.normalized,gummyRotation);
		Boolean turnedOver=(similarity<0);
		if(turnedOver) similarity*=-1;
		float rot1=trans.rotation.eulerAngles.z;
		float rot2=Vector3.Angle(new Vector3(0,1,0),turnedOver?-trans.up:trans.up);
		if(rot1 - rot2 > 180)
			rot2 += 360;
		else if(rot1 - rot2 < -180)
			rot2 -= 360;
		float val=.002f*velo2;
		float newRot=Mathf.Lerp(rot1,rot2,similarity*val);
		this.rotateTarget+=(newRot-trans.rotation.eulerAngles.z)*UnityEngine.Random.Range(-1,1+val)+UnityEngine.Random.Range(-1-val,1+val);
		rotateTarget=Mathf.Clamp(rotateTarget,-15,15);
		if( Mathf.Abs(rotateTarget)>10){
			rotateTarget*=Mathf.Min(.8f+val*.5f,1);
		}
		else{
			rotateTarget*=Mathf.Min(.85f+val*.75f,1);
		}
		float realRotate=Mathf.Lerp(lastRotate,rotateTarget,.2f-val*.01f);
		trans.Rotate(new Vector3(0,0,realRotate*3.5f));
		velo*=Mathf.Lerp(thrustFriction,otherFriction,similarity);
		velo=Vector2.Lerp(velo,trans.up*velo2*(turnedOver?-1:1),similarity*.5f);
		lastRotate=realRotate;
		vX = velo.x;
		vY = velo.y;
		vY -= fY * 3;
		trans.Translate (vX*.5f,vY*.6f,0,par);
	}
	public override bool isOut{get{Vector3 pos = trans.position;return pos.x<-800 || pos.y<-600;}}
}
