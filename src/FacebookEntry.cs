/*
 * Holds one friend's leaderboard data and loads their avatar on demand, showing the shared default
 * sprite until the download ends. ShowFace queues a ReplacePlaceholder call for each renderer and
 * starts at most one request through the FB manager; FinishedLoading runs the queue. A static set
 * counts entries whose load finished, and when it reaches numberOfFaceMax, entries that answer the
 * cleanFaces echo have their textures destroyed. AskMe answers only when shown is zero or less,
 * and shown is kept by the FacebookEntryLink components that GetGameObject attaches.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class FacebookEntry {
    public string name;
    public string score;
    public int scoreInt;
    public string id;
    public Texture2D face;
    public static Texture2D defaultFace;
    public string faceURL;
    public bool isMe;
    public int rank;

    bool loadingFace;
    Action loadFaceCallback;


    /// <summary>
    /// shown counts the enabled linked objects; numberOfFaceMax is the finished-load count that
    /// triggers cleanup.
    /// </summary>
    public int shown, numberOfFaceMax = 30;
    public bool disabled;
    Dictionary<GameObject, GameObject> goCache = new Dictionary<GameObject, GameObject>();
    public FacebookEntry(string name, string score, string id) {
        this.id = id;
        this.name = name;
        SetScore(score);
        // AskMe becomes this entry's reply to the cleanFaces echo sent by ClearFaces.
        Master.caller.ListenEcho<FacebookEntry>("cleanFaces", AskMe);
    }
    public static HashSet<FacebookEntry> shownEntries = new HashSet<FacebookEntry>();

    public void DeleteMyFace() {
        MonoBehaviour.Destroy(face);
        shownEntries.Remove(this);
    }
    /// <summary>
    /// Returns this entry only when no linked object shows it, otherwise null.
    /// </summary>
    private FacebookEntry AskMe() {
        if (shown <= 0)
            return this;
        return null;
    }
    public void SetScore(string score) {
        // A string that fails to parse leaves scoreInt at 0.
        int.TryParse(score, out this.scoreInt);
        this.score = UI.spacify(scoreInt);
    }
    public void SetScore(int score) {
        // Scores only rise: SetScore(50) after a score of 80 keeps 80.
        score = Mathf.Max(score, this.scoreInt);
        this.scoreInt = score;
        this.score = UI.spacify(scoreInt);
    }
    public void ShowFace(SpriteRenderer rend) {
        Sprite sprite;
        if(face == null) {
            sprite = Sprite.Create(defaultFace, new Rect(0, 0, defaultFace.width, defaultFace.height), new Vector2(0.5f, 0.5f), 100);
            rend.sprite = sprite;
            // Chains after earlier pending callbacks, so each renderer shown before the load ends
            // gets the face.
            if (loadFaceCallback != null) {
                var previousCallback = loadFaceCallback;
                loadFaceCallback = () => { previousCallback();
                    ReplacePlaceholder(rend);
                };
            }
            else {
                loadFaceCallback = () => {
                    ReplacePlaceholder(rend);
                };
            }
            // At most one avatar request runs at a time for this entry.
            if(!loadingFace) {
                loadingFace = true;
                GS.FBManager.instance.LoadFriendsAvatar(this, FinishedLoading);
            }
        }
        else{
            sprite = Sprite.Create(face, new Rect(0, 0, face.width, face.height), new Vector2(0.5f, 0.5f));
            rend.sprite = sprite;
        }
    }
    /// <summary>
    /// Starts the avatar load with no renderer waiting for it.
    /// </summary>
    public void ReadyFace() {
        if(face == null && !loadingFace) {
            loadingFace = true;
            GS.FBManager.instance.LoadFriendsAvatar(this, FinishedLoading);
        }
    }
    private void FinishedLoading() {
        shownEntries.Add(this);
        // With the limit of 30, the 30th finished load clears faces not shown, this entry's too if
        // its shown is zero.
        if(shownEntries.Count >= numberOfFaceMax) {
            ClearFaces();
            //clean unused assets
            Resources.UnloadUnusedAssets();
        }
        loadingFace = false;
        if (loadFaceCallback != null) {
            loadFaceCallback();
        }
    }
    private void ClearFaces() {
        var limpables = Master.caller.Echo<FacebookEntry>("cleanFaces");
        int k = limpables.Length;
        // Walks the returned array from last to first.
        while (k-->0) {
            limpables[k].DeleteMyFace();
        }
       
    }

    public GameObject GetGameObject(GameObject original) {
        // One clone per original object is cached; attaching the link raises shown.
        if (!goCache.TryGetValue(original, out var response)) {
            response = GameObject.Instantiate(original);
            response.AddComponent<FacebookEntryLink>().entry = this;
            goCache[original] = response;
        }
        return response;
    }
    void ReplacePlaceholder(SpriteRenderer renderer) {
        // A missing face or destroyed renderer leaves the pending callback in place.
        if (face == null || renderer == null) {
            return;
        }
        renderer.sprite = Sprite.Create(face, new Rect(0, 0, face.width, face.height), new Vector2(0.5f, 0.5f));
        // Clears the whole queue; callbacks already captured in the running chain still execute.
        loadFaceCallback = null;
    }
}
