/*
 * Spawns pooled cloud sprites as this object moves right. The distance travelled each frame is
 * taken from a random budget, and when the budget runs out a cloud is created at world x 2000. Set
 * "1" also seeds five clouds spread across the view shortly after start. Each cloud gets a random
 * height, an alpha raised by a random factor, a random sprite variant for the set named by
 * myCloud, and a random scale that may be mirrored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CloudGenerator : MonoBehaviour {
    public string myCloud;
    string myCloudPath;
    public Stack<GameObject> myCloudStack;
    public float minDistForCloud;
    public float maxDistForCloud;
    float curDistForCloud;
    public float minCloudHeight;
    public float maxCloudHeight;
    public Color color;
    int timeTillNextCloud;
    public float minScale;
    public float maxScale;
    float lPosX;
	void Awake () {
        myCloudPath = "Backgrounds/clouds/" + "cloud";
        myCloudStack = Pooled.GetStack(myCloudPath);
	}

    void Start() {
        if (myCloud == "1") {
            PuppetMaster.WaitToDo(() => {
                CreateCloud(Random.Range(-200, 800));
                CreateCloud(Random.Range(0, 1000));
                CreateCloud(Random.Range(400,1400));
                CreateCloud(Random.Range(800,1800));
                CreateCloud(Random.Range(1200,2200));
            },1);
        }
    }

    void Update() {        
        float DX = lPosX - transform.position.x;
        // Only rightward movement uses up the budget. Moving left never refills it.
        curDistForCloud -= Mathf.Max(0, DX);

        if (curDistForCloud <= 0) {
            curDistForCloud = Random.Range(minDistForCloud, maxDistForCloud) * 1.3f;
            CreateCloud();
        }
        lPosX = transform.position.x;
    }

    void CreateCloud(float xPos = 2000) {
        GameObject inst = Pooled.instantiate(myCloudPath, Vector3.zero, myCloudStack);
        inst.transform.parent = transform;
        inst.transform.position = new Vector3(xPos, 0, 0);
        // World x is set first, then the local y and z are overwritten, which keeps that x.
        inst.transform.localPosition = new Vector3(inst.transform.localPosition.x, Random.Range(minCloudHeight, maxCloudHeight), -10);
        tk2dSprite spr = inst.GetComponent<tk2dSprite>();
        Color color = this.color;
        color.a *= Random.Range(1.1f, 1.3f);
        spr.color = color;
        int maxI = 6;
        if (myCloud == "6")
            maxI = 4;
        // Integer Random.Range excludes the maximum, so variants are 1 to 5, or 1 to 3 for set
        // "6".
        spr.SetSprite("env" + myCloud + "_cloud1" + Random.Range(1,maxI));
        float scal = Random.Range(minScale * 1.25f, maxScale * 1.75f);
        spr.scale = new Vector2(scal * ((Random.value > .5f) ? -1 : 1), scal);

    }
}
