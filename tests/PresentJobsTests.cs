/*
 * Drives the game's own scripts through the GameTest helpers. Each test builds only the scene
 * objects a script looks up by path, seeds PlayerPrefs or currencies, advances the engine with
 * Step, and then asserts on currencies, saved PlayerPrefs keys, singleton instances and UI state.
 * Ad rewards are paid only after a test sets adm.CompleteNextAd, and store purchases land only
 * when UnityPurchasing.ApprovePurchase follows SDKMessage.Buy. Level tests start a run with a
 * StartPause press and end it with a trigger on /Level/End. The exits reach their target only
 * after the test adds a Loading object in the loading scene.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Stamina, store restore, ad rewards, sprint start, ad removal, saving, level end and exits, modes, HUD, settings,
/// story and debug panel, each through the game's own classes, on the few scene objects those scripts look up.
/// </summary>
public class PresentJobsTests : GameTest
{
    /// <summary>
    /// Adding PlayerSystem to a new GameObject is expected to register it as PlayerSystem.Instance.
    /// The helper returns that singleton, so tests reach moneySys, itemSys and otherSys through the
    /// instance that registered.
    /// </summary>
    static PlayerSystem NewPlayer()
    {
        new GameObject("PlayerSystem", typeof(PlayerSystem));
        return PlayerSystem.Instance;
    }

    // ---------------------------------------------------------------- stamina

    [Fact]
    public void Stamina_ComesBackOnePer100Seconds_SinceTheSavedTime()
    {
        // The saved stamina and its timestamp are written before CreateInstance because the
        // manager reads these keys when it is created. With stamina at 2 and 250 seconds elapsed,
        // one point per 100 seconds gives 2 whole points, so the result is 4. The remaining 50
        // seconds do not add a third point.
        PlayerPrefs.SetInt("TiliManager_tili", 2);
        PlayerPrefs.SetString("TiliManagerlastSet", DateTime.Now.AddSeconds(-250).ToString());
        TiliManager.CreateInstance();

        // The steps let the manager's updates apply the regained stamina before CurTili is read.
        Step(20);

        Assert.Equal(4, TiliManager.Instance.CurTili);
    }

    [Fact]
    public void BuyStamina_Costs100Gold_AndTooLittleGoldTakesNothing()
    {
        MoneySystem money = NewPlayer().moneySys;
        // Stamina starts at 3 so that a single successful buy shows up as 4.
        PlayerPrefs.SetInt("TiliManager_tili", 3);
        TiliManager.CreateInstance();
        // The store is built first because a buy without enough gold opens its panel.
        UIStore store = Store();
        money.Gold = 150;

        // With 150 gold, one buy takes 100 gold and adds 1 stamina, leaving 50 gold and 4 stamina.
        TiliManager.Instance.BuyTili();
        Assert.Equal(4, TiliManager.Instance.CurTili);
        Assert.Equal(50, money.Gold);

        TiliManager.Instance.BuyTili(); // 50 gold: the store opens instead
        Assert.Equal(4, TiliManager.Instance.CurTili);
        Assert.Equal(50, money.Gold);
        // The open store panel is the only visible result of the refused buy.
        Assert.True(store.panel.activeSelf);
    }

    [Fact]
    public void TiliPurchase_GivesUnlimitedStamina_OnlyOnceApproved()
    {
        NewPlayer();
        TiliManager.CreateInstance();
        Step(1, 5f); // SDKMessage ignores buys within 5 s of the last one (and of the start)

        // Buy alone grants nothing, so isWuxian stays false until the purchase is approved.
        SDKMessage.GetOrCreateInstance().Buy("tili");
        Assert.False(TiliManager.Instance.isWuxian);

        // Approval switches on unlimited stamina. CurTili then reads 6, a decrement leaves it at
        // 6, and the flag is saved as tiliwuxian = 1.
        UnityPurchasing.ApprovePurchase("tili");
        Assert.Equal(6, TiliManager.Instance.CurTili);
        TiliManager.Instance.CurTili--; // a level start
        Assert.Equal(6, TiliManager.Instance.CurTili);
        Assert.Equal(1, PlayerPrefs.GetInt("tiliwuxian"));
    }

    // ---------------------------------------------------------------- IAP store

    [Fact]
    public void Restore_ReportsFailure_InTheTishiLabel_AndGrantsNothing()
    {
        MenuScene();

        // In this setup the restore ends in failure. The test checks that the failure text is
        // shown and that neither purchase flag is granted.
        UISetUp.GetOrCreateInstance().Btn_Restore();

        Assert.Equal("Restore Purchases Failed", UITishi.Instance.label_txt.text);
        Assert.False(PlayerSystem.Instance.isDoubleGold);
        Assert.False(PlayerPrefs.HasKey("tiliwuxian"));
        UITishi.Instance.ClickOk();
        // Object.Destroy takes effect at the end of a frame, so ClickOk's removal of the tip is
        // only visible after a Step.
        Step();
        Assert.Null(GameObject.FindObjectOfType<UITishi>());
    }

    // ---------------------------------------------------------------- ad rewards

    [Fact]
    public void FreeGold_IsGrantedOnlyForACompletedAd()
    {
        MoneySystem money = NewPlayer().moneySys;
        // The free button sits at the path UIStoreBtnFree expects under the store.
        GameObject btn = Child(null, "/UI Root/Store/free", typeof(UIStoreBtnFree));
        money.Gold = 0;

        // OnClick is sent the way an NGUI click would arrive. With no completed ad queued, gold
        // stays at 0.
        btn.SendMessage("OnClick");
        Assert.Equal(0, money.Gold);

        adm.CompleteNextAd = true;
        btn.SendMessage("OnClick");
        Assert.Equal(200, money.Gold);
    }

    [Fact]
    public void DoubleLevelGold_IsGrantedOnlyForACompletedAd()
    {
        // The WinGetGold hierarchy is built child by child, and UIWinGetGold is added only after
        // that, so its lookups find get_double with its tween, the Vboutton and the gold label.
        // Step then runs its start-up code.
        NewPlayer();
        GameObject win = Child(null, "/UI Root/WinGetGold");
        Child(null, "/UI Root/WinGetGold/get_double", typeof(TweenPosition));
        GameObject vbutton = Child(null, "/UI Root/WinGetGold/get_double/Vboutton");
        var label = Child(null, "/UI Root/WinGetGold/gold", typeof(UILabel), typeof(AudioSource), typeof(UIShowCollectGold)).GetComponent<UIShowCollectGold>();
        win.AddComponent<UIWinGetGold>();
        Step();

        Click(vbutton);
        // Forty steps let the click's follow-up finish before isDouble is checked. Without a
        // completed ad it stays false.
        Step(40);
        Assert.False(label.isDouble);

        adm.CompleteNextAd = true;
        Click(vbutton);
        Step(40);
        Assert.True(label.isDouble);
    }

    [Fact]
    public void AdEgg_OpensOnlyForACompletedAd_ThenWaits10Seconds()
    {
        MenuScene();
        var btn = Add<UIBtnAdEgg>(null, "/UI Root/AdEgg");

        btn.OpenEgg(); // the button's inspector-bound click
        Assert.Null(UIEndUnlockEggs.Instance);
        // ADEggTimes counts only openings that were paid for by a watched ad.
        Assert.Equal(0, Data_record.Instance.ADEggTimes);

        adm.CompleteNextAd = true;
        btn.OpenEgg();
        Assert.NotNull(UIEndUnlockEggs.Instance);
        // One completed ad opens the unlock screen with exactly one egg item.
        Assert.Single(UIEndUnlockEggs.Instance.GetComponentsInChildren<UIEndEggUnlockItem>());
        Assert.Equal(1, Data_record.Instance.ADEggTimes);

        adm.CompleteNextAd = true;
        btn.OpenEgg(); // within the 10 s cooldown: ignored, no ad is even asked for
        Assert.Equal(1, Data_record.Instance.ADEggTimes);
        // CompleteNextAd is still true, which shows the cooldown returned before any ad was
        // requested.
        Assert.True(adm.CompleteNextAd);
    }

    // ---------------------------------------------------------------- sprint start

    [Fact]
    public void SprintStart_TakesTheGoldOnce_AndSetsTheDistance()
    {
        MoneySystem money = NewPlayer().moneySys;
        // UI_Link maps names to objects, and UIJump resolves its buttons and background through
        // those names. The links are therefore filled in before UIJump is added, and Step runs its
        // start-up code.
        GameObject btn1 = Child(null, "/UI Root/Jump/btns/btn1"), btn2 = Child(null, "/UI Root/Jump/btns/btn2"), bg = Child(null, "/UI Root/Jump/bg");
        var link = Add<UI_Link>(null, "/UI Root/Jump");
        link.Links = new[]
        {
            new UI_Link.Data { name = "btn1", linkObj = btn1 }, new UI_Link.Data { name = "btn2", linkObj = btn2 },
            new UI_Link.Data { name = "bg", linkObj = bg },
        };
        link.gameObject.AddComponent<UIJump>();
        Step();
        money.Gold = 300;

        // 300 − 50 leaves 250, and the saved distance and the static IsCongci flag mark the run as
        // a sprint start.
        Click(btn1); // 1000 m for 50 gold
        Assert.Equal(250, money.Gold);
        Assert.Equal(1000f, PlayerPrefs.GetFloat("chongci_Dis"));
        Assert.True(UIJump.IsCongci);

        // The second option replaces the distance: 250 − 200 leaves 50, and 3000 m is saved.
        Click(btn2); // 3000 m for 200 gold
        Assert.Equal(50, money.Gold);
        Assert.Equal(3000f, PlayerPrefs.GetFloat("chongci_Dis"));
    }

    // ---------------------------------------------------------------- remove ads, save and load

    [Fact]
    public void RemoveAds_SetsTheFlagAndGives300Gold()
    {
        PlayerSystem player = NewPlayer();
        player.moneySys.Gold = 0;

        // RemoveAD both sets the paid flag and adds 300 gold, here from 0 to 300.
        player.otherSys.RemoveAD();

        Assert.True(player.otherSys.IsPayRemoveAD);
        Assert.Equal(300, player.moneySys.Gold);
    }

    [Fact]
    public void Progress_SurvivesAPlayerSystemRestart()
    {
        PlayerSystem player = NewPlayer();
        TiliManager.CreateInstance();
        // A fresh player with no saved keys starts with 50 gold.
        Assert.Equal(50, player.moneySys.Gold); // a first launch's gold
        player.moneySys.Gold = 1234;
        player.moneySys.Dim = 56;
        player.moneySys.Sprit = 7;
        player.itemSys.BugNum = 3;
        player.isDoubleGold = true;
        // RemoveAD adds 300 gold on top of the 1234 set above, which is why the reload expects
        // 1534.
        player.otherSys.RemoveAD();
        TiliManager.Instance.CurTili = 2;

        // Both singletons are destroyed, and the Step lets the destruction land, so the reload
        // reads everything back from PlayerPrefs.
        UnityEngine.Object.Destroy(player.gameObject);
        UnityEngine.Object.Destroy(TiliManager.Instance.gameObject);
        Step();
        Assert.Null(PlayerSystem.Instance);

        player = NewPlayer();
        TiliManager.CreateInstance();
        // 1234 set directly + 300 from RemoveAD = 1534.
        Assert.Equal(1534, player.moneySys.Gold);
        Assert.Equal(56, player.moneySys.Dim);
        Assert.Equal(7, player.moneySys.Sprit);
        Assert.Equal(3, player.itemSys.BugNum);
        Assert.True(player.isDoubleGold);
        Assert.True(player.otherSys.IsPayRemoveAD);
        Assert.Equal(2, TiliManager.Instance.CurTili);
    }

    // ---------------------------------------------------------------- win, leave/retry/advance

    [Fact]
    public void WinNormalLevel_BanksGoldOnce_CountsTheFinish_SavesStarsAndBestScore()
    {
        Level level = BuildLevel("L4"); // stars: nits 50%, fireflies 50%, full health
        MoneySystem money = PlayerSystem.Instance.moneySys;
        int gold = money.Gold;
        // 6 of 10 nits is 60%, which earns the nit star. 3 of 10 gold is 30%, below the 50% needed
        // for the gold star.
        GameEvent.OnBornNit(10);
        GameEvent.OnGetNit(6);
        GameEvent.OnBornGold(10);
        GameEvent.OnGetGold(3);
        // The StartPause press starts the run, and the steps let it begin before the finish is
        // triggered.
        GameObject.Find("/UI Root/StartPause").SendMessage("OnPress", true);
        Step(10);

        // Sending OnTriggerEnter2D with Me's collider stands in for the player reaching the end
        // zone.
        GameObject.Find("/Level/End").SendMessage("OnTriggerEnter2D", GameObject.FindObjectOfType<Me>().GetComponent<Collider2D>());
        Step(100, 0.05f); // the result card opens
        Assert.True(level.card.activeInHierarchy);
        level.card.SendMessage("OnClick");
        level.card.SendMessage("OnClick"); // a quick double tap
        Step(100, 0.05f);

        // Only the 3 gold collected is banked, even though the card was tapped twice.
        Assert.Equal(gold + 3, money.Gold);
        Assert.Equal(1, PlayerPrefs.GetInt("Data_LevelData:L4finish count"));
        Assert.Equal(1, PlayerPrefs.GetInt("Data_LevelData:L4s_nit50"));
        Assert.Equal(1, PlayerPrefs.GetInt("Data_LevelData:L4s_full"));
        Assert.False(PlayerPrefs.HasKey("Data_LevelData:L4s_gold50"));
        Assert.True(level.winPanel.activeSelf);
        Assert.Equal("3", level.winPanel.GetComponent<UIWInPanel>().label_scoreMuti.text); // 2 stars + 1
        // Score is 6 nits × 100 + 3 gold × 20 = 660, multiplied by the star multiplier 3, giving
        // 1980.
        Assert.Equal((6 * 100 + 3 * 20) * 3, PlayerPrefs.GetInt("Data_LevelData:L4best score"));
        // EngineLoop.LastException stays null only if no script threw during the steps.
        Assert.Null(EngineLoop.LastException);
    }

    [Theory]
    [InlineData("")]
    [InlineData("2;3")]
    public void FirstFinishOfL3_PutsItsTwoCapsulesFirstInTheGacha(string saved)
    {
        BuildLevel("L3");
        // Whether the saved capsule string is empty or "2;3", the first finish of L3 must leave it
        // as exactly "10;10".
        Data_record.Instance.niudanstr = saved;
        GameObject.Find("/UI Root/StartPause").SendMessage("OnPress", true);
        Step(10);
        GameObject.Find("/Level/End").SendMessage("OnTriggerEnter2D", GameObject.FindObjectOfType<Me>().GetComponent<Collider2D>());
        Step();
        Assert.Equal("10;10", Data_record.Instance.niudanstr);
    }

    [Theory]
    [InlineData("BackToMenu", "Main_level")]
    [InlineData("SelectLevelPanel", "Main_level")]
    [InlineData("LoadthisLevel", "L4")]
    public void LeaveOrRetry_GoesThroughTheLoaderToItsTarget(string button, string target)
    {
        BuildLevel("L4");
        Data_RecordLevel record = Data_RecordLevel.Instance;
        // The time scale is lowered so the test can see a return to the menu reset it to 1.
        GameSpeed.otherTimeScale = 0.2f;

        // Reflection calls the public LevelManager method whose name matches the theory's button
        // string.
        typeof(LevelManager).GetMethod(button).Invoke(LevelManager.Instance, null); // an NGUI button's bound method
        Step(3);

        Assert.Equal("loading", SceneManager.GetActiveScene().name);
        // Global.loadName carries the destination across the loading scene.
        Assert.Equal(target, Global.loadName);
        // Loading reads Global.loadName and switches to that scene, and the Step lets the switch
        // happen.
        new GameObject("Loading", typeof(Loading)); // the loading scene's object
        Step();
        Assert.Equal(target, SceneManager.GetActiveScene().name);
        Assert.Null(LevelManager.Instance);
        Assert.Null(Data_RecordLevel.Instance);
        GameEvent.OnGetGold(1);
        Assert.Equal(0, record.curGetGoldNum); // the destroyed record no longer listens
        // Only exits to the menu record the last battle level and the flag that tells the menu
        // what to open.
        if (target == "Main_level")
        {
            Assert.Equal("L4", Global.lastBattleLevelName);
            Assert.Equal(1f, GameSpeed.otherTimeScale);
            // BackToMenu asks the menu to show the level map, and SelectLevelPanel asks it to show
            // the next level.
            Assert.True(button == "BackToMenu" ? Global.needShowLevelModel : Global.needShowNextLevel);
        }
    }

    [Theory]
    [InlineData("Mainmenu_Upgrade", true, false, false)]
    [InlineData("BackToMenu", false, true, false)]
    [InlineData("SelectLevelPanel", false, true, true)]
    public void LevelEndButtons_OpenTheirScreenInTheMenu(string button, bool upgrade, bool map, bool briefing)
    {
        // L0 and L1 are marked finished, and L1 gets one star, so L2 is unlocked for the briefing
        // case.
        PlayerPrefs.SetInt("Data_LevelData:L0finish count", 1);
        PlayerPrefs.SetInt("Data_LevelData:L1finish count", 1);
        PlayerPrefs.SetInt("Data_LevelData:L1s_nit50", 1); // L2 needs L1 cleared and 1 star
        BuildLevel("L1");
        typeof(LevelManager).GetMethod(button).Invoke(LevelManager.Instance, null);
        Step(3);
        new GameObject("Loading", typeof(Loading));
        Step();
        Assert.Equal("Main_level", SceneManager.GetActiveScene().name);

        // These menu objects are built after the scene load, because Main_Level reads the Global
        // flags in its start-up code during the Step below.
        GameObject briefingGo = Child(null, "UI Root/CapterMenu/StarMissin");
        briefingGo.SetActive(false);
        Main_Level menu = new GameObject("Main_level").AddComponent<Main_Level>();
        menu.upgrade = Child(null, "UI Root/upgrade");
        menu.upgrade.SetActive(false);
        menu.levelModel = Child(null, "UI Root/levels");
        menu.levelModel.SetActive(false);
        PressLevel l2 = Add<PressLevel>(menu.levelModel, "L2");
        l2.sceneName = "L2";
        l2.transform.position = new Vector3(0, 0.2f, 0); // the centred node
        Step();

        Assert.Equal(upgrade, menu.upgrade.activeSelf);
        Assert.Equal(map, menu.levelModel.activeSelf);
        Assert.Equal(briefing, briefingGo.activeSelf);
        // All three flags are cleared once they have been used, so entering the menu again does
        // not reopen the screen.
        Assert.False(Global.needOpenUpgrade || Global.needShowLevelModel || Global.needShowNextLevel);
    }

    // ---------------------------------------------------------------- modes and badges, HUD

    [Fact]
    public void ClassicMode_OpensAfterL5_AndNewCharacterShowsTheBadge()
    {
        NewPlayer();
        GameObject tip = Child(null, "/UI Root/home/tip");
        Add<UIWinPanelHomeBtnTip>(null, "/UI Root/home").tip = tip;
        // Before L5 is cleared, classic mode is closed and the home badge is hidden.
        Step(10);
        Assert.False(GameUlti.IsClasicOpen());
        Assert.False(tip.activeSelf);

        Data_Util.GetLevelData("L5").FinishCount++; // as a first clear of L5 does
        // The tip component re-checks its conditions over these steps and shows the badge once
        // classic mode opens.
        Step(100);
        Assert.True(GameUlti.IsClasicOpen());
        Assert.True(tip.activeSelf);

        new GameObject("Main_level", typeof(Main_Level)); // the menu is entered
        Step();
        // Entering the menu records that the classic-mode tip has been seen, which removes that
        // reason for the badge.
        Assert.True(Data_record.Instance.HasTipClassicOpenMainlevel);
        Data_Util.GetCharacter("2").UnlockCharacter();
        Assert.True(GameUlti.HasNewCharacter());
        Data_Util.GetCharacter("2").Save(); // the card was seen
        Assert.False(GameUlti.HasNewCharacter());
        // Once the new character's card has been saved as seen, nothing is left to show, and the
        // steps let the tip hide.
        Step(100);
        Assert.False(tip.activeSelf);
    }

    [Fact]
    public void WalletAndRunMeter_LabelsFollowTheGame()
    {
        BuildLevel("L4");
        var bar = Add<UI_MoneyBar>(null, "/UI Root/bar");
        bar.label_gold = Add<UILabel>(null, "/UI Root/bar/gold");
        bar.label_dim = Add<UILabel>(null, "/UI Root/bar/dim");
        var meter = Child(null, "/UI Root/meter", typeof(UILabel), typeof(UI_RunMeter)).GetComponent<UILabel>();
        PlayerSystem.Instance.moneySys.Gold = 42;
        PlayerSystem.Instance.moneySys.Dim = 7;

        GameObject.Find("/UI Root/StartPause").SendMessage("OnPress", true); // the first tap clones Me into the run
        Me me = GameObject.FindObjectOfType<Me>();
        me.enabled = false; // the steering is not under test: the run's position is set here
        me.transform.position = new Vector3(0, 100, 0);
        // Two steps let both label components refresh from the wallet and from Me's position.
        Step(2);

        Assert.Equal("42", bar.label_gold.text);
        Assert.Equal("7", bar.label_dim.text);
        Assert.Equal("51", meter.text); // 100 units × 0.51 m
    }

    // ---------------------------------------------------------------- settings, story

    [Fact]
    public void Settings_SoundToggles_AndSensitivitySliderSaves()
    {
        MenuScene();
        // The sensitivity is saved before the panel is created, so the slider starts from it.
        PlayerPrefs.SetInt("sensitive", 25);
        UISetUp setUp = UISetUp.GetOrCreateInstance();
        var slider = setUp.GetComponentInChildren<UISlider>();
        Assert.Equal(0.75f, slider.value);
        Step();

        // The first click mutes the listener, saves audioOffOn = 1 and shows soundOff. The second
        // click reverses all three.
        Click(setUp.soundbutton);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("audioOffOn"));
        Assert.True(setUp.soundOff.activeSelf);
        Click(setUp.soundbutton);
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("audioOffOn"));
        Assert.True(setUp.soundOn.activeSelf);

        slider.value = 1f;
        slider.GetComponent<GetSliderValue>().SetValve(); // the slider's onChange
        Assert.Equal(30, PlayerPrefs.GetInt("sensitive"));

        // The exit clip's length is set to 0.5 s so that the panel's destruction after the clip
        // falls within the steps that follow.
        setUp.GetComponent<Animation>()["UpgradeOut"].length = 0.5f;
        Click(setUp.backbutton);
        Step();
        Assert.True(UISetUp.GetInstance() != null); // the exit animation plays first
        Step(30);
        Assert.True(UISetUp.GetInstance() == null); // destroyed
    }

    [Fact]
    public void Story_ShowsOnlyOnTheFirstRun()
    {
        GameObject story = new GameObject("story");
        // Both StratStory objects share one story prefab. The first instantiates it and saves
        // storyon = 1, and the second finds the key and shows nothing, leaving a single clone.
        Add<StratStory>(null, "/start1").story = story;
        Step();
        Add<StratStory>(null, "/start2").story = story;
        Step();

        Assert.Single(Array.FindAll(GameObject.FindObjectsOfType<Transform>(), t => t.name == "story(Clone)"));
        Assert.Equal(1, PlayerPrefs.GetInt("storyon"));
    }

    // ---------------------------------------------------------------- debug panel

    [Fact]
    public void DebugPanel_MoneyButtons_AndClearStaminaInALevel()
    {
        BuildLevel("L4");
        TiliManager.CreateInstance();
        MoneySystem money = PlayerSystem.Instance.moneySys;
        money.Gold = 0;
        money.Dim = 4;
        Child(null, "/debug", typeof(GameDebug));

        // EngineLoop.Click presses an on-screen GUI button by its label. The first label opens the
        // money section, and the Step lets its buttons appear before they are pressed.
        EngineLoop.Click("显示货币相关");
        Step();
        EngineLoop.Click(">>>>>>>Gold  100");
        EngineLoop.Click("----- Dim  100");
        EngineLoop.Click("清空体力");
        Step();

        Assert.Equal(100, money.Gold);
        // Dim starts at 4 and ends at 0 after its decreasing button is pressed, and the stamina
        // button leaves CurTili at 0.
        Assert.Equal(0, money.Dim);
        Assert.Equal(0, TiliManager.Instance.CurTili);
    }
}
