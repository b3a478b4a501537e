/*
 * A Fairy that answers the "isThereAChiliHere" echo while spawned. On "useBomb" it sets the game
 * state to FROZEN, grows, and flies to a point above the main character. It then swoops out and
 * back under a homing update until it comes within 90 of the character. At that point the chili
 * effect ends, the bomb is pooled and play state resumes.
 */
using UnityEngine;
using DG.Tweening;

public class ChiliBomb : Fairy {
    float spdX;
    bool returning = false;
    override protected void OnInstantiate() {
        base.OnInstantiate();
        pup.Listen("useBomb",OnUseBomb);
        GameMaster.caller.ListenEcho("isThereAChiliHere", Yes);
    }

    bool Yes() {
        return true;
    }

    void OnUseBomb() {
        AudioController.Play("BB3_SFX_Chili_Blasting");
        PuppetMaster.gameState = GameState.FROZEN;
        transform.Translate(0, 0, -100);

        // After 15 on the GameState.ALL puppet, the inherited mainUpdate is cleared.
        PuppetMaster.GetStaticPuppet(GameState.ALL).WaitToDo(()=> {
        pup.SetUpdate(null,"mainUpdate");
        }, 15);

        pup.Tween("tween2", transform.DOScale(new Vector3(1.5f, 1.5f, 1f), .2f).SetEase(Ease.OutBack)
            );
        pup.Tween("tween", transform.DOLocalMove(MainChar.instance.transform.position+new Vector3(0,200,-200),.6f)
            .SetEase(Ease.InQuad).OnComplete(
            BeginCharge));
    }

    void BeginCharge() {
        pup.Tween("tween2",transform.DOScale(new Vector3(1, 1, 1f), .2f).SetDelay(.25f).SetEase(Ease.InOutSine),
                spr.DOSpriteColor(new Color(1, 1, 1, 1f), .2f).SetDelay(.25f),
        transform.DOScale(new Vector3(2, 2, 1f), .1f).SetDelay(.55f).SetEase(Ease.OutBack),
                spr.DOSpriteColor(new Color(0, 0, 0, 1f), .1f).SetDelay(.55f));
        // Starts moving left and up, and Homein then bends this velocity toward the main
        // character.
        vX = -36;
        vY = 20;
        pup.SetUpdate(Homein, "mainUpdate");
    }

    void Homein() {      
        transform.Translate(vX, vY, 0);
        Vector2 MCT = transform.position - MainChar.instance.transform.position;
        vX -= MCT.x * spdX;   
        if (!returning) {       
            spdX += .0001f;
            spdX *= 1.3f;
            vY *= .97f;
        }
        else {
            spdX += .0000002f;
            spdX *= 1.8f;
            vY *= .84f;
        }
        vY -= MCT.y * .016f;
        vX *= .98f;
        if (Mathf.Abs(vX) < 4)
            vX *= .94f;
        // The first time vX turns positive marks the turn back: the pull is reset to zero and the
        // vertical speed is halved.
        if (vX > 0 && !returning) {
            spdX = 0;
            vY *= .5f;
            returning = true;
        }
        if (MCT.magnitude <= 90)
            atDestination();
    }

    void atDestination() {
        MainChar.instance.EndChili();
        pup.Pool();
        PuppetMaster.gameState = GameState.PLAY_STATE;
    }

    override protected void OnLaunch() {
        base.OnLaunch();
        // These replace the follow settings applied by base.OnLaunch.
        followFrict = .76f;
        followForce = .05f;
        dist = 150;
    }
}
