/*
 * Draws a rider's level as lit and grey point icons and plays a level-up flash. When Refresh runs
 * within half a second of a click on UIUpgradbtn_rider and the level has risen since the previous
 * refresh, the two light effects found in Start are restarted and moved under the newly lit
 * points. lastPointNum carries the level from one refresh to the next for that comparison.
 */
using UnityEngine;

public class UIRiderSkillBar : UpcheckBase_rider
{
    public GameObject[] go_point;
    public GameObject[] go_bgPoint;

    public GameObject UpdateEff1;
    public GameObject UpdateEff2;

    /// <summary>
    /// 升级满了以后显示的
    /// </summary>
    [Tooltip("技能Full的gameObject")]
    public GameObject full_go;

    public void Start()
    {
        UpdateEff1 = GameObject.Find("UILight1");
        UpdateEff2 = GameObject.Find("UILight2");
    }

     /// <summary>
     /// Holds the level seen by the previous Refresh. It starts at 0, so the first refresh after a
     /// click can also count as a rise.
     /// </summary>
     int lastPointNum = 0;

    public override void Refresh(UIupgrade_rider p)
    {
        var bar = go_point;
        var barbg = go_bgPoint;


        var data = p.rideData;


        if (bar != null && barbg != null)
        {
            // Levels are used as they are. For example, curLv 3 lights points 0 to 2, and maxLv 5
            // shows slots 0 to 4.
            int lv = data.curLv;
            int maxlv = data.maxLv;


            // Unlike the character bars, this bar never searches for a child named "full"; an
            // empty field just skips the marker.
            if (full_go != null)
            {
                GameUlti.TrySetActive(full_go, lv == maxlv);
            }

            for (int i = 0; i < bar.Length; i++)
            {

                bar[i].SetActive(lv > i);

                // PressTime starts at -1, so this fires only after a real click and only for 0.5
                // seconds after it.
                if (UIUpgradbtn_rider.PressTime > 0 && UIUpgradbtn_rider.PressTime + 0.5f > Time.time)
                {
                    // Every lit point passes lv > i, so the effects are moved point by point and
                    // end up under the last one. For example, lastPointNum 2 and lv 3 leaves them
                    // under bar[2].
                    if (lv > lastPointNum && lv > i)
                    {

                        var go = bar[i];
                        Debug.Log(go.transform.position);
                        // Switches the effect off and on again so it starts over from its enabled
                        // state.
                        UpdateEff1.SetActive(false);
                        UpdateEff1.SetActive(true);

                        UpdateEff1.transform.parent = go.transform;
                        // A local offset of -20 places the effects below the point.
                        UpdateEff1.transform.localPosition = new Vector3(0f,-20,0f);

                        UpdateEff2.transform.parent = go.transform;
                        UpdateEff2.transform.localPosition = new Vector3(0f, -20, 0f);
                    }
                }
            }

            for (int i = 0; i < barbg.Length; i++)
            {
                barbg[i].SetActive(maxlv > i);

                // Repeats the same effect placement while walking the background slots, indexing
                // bar with the slot index.
                if (UIUpgradbtn_rider.PressTime > 0 && UIUpgradbtn_rider.PressTime + 0.5f > Time.time)
                {
                    if (lv > lastPointNum && lv > i)
                    {

                        var go = bar[i];
                        Debug.Log(go.transform.position);
                        UpdateEff1.SetActive(false);
                        UpdateEff1.SetActive(true);

                        UpdateEff1.transform.parent = go.transform;
                        UpdateEff1.transform.localPosition = new Vector3(0f,-20,0f);

                        UpdateEff2.transform.parent = go.transform;
                        UpdateEff2.transform.localPosition = new Vector3(0f, -20, 0f);
                    }
                }
            }
            // Stored after both loops, so both loops compare against the previous level.
            lastPointNum = lv;

        }
    }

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
