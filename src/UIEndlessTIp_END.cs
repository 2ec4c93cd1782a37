using UnityEngine;
using System;

public class UIEndlessTIp_END : MonoBehaviour {
    public System.Action nextdo;


    public static UIEndlessTIp_END Create() {
        GameObject a = Resources.Load<GameObject>("UI/endlessUnlock");
        UIRoot b = FindObjectOfType<UIRoot>();
        if (b != null) {
            Transform t = b.transform;
            GameObject ga = NGUITools.AddChild(t.gameObject, a);
            ga.transform.localPosition = new Vector3(41, 62, 0);
            UIEndlessTIp_END db = ga.GetComponent<UIEndlessTIp_END>();
            return db;
        }
        return null;
    }

    public void Next() {
        if (nextdo != null)
            nextdo();
        Destroy(this.gameObject);
    }

    public void Init(Action p) {
        nextdo = p;
    }


}
