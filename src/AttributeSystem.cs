/*
 * Keeps three player upgrade levels (HP, shield strength and the chongpo level), prices the next
 * step of each, buys it through PlayerSystem and turns each level into the value the game uses. A
 * cost lookup returns a two-element array: the first entry picks the payment route and the second
 * is the price. The Lvup_ methods read that array and raise a level only inside the payment
 * success callback, so a failed purchase leaves the level unchanged. SaveData and LoadData keep
 * the levels in PlayerPrefs under keys built from the type name.
 */
using UnityEngine;
using System;
/// <summary>
/// 属性系统，玩家可以升级属性的系统
/// </summary>
public class AttributeSystem : I_System {

    [Range(0, 4)]
    public int chongpo_lv = 0;//畅快程序
    [Range(0,4)]
    public int maxHP_lv = 1;//升级HP的等级
	[Range(0,4)]
	public int range_lv=1;//升级护盾强度的等级

	#region 获取属性升级所需金币
    /// <summary>
    /// With no argument this prices the current maxHP_lv. Levels 0 to 3 cost 1000, 2000, 4000 and
    /// 8000; any other level, including 4, costs 15000. Example: maxHP_lv 2 returns {1, 4000}.
    /// </summary>
    public int[] gethplvupcost(int curlv=-1)
    {
        if(curlv==-1)
        {
            curlv = maxHP_lv;
        }
        switch (curlv)
        {
            case 0:
                return new int[] {1,1000 };
            case 1:
                return new int[]{1,2000};
            case 2:
                return new int[]{1,4000};
            case 3:
                return new int[]{ 1,8000};
            default:
                return new int[]{ 1,15000};
        }
    }
    /// <summary>
    /// Works like the HP table with its own prices; level 4 and above falls through to 16000.
    /// </summary>
    public int[] getchongpolvupcost(int curlv = -1)
	{
        if (curlv == -1)
        {
            curlv = chongpo_lv;
        }
		switch (curlv) 
		{
		case 0:
			return new int[]{1,1200};
		case 1:
			return new int[]{1,2500};
		case 2:
			return new int[]{1,4500};
		case 3:
			return new int[]{ 1,8500};
		default:
			return new int[]{ 1,16000};
		}
	}
    /// <summary>
    /// Same lookup for the shield level; level 4 and above falls through to 10000.
    /// </summary>
    public int[] getrangelvupcost(int curlv = -1)
	{
        if (curlv == -1)
        {
            curlv = range_lv;
        }
		switch (curlv) 
		{
		case 0:
			return new int[]{1,1500};
		case 1:
			return new int[]{1,2500};
		case 2:
			return new int[]{1,4000};
		case 3:
			return new int[]{ 1,6000};
		default:
			return new int[]{ 1,10000};
		}
	}
	#endregion
	#region 按下升级角色血量
    public void Lvup_hp()
    {
        // A level of 5 or more stops here, before any cost is looked up or charged.
        if(maxHP_lv>=5)
        {
            Debug.Log("hp已经满了");
            return;
        }
        var ary = gethplvupcost();
        if(ary[0]==1)
        {
            // The two-argument PayMoney charges money type 1, and maxHP_lv rises by one only if
            // the balance covered the price.
            PlayerSystem.Instance.PayMoney(ary[1], () => { maxHP_lv++; }, null);
        }
        else if(ary[1]==2)
        {
            PlayerSystem.Instance.PayRMB(ary[1], () => { maxHP_lv++; });
        }
    }
	#endregion
	#region 按下升级角色护盾强度
    public void Lvup_range()
    {
        if (range_lv >= 5)
        {
            Debug.Log("range满了");
            return;
        }
        var ary = getrangelvupcost();
        if(ary[0]==1)
        {
            PlayerSystem.Instance.PayMoney(ary[1], () => { range_lv++; }, null);
        }
    }
	#endregion
	#region 按下升级角色畅快程度
    public void Lvup_chongpo()
    {
        if(chongpo_lv>=5)
        {
            Debug.Log("chongpo_lv");
            return;
        }
        var ary = getchongpolvupcost();
        if(ary[0]==1)
        {
            PlayerSystem.Instance.PayMoney(ary[1], () => { chongpo_lv++; }, null);
        }
    }
	#endregion
	/// <summary>
	/// Each key is the type name followed by the field name, so LoadData must build its keys the
	/// same way.
	/// </summary>
	public void SaveData()
    {
        PlayerPrefs.SetInt(GetType() + "maxHP_lv", maxHP_lv);
        PlayerPrefs.SetInt(GetType() + "range_lv", range_lv);
        PlayerPrefs.SetInt(GetType() + "chongpo_lv", chongpo_lv);
    }
    public void LoadData()
    {
        // A missing key leaves the field at its declared default, so a first run starts with HP
        // and range at 1 and chongpo at 0.
        if(PlayerPrefs.HasKey(GetType()+"maxHP_lv"))
        {
            maxHP_lv = PlayerPrefs.GetInt(GetType() + "maxHP_lv");
        }
        if (PlayerPrefs.HasKey(GetType() + "range_lv"))
        {
            range_lv = PlayerPrefs.GetInt(GetType() + "range_lv");
        }
        if (PlayerPrefs.HasKey(GetType() + "chongpo_lv"))
        {
            chongpo_lv = PlayerPrefs.GetInt(GetType() + "chongpo_lv");
        }
    }


	public int getMaxHP()
	{
		// Levels 0 to 5 return their own number; any other value returns 6.
		switch (maxHP_lv) 
		{
		case 0:
			return 0;
		case 1:
			return 1;
		case 2:
			return 2;
		case 3:
			return 3;
		case 4:
			return 4;
		case 5:
			return 5;
		default:
			return 6;
		}
	}
	public float getRange(){
		// Levels 0 to 5 return their own number; any other value, such as a negative level,
		// returns 1.
		switch (range_lv) 
		{
		case 0:
			return 0;
		case 1:
			return 1;
		case 2:
			return 2;
		case 3:
			return 3;
		case 4:
			return 4;
		case 5:
			return 5;
		default:
			return 1;
		}
	}

	public int getChongpo(){
		// Levels outside 0 to 5 return 0.
		switch (chongpo_lv)
		{
		case 0:
			return 0;
		case 1:
			return 1;
		case 2:
			return 2;
		case 3:
			return 3;
		case 4:
			return 4;
		case 5:
			return 5;
		default:
			return 0;
		}
	}
}
