/*
 * Animates a bomb that pops in from the side after a delay, then flies to the main character's
 * on-screen spot and triggers the character's door-stomp explosion before returning itself to the
 * pool.
 */
using UnityEngine;
using DG.Tweening;

public class BombForCakesplosion : Base {
    private void OnInstantiate() { }
    public void appear(int wait){
        transform.localScale = new Vector3(0,0,0);
        Vector3 pos = transform.localPosition;
        transform.Translate(new Vector3( 120, 0, 0 ));
        pup.WaitToDo( ()=>{
            transform.localScale = new Vector3(2,2,1);
            pup.Tween("popMe", transform.DOScale(0.4f,0.6f).SetEase(Ease.OutElastic) );
            pup.Tween("popMe2", transform.DOLocalMoveX( pos.x, 0.4f ).SetEase(Ease.OutQuad));
        }, wait);
    }
    public void GoExplode() {
        // Maps the character's position through the game camera's viewport into the UI camera's
        // world space, so the bomb lands over the character on screen.
        Vector3 point = UI.camera.ViewportToWorldPoint( GameHelper.instance.camera.GetComponent<Camera>().WorldToViewportPoint(MainChar.instance.transform.position));
        transform.DOMove(point, 0.2f).SetEase(Ease.InBack).OnComplete( ExplodeMe );
        pup.Tween("popMe", transform.DOScale(1f,0.1f).SetEase(Ease.OutBack) );
    }
    void ExplodeMe(){
        MainChar.instance.DoStompInDoorExplode();
        
        pup.Pool();
    }
}
