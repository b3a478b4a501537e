/*
 * Shows a distance on two text meshes and eases the panel toward a bobbing height near the camera.
 * Once "beginDebrief" fires, Update also pushes the panel upward with growing speed while it is
 * below y 10000.
 */
using UnityEngine;

public class HiDistance : MonoBehaviour {

	private float floatDiff;
	private float phase;
	private bool newRecording;
	public GameObject newRecordgo;
	
	public tk2dTextMesh distance;
	public tk2dTextMesh distance2;

	private int vY;
    bool stoppedByStopwatch;

	void Awake(){
		this.newRecordgo.SetActive(false);
		GameMaster.caller.Listen("beginDebrief", this.OnNewRecord);
		this.phase = 1;
	}
	void OnNewRecord(){
		this.newRecording = true;
	}
	public void ShowNewRecord(){
        stoppedByStopwatch = MainChar.instance.stoppedByStopwatch;
		this.newRecordgo.SetActive(true);
		this.distance.gameObject.SetActive(false);
		this.ShowRecord();
	}
	public void ShowRecord(){
		// Time attack takes precedence over rift, and the regular best is used only when neither
		// applies; each saved value is scaled by 0.01 before display.
		if(SaveObject.Get<Progress>().timeAttackOpen){
            string txt = UI.spacify((int)(SaveObject.Get<Progress>().bestDistanceTA * 0.01f)) + I2.Loc.LocalizationManager.GetTermTranslation("debrief distance mesure");
            distance.text = txt;
            distance2.text = txt;
		} else if(GameHelper.instance.riftLevel > 0){
            string txt = UI.spacify((int)(SaveObject.Get<Progress>().bestDistanceRift * 0.01f)) + I2.Loc.LocalizationManager.GetTermTranslation("debrief distance mesure");
            distance.text = txt;
            distance2.text = txt;
		} else {
            string txt = UI.spacify((int)(SaveObject.Get<Progress>().bestDistance * 0.01f)) + I2.Loc.LocalizationManager.GetTermTranslation("debrief distance mesure");
            distance.text = txt;
            distance2.text = txt;
		}
	}
	void Update () {
        try {
            if (this.newRecording) {
                if (this.transform.position.y < 10000) {
                    // The speed grows by 2 every frame, so the rise accelerates from 2 to 4 to 6
                    // units.
                    vY += 2;
                    this.transform.Translate(0, vY, 0);
                }
            }
            this.floatDiff = Mathf.Sin(this.phase) * 50;
            this.phase += 0.08f;
            Vector3 newPos = this.transform.position;
            // Each frame the panel moves 15% of the way toward 50 above the camera, plus a sine
            // wobble of ±50 and another 100 when stopped by the stopwatch.
            newPos.y = Mathf.Lerp(newPos.y, Cameraman.inst.transform.position.y + 50 + floatDiff + (stoppedByStopwatch ? 100 : 0), 0.15f);
            this.transform.position = newPos;
        } catch {
            // Any exception disables this component, so Update stops running.
            this.enabled = false;
        }
	}

    internal void ShowDistance(int dist) {
        string txt = UI.spacify(dist) + I2.Loc.LocalizationManager.GetTermTranslation("debrief distance mesure");
        distance.text = txt;
        distance2.text = txt;
    }

    internal void ShowEntry(FacebookEntry entry) {
        this.ShowDistance(entry.scoreInt);
        GetComponent<FacebookEntryLink>().entry = entry;
        newRecordgo.SetActive(true);
    }
}
