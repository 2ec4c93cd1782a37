/*
 * Tests the screens opened from the menu and the results: store, egg unlocking, gacha top-up,
 * unlock hints, rider upgrade and quest missions. RunInLevel stands in for a run in progress with
 * a disabled LevelManager and a Data_RecordLevel, so GameEvent calls raised afterwards count
 * toward the run. RiderCard and QuestPanel build those screens, and QuestPanel seeds the saved
 * mission string before the panel loads it. Purchases are granted only through
 * UnityPurchasing.ApprovePurchase, and ad rewards only after adm.CompleteNextAd is set.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// The screens the menu and the results open: store, eggs, gacha top-up, how to unlock, rider upgrade, missions.
/// </summary>
public class ScreenJobsTests : GameTest
{
    /// <summary>
    /// Reads the current PlayerSystem on every access, so it always follows whichever instance is
    /// live.
    /// </summary>
    static MoneySystem Money { get { return PlayerSystem.Instance.moneySys; } }

    static GameObject Find(Component c, string path)
    {
        // Transform.Find returns null for a missing path, so a wrong path fails here with a
        // NullReferenceException.
        return c.transform.Find(path).gameObject;
    }

    /// <summary>A level in which a run is going on: the level manager and its run record (its own Start is left out).</summary>
    static void RunInLevel()
    {
        var level = new GameObject("LevelManager");
        // The LevelManager is disabled so that its level setup does not run. Only its instance and
        // fields, such as eggGetList and gameState, are used.
        level.AddComponent<LevelManager>().enabled = false;
        // The run record is created after the manager so that the GameEvent calls which follow are
        // counted for this run.
        Data_RecordLevel.CreateInstance();
        Step();
    }

    [Fact]
    public void Store_ShowsPrices_AndGrantsOnlyAnApprovedPurchase()
    {
        MenuScene();
        var ui = Store();
        var product = ui.productBtns[0];
        var price = product.transform.Find("price").GetComponent<UILabel>();

        UIStore.Instance.Show();
        Assert.True(ui.panel.activeSelf);
        // The price label shows the localized price text the IAP layer holds for that product id.
        Assert.Equal(PlayerSystem.Instance.iap.jiageMap["1000_gold_coins"], price.text);

        int gold = Money.Gold;
        Step(1, 5f); // SDKMessage ignores a purchase within 5 s of the last one (and of the start)
        Click(product);
        // A click only requests the purchase, so gold is unchanged until approval.
        Assert.Equal(gold, Money.Gold);

        UnityPurchasing.ApprovePurchase("1000_gold_coins");
        // Approval of this product adds 3000 gold to what was held.
        Assert.Equal(gold + 3000, Money.Gold);
    }

    [Fact]
    public void EggsWonInARun_OpenOneByOne_GrantTheirRewards_ThenTheResultsGoOn()
    {
        MenuScene();
        RunInLevel();
        LevelManager.Instance.eggGetList.Add("1");
        bool goOn = false;

        UIEndUnlockEggs.CheckInstance();
        var eggs = UIEndUnlockEggs.Instance;
        // The callback is how the screen hands control back to the results, so goOn records
        // whether it has run.
        eggs.Init(delegate { goOn = true; });
        var item = eggs.GetComponentInChildren<UIEndEggUnlockItem>();
        var bg = Find(eggs, "bg");
        int gold = Money.Gold, dim = Money.Dim;

        Click(bg);
        // The first tap opens the egg, and the small steps let its animation deliver the reward.
        Step(100, 0.05f);
        // rewardInfo has the form type:amount, and only a gold or dim reward changes those two
        // balances.
        var reward = item.rewardInfo.Split(':');
        int amount = int.Parse(reward[1]);
        Assert.Equal(reward[0] == "gold" ? gold + amount : gold, Money.Gold);
        Assert.Equal(reward[0] == "dim" ? dim + amount : dim, Money.Dim);
        // Opening removes the egg from the run's list, so it is not offered again.
        Assert.Empty(LevelManager.Instance.eggGetList);

        // With all eggs opened, the next tap closes the screen, calls the callback and clears the
        // instance.
        Click(bg);
        Step();
        Assert.True(goOn);
        Assert.Null(UIEndUnlockEggs.Instance);
    }

    [Fact]
    public void EggWithAShield_AddsShells_NotSlowTime()
    {
        MenuScene();
        RunInLevel();
        LevelManager.Instance.eggGetList.Add("3");
        UIEndUnlockEggs.CheckInstance();
        // A null callback is accepted when nothing has to run after the screen closes.
        UIEndUnlockEggs.Instance.Init(null);
        var item = UIEndUnlockEggs.Instance.GetComponentInChildren<UIEndEggUnlockItem>();
        int shells = PlayerSystem.Instance.itemSys.ShellNum, slow = PlayerSystem.Instance.itemSys.SlowTimeNum;

        // The reward is overwritten before DoOpen so the outcome is fixed. The value hudun:2 must
        // go to shells and not to slow time.
        item.rewardInfo = "hudun:2";
        item.DoOpen();
        Step(100, 0.05f);

        Assert.Equal(shells + 2, PlayerSystem.Instance.itemSys.ShellNum);
        Assert.Equal(slow, PlayerSystem.Instance.itemSys.SlowTimeNum);
    }

    [Fact]
    public void EggsJustOpened_TapBeforeTheRewardArrives_DoesNotCloseTheScreen()
    {
        MenuScene();
        RunInLevel();
        LevelManager.Instance.eggGetList.Add("2");
        bool goOn = false;
        UIEndUnlockEggs.CheckInstance();
        UIEndUnlockEggs.Instance.Init(delegate { goOn = true; });
        var bg = Find(UIEndUnlockEggs.Instance, "bg");

        Click(bg);
        // Ten short steps are too few for the reward to arrive, so the second tap lands while the
        // egg is still opening.
        Step(10, 0.05f);
        Click(bg);
        Step();

        Assert.False(goOn);
        Assert.NotNull(UIEndUnlockEggs.Instance);
    }

    [Fact]
    public void Gacha_WithTooFewSprites_OffersCrystals_AndPayingStartsTheRoll()
    {
        MenuScene();
        // 9 sprites is too few for a roll, and 25 crystals is enough to pay the top-up.
        Money.SetMoney(MoneySystem.MoneyType.Sprit, 9);
        Money.SetMoney(MoneySystem.MoneyType.Dim, 25);
        var machine = new GameObject("EggGetUI");
        // The machine is kept inactive while its fields are wired, so its start-up code sees them
        // all when it is activated.
        machine.SetActive(false);
        var ui = machine.AddComponent<EggGetUI>();
        ui.go_rollBtn = Child(machine, "roll", typeof(TweenPosition));
        ui.go_door = Child(machine, "door");
        ui.go_props = Child(machine, "props");
        ui.go_force = Child(machine, "force");
        ui.icon_play = Child(machine, "play");
        ui.icon_stop = Child(machine, "stop");
        ui.anim_door = Child(Child(machine, "doorAnim", typeof(Animation)), "door");
        machine.SetActive(true);
        Step(10, 0.05f);

        // Rolling with too few sprites opens the top-up offer instead, and spends nothing.
        Click(ui.go_rollBtn);
        Assert.NotNull(UI_NoEnoughSprit.Instance);
        Assert.Equal(9, Money.GetMoney(MoneySystem.MoneyType.Sprit));
        Assert.False(ui.icon_stop.activeSelf);

        Click(Find(UI_NoEnoughSprit.Instance, "pay"));
        // Paying takes 10 crystals (25 − 15), leaves the sprites at 9 and starts the roll, as the
        // stop icon and force object show.
        Assert.Equal(15, Money.Dim);
        Assert.Equal(9, Money.GetMoney(MoneySystem.MoneyType.Sprit));
        Assert.True(ui.icon_stop.activeSelf);
        Assert.True(ui.go_force.activeSelf);
    }

    [Fact]
    public void HowToUnlock_ShowsTheCharactersConditions_AndTicksTheMetOnes()
    {
        MenuScene();
        var tip = new GameObject("tip").AddComponent<UITipUnlockCopy>();
        // Character 3 maps to sprite bl03 and to a condition of owning 2000 gold.
        tip.characterID = "3";

        tip.OnClick();
        var howTo = UIHowToUnlock.Instance;
        Assert.Equal("bl03", howTo.sprite_character.spriteName);
        Assert.Equal("Own 2000 gold", howTo.label_cond.text);

        Money.Gold = 2000;
        // A second click reuses the same hint instance and adds the tick now that 2000 gold is
        // held.
        tip.OnClick();
        Assert.Same(howTo, UIHowToUnlock.Instance);
        Assert.Equal("Own 2000 gold √", howTo.label_cond.text);
    }

    /// <summary>The rider card of the menu: the panel, its upgrade button with three cost rows.</summary>
    static UIupgrade_rider RiderCard(string rideId)
    {
        var card = new GameObject("rider" + rideId);
        // The card stays inactive while its tree is built, so both components find the BuyButton
        // and the three cost rows when it is activated.
        card.SetActive(false);
        var panel = card.AddComponent<UIupgrade_rider>();
        panel.rideid = rideId;
        var btn = Child(card, "upgrade");
        Child(btn, "BuyButton");
        // Each cost row holds an icon, a needed amount and a held amount. The upgrade fills them
        // in row order.
        foreach (var row in new[] { "Fnum", "Fnum (1)", "Fnum (2)" })
        {
            var r = Child(btn, row);
            Child(r, "GShow", typeof(UISprite));
            Child(r, "NeedNum", typeof(UILabel));
            Child(r, "NowNum", typeof(UILabel));
        }
        btn.AddComponent<UIUpgradbtn_rider>();
        card.SetActive(true);
        Step();
        return panel;
    }

    [Fact]
    public void RiderUpgrade_PaysEveryCost_AndRaisesTheLevel()
    {
        MenuScene();
        // Level 1 costs 100 gold, 5 crystals and 5 sprites here. The balances go 150 → 50, 5 → 0
        // and 5 → 0.
        Money.Gold = 150;
        Money.Dim = 5;
        Money.SetMoney(MoneySystem.MoneyType.Sprit, 5);
        var card = RiderCard("1");

        Click(card.transform.Find("upgrade/BuyButton").gameObject);

        Assert.Equal(1, card.rideData.curLv);
        Assert.Equal(1, PlayerPrefs.GetInt("ride_1_curLv"));
        Assert.Equal(50, Money.Gold);
        Assert.Equal(0, Money.Dim);
        Assert.Equal(0, Money.GetMoney(MoneySystem.MoneyType.Sprit));
        // After the upgrade the first row shows the next level's gold cost of 200.
        Assert.Equal("/ 200", card.transform.Find("upgrade/Fnum/NeedNum").GetComponent<UILabel>().text);
        Assert.Equal("0", card.transform.Find("upgrade/Fnum (1)/NowNum").GetComponent<UILabel>().text); // refreshed after the last payment
    }

    [Fact]
    public void RiderUpgrade_ShortOfOneCurrency_TakesNothing()
    {
        MenuScene();
        Money.Gold = 150;
        Money.Dim = 5;
        // Sprites are one short of 5, so the whole upgrade is refused and no currency is taken.
        Money.SetMoney(MoneySystem.MoneyType.Sprit, 4);
        var card = RiderCard("1");

        Click(card.transform.Find("upgrade/BuyButton").gameObject);

        Assert.Equal(0, card.rideData.curLv);
        Assert.Equal(150, Money.Gold);
        Assert.Equal(5, Money.Dim);
        Assert.Equal(4, Money.GetMoney(MoneySystem.MoneyType.Sprit));
    }

    /// <summary>The quest panel of the endless start / results, with the saved missions `saved`.</summary>
    static UI_QuestMissionManager QuestPanel(GameObject root, string saved)
    {
        // Saved missions are id:progress entries separated by semicolons. They must be written
        // before ShowQuestPanel, because that is when RandomMissionManager loads them.
        PlayerPrefs.SetString("RandomMissionManager", saved);
        UI_QuestMissionManager.ShowQuestPanel(root.transform);
        return UI_QuestMissionManager.Instance;
    }

    static UILabel Bar(UI_QuestMissionManager panel, int index)
    {
        // Returns the progress label of the mission item at that position in the panel.
        return panel.GetComponentsInChildren<UI_Quest_Mission>()[index].bar.label_tip;
    }

    [Fact]
    public void Missions_CountTheRun_AndSaveTheCumulativeProgress()
    {
        var root = MenuScene();
        RunInLevel();
        // The events are raised before the panel is shown, so the run's totals are already there
        // when the missions read them.
        GameEvent.OnGetGold(30);
        GameEvent.OnGetNit(12);

        var panel = QuestPanel(root, "m1:;m2:100;m5:");
        RandomMissionManager.Instance.Save();
        Step(10, 0.05f);

        Assert.Equal("30/50", Bar(panel, 0).text);
        // m2 adds this run's 30 gold to its saved 100, giving 130. m1 and m5 show only the run's
        // 30 gold and 12 nits.
        Assert.Equal("130/500", Bar(panel, 1).text);
        Assert.Equal("12/30", Bar(panel, 2).text);
        // Save persists only m2's cumulative 130. The per-run missions keep an empty progress
        // field.
        Assert.Equal("m1:;m2:130;m5:", PlayerPrefs.GetString("RandomMissionManager"));

        UI_QuestMissionManager.ShowQuestPanel(root.transform, true); // shown again for the achievements
        Step();
        // Showing the panel again, first for achievements and then for missions, keeps three items
        // in the Grid rather than adding more.
        Assert.Equal(3, panel.transform.Find("Grid").childCount);
        Assert.All(panel.GetComponentsInChildren<UI_Quest_chengjiu>(), c => Assert.True(c.enabled));
        UI_QuestMissionManager.ShowQuestPanel(root.transform);
        Step();
        Assert.Equal(3, panel.transform.Find("Grid").childCount);
        Assert.Equal("30/50", Bar(panel, 0).text);
    }

    [Fact]
    public void Missions_TheAchievementsPanel_StandsTheRunsEnd()
    {
        var root = MenuScene();
        RunInLevel();
        UI_QuestMissionManager.ShowQuestPanel(root.transform, true);
        // Ending the run while the achievements panel is open must still move the manager to state
        // 2 without an exception.
        GameEvent.OnLevelEnd();
        Step(2);
        Assert.Equal(2, LevelManager.Instance.gameState);
        Assert.Null(EngineLoop.LastException);
    }

    [Fact]
    public void Missions_OfStonesBeesAndCicadas_EachCountTheirOwnThing()
    {
        var root = MenuScene();
        RunInLevel();
        GameEvent.OnGetRock(2);
        GameEvent.OnGetBee(1);
        GameEvent.OnGetBug(3);

        QuestPanel(root, "m10:;m11:;m12:");
        var missions = RandomMissionManager.Instance.endlessMissionDatas;

        Assert.Equal(2, ((Data_QuestMission_BreakStone)missions[0]).GetCur());
        Assert.Equal(1, ((Data_QuestMission_RideBeeNum)missions[1]).GetCur());
        // The third mission reads 0 even though bugs were collected, so OnGetBug does not feed it.
        Assert.Equal(0, ((Data_QuestMission_RideZhiliaoNum)missions[2]).GetCur());
    }

    [Fact]
    public void Missions_FinishedOnes_PayTheirRewardAtTheRunsEnd_AndAreReplaced()
    {
        var root = MenuScene();
        RunInLevel();
        var panel = QuestPanel(root, "m1:;m5:;m7:");
        int gold = Money.Gold;

        // 60 gold meets m1's goal of 50, while 5 nits stays short of m5's 30. Only m1 is finished
        // at the run's end.
        GameEvent.OnGetGold(60);
        GameEvent.OnGetNit(5);
        GameEvent.OnLevelEnd();
        Step(60, 0.05f);

        var missions = RandomMissionManager.Instance.endlessMissionDatas;
        // m1's reward of 100 gold is paid, and m1 is replaced in place by a mission marked
        // isNewMission.
        Assert.Equal(gold + 100, Money.Gold);
        Assert.NotEqual("m1", missions[0].id);
        Assert.True(missions[0].isNewMission);
        Assert.Equal("m5", missions[1].id);
        Assert.Equal("m7", missions[2].id);
        // The saved string is rewritten with the replacement's id first.
        Assert.StartsWith(missions[0].id + ":", PlayerPrefs.GetString("RandomMissionManager"));
    }

    [Fact]
    public void Missions_RerollNeedsAWatchedAd_AndPaysNoReward()
    {
        var root = MenuScene();
        var panel = QuestPanel(root, "m1:;m5:;m7:");
        // useFor is set to endlessStart before the reroll.
        SetQuestsChildrenActive.useFor = SetQuestsChildrenActive.Enum_Use.endlessStart;
        var item = panel.GetComponentsInChildren<UI_Quest_Mission>()[1];
        int gold = Money.Gold, dim = Money.Dim;

        // Without a completed ad the reroll does nothing, and m5 stays.
        item.ResetMissionByAD();
        Assert.Equal("m5", RandomMissionManager.Instance.endlessMissionDatas[1].id);

        adm.CompleteNextAd = true;
        item.ResetMissionByAD();
        var missions = RandomMissionManager.Instance.endlessMissionDatas;
        // The replacement has a new id that differs from both remaining missions, and no gold or
        // crystals change.
        Assert.NotEqual("m5", missions[1].id);
        Assert.NotEqual(missions[0].id, missions[1].id);
        Assert.NotEqual(missions[2].id, missions[1].id);
        Assert.Equal(gold, Money.Gold);
        Assert.Equal(dim, Money.Dim);
    }
}
