/*
 * Spawns one of three prop prefabs far above the player each time the player climbs higher than
 * the last spawn point. Start waits until Data_RecordLevel exists and has its start point set,
 * then uses that point as the first height to beat. Until then lastPos is Vector3.zero. Update
 * compares the player's height with lastPos every frame and does nothing while UIJump.IsCongci is
 * set. CreateBug raises lastPos only when a prop is actually placed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class BugCreater : MonoBehaviour
{
    public List<GameObject> bugs = new List<GameObject>();
    
    IEnumerator Start()
    {
        while (Data_RecordLevel.Instance == null || !Data_RecordLevel.Instance.isSetStartPoint)
        {
            yield return null;
        }
        lastPos= Data_RecordLevel.Instance.StartPoint;

    }
    Vector3 lastPos;
    void Update()
    {
        if(UIJump.IsCongci)
        {
            return;
        }
        GameObject me = GameUlti.GetMeInLevel();
        if (me)
        {
            Vector3 currentPos = me.transform.position;
            // While the player stays above lastPos and no prop is placed, this branch runs again
            // on every frame.
            if (currentPos.y > lastPos.y)
            {
                Vector3 createpos = currentPos;
                // The offset is 1100 to 1500 scaled by 1.9607843, so props appear about 2157 to
                // 2941 units above the player.
                createpos.y += Random.Range(1100f, 1500f) * 1.9607843f;
                CreateBug(createpos);
            }
        }
    }

    void CreateBug(Vector3 createPos)
    {
        string path = "3_Prop/DaoJu/";
        // The integer overload excludes the upper bound, so randomV is 0 to 98. Each of the three
        // branches covers 33 values, so one prefab is always chosen and levelString is never left
        // empty.
        int randomV = Random.Range(0, 99);

        string levelString=string.Empty;
        if (randomV < 33)
        {
            path += "buger1";
            levelString = "L3";//虫子 关卡
        }
        else if (randomV < 66)
        {
            path += "bee";
            levelString = "L15";//蜜蜂 关卡
        }
        else if (randomV < 99)
        {
            path += "chan";
            levelString = "L8";//蝉  关卡
        }

        Data_LevelData ldata = Data_Util.GetLevelData(levelString);
        // A prop spawns only after its linked level has been finished at least once. Otherwise
        // lastPos stays where it was.
        if (ldata.FinishCount > 0)
        {
            GameObject prefab = Resources.Load<GameObject>(path);
            if (prefab)
            {
                GameObject go = Instantiate(prefab);
                go.name = go.name.Replace("(Clone)", createPos.ToString());
                // Moving lastPos to the spawn height means the next prop waits until the player
                // climbs past this one.
                go.transform.position = lastPos = createPos;
                go.transform.rotation = Quaternion.identity;
                Debug.Log(string.Format("<color=red> ToolSpawner:{0},createpos pos:{1} </color>", go.name, createPos));

                BugMove bugmove = go.GetComponent<BugMove>();
                if (bugmove != null && bugmove.enabled == false)
                {
                    bugmove.enabled = true;
                }
            }
            else
            {
                Debug.LogError("not find prefab:" + path);
            }
        }
    }


}
