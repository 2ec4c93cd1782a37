/*
 * Gives one shared, lazily created object whose properties read and write PlayerPrefs directly
 * under keys prefixed "Data_record_". Nothing is cached, so each get goes to PlayerPrefs. Integers
 * fall back to a per-property default when never saved, booleans are stored as 1/0 and read false
 * when missing, and missing strings read as empty. Sprite totals change only through AddSprite and
 * UpdateSpriteInLevel.
 */
using System;
using UnityEngine;

/// <summary>
/// 玩家的记录（最好成绩、精灵总数、扭蛋、广告蛋、教学提示），都存在 PlayerPrefs 里
/// </summary>
public class Data_record
{
    private const string KEY = "Data_record_";

    private static Data_record instance_;
    public static Data_record Instance
    {
        get
        {
            // The object holds no state beyond PlayerPrefs, so a single lazily created instance is
            // enough.
            if (instance_ == null)
            {
                instance_ = new Data_record();
            }
            return instance_;
        }
    }

    static int GetInt(string key, int defaultValue)
    {
        // The HasKey check lets a property such as unLockCharacterID default to -1 instead of
        // PlayerPrefs' 0.
        if (PlayerPrefs.HasKey(KEY + key))
        {
            return PlayerPrefs.GetInt(KEY + key);
        }
        return defaultValue;
    }

    static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(KEY + key, value);
    }

    static bool GetBool(string key)
    {
        return GetInt(key, 0) == 1;
    }

    static void SetBool(string key, bool value)
    {
        SetInt(key, value ? 1 : 0);
    }

    static string GetString(string key)
    {
        return PlayerPrefs.GetString(KEY + key);
    }

    /// <summary>
    /// 无尽(经典)模式最远距离
    /// </summary>
    public int BestRunMeterClassic
    {
        get { return GetInt("BestRunMeterClassic", 0); }
        set { SetInt("BestRunMeterClassic", value); }
    }

    /// <summary>
    /// 限时(坚持)模式最远距离
    /// </summary>
    public int BestRunMeterOutlast
    {
        get { return GetInt("BestRunMeterOutlast", 0); }
        set { SetInt("BestRunMeterOutlast", value); }
    }

    /// <summary>
    /// 一共吃到的精灵
    /// </summary>
    public int all_sprite
    {
        get { return GetInt("all_sprite", 0); }
        // Private setters keep the sprite totals changeable only through AddSprite and
        // UpdateSpriteInLevel.
        private set { SetInt("all_sprite", value); }
    }

    /// <summary>
    /// 单局吃到精灵的最好成绩
    /// </summary>
    public int singlelevel_sprite
    {
        get { return GetInt("singlelevel_sprite", 0); }
        private set { SetInt("singlelevel_sprite", value); }
    }

    /// <summary>
    /// 无尽模式里一共吃到的精灵
    /// </summary>
    public int endless_sprite
    {
        get { return GetInt("endless_sprite", 0); }
        private set { SetInt("endless_sprite", value); }
    }

    public void AddSprite(int num)
    {
        all_sprite += num;
        // all_sprite always grows. endless_sprite grows only while an Endless level is running.
        if (LevelManager.Instance != null && LevelManager.Instance.levelType == GameLevelType.Endless)
        {
            endless_sprite += num;
        }
    }

    /// <summary>
    /// 本局到现在吃到的精灵数
    /// </summary>
    public void UpdateSpriteInLevel(int num)
    {
        // Keeps the best run so far: passing 12 after a best of 10 stores 12, and passing 8 leaves
        // 10.
        if (num > singlelevel_sprite)
        {
            singlelevel_sprite = num;
        }
    }

    /// <summary>
    /// 扭蛋机上剩下的扭蛋id，用;隔开
    /// </summary>
    public string niudanstr
    {
        get { return GetString("niudanstr"); }
        // The setter writes to the same prefixed key that GetString reads.
        set { PlayerPrefs.SetString(KEY + "niudanstr", value); }
    }

    public DateTime LastADEggTime
    {
        get
        {
            // The time is stored as a string of DateTime ticks; a missing value reads as
            // DateTime.MinValue. A non-numeric string makes long.Parse throw.
            string str = GetString("LastADEggTime");
            if (string.IsNullOrEmpty(str))
            {
                return DateTime.MinValue;
            }
            return new DateTime(long.Parse(str));
        }
        // Only Ticks are saved, so the DateTime's Kind is not kept and reads back as Unspecified.
        set { PlayerPrefs.SetString(KEY + "LastADEggTime", value.Ticks.ToString()); }
    }

    /// <summary>
    /// 今天看广告开的蛋数
    /// </summary>
    public int ADEggTimes
    {
        // Nothing in this class resets the count; any daily reset happens elsewhere.
        get { return GetInt("ADEggTimes", 0); }
        set { SetInt("ADEggTimes", value); }
    }

    public string adEggUnlockID
    {
        get { return GetString("adEggUnlockID"); }
        set { PlayerPrefs.SetString(KEY + "adEggUnlockID", value); }
    }

    /// <summary>
    /// 要提示解锁的角色，-1 没有
    /// </summary>
    public int unLockCharacterID
    {
        // -1 when never set means there is no character to prompt for.
        get { return GetInt("unLockCharacterID", -1); }
        set { SetInt("unLockCharacterID", value); }
    }

    public bool HasTipClassicOpenLevelEnd
    {
        get { return GetBool("HasTipClassicOpenLevelEnd"); }
        set { SetBool("HasTipClassicOpenLevelEnd", value); }
    }

    public bool HasTipClassicOpenMainlevel
    {
        get { return GetBool("HasTipClassicOpenMainlevel"); }
        set { SetBool("HasTipClassicOpenMainlevel", value); }
    }

    public bool NeedTipClickCharacter
    {
        get { return GetBool("NeedTipClickCharacter"); }
        set { SetBool("NeedTipClickCharacter", value); }
    }

    public bool NeedTipClickClassic
    {
        get { return GetBool("NeedTipClickClassic"); }
        set { SetBool("NeedTipClickClassic", value); }
    }

    /// <summary>
    /// 通过广告复活的，结束时要放广告
    /// </summary>
    public bool isADReborn
    {
        get { return GetBool("isADReborn"); }
        set { SetBool("isADReborn", value); }
    }
}
