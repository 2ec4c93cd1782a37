/*
 * Keeps seven item counts in memory and mirrors each one to PlayerPrefs as soon as its property is
 * set. Each count has its own private key property, built from the shared KEY prefix plus a
 * suffix. LoadData copies saved values back into the fields. CheckUnlockAdd does not touch the
 * counts: it rewrites the semicolon-separated list in Data_record.Instance.niudanstr for a fixed
 * set of level IDs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 管理所有的道具及是非
/// </summary>
public class ItemSystem : I_System
{
    #region fields

    /// <summary>
    /// Prefix shared by all item keys. Changing it or any suffix makes previously saved counts
    /// unreadable, since LoadData looks only for the exact key names.
    /// </summary>
    const string KEY = "ITEMSYSTEM_";
    int _healNum;
    int _shellNum;
    int _bugNum;
    int _beeNum;
    int _zhiliaoNum;
    int _slowTimeNum;
    int _zhizhuNum;
    #endregion

    #region properties

    /// <summary>
    /// 药酒数量
    /// </summary>
    private static string KEY_HealNum
    {
        get
        {
            // Yields "ITEMSYSTEM__healNum" with two underscores, because the suffix also starts
            // with one. Some other keys, such as the bug count's "ITEMSYSTEM_bugNUM", have only
            // one underscore.
            return KEY + "_healNum";
        }
    }

    public int HealNum
    {
        get
        {
            return _healNum;
        }
        set
        {
            // The setter writes the field and PlayerPrefs together, so every assignment is saved
            // at once. Values, negative ones included, are stored as given.
            _healNum = value;
            PlayerPrefs.SetInt(KEY_HealNum, value);
        }
    }
    /// <summary>
    /// 迷彩伪装数量
    /// </summary>
    private static string KEY_ShellNum
    {
        get
        {
            return KEY + "_shellNum";
        }
    }
    public int ShellNum
    {
        get
        {
            return _shellNum;
        }
        set
        {
            _shellNum = value;
            PlayerPrefs.SetInt(KEY_ShellNum, value);
        }
    }
    /// <summary>
    /// 虫族哨兵数量
    /// </summary>
    private static string KEY_BugNum
    {
        get
        {
            return KEY + "bugNUM";
        }
    }

    public int BugNum
    {
        get
        {
            return _bugNum;
        }
        set
        {
            _bugNum = value;
            PlayerPrefs.SetInt(KEY_BugNum, value);
        }
    }

    /// <summary>
    /// 超次元灌蜂数量
    /// </summary>
    private static string KEY_BeeNum
    {
        get
        {
            return KEY + "beeNUM";
        }
    }

    public int BeeNum
    {
        get
        {
            return _beeNum;
        }
        set
        {
            _beeNum = value;
            PlayerPrefs.SetInt(KEY_BeeNum, value);
        }
    }
    /// <summary>
    /// 多格虫子出现的数量
    /// </summary>
    private static string KEY_ZhiliaoNum
    {
        get
        {
            return KEY + "zhiliaoNUM";
        }
    }
    public int ZhiliaoNum
    {
        get
        {
            return _zhiliaoNum;
        }
        set
        {
            _zhiliaoNum = value;
            PlayerPrefs.SetInt(KEY_ZhiliaoNum, value);
        }
    }
    /// <summary>
    /// 闪电木偶
    /// </summary>
    private static string KEY_SlowTimeNum
    {
        get
        {
            return KEY + "_slowTimeNum";
        }
    }
    public int SlowTimeNum
    {
        get
        {
            return _slowTimeNum;
        }
        set
        {
            _slowTimeNum = value;
            PlayerPrefs.SetInt(KEY_SlowTimeNum, value);
        }
    }
    /// <summary>
    /// 蜘蛛木偶
    /// </summary>
    private static string KEY_ZhizhuNum
    {
        get
        {
            return KEY + "_zhizhuNum";
        }
    }
    public int ZhizhuNum
    {
        get
        {
            return _zhizhuNum;
        }
        set
        {
            _zhizhuNum = value;
            PlayerPrefs.SetInt(KEY_ZhizhuNum, value);
        }
    }

    #endregion

    #region functions

    /// <summary>
    /// Reads each key only if it exists, so a count missing from storage keeps its current field
    /// value (0 on a fresh instance). Fields are set directly rather than through the properties,
    /// so loading writes nothing back to PlayerPrefs.
    /// </summary>
    public void LoadData()
    {
        if (PlayerPrefs.HasKey(KEY_BugNum))
        {
            _bugNum = PlayerPrefs.GetInt(KEY_BugNum);
        }
        if (PlayerPrefs.HasKey(KEY_BeeNum))
        {
            _beeNum = PlayerPrefs.GetInt(KEY_BeeNum);
        }
        if (PlayerPrefs.HasKey(KEY_ZhiliaoNum))
        {
            _zhiliaoNum = PlayerPrefs.GetInt(KEY_ZhiliaoNum);
        }
        if (PlayerPrefs.HasKey(KEY_HealNum))
        {
            _healNum = PlayerPrefs.GetInt(KEY_HealNum);
        }
        if (PlayerPrefs.HasKey(KEY_ShellNum))
        {
            _shellNum = PlayerPrefs.GetInt(KEY_ShellNum);
        }
        if (PlayerPrefs.HasKey(KEY_SlowTimeNum))
        {
            _slowTimeNum = PlayerPrefs.GetInt(KEY_SlowTimeNum);
        }
        if (PlayerPrefs.HasKey(KEY_ZhizhuNum))
        {
            _zhizhuNum = PlayerPrefs.GetInt(KEY_ZhizhuNum);
        }
    }
    public void SaveData()
    {
    }


    /// <summary>
    /// Splits niudanstr on ';' and drops empty entries. For L3, L5, L8, L9, L11, L13 and L15 it
    /// sets the first two entries to a fixed per-level value, then joins the list back. Example:
    /// "3;4;5" with L15 becomes "11;11;5", and an empty string with L3 becomes "10;10".
    /// </summary>
    public void CheckUnlockAdd(string levelid)
    {
        string temp = Data_record.Instance.niudanstr;
        // Null becomes empty so Split below cannot fail; an empty string splits into no entries.
        if (string.IsNullOrEmpty(temp))
        {
            temp = string.Empty;
        }
        string[] datas = temp.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
        List<string> tempData = new List<string>();
        tempData.AddRange(datas);
        // levelid must not be null, since Equals is called on it.
        if (levelid.Equals("L3"))
        {
            if (tempData.Count >= 2)
            {
                tempData[0] = "10";
                tempData[1] = "10";
            }
            else
            {
                // With fewer than two entries, two values are appended instead of replaced. A
                // single entry "7" therefore becomes "7;10;10", keeping the old value in front.
                tempData.Add("10");
                tempData.Add("10");
            }
        }
        else if (levelid.Equals("L15"))
        {
            if (tempData.Count >= 2)
            {
                tempData[0] = "11";
                tempData[1] = "11";
            }
            else
            {
                tempData.Add("11");
                tempData.Add("11");
            }
        }
        else if (levelid.Equals("L8"))
        {
            if (tempData.Count >= 2)
            {
                tempData[0] = "12";
                tempData[1] = "12";
            }
            else
            {
                tempData.Add("12");
                tempData.Add("12");
            }
        }
        else if (levelid.Equals("L5"))
        {
            if (tempData.Count >= 2)
            {
                tempData[0] = "10";
                tempData[1] = "10";
            }
            else
            {
                tempData.Add("10");
                tempData.Add("10");
            }
        }
        else if (levelid.Equals("L11"))
        {
            if (tempData.Count >= 2)
            {
                tempData[0] = "14";
                tempData[1] = "14";
            }
            else
            {
                tempData.Add("14");
                tempData.Add("14");
            }
        }
        else if (levelid.Equals("L9"))
        {
            if (tempData.Count >= 2)
            {
                tempData[0] = "15";
                tempData[1] = "15";
            }
            else
            {
                tempData.Add("15");
                tempData.Add("15");
            }
        }
        else if (levelid.Equals("L13"))
        {
            if (tempData.Count >= 2)
            {
                tempData[0] = "16";
                tempData[1] = "16";
            }
            else
            {
                tempData.Add("16");
                tempData.Add("16");
            }
        }
        // The string is written back for every level ID, matched or not. For an unmatched ID only
        // the empty entries disappear: "a;;b" becomes "a;b".
        temp = string.Join(";", tempData.ToArray());
        Data_record.Instance.niudanstr = temp;
    }
    #endregion
}
