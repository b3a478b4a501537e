/*
 * Moves the object back and forth forever around its local position after an initial delay. It
 * uses the same delay-then-rebuild sequence pattern as the colour wiggle, and enabling or
 * disabling the component plays or pauses it.
 */
using UnityEngine;
using DG.Tweening;

public class UILoopPositionWiggle : MonoBehaviour
{
	public float wiggleTime1 = 0.35f;
	public float wiggleTime2 = 0.35f;
	public float initialDelay;
	public float wiggleAmpX = 0.1f;
	public float wiggleAmpY = 0.1f;
	public Ease wiggleEase1 = Ease.InOutQuad;
	public Ease wiggleEase2 = Ease.InOutQuad;
	
	Sequence twe;
		
	void Awake()
	{
		twe = DOTween.Sequence();
		twe.SetDelay(initialDelay);
		twe.OnComplete(()=>
		{
			twe = DOTween.Sequence();
			Vector3 basePos = transform.localPosition;
			// Example: with base (0,0) and both amplitudes 0.1, the object starts at
			// (-0.05,-0.05), moves to (0.05,0.05), then returns to the shifted start read when the
			// second tween is appended.
			transform.localPosition = transform.localPosition - new Vector3(wiggleAmpX*0.5f,wiggleAmpY*0.5f,0);
			twe.Append(transform.DOLocalMove(basePos + new Vector3(wiggleAmpX*0.5f,wiggleAmpY*0.5f,0),wiggleTime1).SetEase(wiggleEase1));
			twe.Append(transform.DOLocalMove(transform.localPosition,wiggleTime2).SetEase(wiggleEase2));
			twe.SetLoops(-1);
		});
	}
	void OnEnable()
	{
		twe.Play ();
	}
	void OnDisable()
	{
		twe.Pause ();
	}
}
