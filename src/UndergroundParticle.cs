/*
 * A particle whose update damps velocity on each call: vX by 0.92, vY and vR by 0.83, so vX 100
 * becomes 92, then 84.64. It counts as out once x drops below -1200.
 */
using UnityEngine;
using Sapi;

public class UndergroundParticle : BaseParticle
{
	public UndergroundParticle()
	{
	}
	
	public override void Awake ()
	{
		base.Awake();
	}

	public override void begin ()
	{
		enabled = true;
		base.begin ();
	}
	
	public override void update ()
	{
		base.update ();
		vX *= 0.92f;
		vY *= 0.83f;
		vR *= 0.83f;
	}
	
	public override bool isOut {
		get {
			return trans.position.x<-1200;
		}
	}
	
	public override void fixUpdate ()
	{
		vX -= vX*(1-frictX)*pup.time.timeScale;
	}
}
