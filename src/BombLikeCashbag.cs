/*
 * A cash-bag variant that, once opened, spins toward an offset point, shrinks away and releases a
 * bomb child, which then homes in on the main character and sets off the character's bomb
 * explosion. Go starts the spin and move; Go2 detaches the bomb after timeDelay; PopMe resets the
 * speed and starts per-frame homing in gotoChar until the bomb is within 50 units horizontally.
 * Both the delayed fallback in PopMe2 and the final explosion stop listening for other bags and
 * let the level finish only if no bag answers.
 */
using System;

using UnityEngine;
using DG.Tweening;

public class BombLikeCashbag : CashBag {
    Transform bomb;
    Vector3 startPos;
    float vT;
    public float timeDelay = 0.2f;
    override protected void OnInstantiate() {
        base.OnInstantiate();
        AudioController.Play("BB3_SFX_Piniata_Popup");
        spr.color = new Color(1,1,1,1);
        // The bomb child is looked up once and its local start is cached; on reuse it is
        // reattached and reset, because Go2 reparents it.
        if (bomb == null) {
            bomb = transform.FindChild("bomb");
            startPos = bomb.transform.localPosition;
        } 
        else {
            bomb.parent = transform;
            bomb.transform.localPosition = startPos;
            bomb.rotation = Quaternion.identity;
            bomb.localScale = new Vector3(1,1,1);
        }
        transform.localScale = new Vector3(1,1,1);
    }
    protected override void PopMe() {
        vT = 1;
        PopMe2();
    }
    protected override void PopMe2() {
        PopMe3();
        GameMaster.allPlaysPuppet.WaitToDo( ()=>{
            GameMaster.caller.CancelListenEcho("aBagThere", onBagThere);
            if( ! GameMaster.caller.Echo("aBagThere") ){
                GameHelper.instance.canFinish = true;
                GameMaster.caller.Call("canFinish");
            }
        }, 40);
    }
    public override void Go() {
        base.Go();
        transform.parent = GameHelper.instance.camera.transform;
        trans.rotation = Quaternion.identity;
        Vector3 posEnd = posToGo;
        // timeDelay picks the offset: above 0.1 it is 200 left and 300 down, between 0.001 and 0.1
        // it is 200 left and 300 up, otherwise random within about 100 each way.
        if(timeDelay <= .1f && timeDelay > 0.001f) {
            posEnd.x += UnityEngine.Random.Range(-200, -200);
            posEnd.y += UnityEngine.Random.Range(300, 300);
        }
        else if(timeDelay > .1f) {
            posEnd.x += UnityEngine.Random.Range(-200, -200);
            posEnd.y += UnityEngine.Random.Range(-300, -300);
        }
        else  {
            posEnd.x += UnityEngine.Random.Range(-100, 100);
            posEnd.y += UnityEngine.Random.Range(-100, 100);
        }   
        posEnd.z = 300;
        pup.Tween("WhiteFlash", trans.DORotate( new Vector3(0,0,360), 0.25f, RotateMode.FastBeyond360).SetDelay(0.1f ).OnComplete(Go2));
        pup.Tween("MoveCenter", trans.DOLocalMove( posEnd, .7f, false ).SetEase(Ease.OutBack, 2.1f) );
    }
    void Go2() {
        pup.WaitToDo( ()=>{
            bomb.transform.parent = transform.parent;
            pup.Tween("MoveCenter", bomb.DOScale( 1.5f, .25f ).SetEase(Ease.OutBack, 2.1f).OnComplete(PopMe) );
        }, (int)(timeDelay *60) );
        pup.Tween("fade", transform.DOScale(0f, 0.25f).SetDelay(timeDelay - 0.1f));
    }
    protected void PopMe3() {
        PopMe3Completed();
        pup.Tween("MoveCenter", bomb.DOScale( 1f, .35f ).SetEase(Ease.InSine) );
    }
    void gotoChar() {
        Vector3 pos2 = MainChar.instance.transform.position;
        Vector3 pos1 = bomb.position;

        float dy = pos2.y - pos1.y;
        float dx = pos2.x - pos1.x;
        float d = Mathf.Sqrt(dx * dx + dy * dy);
        float atan = Mathf.Atan2(dy,dx);
        // Speed grows each frame, from 1 to 2.4 then 3.94, capped at the remaining distance so the
        // bomb never overshoots.
        vT *= 1.1f;
        vT += 1.3f;
        vT = Mathf.Min(d, vT);
        pos1.x += Mathf.Cos(atan) * vT;
        pos1.y += Mathf.Sin(atan) * vT;
        bomb.position = pos1;
        if (Mathf.Abs(dx) < 50) PopMe4FinalExplosion();
    }
    void PopMe3Completed() {
        pup.SetUpdate( gotoChar, "pop2", UpdatePhase.Update, 0);
    }
    void PopMe4FinalExplosion(){
        pup.Pool();
        MainChar.instance.doNotDie = false;
        GameMaster.caller.CancelListenEcho("aBagThere", onBagThere);
        if( ! GameMaster.caller.Echo("aBagThere") ){
            GameHelper.instance.canFinish = true;
            GameMaster.caller.Call("canFinish");
        }
        MainChar.instance.BombExplode();
    }
}
