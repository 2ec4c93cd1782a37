/*
 * On Start, spawns at most one prop as a child at this object's origin. A roll of 0–99 gates the
 * spawn, and only values of 20 or less pass, a 21-in-100 chance. A weighted pick then chooses
 * among four Resources paths.
 */
using UnityEngine;

using UnityEngine.Serialization;
using LU2;

namespace LU2
{
    public class Lu2CreateDaoju : MonoBehaviour
    {




        // Use this for initialization
        void Start()
        {
            int chance = UnityEngine.Random.Range(0, 100);
            if (chance > 20)
            {
                return;
            }

            string[] paths = new string[] { "3_Prop/Spawn_L_a", "3_Prop/LotCorns", "3_Prop/DaoJu/Sprit", "3_Prop/DaoJu/AddBlood" };
            int[] weights = new int[] { 40, 30, 20, 10 };
            int total = 0;
            for (int i = 0; i < weights.Length; i++)
            {
                total += weights[i];
            }

            int ran = UnityEngine.Random.Range(0, total);
            for (int i = 0; i < weights.Length; i++)
            {
                // Weights total 100. For example, ran 75 becomes 35, then 5, then −15, which picks
                // index 2. If that prefab is missing, ran stays negative, so the next entry is
                // tried.
                ran -= weights[i];
                if (ran < 0)
                {
                    string path = paths[i];

                    GameObject prefab = Resources.Load<GameObject>(paths[i]);
                    if (null != prefab)
                    {
                        GameObject go = GameObject.Instantiate(prefab);
                        go.transform.SetParent(this.transform);
                        go.transform.localPosition = Vector3.zero;
                        return;
                    }
                    else
                    {
                        Debug.LogError("没有找到prefab:" + path);
                    }
                }
            }
        }
    }
}
