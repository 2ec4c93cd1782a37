/*
 * Spawns one egg-carrying prefab at a time while a level is playing, timed by run distance. Once
 * runMeter reaches nextMeter, Update loads the prefab from Resources and places it createAhead
 * units above the player. No new egg spawns while hasEgg is set.
 */
using UnityEngine;

/// <summary>
/// 无尽模式中生成带蛋的火箭，同时只有一个
/// </summary>
public class FlyEggCreater : MonoBehaviour
{
    public string prefabPath = "3_Prop/FlyEgg";

    [Tooltip("第一个蛋出现的米数")]
    public float firstMeter = 200f;

    [Tooltip("两个蛋之间的米数")]
    public float spaceMeter = 500f;

    [Tooltip("在主角前方多远出现")]
    public float createAhead = 60f;

    [Tooltip("落后主角多远时销毁")]
    public float lostBehind = 40f;

    GameObject eggGo;
    bool hasEgg;
    float nextMeter;

    void Start()
    {
        nextMeter = firstMeter;
    }

    void Update()
    {
        if (LevelManager.Instance == null || LevelManager.Instance.gameState != GameState.Playing || UIJump.IsCongci)
        {
            return;
        }
        GameObject me = GameUlti.GetMeInLevel();
        if (me == null)
        {
            return;
        }
        float meter = LevelManager.Instance.runMeter;

        // A destroyed Unity object compares equal to null, so this detects an egg that something
        // else removed.
        if (hasEgg && eggGo == null)
        {
            // 蛋被撞开了
            hasEgg = false;
            nextMeter = meter + spaceMeter;
        }
        if (hasEgg)
        {
            if (me.transform.position.y - eggGo.transform.position.y > lostBehind)
            {
                Destroy(eggGo);
                eggGo = null;
                hasEgg = false;
                // The next spawn is measured from now: with the defaults, losing the egg at 350 m
                // sets nextMeter to 850.
                nextMeter = meter + spaceMeter;
            }
            return;
        }
        if (meter < nextMeter)
        {
            return;
        }

        eggGo = Instantiate(Resources.Load<GameObject>(prefabPath));
        eggGo.transform.position = me.transform.position + new Vector3(0, createAhead, 0);
        hasEgg = true;
    }
}
