/*
 * Keeps a distance marker next to the track at the nearest 500 mark. While the level is playing,
 * it rounds the current run distance to a whole number of dist500InUnity world units. It pushes
 * that height up by any road records below it, and projects the world point through the game
 * camera's viewport into the UI camera. It then places the marker at its starting x, at the
 * projected y, and labels it with the mark times 500.
 */
using UnityEngine;
using System;

public class UI_Mishu : MonoBehaviour
{
    Vector3 chushiPos;
    UILabel label_mishu;
    Vector3 startPoint;
    bool isFirst;

    //目标长度 N 时候
    // 世界坐标下 的长度
    float dist500InUnity = 500;
    public Transform line;




    void Start()
    {
        var link = GetComponent<UI_Link>();
        link.TryGet("mishu", ref label_mishu);
        chushiPos = transform.position;
        // This value replaces the field's initial value before any Update reads it.
        dist500InUnity = 980.39215f;

        // Parks the marker 2000 units below until the first Playing frame moves it.
        transform.localPosition = new Vector3(chushiPos.x, -2000, chushiPos.z);
    }

    void Update()
    {
        if (LevelManager.Instance != null && LevelManager.Instance.gameState == GameState.Playing)
        {
            if (!isFirst)
            {
                isFirst = true;
                // The start point is read once, on the first frame in the Playing state.
                startPoint = GameUlti.GetStartPointInLevel().transform.position;
            }
            GameObject meGO = GameUlti.GetMeInLevel();
            if (meGO)
            {
                float runMeter = Data_RecordLevel.Instance.runMeter;
                float marks = runMeter / dist500InUnity;
                // Example: a runMeter of 1500 gives 1.53, which rounds to mark 2, so markY is
                // about 1960.78 and the label reads 1000.
                int mark = (int)Math.Round(marks, MidpointRounding.AwayFromZero);
                float markY = mark * dist500InUnity;

                var records = LU2.CreateLU2.GetJiangLiLuRecord();
                for (int i = 0; i < records.Count; i++)
                {
                    float[] data = records[i];
                    // Each record whose first value is at or below the running markY adds its
                    // third value, so later records are compared with the shifted height.
                    if (data[0] <= markY)
                    {
                        markY += data[2];
                    }
                }


                Vector3 tp;
                tp = startPoint + new Vector3(0, markY, 0);

                var gameCam = GameUlti.GetGameCam();
                var uiCam = GameUlti.GetUICam();

                Vector3 pos =  gameCam.WorldToViewportPoint(tp);
                var p = uiCam.ViewportToWorldPoint(pos);

                Vector3 dst = new Vector3(chushiPos.x, p.y, 0);

                transform.position = dst;

                label_mishu.text = (mark * 500).ToString();
            }
        }
    }
}
