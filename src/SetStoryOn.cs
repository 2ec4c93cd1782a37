/*
 * Has only an empty Start, so the component does nothing by itself.
 */
using UnityEngine;

public class SetStoryOn : MonoBehaviour
{
	private void Start()
	{
	}
}
