/*
 * Instantiates a popup prefab under the scene's UIRoot and stores a callback through Init. Next
 * runs the callback and then destroys the popup.
 */
using UnityEngine;
using System;

public class UIEndlessTIp_END : MonoBehaviour {
    public System.Action nextdo;


    public static UIEndlessTIp_END Create() {
        GameObject prefab = Resources.Load<GameObject>("UI/endlessUnlock");
        UIRoot root = FindObjectOfType<UIRoot>();
        if (root != null) {
            GameObject go = NGUITools.AddChild(root.gameObject, prefab);
            go.transform.localPosition = new Vector3(41, 62, 0);
            return go.GetComponent<UIEndlessTIp_END>();
        }
        // Returns null when no UIRoot exists, so callers must check the result.
        return null;
    }

    public void Next() {
        if (nextdo != null)
            nextdo();
        Destroy(this.gameObject);
    }

    public void Init(Action next) {
        nextdo = next;
    }


}
