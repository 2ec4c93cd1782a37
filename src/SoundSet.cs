/*
 * Caches the AudioListener on this object when Start runs.
 */
using UnityEngine;

public class SoundSet : MonoBehaviour
{
	private AudioListener AL;

	private void Start()
	{
		this.AL = base.GetComponent<AudioListener>();
	}
}
