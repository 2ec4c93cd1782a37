/*
 * Drives pickups and hazards whose behaviour is chosen by the enemyClass number. Start raises a
 * "born" event for countable classes, and Update grows class 2 once it nears the camera. The
 * trigger handler applies each class's effect and mostly destroys the object. CreateEffForGold
 * scatters coin copies that later follow the player. A solid collision hands the hit to
 * Me.OnHurtByEnemy.
 */
using UnityEngine;
using System.Collections;
public class Enemy : MonoBehaviour
{
    public UnityEngine.GameObject eff;
    public UnityEngine.GameObject eff2;
    [HideInInspector]
    public int enemyClass = 1;
    public bool NotEventBorn;
    UnityEngine.GameObject thisEff;
    Animator thisAnim;


    TweenScale CiScale;

    IEnumerator Start()
    {

        if (enemyClass == 2)
        {
            // Class 2 is reset to unit scale so its TweenScale can play from there.
            this.gameObject.transform.localScale = new Vector3(1, 1, 1);
            CiScale = this.gameObject.GetComponent<TweenScale>();
        }

        // Waits one frame before reading the Animator and raising born events.
        yield return null;
        thisAnim = transform.GetComponent<Animator>();
        // Coins made by CreateEffForGold have NotEventBorn set, so they are not counted as born.
        // Class 10 counts as 5 Nit and class 11 as 3 Gold; other classes raise no born event.
        if (!NotEventBorn)
        {
            if (enemyClass == 4)
            {
                GameEvent.OnBornSprite(1);
            }
            else if (enemyClass == 0)
            {
                GameEvent.OnBornNit(1);
            }
            else if (enemyClass == 7)
            {
                GameEvent.OnBornEnergy(1);
            }
            else if (enemyClass == 8)
            {
                GameEvent.OnBornGold(1);
            }
            else if (enemyClass == 10)
            {
                GameEvent.OnBornNit(5);
            }
            else if (enemyClass == 11)
            {
                GameEvent.OnBornGold(3);
            }
        }
        if (enemyClass == 8)
        {
            // For class 8, logs an error if its effect is not the "getGold" prefab.
            if (eff == null || eff.name != "getGold")
            {
                Debug.LogError("金币没有特效");
            }
        }
    }

    void Update()
    {
        if (enemyClass == 2)
        {
            // Plays once the object is less than 18 units above the camera, which includes any
            // point below it.
            if (this.gameObject.transform.position.y - GameCam.Instance.transform.position.y < 18)
            {
                if (CiScale != null)
                    CiScale.PlayForward();
            }
        }

    }
    /// <summary>
    /// Only colliders tagged "Me" count. The checks are separate ifs keyed on distinct values, so
    /// at most one block runs per touch.
    /// </summary>
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Me")
        {
            if (enemyClass == 0)
            {
                GameCenter.instance.SendMessage("EatNumAdd", transform.position);
                if (eff != null) Instantiate(eff, transform.position, Quaternion.identity);
                Destroy(gameObject);
                GameEvent.OnGetNit(1);
            }
            // Class 50 pushes the player's Rigidbody2D with force -7000 at this position, slows
            // time to 0.2 and shakes the camera.
            if (enemyClass == 50)
            {
                if (eff != null) Instantiate(eff, transform.position, Quaternion.identity);
                coll.GetComponent<Rigidbody2D>().AddExplosionForce(-7000, transform.position, 1, 0);
                GameSpeed.otherTimeScale = 0.2f;
                GameCam.Instance.camShake(1);
                Destroy(gameObject);
            }
            if (enemyClass == 1)
            {
                if (eff != null) Instantiate(eff, transform.position, Quaternion.identity);
                Destroy(gameObject);
            }
            // These four classes share the tail below: the effect spawns at the player's position
            // rather than at this object, and then this object is destroyed.
            if (enemyClass == 4 || enemyClass == 6 || enemyClass == 8 || enemyClass == 9)
            {
                if (enemyClass == 4)
                {
                    GameSpeed.otherTimeScale = 0.8f;
                    GameEvent.OnGetSprite(1);
                    GameCenter.instance.SpriteNumAdd(1);
                    gameObject.GetComponent<CircleCollider2D>().enabled = false;
                    Destroy(gameObject);
                }
                if (enemyClass == 6)
                {
                    // Class 6 adds 1 HP and slows time to 0.9.
                    GameUlti.GetMeInLevel().GetComponent<Me>().AddHP(1, 6);
                    GameSpeed.otherTimeScale = 0.9f;
                }
                if (enemyClass == 8)
                {
                    GameEvent.OnGetGold(1);
                }
                if (enemyClass == 9)
                {
                    UISlowTime.Instance.Slow();
                }
                if (eff != null)
                    thisEff = Instantiate(eff, coll.gameObject.transform.position, Quaternion.identity);
                Destroy(transform.gameObject);
            }
            if (enemyClass == 7)
            {
                GameEvent.OnGetEnergy(1);
                GameCenter.instance.AddEnegry(1.0f);
                coll.gameObject.SendMessage("EnegryFast", 666);
                if (eff != null)
                    Instantiate(eff, transform.position, Quaternion.identity);
                // The collider is disabled right away so the Destroy call, which takes effect
                // later, cannot let the trigger fire twice.
                gameObject.GetComponent<CircleCollider2D>().enabled = false;
                Destroy(gameObject);
            }
            // Class 10 shows the hit UI at the player, sends EatBig and counts 5 Nit in one
            // pickup.
            if (enemyClass == 10)
            {
                if (GameCenter.instance != null)
                {
                    GameCenter.instance.hitUI.UpdateUI(GameUlti.GetMeInLevel().transform.position, 0);
                }
                GameCenter.instance.SendMessage("EatBig", transform.position);
                GameEvent.OnGetNit(5);
                Destroy(gameObject);
            }
            // Class 11 bursts into eff2 plus 3 flying coins, and class 12 into 10 coins. Both use
            // eff as the coin prefab.
            if (enemyClass == 11)
            {
                if (eff2 != null) Instantiate(eff2, transform.position, Quaternion.identity);
                for (int i = 0; i < 3; i++)
                {
                    CreateEffForGold();
                }
                Destroy(gameObject);
            }
            if (enemyClass == 12)
            {
                for (int i = 0; i < 10; i++)
                {
                    CreateEffForGold();
                }
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Spawns one copy of eff with its collider off, so it cannot be picked up mid-flight. It
    /// tweens over 0.5 s to a random point 4 units left or right and 4 to 10 units above, then
    /// tells T_FollowMe to start following after a 0.1 s wait.
    /// </summary>
    void CreateEffForGold()
    {
        if (eff == null)
        {
            // Only logs and continues, so a missing eff still reaches Instantiate.
            Debug.LogError(gameObject.name + ".eff is null");
        }
        Vector3 pos = transform.position + new Vector3(Random.Range(-4.0F, 4.0F), Random.Range(4.0F, 10.0F), 0);
        GameObject gold = Instantiate(eff, transform.position, Quaternion.identity);
        Enemy enemy = gold.GetComponentInChildren<Enemy>();
        enemy.NotEventBorn = true;
        Collider2D c = gold.GetComponentInChildren<Collider2D>();
        c.enabled = false;
        TweenPosition.Begin(gold, 0.5f, pos);
        T_FollowMe followMe = gold.transform.GetComponentInChildren<T_FollowMe>();
        followMe.SetFollowTrueWait(0.1F);
        
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Me")
        {
            GameUlti.GetMeInLevel().GetComponent<Me>().OnHurtByEnemy(this);
        }
    }
}
