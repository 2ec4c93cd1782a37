/*
 * Waits four frames, then shows target only in Normal levels when isNormalLevel is true, or only
 * in other level types when it is false; nothing changes when there is no LevelManager or no
 * target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_LevelTypeActive : MonoBehaviour
{
    public GameObject target;
    public bool isNormalLevel;
    IEnumerator Start()
    {
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        var lm = LevelManager.Instance;

        if (lm != null && target != null)
        {
            bool isNormal = lm.levelType == GameLevelType.Normal;
            target.SetActive(isNormalLevel ? isNormal : !isNormal);
        }
    }

}
