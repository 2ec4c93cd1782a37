using UnityEngine;
using LitJson;

/// <summary>
/// Has no behaviour: the constructor, Start and Update are empty.
/// </summary>
public class GameEventListen : MonoBehaviour {
	public GameEventListen() {
    }
    // Use this for initialization
    void Start ()
	{
    }
	
	// Update is called once per frame
	void Update () 
	{
	}
}
