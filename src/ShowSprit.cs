/*
 * Plays the named animation forward when DoIt is called. Three seconds after the last DoIt call it
 * plays the animation backward from its end, back to the start pose. isNeedRevertPlay marks that a
 * backward play is pending.
 */
using UnityEngine;

public class ShowSprit : MonoBehaviour
{
	public string animname;

	private Animation anim;

	private AnimationState animclip;

	private float lasttime;

	private const float durtime = 3f;

	private bool isNeedRevertPlay;

	private void Start()
	{
		this.anim = base.GetComponent<Animation>();
		this.animclip = this.anim[this.animname];
		this.anim.Stop();
	}

	private void Update()
	{
		if (this.isNeedRevertPlay && this.lasttime + durtime < Time.time)
		{
			this.RevertPlay();
		}
	}

	public void DoIt()
	{
		if (this.anim == null)
		{
			this.anim = base.GetComponent<Animation>();
		}
		// lasttime is refreshed on every call, so repeated DoIt calls during the forward play keep
		// postponing the reverse.
		this.lasttime = Time.time;
		if (!this.isNeedRevertPlay && !this.anim.isPlaying)
		{
			this.Play();
		}
	}

	private void Play()
	{
		Debug.Log("play:" + Time.time);
		this.isNeedRevertPlay = true;
		if (this.animclip != null)
		{
			this.animclip.speed = 1f;
			this.animclip.time = 0f;
		}
		else
		{
			Debug.LogError(base.gameObject.name + ".animclip is null");
		}
		this.anim.Play(this.animname);
	}

	private void RevertPlay()
	{
		Debug.Log("re play:" + Time.time);
		this.isNeedRevertPlay = false;
		if (this.animclip != null)
		{
			this.animclip.speed = -1f;
			// A negative speed starting at the clip length runs the clip from end to start.
			this.animclip.time = this.animclip.length;
		}
		else
		{
			Debug.LogError(base.gameObject.name + ".animclip is null");
		}
		this.anim.Play(this.animname);
	}
}
