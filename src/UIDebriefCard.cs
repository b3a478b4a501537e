/*
 * Handles a debrief card's grey overlay and its flip glow. Awake detaches the "shader" child to
 * the card's parent and shifts it on z. FPI.inst.CardFlip drives the flip, and FlipTransition
 * clears the overlay and plays the glow only when both optional children exist.
 */
using UnityEngine;
using DG.Tweening;

public class UIDebriefCard : UIItem
{
	Renderer grisaille;
	tk2dBaseSprite glow;
	tk2dBaseSprite rays;
	
	protected override void Awake2 ()
	{
		base.Awake2();
		grisaille = transform.FindChild("shader").GetComponent<Renderer>();
		if(transform.FindChild("rays"))
		{
			rays = transform.FindChild("rays").GetComponent<tk2dBaseSprite>();
			rays.GetComponent<Renderer>().enabled = false;
		}
		if(transform.FindChild("glow"))
		{
			glow = transform.FindChild("glow").GetComponent<tk2dBaseSprite>();
			glow.GetComponent<Renderer>().enabled = false;
		}
		// The overlay is reparented first, so the following shift of -100 times localScale.z (for
		// example -100 at scale 1) applies to it under its new parent.
		grisaille.transform.parent = transform.parent;
		grisaille.transform.Translate(0,0,-100*transform.localScale.z);
	}

	void OnEnable()
	{
		grisaille.enabled = true;
	}

	public void Show()
	{
		FPI.inst.CardFlip(this);
	}
	
	void FlipTransition()
	{
		grisaille.enabled = false;
		if(glow && rays)
			ShowCardFlipGlow();
	}
	
	void ShowCardFlipGlow()
	{
		rays.GetComponent<Renderer>().enabled = true;
		glow.GetComponent<Renderer>().enabled = true;
		// The parent moves 25 units toward negative z while the glow plays. It moves back in the
		// fade's completion, 0.4 s in (0.15 s delay plus 0.25 s).
		transform.parent.Translate(new Vector3(0,0,-25), null);
		rays.transform.rotation = Quaternion.identity;
		rays.transform.DORotate(new Vector3(0,0,120),0.8f,RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetDelay(0.1f);
		rays.transform.localScale = new Vector3(0,0,1);
		rays.transform.DOScale(1,0.4f).SetEase(Ease.OutQuart);
		rays.transform.DOScale(0,0.4f).SetDelay(0.4f).SetEase(Ease.InQuart);
		glow.color = new Color(1,1,1,0);
		glow.DOSpriteColor(new Color(1,1,1,1),0.05f).SetEase(Ease.OutQuad);
		glow.DOSpriteColor(new Color(1,1,1,0),0.25f).SetDelay(0.15f).SetEase(Ease.InQuad).OnComplete(()=>{
			glow.GetComponent<Renderer>().enabled = false;
			rays.GetComponent<Renderer>().enabled = false;
			transform.parent.Translate(new Vector3(0,0,25), null);
		});
	}
}
