/*
 * Holds eleven currency balances, each exposed as a property whose setter raises onMoneyChange and
 * then writes the new value to PlayerPrefs. MoneyType numbers the currencies. GetMoney, SetMoney
 * and AddMoney route a MoneyType to the matching property, so changes made through them are also
 * announced and saved. LoadData restores the balances by writing the fields directly, so no event
 * fires while loading. Gold, Dim and Sprit use keys built from the runtime type plus a suffix; the
 * other eight use private key properties built from typeof(MoneySystem).Name.
 */
using System;
using UnityEngine;

/// <summary>
/// 管理所有的货币系统
/// </summary>
public class MoneySystem : I_System
{
    /// <summary>
    /// These integers are what the int overload of GetMoney and the UI upgrade checks cast to
    /// MoneyType. Renumbering them changes which balance an int refers to.
    /// </summary>
    public enum MoneyType
    {
        Gold = 1,//Coins_data,金币
        Dim = 2,//Key of Ancient Books,古籍的钥匙
        Sprit = 3,//Rider Soul,骑手精魄
        CaoMei = 4,//草莓
        PinGuoGold = 5,//普通的普天同庆
        PuTaoGold = 6,//紫色的双节同庆
        YinTaoGold = 7,//重阳同庆红色的
        PinGuo = 8,// 苹果的同庆
        PuTao = 9,//葡萄的同庆
        XiangJiao = 10,//香蕉的同庆
        YinTao = 11,//樱桃的
    }

    #region fields

    /// <summary>
    /// Gold starts at 50, and LoadData keeps that value when no gold key has been saved yet; every
    /// other balance starts at 0.
    /// </summary>
    int _gold = 50;
    int _dim = 0;
    int _sprit = 0;
    int _CaoMei = 0;
    int _JuZi = 0;
    int _Moguo = 0;
    int _MuGuo = 0;
    int _PinGuo = 0;
    int _PuTao = 0;
    int _XiangJiao = 0;
    int _YinTao = 0;

    /// <summary>
    /// Raised with no argument by every balance setter, after the field changes and before the
    /// value is saved. Listeners must re-read whichever balances they display.
    /// </summary>
    public event System.Action onMoneyChange;
    #endregion

    #region properties

    public int Gold
    {
        get
        {
            return _gold;
        }
        set
        {
            _gold = value;
            if (onMoneyChange != null)
            {
                onMoneyChange();
            }
            // this.GetType() is concatenated as its type name, giving a key such as
            // "MoneySystem_gold" for this class. SaveData and LoadData build the same string.
            PlayerPrefs.SetInt(this.GetType() + "_gold", _gold);
        }
    }
    public int Dim
    {
        get
        {
            return _dim;
        }
        set
        {
            Debug.Log("dim:" + value);
            _dim = value;
            if (onMoneyChange != null)
            {
                onMoneyChange();
            }
            PlayerPrefs.SetInt(this.GetType() + "_dim", _dim);
        }
    }
    public int Sprit
    {
        get
        {
            return _sprit;
        }
        set
        {
            _sprit = value;
            if (onMoneyChange != null)
            {
                onMoneyChange();
            }
            PlayerPrefs.SetInt(this.GetType() + "_sprit", _sprit);
        }
    }

    private static string KEY_CaoMei
    {
        get
        {
            return typeof(MoneySystem).Name + "_CaoMei";
        }
    }

    public int CaoMei
    {
        get
        {
            return _CaoMei;
        }
        set
        {
            _CaoMei = value;
            if (onMoneyChange != null)
            {
                onMoneyChange();
            }
            PlayerPrefs.SetInt(KEY_CaoMei, _CaoMei);
        }
    }

    private static string Key_JuZi
    {
        get
        {
            return typeof(MoneySystem).Name + "_JuZi";
        }
    }

    /// <summary>
    /// PinGuoGold is backed by _JuZi and saved under Key_JuZi ("MoneySystem_JuZi"). PuTaoGold and
    /// YinTaoGold are likewise paired with _Moguo/Key_MoGuo and _MuGuo/KEY_MuGuo, so renaming a key
    /// suffix would leave saved values unread.
    /// </summary>
    public int PinGuoGold
    {
        get
        {
            return _JuZi;
        }
        set
        {
            _JuZi = value;
            if (onMoneyChange != null)
            {
                onMoneyChange();
            }
            PlayerPrefs.SetInt(Key_JuZi, _JuZi);
        }
    }

    private static string Key_MoGuo
    {
        get
        {
            return typeof(MoneySystem).Name + "_MoGuo";
        }
    }

    public int PuTaoGold
    {
        get
        {
            return _Moguo;
        }
        set
        {
            _Moguo = value;
            if (onMoneyChange != null)
            {
                onMoneyChange();
            }
            PlayerPrefs.SetInt(Key_MoGuo, _Moguo);
        }
    }

    private static string KEY_MuGuo
    {
        get
        {
            return typeof(MoneySystem).Name + "_MuGuo";
        }
    }

    public int YinTaoGold
    {
        get
        {
            return _MuGuo;
        }
        set
        {
            _MuGuo = value;
            if (onMoneyChange != null)
            {
                onMoneyChange();
            }
            PlayerPrefs.SetInt(KEY_MuGuo, _MuGuo);
        }
    }

    private static string KEY_PuTao
    {
        get
        {
            return typeof(MoneySystem).Name + "_PuTao";
        }
    }

    public int PuTao
    {
        get
        {
            return _PuTao;
        }
        set
        {
            _PuTao = value;
            if (onMoneyChange != null)
            {
                onMoneyChange();
            }
            PlayerPrefs.SetInt(KEY_PuTao, _PuTao);
        }
    }

    private static string KEY_PinGUO
    {
        get
        {
            // The suffix is "_KeyPinGuo", and the stored key must keep this exact text for saved
            // values to load.
            return typeof(MoneySystem).Name + "_KeyPinGuo";
        }
    }

    public int PinGUO
    {
        get
        {
            return _PinGuo;
        }
        set
        {
            _PinGuo = value;
            if (onMoneyChange != null)
            {
                onMoneyChange();
            }
            PlayerPrefs.SetInt(KEY_PinGUO, _PinGuo);
        }
    }

    private static string KEY_XiangJiao
    {
        get
        {
            return typeof(MoneySystem).Name + "_XiangJiao";
        }
    }

    public int XiangJiao
    {
        get
        {
            return _XiangJiao;
        }
        set
        {
            _XiangJiao = value;
            if (onMoneyChange != null)
            {
                onMoneyChange();
            }
            PlayerPrefs.SetInt(KEY_XiangJiao, _XiangJiao);
        }
    }

    private static string KEY_YinTao
    {
        get
        {
            return typeof(MoneySystem).Name + "_YinTao";
        }
    }

    public int YinTao
    {
        get
        {
            return _YinTao;
        }
        set
        {
            _YinTao = value;
            if (onMoneyChange != null)
            {
                onMoneyChange();
            }
            PlayerPrefs.SetInt(KEY_YinTao, _YinTao);
        }
    }
    #endregion

    #region functions

    /// <summary>
    /// Casts the int directly, so values outside 1–11 fall to the default branch and return 0;
    /// GetMoney(0), for example, returns 0.
    /// </summary>
    public int GetMoney(int type)
    {
        return GetMoney((MoneyType)type);
    }
    /// <summary>
    /// PinGuo maps to the PinGUO property; every other type maps to the property of the same name.
    /// </summary>
    public int GetMoney(MoneyType type)
    {
        switch (type)
        {
            case MoneyType.Gold:
                return Gold;
            case MoneyType.Dim:
                return Dim;
            case MoneyType.Sprit:
                return Sprit;
            case MoneyType.CaoMei:
                return CaoMei;
            case MoneyType.PinGuoGold:
                return PinGuoGold;
            case MoneyType.PuTaoGold:
                return PuTaoGold;
            case MoneyType.YinTaoGold:
                return YinTaoGold;
            case MoneyType.PinGuo:
                return PinGUO;
            case MoneyType.PuTao:
                return PuTao;
            case MoneyType.XiangJiao:
                return XiangJiao;
            case MoneyType.YinTao:
                return YinTao;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Assigns through the properties, so the event fires and the value is persisted. An unknown
    /// type is ignored without error.
    /// </summary>
    public void SetMoney(MoneyType type, int value)
    {
        switch (type)
        {
            case MoneyType.Gold:
                Gold = value;
                break;
            case MoneyType.Dim:
                Dim = value;
                break;
            case MoneyType.Sprit:
                Sprit = value;
                break;
            case MoneyType.CaoMei:
                CaoMei = value;
                break;
            case MoneyType.PinGuoGold:
                PinGuoGold = value;
                break;
            case MoneyType.PuTaoGold:
                PuTaoGold = value;
                break;
            case MoneyType.YinTaoGold:
                YinTaoGold = value;
                break;
            case MoneyType.PinGuo:
                PinGUO = value;
                break;
            case MoneyType.PuTao:
                PuTao = value;
                break;
            case MoneyType.XiangJiao:
                XiangJiao = value;
                break;
            case MoneyType.YinTao:
                YinTao = value;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Adds to the current balance through get then set, so each call gives one event and one save.
    /// A negative value subtracts, and the result is not clamped.
    /// </summary>
    public void AddMoney(MoneyType type, int value)
    {
        switch (type)
        {
            case MoneyType.Gold:
                Gold += value;
                break;
            case MoneyType.Dim:
                Dim += value;
                break;
            case MoneyType.Sprit:
                Sprit += value;
                break;
            case MoneyType.CaoMei:
                CaoMei += value;
                break;
            case MoneyType.PinGuoGold:
                PinGuoGold += value;
                break;
            case MoneyType.PuTaoGold:
                PuTaoGold += value;
                break;
            case MoneyType.YinTaoGold:
                YinTaoGold += value;
                break;
            case MoneyType.PinGuo:
                PinGUO += value;
                break;
            case MoneyType.PuTao:
                PuTao += value;
                break;
            case MoneyType.XiangJiao:
                XiangJiao += value;
                break;
            case MoneyType.YinTao:
                YinTao += value;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Writes only Gold, Dim and Sprit; the other balances are saved by their setters whenever they
    /// change.
    /// </summary>
    public void SaveData()
    {
        PlayerPrefs.SetInt(this.GetType() + "_gold", _gold);
        PlayerPrefs.SetInt(this.GetType() + "_dim", _dim);
        PlayerPrefs.SetInt(this.GetType() + "_sprit", _sprit);
    }
    public void LoadData()
    {
        // Gold is read only when its key exists, so a fresh save keeps the initial 50.
        if (PlayerPrefs.HasKey(this.GetType() + "_gold"))
        {
            _gold = PlayerPrefs.GetInt(this.GetType() + "_gold");
        }
        // Dim and Sprit are read unconditionally; PlayerPrefs.GetInt returns 0 for a missing key,
        // so a fresh save leaves them at 0.
        _dim = PlayerPrefs.GetInt(this.GetType() + "_dim");
        _sprit = PlayerPrefs.GetInt(this.GetType() + "_sprit");
        // The remaining balances load only when their keys exist and otherwise keep their current
        // field values.
        if (PlayerPrefs.HasKey(KEY_CaoMei))
        {
            _CaoMei = PlayerPrefs.GetInt(KEY_CaoMei);
        }
        if (PlayerPrefs.HasKey(Key_JuZi))
        {
            _JuZi = PlayerPrefs.GetInt(Key_JuZi);
        }
        if (PlayerPrefs.HasKey(Key_MoGuo))
        {
            _Moguo = PlayerPrefs.GetInt(Key_MoGuo);
        }
        if (PlayerPrefs.HasKey(KEY_MuGuo))
        {
            _MuGuo = PlayerPrefs.GetInt(KEY_MuGuo);
        }
        if (PlayerPrefs.HasKey(KEY_PinGUO))
        {
            _PinGuo = PlayerPrefs.GetInt(KEY_PinGUO);
        }
        if (PlayerPrefs.HasKey(KEY_PuTao))
        {
            _PuTao = PlayerPrefs.GetInt(KEY_PuTao);
        }
        if (PlayerPrefs.HasKey(KEY_XiangJiao))
        {
            _XiangJiao = PlayerPrefs.GetInt(KEY_XiangJiao);
        }
        if (PlayerPrefs.HasKey(KEY_YinTao))
        {
            _YinTao = PlayerPrefs.GetInt(KEY_YinTao);
        }
    }
    #endregion

}
