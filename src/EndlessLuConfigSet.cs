using UnityEngine;
using LU2;
public class EndlessLuConfigSet : MonoBehaviour
{
    /// <summary>
    /// Static values that other code can read. They keep these defaults until the first update on a
    /// 20th frame.
    /// </summary>
    public static float spideTime = 2;
    public static float stoneDens = 4;
    float runMetter;
    GameObject goMe_;
    Vector3 startpos;
    WJData wjdata_;
    // Use this for initialization
    void Start()
    {
        wjdata_ = Data_Util.GetWJData();
        startpos = GameUlti.GetStartPointInLevel().transform.position;
    }

    /// <summary>
    /// Every 20th frame during play, reads the speed, spideTime and stoneDens for the current
    /// distance from the WJData table. On the first such pass it only creates GameSpeed, so the
    /// values are first applied 20 frames later.
    /// </summary>
    void Update()
    {
        if (LevelManager.Instance != null)
        {
            if (LevelManager.Instance.gameState == GameState.Playing)
            {
                runMetter = LevelManager.Instance.runMeter;
                // Lookups use the distance within the current 1000-unit stretch. For example, 2350
                // becomes 350.
                runMetter %= 1000;
                if (Time.frameCount % 20 == 0)
                {
                    if (GameSpeed.Instance == null)
                    {
                        GameSpeed.CreateInstance();
                    }
                    else
                    {
                        GameSpeed.Instance.gameTargetSpeed = wjdata_.GetCurSpeed(runMetter);
                        spideTime = wjdata_.GetSpideTime(runMetter);
                        stoneDens = wjdata_.GetStoneDens(runMetter);
                    }
                }
              
            }
        }
    }
}
