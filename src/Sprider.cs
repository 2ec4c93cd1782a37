/*
 * Each playing frame, moves this object upward by a pull term plus a knockback term. Awake stores
 * the newest instance in a static field, and only that instance clears it on destroy.
 */
using UnityEngine;

/// <summary>
/// 追赶主角的蜘蛛飞机：向上追，被击退时往下退
/// GameCam 负责左右跟随主角并计算距离
/// </summary>
public class Sprider : MonoBehaviour
{
    public static Sprider instance;

    [Tooltip("拉力换算成上升速度的系数")]
    public float pullScale = 0.1f;

    [Tooltip("击退力换算成后退速度的系数")]
    public float hitScale = 0.05f;

    [Tooltip("后退速度每秒恢复量")]
    public float backRecover = 100f;

    float backSpeed;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// 击退蜘蛛，force 为负数
    /// </summary>
    public void HitSprider(int force)
    {
        // Force is expected to be negative, so each hit adds to a downward backSpeed, and hits
        // stack.
        backSpeed += force * hitScale;
    }

    void Update()
    {
        if (LevelManager.Instance == null || LevelManager.Instance.gameState != GameState.Playing)
        {
            return;
        }
        GameObject me = GameUlti.GetMeInLevel();
        if (me == null)
        {
            return;
        }

        // 主角跑得越远，拉力越大
        GameCenter gc = GameCenter.instance;
        float dis = me.transform.position.y - transform.position.y;
        float g = gc.spriderMinG;
        if (gc.spriderMaxDis > 0)
        {
            // Pull grows linearly with the gap: halfway to spriderMaxDis gives the midpoint of
            // spriderMinG and spriderMaxG. A non-positive spriderMaxDis keeps the minimum.
            g = Mathf.Lerp(gc.spriderMinG, gc.spriderMaxG, Mathf.Clamp(dis / gc.spriderMaxDis, 0f, 1f));
        }

        Vector3 pos = transform.position;
        pos.y += (g * pullScale + backSpeed) * Time.deltaTime;
        // Clamps the position so it is never more than spriderMaxDis below the player: player at y
        // 100 with max 30 gives at least y 70.
        if (gc.spriderMaxDis > 0 && me.transform.position.y - pos.y > gc.spriderMaxDis)
        {
            pos.y = me.transform.position.y - gc.spriderMaxDis;
        }
        transform.position = pos;

        // Only a negative backSpeed recovers, by backRecover per second, and it stops at zero.
        if (backSpeed < 0)
        {
            backSpeed += backRecover * Time.deltaTime;
            if (backSpeed > 0)
            {
                backSpeed = 0;
            }
        }
    }
}
