/*
 * Runs a reward diamond as a chain of timed steps on pup. Go flies it on screen, PopMe plays a
 * sound and waits, and PopMe2 shows the total and starts the spin. Per-frame steps sharing the
 * pop2 key then pay out, stop the spin and home in on MainChar until PopMe4FinalExplosion pools
 * the diamond. MainChar.doNotDie stays true from Go until that last step.
 */
using UnityEngine;
using DG.Tweening;
using System.Linq;
public class WormDiamond : CashBag
{
  public bool isImportant=false;
  public int numDiamonds;
  float vR;
  float leaveIt;
  float vT;
  protected override void PopMe()
	{
    AudioController.Play("BB3_SFX_Worm_Big_Reward");
    pup.WaitToDo(PopMe2,10,"pop", UpdatePhase.TimeScalable);
	}
  void continueToPop()
  {
    vR-=0.6f*time.timeScale;
    trans.Rotate(new Vector3(0,0,vR*time.timeScale));
    leaveIt-=time.timeScale;
    if(leaveIt>0){return;}
    leaveIt=2;
    // Pays one moleCash every 2 scaled frames. With numDiamonds at 3 there are three payouts
    // before the check sees 0, which leaves numDiamonds at -1.
    if(numDiamonds-->0)
    {
      MainChar.instance.receiveGolds(GummyStats.moleCash,trans, true);
    }
    else
    {
      pup.SetUpdate(stopRotation,"pop2",UpdatePhase.Update);
    }
  }
  void stopRotation()
  {
    vR+=1.5f*time.timeScale;
    trans.Rotate(new Vector3(0,0,vR*time.timeScale));
    // vR starts at -16 and grows more negative during payout. This step decelerates it by 1.5 per
    // frame until the spin stops, then waits 5 before homing.
    if(vR>=0)
    {
      pup.CancelUpdate("pop2");
      pup.WaitToDo(PopMe3Completed
        ,5,
        "WaitTillBoom", 
        UpdatePhase.TimeScalable);
    }
  }
  void gotoChar()
  {
    Vector3 posEnd=MainChar.instance.transform.position;
    Vector3 posStart=transform.position;
    float yDist=posEnd.y-posStart.y;
    float xDist=posEnd.x-posStart.x;
    float distance=Mathf.Sqrt(xDist*xDist+yDist*yDist);
    float angle=Mathf.Atan2(yDist, xDist);
    // Speed grows as vT*1.3+1.3, giving 1.3, 2.99, 5.19 and so on. It is capped at the remaining
    // distance so the diamond never overshoots, and within 50 units it explodes.
    vT*=1.3f;
    vT+=(1.3f);
    vT=Mathf.Min(distance, vT);
    posStart.x+=Mathf.Cos(angle)*vT;
    posStart.y+=Mathf.Sin(angle)*vT;
    transform.position=posStart;
    if(distance<50){PopMe4FinalExplosion();}
  }
  protected override void PopMe2(){
    // The total is taken before continueToPop counts numDiamonds down.
    money = GummyStats.moleCash*numDiamonds;

    if(!SaveObject.Get<Progress>().timeAttackOpen)
    {
      GameObject go = Puppet.instantiate("MainCharEffects/popup",transform.position+new Vector3(0,0,-100));
      go.transform.parent = transform.parent;
      go.GetComponent<Popup>().text = UI.spacify ((int)money);
    }
		spr.color = new Color(0,0,0,1);
		vT=0;
    vR=-16;
    pup.Tween("pop", transform.DOScale(new Vector3(1f,1f,1f),0.15f).SetEase(Ease.OutBack,14.6f));
		// Only important diamonds run the spin and payout; others go straight on to the hero.
		if(isImportant){pup.SetUpdate(continueToPop,"pop2",UpdatePhase.Update);return;}
		PopMe3Completed();
	}
  void PopMe3Completed()
  {
    pup.SetUpdate(gotoChar,"pop2",UpdatePhase.Update);
    
  }
  void PopMe4FinalExplosion()
  {
    GameMaster.caller.Call("goldenMolePop");
    GameHelper.instance.spawnParticles( this,"enemies/02_particles/DiamondPart",0,0,0,82);
    pup.Pool();
    MainChar.instance.doNotDie = false;

    GameMaster.caller.CancelListenEcho("aBagThere",onBagThere);
    // canFinish is raised only when the aBagThere echo gets no answer. This object's own listener
    // is removed before the query.
    if(!GameMaster.caller.Echo("aBagThere"))
    {
      GameHelper.instance.canFinish=true;
      GameMaster.caller.Call("canFinish");
    }

    MissionMaster2.Call("diamondBlast");
  }
  public override void Go()
	{
		transform.parent = GameHelper.instance.camera.transform;
    Vector3 moveCenter = this.posToGo;
    moveCenter.z=300;
    // The fade and shrink run from 0.65 s to 0.95 s, ending after the 0.7 s move and spin; their
    // completion starts PopMe.
    pup.Tween("WhiteFlash", 
      spr.DOSpriteColor(new Color(0.7f,0.7f,0.7f,1),0.3f).SetEase(Ease.OutQuad).SetDelay(1-0.35f),
      trans.DOScale(new Vector3(0.7f,0.7f,1f),0.3f).SetEase(Ease.OutQuad).SetDelay(1-0.35f).OnComplete(PopMe));
      
    pup.Tween("MoveCenter", 
      trans.DOLocalMove(moveCenter,0.7f).SetEase(Ease.OutBack,2.1f),
      transform.DORotate(new Vector3(0,0,-360),0.7f,RotateMode.FastBeyond360));
    MainChar.instance.doNotDie = true;
	}


}
