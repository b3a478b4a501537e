/*
 * Exposes an inspector-set sprite array; its enable and disable handlers have empty bodies.
 */
using UnityEngine;

public class UnloadSpriteOnHide : MonoBehaviour {

	public tk2dBaseSprite[] collectionToDestroy;
	void OnDisable()
	{
	}
	
	void OnEnable()
	{

	}
}
