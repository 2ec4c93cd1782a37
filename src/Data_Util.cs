/*
 * Loads each config table from Resources/data the first time a lookup of its kind is made, then
 * keeps it in a static cache for the rest of the process. Rows whose type column names a known
 * subclass become that subclass; other types are logged and dropped. Loading characters also
 * brings in copy entries and lock conditions, and loading levels runs each level's saved-progress
 * load and the unlock check. Loading capsules also builds the cumulative weight arrays for the
 * high and low pools. Null or unknown ids return null.
 */
using System.Collections.Generic;
using LU2;
using UnityEngine;

/// <summary>
/// 配置表的访问入口，表在 Resources/data/ 下（csv，第一行是表头）
/// </summary>
public static class Data_Util
{
    /// <summary>
    /// 成就的id
    /// </summary>
    public static string[] ChengJiuIDs = { "1", "2", "3" };

    static Dictionary<string, Data_StarCond> starConds;
    static Dictionary<string, Data_LevelData> levels;
    static List<Data_LevelData> levelList;
    static Dictionary<string, Data_LockCond> lockConds;
    static Dictionary<string, Data_Character> characters;
    static Dictionary<string, Data_Ride> rides;
    static Dictionary<string, Data_egg> eggs;
    static Dictionary<string, Data_Niudan> niudans;
    /// <summary>
    /// Parallel arrays: gaoNiudanIDs[i] pairs with the running weight total gaoNiudanQuanzhong[i],
    /// and the di arrays pair the same way.
    /// </summary>
    static string[] gaoNiudanIDs;
    static int[] gaoNiudanQuanzhong;
    static string[] diNiudanIDs;
    static int[] diNiudanQuanzhong;
    static LuDatas luDatas;
    static WJData wjData;

    /// <summary>
    /// 读一张表，跳过表头和空行，每行按,分开
    /// </summary>
    internal static List<string[]> LoadTable(string path)
    {
        List<string[]> rows = new List<string[]>();
        TextAsset ta = Resources.Load<TextAsset>(path);
        if (ta == null)
        {
            Debug.LogError("没有找到资源：" + path);
            return rows;
        }
        // Splitting on both '\n' and '\r' leaves empty entries in CRLF files, and the empty check
        // skips them. The header is assumed to be the first entry.
        string[] lines = ta.text.Split(new char[] { '\n', '\r' });
        for (int i = 1; i < lines.Length; i++)
        {
            if (string.IsNullOrEmpty(lines[i]))
            {
                continue;
            }
            string[] row = lines[i].Split(',');
            // Rows whose first cell is empty, such as ",,,", are dropped as well.
            if (!string.IsNullOrEmpty(row[0]))
            {
                rows.Add(row);
            }
        }
        return rows;
    }

    /// <summary>
    /// A null id returns null instead of throwing, which lets GetNiudan(null) be used only to
    /// trigger loading.
    /// </summary>
    static T Find<T>(Dictionary<string, T> dic, string id) where T : class
    {
        T res;
        if (id != null && dic.TryGetValue(id, out res))
        {
            return res;
        }
        return null;
    }

    public static Data_StarCond GetStarCond(string id)
    {
        if (starConds == null)
        {
            starConds = new Dictionary<string, Data_StarCond>();
            foreach (string[] p in LoadTable("data/starcond"))
            {
                Data_StarCond cond = null;
                switch (p[3])
                {
                    case "NitKilled": cond = new Data_StarCond_NitKilled(p); break;
                    case "FirefliesCollect": cond = new Data_StarCond_FirefliesCollect(p); break;
                    case "SpriteCollect": cond = new Data_StarCond_SpriteCollect(p); break;
                    case "FullHealth": cond = new Data_StarCond_FullHealth(p); break;
                    case "NoDamage": cond = new Data_StarCond_NoDamage(p); break;
                    case "CollectEnergy": cond = new Data_StarCond_CollectEnergy(p); break;
                    default: Debug.LogError("关卡条件类型不对:" + p[3]); break;
                }
                if (cond != null)
                {
                    // A later row with the same id replaces the earlier one.
                    starConds[cond.id] = cond;
                }
            }
        }
        return Find(starConds, id);
    }

    /// <summary>
    /// 关卡数据 L0..L18，不认识的id返回null
    /// </summary>
    public static Data_LevelData GetLevelData(string id)
    {
        if (levels == null)
        {
            levels = new Dictionary<string, Data_LevelData>();
            levelList = new List<Data_LevelData>();
            foreach (string[] p in LoadTable("data/level"))
            {
                Data_LevelData level = new Data_LevelData(p);
                levels[level.id] = level;
                levelList.Add(level);
            }
            // Every level is constructed and registered before any Load or the unlock check runs,
            // so a lookup of another level from them can find it.
            for (int i = 0; i < levelList.Count; i++)
            {
                levelList[i].Load();
            }
            Data_LevelData.CheckUnLock();
        }
        return Find(levels, id);
    }

    /// <summary>
    /// 所有关卡得到过的星星
    /// </summary>
    public static int GetTotalStarNum()
    {
        // This call only forces the level table to load; the "L0" result is not used.
        GetLevelData("L0");
        int res = 0;
        for (int i = 0; i < levelList.Count; i++)
        {
            res += levelList[i].MaxFinishNum;
        }
        return res;
    }

    internal static Data_LockCond GetLockCond(string id)
    {
        if (lockConds == null)
        {
            lockConds = new Dictionary<string, Data_LockCond>();
            foreach (string[] p in LoadTable("data/lockcond"))
            {
                Data_LockCond cond = null;
                switch (p[3])
                {
                    case "Money": cond = new Data_LockCond_Money(p); break;
                    case "CommonLevel": cond = new Data_LockCond_CommonLevel(p); break;
                    case "GetGold": cond = new Data_LockCond_GetGold(p); break;
                    case "GetAllSprite": cond = new Data_LockCond_GetAllSprite(p); break;
                    case "GetSingleLevelSprite": cond = new Data_LockCond_GetSingleLevelSprite(p); break;
                    case "GetEndlessSprite": cond = new Data_LockCond_GetEndlessSprite(p); break;
                    default: Debug.LogError("角色解锁条件类型不对:" + p[3]); break;
                }
                if (cond != null)
                {
                    lockConds[cond.id] = cond;
                }
            }
        }
        return Find(lockConds, id);
    }

    /// <summary>
    /// 角色 1..6；在 data/copyatt 里有复制属性的是 Data_CharacterCopy
    /// </summary>
    public static Data_Character GetCharacter(string id)
    {
        if (characters == null)
        {
            characters = new Dictionary<string, Data_Character>();
            // The copyatt table is read once, and each row belongs to the character whose id
            // matches its column 0.
            List<string[]> attRows = LoadTable("data/copyatt");
            foreach (string[] p in LoadTable("data/character"))
            {
                Data_CharacterCopy copy = null;
                foreach (string[] a in attRows)
                {
                    if (a[0] != p[0])
                    {
                        continue;
                    }
                    if (copy == null)
                    {
                        // A character with at least one copy row becomes a Data_CharacterCopy,
                        // created once and given all its rows.
                        copy = new Data_CharacterCopy(p);
                    }
                    copy.AddAtt(new Data_CopyAtt(a, copy));
                }
                // Characters are keyed by column 0 of their row, so a duplicate id replaces the
                // earlier character.
                characters[p[0]] = copy != null ? copy : new Data_Character(p);
            }
            // 复制的属性要等被复制的角色都读好了再算
            foreach (Data_Character c in characters.Values)
            {
                c.RefreshAtt();
            }
        }
        return Find(characters, id);
    }

    /// <summary>
    /// 坐骑 1..3
    /// </summary>
    public static Data_Ride GetRide(string id)
    {
        if (rides == null)
        {
            rides = new Dictionary<string, Data_Ride>();
            foreach (string[] p in LoadTable("data/ride"))
            {
                Data_Ride ride = new Data_Ride(p);
                rides[ride.id] = ride;
            }
        }
        return Find(rides, id);
    }

    public static Data_egg GetEgg(string id)
    {
        if (eggs == null)
        {
            eggs = new Dictionary<string, Data_egg>();
            foreach (string[] p in LoadTable("data/egg"))
            {
                Data_egg egg = new Data_egg(p);
                eggs[egg.id] = egg;
            }
        }
        return Find(eggs, id);
    }

    public static Data_Niudan GetNiudan(string id)
    {
        if (niudans == null)
        {
            niudans = new Dictionary<string, Data_Niudan>();
            List<string> gaoIds = new List<string>();
            List<int> gaoWeights = new List<int>();
            List<string> diIds = new List<string>();
            List<int> diWeights = new List<int>();
            foreach (string[] p in LoadTable("data/niudan"))
            {
                Data_Niudan niudan = new Data_Niudan(p);
                niudans[niudan.id] = niudan;
                if (niudan.gaoWeight > 0)
                {
                    gaoIds.Add(niudan.id);
                    // For high weights 5, 0 and 3 on prizes a, b and c, the ids are [a, c] and the
                    // cumulative weights are [5, 8]. Zero-weight prizes are left out of that pool.
                    gaoWeights.Add((gaoWeights.Count > 0 ? gaoWeights[gaoWeights.Count - 1] : 0) + niudan.gaoWeight);
                }
                if (niudan.diWeight > 0)
                {
                    diIds.Add(niudan.id);
                    diWeights.Add((diWeights.Count > 0 ? diWeights[diWeights.Count - 1] : 0) + niudan.diWeight);
                }
            }
            gaoNiudanIDs = gaoIds.ToArray();
            gaoNiudanQuanzhong = gaoWeights.ToArray();
            diNiudanIDs = diIds.ToArray();
            diNiudanQuanzhong = diWeights.ToArray();
        }
        return Find(niudans, id);
    }

    /// <summary>
    /// 高奖池（每5次抽一次）
    /// </summary>
    public static string[] GetGaoNiudanIDs()
    {
        // Passing null loads the capsule table if needed and finds nothing; only the loading
        // matters.
        GetNiudan(null);
        return gaoNiudanIDs;
    }

    /// <summary>
    /// 高奖池的累计权重，最后一个是总权重
    /// </summary>
    public static int[] GetGaoNiudan_quanzhong()
    {
        GetNiudan(null);
        return gaoNiudanQuanzhong;
    }

    public static string[] GetDiNiudanIDs()
    {
        GetNiudan(null);
        return diNiudanIDs;
    }

    public static int[] GetDiNiudan_quanzhong()
    {
        GetNiudan(null);
        return diNiudanQuanzhong;
    }

    public static LuDatas GetLuDatas()
    {
        if (luDatas == null)
        {
            luDatas = new LuDatas();
            // Created and loaded on the first call, then reused by later calls.
            luDatas.LoadFromJson();
        }
        return luDatas;
    }

    public static WJData GetWJData()
    {
        if (wjData == null)
        {
            wjData = new WJData();
            // Created and loaded on the first call, then reused by later calls.
            wjData.Load();
        }
        return wjData;
    }
}
