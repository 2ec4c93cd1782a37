using UnityEngine;

/// <summary>
///  位置文件 Class/CheckGetForEggGetUI.cs
/// </summary>
public class CheckGetForEggGetUI : MonoBehaviour
{
    /// <summary>
    /// 扭蛋圆球撞进来了的tigger 或者 collision
    /// </summary>
    public GameObject go_get;
    /// <summary>
    /// Holds the last UINiudan body that touched this collider; other contacts leave it unchanged,
    /// and nothing in this class clears it.
    /// </summary>
    private void OnCollisionStay2D(Collision2D coll)
    {
        if (coll.gameObject.GetComponent<UINiudan>() != null)
        {
            go_get = coll.gameObject;
        }
    }
}
