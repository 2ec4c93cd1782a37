/*
 * Every 4th frame, caches its own transform and finds the player again when the cached one is
 * missing or inactive, skipping the rest of that frame in either case. Once the player is more
 * than 80 units above it, it jumps up 160 units.
 */
using UnityEngine;

//YB界面无限刷新
public class YB2 : MonoBehaviour 
{
	GameObject meGo;
	Transform meTr;
	Transform tr;
	
	void Update () 
	{
		if(Time.frameCount % 4 != 0){
			return;
		}
		if(tr == null)
		{
			tr = this.transform;
			return;
		}
		if(meTr == null || meGo == null || !meGo.activeSelf)
		{
			meGo = GameUlti.GetMeInLevel();
			if(meGo){
				meTr = meGo.transform;
			}
			return;
		}
		if(meTr.position.y - tr.position.y > 80f){
			tr.position = tr.position + new Vector3(0, 160f, 0);
		}
	}
	
	void OnDestroy()
	{
		meGo = null; 
		meTr = null;
		tr = null;
	}
}
