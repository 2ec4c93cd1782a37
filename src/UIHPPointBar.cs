/*
 * Draws a character's health as a row of point icons on a UIupgrade1 card. Refresh reads the
 * card's character data, lights one yellow point per health level above the first, shows one grey
 * slot per reachable level, and shows the full marker at the cap. The point arrays come from the
 * inspector or from the "get assets" menu command, which expects children "1" to "5" and
 * "GameObject/1 (1)" to "GameObject/5 (1)".
 */
using UnityEngine;

/// <summary>
/// Ui血量点控件
/// </summary>
public class UIHPPointBar : UpcheckBase
{

    //血是1号技能
    const int skillid = 1;

    //亮的黄色的点
    public GameObject[] go_point;

    //未点亮的时候显示的灰
    public GameObject[] go_bgPoint;

    //升级增加的特效
    public GameObject UpdateEff1;
    public GameObject UpdateEff2;

    /// <summary>
    /// 升级升满的时候显示这个gameobject
    /// </summary>
    [Tooltip("升级升满的提示")]
    public GameObject full_go;


    /// <summary>
    /// Overwrites any inspector value with the scene objects named UILight1 and UILight2.
    /// </summary>
    public void Start()
    {
        UpdateEff1 = GameObject.Find("UILight1");
        UpdateEff2 = GameObject.Find("UILight2");
    }


    int lastPointNum = 0;

    public override void Refresh(UIupgrade1 p)
    {
        // If the full marker is left empty in the inspector, a child named "full" is used instead;
        // once found, it is kept.
        if (full_go == null)
        {
            var fullTr = transform.Find("full");
            if (fullTr)
            {
                full_go = fullTr.gameObject;
            }
        }

        var bar = go_point;
        var barbg = go_bgPoint;


        var data = p.characterdata;


        // Unless both arrays are set, nothing is drawn, including the full marker.
        if (bar != null && barbg != null)
        {
            // hp and maxHp are shifted down by one, so the first health point is never drawn. For
            // example, hp 3 of maxHp 5 gives lv 2 and maxlv 4, lighting points 0 and 1 and showing
            // slots 0 to 3.
            int lv = data.hp - 1;
            int maxlv = data.maxHp - 1;

            // The marker is on exactly when hp equals maxHp.
            GameUlti.TrySetActive(full_go, lv == maxlv);

            for (int i = 0; i < bar.Length; i++)
            {

                bar[i].SetActive(lv > i);
            }

            for (int i = 0; i < barbg.Length; i++)
            {
                barbg[i].SetActive(maxlv > i);
            }
            lastPointNum = lv;

        }
    }



    /// <summary>
    /// Editor helper that throws if any of the ten children is missing, because .gameObject is read
    /// directly on each Find result.
    /// </summary>
    [ContextMenu("get assets")]
    void GetPoints()
    {
        go_point = new GameObject[5];
        go_point[0] = transform.Find("1").gameObject;
        go_point[1] = transform.Find("2").gameObject;
        go_point[2] = transform.Find("3").gameObject;
        go_point[3] = transform.Find("4").gameObject;
        go_point[4] = transform.Find("5").gameObject;

        go_bgPoint = new GameObject[5];
        go_bgPoint[0] = transform.Find("GameObject/1 (1)").gameObject;
        go_bgPoint[1] = transform.Find("GameObject/2 (1)").gameObject;
        go_bgPoint[2] = transform.Find("GameObject/3 (1)").gameObject;
        go_bgPoint[3] = transform.Find("GameObject/4 (1)").gameObject;
        go_bgPoint[4] = transform.Find("GameObject/5 (1)").gameObject;
    }
}
