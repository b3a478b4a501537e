/*
 * Fills and opens a card popup from localization terms and a sprite name. Two specific image names
 * skip the popup entirely and schedule a reveal page through PuppetMaster.WaitToDo instead,
 * leaving the stored callbacks untouched. Otherwise the image name picks the card colour and text
 * colour, and Yes or No later hand this page to whichever callbacks the last full Show stored.
 */
using System;
using UnityEngine;
using DG.Tweening;
using I2.Loc;

public class UIBBPopup : UIPage
{
	Action<UIItem> yesCallback;
	Action<UIItem> noCallback;

	[SerializeField]
	tk2dTextMesh titleText;
	[SerializeField]
	tk2dTextMesh cardText;
	[SerializeField]
	tk2dTextMesh descriptionText;
	[SerializeField]
	tk2dSprite imageSprite;
	[SerializeField]
	tk2dSprite cardSprite;
	[SerializeField]
	Color[] colors;

	Localize locotitleText;
	Localize locodescriptionText;
	Localize lococardText;
	
	public UIBBPopup()
	{
	}
	
	protected override void Awake2()
	{
		base.Awake2();
		locotitleText = titleText.GetComponent<Localize>();
		locodescriptionText = descriptionText.GetComponent<Localize>();
		lococardText = cardText.GetComponent<Localize>();
		
		// The parts popup is initialised explicitly here, after the localize components are
		// cached.
		GetComponent<GAF2PartsPopup>().Awake2();
	}
	
	public void Show(string title, string cardText, string description, string image, Action<UIItem> yesCallback = null, Action<UIItem> noCallback = null)
	{
		if(image == "ui_icon_large_bb_pineapple")
		{

			PuppetMaster.WaitToDo(()=>{UI.GetPage("sc_pineappleReveal",true).Show();},49, null, GameState.Undefined);
			return;
		}
		else if(image == "ui_icon_large_bb_pollo")
		{
			PuppetMaster.WaitToDo(()=>{UI.GetPage("sc_polloReveal",true).Show();},49, null, GameState.Undefined);
			return;
		}
		this.yesCallback = yesCallback;
		this.noCallback = noCallback;
		locotitleText.SetTerm(title);
		lococardText.SetTerm(cardText);
		locodescriptionText.SetTerm(description);
		this.imageSprite.SetSprite(image);
		// The first matching substring wins, so "ui_icon_large_bb_gummy" gets pink, not blue, and
		// an unmatched name such as "ui_icon_coin" gets turquoise with colors[2]. colors needs at
		// least seven entries because index 6 is used.
		string color = string.Empty;
		if(image.Contains("gummy"))
		{
			color = "pink";
			this.cardText.color = colors[4];
		}
		else if(image.Contains("bb"))
		{
			color = "blue";
			this.cardText.color = colors[0];
		}
		else if(image.Contains("consumables"))
		{
			color = "green";
			this.cardText.color = colors[1];
		}
		else if(image.Contains("stopwatch"))
		{
			color = "purple";
			this.cardText.color = colors[6];
		}
		else if(image.Contains("premium") || image.Contains("opponent"))
		{
			color = "orange";
			this.cardText.color = colors[5];
		}
		else
		{
			color = "turquoise";
			this.cardText.color = colors[2];
		}
		// For example, blue yields the sprite "ui_card_large_full_blue".
		this.cardSprite.SetSprite("ui_card_large_full_"+color);
		Show();
	}
	
	void Yes()
	{
		if(yesCallback != null) yesCallback(this);
	}
	
	void No()
	{
		if(noCallback != null) noCallback(this);
	}
}
