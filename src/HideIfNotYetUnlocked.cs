/*
 * Each time it is enabled, shows or hides its first child according to the Progress bool field
 * named by availableVariable, resolved once in Awake.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class HideIfNotYetUnlocked : MonoBehaviour {

	private FieldInfo availableInfo;
	public string availableVariable;

	private GameObject toAffect;

	void Awake(){
		this.availableInfo = typeof(Progress).GetField(this.availableVariable);
		this.toAffect = this.transform.GetChild(0).gameObject;
    }
    
    void OnEnable(){
		this.toAffect.SetActive((bool)availableInfo.GetValue(SaveObject.Get<Progress>()));
	}
}
