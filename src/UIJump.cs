/*
 * Runs a paid dash panel at level start. Start waits for LevelManager to finish initialising and
 * destroys the panel in Normal levels. In other level types it shows the panel and spawns the
 * butterfly at the player. A dash button first takes gold, then hides the panel and runs Jump,
 * which leads to Congci1. Congci1 starts the camera, road and tween changes, and EndCongci undoes
 * them five seconds later. Pressing the background instead sends the butterfly away and starts the
 * run through FristMoveMe.GameStart1. The static IsCongci flag is set in Jump and cleared in
 * EndCongci.
 */
using UnityEngine;
using System;
using System.Collections;

public class UIJump : MonoBehaviour
{
    [Tooltip("显示的时候，界面在的位置")]
    public Vector3 showLocalPosition = new Vector3(85, -53, 0);//85 , -53f , 0
    float runmeter;


    /// <summary>
    /// Makes GetRef run only once, so the click and press handlers are never subscribed twice.
    /// </summary>
    bool isGetRef;

    public static bool IsCongci { get; private set; }

    /// <summary>
    /// Dash distance, set to 1000 or 3000 by the payment callbacks and read by Congci1 instead of
    /// Jump's parameter.
    /// </summary>
    float jumpmeter;
    GameObject prefab_ButterFly;
    GameObject butterflyGo;
    UIPlayAnimation _playAnim;

    GameObject go_bg;
    /// <summary>
    /// Real landing point, worked out in Congci1 and applied in EndCongci; for example, 1000 gives
    /// start + (0, 1000 / 0.51 ≈ 1960.78, 0).
    /// </summary>
    Vector3 jumptopoint_;

    GameObject btn1;




    GameObject btn2;
    /// <summary>
    /// Looks up each named link through UI_Link and hooks a handler only when the link is found, so
    /// a missing button just stays unwired.
    /// </summary>
    private void GetRef()
    {
        if (isGetRef)
        {
            return;
        }
        isGetRef = true;
        var link = GetComponent<UI_Link>();
        if (link.TryGet("btn1", ref btn1))
        {
            UIEventListener.Get(btn1).onClick += JumpHalf;
        }
        if (link.TryGet("btn2", ref btn2))
        {
            UIEventListener.Get(btn2).onClick += JumpFull;
        }

        if (link.TryGet("bg", ref go_bg))
        {
            UIEventListener.Get(go_bg).onPress += PressBg;
        }

       link.TryGet("butterPrefab", ref prefab_ButterFly);
    }

    /// <summary>
    /// The UIPlayAnimation component is added before GetRef and Hide because Hide calls
    /// _playAnim.Play.
    /// </summary>
    IEnumerator Start()
    {
        _playAnim = gameObject.AddComponent<UIPlayAnimation>();
        GetRef();
        yield return null;

        Hide();
        // Polls once per frame until LevelManager exists and reports IsFinishInit, since levelType
        // is read just after.
        while (LevelManager.Instance == null || !LevelManager.Instance.IsFinishInit)
        {
            yield return null;
        }
        yield return null;

        if (LevelManager.Instance.levelType == GameLevelType.Normal)
        {
            Destroy(gameObject);
            yield break;
        }

        
        Show();

        yield return new WaitForSeconds(0.1f);


        // Spawns the butterfly at (0, -5, 0) and then moves it onto the player; if there is no
        // player it logs and stays at the spawn point.
        butterflyGo = GameObject.Instantiate(prefab_ButterFly, new Vector3(0, -5, 0), Quaternion.identity);
        var meGO = GameUlti.GetMeInLevel();
        if (meGO != null)
        {
            butterflyGo.transform.position = meGO.transform.position;//显示相同位置

        }
        else
        {
            Debug.LogError("没有找到ME");
        }
    }

    void ButterFlyAwayNotJump()
    {
        // Returns quietly when the background is pressed before Start has spawned the butterfly.
        if (butterflyGo == null)
        {
            return;
        }
        var am = butterflyGo.GetComponent<Animation>();
        am.Play("BUTTLEFLY_OUT");
    }

    void ButterFlyAwayEndJump()
    {
        var am = butterflyGo.GetComponent<Animation>();
        am.Play("BUTTLEFLY_OUT");
    }

    /// <summary>
    /// 购买全额冲刺
    /// </summary>
    /// <param name="btn"></param>
    void JumpFull(GameObject btn)
    {
        // act runs only as the success callback of PayMoney; if there is not enough gold the store
        // opens and the panel stays up.
        Action act = () =>
        {

            PlayerPrefs.SetFloat("chongci_Dis", 3000);
            jumpmeter = 3000;
            Debug.LogFormat("<color=green>JumpFull:{0}</color>", jumpmeter);
            Hide();
            Jump(jumpmeter);
        };

        if (PlayerSystem.Instance.EnoughMoney((int)MoneySystem.MoneyType.Gold, 200))
        {
            PlayerSystem.Instance.PayMoney((int)MoneySystem.MoneyType.Gold, 200, act, null);
        }
        else
        {
            UIStore.Instance.Show();
        }
    }

    /// <summary>
    /// 半额冲刺
    /// </summary>
    void JumpHalf(GameObject btn)
    {
        // Same flow as JumpFull, with a cost of 50 gold and a distance of 1000.
        Action act = () =>
        {

            PlayerPrefs.SetFloat("chongci_Dis", 1000);
            jumpmeter = 1000f;
            Debug.LogFormat("<color=green>JumpHalf:{0}</color>", jumpmeter);
            Hide();
            Jump(jumpmeter);
        };

        if (PlayerSystem.Instance.EnoughMoney((int)MoneySystem.MoneyType.Gold, 50))
        {
            PlayerSystem.Instance.PayMoney((int)MoneySystem.MoneyType.Gold, 50, act, null);
        }
        else
        {
            UIStore.Instance.Show();
        }
    }


    void Jump(float jumpmeter)
    {
        // Set before the butterfly checks, so the flag is true even when neither error branch goes
        // on to Congci1.
        IsCongci = true;
        if (prefab_ButterFly == null)
        {
            Debug.LogError("没有冲刺用的蝴蝶");
        }
        else
        {
            if (butterflyGo != null)
            {
                Congci1();
            }
            else
            {
                Debug.LogError("没有蝴蝶，不能冲刺");
            }
        }
    }


    void Congci1()
    {
        Debug.Log("<color=red>Congci1</color>");
        var startPoint = GameUlti.GetStartPointInLevel().transform.position;
        // tp first holds the real target, saved in jumptopoint_, and is then replaced by a point
        // 100 units up for StartGame and the 5 second tween.
        var tp = startPoint + new Vector3(0, jumpmeter / 0.51f, 0);
        jumptopoint_ = tp;
        tp = startPoint + new Vector3(0, 100, 0);
        FindObjectOfType<FristMoveMe>().StartGame(tp);//magic number

        var meGO = GameUlti.GetMeInLevel();
        // The butterfly is parented to the player and tweened to local zero in 0.3 s; worldSpace
        // false makes Vector3.zero mean the player's own position.
        butterflyGo.gameObject.transform.SetParent(meGO.transform);
        var tween = TweenPosition.Begin(butterflyGo, 0.3f, Vector3.zero);
        tween.worldSpace = false;

        TweenPosition.Begin(meGO, 5f, tp);

        Debug.Log(string.Format("<color=red>tweenposition me to :{0}</color>", tp));

        var lu2 = (LU2.CreateLU2)FindObjectOfType(typeof(LU2.CreateLU2));
        lu2.JumpTo(jumpmeter);
        GameCam.Instance.ChongCi();
        meGO.GetComponent<Me>().SetTailsActive(false);


        // The 5 second delay matches the player tween's duration.
        Invoke("EndCongci", 5);
    }

    void EndCongci()
    {
        IsCongci = false;
        butterflyGo.transform.SetParent(null);
        ButterFlyAwayEndJump();
        var meGO = GameUlti.GetMeInLevel();
        meGO.GetComponent<Me>().SetTailsActive(true);
        // Snaps the player to the real target, because the tween only moved it 100 units.
        meGO.transform.position = jumptopoint_;//防止变形
    }

    void Update()
    {
        // Checked every frame: while CurTili is 0, the parent of btn1 is hidden.
        if (TiliManager.Instance != null && TiliManager.Instance.CurTili == 0)
        {
            GameUlti.TrySetActive(btn1.transform.parent.gameObject, false);
        }
    }

    void PressBg(GameObject go, bool state)
    {
        // Acts only on press down; the release call, with state false, is ignored.
        if (state)
        {
            ButterFlyAwayNotJump();
            Hide();
            var frist = FindObjectOfType<FristMoveMe>();
            if (frist != null)
            {
                frist.GameStart1();
            }
        }
    }

    [ContextMenu("hide")]
    public void Hide()
    {
        GameUlti.TrySetActive(btn1, false);
        GameUlti.TrySetActive(btn2, false);
        Debug.Log("<color=red>hide jump</color>");
        _playAnim.Play(false, true);
        go_bg.SetActive(false);
    }

    [ContextMenu("show")]
    public void Show()
    {
        Debug.Log("最好成绩" + Data_record.Instance.BestRunMeterOutlast);
        // Both buttons depend on the classic best; for example, a best of 1500 shows btn1 only,
        // while the Outlast best is only logged.
        if (Data_record.Instance.BestRunMeterClassic >= 1000)
        {
            GameUlti.TrySetActive(btn1, true);
        }
        if (Data_record.Instance.BestRunMeterClassic >= 3000)
        {
            GameUlti.TrySetActive(btn2, true);
        }
        Debug.Log("<color=red>show jump</color>");
        _playAnim.Play(true, true);
        go_bg.SetActive(true);
    }


}
