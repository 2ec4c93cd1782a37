/*
 * SetFollowTrueWait arms this object with a delay. After that, Update eases it toward the player
 * and stops any TweenPosition. Within reachDis it enables its Collider2D and sends itself
 * OnTriggerEnter2D.
 */
using UnityEngine;

/// <summary>
/// 等待一会后飞向主角，到达后被主角吃到
/// </summary>
public class T_FollowMe : MonoBehaviour
{
    [Tooltip("飞向主角的快慢")]
    public float followSpeed = 10f;

    [Tooltip("到达主角的距离")]
    public float reachDis = 1f;

    bool isFollow;
    float followTime;

    public void SetFollowTrueWait(float t)
    {
        isFollow = true;
        followTime = Time.time + t;
    }

    void Update()
    {
        if (!isFollow || Time.time < followTime)
        {
            return;
        }
        GameObject me = GameUlti.GetMeInLevel();
        if (me == null)
        {
            return;
        }
        // 停掉散开的动画
        TweenPosition tp = GetComponent<TweenPosition>();
        if (tp != null)
        {
            tp.enabled = false;
        }

        // Covers a fraction of the remaining gap each frame: followSpeed 10 at 0.05 s covers half.
        // The factor is capped at 1, so a long frame snaps onto the player.
        transform.position = Vector3.Lerp(transform.position, me.transform.position, Mathf.Min(1f, followSpeed * Time.deltaTime));
        if ((me.transform.position - transform.position).magnitude <= reachDis)
        {
            isFollow = false;
            GetComponent<Collider2D>().enabled = true;
            SendMessage("OnTriggerEnter2D", me.GetComponent<Collider2D>());
        }
    }
}
