/*
 * Draws one random-mission row from a Data_QuestMission: icon, localized description, finish mark,
 * normal or finish reward, and progress bar. ResetMission, optionally after an ad, claims the
 * reward when the mission can finish, asks RandomMissionManager to replace the mission at index,
 * and redraws the row from endlessMissionDatas after a delay. OnEnable schedules the same redraw.
 */
using UnityEngine;

public class UI_Quest_Mission : MonoBehaviour {
	public UISprite collectIcon;
    public UILabel label_missiontip;
    public UI_QuestMission_bar bar;
    public GameObject go_FinishMark;
    public GameObject go_changeMission;
    /// <summary>
    /// Slot in RandomMissionManager.Instance.endlessMissionDatas, set by the panel manager.
    /// </summary>
    public int index;

    public UI_Reward normalReward;
    public UI_Reward finishReward;
    /// <summary>
    /// 数据。
    /// </summary>
	public Data_QuestMission data_{get;private set;}
    void Start()
    {
        Animation anim = GetComponent<Animation>();
        if (anim != null)
        {
            // Kept off until a reset plays it.
            anim.enabled = false;
            
            if (SetQuestsChildrenActive.useFor == SetQuestsChildrenActive.Enum_Use.gameEnd)
            {
                anim.clip = anim["finishM2"].clip;
            }
           
        }
        TweenPosition tween = GetComponent<TweenPosition>();
        if (tween != null)
        {
            tween.enabled = false;
        }
    }
    void OnEnable()
    {
        // Redraws from the manager's current data 0.2 s after the row becomes active.
        Invoke("RefreshUI2", 0.2f);
    }

    /// <summary>
    /// 刷新UI。
    /// </summary>
    public void RefreshUI(Data_QuestMission data)
    {
        if(data == null)
        {
            Debug.LogError("data is null");
        }
        // The change-mission button shows only at endless or outlast start.
        GameUlti.TrySetGameObjectActive(this, go_changeMission, SetQuestsChildrenActive.useFor == SetQuestsChildrenActive.Enum_Use.endlessStart || SetQuestsChildrenActive.useFor == SetQuestsChildrenActive.Enum_Use.outlastStart);
        data_ = data;
        GameUlti.TrySetSprite(this,collectIcon, data.iconStr);
        GameUlti.TrySetLabel(this , label_missiontip, Localization.Get(data.Des));
        bool canFinish = data.CanFinish();
        GameUlti.TrySetGameObjectActive(this,go_FinishMark, canFinish); //显示完成标志。
        normalReward.UpdateUI(data.reward);
		finishReward.UpdateUI (data.reward);
        // Exactly one of the two rewards is visible, chosen by canFinish.
        if (normalReward != null)
        {
            normalReward.gameObject.SetActive(!canFinish);
        }
        if (finishReward != null)
        {
            finishReward.gameObject.SetActive(canFinish);
        }
        //进度条
        if (bar == null)
        {
            Debug.LogError(".bar is null");
        }

        // Each known mission type fills the bar from its current, target and previous counts;
        // types not listed leave the bar untouched.
        if (data is Data_QuestMission_CollectGold){
			var _data = data as Data_QuestMission_CollectGold;
			if (bar != null)
				bar.UpdateUI (_data.GetCur (), _data.GetNum (),_data.LastCur(), true);
		}else if (data is Data_QuestMission_RunMeter){
			var _data = data as Data_QuestMission_RunMeter;
			if (bar != null)
                bar.UpdateUI (_data.GetCur (), _data.GetNum (), _data.LastCur(), true);
		}else if (data is Data_QuestMission_BreakNits){
			var _data = data as Data_QuestMission_BreakNits;
			if (bar != null)
                bar.UpdateUI (_data.GetCur (), _data.GetNum (), _data.LastCur(), true);
		}else if (data is Data_QuestMission_CollectSprite){
			var _data = data as Data_QuestMission_CollectSprite;
            if (bar != null)
                bar.UpdateUI (_data.GetCur (), _data.GetNum (), _data.LastCur(), true);
		}else if (data is Data_QuestMission_NoHarm){
			var _data = data as Data_QuestMission_NoHarm;
            if (bar != null)
                bar.UpdateUI((int)_data.GetMaxNoHarmRunmeter(), _data.GetNum(), 0, true);
		}else if (data is Data_QuestMission_RideBugNum){
			var _data = data as Data_QuestMission_RideBugNum;
            if (bar != null)
                bar.UpdateUI (_data.GetCur (), _data.GetNum (), _data.LastCur(), true);
		}
		if (label_missiontip != null) {
            label_missiontip.text = Localization.Get(data.Des);
		} else {
			Debug.LogError (this.gameObject.name + "label_missiontip is null");
		}
	}
    public void ResetMissionByAD()
    {
        ResetMission(true);
    }
    public void ResetMission(bool isAd = true)
    {
        var anim = GetComponent<Animation>();
        System.Action ClearMission = () =>
        {
            if (anim)
            {
                anim.enabled = true;
                anim.Play();
            }
            // The reward is claimed before replacement, while data_ still holds the finished
            // mission.
            if (data_.CanFinish()) {
                GetReward();
            }
            RandomMissionManager.Instance.ResetMission(isAd, index);
            Debug.Log("看看看看看看 11111111111111 id= ");
            if (LevelManager.Instance != null)
            {
                var data =RandomMissionManager.Instance.endlessMissionDatas[index];
                // The flag is set on the replacement mission only while a level is loaded.
                data.isNewMission = true;
            }
            // Drops any pending redraw so only one runs after the reset.
            CancelInvoke("RefreshUI2");
            // Waits 1.1 s at game end, when the clip is finishM2, and 0.2 s otherwise.
            Invoke("RefreshUI2", SetQuestsChildrenActive.useFor == SetQuestsChildrenActive.Enum_Use.gameEnd ? 1.1f : 0.2f);
        };

        // With an ad, ClearMission is passed as the ad's callback instead of running here; without
        // the ad component it runs at once.
        if (isAd && adm.Instance != null)
        {
            adm.Instance.ShowAd("YOUR_AD_PLACEMENT_ID", ClearMission, null);
        }
        else
        {
            ClearMission();
        }
    }

    private string SaveKey1()
    {
        return "RandomMissionManager";
    }

    private void GetReward()
    {
        data_.reward.GetReward();
    }

    void RefreshUI2()
    {
        // Skips the redraw while this component is disabled, as on achievement rows.
        if(this.enabled)
        RefreshUI(RandomMissionManager.Instance.endlessMissionDatas[index]);
    }
}
