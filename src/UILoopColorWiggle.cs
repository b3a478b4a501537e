/*
 * Loops a sprite's colour between two values. Awake creates an empty sequence that only waits
 * initialDelay, and its completion replaces twe with an endless color1 to color2 to color1
 * sequence. Enable and disable play or pause whichever sequence twe holds at that moment.
 */
using UnityEngine;
using DG.Tweening;

public class UILoopColorWiggle : MonoBehaviour
{
	public float wiggleTime1 = 0.35f;
	public float wiggleTime2 = 0.35f;
	public float initialDelay;
	public Ease wiggleEase1 = Ease.InOutQuad;
	public Ease wiggleEase2 = Ease.InOutQuad;
	
	public Color color1;
	public Color color2;

	Sequence twe;
	
	void Awake()
	{
		var spr = GetComponent<tk2dBaseSprite>();
		twe = DOTween.Sequence();
		twe.SetDelay(initialDelay);
		twe.OnComplete(()=>
		{
			twe = DOTween.Sequence();
			spr.color = color1;
			twe.Append(spr.DOSpriteColor(color2,wiggleTime1).SetEase(wiggleEase1));
			twe.Append(spr.DOSpriteColor(color1,wiggleTime2).SetEase(wiggleEase2));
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
