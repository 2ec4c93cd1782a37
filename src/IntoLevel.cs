/*
 * Fills a level-entry panel each time it is enabled, using the scene name a level button last
 * stored in clickedSceneName: level number, current stamina out of 6, and the state, text and icon
 * of three star conditions. OnClick fades out the screen and music, then loads the Loading scene
 * one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IntoLevel : MonoBehaviour
{
	public static string clickedSceneName;
	public UILabel label_daywhat;
	public UILabel label_tili;
	public GameObject[] stars;
	public UILabel[] starTips;
	public UISprite[] icons;

	[ContextMenu("test on enable")]
	void OnEnable()
	{
		var sceneName = clickedSceneName;
		if (string.IsNullOrEmpty(sceneName))
		{
			Debug.LogError(gameObject.name + ".clickedSceneName is empry");
			return;
		}

		var levelData=Data_Util.GetLevelData(sceneName);

		if (label_daywhat != null)
		{
			// Drops the first character and parses the rest, so "L12" shows 12; a remainder that
			// is not an integer makes int.Parse throw.
			int index =int.Parse(sceneName.Substring(1));
			label_daywhat.text = index.ToString();
		}
		else
		{
			Debug.LogError(gameObject.name + ".label_daiwhat is null");
		}

		if (TiliManager.Instance == null)
		{
			TiliManager.CreateInstance();
		}

		label_tili.text = TiliManager.Instance.CurTili.ToString() + "/" + 6;

		if (levelData != null)
		{
			// Each star block requires exactly three UI entries, because condStates is read at
			// indexes 0 to 2 without checking its own length.
			if (stars != null && stars.Length == 3 && levelData.condStates!=null)
			{
				for (int i = 0; i < stars.Length; i++)
				{
					if (levelData.condStates[i] != null)
					{
						stars[i].SetActive(levelData.condStates[i].isHistroyFinish);
					}
					else
					{
						Debug.LogError( string.Format("levelData:{0}的星星条件有问题",levelData.id));
					}
					
				}
			}
			else
			{
				Debug.Log(gameObject.name + " .stars的设置有问题");
			}

			if (starTips != null && starTips.Length == 3 && levelData.condStates!=null)
			{
				for (int i = 0; i < starTips.Length; i++)
				{
					if (levelData.condStates[i].cond != null)
					{
						starTips[i].text = levelData.condStates[i].cond.des;
					}
					else
					{
						Debug.LogError(string.Format("levelData.condStates[{0}].cond == null", i));
					}
				}
			}
			else
			{
				Debug.LogError(gameObject.name + ".starTips的设置有问题");
			}
			if (icons != null && icons.Length == 3 && levelData.condStates != null )
			{
				for (int i = 0; i < icons.Length; i++)
				{
					var condStates = levelData.condStates[i];
					var cond = condStates.cond;
					string spriteName = GameConfig.GetIconNameByStarCond(cond);
					icons[i].spriteName = spriteName;
                    
					// A condition with no icon name leaves its icon hidden rather than shown
					// blank.
					icons[i].gameObject.SetActive(!string.IsNullOrEmpty(spriteName));
				}
			}
			
		}
		else
		{
			Debug.LogError("没有找到关卡数据 id :" + sceneName);
		}
	}
	public void OnClick()
	{
		var blackCircle = GameObject.Find("/UI Root/cam/Camera/black/");
		if (blackCircle != null)
		{
			blackCircle.GetComponent<TweenAlpha>().PlayReverse();
		}
		else
		{
			Debug.LogError("\"/UI Root/cam/Camera/black\"找不到");
		}

		var maingo = GameObject.Find("/MainMusic/");
		if (maingo != null)
		{
			maingo.GetComponent<TweenVolume>().PlayForward();
		}
		
		// The load waits one second, so the fade and volume tweens run before the scene switch.
		StartCoroutine(loadLoading());
	}

	IEnumerator loadLoading()
	{
		yield return new WaitForSeconds(1f);
		Application.LoadLevelAsync("Loading");
	}
}
