/*
 * Shows this object only once, on the first start after level L1 has been finished; otherwise it
 * hides it.
 */
using UnityEngine;

public class NiudanTeach : MonoBehaviour
{
	private void Start()
	{
		if (Data_Util.GetLevelData("L1").FinishCount == 0)
		{
			base.gameObject.SetActive(false);
		}
		else if (!PlayerPrefs.HasKey("KEY_TeachNiudanSprite"))
		{
			PlayerPrefs.SetInt("KEY_TeachNiudanSprite", 1);
		}
		else
		{
			base.gameObject.SetActive(false);
		}
	}
}
