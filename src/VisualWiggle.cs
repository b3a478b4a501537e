/*
 * Gives a transform a looping idle wiggle. Every instance rocks around z, and instances marked big
 * also pulse in scale. Each loop waits a random delay, held in an empty sequence whose OnComplete
 * replaces the field with the real looping sequence. OnEnable and OnDisable then resume and pause
 * that sequence.
 */
using UnityEngine;
using DG.Tweening;

public class VisualWiggle : MonoBehaviour
{
  
  private float initialDelay;
  private Sequence twe;
  public bool big=false;
  private float initialDelay2;

  
  void Awake()
  {
    if(big)
      {
        // Awake runs after the field initialisers, so a big wiggle rocks more slowly, at 0.65 s
        // per half swing instead of 0.35 s.
        wiggleTime12=0.65f;
  wiggleTime22=0.65f;
      initialDelay= UnityEngine.Random.Range(0,0.1f);
      twe = DOTween.Sequence()
                    .SetDelay(initialDelay)
                    .OnComplete(()=>
                    {
                      twe = DOTween.Sequence();
                      Vector3 tmp = transform.localScale;
                      // The second target is read after the shrink, so the loop swings between the
                      // smaller and the larger scale. From 1 it drops to 0.75, springs to 1.25 in
                      // 0.3 s, then eases back to 0.75 in 1 s.
                      transform.localScale = transform.localScale - new Vector3(wiggleAmp,wiggleAmp,0);
                      twe.Append(transform.DOScale(tmp+new Vector3(wiggleAmp,wiggleAmp,0), wiggleTime1).SetEase(wiggleEase1));
                      twe.Append(transform.DOScale(transform.localScale, wiggleTime2).SetEase(wiggleEase2));
                      twe.SetLoops(-1);
                    });
      }
      initialDelay2= UnityEngine.Random.Range(0,0.25f);
      twe2 = DOTween.Sequence()
                    .SetDelay(initialDelay2)
                    .OnComplete(()=>
                    {
                      twe2 = DOTween.Sequence();
                      Vector3 tmp = transform.localRotation.eulerAngles;
                      // Rotation is set absolutely to -8 degrees, then tweened 16 degrees to +8
                      // and back to -8. Any starting z rotation is discarded.
                      transform.localRotation = Quaternion.Euler(new Vector3(0,0,-wiggleAmp2));
                      twe2.Append(transform.DOLocalRotate(transform.localRotation.eulerAngles+new Vector3(0,0,wiggleAmp2*2), wiggleTime12).SetEase(wiggleEase12));
                      twe2.Append(transform.DOLocalRotate(transform.localRotation.eulerAngles, wiggleTime22).SetEase(wiggleEase22));
                      twe2.SetLoops(-1);
                    });
  }
  void OnEnable()
  {
    if (big){
      twe.Play();
    }
    twe2.Play();
  }
  void OnDisable()
  {
    if (big){
      twe.Pause();
    }
    twe2.Pause();
  }
  private float wiggleTime1 = 0.3f; 
  private float wiggleTime2 = 1f; 
  private float wiggleAmp = 0.25f; 
  private Ease wiggleEase1 = Ease.OutElastic;
  private Ease wiggleEase2 = Ease.InOutQuad;

  private Sequence twe2;
  private float wiggleTime12 = 0.35f; 
  private float wiggleTime22 = 0.35f; 
  private float wiggleAmp2 = 8f; 
  private Ease wiggleEase12 = Ease.InOutQuad;
  private Ease wiggleEase22 = Ease.InOutQuad;
}
