/*
 * Persists this record as JSON in a file named r2.t under Application.dataPath. Save serializes
 * the whole object with JsonUtility and overwrites the file. Load deserializes the file, or
 * returns a fresh instance when no file exists. Errors from either method are rethrown to the
 * caller.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

[System.Serializable]
public class Data_Record2
{
    public static string savePath { get { return Application.dataPath + Path.DirectorySeparatorChar + "r2.t"; } }

    public List<int> jiangliguan_endless;

    public void Save()
    {
        string jsonStr = JsonUtility.ToJson(this);
        try
        {
            File.WriteAllText(savePath, jsonStr);
        }
        catch (System.Exception e)
        {
            throw e;
        }
    }

    public static Data_Record2 Load()
    {
        if (File.Exists(savePath))
        {
            try
            {
                return JsonUtility.FromJson<Data_Record2>(File.ReadAllText(savePath));
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }
        return new Data_Record2();  
    }
}
