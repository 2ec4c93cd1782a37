/*
 * Counts what spawns in one level and what the player collects or suffers, by subscribing handlers
 * to GameEvent. Each frame it also derives the run distance and, for endless levels, a score.
 * CreateInstance and DestroyInstance manage a single instance reached through Instance. Awake
 * subscribes only for the first instance, and OnDestroy unsubscribes. Every counter is a running
 * total of the num values the events pass in.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 定义数据记录了关卡中的一些重要数据，
/// 比如产生了多少金币，吃了多少金币
/// </summary>
public class Data_RecordLevel : MonoBehaviour
{
    public static Data_RecordLevel Instance { get; private set; }

    /// <summary>
    /// AddComponent runs Awake at once, and Awake assigns Instance, so this method does not set it
    /// itself.
    /// </summary>
    public static void CreateInstance()
    {
        Debug.Log("create Data_RecordLevel");
        if (Instance == null)
        {
            GameObject obj = new GameObject("level record");
            obj.AddComponent<Data_RecordLevel>();
        }
        else
        {
            Debug.LogError("level record not null,cannot create new ");
        }
       
    }

    /// <summary>
    /// Instance is cleared right away while Destroy takes effect later. OnDestroy then finds
    /// Instance null and still unsubscribes, and CreateInstance can be called again in the same
    /// frame.
    /// </summary>
    public static void DestroyInstance()
    {
        if (Instance!=null)
        {
            GameObject go = Instance.gameObject;
            if (go != null)
            {
                Destroy(go);
            }
            Instance = null;
        }      
    }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;

            GameEvent.onBornGold += OnBornGold;
            GameEvent.onGetGold += OnGetGold;


            GameEvent.onBornSprite += OnBornSprite;
            GameEvent.onGetSprite += OnGetSprite;

            GameEvent.onBornNit += OnBornNit;
            GameEvent.onGetNit += OnGetNit;


            GameEvent.onGetHurt += OnGetHurt;

            GameEvent.onBornBug += OnBornBug;
            GameEvent.onGetBug += OnGetBug;

            GameEvent.onBornBee += OnBornBee;
            GameEvent.onGetBee += OnGetBee;

            GameEvent.onBornZhiliao += OnBornZhiliao;
            GameEvent.onGetZhiliao += OnGetZhiliao;

            GameEvent.onGetEnergy += OnGetEnergy;
            GameEvent.onBornEnergy += OnBornEnergy;


            GameEvent.onGetRock += OnGetRock;
            GameEvent.onBornRock += OnBornRock;



        }
    }

    private void OnDestroy()
    {
        // Accepting null lets teardown through DestroyInstance unsubscribe, while a duplicate that
        // never subscribed is left alone as long as another instance is live.
        if (Instance == this || Instance == null)
        {
            Instance = null;

            GameEvent.onBornGold -= OnBornGold;
            GameEvent.onGetGold -= OnGetGold;


            GameEvent.onBornSprite -= OnBornSprite;
            GameEvent.onGetSprite -= OnGetSprite;

            GameEvent.onBornNit -= OnBornNit;
            GameEvent.onGetNit -= OnGetNit;


            GameEvent.onGetHurt -= OnGetHurt;

            GameEvent.onBornBug -= OnBornBug;
            GameEvent.onGetBug -= OnGetBug;

            GameEvent.onBornBee -= OnBornBee;
            GameEvent.onGetBee -= OnGetBee;

            GameEvent.onBornZhiliao -= OnBornZhiliao;
            GameEvent.onGetZhiliao -= OnGetZhiliao;

            GameEvent.onGetEnergy -= OnGetEnergy;
            GameEvent.onBornEnergy -= OnBornEnergy;

            GameEvent.onGetRock -= OnGetRock;
            GameEvent.onBornRock -= OnBornRock;
        }
    }

    public float runMeter { get; private set; }
	public int score{ get; private set; }
	public Vector3 StartPoint{ get; private set; }
    public bool isSetStartPoint { get; private set; }

    /// <summary>
    /// Resets distance, the gold counts and the hurt array. Gold counted between Awake and this
    /// first Start is discarded, while the other counters keep theirs.
    /// </summary>
    private void Start()
    {
        runMeter = 0;
        curBornGoldNum = 0;
        curGetGoldNum = 0;
        this.curGetHurtRunMeterArray = new float[] { };
    }

    public int curBornGoldNum { get; private set; }
    public int curGetGoldNum { get; private set; }


    private GameObject player_;
    /// <summary>
    /// Does nothing unless a level is Playing; the player object is fetched again whenever it is
    /// missing or inactive.
    /// </summary>
    private void Update()
    {
        if (LevelManager.Instance != null && LevelManager.Instance.gameState == GameState.Playing)
        {
            if (player_ == null || !player_.activeSelf)
            {
                player_ = GameUlti.GetMeInLevel();
            }
			
			// The start position is taken once, on the first playing frame.
			if(!isSetStartPoint)
			{
				var go = GameUlti.GetStartPointInLevel();
                StartPoint = go.transform.position;
                isSetStartPoint = true;
			}

            if (player_ == null)
            {
                Debug.Log("player == null");
            }
			else if(!isSetStartPoint)
			{
				Debug.Log("not set startPoint_");
			}
			else if (!GameUlti.IsMeInJiangliGuan())
            {
                // Skipped while the player is in the JiangliGuan area, so runMeter holds its last
                // value there.
                float curY = player_.transform.position.y - GameUlti.GetStartPointInLevel().transform.position.y;
                float cal_dis = curY;
                List<float[]> recordlist = LU2.CreateLU2.GetJiangLiLuRecord() ;
                for (int i = 0; i < recordlist.Count; i++)
                {
                    var record = recordlist[i];
                    // Each record starting below the player removes at most record[2] from the
                    // distance. Example: curY 100 and a record {40, _, 30} subtract min(60, 30) =
                    // 30, leaving 70.
                    if(curY > record[0])
                    {
                        cal_dis = cal_dis - Mathf.Min(curY - record[0], record[2]);                        
                    }
                }
                // The cast truncates before scaling, so 70.8 becomes 70, giving a runMeter of
                // 35.7.
                runMeter = (int)cal_dis*0.51f;
            }
            // The score is refreshed only for endless levels and reuses the runMeter computed
            // above.
            if (LevelManager.Instance.levelType == GameLevelType.Endless)
            {
                score = GameConfig.CalScoreInClassic(runMeter, curGetGoldNum, curGetNitNum, curGetSpriteNum, 0);
            }
        }
    }

    void OnBornGold(int num)
    {
        curBornGoldNum += num;
    }
    void OnGetGold(int num)
    {
        curGetGoldNum += num;
    }


    public int curBornSpriteNum { get; private set; }
    public int curGetSpriteNum { get; private set; }

    void OnBornSprite(int num)
    {
        curBornSpriteNum += num;
    }
    void OnGetSprite(int num)
    {
        curGetSpriteNum += num;
    }

    public int curBornBugNum { get; private set; }
    public int curGetBugNum { get; private set; }
    void OnBornBug(int num)
    {
        curBornBugNum += num;
    }
    void OnGetBug(int num)
    {
        curGetBugNum += num;
    }



    public int curBornZhiliaoNum { get; private set; }
    public int curGetZhiliaoNum { get; private set; }

    void OnBornZhiliao(int num)
    {
        curBornZhiliaoNum += num;
    }
    void OnGetZhiliao(int num)
    {
        curGetZhiliaoNum += num;
    }


    public int curBornBeeNum { get; private set; }
    public int curGetBeeNum { get; private set; }

    void OnBornBee(int num)
    {
        curBornBeeNum += num;
    }
    void OnGetBee(int num)
    {
        curGetBeeNum += num;
    }

    /* 水晶生成数量 */
    public int curBornEnergyNum { get; private set; }

    /* 水晶采集数量 */
    public int curGetEnergyNum { get; private set; }

    void OnBornEnergy(int num)
    {
        curBornEnergyNum += num;
    }
    void OnGetEnergy(int num)
    {
        curGetEnergyNum += num;
    }

    public int curBornNitNum { get; private set; }
    public int curGetNitNum { get; private set; }

    void OnBornNit(int num)
    {
        curBornNitNum += num;
    }
    void OnGetNit(int num)
    {
        curGetNitNum += num;
    }

    /* 生成石头总数 */
    public int curBornRockNum { get; private set; }
    /* 踩到石头总数 */
    public int curGetRockNum { get; private set; }

    void OnBornRock(int num)
    {
        curBornRockNum += num;       
    }
    /// <summary>
    /// 收到石头击中的事件
    /// </summary>
    void OnGetRock(int num)
    {
        curGetRockNum += num;
    }

    /* 受到伤害次数 */
    public int curGetHurtTime { get; private set; }
    /* 伤害数值 */
    public int curGetHurtValue { get; private set; }

    public float[] curGetHurtRunMeterArray { get; private set; }
    List<float> curGetHurtRunMeterList_ = new List<float>();
    /// <summary>
    /// Each hit stores the runMeter at that moment. The array is rebuilt as a fresh copy, so
    /// readers keep a fixed snapshot.
    /// </summary>
    void OnGetHurt(int num)
    {
        curGetHurtTime++;
        curGetHurtValue += num;

        curGetHurtRunMeterList_.Add(runMeter);
        curGetHurtRunMeterArray = curGetHurtRunMeterList_.ToArray();   
    }
}
