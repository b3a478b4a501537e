/*
 * Spawns pooled ground decoration sprites as children of this object whenever its leftward travel
 * along x uses up a random gap between minDistForAsset and maxDistForAsset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GroundAssetsGenerator : MonoBehaviour {
	public string myAssets;
    private string myGroundPath;
	
	public  Stack<GameObject> myAssetsStack;
    public  float minDistForAsset;
    public  float maxDistForAsset;
    private float curDistForAsset;
    private int timeTillNextAsset;
    private float lPosX;

	void Awake(){

        myGroundPath = "Backgrounds/bgSoClose/bgAssetSoClose";

            myAssetsStack = Pooled.GetStack(myGroundPath);
	}

    void Update() {
        // This is the travel since last frame, positive when moving left; for example, x going
        // from 100 to 90 gives 10, which is taken off the remaining gap.
        float dif = lPosX - transform.position.x;

        curDistForAsset -= dif;

        if (curDistForAsset <= 0) {
            curDistForAsset = UnityEngine.Random.Range(this.minDistForAsset, this.maxDistForAsset);
            CreateAsset();
        }

        lPosX = transform.position.x;
    }

    private void CreateAsset(float xPos = 2000) {
        GameObject asset = Pooled.instantiate(myGroundPath, Vector3.zero, myAssetsStack);

        // The world x is set first, then the resulting local x is kept while local y and z are
        // forced to zero under this parent.
        asset.transform.parent = this.transform;
        asset.transform.position = new Vector3(xPos, 0, 0f);
        asset.transform.localPosition = new Vector3( asset.transform.localPosition.x, 0, 0);
        
        tk2dSprite sprite = asset.GetComponent<tk2dSprite>();
        
        int maxI = 2;
        if (myAssets == "6") {
            maxI = 2;
        }
        // Integer Random.Range excludes its maximum, so maxI = 2 picks suffix 0 or 1, e.g.
        // "env3_bgForeground_001".
        sprite.SetSprite("env" + this.myAssets + "_bgForeground_00" + UnityEngine.Random.Range(0, maxI));
    }
}
