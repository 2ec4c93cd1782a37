/*
 * Character card that loads a character's data by characterid and passes each refresh on to every
 * UpcheckBase below it, such as point bars, upgrade buttons and hints. Each frame it shows the
 * "USED" mark while this character is the player's current one. When destroyed, it saves the
 * character data.
 */
using UnityEngine;
using System;


public class UIupgrade1 : MonoBehaviour {

    /// <summary>
    /// 升级血量的控件
    /// </summary>
    public UIUpgradbtn bloodUpBtn;

    /// <summary>
    /// 升级技能的控件
    /// </summary>
    public UIUpgradbtn skillUpBtn;

    /// <summary>
    /// 角色的id
    /// </summary>
    [Tooltip("角色id")]
    public string characterid;


    /// <summary>
    /// Set from Data_Util in Start; the child widgets read it on every Refresh.
    /// </summary>
    [HideInInspector]
    public Data_Character characterdata;

    /// <summary>
    /// Includes inactive children, so hidden checks are still refreshed and can show themselves
    /// again.
    /// </summary>
    UpcheckBase[] checkList;

    UICharacters charsMan;

    GameObject beSelectedMark;

    bool lastSelected = false;

    void Start()
    {
        // Order matters: the mark and check list must exist before GetCharacterData toggles the
        // mark and Refreshui walks the list. The data must also be loaded before any check reads
        // it.
        GetUpdateBasees();

        GetCharacterData();
        Refreshui();


    }

    /// <summary>
    /// 更具角色的id拿到角色的数据
    /// </summary>
    void GetCharacterData()
    {
        characterdata = Data_Util.GetCharacter(characterid);

        // characterid must not be null here, since Equals is called on it.
        if (characterid.Equals(PlayerSystem.Instance.curCharacterID))
        {
            lastSelected = true;
            if (beSelectedMark != null)
            {
                beSelectedMark.SetActive(true);
            }
        }
        else
        {
            lastSelected = false;
            if (beSelectedMark != null)
            {
                beSelectedMark.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Null entries, including destroyed ones, are skipped.
    /// </summary>
    [ContextMenu("refresh ui")]
    /// <summary>
    /// 刷新ui
    /// </summary>
    public void Refreshui()
    {
        for (int i = 0; i < checkList.Length; i++)
        {
            var v = checkList[i];
            if (v == null)
            {
                continue;
            }
            v.Refresh(this);
        }
    }

    void Update()
    {
        bool curCharSelected = PlayerSystem.Instance.curCharacterID == characterid;


        // The mark is toggled only when the selection flips.
        if (lastSelected != curCharSelected && beSelectedMark != null)
        {
            beSelectedMark.SetActive(curCharSelected);
        }

        lastSelected = curCharSelected;



    }

    /// <summary>
    /// 获取需要刷新ui的控件
    /// </summary>
    void GetUpdateBasees()
    {
        var usedS = transform.Find("USED");
        if (usedS != null)
        {
            beSelectedMark = usedS.gameObject;
        }


        // Also picks up an UpcheckBase on this object itself.
        checkList = base.gameObject.GetComponentsInChildren<UpcheckBase>(true);
    }


    void OnDestroy()
    {
        if (characterdata != null)
        {
            characterdata.Save();
        }
    }
}
