/*
 * Shows a knockout overlay. A white flash sweeps across and koWhite's right clip is tweened to 0.
 * After a time-scaled wait of 8, the flash sweeps back and the object destroys itself. Awake
 * publishes the instance through inst and hides the object, and OnDestroy clears inst again.
 */
using UnityEngine;
using DG.Tweening;

public class koScreen : MonoBehaviour {
  public static koScreen inst;
  Puppet pup;
  void Awake()
  {
    pup= GetComponent<Puppet>();
    inst = this;
    whiteFlash = transform.FindChild("skew1");
    koWhite = GetComponentInChildren<tk2dClippedSprite>();
    // Start is queued through PuppetMaster because the object is deactivated on the next line, and
    // Unity does not call Start on an inactive object.
    PuppetMaster.WaitToDo (Start, 3);
    gameObject.SetActive(false);
  }
  void Start()
  {
    transform.parent = Cameraman.inst.transform;
    transform.localPosition=new Vector3(0,0,1011);
  }



  public void Show()
  {
    this.gameObject.SetActive(true);
    FPI.inst.Flash();
    whiteFlash.localPosition=new Vector3(-115,0,-10);
    whiteFlash.DOLocalMoveX(-5000f,0.08f).SetEase(Ease.Linear).SetDelay(0.18f);
    koWhite.DOClipRight(0, 0.06f).SetDelay(0.2f);
    GameMaster.allPlaysPuppet.WaitToDo(Hide,8,null,UpdatePhase.TimeScalable);
  }
  void Hide()
  {
    whiteFlash.gameObject.SetActive(true);
    whiteFlash.localPosition=new Vector3(5000,0,-10);
    // The first tween brings the flash back over the screen and then hides koWhite's parent. The
    // second is delayed 0.1 s so that it begins as the first ends; it sweeps the flash off and
    // then destroys the object.
    whiteFlash.DOLocalMoveX(-115,0.1f).SetEase(Ease.Linear).OnComplete(()=>{koWhite.transform.parent.gameObject.SetActive(false);});
    whiteFlash.DOLocalMoveX(-5000,0.1f).SetEase(Ease.Linear).SetDelay(0.1f).OnComplete(DestroyMe);
  }
  Transform whiteFlash;
  tk2dClippedSprite koWhite;
  public void DestroyMe()
  {
    DestroyImmediate(gameObject);
  }
  void OnDestroy()
  {
    inst=null;
  }
}
