/*
 * Holds the player's shared state behind one static Instance: the chosen character, the money,
 * item, other and IAP subsystems, and the double-gold flag. Init builds and loads all of this
 * once, whether it is reached through CreateInstance, Awake or Start. OnDestroy on the registered
 * instance writes the state back to PlayerPrefs and clears Instance. Spending goes through
 * PayMoney, which checks the balance with EnoughMoney, deducts it, then runs the caller's success
 * or failure callback. Other getters turn the selected character's stats into game numbers.
 */
using UnityEngine;
using System;
public class GameEventSystem
{
    /// <summary>
    /// Init creates a new GameEventSystem, so handlers must be attached after Init has run.
    /// </summary>
    public Action onBreakOut;
}
/// <summary>
/// 角色相关数据的系统
/// </summary>
public class PlayerSystem : MonoBehaviour
{
    #region 访问器
    public static PlayerSystem Instance { get; private set; }
    #endregion
    public const bool isdebug = false;
    #region 变量
    /// <summary>
    /// 金钱系统
    /// </summary>
    public MoneySystem moneySys { get; private set; }
    /// <summary>
    /// 道具系统
    /// </summary>
    public ItemSystem itemSys { get; private set; }

	public OtherSystem otherSys{get ; private set;}

    public IAPManager iap { get; private set; }

    public static void CreateInstance()
    {
        if (Instance == null)
        {
            // Building the GameObject with this component runs its Awake, which already registers
            // the instance and calls Init; the Init call below then returns early through the
            // isInit guard.
            Instance = new GameObject("PlayerSystem", typeof(PlayerSystem)).GetComponent<PlayerSystem>();
            Instance.Init();
        }
    }
    public string curCharacterID = "1";
    public Data_Character curCharacter;
    public bool isDoubleGold = false;
    public GameEventSystem eventSys;
    bool isInit = false;
    #region hack
    /// <summary>
    /// 石头碰撞伤害数量
    /// </summary>
    /// <returns></returns>
    public int GetHitRockNum()
    {
        if (curCharacter != null)
        {
            // The result is 7 minus impact, clamped to 2..7 and truncated. Impact 3 gives 4,
            // impact 2.5 gives 4.5 and becomes 4, and impact 6 gives 1, which is raised to 2. With
            // no character selected the method returns 7.
            float a = curCharacter.impact;
            float b = 7 - a;//7-角色冲击力
            b = Mathf.Clamp(b, 2, 7);
            return (int)b;//返回石头碰撞伤害数量
 
        }
        return 7;
    }

    /// <summary>
    /// 水流冲脱水草次数
    /// </summary>
    /// <returns></returns>
    public int GetOutJJNum()
    {
        if (curCharacter != null)
        {
            // The result is 9 minus slickness, clamped to 2..9. Slickness 4 gives 5 and slickness
            // 8 gives 2; a negative slickness would exceed 9 and is cut back to 9.
            float a = curCharacter.slickness;
            float b = 9 - a;  //9-角色滑溜度
            b = Mathf.Clamp(b, 2, 9);
            return (int)b;
        }
        return 9;
    }
    /// <summary>
    /// 自我修复时间
    /// 小于0代表没有自我修复能力
    /// </summary>
    /// <returns></returns>
    public float GetSelfHealTime()
    {
        if (curCharacter != null)
        {
            // Each whole point of healing shortens the interval by 10 seconds, from 50 at healing
            // 1 to 10 at healing 5, so healing 3.5 returns 30. Values below 1, and 6 or more, fall
            // through to -1.
            if (curCharacter.healing < 1)
                return -1;
            else if (curCharacter.healing < 2)
                return 50;
            else if (curCharacter.healing < 3)
                return 40;
            else if (curCharacter.healing < 4)
                return 30;
            else if (curCharacter.healing < 5)
                return 20;
            else if (curCharacter.healing < 6)
                return 10;
        }
        return -1;
    }
    #endregion
    #endregion

    #region 设置角色属性
    #endregion

    #region 公共函数

    #endregion

    #region 私有函数
    
    static bool _playsound = true;
    /// <summary>
    /// 是否开启声音
    /// </summary>
    public static bool PlaySound
    {
        // The setter stores the flag and applies it to the audio sources that exist at that
        // moment; sources created later are not changed here.
        get { return _playsound; }
        set
        {
            _playsound = value;
            SetSound(value);
        }
    }

    public static void SetSound(bool play)
    {
        Debug.Log("set sound:"+play);
        // FindObjectsOfType returns only active objects, so sources on inactive objects keep their
        // current state.
        var audios = FindObjectsOfType<AudioSource>();

        for (int i = 0; i < audios.Length; i++)
        {
            if (play)
            {
                audios[i].UnPause();
            }
            else
            {
                audios[i].Pause();
            }
        }
    }
    void Awake()
    {
        // Only the first instance registers itself and initialises here; a later PlayerSystem
        // leaves Instance untouched.
        if (Instance == null)
        {
            Instance = this;
            Init();
        }
    }
    private void LogLogCallback(string condition, string stackTrace, LogType type)
    {

        NGUIDebug.Log(condition);

        NGUIDebug.Log(stackTrace);
    }


    void Start()
    {
        // A PlayerSystem that did not register in Awake still initialises its own subsystems here;
        // for the registered one the guard makes this call a no-op.
        Init();

  
    }

    void Init()
    {
        if (isInit)
            return;
        isInit = true;
        eventSys = new GameEventSystem();
        if (PlayerPrefs.HasKey("cur character id"))
        {
            curCharacterID = PlayerPrefs.GetString("cur character id");
        }
        // A stored id that is empty falls back to character "1" before the lookup.
        if (string.IsNullOrEmpty(curCharacterID))
        {
            curCharacterID = "1";
        }
        curCharacter = Data_Util.GetCharacter(curCharacterID);

        iap = new IAPManager();
        iap.Init();
        moneySys = new MoneySystem();
        moneySys.LoadData();
		otherSys = new OtherSystem();
		otherSys.LoadData ();
        itemSys = new ItemSystem();
        itemSys.LoadData();
        if (PlayerPrefs.HasKey("isdoublegold"))
        {
            // OnDestroy stores this flag as 1 or 0.
            isDoubleGold = PlayerPrefs.GetInt("isdoublegold") == 1;
        }
    }
    void OnDestroy()
    {
        // Only the registered instance saves. Clearing Instance afterwards lets CreateInstance or
        // the next Awake register a new one.
        if (Instance == this)
        {
            PlayerPrefs.SetString("cur character id", curCharacterID);
            if (moneySys != null)
                moneySys.SaveData();
            if (otherSys != null)
                otherSys.SaveData();
            if (itemSys != null)
                itemSys.SaveData();
            PlayerPrefs.SetInt("isdoublegold", isDoubleGold ? 1 : 0);
            Instance = null;
        }
    }
    /// <summary>
    /// 当前钱是否充足
    /// </summary>
    /// <param name="moneyType">金币类型</param>
    /// <param name="money">价格</param>
    public bool EnoughMoney(int moneyType, int money)
    {
        bool result = false;
        int dd = (int)money;
        // moneyType is cast straight to MoneySystem.MoneyType, so callers pass that enum's numeric
        // value; the shorter PayMoney overload passes 1.
        int curmoney = moneySys.GetMoney((MoneySystem.MoneyType)moneyType);
        result = curmoney >= dd;
        return result;
    }
    /// <summary>
    /// 花钱,钱需要从Iap.product中获取
    /// 仅支持金币购买
    /// </summary>
    /// <param name="onbuysuccess">买东西成功回调，优先级高，如果是null的话则不回调</param>
    /// <param name="onfail">买东西失败回调</param>
    /// <param name="moneyType">金币类型</param>
    /// <param name="money">价格</param>
    public void PayMoney(int moneyType,int money,Action onbuysuccess,Action onfail)
    {
        bool ee = EnoughMoney(moneyType, money);
        if (ee)
        {
            // The price is deducted by adding its negative, and the success callback runs after
            // the balance has already dropped.
            moneySys.AddMoney((MoneySystem.MoneyType)moneyType,-money);
            if (onbuysuccess != null)
            {
                onbuysuccess();
                Debug.Log("花费金币购买成功");
                return;
            }
            return;
        }
        if (onfail != null)
            onfail();
        // The log shows Gold for type 1 and Dim for any other type.
        Debug.Log(string.Format("货币不足,type:{0},num:{1},cur:{2}",moneyType, money, moneyType == 1 ? moneySys.Gold:moneySys.Dim));

    }
    /// <summary>
    /// 花钱，钱需要从Iap.product中获取
    /// 花商城金币购买  点击时触发
    /// 
    /// </summary>
    /// <param name="money"></param>
    /// <param name="onBuySuccess"></param>
    /// <param name="onfail"></param>
    public void PayMoney(int money,Action onBuySuccess,Action onfail)
    {
        PayMoney(1, money, onBuySuccess, onfail);
    }

    /// <summary>
    /// 花人民币购买物品
    /// </summary>
    public void PayRMB(int money,Action onBuySuccess)
    {
        // Runs the success callback directly; this method neither checks nor deducts any balance.
        if (onBuySuccess != null)
        {
            onBuySuccess();
            Debug.Log("花费人民币购买成功");
        }
    }

    /// <summary>
    /// 选择角色
    /// </summary>
    /// <param name="id"></param>
    public void SelectCharacter(string id)
    {
        Debug.Log("选择角色：" + id);
        Data_Character character = Data_Util.GetCharacter(id);
        if (character != null)
        {
            // A locked character is rejected with an error and the current selection stays. The
            // new id is written to PlayerPrefs only when the instance is destroyed.
            if (character.unlocked)
            {
                curCharacter = character;
                curCharacterID = id;
            }
            else
            {
                Debug.LogError("这个角色没有解锁，不能被选定:" + id);
            }
        }
        else
        {
            Debug.Log("没有这个角色:" + id);
        }
    }
    #endregion
}
