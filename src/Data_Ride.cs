/*
 * Describes one ride's upgrade path, parsed from a config row of id, name and cost string. The
 * current level is kept in PlayerPrefs under "ride_" plus id plus "_curLv". The cost string holds
 * one ';' segment per level, and each segment is made of "type:amount" pairs joined by '-'.
 * LevelUp checks every cost for the current level, pays each one, and raises the level once the
 * last payment calls back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class Data_Ride
{
    public const string SAVE_KEY_START_ = "ride_";

    public Data_Ride(string[] p)
    {
        curLv = 0;
        int index = 0;
        // id must be set before KEY_curLv is read, since that key is built from it.
        id = p[index++];
        name = p[index++];
        lvCostStr = p[index++];

        //加载等级
        if (PlayerPrefs.HasKey(KEY_curLv))
        {
            curLv = PlayerPrefs.GetInt(KEY_curLv);
        }
        // For "1:100-2:5;1:200" maxLv is 2: level 0 costs 100 of type 1 and 5 of type 2, and level
        // 1 costs 200 of type 1.
        maxLv = lvCostStr.Split(';').Length;
    }

    public string GetSaveKey()
    {
        return SAVE_KEY_START_ + id;
    }


    #region 属性

    public string id { get; private set; }
    public string name { get; private set; }
    public string lvCostStr { get; private set; }
    public int curLv { get; private set; }

    private string KEY_curLv
    {
        get { return GetSaveKey() + "_curLv"; }
    }
    public int maxLv { get; private set; }
    #endregion

    /// <summary>
    /// Affordability of every cost is checked before anything is paid, so a shortfall pays nothing.
    /// Only the final PayMoney gets the callback, so curLv rises and is saved once, and onfinish
    /// runs after that.
    /// </summary>
    public void LevelUp(Action onfinish)
    {
        if (curLv >= maxLv)
        {
            Debug.LogError("ride level已经是最高了:" + id);
            return;
        }
        Action act = ()=>{ 
            curLv++;
            PlayerPrefs.SetInt(KEY_curLv, curLv);

            if (onfinish != null)
            {
                onfinish();
            }
        };

        var costtypelist = GetLevelUpCostType();
        var costnumlist = GetLevelUpCostNum();
        bool enough = true;
        for (int i = 0; i < costtypelist.Count; i++)
        {
            var curtype = costtypelist[i];
            var curnum = costnumlist[i];
            if(!PlayerSystem.Instance.EnoughMoney(curtype, curnum))
            {
                enough = false;
                break;
            }
        }
        if (enough)
        {
            for (int i = 0; i < costtypelist.Count; i++)
            {
                var curtype = costtypelist[i];
                var curnum = costnumlist[i];
                PlayerSystem.Instance.PayMoney(curtype,curnum, i == costtypelist.Count - 1 ? act : null, null); 
            }
        }
       
    }
    /// <summary>
    /// 获取当前等级的升级花费
    /// </summary>
    /// <returns></returns>
    public string GetLevelUpCost()
    {
        // At maxLv no segment remains, so this returns empty and both cost lists come back empty.
        var costs = lvCostStr.Split(';');
        if (costs.Length>curLv)
        {
            return costs[curLv];
        }
        return string.Empty;
    }

    public List<int> GetLevelUpCostType()
    {
        var reslist = new List<int>();
        var cost = GetLevelUpCost();
        if (!string.IsNullOrEmpty(cost))
        {
            foreach (var item in cost.Split('-'))
            {
                if (!string.IsNullOrEmpty(item))
                {
                    // Types and amounts come from the same split, so both lists share index order,
                    // which LevelUp and CostEnough rely on.
                    reslist.Add(int.Parse(item.Split(':')[0]));
                }              
            }
        }
        return reslist;
    }

    public List<int> GetLevelUpCostNum()
    {
        var reslist = new List<int>();
        var cost = GetLevelUpCost();
        if (!string.IsNullOrEmpty(cost))
        {
            foreach (var item in cost.Split('-'))
            {
                if (!string.IsNullOrEmpty(item))
                {
                    reslist.Add(int.Parse(item.Split(':')[1]));
                }
            }
        }
        return reslist;
    }

    /// <summary>
    /// 检查开销是否足够
    /// </summary>
    /// <returns></returns>
    public bool CostEnough()
    {
        var costtypes = GetLevelUpCostType();
        var costnums = GetLevelUpCostNum();
        for (int i = 0; i < costtypes.Count; i++)
        {
            var esnough = PlayerSystem.Instance.EnoughMoney(costtypes[i], costnums[i]);
            if (!esnough)
            {
                return false;
            }
        }
        return true;
    }
}
