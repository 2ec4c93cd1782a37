/*
 * Counts collisions from the object tagged Me against PlayerSystem's threshold. On breaking, the
 * rock frees lockedGo, reports one rock and destroys itself.
 */
using UnityEngine;

/// <summary>
/// 锁住精灵的石头，撞够次数（PlayerSystem.GetHitRockNum）后碎掉放出精灵；骑知了时一撞就碎
/// </summary>
public class LockRock : MonoBehaviour
{
    [Tooltip("被锁住的物体")]
    public GameObject lockedGo;

    int hitNum;

    public int GetHitNum()
    {
        return hitNum;
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag != "Me")
        {
            return;
        }
        hitNum++;
        Me me = coll.gameObject.GetComponent<Me>();
        // Riding bugType 3 breaks the rock on any hit and spends one bug3RockCount.
        bool zhiliao = me != null && me.isBug && me.bugdata != null && me.bugdata.bugType == 3;
        if (zhiliao || hitNum >= PlayerSystem.Instance.GetHitRockNum())
        {
            if (zhiliao)
            {
                me.bug3RockCount--;
            }
            if (lockedGo != null)
            {
                // Reparenting first keeps lockedGo alive if it is a child, since Destroy also
                // removes children.
                lockedGo.transform.parent = transform.parent;
                lockedGo.SetActive(true);
            }
            GameEvent.OnGetRock(1);
            Destroy(gameObject);
        }
    }
}
