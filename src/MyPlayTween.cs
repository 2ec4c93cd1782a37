/*
 * Restarts the assigned tween from its beginning each time this object is enabled.
 */
using UnityEngine;

public class MyPlayTween : MonoBehaviour {
	public UITweener tween;
	void OnEnable()
	{
		if(tween==null)
		{
			return ;
		}
		tween.Play (true);
		tween.ResetToBeginning ();
	}
}
