using UnityEngine;

/// <summary>
/// 锁住精灵的石头，撞够次数后碎掉放出精灵
/// </summary>
public class LockRock : MonoBehaviour
{
    [Tooltip("碎掉需要的撞击次数")]
    public int needHitNum = 3;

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
        if (hitNum >= needHitNum)
        {
            if (lockedGo != null)
            {
                lockedGo.transform.parent = transform.parent;
                lockedGo.SetActive(true);
            }
            Destroy(gameObject);
        }
    }
}
