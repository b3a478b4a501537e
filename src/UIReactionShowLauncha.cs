/*
 * Runs a two-click reveal page with a white flash. Each call resets the page to its hidden state
 * and fades the flash out. The first click flashes and swaps to the revealed objects with doubled
 * Rotate speeds. The second click flashes and hands off to the next debrief screen.
 */
using UnityEngine;
using DG.Tweening;

public class UIReactionShowLauncha : UIReaction
{
	public tk2dSprite whiteFlash;
	public GameObject hiddenGO;
	public GameObject revealedGO;

	bool shown;
	public UIReactionShowLauncha()
	{
	}
	
	protected override void OnCalled(bool instant, bool onlyFetchTweens = false)
	{
		base.OnCalled(instant, onlyFetchTweens);
		AudioController.Play("BB3_SFX_Flash_Sale_Alert");
		// The flash starts covering the page and fades over one second; then the hidden state is
		// reset so every show starts unrevealed, with the speeds a reveal doubled halved back.
		if(shown)
		{
			Rotate[] rds = GetComponentsInChildren<Rotate>();
			for (int i = rds.Length; i-- > 0; )
				rds[i].rotateSpeed /= 2;
		}
		tween = whiteFlash.DOSpriteColor(new Color(1,1,1,0),1).OnComplete(()=>{
			whiteFlash.GetComponent<Renderer>().enabled = false;
		});
		hiddenGO.SetActive(true);
		revealedGO.SetActive(false);
		GetComponentInChildren<UIButton>().available = true;
		shown = false;
	}

	/// <summary>
	/// First click: the flash turns white in 0.2 s and the swap happens at full white, then it
	/// fades over 1 s starting at 0.3 s. Any later click before the next call flashes white in 0.25
	/// s, then runs Finish2.
	/// </summary>
	public void OnClick()
	{
		if(!shown)
		{
			whiteFlash.GetComponent<Renderer>().enabled = true;
			whiteFlash.DOSpriteColor(new Color(1,1,1,1),0.2f).OnComplete(()=>{TransitFlash();}).SetEase(Ease.OutQuad);
			tween = whiteFlash.DOSpriteColor(new Color(1,1,1,0),1).SetDelay(0.3f).SetEase(Ease.InQuad).OnComplete(()=>{
				whiteFlash.GetComponent<Renderer>().enabled = false;
			});
			shown = true;
		}
		else
			whiteFlash.DOSpriteColor(new Color(1,1,1,1),0.25f).OnComplete(()=>{Finish2();}).SetEase(Ease.OutQuad);
	}
	
	/// <summary>
	/// Shows the WhiteFlash page, has FPI hide this page, then asks FPI for the following debrief
	/// screen, passing null.
	/// </summary>
	void Finish2()
	{
		UI.GetPage("WhiteFlash", true).Show(false, true);
		FPI.inst.HideMe(GetComponent<UIPage>());
		FPI.inst.DecideNextDebriefScreen(null);
	}

	void TransitFlash()
	{
		AudioController.Play("BB3_SFX_Pinata_Celebration_Chime");
		hiddenGO.SetActive(false);
		revealedGO.SetActive(true);
		Rotate[] rds = GetComponentsInChildren<Rotate>();
		for (int i = rds.Length; i-- > 0; )
			rds[i].rotateSpeed *= 2;
	}
}
