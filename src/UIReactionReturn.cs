/*
 * Lets a page answer a "return" echo by calling a method of UI.FPI named in function, resolved
 * once by reflection in Awake. OnReturn returns true only while the parent page is shown, whether
 * or not a method was found.
 */
using System;
using System.Reflection;
using UnityEngine;

public class UIReactionReturn : MonoBehaviour
{
	private UIPage page;
	public string function;
	private MethodInfo functionInfo;
	private UnityEngine.Object fpi;
	
	public UIReactionReturn()
	{
	}
	
	private void Awake()
	{
		fpi = UI.FPI;
		functionInfo = fpi.GetType().GetMethod(function);
		Master.caller.ListenEcho("return",OnReturn);
		page = GetComponentInParent<UIPage>();
	}
	
	bool OnReturn()
	{
		if(!page.isShown)
			return false;
		if(this.functionInfo != null)
		{
			CallFunction();
		}
		return true;
	}
	
	private void CallFunction()
	{
		this.functionInfo.Invoke(fpi,new UIItem[] {page});
	}
}
