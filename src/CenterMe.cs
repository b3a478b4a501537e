/*
 * Shifts this object's local position so that the combined bounds of its child renderers are
 * centered on its starting position, on X by default and on Y as an option. Renderers are gathered
 * once, leaving out particle systems and objects marked DontCountWhenCenter. They are gathered
 * again whenever one has been destroyed. On each LateUpdate that isn't switched off, UpdateMe
 * unparents the parent, sets this object's rotation to identity and measures. It then puts back
 * the parent's parent, rotation and scale.
 */
using UnityEngine;
using System.Collections.Generic;

public class CenterMe : MonoBehaviour {
    [SerializeField]
    bool centerY;
    [SerializeField]
    bool centerX = true;
    public float lerpPercent = 1;

    Renderer[] allRenderers;
    float originalX;
    float originalY;
    /// <summary>
    /// Far-off sentinels, so that the first comparison after enabling always counts as a change.
    /// </summary>
    float lCenterX = -100000;
    Vector2 lbdsY = new Vector2(-1000000,-1000000);
    /// <summary>
    /// Counts down once per UpdateMe. OnEnable sets it to 3, so the next three updates always
    /// reposition. LateUpdate stops calling once it is negative, unless autoUpdateConstant is set.
    /// </summary>
    public int enabledTime;
    Quaternion lRot;

    public bool autoUpdate = true;
    public bool autoUpdateConstant = true;

    void Awake() {
        GetRends();
        originalX = transform.localPosition.x;
        originalY = transform.localPosition.y;

        // A zero lerpPercent would never move the object, so it is treated as 1, which snaps.
        if (lerpPercent == 0) lerpPercent = 1;
    }

    public void GetRends() {
        List<Renderer> allApperent = new List<Renderer>(GetComponentsInChildren<Renderer>());
        int iii = allApperent.Count;
        // Walks backwards so that RemoveAt doesn't skip the element that follows.
        while(iii-->0)
            if (allApperent[iii].GetComponent<ParticleSystem>() || allApperent[iii].GetComponent<DontCountWhenCenter>())
                allApperent.RemoveAt(iii);
        allRenderers = allApperent.ToArray();
    }

    void LateUpdate() {
        if (!autoUpdateConstant && enabledTime < 0) return;
        if (!autoUpdate) return;
        UpdateMe();
    }

    /// <summary>
    /// World-space right edge of the visible renderers, never less than this object's own x.
    /// </summary>
    public float rightMost {
        get {
            float ret = GetBoundsRaw().y;
            if (ret < transform.position.x) ret = transform.position.x;
            return ret;
        }
    }

    /// <summary>
    /// Returns world-space (minX, maxX, minY, maxY). With no renderers it gives a zero-size box 30
    /// left of the position. If none is enabled, the ±10000 starting values come back unchanged.
    /// </summary>
    Vector4 GetBoundsRaw() {
        float mx = 10000;
        float MX = -10000;
        float my = 10000;
        float MY = -10000;
        if (allRenderers == null) GetRends();
        int iii = allRenderers.Length;
        if (iii == 0) {
            mx = MX = transform.position.x - 30;
            MY = my = transform.position.y;
        }
        while (iii-->0) {
            Renderer rend = allRenderers[iii];
            // A destroyed renderer causes a full re-gather, and the loop restarts from the end of
            // the new array.
            if (rend == null) {
                GetRends();
                iii = allRenderers.Length;
            } else if (rend.enabled && rend.gameObject.activeInHierarchy) {
                mx = Mathf.Min(rend.bounds.min.x, mx);
                MX = Mathf.Max(rend.bounds.max.x, MX);
                my = Mathf.Min(rend.bounds.min.y, my);
                MY = Mathf.Max(rend.bounds.max.y, MY);
            }
        }
        return new Vector4(mx, MX, my, MY);
    }

    /// <summary>
    /// The same box as GetBoundsRaw, but relative to this object's world position.
    /// </summary>
    Vector4 GetBounds() {
        float mx = 10000;
        float MX = -10000;
        float my = 10000;
        float MY = -10000;
        if (allRenderers == null) GetRends();

        int iii = allRenderers.Length;
        while (iii-->0) {
            Renderer rend = allRenderers[iii];
            if (rend == null) {
                GetRends();
                iii = allRenderers.Length;
            } else if (rend.enabled && rend.gameObject.activeInHierarchy) {
                mx = Mathf.Min(allRenderers[iii].bounds.min.x, mx);
                MX = Mathf.Max(allRenderers[iii].bounds.max.x, MX);
                my = Mathf.Min(allRenderers[iii].bounds.min.y, my);
                MY = Mathf.Max(allRenderers[iii].bounds.max.y, MY);
            }
        }
        return new Vector4(mx-transform.position.x, MX - transform.position.x, my - transform.position.y, MY - transform.position.y);
    }
    void OnEnable() { lCenterX = -100000; lbdsY = new Vector2(-1000000, -1000000); enabledTime = 3; }
    internal void UpdateMe() {
        // Needs a parent. The parent's own parent, rotation and local scale are saved so they can
        // be put back after it is unparented.
        Transform pnp = transform.parent.parent;
        Quaternion rot = transform.parent.rotation;
        Vector3 sca = transform.parent.localScale;
        transform.parent.parent = null;

        // With this object unrotated, the axis-aligned bounds match its own width and height.
        transform.rotation = Quaternion.identity;

        Vector4 BD = GetBounds();
        if (centerX) {
            // Example: bounds from -40 to 120 relative to the position give a center of 40, so the
            // target x is originalX - 40.
            float centerX = ((BD.x + BD.y) * .5f);
            // Moves only when the center has shifted by more than 0.1, during the start-up
            // updates, while lerping, or when the parent's rotation has changed.
            if ((Mathf.Abs(centerX - lCenterX) > .1f || enabledTime > 0 || lerpPercent < 1
                || lRot != rot)) {
                lCenterX = centerX;
                Vector3 VV = transform.localPosition;
                VV.x = originalX;
                VV.x -= centerX;
                // With lerpPercent below 1 the object eases toward the target over several frames.
                // Clamp01 turns values above 1 into a snap.
                transform.localPosition = Vector3.Lerp(transform.localPosition, VV, Mathf.Clamp01(lerpPercent));
            }
        }
        if (centerY) {
            Vector2 bds = new Vector2(BD.z, BD.w);
            // Y compares the squared change of the (min, max) pair against 0.2, and it always
            // snaps, with no lerp.
            if ((bds - lbdsY).sqrMagnitude > .2f || enabledTime > 0) {
                lbdsY = bds;
                Vector3 VV = transform.localPosition;
                VV.y = originalY;
                VV.y -= ((BD.z + BD.w) * .5f);
                transform.localPosition = VV;
            }
        }
        transform.parent.parent = pnp;
        transform.parent.rotation = rot;
        transform.parent.localScale = sca;
        // Goes negative after the start-up updates, which LateUpdate uses to stop when
        // autoUpdateConstant is off.
        enabledTime--;
        lRot = rot;
    }
}
