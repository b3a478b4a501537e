/*
 * Shows a shade page behind the reacting item. Each reaction creates its two shade pages on its
 * first call. The static counter, shared by every instance, gives shadingPage only to the first
 * shade opened in game, and nested ones get shadingPage2.
 */
using UnityEngine;

public class UIReactionShade2 : UIReaction
{
	static int alreadyShaded = 0;
	
	public UIPage shadingPage;
	public UIPage shadingPage2;

	UIPage shade;
	UIPage shade2;
	UIPage myShade;
	
	public UIReactionShade2()
	{
	}

	protected override void Awake ()
	{
		interrupt = false;
		if(trigger != ReactionTrigger.ShowHide && trigger != ReactionTrigger.HideShow && trigger != ReactionTrigger.ShowThenHide)
			Debug.LogWarning("It is better to use a UIReactionShade with a bilateral trigger like ReactionTrigger.ShowHide, if you really want to control when to show/hide a shade layer, use a simple page that will be shown/hidden when wanted");
		base.Awake();
	}

	protected override void OnCalled (bool instant, bool onlyFetchTweens = false)
	{
		if(shade == null)
		{
			shade = Puppet.instantiate(shadingPage.gameObject).GetComponent<UIPage>();
			shade2 = Puppet.instantiate(shadingPage2.gameObject).GetComponent<UIPage>();
		}
		if(myShade == null)
		{
			// Example in game: the first item sees 0, takes shade, and the counter becomes 1. A
			// second item then sees 1 and takes shade2.
			if(GameMaster.ingame && alreadyShaded == 0)
				myShade = shade;
			else
				myShade = shade2;
		}
		myShade.Show();
		myShade.transform.position = myItem.transform.position + new Vector3(0,0,10);
		alreadyShaded ++;
	}
	protected override void OnUnCalled (bool instant)
	{
		// The counter is decremented on every uncall, so calls and uncalls must pair, which the
		// bilateral-trigger warning in Awake encourages.
		alreadyShaded --;
		if(myShade != null)
		{
			myShade.Hide(instant);
			myShade = null;
		}
	}
}
