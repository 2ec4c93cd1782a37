/*
 * Drives the ad egg button. Each day the player may watch up to GameConfig.adEggs.Length ads, each
 * unlocking the next listed egg ID, with 10 seconds between ads. Update resets the daily count
 * when the last ad was on another date, switches between the today and tomorrow objects, and shows
 * either the play object or a countdown dial. OpenEgg repeats the same checks before showing the
 * ad.
 */
using UnityEngine;
using System;

public class UIBtnAdEgg : MonoBehaviour {
    /// <summary>
    /// Filled once by GetRef from the UI_Link keys today and tomorrow.
    /// </summary>
    GameObject todayGO, tomorrowGO;
    public UILabel label_eggNum;
    public GameObject eggNumGO;
    public GameObject eggGoldGO, eggSGo;
    public UISprite sprite_biaopan;
    public UILabel label_shuziTime;
    public Transform tr_zhen;
    public GameObject time_go,adPlay_go;
    bool isGetRef;
    void GetRef()
    {
        if (isGetRef)
        {
            return;
        }
        isGetRef = true;
        var link = GetComponent<UI_Link>();
        if (link == null)
        {
            Debug.LogError("没有找到link");
            return;
        }
        link.TryGet("today", ref todayGO);
        link.TryGet("tomorrow", ref tomorrowGO);
    }
    private void Start()
    {
        GetRef();
    }
    // Update is called once per frame
    public void Update () {
        var nowTime = DateTime.Now;
        var adTime = Data_record.Instance.LastADEggTime;
        if(adTime.Date!=nowTime.Date)
        {
            Data_record.Instance.ADEggTimes = 0;
        }
        var searchTimes = Data_record.Instance.ADEggTimes;
        var eggs = GameConfig.adEggs;
        var all = eggs.Length;

        // gg becomes true once today's count reaches the number of eggs, for example 3 views with
        // 3 eggs; then only the tomorrow object shows.
        var gg = all <= searchTimes;
        if( tomorrowGO.activeSelf!=gg)
            tomorrowGO.SetActive(gg);
        if ( todayGO.activeSelf==gg)
            todayGO.SetActive(!gg);
        if (gg) return;

        
        var timeDis = (nowTime - adTime).TotalSeconds;
        bool canvideo = !gg && timeDis >= 10;
        var left = all - searchTimes;
        // The gold egg shows only while none has been claimed today.
        GameUlti.TrySetActive(eggGoldGO, left == all);
        GameUlti.TrySetActive(eggSGo, left != all);
        if (label_eggNum!=null)
        {
            label_eggNum.text = left.ToString();
        }

        if(canvideo)
        {
            GameUlti.TrySetActive(time_go,false);
            GameUlti.TrySetActive(adPlay_go,true);
        }
        else
        {
            GameUlti.TrySetActive(time_go, true);
            GameUlti.TrySetActive(adPlay_go, false);
            // Countdown: 4 s after the last ad, num is 0.6, the text reads 00:06 and the needle's
            // z is 0.6 × 360 + 160 = 376 degrees.
            var num = 1 - (float)timeDis / 10;
            if (sprite_biaopan != null)
            {
                sprite_biaopan.fillAmount = num;
            }
            if (label_shuziTime)
            {
                var left_sec = 10 - timeDis;
                var fen = ((int)left_sec) / 60;
                var miao = ((int)left_sec) % 60;
                label_shuziTime.text =  fen.ToString("D2") +":"+ miao.ToString("D2");
            }
            if (tr_zhen != null)
            {
                Vector3 euler = tr_zhen.localRotation.eulerAngles;
                euler.z = num * 360 - 200 +360;
                Quaternion rot = Quaternion.Euler(euler);
                tr_zhen.localRotation = rot;
            }
        }
    }

    public void OpenEgg()
    {
        var nowTime = DateTime.Now;
        var adTime = Data_record.Instance.LastADEggTime;
        var searchTimes = Data_record.Instance.ADEggTimes;
        var eggs = GameConfig.adEggs;
        var all = eggs.Length;

        var 待领取 = all <= searchTimes;
        var timeDis = (nowTime - adTime).TotalSeconds;
        bool 是否开放可视频 = !待领取 && timeDis >= 10;
        if (!是否开放可视频) return;
        // Records the time, sets adEggUnlockID to the egg at the current count, opens the unlock
        // window and advances the count; the bounds check skips all of this once the count has
        // caught up.
        System.Action done = delegate
        {
            Data_record.Instance.LastADEggTime = DateTime.Now;
            var curTimes = Data_record.Instance.ADEggTimes;
            var eggList = GameConfig.adEggs;
            if (curTimes < eggList.Length)
            {
                Data_record.Instance.adEggUnlockID = eggList[curTimes];
                UIEndUnlockEggs.CheckInstance();
                UIEndUnlockEggs.Instance.Init(null);
                Data_record.Instance.ADEggTimes++;
            }
        };
        // Without an ad manager instance the reward is granted at once.
        if (adm.Instance == null)
        {
            done();
        }else
        adm.Instance.ShowAd("ujPcgSlN3FZB6fVO6jK", done, null);
    }
}
