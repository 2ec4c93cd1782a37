/*
 * Looks up inspector-assigned objects by name: Links holds single objects and arrLinks holds
 * arrays. Get and GetArray return the first match or null. The TryGet methods write through ref
 * and return true on the first match they accept, and leave the ref unchanged when they return
 * false. Duplicate names resolve to the earliest entry that is accepted.
 */
using UnityEngine;
using System;

/// <summary>
/// 相当于UI对象缓存
/// </summary>
public class UI_Link : MonoBehaviour
{

    [Serializable]
    public class Data
    {
        public string name;
        public string tips;
        public GameObject linkObj;
    }

    [Serializable]
    public class ArrayData
    {
        public string name;
        public string tips;
        public GameObject[] linkObjs;
    }

    public string desc;
    public Data[] Links;
    public ArrayData[] arrLinks;

    internal GameObject Get(string name)
    {
        for (int i = 0; i < Links.Length; i++)
        {
            Data data = Links[i];
            if (data.name.Equals(name))
            {
                return data.linkObj;
            }
        }
        return null;
    }

    internal GameObject[] GetArray(string name)
    {
        for (int i = 0; i < arrLinks.Length; i++)
        {
            ArrayData data = arrLinks[i];
            if (data.name.Equals(name))
            {
                return data.linkObjs;
            }
        }
        return null;
    }

    /// <summary>
    /// An entry whose object is missing is logged and skipped, so a later entry with the same name
    /// can still match; if the object lacks a T, t becomes null but the result is still true.
    /// </summary>
    internal bool TryGet<T>(string name, ref T t) where T : Component
    {
        for (int i = 0; i < Links.Length; i++)
        {
            if (Links[i].name == name)
            {
                if (Links[i].linkObj == null)
                {
                    Debug.LogError(string.Format("{0} link {1} no link go", gameObject.name, name));
                    continue;
                }
                t = Links[i].linkObj.GetComponent<T>();
                return true;
            }
        }
        return false;
    }

    internal bool TryGet(string name, ref GameObject t)
    {
        for (int i = 0; i < Links.Length; i++)
        {
            if (Links[i].name == name)
            {
                if (Links[i].linkObj == null)
                {
                    Debug.LogError(string.Format("{0} link {1} no link go", gameObject.name, name));
                    continue;
                }
                t = Links[i].linkObj;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Hands back the stored array itself, not a copy, so changes to gos also change the link's
    /// entry.
    /// </summary>
    internal bool TryGets(string name, ref GameObject[] gos)
    {
        for (int i = 0; i < arrLinks.Length; i++)
        {
            if (arrLinks[i].name == name)
            {
                gos = arrLinks[i].linkObjs;
                return true;
            }
        }
        return false;
        
    }

    /// <summary>
    /// Builds a new array of the same length with one GetComponent lookup per object; an object
    /// without a T leaves a null in its slot.
    /// </summary>
    internal bool TryGets<T>(string name, ref T[] ts) where T : Component
    {
        for (int i = 0; i < arrLinks.Length; i++)
        {
            if (arrLinks[i].name == name)
            {
                ts = new T[arrLinks[i].linkObjs.Length];
                for (int j = 0; j < arrLinks[i].linkObjs.Length; j++)
                {
                    ts[j] = arrLinks[i].linkObjs[j].GetComponent<T>();
                }
                return true;
            }
        }
        return false;

    }


}
