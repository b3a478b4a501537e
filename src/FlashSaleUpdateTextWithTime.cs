/*
 * Each frame rewrites the child text mesh with the localized sale description around the remaining
 * time, truncated to whole units, or "0:00" once saleFinish is not positive.
 */
using UnityEngine;
using I2.Loc;

public class FlashSaleUpdateTextWithTime : MonoBehaviour 
{
	private tk2dTextMesh text;
	
	private void Awake()
	{
		text                                             = GetComponentInChildren<tk2dTextMesh>();
	}
	
	private void Update()
	{
		if(SaveObject.Get<Times>().saleFinish > 0)
		{
			text.text = LocalizationManager.GetTermTranslation("flash sales desc") + " " + UI.Timify((int)SaveObject.Get<Times>().saleFinish) + " " + LocalizationManager.GetTermTranslation("flash sales desc2");
		}
		else
		{
			text.text                = "0:00";
		}
	}
}
