/*
 * Each test hand-builds the UI objects a data screen holds and seeds PlayerPrefs or PlayerSystem's
 * money, then advances frames with Step and drives input with Click. It then checks the Data_Util
 * tables, the money and the keys written back to PlayerPrefs. Card, UpgradeButton and LevelNode
 * build object trees under the child names the scripts look up, and wire fields while the objects
 * are not yet active. Tests that touch money or the selected character first call
 * PlayerSystem.CreateInstance.
 */
using System.Linq;
using AnimationOrTween;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs on the data layer (Data_Util and its tables): level map, character upgrade/select/unlock,
/// copied attributes, gacha draw.
/// </summary>
public class DataJobsTests : GameTest
{
    // A character card as the character screen holds it: the card (UIupgrade1) with its "USED" mark.
    static UIupgrade1 Card(GameObject parent, string id, params System.Action<GameObject>[] children)
    {
        // Each card is named card plus its id, for example card2, and gets a USED child, which
        // UpgradeButtonsWorkOnACardWithoutTheUsedMark renames to show the buttons do not need it.
        var card = Child(parent, "card" + id);
        Child(card, "USED");
        foreach (var add in children) add(card);
        var ui = card.AddComponent<UIupgrade1>();
        ui.characterid = id;
        return ui;
    }

    static System.Action<GameObject> UpgradeButton(string name, bool isHP)
    {
        // isHP picks what the button raises: the HP button raises curHPLevel and hp, and the other
        // raises curSkillLevel and impact, as UpgradeButtonsPayAndRaiseHpAndSkill checks.
        return card => Child(card, name).AddComponent<UIUpgradbtn>().isHP = isHP;
    }

    static PressLevel LevelNode(string level)
    {
        var node = Child(null, level);
        var unlockGo = Child(node, "unlockGo");
        var lockGo = Child(node, "lockGo");
        Child(lockGo, "unlock");
        var stars = new[] { Child(unlockGo, "s1"), Child(unlockGo, "s2"), Child(unlockGo, "s3") };
        var label = Add<UILabel>(node, "need");
        // The node stays inactive while PressLevel is added and its fields are wired, and is
        // activated only once all of them are set.
        node.SetActive(false);
        var press = node.AddComponent<PressLevel>();
        press.sceneName = level;
        press.unlockGo = unlockGo;
        press.lockGo = lockGo;
        press.stars = stars;
        press.label_needStarNum = label;
        press.lockUIPlayAnimation = lockGo.AddComponent<UIPlayAnimation>();
        node.SetActive(true);
        return press;
    }

    [Fact]
    public void LevelMapShowsLocksStarsAndRevealsNewlyUnlockedLevel()
    {
        // L0 and L1 cleared once, L1 with one star: L2 needs 1 star, L3 needs L2 cleared.
        PlayerPrefs.SetInt("Data_LevelData:L0finish count", 1);
        PlayerPrefs.SetInt("Data_LevelData:L1finish count", 1);
        PlayerPrefs.SetInt("Data_LevelData:L1s_nit50", 1);
        var l1 = LevelNode("L1");
        var l2 = LevelNode("L2");
        var l3 = LevelNode("L3");

        // Twenty frames let the nodes read the saved finish counts and star keys; the L1s_nit50
        // key set to 1 gives the total of 1 star asserted next.
        Step(20);

        Assert.Equal(1, Data_Util.GetTotalStarNum());
        Assert.True(l1.unlockGo.activeSelf);
        Assert.Equal(new[] { true, false, false }, l1.stars.Select(s => s.activeSelf).ToArray());
        Assert.True(l2.unlockGo.activeSelf);
        Assert.True(Data_Util.GetLevelData("L2").IsTipOpen);
        Assert.True(l3.lockGo.activeSelf);
        Assert.False(l3.unlockGo.activeSelf);
        Assert.Equal("2", l3.label_needStarNum.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Data_LevelData:L2_Is_UnLock"));
        Assert.Equal(0, PlayerPrefs.GetInt("Data_LevelData:L3_Is_UnLock"));

        // Clicking the still-locked L3 plays its lock animation forward.
        l3.OnClick();
        Assert.Equal(Direction.Forward, l3.lockUIPlayAnimation.playedDirection);
        Assert.Equal("", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void UpgradeButtonsPayAndRaiseHpAndSkill()
    {
        PlayerSystem.CreateInstance();
        Data_Util.GetCharacter("2").UnlockCharacter();
        // 300 gold is exactly one HP upgrade, since UpgradeWithTooLittleGoldChangesNothing shows
        // 299 is too little; the two clicks together take all 300 gold and 10 of the 15 dim.
        PlayerSystem.Instance.moneySys.Gold = 300;
        PlayerSystem.Instance.moneySys.Dim = 15;
        var card = Card(null, "2", UpgradeButton("hp", true), UpgradeButton("skill", false));
        Step();

        Click(card.transform.Find("hp").gameObject);
        Click(card.transform.Find("skill").gameObject);

        var data = Data_Util.GetCharacter("2");
        Assert.Equal(1, data.curHPLevel);
        Assert.Equal(4, data.hp);
        Assert.Equal(1, data.curSkillLevel);
        Assert.Equal(3f, data.impact);
        Assert.Equal("dim:20", data.GetSkillLvUpCost());
        Assert.Equal(0, PlayerSystem.Instance.moneySys.Gold);
        Assert.Equal(5, PlayerSystem.Instance.moneySys.Dim);
        Assert.Equal(1, PlayerPrefs.GetInt("Data_Character_2_hpLv"));

        PlayerSystem.Instance.SelectCharacter("2");
        // With impact 3, the hits needed to break a rock drop to 7 - 3 = 4; LevelRunTests gets 6
        // for the hero's impact of 1.
        Assert.Equal(4, PlayerSystem.Instance.GetHitRockNum());
    }

    [Fact]
    public void UpgradeButtonsWorkOnACardWithoutTheUsedMark()
    {
        PlayerSystem.CreateInstance();
        PlayerSystem.Instance.moneySys.Gold = 300;
        var card = Card(null, "1", UpgradeButton("hp", true));
        // After the rename the card has no USED child, and the HP button must still work.
        card.transform.Find("USED").name = "mark";
        Step();

        Click(card.transform.Find("hp").gameObject);
        Assert.Equal(1, Data_Util.GetCharacter("1").curHPLevel);
    }

    [Fact]
    public void UpgradeWithTooLittleGoldChangesNothing()
    {
        PlayerSystem.CreateInstance();
        PlayerSystem.Instance.moneySys.Gold = 299;
        // The tip child carries UIShowTipBySkillCond and stays hidden at 299 gold; the failed
        // click below leaves the level, hp 3 and the gold untouched.
        var card = Card(null, "1", UpgradeButton("hp", true), c => Child(c, "tip", typeof(UIShowTipBySkillCond)));
        Step();
        Assert.False(card.transform.Find("tip").gameObject.activeSelf);

        Click(card.transform.Find("hp").gameObject);

        Assert.Equal(0, Data_Util.GetCharacter("1").curHPLevel);
        Assert.Equal(3, Data_Util.GetCharacter("1").hp);
        Assert.Equal(299, PlayerSystem.Instance.moneySys.Gold);
    }

    [Fact]
    public void UseButtonSelectsTheCentredUnlockedCharacter()
    {
        PlayerSystem.CreateInstance();
        // Character 2 is unlocked and 3 is not; character 1 stays the current one until the use
        // button is clicked.
        Data_Util.GetCharacter("2").UnlockCharacter();
        var grid = Child(null, "grid");
        var center = grid.AddComponent<UICenterOnChild>();
        var card1 = Card(grid, "1");
        var card2 = Card(grid, "2");
        var card3 = Card(grid, "3");
        var useBtn = Child(null, "use");
        useBtn.SetActive(false);
        var host = Child(null, "useHost");
        host.SetActive(false);
        var use = host.AddComponent<UIUseCharacterBtn>();
        use.centeronchild = center;
        use.useBtn = useBtn;
        host.SetActive(true);

        // With the locked card 3 centred, the use button stays hidden and SelectCharacter refuses
        // it, so the current id is still 1.
        center.centeredObject = card3.gameObject;
        Step(2);
        Assert.False(useBtn.activeSelf);
        PlayerSystem.Instance.SelectCharacter("3");
        Assert.Equal("1", PlayerSystem.Instance.curCharacterID);

        // Centring the unlocked card 2 shows the button. Clicking it selects character 2, sets
        // curCharacter to the same object Data_Util holds, and hides the button again.
        center.centeredObject = card2.gameObject;
        Step(2);
        Assert.True(useBtn.activeSelf);
        Click(useBtn);

        Assert.Equal("2", PlayerSystem.Instance.curCharacterID);
        Assert.Same(Data_Util.GetCharacter("2"), PlayerSystem.Instance.curCharacter);
        Assert.False(useBtn.activeSelf);
    }

    [Fact]
    public void BornAnimUnlocksCharacterOnlyOnceItsConditionIsMet()
    {
        PlayerSystem.CreateInstance();
        // Card 3's condition is met at 2000 gold but not at 1999, so with 1999 the born animation
        // stays hidden and clicking its egg unlocks nothing.
        PlayerSystem.Instance.moneySys.Gold = 1999;
        var grid = Child(null, "grid");
        var center = grid.AddComponent<UICenterOnChild>();
        var card1 = Card(grid, "1");
        var card3 = Card(grid, "3");
        var born = Child(null, "born", typeof(Animation));
        var egg = Child(born, "egg", typeof(BoxCollider2D));
        var show = Add<UIShowBornAnim>(null, "show");
        show.centerOnChild = center;
        show.bornAnim = born;
        center.centeredObject = card3.gameObject;
        var data = Data_Util.GetCharacter("3");

        Step(2);
        Assert.False(born.activeSelf);
        Click(egg);
        Assert.False(data.unlocked);

        PlayerSystem.Instance.moneySys.Gold = 2000;
        // The condition is checked again as card 3 is centred anew, this time with 2000 gold.
        center.centeredObject = card1.gameObject;
        Step();
        center.centeredObject = card3.gameObject;
        Step();
        Assert.True(born.activeSelf);
        Click(egg);

        Assert.True(data.unlocked);
        Assert.True(data.IsNew);
        // Unlocking leaves the gold at 2000, so the gold is a condition, not a price.
        Assert.Equal(2000, PlayerSystem.Instance.moneySys.Gold);
        // After 110 frames of 0.02 s, 2.2 s in all, born is hidden again and the unlock is saved
        // in PlayerPrefs.
        Step(110, 0.02f);
        Assert.False(born.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Data_Character_3_unlocked"));
    }

    [Fact]
    public void CopiedAttributeUnlocksAfterTheSourceSkillIsMaxedAndPaid()
    {
        PlayerSystem.CreateInstance();
        PlayerSystem.Instance.moneySys.Dim = 100;
        UICopyAtt copy = null;
        var card = Card(null, "6", c =>
        {
            var att = Child(c, "copy2");
            Child(att, "canNotUnlock");
            var buy = Child(att, "buyButton");
            Child(Child(buy, "unlock"), "num").AddComponent<UILabel>();
            Child(att, "copied");
            copy = att.AddComponent<UICopyAtt>();
            copy.id = "2";
        });
        // While character 2's skill is at level 0, the copied attribute shows canNotUnlock, hides
        // its buy button and prices the unlock at 30 on label_num.
        Step(15);
        Assert.True(copy.go_cannotUnlock.activeSelf);
        Assert.False(copy.go_unlockBtn.activeSelf);
        Assert.Equal("30", copy.label_num.text);

        // Three skill levels on character 2 make the buy button appear. After its click the dim
        // ends at 0 of the 100, and the copied attribute lifts character 6's impact to 5.
        for (int i = 0; i < 3; i++) Data_Util.GetCharacter("2").LvupSkill();
        Step(15);
        Assert.True(copy.go_unlockBtn.activeSelf);
        Click(copy.go_unlockBtn);
        Step(15);

        var owner = (Data_CharacterCopy)Data_Util.GetCharacter("6");
        Assert.True(owner.GetAtt("2").isUnlock);
        Assert.True(copy.go_copied.activeSelf);
        Assert.Equal(0, PlayerSystem.Instance.moneySys.Dim);
        Assert.Equal(5f, owner.impact);
    }

    [Fact]
    public void GachaDrawsUnlockedCapsulesAndGrantsThePickedReward()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("Main_level");
        PlayerSystem.CreateInstance();
        // 10 sprit pays exactly one roll, as the 0 after the roll click shows.
        PlayerSystem.Instance.moneySys.Sprit = 10;
        Data_record.Instance.niudanstr = "2";
        var root = Child(null, "EggGetUI");
        var ui = root.AddComponent<EggGetUI>();
        ui.go_rollBtn = Child(root, "roll", typeof(TweenPosition));
        ui.go_door = Child(root, "door");
        ui.anim_door = Child(ui.go_door, "anim");
        ui.go_door.AddComponent<Animation>();
        ui.go_geter = Child(root, "geter", typeof(TweenPosition));
        ui.go_props = Child(root, "props");
        ui.go_spawnpoint = Child(root, "spawn");
        ui.go_force = Child(root, "force");
        ui.go_light2 = Child(root, "light2");
        ui.returnBtn = Child(root, "back");
        ui.bg = Child(root, "bg", typeof(TweenRotation));

        // 120 frames of 0.02 s, 2.4 s in all, fill props with 8 capsules, each of an unlocked
        // kind.
        Step(120, 0.02f);
        var capsules = ui.go_props.GetComponentsInChildren<UINiudan>();
        Assert.Equal(8, capsules.Length);
        Assert.All(capsules, c => Assert.True(Data_Util.GetNiudan(c.id).IsUnlocked()));

        Click(ui.go_rollBtn);
        Assert.Equal(0, PlayerSystem.Instance.moneySys.Sprit);

        // The capsule with the saved id "2" (dim:5) rolls into the getter.
        var got = capsules.First(c => c.id == "2");
        // Setting go_get by hand stands in for the capsule reaching the getter; OnClickBG then
        // grants its dim and niudanList drops from 8 to 7.
        ui.go_geter.GetComponent<CheckGetForEggGetUI>().go_get = got.gameObject;
        int dim = PlayerSystem.Instance.moneySys.Dim;
        ui.OnClickBG(null);

        Assert.Equal(dim + 5, PlayerSystem.Instance.moneySys.Dim);
        Assert.Equal(7, ui.niudanList.Count);
        // The taken capsule is destroyed by the next frame, so it compares false as a destroyed
        // Unity object.
        Step();
        Assert.False(got);
    }
}
