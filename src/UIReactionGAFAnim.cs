/*
 * Caches the MovieClip on this object or an ancestor before base Awake runs.
 */
using UnityEngine;

public class UIReactionGAFAnim : UIReaction
{
	MovieClip mc;
	public UIReactionGAFAnim()
	{
	}
	
	protected override void Awake ()
	{
		mc = GetComponentInParent<MovieClip>();
		base.Awake();
	}
}
