/*
 * Moves the game camera, the spider transform and some HUD items on each physics step. Awake finds
 * scene objects by absolute path, subscribes SetGameState2 to the player system's onBreakOut event
 * and reads the level length from the End object's y. FixedUpdate eases the spider toward the
 * player's x and tilts it. It then calls SetDis for the gap label and warning icon, and CamView
 * for field of view and particles. After that it places the camera by gameState and sets the trail
 * length and progress P_D. Static spriderDis, ViewTo, camPosD and Instance expose these values to
 * other scripts such as GameCenter.
 */
using UnityEngine;

public class GameCam : MonoBehaviour
{
    public Camera thisCam;
    /// <summary>
    /// Its Animator receives the shake triggers, and its per-step change in y feeds camPosD in
    /// CamView.
    /// </summary>
    public Transform parentCam; //相机摇晃控制
    private Animator pCamAni;
    public GameObject me;
    public Transform spider;
    GameObject[] target_s;
    /// <summary>
    /// Reset to true in Awake; while false, FixedUpdate leaves the camera position alone.
    /// </summary>
    public static bool isfollow;
    /// <summary>
    /// Trail whose length FixedUpdate ties to current blood: 0.06 s per point, 0 at or below zero.
    /// </summary>
    TrailRenderer LeaderEffSys;
    /// <summary>
    /// 蜘蛛飞机出现在坐标
    /// </summary>
    public Transform SpriderBace;
    public GameObject congciGO;
    /// <summary>
    /// True for 3 seconds after ChongCi; while set, the camera jumps straight to 5 units above its
    /// normal target.
    /// </summary>
    bool isChongci;
    /// <summary>
    /// 蜘蛛和第一名追逐赛之间的距离
    /// </summary>
    public static float spriderDis;
    public UILabel SdisLable;
    /// <summary>
    /// Spider x from the previous step; the tilt is derived from the change since then.
    /// </summary>
    float LastX = 0;
    float spriderDalteView;
    Vector2 DetalV;
    /// <summary>
    /// Target field of view chosen in CamView; it also sets the speedLine emission rate.
    /// </summary>
    public static float ViewTo;
    Rigidbody2D spiderRig;
    float SRotZ;
    /// <summary>
    /// Lookups use absolute scene paths, so those objects must exist when this runs.
    /// </summary>
    void Awake()
    {
        // Set in Awake so other scripts can use GameCam.Instance from their Start.
        Instance = this;
        isfollow = true;
        SpriderBace = GameObject.Find("/GameCenter/Sprider").transform;
        LeaderEffSys = GameObject.Find("/GameCenter/Me/LeadEff").GetComponent<TrailRenderer>();
        LeaderEffSys.time = 1.0f;
        WaringShow = transform.Find("/UI Root/Spridericon/");
        enegryFire = GameObject.Find("/GameCenter/Me/SpeedFire").GetComponent<ParticleSystem>();

        pCamAni = parentCam.transform.GetComponent<Animator>();
        spider = transform.Find("/GameCenter/Sprider");
        me = GameObject.FindGameObjectWithTag("Me");

        SdisLable = transform.Find("/UI Root/DelatDisNum").GetComponent<UILabel>();

        ruiTr = transform.Find("/UI Root/rul");

        // The instance is created if needed before subscribing, so the += below has an object to
        // attach to.
        if (PlayerSystem.Instance == null)
        {
            PlayerSystem.CreateInstance();
        }

        PlayerSystem.Instance.eventSys.onBreakOut += SetGameState2;

        // 关卡大小
        GameObject end = GameObject.Find("/Level/End");
        if (end != null)
        {
            // Level length used as 100% progress on Normal levels, truncated to int; it stays 0
            // without an End object.
            allDis = (int)end.transform.position.y;
        }
    }
    // Use this for initialization
    void Start()
    {
        minypos = (int)(Screen.height * 0.9f);
        // The same trigger that camShake(-5) sends.
        pCamAni.SetTrigger("shake5Out");

    }

    void OnDestroy()
    {
        // Unsubscribes only while the PlayerSystem instance still exists.
        if (PlayerSystem.Instance != null)
        {
            PlayerSystem.Instance.eventSys.onBreakOut -= SetGameState2;
        }
    }

    /// <summary>
    /// Handler for onBreakOut; every nonzero gameState uses the follow branch in FixedUpdate.
    /// </summary>
    private void SetGameState2()
    {
        gameState = 2;
    }

    void FixedUpdate()
    {
        if (LevelManager.Instance != null && LevelManager.Instance.gameState == GameState.Playing)
        {
            // Re-acquires the player during play when the reference is lost or inactive, for
            // example after CreateMe spawns a new copy.
            if (me == null || !me.activeSelf)
            {
                me = GameUlti.GetMeInLevel();
            }
        }

        if (me != null)
        {
            // Only x follows the player; y is kept and z is forced to 0. The blend is t = 1 /
            // clamp(spriderDis - 0.2, 0.02, 5). With spriderDis 10 this gives t = 0.2, a slow
            // follow. With spriderDis 0.3, t = 10, which Lerp clamps to 1, an instant snap. The
            // spriderDis used here comes from the previous step, since SetDis runs later.
            spider.transform.position = Vector3.Lerp(spider.transform.position, new Vector3(me.transform.position.x, spider.transform.position.y, 0), 1f / Mathf.Clamp(spriderDis - 0.2f, 0.02f, 5f));
        }

        // The tilt target is 100 times the x moved this step, smoothed at deltaTime * 10. A move
        // of 0.05 gives a target of 5 degrees.
        SRotZ = Mathf.Lerp(SRotZ, (spider.transform.position.x - LastX) * 100, Time.deltaTime * 10);
        spider.eulerAngles = new Vector3(0.0f, 0.0f, -SRotZ);//蜘蛛的飞机左右旋转
        LastX = spider.transform.position.x;

        SetDis();

        CamView();
        if (isfollow && me != null)
        {
            // Before play, the camera eases toward (CamPosX * 0.3, -14). startPos and startTime
            // are refreshed every step, so the later 2-second blend starts from the last pre-play
            // position.
            if (gameState == 0)
            {
                CamPosY = Mathf.Lerp(CamPosY, me.transform.position.y, 0.3f);
                startPos = new Vector3(CamPosX * 0.3f, -14, 0);
                transform.position = Vector3.Lerp(transform.position, startPos, 0.3f);
                startTime = Time.time;
            }
            else
            {
                var tousheng_my = 0f;
                if (gameState == 2)
                {
                    tousheng_my = GameInput.mousePosition.y;
                }

                CamPosX = Mathf.Lerp(CamPosX, me.transform.position.x, 0.1f);
                CamPosY = Mathf.Lerp(CamPosY, me.transform.position.y, 0.5f);
                // Target is 0.8 of the smoothed player x and 6 units below the smoothed player y.
                Vector3 endPos = new Vector3(CamPosX * 0.8f, CamPosY - 6, 0);
                float animTime = 2f;
                if (isChongci)
                {
                    transform.position = endPos + new Vector3(0, 5, 0);
                }
                else if (Time.time - startTime < animTime)
                {
                    // Fraction of the 2-second transition that has elapsed, 0 to 1; at 1 s it is
                    // 0.5, which is passed through the curve.
                    float currtime = (Time.time - startTime) / animTime;
                    transform.position = Vector3.Lerp(startPos, endPos, startCameraChangeAnimCurve.Evaluate(currtime));
                }
                else
                {
                    // Vector3.Lerp clamps t to 1, so this sets the position straight to endPos.
                    transform.position = Vector3.Lerp(transform.position, endPos, 2);
                }
            }

        }


        //利眼随着血量变化
        if (LeaderEffSys != null && me != null)
        {
            if (GameCenter.instance.nowBlood <= 0)
            {
                LeaderEffSys.time = 0;
            }
            else
            {
                // For example, 5 blood gives a 0.3 s trail.
                LeaderEffSys.time = GameCenter.instance.nowBlood * 0.06f;
            }
        }

        //进度
        if (LevelManager.Instance != null)
        {
            if (LevelManager.Instance.levelType == GameLevelType.Normal)
            {
                if (me != null)
                {
                    // Percent of level length: y 150 with allDis 300 gives 50, clamped to 0..100.
                    P_D = Mathf.Clamp((int)((me.transform.position.y / allDis) * 100f), 0, 100);
                }
            }
            else
            {
                if (me != null)
                {
                    // Other level types report half the player's y, with no practical upper bound.
                    P_D = Mathf.Clamp((int)(me.transform.position.y / 2f), 0, 100000000);
                }
            }
        }
    }

    /// <summary>
    /// 0 before play; SetGameState2 sets 2; any nonzero value follows the player.
    /// </summary>
    public int gameState = 0;

    /// <summary>
    /// Maps the elapsed fraction of the 2-second transition to a blend weight between startPos and
    /// endPos.
    /// </summary>
    public AnimationCurve startCameraChangeAnimCurve;
    private int minypos;
    private float startTime;
    private bool isShake = true;
    private Vector3 startPos = Vector3.zero;
    /// <summary>
    /// Codes 1 to 8 fire shake1 to shake8, -5 fires shake5Out and 10 fires shakeDead; other codes
    /// do nothing. GameCenter also calls this by name through SendMessage.
    /// </summary>
    public void camShake(int i)
    {
        if (i == 1)
        {
            pCamAni.SetTrigger("shake1");
        }
        if (i == 2)
        {
            pCamAni.SetTrigger("shake2");
        }
        if (i == 3)
        {
            pCamAni.SetTrigger("shake3");
        }
        if (i == 4)
        {
            pCamAni.SetTrigger("shake4");
        }
        if (i == 5)
        {
            pCamAni.SetTrigger("shake5");
        }
        if (i == 6)
        {
            pCamAni.SetTrigger("shake6");
        }
        if (i == 7)
        {
            pCamAni.SetTrigger("shake7");
        }
        if (i == 8)
        {
            pCamAni.SetTrigger("shake8");
        }
        if (i == -5)
        {
            pCamAni.SetTrigger("shake5Out");
        }
        if (i == 10)
        {
            pCamAni.SetTrigger("shakeDead");
        }
    }

    /// <summary>
    /// UI
    /// </summary>
    private void SetDis()
    {
        float ys;
        if (me != null && SpriderBace != null)
        {
            spriderDis = me.transform.position.y - SpriderBace.position.y;
            //飞机和第一名的距离
            SdisLable.text = ((int)(spriderDis / 3f - 0.5f)).ToString() + "";


        }
        // Icon y is -spriderDis * 20, clamped to [-640, -100]. A gap of 10 gives -200, a gap of 2
        // gives -100 and a gap of 40 gives -640. Without a player, the last spriderDis is reused.
        ys = Mathf.Clamp(-spriderDis * 20, -640f, -100f);
        Vector3 vpos = new Vector3(-350, ys, 0);
        // The -350 above is replaced by the ruiTr x plus 30.
        vpos.x = ruiTr.localPosition.x + 30f;
        WaringShow.localPosition = vpos;
    }
    //进度
    public static float camPosD
    {
        get;
        private set;
    }
    /// <summary>
    /// -1 means the state has not been seen yet; each stamp is set on the first step in its state
    /// and never reset.
    /// </summary>
    private float lastState0Time = -1;
    private float lastState1Time = -1;
    //关卡计算
    private void CamView()
    {
        // Read before parentCamLastPos is updated at the end of this method.
        camPosD = parentCam.transform.position.y - parentCamLastPos;

        if (LevelManager.Instance != null)
        {
            if (LevelManager.Instance.gameState == GameState.Prepare)
            {
                if (lastState0Time < 0)
                {
                    lastState0Time = Time.time;
                }
                // In Prepare, field of view eases toward 85 only after 1 s in that state.
                if (Time.time - lastState0Time > 1)
                {
                    ViewTo = 85;
                    thisCam.fieldOfView = Mathf.Lerp(thisCam.fieldOfView, ViewTo, Time.deltaTime * 2f);
                }
            }
            else if (LevelManager.Instance.gameState == GameState.Playing)
            {
                if (lastState1Time < 0)
                {
                    lastState1Time = Time.time;
                }
                // Only large per-step motion lifts this above the 130 floor. camPosD 1.2 gives
                // 137; anything from about 1.25 upward gives 140.
                ViewTo = Mathf.Clamp(camPosD * 60 + 65, 130, 140);
                if (Time.time - lastState1Time > 1)
                {
                    thisCam.fieldOfView = Mathf.Lerp(thisCam.fieldOfView, ViewTo, Time.deltaTime * 2f);
                }
                else
                {
                    var x = Time.time - lastState1Time;
                    // For the first second of play, field of view rises linearly from 85 to 140.
                    thisCam.fieldOfView = Mathf.Lerp(85, 140, x);
                }
            }
        }

        parentCamLastPos = parentCam.transform.position.y;
        // ViewTo 140 gives 10 per second, and 130 gives 8.
        speedLine.emissionRate = (ViewTo - 90) / 5;

        if (enegryFire != null)
        {
            // Size eases toward (camPosD - 0.1) * 8; camPosD 0.6 gives 4.
            enegryFire.startSize = Mathf.Lerp(enegryFire.startSize, (camPosD - 0.1f) * 8, Time.deltaTime * 10f);
        }
    }

    float fastDTime;

    float CamPosX;
    float CamPosY;
    float dPos;
    float parentCamLastPos = 0;
    int allDis;

    UILabel per_dis;
    public int P_D;

    //加速效果,挂个粒子特效;
    public ParticleSystem speedLine;
    public ParticleSystem enegryFire;

    public Transform WaringShow;
    public Transform ruiTr;
    public void ChongCi()
    {
        isChongci = true;
        Debug.Log("<color=red>开启背景</color>");
        if (congciGO != null)
        {
            congciGO.SetActive(true);
        }

        // Each call schedules its own EndCongci, so a second call within 3 s is cleared by the
        // first pending one.
        Invoke("EndCongci", 3);
    }

    private void EndCongci()
    {
        isChongci = false;
        Debug.Log("关闭背景");
        if (congciGO != null)
        {
            congciGO.SetActive(false);
        }
    }
    public static GameCam Instance
    {
        get;
        private set;
    }
}
