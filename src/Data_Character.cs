/*
 * Builds one character from a table row, overlays saved progress from PlayerPrefs, and derives
 * health and stats from its levels. HP and skill level-ups go through PlayerSystem payment and
 * only change, recompute and save inside the payment callback. RefreshAtt always restarts from the
 * base values and adds the skill level to the single stat named by skill. Saved keys include the
 * id, so two rows with the same id share one save.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 角色：id,name,unlocked,lockConds,hp,hpCosts,skill,skillCosts,impact,slickness,healing,enegry
/// 血量等级和技能等级每级的花费用;隔开（如 gold:300;dim:10），技能每升一级 skill 指的属性+1
/// </summary>
public class Data_Character
{
    public string id;
    public string name;

    /// <summary>
    /// hp and maxHp are overwritten on every RefreshAtt, so direct edits do not last.
    /// </summary>
    public int hp;
    public int maxHp;
    public int curHPLevel;
    public int maxHPLevel;
    public int curSkillLevel;
    public int maxSkillLevel;

    /// <summary>
    /// 冲击力
    /// </summary>
    public float impact;
    /// <summary>
    /// 滑溜度
    /// </summary>
    public float slickness;
    /// <summary>
    /// 自我修复
    /// </summary>
    public float healing;
    /// <summary>
    /// 能量次数
    /// </summary>
    public float enegry;

    public bool unlocked;
    /// <summary>
    /// 新解锁还没看过
    /// </summary>
    public bool IsNew;

    /// <summary>
    /// 技能加的属性：impact、slickness、healing、enegry，空的话没有技能
    /// </summary>
    public string skill;

    /// <summary>
    /// The base values are kept apart from the public stats because RefreshAtt rebuilds the public
    /// stats from them each time.
    /// </summary>
    int baseHp;
    float baseImpact;
    float baseSlickness;
    float baseHealing;
    float baseEnegry;
    string[] hpCosts;
    string[] skillCosts;
    /// <summary>
    /// 解锁条件，都满足才能解锁
    /// </summary>
    public List<Data_LockCond> lockConds = new List<Data_LockCond>();

    public Data_Character(string[] p)
    {
        id = p[0];
        name = p[1];
        unlocked = p[2] == "1";
        // Empty entries from a blank column or a trailing ';' are skipped. Unknown ids are logged
        // and dropped, so CanUnlock then ignores that condition.
        foreach (string condId in p[3].Split(';'))
        {
            if (string.IsNullOrEmpty(condId))
            {
                continue;
            }
            Data_LockCond cond = Data_Util.GetLockCond(condId);
            if (cond == null)
            {
                Debug.LogError("没有角色解锁条件:" + condId);
                continue;
            }
            lockConds.Add(cond);
        }
        baseHp = int.Parse(p[4]);
        hpCosts = SplitCosts(p[5]);
        skill = p[6];
        skillCosts = SplitCosts(p[7]);
        baseImpact = float.Parse(p[8]);
        baseSlickness = float.Parse(p[9]);
        baseHealing = float.Parse(p[10]);
        baseEnegry = float.Parse(p[11]);
        // The number of cost entries sets the max level: "gold:300;dim:10" gives two entries and a
        // max level of 2.
        maxHPLevel = hpCosts.Length;
        maxSkillLevel = skillCosts.Length;

        // The saved unlock flag overrides the table's value only once one has been saved.
        if (PlayerPrefs.HasKey(Key("unlocked")))
        {
            unlocked = PlayerPrefs.GetInt(Key("unlocked")) == 1;
        }
        // Missing keys read as 0, so a character with no save starts at level 0 and is not marked
        // new.
        IsNew = PlayerPrefs.GetInt(Key("isNew")) == 1;
        curHPLevel = PlayerPrefs.GetInt(Key("hpLv"));
        curSkillLevel = PlayerPrefs.GetInt(Key("skillLv"));
        RefreshAtt();
    }

    static string[] SplitCosts(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return new string[0];
        }
        return str.Split(';');
    }

    /// <summary>
    /// For id "3" and name "hpLv" this gives "Data_Character_3_hpLv".
    /// </summary>
    string Key(string name)
    {
        return "Data_Character_" + id + "_" + name;
    }

    /// <summary>
    /// 按等级算出血量和属性
    /// </summary>
    internal virtual void RefreshAtt()
    {
        // Each HP level adds one: baseHp 3 at level 2 gives hp 5, and with two cost entries maxHp
        // is also 5.
        hp = baseHp + curHPLevel;
        maxHp = baseHp + maxHPLevel;
        impact = baseImpact;
        slickness = baseSlickness;
        healing = baseHealing;
        enegry = baseEnegry;
        // With skill "impact", baseImpact 1.5 and skill level 2, impact becomes 3.5. An empty or
        // unknown skill reads as 0 and SetAtt ignores it, so no stat changes.
        SetAtt(skill, GetCurAtt(skill) + curSkillLevel);
    }

    protected void SetAtt(string att, float value)
    {
        switch (att)
        {
            case "impact": impact = value; break;
            case "slickness": slickness = value; break;
            case "healing": healing = value; break;
            case "enegry": enegry = value; break;
        }
    }

    internal float GetCurAtt(string att)
    {
        switch (att)
        {
            case "impact": return impact;
            case "slickness": return slickness;
            case "healing": return healing;
            case "enegry": return enegry;
        }
        return 0;
    }

    /// <summary>
    /// The next level's cost is indexed by the current level: level 0 returns the first entry, and
    /// an empty string means the level is already at max.
    /// </summary>
    public string GetHPLvUpCost()
    {
        if (curHPLevel < hpCosts.Length)
        {
            return hpCosts[curHPLevel];
        }
        return string.Empty;
    }

    public string GetSkillLvUpCost()
    {
        if (curSkillLevel < skillCosts.Length)
        {
            return skillCosts[curSkillLevel];
        }
        return string.Empty;
    }

    public void LvupHP()
    {
        if (curHPLevel >= maxHPLevel)
        {
            return;
        }
        // Level, stats and save change only inside the callback handed to PayMoney.
        Pay(GetHPLvUpCost(), delegate
        {
            curHPLevel++;
            RefreshAtt();
            SaveData();
        });
    }

    public void LvupSkill()
    {
        if (curSkillLevel >= maxSkillLevel)
        {
            return;
        }
        Pay(GetSkillLvUpCost(), delegate
        {
            curSkillLevel++;
            RefreshAtt();
            SaveData();
        });
    }

    /// <summary>
    /// 付 type:num 的钱，付了才做 onPaid
    /// </summary>
    internal static void Pay(string cost, System.Action onPaid)
    {
        // type starts at 1 and num at 0 and are passed by reference for GetPayTypeInt to set from
        // the cost string.
        int type = 1;
        int num = 0;
        GameUlti.GetPayTypeInt(cost, ref type, ref num);
        PlayerSystem.Instance.PayMoney(type, num, onPaid, null);
    }

    /// <summary>
    /// Every condition must hold; a character with no conditions can always unlock.
    /// </summary>
    public bool CanUnlock()
    {
        for (int i = 0; i < lockConds.Count; i++)
        {
            if (!lockConds[i].CanLock())
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// CanUnlock is not checked here, so callers must check it first. The unlocked guard makes each
    /// condition's AfterLock run only on the first unlock.
    /// </summary>
    public void UnlockCharacter()
    {
        if (unlocked)
        {
            return;
        }
        unlocked = true;
        IsNew = true;
        for (int i = 0; i < lockConds.Count; i++)
        {
            lockConds[i].AfterLock();
        }
        SaveData();
    }

    /// <summary>
    /// 角色卡关掉时保存，新角色这时已经看过了
    /// </summary>
    public void Save()
    {
        IsNew = false;
        SaveData();
    }

    /// <summary>
    /// Writes all four keys that the constructor reads back.
    /// </summary>
    void SaveData()
    {
        PlayerPrefs.SetInt(Key("unlocked"), unlocked ? 1 : 0);
        PlayerPrefs.SetInt(Key("hpLv"), curHPLevel);
        PlayerPrefs.SetInt(Key("skillLv"), curSkillLevel);
        PlayerPrefs.SetInt(Key("isNew"), IsNew ? 1 : 0);
    }
}
