/*
 * Holds only an empty Update, so the component does nothing by itself.
 */
using UnityEngine;

public class SelectLanguage : MonoBehaviour
{
	private void Update()
	{
	}
}
