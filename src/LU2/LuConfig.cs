/*
 * LuGameConfig keeps the speed settings for one 1000-unit line parsed from text fields.
 * SingleWJLuData describes one section of a line: its span, its allowed types and difficulties,
 * and its forced picks by count. It chooses Lu2Data from the shared LuDatas table and records used
 * picks so repeats are avoided until every candidate has been used.
 */
using UnityEngine;
using System.Collections.Generic;
using LU2;
namespace LU2
{
    public class LuGameConfig
    {
        public int lineIndex;
        public float stoneDens;
        public float[] gameSpeed;
        public float spideTime;

        public int speedStartDis { get { return (lineIndex - 1) * 1000; } }

        public int speedEndDis { get { return lineIndex * 1000; } }

        public void SetLineIndex(string p)
        {
            lineIndex = int.Parse(p);
        }

        public void SetStroneDens(string p)
        {
            // The invariant culture makes "0.5" parse the same way on every device locale.
            stoneDens = float.Parse(p, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Expects two values joined by ';', for example "12.5;15". Extra values are ignored, and a
        /// single value makes the second read throw.
        /// </summary>
        public void SetGameSpeed(string p)
        {
            string[] speeds = p.Split(new char[] { ';' });
            gameSpeed = new float[2];
            gameSpeed[0] = float.Parse(speeds[0], System.Globalization.CultureInfo.InvariantCulture);
            gameSpeed[1] = float.Parse(speeds[1], System.Globalization.CultureInfo.InvariantCulture);
        }

        public void SetspidTime(string p)
        {
            spideTime = float.Parse(p, System.Globalization.CultureInfo.InvariantCulture);
        }

        public bool InLu(float dist)
        {
            return dist >= speedStartDis && dist < speedEndDis;
        }

        public float GetCurGameSpeed(float dist)
        {
            if (dist - speedStartDis < 600)
            {
                return gameSpeed[0];
            }
            else
            {
                return gameSpeed[1];
            }
        }
    }

    public class SingleWJLuData
    {
        public int lineIndex;

        /// <summary> 长度为自身 结尾起始</summary>
        public int selfLength;

        /// <summary> 类型 </summary>
        public LuType[] types;

        /// <summary>难度</summary>
        public int[] difficults;
        public int[] biShuaIndex;
        public int[] biShuaDiff;
        public LuType[] biShuaType;
        public int shuaCount = 0;
        public float CiGaiLv
        {
            get;
            private set;
        }
        public float startLength
        {
            get;
            private set;
        }

        /// <summary>
        /// 金币数量
        /// </summary>
        public int jinbiNum;
        int kongDens;
        /// <summary>
        /// Scales kongDens by 10, so 3 gives 30.
        /// </summary>
        public int GetRandomKongBaiJuLi()
        {
            return kongDens * 10;
        }
        public void SetJinbiNum(string p)
        {
            if (!string.IsNullOrEmpty(p))
            {
                jinbiNum = int.Parse(p);
            }
            else
            {
                jinbiNum = 0;
            }
        }
        /// <summary>
        /// Each ';' entry reads "&lt;index&gt;_&lt;LuType name&gt;&lt;one-digit difficulty&gt;", so
        /// "4_X2" forces type X at difficulty 2 when shuaCount is 4. An empty string leaves the
        /// arrays null, which GetRandomLu2 checks.
        /// </summary>
        public void SetBiShua(string p)
        {
            if (!string.IsNullOrEmpty(p))
            {
                string[] entries = p.Split(';');
                biShuaIndex = new int[entries.Length];
                biShuaType = new LuType[entries.Length];
                biShuaDiff = new int[entries.Length];
                for (int i = 0; i < entries.Length; i++)
                {
                    string[] parts = entries[i].Split('_');
                    biShuaIndex[i] = int.Parse(parts[0]);
                    string temp = parts[1];
                    biShuaType[i] = (LuType)System.Enum.Parse(typeof(LuType), temp.Substring(0, temp.Length - 1));
                    biShuaDiff[i] = int.Parse(temp.Substring(temp.Length - 1));
                }

            }
        }
        public void SetLineIndex(string p)
        {
            lineIndex = int.Parse(p);
        }
        /// <summary>
        /// Records used picks as candidate index times 10000 plus the type/difficulty key. It is
        /// shared across all keys.
        /// </summary>
        List<int> usedLu = new List<int>();

        public void SetKongDens(string p)
        {
            kongDens = int.Parse(p);
        }
        /// <summary>
        /// Arguments are cumulative end points within the line. With a previous end of "300" and an
        /// own end of "750", the length is 450. An empty previous end means the section starts at
        /// 0.
        /// </summary>
        public void SetSelfLength(string lastL2, string myL2)
        {
            if (string.IsNullOrEmpty(lastL2))
            {
                selfLength = int.Parse(myL2);
            }
            else
            {
                selfLength = int.Parse(myL2) - int.Parse(lastL2);
            }

        }
        public void SetStartLength(int lastL2)
        {
            startLength = (lineIndex - 1) * 1000 + lastL2;
        }

        /// <summary>
        /// Each entry is a LuType name followed by a single difficulty digit. This keeps types and
        /// difficults the same length.
        /// </summary>
        public void SetTypeDiff(string p)
        {
            string[] s = p.Split(new char[] { ';' });
            types = new LuType[s.Length];
            difficults = new int[s.Length];
            for (int i = 0; i < s.Length; i++)
            {
                string str = s[i];
                types[i] = (LuType)System.Enum.Parse(typeof(LuType), str.Substring(0, str.Length - 1));
                difficults[i] = int.Parse(str.Substring(str.Length - 1));
            }
        }
        public bool CanCreate(float length)
        {
            return length >= startLength && length < startLength + selfLength;
        }
        Lu2Data GetTargetLuData(int randomIndex)
        {
            int targetDifficut = difficults[randomIndex];
            LuType _targetType = types[randomIndex];
            return GetTargetLuData(targetDifficut, _targetType);
        }
        Lu2Data GetTargetLuData(int diff, LuType luty)
        {
            LuDatas luData = Data_Util.GetLuDatas();
            // Type 3 with difficulty 2 gives key 302. Difficulties must stay below 100 for keys to
            // stay distinct.
            int key = 100 * ((int)luty) + diff;
            if (luData.dataDic2.ContainsKey(key))
            {
                List<Lu2Data> lus2 = luData.dataDic2[key];
                int targetSingleIndex = UnityEngine.Random.Range(0, lus2.Count);
                // Index 5 of key 302 is stored as 50302.
                int tempAddedKey = targetSingleIndex * 10000 + key;
                if (!usedLu.Contains(tempAddedKey))
                {
                    usedLu.Add(tempAddedKey);
                    return lus2[targetSingleIndex];
                }
                // If the random pick was already used, takes the lowest unused index instead.
                for (int i = 0; i < lus2.Count; i++)
                {
                    int scanKey = i * 10000 + key;
                    if (usedLu.Contains(scanKey))
                    {
                        continue;
                    }
                    else
                    {
                        usedLu.Add(scanKey);
                        return lus2[i];
                    }
                }
                Debug.LogWarning(string.Format("路刷光了，清空记录，,难度：{0},类型：{1}", diff, luty.ToString()));
                // Once every candidate of this key is used, the whole record is cleared, including
                // other keys, and a random candidate is returned.
                usedLu.Clear();
                if (lus2.Count != 0)
                {
                    int resetIndex = UnityEngine.Random.Range(0, lus2.Count);
                    return lus2[resetIndex];
                }
            }
            else
            {
                Debug.LogError("没有找到符合条件的路 难度:" + diff + "类型:" + luty.ToString());
            }
            // Fallback for a missing key or an empty list: returns the first entry that dataDic
            // enumerates, or null if it is empty.
            foreach (Lu2Data dd in luData.dataDic.Values)
            {
                return dd;
            }
            return null;
        }
        public Lu2Data GetRandomLu2()
        {
            // A forced pick whose index equals shuaCount takes precedence over the random choice.
            // shuaCount is not changed here.
            if (biShuaIndex != null)
            {
                for (int i = 0; i < biShuaIndex.Length; i++)
                {
                    if (biShuaIndex[i] == shuaCount)
                    {
                        return GetTargetLuData(biShuaDiff[i], biShuaType[i]);
                    }
                }
            }

            int randomIndex = UnityEngine.Random.Range(0, difficults.Length);
            return GetTargetLuData(randomIndex);
        }

        public Lu2Data GetRandomLuNotLong()
        {
            // Every index of types is allowed, so this is a plain random pick without forced
            // picks. It returns null only when types is empty.
            List<int> allowIndexs = new List<int>();//允许的index列成
            for (int i = 0; i < types.Length; i++)
            {
                allowIndexs.Add(i);
            }
            if (allowIndexs.Count == 0)
            {
                return null;
            }
            else
            {
                int index = UnityEngine.Random.Range(0, allowIndexs.Count);
                return GetTargetLuData(index);
            }
        }
        public bool NeedCreateGoldBorn()
        {
            // True only before the first pick and when the section has coins.
            return jinbiNum != 0 && this.shuaCount == 0;
        }

        internal void SetCiGaiLv(string strCiGaiLv1)
        {
            CiGaiLv = float.Parse(strCiGaiLv1, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
