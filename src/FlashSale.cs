/*
 * Picks a random flash sale from the offers returned by EchoMoneyBuyAvailable, stores it as the
 * current sale and adds it to flashSold. DecideForADiscount preloads the purchase page and runs
 * checkSale after a wait of 2. FinishSale defers clearing to the next gameplay session.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlashSale : MonoBehaviour 
{
	private static System.Action om;
	public static List<string> allSales=new List<string>();
	public static void DecideForADiscount()
	{
		UI.PreloadPage("sc_BuyWithMoney");
		PuppetMaster.WaitToDo(()=>
		                      {
			checkSale();
		}, 2);
	}
	
	public static void checkSale(){
		if(!SaveObject.Get<Times>().flashSold.Contains("t30_everything")){
			SaveObject.Get<Times>().flashSold.Add("t30_everything");
		}
		allSales.Clear();
		allSales=new List<string>(Master.caller.Echo<string>("EchoMoneyBuyAvailable"));
		// With nothing available, the sold history is reset, keeping t30_everything, and the query
		// repeated once. If the list is still empty, the sale is cleared.
		if(allSales.Count==0){//no sales!!!
			SaveObject.Get<Times>().flashSold.Clear();
			SaveObject.Get<Times>().flashSold.Add("t30_everything");
			allSales=new List<string>(Master.caller.Echo<string>("EchoMoneyBuyAvailable"));
		}
		if(allSales.Count==0){
			FinishSaleForReal();
		}
		else{
			SaveObject.Get<Progress>().currentSale=allSales[UnityEngine.Random.Range(0,allSales.Count)];
			SaveObject.Get<Times>().flashSold.Add(SaveObject.Get<Progress>().currentSale);
			SaveObject.Get<Progress>().wasInSale=false;
		}
	}
	
	public static void FinishSale(){
		Master.caller.Listen("newGameplaySession", FinishSaleForReal);
	}
	
	public static void FinishSaleForReal(){
		// Cancelling first stops a FinishSale listener from firing again in later sessions.
		Master.caller.CancelListen("newGameplaySession", FinishSaleForReal);
		SaveObject.Get<Progress>().currentSale = null;
		SaveObject.Get<Progress>().wasInSale=false;
	}
}
