/*
 * Pulses the object's x and y scale forever after an initial delay. It uses the same
 * rebuild-on-delay pattern and enable-driven play and pause as the other loop wiggles.
 */
using UnityEngine;
using DG.Tweening;

public class UILoopScaleWiggle : MonoBehaviour
{
	public float wiggleTime1 = 0.35f;
	public float wiggleTime2 = 0.35f;
	public float initialDelay;
	public float wiggleAmp = 0.1f;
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
			Vector3 baseSca = transform.localScale;
			// Unlike the position wiggle, the full amplitude applies both ways: scale 1 with
			// wiggleAmp 0.1 swings between 0.9 and 1.1.
			transform.localScale = transform.localScale - new Vector3(wiggleAmp,wiggleAmp,0);
			twe.Append(transform.DOScale(baseSca + new Vector3(wiggleAmp,wiggleAmp,0),wiggleTime1).SetEase(wiggleEase1));
			twe.Append(transform.DOScale(transform.localScale,wiggleTime2).SetEase(wiggleEase2));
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
