/*
 * Holds a level run's health, energy, stars, gold and combo counters, and ties them to UI, audio
 * and the Sprider. Awake sets the static instance, finds UI and audio by path and adds
 * RebornManager and EggManager. Start hides the template player, fills health from the current
 * character and zeroes energy. Update self-heals while health is zero and fills energy during
 * play; AddBlood clamps health, drives low-health effects and calls OnDead. OnDead either ends the
 * game or offers revival. EatNumAdd counts fast eats, and at set combo counts pushes the Sprider
 * back through JITUI1, with the push scaled by GameCam.spriderDis.
 */
using UnityEngine;

public class GameCenter : MonoBehaviour
{

    /// <summary>
    /// Changed only through AddBlood and capped at the current character's hp.
    /// </summary>
    public int nowBlood {
        get; private set; }//现在血量值
    #region UI -Var||Func
    /// <summary>
    /// Decremented when a death ends without revival.
    /// </summary>
    public int meNum = 0;

    public int SpriteNum;//吃到的星星数量

    /// <summary>
    /// Kept within 0..maxEnergy by AddEnegry; UseEnegry spends one share, maxEnergy divided by the
    /// character's enegry.
    /// </summary>
    public float nowEnegry = 0;//现在能量1M等于100+
    public const float maxEnergy = 100f;//最大能量
    /// <summary>
    /// Set in AddEnegry once energy passes one share and the PlayerPrefs key EnergyUITeach equals
    /// 1; cleared when energy falls below one share.
    /// </summary>
    public bool canChongpo = false; //能够冲破蜘蛛

    public int GoldNum { get { return goldNum; } }
    public float spriderMaxDis;//飞机逃跑的最大距离
    public float spriderFGDis;//飞机逃跑的距离

    public float spriderMinG = 0;//分数低时拉力
    public float spriderMaxG;//分数达到满级时的拉力

    public float spriderFG;//飞机的优秀指数 0-1

    public int allSpritNum;

    public UILabel SpritNumLabel;
    public UISprite spritPerSlider;//星星进度
    Transform level;

    /// <summary>
    /// Time of the last counted eat; combos need gaps under 0.15 s.
    /// </summary>
    float lastTime = 0;
    int LastEatNum;
    public static int Combl_i = 0;
    /// <summary>
    /// Counts combo thresholds reached; reset together with Combl_i.
    /// </summary>
    public static int CC_i = 0;
    public Transform CombEffect;
    public Transform dingerEff;
	// Audio
	public AudioSource GCAudio;
	public AudioClip heartSound;
	public AudioSource MusicAudio;
	public AudioClip deadBoom;
	public AudioClip deadEnd;
	// Timer per dmg do	
	private float godTime = 0f;

	public GameObject hurtBlood;
	public Animation UIBloodAnm;
	public Animation goldAnm;
	public ShowSprit spritAnm;
	public ComboUI ComboUI;
	private bool playHeartSound;
	private GameObject me;
	public bool canGo;
	public Transform WaringShow;
	private RebornManager rebornMan_;
	private EggManager eggMan_;
	private static ShowDis _showdis;

	public ComboUI hitUI
	{
		get; private set;
	}

	public void Awake()
	{
        // Resets Me.LAST_POS, the spawn point used by CreateMe after the first second.
        instance =  this;
        Me.LAST_POS = new Vector3(0, -2f, 0);
		var maintask = transform.Find("/MainMusic");
		if(maintask != null){
			// Removes a /MainMusic object carried into this scene, if one exists.
			Destroy(maintask.gameObject);
		}
		
		canGo = false;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		MusicAudio 	= transform.Find("/GameCenter/Music").GetComponent<AudioSource>();
		UIBloodAnm 	= transform.Find("/UI Root/UIBlood").GetComponent<Animation>();
		// ShowSprit is added at runtime, so animname must be set here before it plays.
		spritAnm 	= transform.Find ("/UI Root/Sprit/anm/").gameObject.AddComponent<ShowSprit>();
		ComboUI   = transform.Find("/UI Root/combo").GetComponent<ComboUI>();
        hitUI = transform.Find("/UI Root/hit").GetComponent<ComboUI>();
		spritAnm.animname = "showSprit";
        // 加速质量拖尾
        spEff = transform.Find("/GameCenter/Sprider/spEff/").transform;

        rebornMan_ = gameObject.AddComponent<RebornManager>();
        eggMan_ = gameObject.AddComponent<EggManager>();
	}

	void Start ()
    {
		me = GameUlti.GetMeInLevel();
		// The scene's Me object stays inactive as a template; CreateMe clones it for play and
		// revival.
		me.gameObject.SetActive(false);
		level = transform.Find("/Level");

		nowBlood = PlayerSystem.Instance.curCharacter.hp;

		nowEnegry = 0f;

		GCAudio = gameObject.GetComponent<AudioSource>();
		
		UIBloodAnm.Play("bloodflashStop");

        int hp = PlayerSystem.Instance.curCharacter.hp;

        // Max is set before current so the UI has its bounds first.
        SetBloodUIMaxHP(hp);
        SetBloodUI(hp);
        SetEnegryUI(0f);
        //星星数量
        SpriteNum = 0;
        SpritNumLabel = transform.Find("/UI Root/Sprit/anm/Num").GetComponent<UILabel>();
		SpritNumLabel.text = SpriteNum.ToString();
		WaringShow = GameObject.Find ("/UI Root/Spridericon").transform;

        spEff.gameObject.SetActive(false);

        // Seconds per healed point at zero health; 0 or less disables self-heal.
        healNeedTime = PlayerSystem.Instance.GetSelfHealTime();
	}
    
	void Update () 
	{
        bool isHealing = false;
        // With zero health and self-heal on, 1 point returns each healNeedTime seconds.
        if (nowBlood == 0 && healNeedTime > 0)
        {
            healUseTime += Time.deltaTime;
            if (healUseTime >= healNeedTime)
            {
                healUseTime = 0;
                AddBlood(1);
            }
            isHealing = true;
        }
        else
        {
            isHealing = false;
        }

        // Healing and HealingOK are posted only when the state changes, not every frame.
        if (isHealing != isLastHealing)
        {
            if (isHealing)
            {
                NotificationCenter.Instance.PostNotification(this, "Healing");
            }
            else
            {
                NotificationCenter.Instance.PostNotification(this, "HealingOK");
            }
            isLastHealing = isHealing;
        }

        if (LevelManager.Instance.gameState == GameState.Playing)
        {

            // Passive gain of 3 per second during play; an empty bar fills to 100 in about 33 s.
            AddEnegry(3 * Time.deltaTime);

        }
	
	}
	public void AddGlod(int num = 1)
	{
		// Added both to this run's count and to the player's money.
		goldNum+=num;

		var isd = PlayerSystem.Instance.isDoubleGold;

        PlayerSystem.Instance.moneySys.Gold += num;
	}

    public void SpriteNumAdd(int num)
    {
        Data_record data = Data_record.Instance;
        // The global total is added first; the per-level record then gets the new in-level total.
        data.AddSprite(num);



        SpriteNum+=num;
        data.UpdateSpriteInLevel(SpriteNum);
		SpritNumLabel.text = SpriteNum.ToString();
        spritAnm.DoIt();
    }

    public bool IsFullBlood()
    {
        int hp = PlayerSystem.Instance.curCharacter.hp;
        return nowBlood >= hp;
    }
  
    private float healUseTime;
    private float healNeedTime;
    private bool isLastHealing = false;
    /// <summary>
    /// Positive values heal and negative values hurt, and health is clamped to the character's hp
    /// after the effects run. In scene L0, damage is refused while health is already 1 or less.
    /// </summary>
    public void AddBlood(int blood)
    {
		if(Application.loadedLevelName.Equals("L0"))
		{
			if(nowBlood <= 1 && blood < 0)
			{
				return;
			}
		}
		nowBlood += blood;
		
		if (blood < 0 && Time.time - godTime > 0) {
			godTime = Time.time;
			hurtBlood.GetComponent<Animation>().Play();
		}
        int hp = PlayerSystem.Instance.curCharacter.hp;

        // The red flash and a single heartbeat play on entering low health; the sound re-arms once
        // health rises above 1. Characters with 1 max hp skip this.
        if (nowBlood <= 1 && hp != 1)
        {
            UIBloodAnm.Play("bloodflash2");
            if (playHeartSound)
            {
				if(PlayerSystem.PlaySound){
                GCAudio.PlayOneShot(heartSound);
				}
                playHeartSound = false;
            }
        }
        else
        {
            playHeartSound = true;
            UIBloodAnm.Play("bloodflashStop");
            GCAudio.Stop();
        }

        if (nowBlood > hp)
        {
            nowBlood = hp;
        }

        int blood2 = nowBlood;
        // With self-heal on, 0 health is shown as 1 and does not kill. For example, with
        // healNeedTime 5 and nowBlood 0, blood2 is 1, so OnDead is skipped and Update heals after
        // 5 s.
        if (nowBlood == 0 && healNeedTime > 0)
        {
            blood2 += 1;
        }
		if(blood2 <= 0)
		{
            OnDead();
		}
        SetBloodUI(blood2);
    }

    public bool isWaitForReorn;
    private void OnDead()
    {
        // 重生后暂停
        isWaitForReorn = true;
        int tp_levelType = LevelManager.Instance.levelType;
        // 回调函数定义，非复活时调用
        System.Action end_callback = () =>
        {
            isWaitForReorn = false;
            instance.meNum--;

            if (Data_record.Instance.isADReborn)
            {
                Data_record.Instance.isADReborn = false;
                if (adm.Instance != null)
                {
                    // 广告接口
                    adm.Instance.ShowAd("YOUR_AD_PLACEMENT_ID", LevelManager.Instance.Gameover, null);
                }
            }
            else
            {
                LevelManager.Instance.Gameover();
            }
        };
        // 回调函数定义，复活时调用
        System.Action reborn_callback = () =>
        {
            isWaitForReorn = false;
            int hp = PlayerSystem.Instance.curCharacter.hp;
            instance.AddBlood(hp);
            // 重生时传入相应参数
            CreateMe(true);
            Sprider.instance.HitSprider(-1000);
            GameObject prefab = Resources.Load<GameObject>("4_Effect/save me");
            GameObject effect = Instantiate(prefab, Me.LAST_POS, Quaternion.identity);
            Destroy(effect, 3f);
            GameSpeed.otherTimeScale = 0.02f;
        };
        // Normal levels end at once; other level types let RebornManager pick one of the two
        // callbacks.
        if (tp_levelType == GameLevelType.Normal)    // 不显示正在复活动画
        {
            end_callback();
        }
        else
        {
            rebornMan_.CheckReborn(reborn_callback, end_callback);
        }
    }

    /// <summary>
    /// 调试用复活
    /// </summary>
    public void Fuhuo()
    {
        // Same steps as the revive callback, but with a 1500 push and a 0.1 time scale.
        isWaitForReorn = false;
        int hp = PlayerSystem.Instance.curCharacter.hp;
        instance.AddBlood(hp);
        // 重生时传入相应参数
        CreateMe(true);
        Sprider.instance.HitSprider(-1500);
        GameObject prefab = Resources.Load<GameObject>("4_Effect/save me");
        GameObject effect = Instantiate(prefab, Me.LAST_POS, Quaternion.identity);
        Destroy(effect, 3f);
        GameSpeed.otherTimeScale = 0.1f;
    }

    public void UseEnegry()
	{
        if (!canChongpo) return;

        float tp_maxEnergy = PlayerSystem.Instance.curCharacter.enegry;
        // With a character enegry of 4, one use costs 25, and the flag clears once fewer than 25
        // remain.
        float per_A = maxEnergy / tp_maxEnergy;
        nowEnegry -= per_A;
        if (nowEnegry < per_A) canChongpo = false;
        SetEnegryUI(nowEnegry);
    }

    public void AddEnegry(float enegry)
    {
        nowEnegry += enegry;
        if (nowEnegry < 0)
        {
            nowEnegry = 0f;
            if (canChongpo) canChongpo = false;
        }
        // Uses the same share threshold as UseEnegry.
        if (nowEnegry > maxEnergy / PlayerSystem.Instance.curCharacter.enegry && !canChongpo)
        {

            if (PlayerPrefs.HasKey("EnergyUITeach"))
            {
                int ki = PlayerPrefs.GetInt("EnergyUITeach");
                if (ki == 1)
                {
                    canChongpo = true;
                }
            }
        }
        if (nowEnegry > maxEnergy)
        {
            nowEnegry = maxEnergy;
        }
        SetEnegryUI(nowEnegry);
    }

    /// <summary>
    /// UI 相关
    /// </summary>
	#endregion

	UIBlood uiblood;
	void SetBloodUI(int num)
   	{
   		// The UIBlood lookup is cached after the first success; calls do nothing while none
   		// exists.
   		if(uiblood == null)
   		{
   			uiblood = GameObject.FindObjectOfType<UIBlood>();
   		}
   		
   		if(uiblood != null)
   		{
   			uiblood.SetBlood(num);
   		}
   	}
	
	void SetBloodUIMaxHP(int num)
   	{
   		if(uiblood == null)
   		{
   			uiblood = GameObject.FindObjectOfType<UIBlood>();
   		}
   		
   		if(uiblood != null)
   		{
   			uiblood.SetMaxBlood(num);
   		}
   	}
   	
   	UIEnegry uienegry;
   	void SetEnegryUI(float num)
   	{
   		if(uienegry == null)
   		{
			uienegry = GameObject.FindObjectOfType<UIEnegry>();
   		}
   		
   		if(uienegry != null)
   		{
   			uienegry.Refresh();
   		}
   	}
	
   	/// <summary>
   	/// Counts direct children of /Level whose names contain the text; returns 0 if /Level was not
   	/// found.
   	/// </summary>
   	int FindNum(string name)
	{
		int temp = 0;
		if (level != null) {
			foreach (Transform tr in level) {
				if (tr.name.Contains (name)) {
					temp++;
				}
			}
		}
		return temp;
	}

    /// <summary>
    /// 创建角色
    /// </summary>
    public void CreateMe(bool isReborn = false)
    {
        // Clones the inactive template under the same parent.
        GameObject me2 = Instantiate(me.gameObject);
        me2.SetActive(true);
        me2.transform.parent = me.transform.parent;
        // During the first second of the level the clone keeps the template's position; after that
        // it spawns at Me.LAST_POS.
        if (Time.timeSinceLevelLoad > 1f)
        {
            me2.transform.position = Me.LAST_POS;
        }

        if (isReborn)
        {
            Me m = me2.GetComponent<Me>();
            // Records the revival time in real time, so the stamp is not affected by time-scale
            // changes.
            m.lastRebornTime = Time.realtimeSinceStartup;
        }
    }

    /// <summary>
    /// 开始
    /// </summary>
	public void StartPlay()
	{
		if(PlayerSystem.PlaySound){
            MusicAudio.Play();
		}

        // Enables the trail under the Sprider that was hidden in Start.
        spEff.gameObject.SetActive(true);

        CreateMe();

	}

	void FixedUpdate()
	{
        // Moves down as the gap grows: a gap of 10 gives y -5.
        dingerEff.transform.localPosition=new Vector3(0,-3-GameCam.spriderDis/5f,0);
	}


    /// <summary>
    /// 连击
    /// </summary>
    public void EatNumAdd(Vector3 foodVec)
    {
        // Eats within 0.15 s raise the count; a slower eat resets both counters to 0. After an
        // increment, lastTime is now, so the second test fails. The first eat of a chain therefore
        // stays at 0, and the eighth quick eat reaches 7, shown as combo 8.
        if (Time.time - lastTime < 0.15f)
        {
            Combl_i++;
            lastTime = Time.time;
        }
        if (Time.time - lastTime >= 0.15f)
        {
            CC_i = 0;
            Combl_i = 0;
            lastTime = Time.time;
        }
        // Gaps between thresholds shrink from 6 or 7 eats to 2, so long chains trigger more often.
        if (Combl_i == 7 || Combl_i == 13 || Combl_i == 20 || Combl_i == 26 || Combl_i == 31 || Combl_i == 36 || Combl_i == 41 || Combl_i == 45 || Combl_i == 49 || Combl_i == 53 || Combl_i == 56 || Combl_i == 62 || Combl_i == 65 || Combl_i == 67 || Combl_i == 69 || Combl_i == 71)
        {
            CC_i++;
            ComboUI.UpdateUI(GameUlti.GetMeInLevel().transform.position, Combl_i + 1);
            EatBig(foodVec);
        }
    }

    public void EatBig(Vector3 foodVec)
    {
        JITUI1();
        // Slows other time to half, spawns the combo effect at the food, and fires shake1.
        GameSpeed.otherTimeScale = 0.5f;
        Instantiate(CombEffect, foodVec, Quaternion.identity);
        GameCam.Instance.camShake(1);
    }

    /// <summary>
    /// 集体使用
    /// </summary>
    public static void JITUI1()
    {
        if (GameCam.spriderDis <= 6)
        {
            downForce = -1300;
        }
        if (GameCam.spriderDis > 6 && GameCam.spriderDis <= 20)
        {
            downForce = -1100;
        }
        if (GameCam.spriderDis > 20 && GameCam.spriderDis <= 40)
        {
            downForce = -1000;
        }
        if (GameCam.spriderDis > 40)
        {
            downForce = -900;
        }
        Sprider.instance.HitSprider(downForce);

        if (_showdis == null) _showdis = instance.WaringShow.GetComponent<ShowDis>();
        if (_showdis != null)
        {
            _showdis.HitAgg();
        }
    }
    /// <summary>
    /// Acts only within 9 units: ≤3 gives -800 and ≤9 gives -500; farther away it returns with no
    /// push or icon hit.
    /// </summary>
    public static void JITUI2()
    {
        if (GameCam.spriderDis <= 3)
        {
            downForce = -800;
        }
        if (GameCam.spriderDis > 3 && GameCam.spriderDis <= 9)
        {
            downForce = -500;
        }
        if (GameCam.spriderDis > 9)
        {
            return;
        }
        Sprider.instance.HitSprider(downForce);

        if (_showdis == null) _showdis = instance.WaringShow.GetComponent<ShowDis>();
        if (_showdis != null)
        {
            _showdis.HitAgg();
        }
    }
    /// <summary>
    /// Fixed push with no icon hit.
    /// </summary>
    public static void JITUI3()
    {

        downForce = -1200;
        Sprider.instance.HitSprider(downForce);
    }

    public static GameCenter instance = null;
    /// <summary>
    /// Shared by all three JITUI methods; each one sets it before use.
    /// </summary>
    static int downForce;

    int goldNum = 0;

    public bool isLearn = false;

	/// <summary>
	/// 赢了调用
	/// </summary>
	public void DoSthWhenWin()
	{
		// Goes through SendMessage by name to GameCam.camShake.
		GameCam.Instance.SendMessage("camShake", 2);
	}

	/// <summary>
	/// 输了调用
	/// </summary>
	public void DoSthWhenFail()
	{
     // Physics steps scale with the slowdown: 0.03333 * 0.2 gives about 0.0067 s per step.
     GameSpeed.otherTimeScale=0.2f;
	 Time.fixedDeltaTime=0.03333f*GameSpeed.otherTimeScale;
     GameCam.Instance.camShake(-5);
	 UIBloodAnm.Play("bloodflashStop");
	 // Loops are stopped first, then the death sounds play if sound is on.
	 GCAudio.Stop();
	 MusicAudio.Stop();
	 if(PlayerSystem.PlaySound){
	 GCAudio.PlayOneShot(deadBoom);
	 }
	 if(PlayerSystem.PlaySound){
	 MusicAudio.PlayOneShot(deadEnd);
	 }
	 GameCam.Instance.SendMessage("camShake", 10);
	}

    public Transform spEff;

}
