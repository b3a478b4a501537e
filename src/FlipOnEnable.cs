/*
 * On enable, flips the object vertically at a fixed local position when the screen is reversed.
 */
using UnityEngine;

public class FlipOnEnable : MonoBehaviour 
{
	public FlipOnEnable()
	{
		
	}
	
	private void OnEnable()
	{
		if(GameHelper.instance.reverseScreen)
		{
			transform.localScale = new Vector3(1, -1, 1);
			transform.localPosition = new Vector3(83, 59, 183);
		}
	}
}
