/*
 * Shows the unlock state of one copied attribute, looked up by id on a Data_CharacterCopy. Refresh
 * fills any unassigned child references by path, binds the unlock button to the attribute's
 * Unlock, and writes the parsed cost into the label. Update then toggles three child objects from
 * the skill level of the character named by id and from whether the attribute is already unlocked.
 */
using UnityEngine;

public class UICopyAtt : UpcheckBase
{
    [Tooltip("被复制的角色ID")]
    public string id;

    [Tooltip("不能解锁的显示")]
    public GameObject go_cannotUnlock;

    [Tooltip("解锁按钮")]
    public GameObject go_unlockBtn;

    [Tooltip("复制成功")]
    public GameObject go_copied;

    [Tooltip("钱的数量")]
    public UILabel label_num;

    private Data_CopyAtt attData;

    public override void Refresh(UIupgrade1 p)
    {
        if (go_cannotUnlock == null)
        {
            Transform trans = base.transform.Find("canNotUnlock");
            if (trans)
            {
                go_cannotUnlock = trans.gameObject;
            }
        }
        if (go_unlockBtn == null)
        {
            Transform trans = base.transform.Find("buyButton");
            if (trans)
            {
                go_unlockBtn = trans.gameObject;
            }
        }
        if (go_copied == null)
        {
            Transform trans = base.transform.Find("copied");
            if (trans)
            {
                go_copied = trans.gameObject;
            }
        }

        if (label_num == null)
        {
            Transform trans = base.transform.Find("buyButton/unlock/num");
            if (trans)
            {
                label_num = trans.GetComponent<UILabel>();
            }
        }

        // The character data must be a Data_CharacterCopy; otherwise the as cast gives null and
        // GetAtt is called on null.
        Data_CharacterCopy characterData = p.characterdata as Data_CharacterCopy;
        attData = characterData.GetAtt(id);

        if (go_unlockBtn != null)
        {
            // Assigning with = replaces any earlier handler, so repeated Refresh calls leave a
            // single binding, to the latest attData.
            UIEventListener.Get(go_unlockBtn).onClick = delegate
            {
                attData.Unlock();
            };
        }
        else
        {
            Debug.LogError(" 解锁按钮没有拖上去");
        }

        //设置价格
        int type1 = 0;
        int cost1 = 0;
        GameUlti.GetPayTypeInt(attData.unlockCostStr, ref type1, ref cost1);
        if (label_num != null)
        {
            label_num.text = cost1.ToString();
        }
    }

    private void Update()
    {
        if (attData == null)
        {
            return;
        }
        // States are re-checked only every 15th frame, so the display can lag by a quarter second
        // at 60 fps.
        if (Time.frameCount % 15 != 0)
        {
            return;
        }
        if (string.IsNullOrEmpty(id))
        {
            Debug.LogError("id 不能是空的");
            return;
        }
        // Unlocking becomes available once the copied character's skill level equals its maximum.
        bool canUnlock = Data_Util.GetCharacter(id).curSkillLevel == Data_Util.GetCharacter(id).maxSkillLevel;
        bool alreadyUnlocked = attData.isUnlock;

        GameUlti.TrySetActive(go_cannotUnlock, (!canUnlock) && (!alreadyUnlocked));
        GameUlti.TrySetActive(go_unlockBtn, (canUnlock) && (!alreadyUnlocked));
        GameUlti.TrySetActive(go_copied, (canUnlock) && (alreadyUnlocked));
    }
}
