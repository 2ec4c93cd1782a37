// Stand-in for NGUI's helpers: NGUITools (children, parents, layers, destroy), NGUIMath.HexToColor, NGUIDebug.Log and a plain Localization table.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        go.name = prefab.name;
        if (parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null) return comp;
        }
        return null;
    }

    public static void Destroy(Object obj)
    {
        if (obj == null) return;
        GameObject go = obj as GameObject;
        if (go != null) go.transform.parent = null;
        Object.Destroy(obj);
    }

    public static void DestroyImmediate(Object obj)
    {
        if (obj != null) EngineLoop.DestroyNow(obj);
    }

    /// <summary>
    /// Empty here, whereas NGUI's version marks the object dirty inside the Unity editor.
    /// </summary>
    public static void SetDirty(Object obj)
    {
    }

    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; i++) SetLayer(t.GetChild(i).gameObject, layer);
    }
}

public static class NGUIMath
{
    public static Color HexToColor(uint val)
    {
        return new Color(((val >> 24) & 0xFF) / 255f, ((val >> 16) & 0xFF) / 255f, ((val >> 8) & 0xFF) / 255f, (val & 0xFF) / 255f);
    }
}

public static class NGUIDebug
{
    public static void Log(params object[] objs)
    {
        Debug.Log(string.Join(", ", objs));
    }
}

// Text by key from a plain table (empty unless the host or a test fills it); an unknown key is its own text.
public static class Localization
{
    public static readonly Dictionary<string, string> dictionary = new Dictionary<string, string>();

    public static string Get(string key)
    {
        string text;
        return key != null && dictionary.TryGetValue(key, out text) ? text : key;
    }
}
