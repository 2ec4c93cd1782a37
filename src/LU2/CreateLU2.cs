/*
 * Builds the endless tunnel upward from the level's start point by adding segment GameObjects at
 * nextCreatePos and destroying the ones the player has passed. Start loads the WJData band table
 * and lays a 40-unit empty lead-in, and only after that does Update begin building. Every fifth
 * frame, Update adds one segment when too little tunnel is built ahead and removes at most one old
 * segment. CreateLu2 puts one bonus segment at each new thousand-unit mark of game length;
 * otherwise it adds a normal segment and a gap from the current band. Distances are stored in
 * scene units and become game length when multiplied by 0.51.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LU2;

namespace LU2
{
    // 隊道生成：奖励关

    public class CreateLU2 : MonoBehaviour
    {
        // 临时静态变量
        static List<LuInstanceData> luInstList = new List<LuInstanceData>();
        // 奖励关Lu索引
        static List<int> jiangliLuIndex = new List<int>();
        //  已经经过的奖励关

        static List<int> jiangliShengChengRecord = new List<int>();
        /// <summary>
        /// Cached start, end and length triples of bonus segments, filled incrementally by
        /// GetJiangLiLuRecord.
        /// </summary>
        static List<float[]> jiangliRecord_ = new List<float[]>();

        public CreateLU2()
        {
            // Static fields keep their values from one instance to the next, so they are reset
            // here and again in OnDestroy.
            ClearStatic();
        }

        void OnDestroy()
        {
            Data_Record2 r = Data_Record2.Load();
            // The record is given this same list object, so Save has to run before ClearStatic
            // empties it.
            r.jiangliguan_endless = jiangliShengChengRecord;
            r.Save();
            ClearStatic();
        }

        // 清楚一些临时静态变量
        void ClearStatic()
        {
            luInstList.Clear();
            deleteCheckinstance = 0;
            jiangliLuIndex.Clear();
            jiangliShengChengRecord.Clear();
            jiangliRecord_.Clear();
            lastjiangliCount = 0;
        }

        LuDatas ludatas = new LuDatas();

        /// <summary>
        /// Index of the oldest segment that has not been destroyed. Every entry below it has
        /// already been destroyed, and the value equals luInstList.Count once all have been.
        /// </summary>
        static int deleteCheckinstance = 0;
        /// <summary>
        /// Number of bonus entries already copied into jiangliRecord_.
        /// </summary>
        static int lastjiangliCount = 0;
        WJData data = null;
        Vector3 meStartPos;
        /// <summary>
        /// World position where the next segment starts. Only its y changes after Start.
        /// </summary>
        Vector3 nextCreatePos;
        GameObject meGo = null;
        bool isFinishStart = false;

        // Use this for initialization
        IEnumerator Start()
        {
            Data_Record2 r2 = Data_Record2.Load();
            if (r2.jiangliguan_endless != null)
            {
            }

            isFinishStart = false;
            data = new WJData();
            data.Load();
            yield return null;
            nextCreatePos = meStartPos = GameUlti.GetStartPointInLevel().transform.position;

            // The first real segment starts 40 units above the start point.
            CreateEmpty(40);
            isFinishStart = true;

            this.gameObject.AddComponent<FlyEggCreater>();
        }

        // Update is called once per frame
        void Update()
        {

            // Nothing runs until Start has finished. Work happens only every fifth frame, and each
            // pass adds at most one segment.
            if (!isFinishStart || UnityEngine.Time.frameCount % 5 != 0 || null == LevelManager.Instance)
            {
                return;
            }

            float TL = NextPointUnityLength();
            int gameState = LevelManager.Instance.gameState;
            switch (gameState)
            {
                case GameState.Prepare:
                    {
                        // 生成
                        {
                            // No player is followed in this state, so building continues until 120
                            // units are laid from the start point.
                            if (TL < 120)
                            {
                                CreateLu2(NormalLuGameLength());
                            }
                        }
                    }
                    break;

                case GameState.Playing:
                    {
                        // 生成隧道
                        if (null == meGo || !meGo.activeSelf)
                        {
                            // The player is fetched again, and nothing is built on this pass.
                            meGo = GameUlti.GetMeInLevel();
                        }
                        else
                        {
                            // Keeps more than 100 units built above the player's current height.
                            if (nextCreatePos.y - meGo.transform.position.y < 100)
                            {
                                CreateLu2(NormalLuGameLength());
                            }
                        }
                    }
                    break;
                default:
                    break;
            }

            // Runs in every state, removing at most one segment per pass.
            DestroyUsedLu();
        }

        // 删除舍弃的障碍
        void DestroyUsedLu()
        {
            if (deleteCheckinstance == luInstList.Count)
            {

            }
            else
            {
                if (null != meGo && meGo.activeSelf)
                {
                    LuInstanceData ud = luInstList[deleteCheckinstance];
                    {
                        float dist = this.MeUnityLength();

                        // A segment is removed once the player is more than 20 units past its end.
                        // For example, with endDist 300 the segment goes when the player is above
                        // 320.
                        if (dist - ud.endDist > 20)
                        {
                            // Segments are removed strictly in creation order, so a segment waits
                            // until every earlier one is gone.
                            deleteCheckinstance++;
                            GameObject.Destroy(ud.go);
                            ud.go = null;
                        }
                    }
                }
            }
        }


        public void JumpTo(float gameMi)
        {
            // Converts game length to scene units. For example, 51 gives 100, and building resumes
            // at 250 units above the start point.
            float tl = gameMi / 0.51f;
            nextCreatePos = meStartPos + new Vector3(0, tl + 150, 0);

            if (deleteCheckinstance == luInstList.Count)
            {

            }
            else
            {
                LuInstanceData tt = luInstList[deleteCheckinstance];
                // Destroys every leading segment that ends before the target, stopping once the
                // list is used up.
                while (tt.endDist < tl)
                {
                    LuInstanceData ud = luInstList[deleteCheckinstance];
                    GameObject.Destroy(ud.go);
                    ud.go = null;
                    deleteCheckinstance++;
                    if (deleteCheckinstance == luInstList.Count)
                    {
                        break;
                    }
                    tt = luInstList[deleteCheckinstance];
                }
            }


        }


        void CreateLu2(float luDis)
        {
            // The cast applies before the division. For example, luDis 2450.3 gives 2450 / 1000 =
            // 2, and anything below 999.4 gives 0, which never produces a bonus.
            int km = (int)(luDis + 0.6f) / 1000;

            // Each thousand-unit mark produces one bonus segment at most. If several marks were
            // passed, only the current one is checked.
            if (km != 0 && !jiangliShengChengRecord.Contains(km))
            {
                nextCreatePos.y++;
                // The mark is recorded even if CreateJiangliLu then fails to find its template.
                jiangliShengChengRecord.Add(km);
                CreateJiangliLu();
            }
            else
            {
                // The band is chosen by the current game length, not by luDis.
                SingleWJLuData wj = data.GetWJLine(NormalLuGameLength());
                CreateWJLu(wj);
            }
        }

        void CreateEmpty(float uLength)
        {
            GameObject go = new GameObject(string.Format("{0}|empty|unity length:{1}", luInstList.Count, uLength));
            go.transform.position = nextCreatePos;
            LU2Frame lu2 = go.AddComponent<LU2Frame>();
            // LU2Frame stores a truncated int, while the record keeps the exact float length.
            lu2.unityLength = (int)uLength;
            LuInstanceData d = new LuInstanceData()
            {
                startDist = nextCreatePos.y - meStartPos.y,
                endDist = nextCreatePos.y - meStartPos.y + uLength,
                unityLength = uLength,
                go = go,
                luType = 2
            };
            luInstList.Add(d);
            nextCreatePos += new Vector3(0, uLength, 0);
            go = null;
            lu2 = null;
        }

        void CreateJiangliLu(Lu2Data p)
        {
            GameObject go = new GameObject(string.Format("{0}|jiangli|unity length:{1}|{2}", luInstList.Count, p.UnityLength, p.GetName()));
            go.transform.position = nextCreatePos;
            Lu2Prefab childComp = go.AddComponent<Lu2Prefab>();
            childComp.data = p;
            StartCoroutine(childComp.GameLoadPrefabs());

            LU2Frame lu2 = go.AddComponent<LU2Frame>();
            lu2.unityLength = p.UnityLength;
            LuInstanceData d = new LuInstanceData()
            {
                startDist = nextCreatePos.y - meStartPos.y,
                endDist = nextCreatePos.y - meStartPos.y + p.UnityLength,
                unityLength = p.UnityLength,
                go = go,
                luType = 1
            };
            // The index is taken before Add, so it equals the new entry's position.
            jiangliLuIndex.Add(luInstList.Count);
            luInstList.Add(d);
            nextCreatePos.y += p.UnityLength;

            go = null;
            lu2 = null;

        }

        void CreateJiangliLu()
        {
            LuDatas ludatas = Data_Util.GetLuDatas();
            Dictionary<string, Lu2Data> c = ludatas.dataDic;
            Lu2Data data = null;
            // Linear scan over all templates. The first one whose GetName matches is used.
            foreach (KeyValuePair<string, Lu2Data> kv in c)
            {
                string str = kv.Value.GetName();
                if (str.Equals("end200_2#89"))
                {
                    data = kv.Value;
                    break;
                }
            }


            if (data == null)
            {
                Debug.LogError("没有找到奖励关：end200_2#89");
                return;
            }


            CreateJiangliLu(data);

        }

        void CreateLu(Lu2Data p, SingleWJLuData wj)
        {
            // Used only in the object's name.
            float luDist = NormalLuGameLength();

            GameObject go = new GameObject(string.Format("{0}|normal|unity length:{1}|{2}|wj count:{3}|create length:{4}", luInstList.Count, p.UnityLength, p.GetName(), wj.shuaCount, luDist));
            go.transform.position = nextCreatePos;
            Lu2Prefab childComp = go.AddComponent<Lu2Prefab>();
            childComp.data = p;
            // Band-specific chance of keeping thorn children. Bonus segments leave this unset.
            childComp.CiGaiLv = wj.CiGaiLv;
            StartCoroutine(childComp.GameLoadPrefabs());

            // 正常隧道
            LU2Frame lu2 = go.AddComponent<LU2Frame>();
            lu2.unityLength = p.UnityLength;
            LuInstanceData d = new LuInstanceData()
            {
                startDist = nextCreatePos.y - meStartPos.y,
                endDist = nextCreatePos.y - meStartPos.y + p.UnityLength,
                unityLength = p.UnityLength,
                go = go,
                luType = 0
            };
            luInstList.Add(d);
            nextCreatePos.y += p.UnityLength;

            go = null;
            lu2 = null;


            // Counts the segments created from this band.
            wj.shuaCount++;


        }


        void CreateWJLu(SingleWJLuData p2)
        {
            // 氪金者
            if (p2.NeedCreateGoldBorn())
            {
                string path = "3_Borner/glodBorner";
                GameObject prefab = Resources.Load<GameObject>(path);
                if (null == prefab)
                {
                    Debug.LogError("没有找到:" + path);
                }
                else
                {
                    GameObject go = GameObject.Instantiate(prefab);
                    Vector3 pos = meStartPos;
                    // The gold borner is centred on the band and stretched to its length in scene
                    // units. For example, startLength 51 and selfLength 102 put it 100 + 100 = 200
                    // units up, with a y scale of 200.
                    pos.y += p2.startLength / 0.51f;
                    pos.y += 0.5f * p2.selfLength / 0.51f;
                    go.transform.position = pos;
                    Vector3 v3 = go.transform.localScale;
                    v3.y = p2.selfLength / 0.51f;
                    go.transform.localScale = v3;
                }

            }



            // Game length left in the current band. For example, a band ending at 600 with the
            // current length at 500.01 leaves 99.99.
            float remainLength = p2.startLength + p2.selfLength - NormalLuGameLength();
            if (remainLength <= 1)
            {
                Debug.LogWarning("reaminLength:" + remainLength);
                // Each 1-unit nudge raises NextPointUnityLength, and so, through the Max in
                // NormalLuGameLength, the game length rises by 0.51. Repeated calls therefore
                // advance past the band's end.
                nextCreatePos.y += 1;
                return;
            }



            Lu2Data newLu = p2.GetRandomLu2();
            // Both lengths are in game units. If the first pick is too long, one shorter pick is
            // tried; if that is still too long, no segment is placed.
            if (newLu.length > remainLength)
            {
                string str = newLu.GetName();
                newLu = p2.GetRandomLuNotLong();
                if (newLu.length > remainLength)
                {
                    newLu = null;
                }
                else
                {

                    Debug.Log(string.Format("<color=red>随机到路：{0},换个短的：{1}</color>", str, newLu.GetName()));
                }

            }

            if (newLu != null)
            {
                Debug.Log(string.Format("remain:{0},length:{1},naame:{2}", remainLength, newLu.length, newLu.GetName()));
                CreateLu(newLu, p2);
                float kongBai = p2.GetRandomKongBaiJuLi();
                // Caps the gap so that the segment plus the gap stays inside the band. For
                // example, with remain 99.99 and a segment of 100 scene units, the cap is about
                // 96.06.
                kongBai = Mathf.Min(kongBai, remainLength / 0.51f - newLu.UnityLength);
                if (kongBai > 1)
                {
                    CreateEmpty(kongBai);
                }

            }
            else
            {
                // With no segment that fits, the whole remainder of the band becomes empty space.
                CreateEmpty(remainLength / 0.51f);
            }
        }

        float MeUnityLength()
        {
            // Requires meGo to be set. DestroyUsedLu checks this before calling.
            return meGo.transform.position.y - meStartPos.y;
        }
        float NextPointUnityLength()
        {
            return nextCreatePos.y - meStartPos.y;
        }

        float NormalLuGameLength()
        {
            if (luInstList.Count != 0)
            {
                LuInstanceData p = luInstList[luInstList.Count - 1];
                // The Max covers nextCreatePos being nudged past the last entry's end by CreateLu2
                // or CreateWJLu.
                float uLength = Mathf.Max(p.endDist, NextPointUnityLength());
                for (int i = 0; i < jiangliLuIndex.Count; i++)
                {
                    LuInstanceData p2 = luInstList[jiangliLuIndex[i]];
                    if (p2.luType == 1)
                    {
                        // Bonus segments do not count toward game length. For example, an end at
                        // 1200 with one 200-unit bonus leaves 1000.
                        uLength -= p2.unityLength;
                    }
                }
                // Scene units to game length: 1000 becomes 510.01.
                uLength *= 0.51f;
                uLength += 0.01f;

                return uLength;
            }

            // Returns 0 before any segment exists.
            return 0;
        }

        public static List<float[]> GetJiangLiLuRecord()
        {
            // Copies only bonus entries added since the last call. It returns the same shared list
            // each time, so a caller holding it sees later additions, and ClearStatic empties it.
            if (lastjiangliCount != jiangliLuIndex.Count)
            {
                for (int i = lastjiangliCount; i < jiangliLuIndex.Count; i++)
                {
                    int j = jiangliLuIndex[i];
                    LuInstanceData p = luInstList[j];
                    float[] record = new float[3];
                    record[0] = p.startDist;
                    record[1] = p.endDist;
                    record[2] = p.unityLength;

                    jiangliRecord_.Add(record);
                }
                lastjiangliCount = jiangliLuIndex.Count;
            }

            return jiangliRecord_;
        }

    }
}
