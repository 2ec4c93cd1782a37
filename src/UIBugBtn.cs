/*
 * Shows and spends three item counters kept in PlayerSystem.Instance.itemSys, selected by bugID
 * "1", "2" or "3". Update writes the selected count to label_bug every frame. OnClick checks that
 * the count is positive, then calls UseBug to spawn the matching prefab at the player. Only when
 * UseBug succeeds does it decrement that counter, hide usebutton and replay playAnimComp.
 */
using System;
using UnityEngine;

public class UIBugBtn : MonoBehaviour
{
    public string bugID;

    [Tooltip("坐骑的数量")]
    public UILabel label_bug;

    [Tooltip("使用技能的按钮")]
    public GameObject usebutton;

    [Tooltip("播放动画的组件")]
    public UIPlayAnimation playAnimComp;

    void Update()
    {
        if (string.IsNullOrEmpty(bugID))
        {
            Debug.LogError("对不起 bugID 是空的");
            return;
        }

        // Any bugID other than "1", "2" or "3" keeps this default, so the label shows 1.
        int num = 1;
        if (bugID.Equals("1"))
        {
            num = PlayerSystem.Instance.itemSys.BugNum;
        }
        else if (bugID.Equals("2"))
        {
            num = PlayerSystem.Instance.itemSys.BeeNum;
        }
        else if (bugID.Equals("3"))
        {
            num = PlayerSystem.Instance.itemSys.ZhiliaoNum;
        }

        if (label_bug != null)
        {
            label_bug.text = num.ToString();
        }
        else
        {
            Debug.Log("label_bug is null");
        }
    }

    void OnClick()
    {
        if (string.IsNullOrEmpty(bugID)) return;

        // As in Update, an unrecognised bugID leaves num at 1, so the click still goes on to
        // UseBug.
        int num = 1;
        if (bugID.Equals("1"))
        {
            num = PlayerSystem.Instance.itemSys.BugNum;
        }
        else if (bugID.Equals("2"))
        {
            num = PlayerSystem.Instance.itemSys.BeeNum;
        }
        else if (bugID.Equals("3"))
        {
            num = PlayerSystem.Instance.itemSys.ZhiliaoNum;
        }

        if (num <= 0) return;

        // The counter is decremented only after UseBug returns true, so a missing player or prefab
        // uses up nothing.
        if (UseBug())
        {
            if (bugID.Equals("1"))
            {
                PlayerSystem.Instance.itemSys.BugNum--;
            }
            else if (bugID.Equals("2"))
            {
                PlayerSystem.Instance.itemSys.BeeNum--;
            }
            else if (bugID.Equals("3"))
            {
                PlayerSystem.Instance.itemSys.ZhiliaoNum--;
            }

            if (usebutton != null)
            {
                usebutton.SetActive(false);
            }
            else
            {
                Debug.LogError("usebutton 是空的");
            }


            if (playAnimComp != null)
            {
                // EnableThenPlay activates a disabled animation target before playing it, and
                // resetOnPlay restarts the animation from the beginning on every use.
                playAnimComp.ifDisabledOnPlay = AnimationOrTween.EnableCondition.EnableThenPlay;
                playAnimComp.playDirection = AnimationOrTween.Direction.Forward;
                playAnimComp.resetOnPlay = true;
                playAnimComp.Play(false, false);
            }
        }
    }

    bool UseBug()
    {
        // 得到ME
        var me = GameUlti.GetMeInLevel();
        if (me == null)
        {
            Debug.LogError("ME已经不在了，不能使用这个坐骑道具功能");
            return false;
        }

        if (string.IsNullOrEmpty(bugID))
        {
            Debug.LogError("bug id is empty");
            return false;
        }

        // 得到prefab
        string path = "3_Prop/DaoJu/";
        // For an ID outside the three known ones, name stays empty and the load uses the bare
        // folder path.
        string name = string.Empty;
        if (bugID.Equals("1"))
        {
            name = "buger1";
        }
        else if (bugID.Equals("2"))
        {
            name = "bee";
        }
        else if (bugID.Equals("3"))
        {
            name = "chan";
        }
        path += name;
        // Example: bugID "2" loads the Resources asset at "3_Prop/DaoJu/bee".
        var bugTemplate = Resources.Load<GameObject>(path);
        if (bugTemplate == null)
        {
            Debug.LogError("没有找到prefab，不能使用坐骑道具功能:" + path);
            return false;
        }

        // 生成
        var go = GameObject.Instantiate(bugTemplate);
        go.transform.position = me.transform.position;
        // Only the first child is searched for a TweenPosition; when one is found it is disabled,
        // so that tween does not run on the spawned copy.
        var tween = go.transform.GetChild(0).GetComponent<TweenPosition>();
        if (tween != null)
        {
            tween.enabled = false;
        }
        return true;
    }
}
