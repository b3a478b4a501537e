/*
 * Loads a named scene on request, and returns to Main on any left mouse release in another scene.
 */
using UnityEngine;

public class GAFSceneController : MonoBehaviour 
{
	public void RunDemoScene(string sceneName)
	{
		Application.LoadLevel(sceneName);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetMouseButtonUp(0))
		{
			if(Application.loadedLevelName != "Main")
				Application.LoadLevel("Main");
		}
	}
}
