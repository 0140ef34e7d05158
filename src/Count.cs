/*
 * Each time the object is enabled, iTween counts its Text up from coins to collectedoins after 0.5
 * s, calling changeCoinText with rounded values.
 */
using UnityEngine;
using UnityEngine.UI;

public class Count : MonoBehaviour {
	[SerializeField]private int coins;
	[SerializeField]private int collectedoins=100;

	void Awake(){
		gameObject.GetComponent<Text>().text= "0";
	}
	
	void OnEnable(){
		iTween.ValueTo(gameObject,iTween.Hash("from",coins,"to",collectedoins,"time",1.5f,"easetype",iTween.EaseType.easeOutExpo,"onupdate","changeCoinText","delay",0.5f,"",""));
	}
	void changeCoinText(float newValue) {
		gameObject.GetComponent<Text>().text = "" + Mathf.RoundToInt (newValue);
	}
}
