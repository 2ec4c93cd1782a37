/*
 * Instantiates a template's child prefabs under this object, yielding one frame after each spawn,
 * after possibly mirroring the object on X. Thorn children are kept only with probability CiGaiLv.
 * onFinishLoad fires once the loop over all children has ended.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


namespace LU2
{
    public class Lu2Prefab : MonoBehaviour
    {
        public Lu2Data data;
        /// <summary>
        /// Chance from 0 to 1 of keeping each thorn child. When left unset it is 0, as for bonus
        /// segments, so nearly every thorn is skipped.
        /// </summary>
        public float CiGaiLv
        {
            get;
            set;
        }

        public const string name_ci = "thorn.prefab";

        bool CanFanzhuan()
        {
            List<PrefabData> list = data.prefabListData;
            for (int i = 0; i < list.Count; i++)
            {
                // Mirroring is refused if any child path contains either joint name.
                if (list[i].path.Contains("joint_A_C3L") || list[i].path.Contains("joint_A_C3R"))
                {
                    Debug.Log("有刺不反转");
                    return false;
                }
            }
            return true;
        }

        /// <summary>  
        /// 随机生成多个物体  
        /// </summary>  
        public IEnumerator GameLoadPrefabs()
        {
            Transform transform = this.transform;
            if (null != transform && null != this)
            {
                // 判断是否需要翻转
                if (CanFanzhuan())
                {
                    // Random sign on X. This also resets the Y and Z scale to 1.
                    int scaleX = UnityEngine.Random.Range(0, 2) == 1 ? 1 : -1;
                    transform.localScale = new Vector3(scaleX, 1, 1);
                }

            }
            int count = data.prefabListData.Count;
            for (int i = 0; i < count; i++)
            {
                PrefabData p = data.prefabListData[i];
                string path = p.path;


                // 刺改率
                if (path.EndsWith(name_ci))
                {
                    float ranSha = UnityEngine.Random.Range(0, 1f);
                    // A thorn is kept when the roll is at most CiGaiLv, so 0.3 keeps about 30%.
                    if (ranSha > CiGaiLv)
                    {
                        continue;
                    }
                }

                // Turns a project path into a Resources.Load name:
                // Assets/Resources/Props/thorn.prefab becomes Props/thorn. Without "Resources/",
                // LastIndexOf returns −1 and the first 9 characters are dropped instead.
                path = path.Substring(path.LastIndexOf("Resources/") + "Resources/".Length);
                path = path.Remove(path.Length - ".prefab".Length);


                GameObject prefab = Resources.Load<GameObject>(path);
                if (null == prefab)
                {
                    Debug.LogError("没有找到：" + path);
                }
                else
                {
                    GameObject go = GameObject.Instantiate(prefab);
                    go.transform.parent = transform;
                    go.transform.localPosition = new Vector3(p.localPosX, p.localPosY, p.localPosZ);
                    go.transform.localRotation = Quaternion.Euler(p.localRotX, p.localRotY, p.localRotZ);
                    go.transform.localScale = new Vector3(p.localScaleX, p.localScaleY, p.localScaleZ);

                    // 异步
                    yield return null;
                }
            }
            if (null != this.onFinishLoad)
            {
                this.onFinishLoad();
            }
        }

        void OnDestroy()
        {
            StopAllCoroutines();
        }
        public event System.Action onFinishLoad;
    }
}
