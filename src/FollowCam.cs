/*
 * Each LateUpdate copies the game camera's x and y onto this object, keeping its own z.
 */
using UnityEngine;
using PowerTools;

public class FollowCam:MonoBehaviour{
	Transform toFol;
	void Start(){
		toFol = GameHelper.instance.camera.transform;
	}
	void LateUpdate(){
		Vector3 v=transform.position;
		v.x=toFol.position.x;
		v.y=toFol.position.y;
		transform.position=v;
	}
}
