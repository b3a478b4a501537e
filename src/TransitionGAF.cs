/*
 * Plays a GAF movie clip as a screen transition. Showing restarts it at frame 0 unless it is
 * already shown, and the "transition" event pauses it and reports the show finished. A non-instant
 * hide resumes it until "transitionEnd" hides instantly.
 */
using DG.Tweening;
using UnityEngine;

public class TransitionGAF : Transition
{
	MovieClip mc;
	
	public TransitionGAF()
	{
	}
	
	protected override void Awake2()
	{
		base.Awake2();
		mc = GetComponent<MovieClip>();
		mc.Listen("transition",onTransition);
		mc.Listen("transitionEnd",OnTransitionEnd);
	}
	
	void OnTransitionEnd()
	{
		Hide(true);
	}
	
	public override void Show(bool instant = false, bool openAnyway = false)
	{
		if(!isShown)
			mc.clip.gotoAndPlay(0);
		base.Show(instant, openAnyway);
	}
	
	public override void Hide(bool instant = false, bool noReaction = false)
	{
		if(instant)
			base.Hide(instant, noReaction);
		else
			mc.Play();
	}
	
	void onTransition()
	{
		mc.Stop();
		SendMessage("OnShowFinished");
	}
}
