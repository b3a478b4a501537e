/*
 * Renders this object's camera into a new render texture sized from tr's local scale, a fifth of
 * it unless isMain. The texture is bound to tr's material as _MainTex or _CakeTex. It is destroyed
 * on disable, so each enable creates a fresh one.
 */
using UnityEngine;

public class CharDisplay : MonoBehaviour {
    private RenderTexture myTexture;
    public bool isMain;
    public Transform tr;

    void OnEnable() {
        Camera targetCamera = GameObject.Find("gameCamera").GetComponent<Camera>();
        Camera myCam = GetComponent<Camera>();
        Vector2 other = tr.localScale;
        if (!isMain)
            other *= .2f;
        myTexture = myCam.targetTexture = new RenderTexture((int)other.x, (int)other.y, 0);
        if (isMain)
            tr.GetComponent<Renderer>().material.SetTexture("_MainTex", myCam.targetTexture);
        else
            tr.GetComponent<Renderer>().material.SetTexture("_CakeTex", myCam.targetTexture);
    }

    void OnDisable() {
        Destroy(myTexture);
    }

}
