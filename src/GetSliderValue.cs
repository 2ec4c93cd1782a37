/*
 * Converts the stored "sensitive" values 10, 15, 20, 25 and 30 to slider positions 0 to 1 in
 * quarter steps, and SetValve converts them back and saves them.
 */
using UnityEngine;

public class GetSliderValue : MonoBehaviour {
	public int sValue;
	float sV;
	// Use this for initialization
	void Awake () {
		// A missing key or any other stored value leaves sV at 0.
		sValue=PlayerPrefs.GetInt("sensitive");
		if (sValue == 10) {
			sV = 0;
		}
		if(sValue==15){
			sV=0.25f;
		}
		if (sValue == 20) {
			sV = 0.5f;
		}
		if(sValue==25){
			sV=0.75f;
		}
		if(sValue==30){
			sV=1f;
		}
		GetComponent<UISlider>().value=sV;
	}
	
	
	public void SetValve () {
		sV = GetComponent<UISlider>().value;
		// A slider value off the quarter steps keeps the previous sValue, which is then saved
		// again.
		if(sV==0){
			sValue=10;
		}
		if(sV==0.25){
			sValue=15;
		}
		if(sV==0.5){
			sValue=20;
		}
		if(sV==0.75){
			sValue=25;
		}
		if(sV==1){
			sValue=30;
		}
		PlayerPrefs.SetInt("sensitive", sValue);
	}
}
