/*
 * A firework rocket that climbs along its own up axis with a wobbling rotation. It explodes on the
 * delayed "explode" call, on hitting a collider, or when close to the main character. The
 * explosion boosts the character if near, spawns an explosion effect and a burst of parts, and
 * pools the rocket after a wait of 35.
 */
using UnityEngine;

public class FireworkParticle : PhysicalParticle {
	float rotateV;
	Renderer rend;
	ParticleSystem pSys;
	bool canExplode=false;
	public override void Awake(){
		base.Awake ();
		trans = transform;
		pSys = GetComponentInChildren <ParticleSystem> ();
		rend = GetComponent <Renderer> ();
		par = transform.parent;
		pup = GetComponent <Puppet> ();
	}
	void OnInstantiate(){
		AudioController.Play ("BB3_SFX_Firework_Ascension");
		enabled = true;
		transform.parent = null;
		par = transform.parent;
		canExplode = false;
		trans.rotation = Quaternion.Euler (0, 0, Random.Range (0, -30));
		pup.SetUpdate (update, "update");
		pup.WaitToDo (explode, 80,"explode");
		// canExplode stays false for a wait of 10, so proximity cannot detonate the rocket right
		// after launch.
		pup.WaitToDo (delegate {
			canExplode = true;
		},10);
		vR = -.25f;
		rotateV = Random.Range (-1f, 4);
		vX += trans.up.x * 12;
		vY += trans.up.y * 12;
		rend.enabled = true;
		pSys.Play();
	}

	void explode(){
		explode (false);
	}
	void explode(bool isDoor){
		// rend.enabled doubles as a not-yet-exploded flag; it is cleared below, so later timer,
		// proximity or collision triggers return here.
		if (!rend.enabled) {
			return;
		}
		MainChar target=MainChar.instance;
		// The boost applies only within 200 units beyond the character's collider radius.
		if((transform.position-target.transform.position).magnitude<target.col.radius+200){
			target.receiveVerticalBoost(GummyStats.fireworkVertical*2,Random.Range(19.5f,22.5f),false,true);
		}
		rend.enabled = false;
		pup.WaitToDo (pup.Pool, 35);
		pSys.Stop ();
		pup.SetUpdate(null, "update");
		pup.CancelWaitToDo ("explode");
		GameObject explosion = Puppet.instantiate ("MainCharEffects/ExplosionFirework", transform.position);
		Explosion script=explosion.GetComponent <Explosion>();
		AudioObject ao=AudioController.Play ("BB3_SFX_Firework_Explosion");
		if(ao){
			// Volume falls with distance: full up to 1600 units, half at 2000, silent from 2400.
			ao.volume=Mathf.Clamp01(3-(transform.position-target.transform.position).magnitude/800);
		}
		script.onDoor = isDoor;
		script.init2 (1);
		//additional explosion that is normal
		GameObject myParts = Puppet.instantiate ("enemies/02_particles/FireworkPart");
		NormalParticleExplosion spawner = myParts.GetComponent<NormalParticleExplosion> ();
		spawner.explosionXForce = MainChar.instance.generalSpeed*.98f;
		spawner.explosionYForce = 0;
		spawner.explode(transform.position+new Vector3(4,60,0));


	}
	public override void update(){
		base.update ();
		vX += trans.up.x * 4f;
		vY += trans.up.y * 4f;
		vR += rotateV;
		if (Random.value > .7f) {
			rotateV = Random.Range (-3f, 3);
			vR *= .8f;
		}
		vX *= .95f;
		vY *= .95f;
		vR *= .95f;
		Vector2 centerBasedRotation = (trans.position - MainChar.instance.transform.position).normalized;
		// Rotation speed grows when the up axis points away from the character and shrinks when it
		// points toward it, by up to 25% at full time scale.
		vR *= Mathf.Lerp(1,1+Vector2.Dot(centerBasedRotation,trans.up)*.25f,pup.time.timeScale);
		trans.Translate (-vX*.2f, -vY*.2f, 0, par);
		if(!(MainChar.instance.currentState is MainCharStateHoneyPot)){
		if((trans.position-MainChar.instance.transform.position).sqrMagnitude<MainChar.instance.myColl.radius*MainChar.instance.myColl.radius+10000 && canExplode){
			explode ();}}
	}

	protected override void HitCollider(Vector2 up,Vector3 col){
		// isDoor is true when the hit normal's x part exceeds .5 in size, and it is passed on as
		// the explosion's onDoor.
		explode (Mathf.Abs(up.x)>.5f);
	}
}
