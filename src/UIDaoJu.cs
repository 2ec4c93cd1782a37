/*
 * Slides the item bar between a hidden and a shown local position. Start hides it, then shows it
 * in endless levels, or in normal levels once a saved tutorial key exists. A "learn" notification
 * for that tutorial step grants three bug items and shows it.
 */
using System.Collections;
using UnityEngine;

public class UIDaoJu: MonoBehaviour {

	IEnumerator Start() {
		NotificationCenter.Instance.AddObserver(this, "learn");
		Hide();
		// Polls once per frame because the level type can only be read once the level manager
		// exists.
		while (LevelManager.Instance == null) {
			yield return null;
		}
		
		var leveltype = LevelManager.Instance.levelType;
		
		//当是闯关模式的时候   当学习步骤走完之后打开道具条   因为只有人物在right区域的时候才打开道具系统
		if (leveltype == GameLevelType.Normal) {
			var key = "learnlearn4.1";
			if (PlayerPrefs.HasKey(key)) {
				Show();
			}
		} else if (leveltype == GameLevelType.Endless){//大乱斗模式的时候  直接打开
			Show();
		}
		
	}

	private void OnDestroy()
	{
		NotificationCenter.Instance.RemoveObserver(this, "learn");
	}

	public void learn(NotificationCenter.Notification p)
	{
		Hashtable obj = p.data;
		if (obj.ContainsKey("name"))
		{
			
			string order = (string)obj["name"];
			
			if (order.Equals("learn4.1"))
			{
				PlayerSystem.Instance.itemSys.BugNum = PlayerSystem.Instance.itemSys.BugNum + 3;
				Show();
			}
		}
	}
	
	
	public void Show() {
		transform.localPosition = new Vector3(-33, 204, 0);
	}
	
	public void Hide() {
		transform.localPosition = new Vector3(-33, 0, 0);
	}
}
