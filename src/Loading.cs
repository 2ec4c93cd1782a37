/*
 * On start, asynchronously loads the scene named by Global.loadName.
 */
using UnityEngine;

/// <summary>
/// loading场景：加载Global.loadName指定的场景
/// </summary>
public class Loading : MonoBehaviour
{
    void Start()
    {
        Application.LoadLevelAsync(Global.loadName);
    }
}
