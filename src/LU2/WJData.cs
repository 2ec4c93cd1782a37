/*
 * Parses the comma-separated table in Resources lu/wj into generation bands and per-row game
 * settings. Each data row yields three consecutive SingleWJLuData bands plus one LuGameConfig
 * built from the row's last three columns. GetWJLine and the Get lookups scan in load order and
 * return the first entry that accepts the distance, falling back to the last entry.
 */
using System.Collections.Generic;
using UnityEngine;
using LU2;

namespace LU2
{
    public class WJData
    {
        private List<SingleWJLuData> dataLuCreates = new List<SingleWJLuData>();
        private List<LuGameConfig> dataLuConfigs = new List<LuGameConfig>();

        /// <summary>
        /// Beyond every config the last one applies. An empty list throws, because the fallback
        /// indexes −1.
        /// </summary>
        public float GetCurSpeed(float dist)
        {
            for (int i = 0; i < dataLuConfigs.Count; i++)
            {
                if (dataLuConfigs[i].InLu(dist))
                {
                    return dataLuConfigs[i].GetCurGameSpeed(dist);
                }
            }
            return dataLuConfigs[dataLuConfigs.Count - 1].GetCurGameSpeed(dist);
        }

        public float GetStoneDens(float dist)
        {
            for (int i = 0; i < dataLuConfigs.Count; i++)
            {
                if (dataLuConfigs[i].InLu(dist))
                {
                    return dataLuConfigs[i].stoneDens;
                }
            }
            return dataLuConfigs[dataLuConfigs.Count - 1].stoneDens;
        }

        public float GetSpideTime(float dist)
        {
            for (int i = 0; i < dataLuConfigs.Count; i++)
            {
                if (dataLuConfigs[i].InLu(dist))
                {
                    return dataLuConfigs[i].spideTime;
                }
            }
            return dataLuConfigs[dataLuConfigs.Count - 1].spideTime;
        }

        public void Load()
        {
            string path = "lu/wj";
            TextAsset ta = Resources.Load<TextAsset>(path);
            if (null == ta)
            {
                Debug.LogError("没有找到资源：" + path);
                return;
            }

            string str = ta.text;

            // Splitting on both CR and LF turns each CRLF into an extra empty entry, which the
            // empty check skips.
            string[] strArray = str.Split(new char[] { '\n', '\r' });
            dataLuCreates.Clear();
            dataLuConfigs.Clear();
            // Starts at 1 to skip the header row.
            for (int i = 1; i < strArray.Length; i++)
            {
                if (!string.IsNullOrEmpty(strArray[i]))
                {
                    string[] row = strArray[i].Split(new char[] { ',' });
                    if (!string.IsNullOrEmpty(row[0]))
                    {
                        try
                        {
                            // When parsing a row throws, for example on a row with fewer than 22
                            // columns, the error is logged and loading continues with the next
                            // row.
                            LoadOneLine(row);
                        }
                        catch (System.Exception e)
                        {
                            Debug.LogError("不能解析：" + strArray[i]);
                            Debug.LogError(e.ToString());
                        }
                    }
                }
            }


        }

        /// <summary>
        /// Distances past every band reuse the final band. An empty table throws here.
        /// </summary>
        public SingleWJLuData GetWJLine(float distance)
        {
            for (int i = 0; i < dataLuCreates.Count; i++)
            {
                if (dataLuCreates[i].CanCreate(distance))
                {
                    return dataLuCreates[i];
                }
            }
            return dataLuCreates[dataLuCreates.Count - 1];
        }

        private void LoadOneLine(string[] p)
        {
            // Column order: index, first band end, three groups of type, bi, kong, jinbi and ciGai
            // separated by two more boundary columns, then stone, spit and speed, 22 columns in
            // all.
            int idx = 0;
            string index = p[idx++];
            string startL = p[idx++];
            string type0 = p[idx++];
            string bi0 = p[idx++];
            string kong0 = p[idx++];
            string jinbi0 = p[idx++];
            string ciGai0 = p[idx++];

            string duandiao1 = p[idx++];
            string type1 = p[idx++];
            string bi1 = p[idx++];
            string kong1 = p[idx++];
            string jinbi1 = p[idx++];
            string ciGai1 = p[idx++];
            string duandiao2 = p[idx++];
            string type2 = p[idx++];
            string bi2 = p[idx++];
            string kong2 = p[idx++];
            string jinbi2 = p[idx++];
            string ciGai2 = p[idx++];
            string stone = p[idx++];
            string spit = p[idx++];
            string speed = p[idx++];

            SingleWJLuData xx = new SingleWJLuData();
            SingleWJLuData x2 = new SingleWJLuData();
            SingleWJLuData x5 = new SingleWJLuData();

            xx.SetLineIndex(index);
            x2.SetLineIndex(index);
            x5.SetLineIndex(index);

            // The three bands span from nothing to startL, from startL to duandiao1, and from
            // duandiao1 to duandiao2.
            xx.SetSelfLength(string.Empty, startL);
            xx.SetTypeDiff(type0);
            xx.SetBiShua(bi0);
            xx.SetKongDens(kong0);
            xx.SetJinbiNum(jinbi0);
            xx.SetCiGaiLv(ciGai0);

            x2.SetSelfLength(startL, duandiao1);
            x2.SetTypeDiff(type1);
            x2.SetBiShua(bi1);
            x2.SetKongDens(kong1);
            x2.SetJinbiNum(jinbi1);
            x2.SetCiGaiLv(ciGai1);

            x5.SetSelfLength(duandiao1, duandiao2);
            x5.SetTypeDiff(type2);
            x5.SetBiShua(bi2);
            x5.SetKongDens(kong2);
            x5.SetJinbiNum(jinbi2);
            x5.SetCiGaiLv(ciGai2);


            // Start lengths are running sums. For example, selfLengths 100, 200 and 300 give
            // starts of 0, 100 and 300.
            xx.SetStartLength(0);
            x2.SetStartLength(xx.selfLength);
            x5.SetStartLength(x2.selfLength + xx.selfLength);

            dataLuCreates.Add(xx);
            dataLuCreates.Add(x2);
            dataLuCreates.Add(x5);



            LuGameConfig gc = new LuGameConfig();
            gc.SetGameSpeed(speed);
            gc.SetspidTime(spit);
            gc.SetStroneDens(stone);
            // Indexed by the row's first column, the same index its bands receive.
            gc.SetLineIndex(p[0]);
            this.dataLuConfigs.Add(gc);
        }
    }
}
