/*
 * Plays a brief rays-and-glow burst each time the reaction is called, then hides its page
 * instantly. The rays and glow children are looked up once in Awake and used on every call.
 */
using UnityEngine;
using DG.Tweening;

public class UIReactionGlowMeOnShow : UIReaction
{
	tk2dBaseSprite rays;
	tk2dBaseSprite glow;
	
	public UIReactionGlowMeOnShow()
	{
	}
	
	protected override void Awake ()
	{
		base.Awake ();
		
		if(transform.FindChild("rays"))
		{
			rays = transform.FindChild("rays").GetComponent<tk2dBaseSprite>();
		}
		if(transform.FindChild("glow"))
		{
			glow = transform.FindChild("glow").GetComponent<tk2dBaseSprite>();
		}
	}
	
	protected override void OnCalled (bool instant, bool onlyFetchTweens = false)
	{
		base.OnCalled (instant, onlyFetchTweens);
		ShowCardFlipGlow();
	}
	
	void ShowCardFlipGlow()
	{
		// Moved 10 units forward while the glow plays, and back once it has faded.
		transform.Translate(new Vector3(0,0,-10));
		// The rays spin 60° over 0.3 s after a 0.1 s delay, scale from 0 to 1 in 0.1 s, then
		// shrink back over 0.25 s. Completion of the glow's 0.3 s fade ends the reaction.
		rays.transform.rotation = Quaternion.identity;
		rays.transform.DORotate(new Vector3(0,0,60),0.3f,RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetDelay(0.1f);
		rays.transform.localScale = new Vector3(0,0,1);
		rays.transform.DOScale(1,0.1f).SetEase(Ease.OutQuart);
		rays.transform.DOScale(0,0.25f).SetDelay(0.1f).SetEase(Ease.InQuart);
		glow.color = new Color(1,1,1,1);
		glow.DOSpriteColor(new Color(1,1,1,0),0.3f).SetEase(Ease.InQuad).OnComplete(()=>{
			transform.Translate(new Vector3(0,0,10));
			GetComponent<UIPage>().Hide(true);
		});
	}
}
