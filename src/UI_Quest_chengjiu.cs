/*
 * Holds an achievement row's id; Start and RefreshUI are empty.
 */
using UnityEngine;

public class UI_Quest_chengjiu : MonoBehaviour {
    public string id;
    void Start () {
	
	}

    public void RefreshUI()
    {
        
    }
}
