/*
 * Registry of tunnel templates. dataDic maps each template's GetName string to the template, and
 * dataDic2 groups the same templates by a combined kind-and-difficulty key. AddData, Remove and
 * Replace change both maps together. Templates are read from a JSON object holding an array under
 * "lu", by default from the Resources text asset lu/lu, and are written back in the same shape.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace LU2
{
    public class LuDatas : I_Json
    {
        /// <summary>
        ///    str->线列表
        /// </summary>
        public Dictionary<string, Lu2Data> dataDic = new Dictionary<string, Lu2Data>();

        /// <summary>
        ///     类型+1，类型1->列表,
        /// </summary>
        public Dictionary<int, List<Lu2Data>> dataDic2 = new Dictionary<int, List<Lu2Data>>();

        public void AddData(string key, Lu2Data data)
        {
            // Any older template under this key first leaves its group, so adding again leaves no
            // stale group entry.
            Remove(key);
            dataDic[key] = data;

            {
                // Group key is 100 × kind + difficulty, so kind 2 with difficulty 5 gives 205. A
                // difficulty of 100 or more would fall into another kind's group.
                int i = 100 * (int)data.luType + data.difficult;
                if (!dataDic2.ContainsKey(i))
                {
                    dataDic2[i] = new List<Lu2Data>();
                }

                dataDic2[i].Add(data);
            }
        }

        public void Remove(string key)
        {
            if (!dataDic.ContainsKey(key))
            {
                return;
            }
            Lu2Data data = dataDic[key];
            {
                int i = 100 * (int)data.luType + data.difficult;
                if (dataDic2.ContainsKey(i))
                {
                    dataDic2[i].Remove(data);
                }
            }
            dataDic.Remove(key);
        }

        public void Replace(string key, Lu2Data data)
        {
            // Unknown keys are ignored; Replace never adds a key.
            if (!dataDic.ContainsKey(key))
            {
                return;
            }
            int i = 100 * (int)data.luType + data.difficult;

            Lu2Data oD = dataDic[key];
            int oi = 100 * (int)oD.luType + oD.difficult;
            dataDic[key] = data;
            if (dataDic2[oi].Contains(oD))
            {
                dataDic2[oi].Remove(oD);
            }
            if (!dataDic2.ContainsKey(i))
            {
                dataDic2[i] = new List<Lu2Data>();
            }
            dataDic2[i].Add(data);
        }


        public string ToJson()
        {
            return this.ToJsonData().ToJson();
        }
        /// <summary>
        ///     jason格式
        /// {
        ///     lu:{
        ///     [{
        ///         length:XXX,
        ///         prefabs:[{路径信息}],
        ///         type:CI,
        ///         diff:XX
        ///         },XX，XX]
        ///      }
        /// }
        /// </summary>
        /// <returns></returns>
        public JsonData ToJsonData()
        {
            JsonData jd = new JsonData();

            jd["lu"] = new JsonData();
            jd["lu"].SetJsonType(JsonType.Array);

            // Keys are not written. On load, each entry is keyed again by its GetName.
            foreach (string key in dataDic.Keys)
            {
                Debug.Log("Load KEY:" + key);
                jd["lu"].Add(dataDic[key].ToJsonData());
            }

            return jd;
        }

        /// <summary>
        ///     兼容旧的
        /// </summary>
        /// <param name="p"></param>
        public void LoadFromJson(string p)
        {
            JsonData jd = JsonMapper.ToObject(p);
            LoadFromJson(jd);
            Debug.Log("加载旧数据:" + p);
        }
        /// <summary>
        ///  默认数据
        /// </summary>
        public void LoadFromJson()
        {
            // Clearing first makes the default load replace the held templates, while the string
            // and JsonData overloads merge into them.
            dataDic.Clear();
            dataDic2.Clear();
            TextAsset ta = Resources.Load<TextAsset>("lu/lu");
            if (null != ta)
            {
                LoadFromJson(ta.text);
            }
        }
        public void LoadFromJson(JsonData jd)
        {

            JsonData luArray = jd["lu"];


            IList<JsonData> list = luArray.ValueAsArray();
            if (null != list)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    JsonData oneData = list[i];
                    Lu2Data lu2 = new Lu2Data();
                    lu2.LoadFromJson(oneData);
                    string str = lu2.GetName();
                    // A later entry with the same name replaces the earlier one through AddData.
                    AddData(str, lu2);
                }
            }
        }
    }
}
