/*
 * On the first run, sets the key "diyici" and hides this object.
 */
using UnityEngine;

public class Diyicibubao : MonoBehaviour
{
	private void Start()
	{
		if (!PlayerPrefs.HasKey("diyici"))
		{
			PlayerPrefs.SetInt("diyici", 1);
			base.gameObject.SetActive(false);
		}
	}
}
