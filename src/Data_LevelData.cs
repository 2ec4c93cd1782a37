/*
 * Holds one level's configuration row and its progress. Best score, finish count, the unlock and
 * tip flags and per-condition completion are kept in PlayerPrefs under keys built from the level
 * id. The constructor parses the row. Load reads the stored values back and, at most once per
 * frame, runs the static CheckUnLock over the L0 to L18 chain. Save stores only conditions met in
 * the current run, so saved history can be gained but not lost through it.
 */
using UnityEngine;

public class Data_LevelData
{
   
    private const string LAST_CHECK_UNLOCK_TIME_KEY = "Data_LevelData.lastcheckunlocktime";
    public string id;
	
	/// <summary>
	/// One entry per condition id; stays null when the row's condition field is empty or holds no
	/// ';'.
	/// </summary>
	public CondFinishState[] condStates;
	
	public int timeNow;

    private int finishCount_ = 0;
    /// <summary>
    /// Writes through to PlayerPrefs on every set; CheckUnLock keeps the next level locked while
    /// this is below 1.
    /// </summary>
    public int FinishCount
    {
        get { return finishCount_; }
        set
        {
            finishCount_ = value;

            string key = GetDataKey() + "finish count";
            PlayerPrefs.SetInt(key, finishCount_);
        }
    }
	
    /// <summary>
    /// isFinish asks the condition about the current run, while isHistroyFinish is filled only by
    /// Load from PlayerPrefs.
    /// </summary>
    public class CondFinishState
    {
        public Data_StarCond cond;
        public bool isHistroyFinish;

        public bool isFinish
        {
            get
            {
                if (cond!=null)
                {
                    return cond.IsFinish();
                }
                return false;
            }         
        }
    }

    /// <summary>
    /// Expects at least four fields: id, condition ids joined by ';', required stars and timeNow.
    /// For example "c1;c2" gives two states; an id that Data_Util cannot resolve leaves a null cond
    /// and logs a warning.
    /// </summary>
    public Data_LevelData(string[] p)
    {
        int index = 0;
        id = p[index++];
        
        string condStr = p[index++];
        if (condStr.Contains(";"))
        {
            string[] condidarray = condStr.Split(';');
            condStates = new CondFinishState[condidarray.Length];
            for (int i = 0; i < condStates.Length; i++)
            {
                condStates[i] = new CondFinishState();
                 condStates[i].cond = Data_Util.GetStarCond(condidarray[i]);
                if (condStates[i].cond == null)
                {
                    Debug.LogWarning(string.Format("condStates[{0}].cond == null,condId:{1}", i, condidarray[i]));
                }     
            }
        }
        else if(!string.IsNullOrEmpty(condStr))
        {
            Debug.LogWarning("condstr format is error");
        }

        var needStarsStr = p[index++];
        if (!string.IsNullOrEmpty(needStarsStr))
        {
            needStars_ = int.Parse(needStarsStr);
        }
        else
        {
            needStars_ = 0;
        }
        
        timeNow = int.Parse(p[index++]);
    }

    private int bestscore;
    public int BestScore
    {
        get { return bestscore; }
        private set 
        {
            bestscore = value;

            string key = GetDataKey() + "best score";
            PlayerPrefs.SetInt(key, bestscore);
        }
    }
    /// <summary>
    /// Only ever raises the stored best score; an equal or lower score writes nothing.
    /// </summary>
    public void CheckScore(int score)
    {
        if (score>bestscore)
        {
            BestScore = score;
        }
    }

    /// <summary>
    /// Prefix of every saved key: id L3 gives "Data_LevelData:L3best score", and condition keys
    /// append the condition id directly.
    /// </summary>
    private string GetDataKey()
    {
        return "Data_LevelData:" + id;
    }

    private int needStars_;
    public int NeedStars
    {
        get { return needStars_; }
    }

    private bool isUnlock_;

    public bool IsUnlock
    {
        get { return isUnlock_; }
        private set 
        {
            string key = GetDataKey() + "_Is_UnLock";
            PlayerPrefs.SetInt(key, value?1:0);
            isUnlock_ = value;        
        }       
    }

    private bool isTipOpen_;

    public bool IsTipOpen
    {
        get { return isTipOpen_; }
        set 
        {
            string key = GetDataKey() + "_isTipOpen";
            PlayerPrefs.SetInt(key, value ? 1 : 0);
            isTipOpen_ = value;
        }
    }
	
	/// <summary>
	/// Frame of the last CheckUnLock, so Load called for many levels in one frame recomputes the
	/// chain only once.
	/// </summary>
	private static int LAST_CHECK_FRAMECOUNT = -1;
	/// <summary>
	/// Walks L0 to L18 in order, so each level sees its predecessor's flag as just recomputed. L0
	/// is always unlocked. Any other level needs the previous level unlocked, finished at least
	/// once, and a star total of at least its NeedStars. Example: if L3 needs 5 stars and the total
	/// is 4, L3 is locked, and so are L4 to L18. A missing level stops the walk.
	/// </summary>
	public static void CheckUnLock()
    {  
		LAST_CHECK_FRAMECOUNT = Time.frameCount;
        int totalStarNum = Data_Util.GetTotalStarNum();
        for (int i = 0; i < 19; i++)
        {
            string id = "L" + i;
            Data_LevelData ld = Data_Util.GetLevelData(id);
            if (ld == null)
            {
                Debug.LogError("没找到关卡数据:" + id);
                break;
            }
            if (id.Equals("L0"))
            {
                ld.IsUnlock = true;
                continue;
            }

            Data_LevelData preLd = Data_Util.GetLevelData("L" + (i - 1));

            if (!preLd.IsUnlock)
            {
                ld.IsUnlock = false;
                continue;
            }

            if (preLd.FinishCount < 1)
            {
                ld.IsUnlock = false;
                continue;               
            }

            ld.IsUnlock = totalStarNum >= ld.NeedStars;
        }
    }

    /// <summary>
    /// Counts stored history rather than the current run, as GetFinishNum does; it reflects
    /// PlayerPrefs only after Load has filled the flags.
    /// </summary>
    public int MaxFinishNum
    {
        get
        {
            if (condStates != null)
            {
                int res = 0;
                for (int i = 0; i < condStates.Length; i++)
                {
                    if (condStates[i]!=null&&condStates[i].isHistroyFinish)
                    {
                        res++;
                    }
                }
                return res;
            }
            return 0;
        }
    }
	
    public void CheckFinishState()
    {
        if (LevelManager.Instance == null)
        {
            Debug.Log("no level manager");
            return;
        }
        if (!LevelManager.Instance.isFinishBattle)
        {
            Debug.Log("level is not finish");
            return;
        }

        Save();
        Debug.Log("关卡结束检查");
    }

    public int GetFinishNum()
    {
        int res = 0;
        if (condStates != null)
        {
            for (int i = 0; i < condStates.Length; i++)
            {
                CondFinishState condstate = condStates[i];
                if (condstate.cond.IsFinish())
                {
                    res++;
                }
            }
        }
        return res;
    }

    
    
    /// <summary>
    /// Unmet conditions are skipped instead of being written as 0, so a condition met in an earlier
    /// run keeps its stored 1.
    /// </summary>
    public void Save()
    {
        if (condStates!=null)
        {
            for (int i = 0; i < condStates.Length; i++)
            {
                CondFinishState condstate = condStates[i];
                if (!condstate.isFinish)
                {
                    continue;
                }
                string key = GetDataKey() + condStates[i].cond.id;
                PlayerPrefs.SetInt(key, condStates[i].isFinish ? 1 : 0);
            }
        }
    }

    /// <summary>
    /// Order matters: the unlock flag is read back after CheckUnLock, which writes it to
    /// PlayerPrefs through IsUnlock, so isUnlock_ ends up matching the stored value. Missing keys
    /// leave bestscore and the tip flag unchanged, while the finish count falls back to
    /// PlayerPrefs' default of 0.
    /// </summary>
    public void Load()
    {
        if (condStates != null)
        {
            for (int i = 0; i < condStates.Length; i++)
            {
                if (condStates[i].cond != null)
                {
                    string key = GetDataKey() + condStates[i].cond.id;

                    if (PlayerPrefs.HasKey(key))
                    {
                        condStates[i].isHistroyFinish = PlayerPrefs.GetInt(key) == 1;
                    }
                    else
                    {
                        condStates[i].isHistroyFinish = false;
                    }                   
                }
                else
                {
                    Debug.LogError(string.Format("condStates [{0}].cond == null", i));
                }
               
            }          
        }
        string keyscore = GetDataKey() + "best score";
        if (PlayerPrefs.HasKey(keyscore))
        {
            bestscore = PlayerPrefs.GetInt(keyscore);
        }
        string keyfinishcount = GetDataKey() + "finish count";
        finishCount_ = PlayerPrefs.GetInt(keyfinishcount);
		
		if(Time.frameCount != LAST_CHECK_FRAMECOUNT)
		{
			CheckUnLock();
		}


        string unlockKey = GetDataKey() + "_Is_UnLock";
        if (PlayerPrefs.HasKey(unlockKey))
        {
            isUnlock_ = (PlayerPrefs.GetInt(unlockKey)==1);
        }
        string tipOpenKey = GetDataKey() + "_isTipOpen";
        if (PlayerPrefs.HasKey(tipOpenKey))
        {
            isTipOpen_ = (PlayerPrefs.GetInt(tipOpenKey) == 1);
        }
    }
}
