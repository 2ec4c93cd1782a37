/*
 * Blinks all renderers for 2 seconds after a hurt or reborn time, toggling them every 5 frames.
 * lastIsGold makes sure they are switched back on once when the window ends.
 */
using UnityEngine;

public class Me_Gold : MonoBehaviour {
	private Me me_;
	private int lastIsGold = -1;

	public Renderer[] rends;

	public void Init(Me me){
		me_ = me;
	}
	
	public void MyUpdate() {
		bool isGold = (Time.realtimeSinceStartup <= (me_.lasthurtTime + 2f)
		               || Time.realtimeSinceStartup <= (me_.lastRebornTime + 2f));
		int goldState = System.Convert.ToInt32(isGold);
		if (isGold) {
			for(int i = 0; i < rends.Length; ++i){
				rends[i].enabled = ((Time.frameCount / 5) % 2 == 0);
			}
		} else if (goldState != lastIsGold) {
			for(int i = 0; i < rends.Length; ++i){
				rends[i].enabled = true;
			}
		}
		lastIsGold = goldState;
	}
}
