/*
 * Each frame nudges the slider by 0.02: Value alternates coun between 0 (rise) and 1 (fall), while
 * Valuef always falls.
 */
using UnityEngine;
using UnityEngine.UI;

public class Example : MonoBehaviour {
	[SerializeField]Slider sld;
	[SerializeField]bool up;
	[SerializeField]int coun;

	void Update () {
		if (up) {
			if(coun==0){
				sld.value += 0.02f;
			}else if(coun==1){
				sld.value -= 0.02f;
			}
		} else {
			sld.value -= 0.02f;		
		}
	}
	public void Value(){
		up = true;
		if (coun == 0) {
			coun++;		
		}else if (coun == 1) {
			coun = 0;	
		}
		if (sld.value==0) {
			coun=0;		
		}

	}
	public void Valuef(){
		up = false;
	}

}
