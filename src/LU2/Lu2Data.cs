/*
 * Defines the serializable tunnel template Lu2Data and its child placement PrefabData, both
 * convertible to and from LitJson data through I_Json. A template holds its kind, scene length,
 * difficulty, a name suffix and a list of child prefabs with local transforms. LuDatas stores
 * templates under the string that GetName builds, and Lu2Prefab instantiates the child list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;

using UnityEngine.Serialization;

namespace LU2
{
    [Serializable]
    public class Lu2Data : I_Json
    {
        /// <summary>
        /// Game length is 0.51 × UnityLength, truncated, so 150 scene units give 76. The setter
        /// divides back and truncates too, so setting and then reading can differ.
        /// </summary>
        public int length
        {
            get { return (int)(UnityLength * 0.51f); }
            set { UnityLength = (int)(value / 0.51f); }
        }
        public string GetName()
        {
            // Kind name, scene length, "_", difficulty, "#", suffix. LuDatas uses this as its key,
            // so templates that agree on all four collapse to one entry.
            return string.Format("{0}{1}_{2}#{3}", luType, UnityLength, difficult, variableName);
        }
        public LuType luType;
        public int UnityLength;
        public int difficult;

        public string variableName;


        public float localscaleX;
        public float localscaleY;
        public float localscaleZ;

        public List<PrefabData> prefabListData = new List<PrefabData>();

        public Lu2Data()
        {
            luType = LuType.ci;
            difficult = 1;
            // The default suffix comes from the clock, so templates created at the same clock
            // reading share a name.
            variableName = DateTime.Now.ToString();
        }

        public JsonData ToJsonData()
        {
            JsonData jd = new JsonData();
            jd[JK_Lu2Data.difficult.ToString()] = difficult;
            // Only unityLength is written. length is read on load only when an entry carries it.
            jd[JK_Lu2Data.unityLength.ToString()] = UnityLength;
            jd[JK_Lu2Data.luType.ToString()] = (int)luType;
            jd[JK_Lu2Data.localscaleX.ToString()] = localscaleX;
            jd[JK_Lu2Data.localscaleY.ToString()] = localscaleY;
            jd[JK_Lu2Data.localscaleZ.ToString()] = localscaleZ;

            jd[JK_Lu2Data.variableName.ToString()] = variableName;

            // prefabList
            jd[JK_Lu2Data.prefabdatas.ToString()] = new JsonData();
            // Typed as an array so that an empty child list is still written as an array.
            jd[JK_Lu2Data.prefabdatas.ToString()].SetJsonType(JsonType.Array);
            for (int i = 0; i < prefabListData.Count; i++)
            {
                jd[JK_Lu2Data.prefabdatas.ToString()].Add(prefabListData[i].ToJsonData());
            }

            return jd;
        }



        public void LoadFromJson(JsonData jd)
        {
            difficult = jd[JK_Lu2Data.difficult.ToString()].ValueAsInt();
            // A stored length is applied first, and a unityLength field, when present, overrides
            // it.
            if (null != jd[JK_Lu2Data.length.ToString()])
            {
                length = jd[JK_Lu2Data.length.ToString()].ValueAsInt();
            }

            if (null != jd[JK_Lu2Data.unityLength.ToString()])
            {
                UnityLength = jd[JK_Lu2Data.unityLength.ToString()].ValueAsInt();
            }

            luType = (LuType)jd[JK_Lu2Data.luType.ToString()].ValueAsInt();

            variableName = jd[JK_Lu2Data.variableName.ToString()].ValueAsString();

            JsonData pda = jd[JK_Lu2Data.prefabdatas.ToString()];

            // Y and Z are read only when X is present; otherwise all three keep their current
            // values.
            if (null != jd[JK_Lu2Data.localscaleX.ToString()])
            {
                localscaleX = (float)jd[JK_Lu2Data.localscaleX.ToString()].ValueAsDouble();
                localscaleY = (float)jd[JK_Lu2Data.localscaleY.ToString()].ValueAsDouble();
                localscaleZ = (float)jd[JK_Lu2Data.localscaleZ.ToString()].ValueAsDouble();
            }

            // Children are appended, so an instance that already has entries keeps them next to
            // the loaded ones.
            IList<JsonData> list = pda.ValueAsArray();
            for (int i = 0; i < list.Count; i++)
            {
                PrefabData prefabData = new PrefabData();
                prefabData.LoadFromJson(list[i]);
                prefabListData.Add(prefabData);
            }
        }


    }



    [Serializable]
    public class PrefabData : I_Json
    {
        public string path;
        public float localPosX;
        public float localPosY;
        public float localPosZ;
        public float localRotX;
        public float localRotY;
        public float localRotZ;
        public float localScaleX;
        public float localScaleY;
        public float localScaleZ;

        /// <summary>
        /// The member names double as JSON keys, so renaming one changes the stored format.
        /// </summary>
        public enum JSON_KEY
        {
            path,
            localPosX,
            localPosY,
            localPosZ,
            localRotX,
            localRotY,
            localRotZ,
            localScaleX,
            localScaleY,
            localScaleZ,
        }

        public JsonData ToJsonData()
        {
            JsonData jd = new JsonData();
            jd[JSON_KEY.path.ToString()] = path;
            jd[JSON_KEY.localPosX.ToString()] = localPosX;
            jd[JSON_KEY.localPosY.ToString()] = localPosY;
            jd[JSON_KEY.localRotX.ToString()] = localRotX;

            jd[JSON_KEY.localPosZ.ToString()] = localPosZ;
            jd[JSON_KEY.localRotY.ToString()] = localRotY;
            jd[JSON_KEY.localRotZ.ToString()] = localRotZ;
            jd[JSON_KEY.localScaleX.ToString()] = localScaleX;

            jd[JSON_KEY.localScaleY.ToString()] = localScaleY;
            jd[JSON_KEY.localScaleZ.ToString()] = localScaleZ;

            return jd;
        }

        public void LoadFromJson(JsonData jd)
        {
            path = jd[JSON_KEY.path.ToString()].ValueAsString();
            localPosX = (float)jd[JSON_KEY.localPosX.ToString()].ValueAsDouble();
            localPosY = (float)jd[JSON_KEY.localPosY.ToString()].ValueAsDouble();
            localPosZ = (float)jd[JSON_KEY.localPosZ.ToString()].ValueAsDouble();
            localRotX = (float)jd[JSON_KEY.localRotX.ToString()].ValueAsDouble();
            localRotY = (float)jd[JSON_KEY.localRotY.ToString()].ValueAsDouble();
            localRotZ = (float)jd[JSON_KEY.localRotZ.ToString()].ValueAsDouble();
            localScaleX = (float)jd[JSON_KEY.localScaleX.ToString()].ValueAsDouble();
            localScaleY = (float)jd[JSON_KEY.localScaleY.ToString()].ValueAsDouble();
            localScaleZ = (float)jd[JSON_KEY.localScaleZ.ToString()].ValueAsDouble();
        }
    }
}
