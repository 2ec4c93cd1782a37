/*
 * Base class for the game's xUnit tests, plus builders that assemble menu, store and level object
 * trees. The static constructor runs the class constructor of each type in the game and library
 * assemblies. It records every writable static field's value and copies the items of static lists
 * and dictionaries. Before each test the instance constructor resets the engine loop and writes
 * those values and items back, and Dispose resets the engine again. Builders create objects by
 * slash paths through Child, which reuses existing segments, so several calls can share one path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: each test starts on an empty engine (no scene objects, no PlayerPrefs) and with the
/// static state of the game and of the non-engine stand-ins as it was before the first test ran.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Pairs each non-readonly static field with its value right after its type initializer ran;
    /// restoring reassigns the reference, so a field a test pointed at a new object goes back to
    /// the old one.
    /// </summary>
    static readonly List<KeyValuePair<FieldInfo, object>> initial = new List<KeyValuePair<FieldInfo, object>>();
    /// <summary>
    /// Keyed by the collection object itself, so lists and dictionaries held in readonly fields are
    /// covered too: they are refilled in place rather than reassigned.
    /// </summary>
    static readonly Dictionary<object, object[]> initialItems = new Dictionary<object, object[]>();

    static GameTest()
    {
        // Set before any type initializer below runs, so code reading this variable sees a temp
        // JSON path unique to this process.
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH",
            System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".json"));
        // Scans both the assembly holding PlayerSystem and the one holding adm.
        foreach (var asm in new[] { typeof(PlayerSystem).Assembly, typeof(adm).Assembly })
            foreach (var type in asm.GetTypes())
            {
                string ns = type.Namespace ?? "";
                // && binds tighter than ||: open generic types are skipped, as are UnityEngine
                // namespaces except UnityEngine.Purchasing, which is snapshotted like game code.
                if (type.ContainsGenericParameters || ns.StartsWith("UnityEngine") && !ns.StartsWith("UnityEngine.Purchasing"))
                    continue; // the engine stand-in is reset by EngineLoop.Reset
                // Forces the initializer now so the values read next are initialized ones;
                // otherwise a type first touched inside a test would be recorded with that test's
                // changes.
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // const fields have no storage to read back or set.
                    if (f.IsLiteral)
                        continue;
                    object value = f.GetValue(null);
                    // readonly fields are not reassigned; only their contents are restored below
                    // if they are lists or dictionaries.
                    if (!f.IsInitOnly)
                        initial.Add(new KeyValuePair<FieldInfo, object>(f, value));
                    // Arrays are left out because IList.Add throws on a fixed-size array; a null
                    // value matches neither test.
                    if (value is IList && !(value is Array) || value is IDictionary)
                        initialItems[value] = Items(value);
                }
            }
    }

    /// <summary>
    /// Shallow copy of the current contents; a dictionary with two entries yields two boxed
    /// DictionaryEntry items that the constructor unpacks.
    /// </summary>
    static object[] Items(object collection)
    {
        var items = new List<object>();
        var dict = collection as IDictionary;
        if (dict != null)
            foreach (DictionaryEntry entry in dict)
                items.Add(entry);
        else
            foreach (var item in (IEnumerable)collection)
                items.Add(item);
        return items.ToArray();
    }

    /// <summary>
    /// xUnit makes a new instance per test, so this runs before each one: engine first, then field
    /// references, then collection contents, so a list a field points back to is refilled too.
    /// </summary>
    protected GameTest()
    {
        EngineLoop.Reset();
        foreach (var pair in initial)
            pair.Key.SetValue(null, pair.Value);
        foreach (var pair in initialItems)
        {
            var list = pair.Key as IList;
            var dict = pair.Key as IDictionary;
            // A collection shared by several fields appears once here, because the key is the
            // object.
            if (list != null) list.Clear(); else dict.Clear();
            foreach (var item in pair.Value)
            {
                if (list != null) list.Add(item);
                else { var entry = (DictionaryEntry)item; dict[entry.Key] = entry.Value; }
            }
        }
    }

    /// <summary>
    /// Runs after each test, leaving the engine empty for the next.
    /// </summary>
    public void Dispose()
    {
        EngineLoop.Reset();
    }

    /// <summary>Steps the engine's frame loop `frames` times, `seconds` each.</summary>
    protected static void Step(int frames = 1, float seconds = 0.02f)
    {
        // Zero or negative frames steps nothing; Step(50) with the default advances one second.
        for (int i = 0; i < frames; i++)
            EngineLoop.Step(seconds);
    }

    /// <summary>Finds or makes the object at `path` under `parent` (a scene root when null) and adds `components`.</summary>
    protected static GameObject Child(GameObject parent, string path, params Type[] components)
    {
        GameObject go = parent;
        // Trimming makes "/Level/End/" give the segments Level and End.
        foreach (string seg in path.Trim('/').Split('/'))
        {
            // At the top level a leading slash makes GameObject.Find match only root objects;
            // below, transform.Find looks among direct children only.
            Transform t = go != null ? go.transform.Find(seg) : GameObject.Find("/" + seg)?.transform;
            if (t == null)
            {
                t = new GameObject(seg).transform;
                // With a null parent the new object stays at the scene root.
                t.parent = go?.transform;
            }
            go = t.gameObject;
        }
        // Components are added even when the object already existed, so repeated calls with the
        // same type add it again.
        foreach (Type c in components)
            go.AddComponent(c);
        return go;
    }

    protected static T Add<T>(GameObject parent, string path) where T : Component
    {
        return Child(parent, path).AddComponent<T>();
    }

    protected static void Click(GameObject go)
    {
        UIEventListener.Get(go).OnClick();
    }

    /// <summary>The UI root a menu or level scene holds, and the player's systems.</summary>
    protected static GameObject MenuScene()
    {
        // Player systems exist before the UI root is made.
        PlayerSystem.CreateInstance();
        return new GameObject("UI Root", typeof(UIRoot));
    }

    /// <summary>The store screen: a hidden panel with one product button (its price label) and a close button.</summary>
    protected static UIStore Store()
    {
        // Built inactive so UIStore's Awake and OnEnable wait until panel, product button and
        // close button are assigned; activation comes last.
        GameObject go = Child(null, "UI Root/Store");
        go.SetActive(false);
        UIStore store = go.AddComponent<UIStore>();
        store.panel = Child(go, "panel");
        store.panel.SetActive(false);
        store.productBtns = new[] { Child(store.panel, "1000_gold_coins") };
        Child(store.productBtns[0], "price", typeof(UILabel));
        store.btn_close = Child(store.panel, "close");
        go.SetActive(true);
        return store;
    }

    protected sealed class Level
    {
        public GameObject template, card, winPanel;
    }

    /// <summary>
    /// The objects a level scene holds, under the names the level scripts look up: UI Root (HUD nodes, result card,
    /// win panel), /GameCenter with the spider and the hidden Me template it clones, the camera rig, /Level/End,
    /// LevelManager with FristMoveMe; then one frame (Starts).
    /// </summary>
    protected static Level BuildLevel(string scene, bool withLanes = false)
    {
        var level = new Level();
        // Loads the named scene, then everything below is created by hand.
        SceneManager.LoadScene(scene);
        GameObject ui = Child(null, "UI Root", typeof(UIRoot));
        Add<Animation>(ui, "UIBlood");
        Add<Animation>(ui, "Sprit/anm");
        Add<UILabel>(ui, "Sprit/anm/Num");
        Add<ComboUI>(ui, "combo").label = Add<UILabel>(ui, "combo/Label");
        Add<ComboUI>(ui, "hit");
        Add<ShowDis>(ui, "Spridericon");
        Add<TweenPosition>(ui, "Spridericon/Waring");
        Add<TweenColor>(ui, "Spridericon/Waring/waring");
        Add<UILabel>(ui, "DelatDisNum");
        Child(ui, "rul");
        Child(ui, "WinText");
        Add<TweenAlpha>(ui, "TranBlack/tranBlack");
        Add<UIEnegry>(ui, "enegry");
        Add<UISlowTime>(ui, "slowTime").slowTimeGO = Child(ui, "slowTime/go");
        Add<BattleUI>(ui, "battle");
        Add<StartPauseColl>(ui, "StartPause");

        // the result card: WinGetGold holds the gold label and the tappable mission card
        Child(ui, "WinGetGold").SetActive(false);
        Child(ui, "WinGetGold/gold", typeof(UILabel), typeof(AudioSource), typeof(UIShowCollectGold));
        level.card = Child(ui, "WinGetGold/card", typeof(BoxCollider2D));
        // Three mission items, each with a scaling star, a tip label and an icon sprite.
        var items = new UINewMissionFIishItem[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject item = Child(level.card, "item" + i);
            items[i] = item.AddComponent<UINewMissionFIishItem>();
            items[i].star = Child(item, "star", typeof(TweenScale));
            items[i].label_missionTip = Add<UILabel>(item, "tip");
            items[i].sprite_icon = Add<UISprite>(item, "icon");
        }
        var finish = level.card.AddComponent<UINewMissionFinish>();
        finish.items = items;
        finish.missionGO = Child(level.card, "mission", typeof(Animation));
        // One particle system fills all four gold effect slots and starts inactive.
        finish.ps_gold1 = finish.ps_gold2 = finish.ps_gold3 = finish.ps_gold4 = Add<ParticleSystem>(level.card, "fx");
        finish.ps_gold1.gameObject.SetActive(false);
        level.winPanel = Child(ui, "WinPanel");
        level.winPanel.SetActive(false);
        var panel = level.winPanel.AddComponent<UIWInPanel>();
        panel.label_score = Add<UILabel>(level.winPanel, "score");
        panel.label_scoreMuti = Add<UILabel>(level.winPanel, "muti");

        Child(null, "GameBegin/Begin/StartGame");
        BGColorChange bg = Add<BGColorChange>(Child(null, "BG"), "bg");
        bg.gameObject.AddComponent<MeshRenderer>();
        bg.colors = new[] { Color.white, Color.red };

        // GameCenter, the spider and the Me template it clones at the start of a run
        GameObject gc = new GameObject("GameCenter");
        // Kept inactive until its fields are set, so GameCenter's Awake sees a complete tree; the
        // camera rig follows the same pattern.
        gc.SetActive(false);
        gc.AddComponent<AudioSource>();
        Child(gc, "Music", typeof(AudioSource), typeof(SetMusic));
        // The spider starts ten units below the origin.
        Add<Sprider>(gc, "Sprider").transform.position = new Vector3(0, -10, 0);
        Child(gc, "Sprider/spEff");
        GameObject me = level.template = Child(gc, "Me");
        me.tag = "Me";
        me.AddComponent<Me_Gold>().rends = new Renderer[0];
        me.AddComponent<Me_Audio>().clips = new AudioClip[3];
        me.AddComponent<Me_CreateEffect>();
        me.AddComponent<Me_MC>().MCEff = Add<ParticleSystem>(me, "mc").transform;
        me.AddComponent<Rigidbody2D>().isKinematic = true;
        me.AddComponent<CircleCollider2D>();
        me.AddComponent<AudioSource>();
        Add<TrailRenderer>(me, "LeadEff");
        Add<ParticleSystem>(me, "SpeedFire");
        Me m = me.AddComponent<Me>();
        m.anmObj = Add<Animator>(me, "anm").gameObject;
        m.enegryEff = Child(me, "enegryEff");
        m.energyFullEff = Child(me, "fullEff");
        // A single empty curve is shared by all four speed fields.
        m.MeSpeedX = m.MeSpeedY = m.bugTimeUpXSpeed = m.bugTimeUpYSpeed = new AnimationCurve();
        m.tails = new GameObject[0];
        GameCenter center = gc.AddComponent<GameCenter>();
        center.hurtBlood = Add<Animation>(gc, "hurt").gameObject;
        center.dingerEff = Child(gc, "dinger").transform;
        center.CombEffect = Child(gc, "combEff").transform;
        gc.SetActive(true);

        GameObject camGo = new GameObject("MainCamGroup");
        camGo.SetActive(false);
        GameCam cam = camGo.AddComponent<GameCam>();
        cam.parentCam = Add<Animator>(camGo, "Cam").transform;
        cam.thisCam = Add<Camera>(camGo, "Cam/CamShake/MainCamera");
        cam.speedLine = Add<ParticleSystem>(camGo, "speedLine");
        cam.startCameraChangeAnimCurve = new AnimationCurve();
        camGo.SetActive(true);

        Add<WinTrigger>(null, "Level/End").winEff = Child(null, "Level/End/eff");
        // Adds the collider to the same Level/End object the WinTrigger was put on.
        Child(null, "Level/End", typeof(BoxCollider2D));
        Child(null, "LevelManager", typeof(LevelManager), typeof(FristMoveMe));
        // The lu2 object is built only when the test asks for lanes.
        if (withLanes)
            Child(null, "lu2", typeof(LU2.CreateLU2));
        // One frame so the new components run Start before the test acts.
        Step();
        return level;
    }
}
