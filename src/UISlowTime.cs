/*
 * Runs a five-second slow-time countdown started by Slow(). While the countdown lasts it shows
 * slowTimeGO, drains a dial and exposes the state through IsSlow. The countdown stops advancing
 * whenever BattleUI reports a pause.
 */
using UnityEngine;

public class UISlowTime : MonoBehaviour
{
    [Tooltip("减速Go")]
    public GameObject slowTimeGO;

    [Tooltip("显示SlowTime状态的表")]
    public UISprite sprite_biao;

    [Tooltip("显示SlowTime的针")]
    public Transform tr_zhen;

    float useTime;
    float totalTime;

    public static UISlowTime Instance
    {
        get;
        private set;
    }

    public bool IsSlow { get; private set; }

    void Awake()
    {
        Instance = this;
        IsSlow = false;
    }

    void OnDestroy()
    {
        Instance = null;
        IsSlow = false;
    }

    [ContextMenu("test slow")]
    public void Slow()
    {
        // Both timers start at zero, so nothing counts as slow until this call sets totalTime.
        useTime = 0;
        totalTime = 5f;
    }

    void Update()
    {
        // Slow time 是否在发生
        bool isSlow = useTime < totalTime;
        GameUlti.TrySetActive(slowTimeGO, isSlow);

        if (isSlow)
        {
            bool isPause = BattleUI.Instance != null && BattleUI.Instance.IsPause;
            if (!isPause)
            {
                useTime += Time.deltaTime;
            }
               
            // Example: after 2.5 s factor is 0.5, the fill is 0.5 and the needle's z angle is 360
            // × 0.5 + 90 = 270. The angle ends at 90.
            float factor = (useTime / totalTime);
            if (sprite_biao != null)
            {
                sprite_biao.fillAmount = (1.0f - factor);
            }
            if (tr_zhen != null)
            {
                tr_zhen.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 360 * (1.0f - factor) + 90));
            }
        }

        // isSlow was computed before this frame's time step, so IsSlow reflects whether slow time
        // was running at the start of the frame.
        IsSlow = isSlow;
    }
}
