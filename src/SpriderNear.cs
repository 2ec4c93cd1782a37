/*
 * Contains only an empty Start and does nothing by itself.
 */
using UnityEngine;

public class SpriderNear : MonoBehaviour
{
	private void Start()
	{
	}
}
