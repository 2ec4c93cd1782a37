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

            string[] p = new string[] { "3_Prop/Spawn_L_a", "3_Prop/LotCorns", "3_Prop/DaoJu/Sprit", "3_Prop/DaoJu/AddBlood" };
            int[] p2 = new int[] { 40, 30, 20, 10 };
            int total = 0;
            for (int i = 0; i < p2.Length; i++)
            {
                total += p2[i];
            }

            int ran = UnityEngine.Random.Range(0, total);
            for (int i = 0; i < p2.Length; i++)
            {
                ran -= p2[i];
                if (ran < 0)
                {
                    string path = p[i];

                    GameObject prefab = Resources.Load<GameObject>(p[i]);
                    if (null != prefab)
                    {
                        GameObject tt = GameObject.Instantiate(prefab);
                        tt.transform.SetParent(this.transform);
                        tt.transform.localPosition = Vector3.zero;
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
