/*
 * Pops the object from 0.2 to full scale in 0.11 s on every enable, then pools it.
 * overrideOnEnable kills that tween without completing it and stretches the object to 6×4 before
 * pooling.
 */
using UnityEngine;
using DG.Tweening;

public class UIReactionExpandMeBrief : MonoBehaviour
{
	Tweener twe;

	void OnEnable()
	{
		transform.localScale = new Vector3(0.2f,0.2f,1);
		twe = transform.DOScale(1,0.11f).OnComplete(GetComponent<Puppet>().Pool).SetEase(Ease.OutQuad);
	}

	public void overrideOnEnable()
	{
		twe.Kill(false);
		transform.DOScale(new Vector3(6f,4f,1),0.25f).OnComplete(GetComponent<Puppet>().Pool).SetEase(Ease.OutQuad);
	}
}
