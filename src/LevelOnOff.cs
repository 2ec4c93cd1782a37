using UnityEngine;

/// <summary>
/// On click, hides the first four entries of level and then shows entry thisID - 1, so thisID
/// counts from 1.
/// </summary>
public class LevelOnOff : MonoBehaviour
{
    public GameObject[] level;
    public int thisID;
    void OnClick()
    {
        for (int i = 0; i < 4; i++)
        {
            level[i].gameObject.SetActive(false);
        }
        level[thisID - 1].gameObject.SetActive(true);
    }
}
