/*
 * Every test except the lane-table one builds a level with BuildLevel, and most start play with
 * TapAndHold. The tests then check state the game keeps in singletons such as GameCenter.instance
 * (through gc), LevelManager, PlayerSystem and Data_RecordLevel. Touch sends the collision or
 * trigger message with the argument type each one takes. Step advances frames, and its optional
 * second argument sets the seconds per frame, which the invulnerability, ride, pause and egg
 * timings rely on. Pickups and mounts are copies of Resources prefabs, so they carry the prefab's
 * components.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// A level run through the game's own classes: the test builds the few objects a level scene holds (under the
/// names the scripts look up), taps to start, and plays the physics engine's part by calling the collision methods.
/// </summary>
public class LevelRunTests : GameTest
{
    /// <summary>
    /// It is read on every use, so each test sees the GameCenter of the level it built.
    /// </summary>
    static GameCenter gc { get { return GameCenter.instance; } }

    /// <summary>Taps the screen, holds the finger at the centre (the game runs at full speed) and returns Me.</summary>
    GameObject TapAndHold()
    {
        // OnPress(true) on StartPauseColl is the first tap, and one Step lets the level react
        // before Me is looked up.
        Object.FindObjectOfType<StartPauseColl>().SendMessage("OnPress", true);
        Input.SetTouches(new Touch { position = new Vector2(Screen.width / 2, 300), phase = TouchPhase.Stationary });
        Step();
        return GameUlti.GetMeInLevel();
    }

    static void Touch(Component target, string method, GameObject me)
    {
        // Unity passes OnCollisionEnter2D a Collision2D and the trigger messages a Collider2D, so
        // the argument is built to match; only gameObject is set on the collision.
        if (method == "OnCollisionEnter2D")
            target.SendMessage(method, new Collision2D { gameObject = me });
        else
            target.SendMessage(method, me.GetComponent<Collider2D>());
    }

    [Fact]
    public void FirstTapStartsTheLevel_CostsOneStaminaOnce()
    {
        // Before the tap the level waits in Prepare with no Me component found; the Me that play
        // starts must not be the template BuildLevel returned.
        GameObject template = BuildLevel("L1").template;
        Assert.Equal(GameState.Prepare, LevelManager.Instance.gameState);
        Assert.Empty(Object.FindObjectsOfType<Me>());

        GameObject me = TapAndHold();
        // ClickScreen completes the start: one stamina is spent, leaving 4, the camera is in state
        // 2 and the music plays.
        Object.FindObjectOfType<FristMoveMe>().ClickScreen();

        Assert.Equal(GameState.Playing, LevelManager.Instance.gameState);
        Assert.Equal(4, TiliManager.Instance.CurTili);
        Assert.True(me != null && me != template && me.activeSelf);
        Assert.Equal(2, GameCam.Instance.gameState);
        Assert.True(gc.MusicAudio.isPlaying);
        // StartPauseColl is gone once play starts, so no later tap can reach it and charge stamina
        // again.
        Assert.Null(Object.FindObjectOfType<StartPauseColl>());
    }

    [Fact]
    public void SpiderChasesMe_AndIsKnockedBackWhenItTouches()
    {
        BuildLevel("L1");
        // Setting spriderMinG and spriderMaxG to the same 50 removes their spread.
        gc.spriderMinG = gc.spriderMaxG = 50;
        GameObject me = TapAndHold();
        Rigidbody2D body = me.GetComponent<Rigidbody2D>();
        // The body is made non-kinematic and the touch moves to the right edge, so Me travels
        // right while hover pins its height each frame.
        body.isKinematic = false;
        Input.SetTouches(new Touch { position = new Vector2(Screen.width, 300), phase = TouchPhase.Moved });
        float y = me.transform.position.y;
        System.Action<int> hover = frames => // Me holds its height: its rise is not what this test is about
        {
            for (int i = 0; i < frames; i++)
            {
                Step();
                body.velocity = new Vector2(body.velocity.x, 0);
                me.transform.position = new Vector3(me.transform.position.x, y, 0);
            }
        };
        hover(50);
        float near = GameCam.spriderDis;
        Assert.InRange(near, 0.5f, 9f);
        Assert.True(me.transform.position.x > 1f);
        Assert.True(Sprider.instance.transform.position.x > 0.5f);
        // The distance label shows (int)(distance / 3 - 0.5): at a spriderDis of 6, 6 / 3 - 0.5 =
        // 1.5, which truncates to 1.
        Assert.Equal(((int)(near / 3f - 0.5f)).ToString(), GameObject.Find("/UI Root/DelatDisNum").GetComponent<UILabel>().text);

        GameObject nearTrigger = new GameObject("near");
        nearTrigger.tag = "SpriderNear";
        // A trigger tagged SpriderNear reaching Me counts as the spider's touch: blood drops from
        // 3 to 2 and the spider falls back by more than 2.
        me.SendMessage("OnTriggerEnter2D", nearTrigger.AddComponent<CircleCollider2D>());
        hover(50);
        Assert.Equal(2, gc.nowBlood);
        Assert.True(GameCam.spriderDis > near + 2f);
    }

    [Fact]
    public void Pickups_AreCollected_AndAComboPushesTheSpiderBack()
    {
        // The all-time sprite record starts at 30, so the one sprit picked up below takes it past
        // 30.
        PlayerPrefs.SetInt("Data_record_all_sprite", 30);
        BuildLevel("L1");
        GameObject me = TapAndHold();
        int sprit = PlayerSystem.Instance.moneySys.GetMoney(MoneySystem.MoneyType.Sprit);
        GameObject sp = Object.Instantiate(Resources.Load<GameObject>("3_Prop/DaoJu/Sprit"));
        GameObject gold = Object.Instantiate(Resources.Load<GameObject>("3_Borner/glod"));
        // One frame lets the new pickups start before they are touched, and a second frame after
        // the touches lets their destruction take effect.
        Step();
        Touch(sp.GetComponent<Enemy>(), "OnTriggerEnter2D", me);
        Touch(gold.GetComponent<Enemy>(), "OnTriggerEnter2D", me);
        Step();
        Assert.True(sp == null && gold == null);
        Assert.Equal(sprit + 1, PlayerSystem.Instance.moneySys.GetMoney(MoneySystem.MoneyType.Sprit));
        Assert.Equal("1", GameObject.Find("/UI Root/Sprit/anm/Num").GetComponent<UILabel>().text);
        Assert.Equal(1, Data_record.Instance.singlelevel_sprite);
        Assert.True(Data_Util.GetCharacter("2").CanUnlock()); // more than 30 sprites in all
        Assert.Equal(1, Data_RecordLevel.Instance.curGetGoldNum);

        GameObject corns = Object.Instantiate(Resources.Load<GameObject>("3_Prop/LotCorns"));
        Touch(corns.GetComponent<Enemy>(), "OnTriggerEnter2D", me);
        Step(40);
        // The LotCorns pickup brings the level's gold from 1 to 11 within 40 frames.
        Assert.Equal(11, Data_RecordLevel.Instance.curGetGoldNum);

        float y0 = Sprider.instance.transform.position.y;
        // Eight touches by enemyClass 0 objects build a combo of 8, and within 20 frames the combo
        // pushes the spider down by more than 2 units.
        for (int i = 0; i < 8; i++)
        {
            Enemy nit = new GameObject("nit").AddComponent<Enemy>();
            nit.enemyClass = 0;
            Touch(nit, "OnTriggerEnter2D", me);
        }
        Assert.Equal("8", GameObject.Find("/UI Root/combo/Label").GetComponent<UILabel>().text);
        Step(20);
        Assert.True(Sprider.instance.transform.position.y < y0 - 2f);
    }

    [Fact]
    public void HeartAtFullHp_LeavesHpAtItsMaximum()
    {
        BuildLevel("L1");
        GameObject me = TapAndHold();
        GameObject heart = Object.Instantiate(Resources.Load<GameObject>("3_Prop/DaoJu/AddBlood"));
        Touch(heart.GetComponent<Enemy>(), "OnTriggerEnter2D", me);
        Step();
        // Blood stays at the character's hp, its maximum, and the heart is still used up.
        Assert.Equal(PlayerSystem.Instance.curCharacter.hp, gc.nowBlood);
        Assert.True(heart == null);
    }

    [Fact]
    public void Damage_IsFollowedByTwoSecondsOfInvulnerability()
    {
        BuildLevel("L1");
        GameObject me = TapAndHold();
        Enemy thorn = new GameObject("thorn").AddComponent<Enemy>();
        thorn.enemyClass = 2;
        // Blood goes from 3 to 2 on the first hit. One second later the second hit is ignored, and
        // after 2.1 s in all the third hit lands, leaving 1.
        Touch(thorn, "OnCollisionEnter2D", me);
        Step(1, 1f);
        Touch(thorn, "OnCollisionEnter2D", me);
        Assert.Equal(2, gc.nowBlood);
        Step(1, 1.1f);
        Touch(thorn, "OnCollisionEnter2D", me);
        Assert.Equal(1, gc.nowBlood);
    }

    [Fact]
    public void FullEnergy_BreaksThroughOnlyAfterTheEnergyTutorial()
    {
        BuildLevel("L1");
        GameObject me = TapAndHold();
        UIEnegry bar = Object.FindObjectOfType<UIEnegry>();
        // AddEnegry(150) fills the bar only to its cap of 100, and without the EnergyUITeach key a
        // click does not start the break-through.
        gc.AddEnegry(150);
        bar.SendMessage("OnClick");
        Assert.False(gc.canChongpo);
        Assert.Equal(100f, gc.nowEnegry);

        PlayerPrefs.SetInt("EnergyUITeach", 1);
        // With the tutorial key set, adding 1 to the full bar turns canChongpo on; the click then
        // empties the bar and sets Me's enegryFast to 3000.
        gc.AddEnegry(1);
        Assert.True(gc.canChongpo);
        bar.SendMessage("OnClick");
        Assert.Equal(0f, gc.nowEnegry);
        Assert.False(gc.canChongpo);
        Assert.Equal(3000f, me.GetComponent<Me>().enegryFast);
    }

    [Fact]
    public void MountAndShell_EachAbsorbOneHit()
    {
        BuildLevel("L1");
        GameObject me = TapAndHold();
        Me m = me.GetComponent<Me>();
        GameObject bug = Object.Instantiate(Resources.Load<GameObject>("3_Prop/DaoJu/buger1"));
        // Placed 10 units above Me, the mount is moving after one frame; touching its rider makes
        // Me ride it, with the rider parented to Me.
        bug.transform.position = me.transform.position + new Vector3(0, 10, 0);
        Step();
        Assert.True(bug.GetComponent<BugMove>().enabled);
        Guard01 rider = bug.GetComponentInChildren<Guard01>();
        Touch(rider, "OnTriggerEnter2D", me);
        Step(5);
        Assert.True(m.isBug);
        Assert.Same(me.transform, rider.transform.parent);

        // The hit costs the mount, not blood: isBug clears, blood stays 3 and the mount's
        // moveSpeed becomes 1.
        m.AddHP(-1, 2);
        Assert.False(m.isBug);
        Assert.Equal(3, gc.nowBlood);
        Assert.Equal(1f, rider.GetComponentInParent<BugMove>().moveSpeed);

        // The shell absorbs the next hit the same way.
        GameObject shell = Object.Instantiate(Resources.Load<GameObject>("3_Prop/DaoJu/My_guarder"));
        Touch(shell.GetComponent<Guard01>(), "OnTriggerEnter2D", me);
        Assert.True(m.inShell);
        m.AddHP(-1, 2);
        Assert.False(m.inShell);
        Assert.Equal(3, gc.nowBlood);
    }

    [Fact]
    public void Ladybird_TiresWhenItsTimeRunsOut_ThenEndsItsRide()
    {
        BuildLevel("L1");
        GameObject me = TapAndHold();
        Me m = me.GetComponent<Me>();
        Guard01 rider = Object.Instantiate(Resources.Load<GameObject>("3_Prop/DaoJu/buger1")).GetComponentInChildren<Guard01>();
        // A hidden deadEff lets the test see when the ride's time has run out.
        rider.deadEff = new GameObject("deadEff");
        rider.deadEff.SetActive(false);
        Touch(rider, "OnTriggerEnter2D", me);
        Step(300); // past the ride's 5 s
        // After the 5 s the ladybird shows its deadEff while Me still rides, and 60 more frames
        // end the ride.
        Assert.True(m.isBug && rider.deadEff.activeSelf);
        Step(60);
        Assert.False(m.isBug);
    }

    [Fact]
    public void Sprint_KeepsTheHudPartDisabledUntilItEnds()
    {
        BuildLevel("L1");
        GameStateTweenPosition hud = new GameObject("hud").AddComponent<GameStateTweenPosition>();
        // The hud's mono is a UILabel whose enabled flag is what the assertions watch.
        hud.mono = hud.gameObject.AddComponent<UILabel>();
        Step();
        TapAndHold();
        Step(60);
        Assert.True(hud.mono.enabled);
        // IsCongci is set through reflection to start and end the sprint; mono is disabled while
        // it is true and enabled again after.
        typeof(UIJump).GetProperty("IsCongci").SetValue(null, true);
        Step(60);
        Assert.False(hud.mono.enabled);
        typeof(UIJump).GetProperty("IsCongci").SetValue(null, false);
        Step(60);
        Assert.True(hud.mono.enabled);
    }

    static LockRock Rock(GameObject sprite)
    {
        LockRock rock = new GameObject("rock").AddComponent<LockRock>();
        rock.lockedGo = sprite;
        return rock;
    }

    [Fact]
    public void LockRock_BreaksAfterTheCharactersHits_AndCountsForTheStoneMission()
    {
        // The saved mission list makes the first endless mission a break-stone mission, as the
        // cast below shows.
        PlayerPrefs.SetString("RandomMissionManager", "m10:;m11:;m12:");
        BuildLevel("L1");
        GameObject me = TapAndHold();
        GameObject sprite = new GameObject("sprite");
        sprite.SetActive(false);
        LockRock rock = Rock(sprite);
        int hits = PlayerSystem.Instance.GetHitRockNum();
        Assert.Equal(6, hits); // 7 - the hero's impact 1

        // i runs from 1 to 5, five of the 6 hits needed: the rock stands and the sprite stays
        // hidden, and the sixth hit breaks it and shows the sprite.
        for (int i = 1; i < hits; i++)
            Touch(rock, "OnCollisionEnter2D", me);
        Step();
        Assert.True(rock != null && !sprite.activeSelf);
        Touch(rock, "OnCollisionEnter2D", me);
        Step();

        Assert.True(rock == null && sprite.activeSelf);
        // A new RandomMissionManager instance reports one stone broken.
        RandomMissionManager.CreateInstance();
        Assert.Equal(1, ((Data_QuestMission_BreakStone)RandomMissionManager.Instance.endlessMissionDatas[0]).GetCur());
    }

    [Fact]
    public void Cicada_BreaksARockAtEachHit_AndEndsItsRideAfterItsRocks()
    {
        BuildLevel("L1");
        GameObject me = TapAndHold();
        Me m = me.GetComponent<Me>();
        Touch(Object.Instantiate(Resources.Load<GameObject>("3_Prop/DaoJu/My_guarder")).GetComponent<Guard01>(), "OnTriggerEnter2D", me);
        Guard01 cicada = Object.Instantiate(Resources.Load<GameObject>("3_Prop/DaoJu/chan")).GetComponentInChildren<Guard01>();
        Touch(cicada, "OnTriggerEnter2D", me);
        Step();
        Assert.True(m.isBug);
        Assert.Equal(2, m.bug3RockCount); // the cicada's, though Me already carries a shell
        Assert.Same(cicada, m.bugdata);

        // Each rock hit with the cicada breaks the rock at once; the second ends the ride, and
        // both count in curGetRockNum.
        Touch(Rock(null), "OnCollisionEnter2D", me);
        Step();
        Assert.True(m.isBug);
        Assert.Empty(Object.FindObjectsOfType<LockRock>());
        Touch(Rock(null), "OnCollisionEnter2D", me);
        Step();

        Assert.False(m.isBug);
        Assert.Equal(2, Data_RecordLevel.Instance.curGetRockNum);
    }

    [Fact]
    public void CarriedMountItem_IsSpentAndAppearsAtMe()
    {
        BuildLevel("L1");
        GameObject me = TapAndHold();
        PlayerSystem.Instance.itemSys.BugNum = 2;
        GameObject item = new GameObject("bugItem");
        // The item stays inactive until UI_Link holds its five named children and UIDaoJuItemBug
        // is added, so the item starts with its links in place.
        item.SetActive(false);
        item.AddComponent<TweenScale>();
        GameObject btn = Child(item, "btn");
        UI_Link link = item.AddComponent<UI_Link>();
        link.Links = new[] { "lock", "unlock", "num", "btn", "uselock" }
            .Select(n => new UI_Link.Data { name = n, linkObj = Child(item, n) }).ToArray();
        item.AddComponent<UIDaoJuItemBug>();
        item.SetActive(true);
        Step();

        // Invoking the button's onClick spends one of the 2 mounts, places a mount at Me's height
        // and hides the item.
        UIEventListener.Get(btn).onClick(btn);
        Assert.Equal(1, PlayerSystem.Instance.itemSys.BugNum);
        Guard01 mount = Object.FindObjectOfType<Guard01>();
        Assert.Equal(me.transform.position.y, mount.transform.parent.position.y);
        Assert.False(item.activeSelf);
    }

    [Fact]
    public void Pause_FreezesGameSpeedAndSlowTime()
    {
        BuildLevel("L1");
        TapAndHold();
        // Slow time starts before the pause. 6 s paused, 60 frames of 0.1 s, leave GameSpeed's
        // scale at 1E-05 with slow time still on.
        UISlowTime.Instance.Slow();
        BattleUI.Instance.Pause();
        Step(60, 0.1f);
        Assert.Equal(1E-05f, GameSpeed.otherTimeScale);
        Assert.True(UISlowTime.Instance.IsSlow);

        // 15 s after Resume, slow time has ended and the scale is back above 0.9.
        BattleUI.Instance.Resume();
        Step(150, 0.1f);
        Assert.False(UISlowTime.Instance.IsSlow);
        Assert.True(GameSpeed.otherTimeScale > 0.9f);
    }

    [Fact]
    public void DyingInANormalLevel_EndsTheRunWithoutARebornOffer()
    {
        BuildLevel("L1");
        GameObject me = TapAndHold();
        // In a normal level, death ends the run at once even with CompleteNextAd set; WinGetGold
        // shows within 3 s and CompleteNextAd is left true.
        adm.CompleteNextAd = true;
        me.GetComponent<Me>().AddHP(-3, 2);
        Assert.Equal(GameState.Gameover, LevelManager.Instance.gameState);
        Step(60, 0.05f);
        Assert.True(me == null);
        Assert.True(GameObject.Find("/UI Root").transform.Find("WinGetGold").gameObject.activeSelf);
        Assert.True(adm.CompleteNextAd);
    }

    [Fact]
    public void DyingInEndless_WithoutAnAdEndsTheRun()
    {
        BuildLevel("endless");
        GameObject me = TapAndHold();
        me.GetComponent<Me>().AddHP(-3, 2);
        // In endless the run is still Playing right after death; with no ad it turns to Gameover
        // within 3 s and Me is removed.
        Assert.Equal(GameState.Playing, LevelManager.Instance.gameState);
        Step(60, 0.05f);
        Assert.Equal(GameState.Gameover, LevelManager.Instance.gameState);
        Assert.True(GameUlti.GetMeInLevel() == null);
    }

    [Fact]
    public void DyingInEndless_AWatchedAdRebornsOnce()
    {
        BuildLevel("endless");
        GameObject me = TapAndHold();
        adm.CompleteNextAd = true;
        me.GetComponent<Me>().AddHP(-3, 2);
        Step(60, 0.05f);
        GameObject again = GameUlti.GetMeInLevel();
        Assert.True(me == null && again != null);
        // After the ad, the old Me is replaced by exactly one new Me at full blood, 3, and play
        // goes on.
        Assert.Equal(3, gc.nowBlood);
        Assert.Equal(GameState.Playing, LevelManager.Instance.gameState);
        Assert.Single(Object.FindObjectsOfType<Me>());

        // 2.1 s later, past the invulnerability, a second death ends the run even with an ad
        // ready, and CompleteNextAd is left true.
        Step(1, 2.1f);
        adm.CompleteNextAd = true;
        again.GetComponent<Me>().AddHP(-3, 2);
        Assert.Equal(GameState.Gameover, LevelManager.Instance.gameState);
        Assert.True(adm.CompleteNextAd);
    }

    [Fact]
    public void EndlessRun_BuildsLanesPast2000m_WithARewardLaneEvery1000m()
    {
        BuildLevel("endless", true); // a run played before: its lane builder is collected during this one
        Step();
        BuildLevel("endless", true);
        Step(40);
        // Before the tap, the lanes already hold an enemy of class 12.
        Assert.Contains(Object.FindObjectsOfType<Enemy>(), e => e.enemyClass == 12);
        GameObject me = TapAndHold();
        float start = GameUlti.GetStartPointInLevel().transform.position.y;
        // Me is moved 5 units a frame for 1000 frames, ending 4995 above the start.
        for (int i = 0; i < 1000; i++)
        {
            me.transform.position = new Vector3(0, start + 5 * i, 0);
            Step();
        }
        // A full collection that waits for finalizers makes sure the earlier run's lane builder is
        // gone before the reward record is read.
        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();
        var reward = LU2.CreateLU2.GetJiangLiLuRecord();
        // Two reward lanes exist by about 2000 m. The first lies near 1000 / 0.51 ≈ 1961 units, at
        // most 150 beyond, and its third value is 200.
        Assert.Equal(2, reward.Count);
        Assert.InRange(reward[0][0], 1000 / 0.51f - 5, 1000 / 0.51f + 150);
        Assert.Equal(200f, reward[0][2]);
        float run = Data_RecordLevel.Instance.runMeter;
        // The run meter counts from 400 units above the start at 0.51 m a unit: (4995 - 400) ×
        // 0.51 ≈ 2343 m, allowing up to 5 units less.
        Assert.InRange(run, (5 * 999 - 400 - 5) * 0.51f, (5 * 999 - 400) * 0.51f + 1);
        Assert.Contains(Object.FindObjectsOfType<LU2.LU2Frame>(), // past 2000 m, lanes still lie ahead
            lane => lane.name.Contains("|normal|") && lane.transform.position.y > me.transform.position.y);
        Assert.DoesNotContain(Object.FindObjectsOfType<LU2.LU2Frame>(), // lanes passed long ago are gone
            lane => lane.transform.position.y + lane.unityLength < me.transform.position.y - 200);
    }

    [Fact]
    public void LaneTables_RegroupOnReplaceAndReload_AndReadDotsInAnyLocale()
    {
        var lus = new LU2.LuDatas();
        lus.LoadFromJson();
        // A difficulty 1 replacement empties group 2, and reloading restores one entry in each of
        // the three groups.
        lus.Replace("ci120_2#b1", new LU2.Lu2Data { difficult = 1, UnityLength = 120 });
        Assert.Empty(lus.dataDic2[2]);
        lus.Replace("ci100_1#a1", new LU2.Lu2Data { difficult = 3, UnityLength = 100 }); // no ci3 group yet
        Assert.Single(lus.dataDic2[3]);
        lus.LoadFromJson();
        Assert.Equal(new[] { 1, 1, 1 }, lus.dataDic2.Values.Select(l => l.Count));

        var culture = System.Globalization.CultureInfo.CurrentCulture;
        // de-DE writes decimals with a comma, so reading 1.2 and 1.5 checks that the tables parse
        // dots in any culture; finally restores the culture for later tests.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            var wj = new LU2.WJData();
            wj.Load();
            Assert.Equal(1.2f, wj.GetCurSpeed(700));
            Assert.Equal(1.5f, wj.GetSpideTime(1500));
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void FlyingEgg_CracksAfterItsTouches()
    {
        BuildLevel("endless");
        new GameObject("eggs").AddComponent<FlyEggCreater>();
        GameObject me = TapAndHold();
        // With Me at y 420, three frames later a flying egg holding egg id 1 exists.
        me.transform.position = new Vector3(0, 420, 0);
        Step(3);
        FlyEgg flyEgg = Object.FindObjectOfType<FlyEgg>();
        GetEgg egg = flyEgg.GetComponentInChildren<GetEgg>();
        Assert.Equal("1", egg.eggID);
        // Each touch comes 1.1 s after the last, two by collision and one by the debug button.
        // After them egg 1 is in eggGetList, the flying egg is destroyed and the background is
        // red.
        Step(1, 1.1f);
        for (int i = 0; i < 2; i++)
        {
            egg.OnCollisionEnter2D(new Collision2D { gameObject = me });
            Step(1, 1.1f);
        }
        new GameObject("debug").AddComponent<GameDebug>();
        EngineLoop.Click("撞蛋"); // the debug panel's egg button is the last touch
        Step(2, 1.1f);
        Assert.Equal(new[] { "1" }, LevelManager.Instance.eggGetList);
        Assert.True(flyEgg == null);
        Assert.Equal(Color.red, BGColorChange.Instance.GetComponent<Renderer>().material.GetColor("_Color"));
    }
}
