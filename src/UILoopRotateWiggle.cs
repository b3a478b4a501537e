/*
 * Rocks the object about z forever after an initial delay. The sequence is rebuilt when the delay
 * completes and is paused or played with the component's enabled state.
 */
using UnityEngine;
using DG.Tweening;

public class UILoopRotateWiggle : MonoBehaviour
{
	public float wiggleTime1 = 0.35f;
	public float wiggleTime2 = 0.35f;
	public float initialDelay;
	public float wiggleAmp = 5;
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
			Vector3 baseRot = transform.rotation.eulerAngles;
			// Example: with wiggleAmp 5 starting from 0°, the object turns to -5°, tweens to +5°,
			// then back to -5°, a 10° swing.
			transform.Rotate(new Vector3(0,0,-wiggleAmp));
			twe.Append(transform.DORotate(transform.rotation.eulerAngles + new Vector3(0,0,wiggleAmp*2),wiggleTime1).SetEase(wiggleEase1));
			twe.Append(transform.DORotate(transform.rotation.eulerAngles,wiggleTime2).SetEase(wiggleEase2));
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
