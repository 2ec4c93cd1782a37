/*
 * Drives one level button on a scrolling chapter menu. Each frame it scales the button by height
 * and notes when it was last near the screen edge. Start reads the level data to show the locked
 * or unlocked look, plus either the stars earned or the stars still missing. For a level that is
 * unlocked but not yet announced, Start queues an unlock animation, and Update fires it once the
 * button has stayed inside the screen band for 0.1 seconds. OnClick stores the chosen scene, then
 * opens the mission panel or plays the lock animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PressLevel : MonoBehaviour
{
	public string sceneName;

	[Tooltip("开启后显示")]
	public GameObject unlockGo;

	[Tooltip("未开启显示")]
	public GameObject lockGo;

	[Tooltip("开启提示用的锁")]
	public GameObject kaiqiSuo;


	public UILabel label_needStarNum;

	Transform Sun;
	Transform StartMissin;

	[HideInInspector]
	public float posy;

	public GameObject[] stars;

	const float min = 0.5f, max = 1f, low = -1f, mid = 0.01f,
		high = 1f;

	float lastOutScreenTime;
	bool isNeedShowTip;
	System.Action openTip;
	void Update()
	{
		var t = transform;
		var p = t.position;
		posy = p.y;
		var scale = 1f;
		float t1;
		if (posy > mid)
		{
			t1 = (high - posy) / (high - mid);
		}
		else
		{
			t1 = (posy - low) / (mid - low);
		}
		// Example: at y = 0.5, t1 = (1 - 0.5) / 0.99 ≈ 0.505, so scale ≈ 0.75; Mathf.Lerp clamps
		// t1, so beyond y = ±1 the scale stays at 0.5.
		scale = Mathf.Lerp(min, max, t1);
		t.localScale = new Vector3(scale, scale, scale);
		// Each frame beyond 97% of either edge restarts the timer, so the tip only plays after the
		// button has stayed inside that band for over 0.1 seconds.
		if (posy > high*0.97f || posy < low*0.97f)
		{
			lastOutScreenTime = Time.time;
		}
		if (isNeedShowTip && Time.time - lastOutScreenTime > 0.1f)
		{
			isNeedShowTip = false;
			if (openTip != null)
			{
				openTip();
			}
		}

	}


	void Awake()
	{
		Sun = transform.Find("/UI Root/Eff Camera/sun");
		StartMissin = transform.Find("/UI Root/CapterMenu/StarMissin");
		if (StartMissin != null)
		{
			StartMissin.gameObject.SetActive(false);
		}
		else
		{
			Debug.LogWarning("UI Root/CapterMenu/StarMissin  is null");
		}

		if (kaiqiSuo == null && lockGo != null)
		{
			var temp = lockGo.transform.Find("unlock");
			if (temp)
			{
				kaiqiSuo = temp.gameObject;
			}

		}
		if (kaiqiSuo != null)
		{
			kaiqiSuo.SetActive(false);
		}
		else
		{
			Debug.LogError("关卡开启的锁没有指上去");
		}

	}

	[ContextMenu("start")]
	IEnumerator Start()
	{
		Data_LevelData.CheckUnLock();

		yield return null;

		if (stars.Length != 3)
		{
			Debug.LogError(sceneName + " |" + gameObject.name + "上面的stars没有拖上来");
		}

		lastOutScreenTime = Time.time;

		var leveldata = Data_Util.GetLevelData(sceneName);
		if (leveldata == null)
		{
			Debug.LogError("没有找到关卡数据:" + sceneName);
			yield break;
		}
		var isUnlock = leveldata.IsUnlock;
		var needStars = leveldata.NeedStars;
		EventDelegate.Callback showactive = () =>
		{
			GameUlti.TrySetActive(unlockGo, isUnlock);
			GameUlti.TrySetActive(lockGo, !isUnlock);
		};

		// A button whose level and scene are both L0 is forced to the unlocked look and never
		// queues the tip.
		if (leveldata.id.Equals("L0"))
		{
			if (sceneName.Equals("L0"))
			{
				GameUlti.TrySetActive(unlockGo, true);
			}
			else
			{
				showactive();
			}
		}
		else if (!leveldata.IsUnlock)
		{
			showactive();
		}
		else if (leveldata.IsTipOpen)
		{
			showactive();
		}
		else
		{
			isNeedShowTip = true;
			// Runs once from Update. It records the tip as shown only for an unlocked level, fades
			// the lock with the unlocked sound when that clip loads, and switches to the final
			// look, using isUnlock as captured in Start, when the tween finishes.
			openTip = () =>
			{
				if (isUnlock)
				{
					leveldata.IsTipOpen = true;
				}
				GameUlti.TrySetActive(unlockGo, false);
				GameUlti.TrySetActive(lockGo, true);
				if (kaiqiSuo != null)
				{
				
					kaiqiSuo.SetActive(true);
				}
				var tweener = lockGo.GetComponent<TweenAlpha>();

				if (tweener == null)
				{
					showactive();
					return;
				}
				tweener.Play(true);
				tweener.ResetToBeginning();
				var audioSource = tweener.gameObject.AddComponent<AudioSource>();
				var clipK = (AudioClip)Resources.Load("unlocked", typeof(AudioClip));
				if (clipK == null)
				{
					EventDelegate.Add(tweener.onFinished, showactive);
					return;
				}
				audioSource.clip = clipK;
				audioSource.Play();
				tweener.enabled = true;

				EventDelegate.Add(tweener.onFinished, showactive);

			};
		}

		if (isUnlock)
		{
			ShowStarsUI();
		}
		else if (label_needStarNum != null)
		{
			// Missing stars are floored at 0; for example, needing 12 with 9 earned shows 3.
			var lackStars = Mathf.Max(0, needStars - Data_Util.GetTotalStarNum());
			label_needStarNum.text = lackStars.ToString();
		}
		else
		{
			if (sceneName != "L0")
				Debug.LogError(transform.parent.name + ".label_needStarNum is null");
		}

	}

	[ContextMenu("test show stars")]
	void ShowStarsUI()
	{
		if (stars == null || stars.Length != 3)
		{
			Debug.LogError(transform.parent.name + ".stars 设置不对");
			return;
		}
		var leveldata = Data_Util.GetLevelData(sceneName);
		if (leveldata != null)
		{
			var num = leveldata.MaxFinishNum;

			for (int i = 0; i < stars.Length; i++)
			{
				var star = stars[i];
				if (star != null)
				{

					star.SetActive(num > i);
				}
				else
				{
					Debug.LogError(transform.parent.name + ".star[" + i + "] is null");
				}
				
			}
		}
	}

	

	public void OnClick()
    {
		IntoLevel.clickedSceneName = sceneName;
		Global.loadName = sceneName;

        // Clicks count only while the button is between y 0 and 0.4, but the scene name is stored
        // before this check.
        float ymax = 0.4f, ymin=0, postion = transform.position.y;

        if (postion > ymax || postion < ymin)
            return;


		if (Sun != null)
		{
			Sun.gameObject.SetActive(false);
		}
		else
		{
			Debug.LogWarning("/UI Root/Eff Camera/sun  is null");
		}
		var leveldata = Data_Util.GetLevelData(sceneName);
		if (leveldata == null)
		{
			Debug.LogError("没有找到关卡数据:" + sceneName);
			return;
		}

		var isUnlock = leveldata.IsUnlock;
		if (isUnlock)
		{
			

			if (sceneName.Equals("L0"))
			{
				Application.LoadLevelAsync("loading");
			}
			else
			{
				StartMissin.gameObject.SetActive(true);
			}
			
				
		
		}
		else if (lockUIPlayAnimation != null )
		{
				
			
				lockUIPlayAnimation.Play(true,false);
			
		}
		else
		{
			Debug.LogError(transform.parent.name + ".lockUIPlayANimation is null");
		}
	}
	public UIPlayAnimation lockUIPlayAnimation;
}
