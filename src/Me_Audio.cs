/*
 * Plays collision sounds at a random pitch when PlayerSystem.PlaySound is on, and each frame while
 * Playing starts or pauses the SetMusic component by Me.isMouseDown. Init must run before the
 * sound methods, and Start must run before MyUpdate.
 */
using UnityEngine;

public class Me_Audio : MonoBehaviour {
	public AudioClip[] clips;
	private AudioSource MeAudio;
	private SetMusic musicComp;

	void Start () {
		musicComp = FindObjectOfType<SetMusic>();
	}

	public void Init() {
		MeAudio = gameObject.GetComponent<AudioSource>();
	}

	public void OnCollisionBroud() {
		if(PlayerSystem.PlaySound)
		{
			MeAudio.pitch = Random.Range(1f,1.7f);
			MeAudio.PlayOneShot(clips[2]);
		}
	}
	public void OnCollisionRock() {
		// The rock sound is skipped while the source is already playing, so rapid rock hits do not
		// stack.
		if(!MeAudio.isPlaying && PlayerSystem.PlaySound) 
		{
			MeAudio.pitch = Random.Range(2f,2.5f);
			MeAudio.PlayOneShot(clips[2]);
		}
	}
	public void OnCollisionSpriderNear() {
		if(PlayerSystem.PlaySound)
		{
			MeAudio.pitch = Random.Range(1.5f,2f);
			MeAudio.PlayOneShot(clips[0]);
		}
	}

	public void MyUpdate() {
		if (LevelManager.Instance.gameState == GameState.Playing) {
			if (Me.isMouseDown) {
				musicComp.Startmusic();
			} else {
				musicComp.Pausemusic();
			}
		}
	}
}
