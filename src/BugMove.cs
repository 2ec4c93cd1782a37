/*
 * Moves the object straight up at moveSpeed units per second from the height it had when enabled.
 * Each enable resets both the start height and the elapsed time.
 */
using UnityEngine;

/// <summary>
/// 坐骑飞行：启用后从 offset 高度开始向上飞
/// </summary>
public class BugMove : MonoBehaviour
{
    public float moveSpeed = 1f;

    [Tooltip("起飞时的高度")]
    public float offset;

    float flyTime;

    void OnEnable()
    {
        // Any value set on offset beforehand is overwritten by the current height.
        offset = transform.position.y;
        flyTime = 0;
    }

    void Update()
    {
        flyTime += Time.deltaTime;
        Vector3 pos = transform.position;
        pos.y = offset + moveSpeed * flyTime;
        transform.position = pos;
    }
}
