/*
 * A singleton effect holder. Off shows the closeEff child, then a coroutine hides both openEff and
 * closeEff after 3 seconds.
 */
using UnityEngine;
using System.Collections;

public class IOEff : MonoBehaviour {
	Transform closeEff;
	Transform openEff;

	public static IOEff instance;
	void Awake()
	{
		// The most recently awakened instance replaces any earlier one.
		instance = this;
		closeEff = transform.Find ("closeEff");
		openEff = transform.Find ("openEff");
		closeEff.gameObject.SetActive (false);
	}
	public void Off()
	{
		closeEff.gameObject.SetActive (true);
		StartCoroutine (CloseAll ());
	}
	IEnumerator CloseAll(){
		// WaitForSeconds uses scaled time, so a changed Time.timeScale changes this delay.
		yield return new WaitForSeconds (3f);
		openEff.gameObject.SetActive (false);
		closeEff.gameObject.SetActive (false);
	}
}
