/*
 * Particle explosion variant that gives each particle its own horizontal drift, seeded from the
 * game's general speed in explode2 and decayed every update unless on a door.
 */
using UnityEngine;

public class FeatherParticleExplosion : NormalParticleExplosion {
	Transform par,trans;
	protected float vX;
	float vY;
	public float initPush;
	public float sustain;
	protected bool isFeather;
	protected override void explode2(){
		trans=transform;
		par=trans.parent;
		if(onDoor){
			vX=0;
		}
		// Feathers get zero base X force and a fixed downward Y force. Other particles fold 15% of
		// the X force into their drift before the base forces are cleared.
		if(isFeather){
			vY = 0;
			this.explosionYForce=-30;
			this.explosionStrengthMin=70;
			this.explosionStrengthMax=400;
			explosionXForce = 0;
			vX = GameHelper.instance.generalSpeed-20.5f+initPush;
		}
		else{
			vX = GameHelper.instance.generalSpeed+1.5f + explosionXForce*.15f +initPush;
			vY = 15;
			this.explosionXForce=0;
			this.explosionYForce=0;
		}
		base.explode2();
	}
	public override void update(){
		base.update();
		if(!onDoor){
			vX *= .992f + sustain*.001f;
			vX -= .04f - sustain*.005f;
		}
		vY *= .9f;
		trans.Translate ( vX*Time.smoothDeltaTime/.016666f*pup.time.timeScale,vY,0,par);
	}
	void OnPool(){
		onDoor = false;
	}
}
