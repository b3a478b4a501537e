/*
 * On spawn, creates an explosion offset from the object and shows the WhiteFlash2 page only when
 * the object is strictly inside the camera viewport.
 */
using UnityEngine;

public class WhiteFlashOnInstance : MonoBehaviour {


	void OnInstantiate () {
		Puppet.instantiate("enemies/99_misc/BigSmackExplosion",transform.position+new Vector3(0,100,-250));

    Vector3 posInScreen = Cameraman.inst.cam.WorldToViewportPoint(transform.position);
    if (posInScreen.x>0 && posInScreen.x<1 && posInScreen.y>0 && posInScreen.y<1)
    {
      UI.GetPage("WhiteFlash2").Show();
    }
	}
}
