/*
 * Draws the device accelerometer's x reading as an on-screen label on each GUI pass.
 */
using UnityEngine;

public class SpiderMove : MonoBehaviour
{
	private float x;

	public Transform cam = null;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnGUI()
	{
		GUILayout.Label(Input.acceleration.x.ToString(), new GUILayoutOption[0]);
	}
}
