/*
 * Shows the stamina recovery countdown as minutes and zero-padded seconds, creating TiliManager
 * first if needed; 125 seconds remaining shows 2 and 05.
 */
using UnityEngine;

public class UIeggTime : MonoBehaviour {
    public UILabel label_fen;
    public UILabel label_miao;
	void Update () {
	    if(TiliManager.Instance==null){
            TiliManager.CreateInstance();
        }
	    if(label_fen!=null){
            label_fen.text = (TiliManager.Instance.recoveryRemainTime / 60).ToString();
        }
        if(label_miao){
            label_miao.text = (TiliManager.Instance.recoveryRemainTime % 60).ToString("D2");
        }
	}
}
