/*
 * An egg that the player breaks open by touching it several times. Awake either resumes a saved
 * egg from EggManager or picks an egg id from the distance run, then loads the required touches,
 * reward and sprite from the egg table. Each counted collision adds a touch, sets the player's
 * enegryFast to -2000 and plays effects, and Update refreshes three indicator objects whenever the
 * count changes. The final touch records the egg, launches it upward and slows otherTimeScale.
 * OnDestroy stores unfinished progress so a later egg resumes it.
 */
using UnityEngine;

public class GetEgg : MonoBehaviour
{
    public string eggID;
    /// <summary>
    /// Set from saved data or later from the egg table; UpdateLW has indicator rules only for
    /// values of 3, 5 and 7.
    /// </summary>
    int maxTouchNum;
    public Transform getEff;


    public SpriteRenderer sr;

    public GameObject lw1;
    public GameObject lw2;
    public GameObject lw3;

    public GameObject egg;
    public GameObject leg;
    public GameObject light;

    int touchNum = 0;

    /// <summary>
    /// Time of the last counted hit; hits within one second of it are ignored.
    /// </summary>
    float NextTime =0f;
    /// <summary>
    /// Default reward, kept only when no egg data is found for eggID.
    /// </summary>
    string reward = "gold:100";
    void Awake()
    {
        // Resuming keeps the saved id and touch counts, so an egg that was partly hit keeps its
        // progress.
        if (EggManager.Instance != null &&  EggManager.Instance.eggData != null )
        {
            EggManager.EggData eggData=EggManager.Instance.eggData;
            maxTouchNum = eggData.maxTouchNum;
            touchNum = eggData.touchNum;
            eggID= eggData.eggID;
            //不刷新蛋id和距离
        }
        else
        {
            float dis=0;
            if (LevelManager.Instance != null )
            {
                dis = LevelManager.Instance.runMeter;
            }
            // A stored "chongci_Dis" of exactly 1000 or 3000 replaces the run distance. The key is
            // then reset to 0, so the override applies to one egg only.
            float chongciDis = PlayerPrefs.GetFloat("chongci_Dis");

            if (chongciDis == 1000 || chongciDis == 3000)
            {
                dis = chongciDis;
            }

            // dis is cast to int before dividing, giving one table slot per 1000 meters, capped at
            // the last slot. With 2500 meters and a five-entry table the index is 2; with 12000
            // meters it is 4.
            int temp = (int)dis / 1000;
            PlayerPrefs.SetFloat("chongci_Dis", 0);//这里在获取到id之后 进行了刷到0的判断
            int index  =Mathf.Min(temp,GameConfig.EggOutMeter.Length-1);
            eggID=GameConfig.EggOutMeter[index].ToString();
            // While UIJump.IsCongci is set, slot 3 is used whatever the distance.
            if (UIJump.IsCongci)
            {
                eggID = GameConfig.EggOutMeter[3].ToString();
            }
            Debug.Log("______________________________________________"+eggID);
        }
       

        // The egg table can replace maxTouchNum even on the resume path, and it can change the
        // reward and the sprite loaded from "egg/" plus the picture name.
        Data_egg data = Data_Util.GetEgg(eggID);
        if (data != null)
        {
            maxTouchNum = data.touchNum;
            reward = data.reward;
            if (sr != null)
            {
                Sprite sp = Resources.Load<Sprite>("egg/" + data.picture);
                if (sp != null)
                {
                    sr.sprite = sp;
                }
            }
        }
    }


    void OnDestroy()
    {
        //如果没有碰繁 就保存起来
        if (touchNum < maxTouchNum)
        {
            EggManager.EggData eggData = new EggManager.EggData();
            eggData.maxTouchNum = maxTouchNum;
            eggData.touchNum = touchNum;
            eggData.eggID = eggID;
            if (EggManager.Instance != null)
            {
                EggManager.Instance.eggData = eggData;
            }
        }
        else if(EggManager.Instance!=null)
        {
            EggManager.Instance.eggData = null;
        }
    }

	// Update is called once per frame
	void Update () {


        // Redraws the indicators only when touchNum has changed since the last frame.
        if (lastTouchNum != touchNum)
        {
            UpdateLW();
        }

        lastTouchNum = touchNum;
	}


    /// <summary>
    /// Starts at -1 so the first Update always draws the indicators.
    /// </summary>
    int lastTouchNum=-1;

    /// <summary>
    /// Turns on at most one of lw1 to lw3, chosen by touch progress. With a maximum of 5, two
    /// touches light lw2 and three or more light lw3. A maximum of 3 never lights lw1, and any
    /// maximum other than 3, 5 or 7 leaves all three off.
    /// </summary>
    void UpdateLW()
    {
        bool _1L = false;
     
        bool _2L = false;
       
        bool _3L = false;
        


        if (maxTouchNum == 3)
        {
            if (touchNum >= 2)
            {
                _3L = true;
            }
            else if (touchNum >= 1)
            {
                _2L= true;
            }
        }
        else if (maxTouchNum == 5)
        {
            if (touchNum >= 3)
            {
                _3L = true;
            }
            else if (touchNum >= 2)
            {
                _2L= true;
            }
            else if (touchNum >= 1)
            {
                _1L = true;
            }
        }
        else if (maxTouchNum == 7)
        {
            if (touchNum >= 5)
            {
                _3L = true;
            }
            else if (touchNum >= 3)
            {
                _2L = true;
            }
            else if (touchNum >= 1)
            {
                _1L = true;
            }
        }


        GameUlti.TrySetActive( lw1, _1L);
        GameUlti.TrySetActive( lw2, _2L);
        GameUlti.TrySetActive( lw3, _3L);



    }

    /// <summary>
    /// Public so the debug panel can fire a hit without a real collision.
    /// </summary>
    public void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Me")//碰到的是我 
        {
            // NextTime starts at 0, so contacts during the first second of game time are ignored
            // as well.
            if (Time.time <= NextTime + 1f)return;//1的时间内不重复触发碰撞
            NextTime = Time.time;
           
            touchNum += 1;

            Debug.Log(string.Format("---------------------------------------------碰蛋 touched:{0}        |max:{1}Time{2}", touchNum,maxTouchNum,Time.time));

            // Restarts the parent's scale tween from the start so every hit plays the full pulse.
            GetComponentInParent<TweenScale>().ResetToBeginning();
            GetComponentInParent<TweenScale>().PlayForward();

             //--要给主角减速

            coll.gameObject.GetComponent<Me>().enegryFast = -2000;

            BGColorChange.Instance.RefreshColor();
            Debug.Log("Getegg");


            if (getEff!=null)
            {
                // The effect is parented to the egg, so it moves with the egg and is destroyed
                // with it.
                Transform tran = Instantiate(getEff, transform.position, Quaternion.identity);
                tran.transform.parent = this.transform;
            }

            // Equality means only the exact final touch triggers the payout; later contacts push
            // touchNum past maxTouchNum without running it again.
            if (touchNum == maxTouchNum)
            {
                LevelManager.Instance.eggGetList.Add(eggID);
                EggManager.Instance.eggData = null;

                //碰到最后一下的时候  将蛋弹出
                MoveEggToTop();


                //这里再讲 蛋冲出去的火箭 摧毁最后一下出现才有意义
                GameObject fEgg=FindObjectOfType<FlyEgg>().gameObject;
                Destroy(fEgg);
            }
        }
    }

    void MoveEggToTop()
    {
        // With no egg object assigned, nothing here happens and this component is not destroyed.
        if (egg != null)
        {
            // leg is moved up to the grandparent so it stays behind when the egg leaves.
            leg.transform.parent = this.transform.parent.parent;//tran.parent 蛋
                                    
            light.SetActive(true);
            lw3.SetActive (false);
            sr.GetComponent<SpriteRenderer>().sortingLayerName = "Sprider";
            egg.transform.parent = null;

            // The unparented egg rises 300 units over 5 seconds after a 0.3-second delay. With
            // ignoreTimeScale off, the tween follows the time scale.
            TweenPosition tp = TweenPosition.Begin(egg, 5f, egg.transform.position + new Vector3(0, 300));
            tp.ignoreTimeScale = false;
            tp.delay = 0.3f;

            sr.transform.GetComponent<TweenScale>().enabled = false;
            sr.transform.localScale = new Vector3(0.4f, 0.33f, 1);
            GameSpeed.otherTimeScale = 0.1f;

            // The container is destroyed after 3 seconds and this component at once, which runs
            // OnDestroy with touchNum at its maximum.
            Destroy(transform.parent.gameObject, 3f);//防止空的window 一直在顶部
            Destroy(gameObject);
        }
    }
}
