/*
 * Forwards the Unity mouse events this object's collider receives to another UIButton by message
 * name, so a second object can act as that button's hit area.
 */
using UnityEngine;

public class UIButtonRelay : MonoBehaviour
{
	public UIButton toRelay;
	
	public UIButtonRelay()
	{
	}
	
	void OnMouseDown()
	{
		toRelay.SendMessage("OnMouseDown");
	}
	void OnMouseEnter()
	{
		toRelay.SendMessage("OnMouseEnter");
	}
	
	void OnMouseOver()
	{
		toRelay.SendMessage("OnMouseOver");
	}
	
	void OnMouseExit()
	{
		toRelay.SendMessage("OnMouseExit");
	}
}
