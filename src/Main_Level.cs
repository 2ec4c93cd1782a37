/*
 * On start, opens the main-menu panels requested through Global flags, then clears all three flags
 * so each acts only once. needShowNextLevel also opens the level map and simulates a click on the
 * next level's PressLevel.
 */
using UnityEngine;

/// <summary>
/// 主界面：进入时读取并清除关卡留下的Global标记
/// </summary>
public class Main_Level : MonoBehaviour
{
    [Tooltip("升级界面")]
    public GameObject upgrade;

    [Tooltip("关卡地图")]
    public GameObject levelModel;

    void Start()
    {
        if (GameUlti.IsClasicOpen())
        {
            Data_record.Instance.HasTipClassicOpenMainlevel = true;
        }
        if (Global.needOpenUpgrade)
        {
            upgrade.SetActive(true);
        }
        if (Global.needShowLevelModel || Global.needShowNextLevel)
        {
            levelModel.SetActive(true);
        }
        if (Global.needShowNextLevel)
        {
            ShowNextLevel();
        }
        Global.needOpenUpgrade = false;
        Global.needShowLevelModel = false;
        Global.needShowNextLevel = false;
    }

    /// <summary>
    /// 打开上次所打关卡的下一关的任务卡
    /// </summary>
    void ShowNextLevel()
    {
        string next = null;
        // Only names L0 through L17 match, so L3 leads to L4. An unmatched name leaves next null,
        // and Equals(null) is false, so nothing is clicked.
        for (int i = 0; i < 18; i++)
        {
            if (("L" + i).Equals(Global.lastBattleLevelName))
            {
                next = "L" + (i + 1);
            }
        }
        foreach (PressLevel press in FindObjectsOfType<PressLevel>())
        {
            if (press.sceneName.Equals(next))
            {
                press.OnClick();
            }
        }
    }
}
