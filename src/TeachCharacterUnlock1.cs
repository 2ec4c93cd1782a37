/*
 * CreateInstance adds the tutorial prefab under the scene's UIRoot, and every call adds another
 * copy. A click destroys it.
 */
using UnityEngine;

/// <summary>
/// 教学：可以解锁新角色了，点击任意地方继续
/// </summary>
public class TeachCharacterUnlock1 : MonoBehaviour
{
    public static void CreateInstance()
    {
        var prefab = Resources.Load<GameObject>("UI/teachCharacterUnlock1");
        var root = FindObjectOfType<UIRoot>();
        NGUITools.AddChild(root.gameObject, prefab);
    }

    //点击任意地方
    void OnClick()
    {
        Destroy(gameObject);
    }
}
