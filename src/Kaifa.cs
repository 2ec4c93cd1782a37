/*
 * Development-only IMGUI screen with two stacked, screen-wide buttons: one loads the next scene by
 * build index, and the other deletes all PlayerPrefs and then shows a confirmation label.
 */
using UnityEngine;

public class Kaifa : MonoBehaviour {
    bool isqingchu = false;
    void OnGUI() {
        GUILayout.Label("这个界面只有在开发版本可以看到");
        int w = Screen.width - 80;
        float h = (Screen.height - 120) / 2f;
        if (GUI.Button(new Rect(40, 40, w, h), "直接进入游戏")) {
            Application.LoadLevel(Application.loadedLevel + 1);
        }//ebtn

        if (GUI.Button(new Rect(40, 80 + h, w, h), "清除保存数据")) {
            PlayerPrefs.DeleteAll();
            Debug.Log("清理完成");
            isqingchu = true;
        }
        if (isqingchu) {
            GUILayout.Label("清理完成");
        }
    }
}
