/*
 * Holds one shared EggData record through a scene-wide singleton. Awake keeps the first instance
 * and destroys only the component of any later duplicate, not its GameObject. OnDestroy clears
 * both the static reference and the data, but only when the kept instance goes away.
 */
using UnityEngine;

public class EggManager : MonoBehaviour
{
    /// <summary>
    /// 突破瓶颈数据
    /// </summary>
    public class EggData
    {
        /// 最大戳击动画
        public int maxTouchNum;
        ///戳击次数
        public int touchNum;
        //突破瓶颈ID
        public string eggID;
    }

    public static EggManager Instance
    {
        get;
        private set;
    }

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(this);
            return;
        }
    }
    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
            this.eggData = null;
        }
    }
    public EggData eggData;
}
