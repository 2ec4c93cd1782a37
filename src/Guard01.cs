/*
 * Turns a level object into a pickup for the player object tagged "Me". A shell (isBug false) or a
 * bug (isBug true) attaches to the player on trigger contact and subscribes a callback to the Me
 * component's onShellUse or onBugUse event. When that event fires, UseShellEffect or UseBugEffect
 * plays the exit animation, spawns a dead effect and removes the object after a delay. While it is
 * not yet attached, a bug checks in Update how far away the player is vertically, and within 20
 * units it starts flying through a BugMove on itself or a parent. GameEvent born and get counters
 * are raised per bugType 1, 2 or 3.
 */
using System.Collections;
using UnityEngine;

public class Guard01 : MonoBehaviour {
    public bool isBug = false;
    public float rate = 1f;
    public GameObject[] Deadeffect;
    bool isCatched = false;
    float y;
    CircleCollider2D thisColl2D;

    /// <summary>
    /// Chooses the variant: 1, 2 and 3 each feed their own GameEvent counters, and 2 also uses the
    /// "fire" child and the EnableFire/DisableFire broadcasts.
    /// </summary>
    public int bugType = 1;
    public GameObject FireEff;
    public GameObject deadEff;
    public GameObject flyEff;
    public GameObject Wings;

    GameObject meGo_;
    /// <summary>
    /// Set by BugFly so that Update stops polling; UseBugEffect clears it again.
    /// </summary>
    bool isBugMove = false;
	/// <summary>
	/// When true, Update never calls BugFly, so the bug stays where it is however close the player
	/// comes.
	/// </summary>
	public bool isForLearnBug=false;


    void Start() {
        if (bugType == 2) {
            // For bugType 2 this replaces any Inspector value, and it needs a child named "fire",
            // because Find returns null otherwise and .gameObject would throw.
            FireEff = transform.Find("fire").gameObject;
        }
        // Only bugs raise a born event, and a bugType other than 1, 2 or 3 raises none.
        if (isBug) {
            if (bugType == 1) {
                GameEvent.OnBornBug(1);
            }
            else if (bugType == 2) {
                GameEvent.OnBornBee(1);
            }
            else if (bugType == 3) {
                GameEvent.OnBornZhiliao(1);
            }
        }

    }

    public void BugFire() {
        if (FireEff) {
            FireEff.SetActive(true);
        }
    }

    /// <summary>
    /// Swaps flight visuals for death visuals. Each optional object is null-checked except FireEff,
    /// which bugType 2 expects Start to have assigned.
    /// </summary>
    public void BugTimeUp() {
        if (bugType == 2) {
            FireEff.SetActive(false);
        }
        if (deadEff) {
            deadEff.SetActive(true);
        }
        if (flyEff) {
            flyEff.SetActive(false);
        }
        if (Wings) {
            Wings.GetComponent<TweenColor>().enabled = true;
        }
    }

    /// <summary>
    /// Attaches this shell to the player: copies its rotation, disables its own collider so it
    /// cannot trigger again, stops tweens and trail, and parents it at the player's local origin.
    /// </summary>
    void ShellDO(Collider2D coll) {
        GameObject go = coll.gameObject;

        //change rotation
        this.transform.rotation = go.transform.rotation;
        GetComponent<CircleCollider2D>().enabled = false;
        gameObject.GetComponent<Animation>().Play("In01");

        //disable tween position and rotation
        TweenPosition tp = gameObject.GetComponent<TweenPosition>(); if (tp != null) tp.enabled = false;
        TweenRotation tr = gameObject.GetComponent<TweenRotation>(); if (tr != null) tr.enabled = false;

        //disable trail and reset audio
        TrailRenderer tra = gameObject.GetComponentInChildren<TrailRenderer>(); if (tra != null) tra.enabled = false;
        AudioSource aud = gameObject.GetComponent<AudioSource>(); if (aud != null) { aud.volume = 1f; aud.pitch = 1.6f; }

        //change parent
        transform.transform.parent = go.transform; transform.localPosition = new Vector3(0, 0, 0);//执行完父物体位置归零    
        // The reparenting above puts this object under the player, so the child search finds a
        // Guard01, the player is marked inShell, and this shell's UseShellEffect joins onShellUse.
        Guard01 g = go.transform.GetComponentInChildren<Guard01>();
        if (g != null) {
            Me me = go.gameObject.GetComponent<Me>();
            me.inShell = true;
            me.onShellUse += this.UseShellEffect;
        }

    }

    /// <summary>
    /// Same attach steps as ShellDO, but it also raises the get event, rescales and offsets the
    /// bug, and stores it on Me as bugdata.
    /// </summary>
    void BugDo(Collider2D coll) {
        if (isBug) {
            if (bugType == 1) {
                GameEvent.OnGetBug(1);
            }
            else if (bugType == 2) {
                GameEvent.OnGetBee(1);
            }
            else if (bugType == 3) {
                GameEvent.OnGetZhiliao(1);
            }
        }
        GameObject go = coll.gameObject;

        //change rotation
        this.transform.rotation = go.transform.rotation;
        GetComponent<CircleCollider2D>().enabled = false;
        gameObject.GetComponent<Animation>().Play("In01");

        //disable tween position and rotation
        TweenPosition tp = gameObject.GetComponent<TweenPosition>(); if (tp != null) tp.enabled = false;
        TweenRotation tr = gameObject.GetComponent<TweenRotation>(); if (tr != null) tr.enabled = false;

        //disable trail and reset audio
        TrailRenderer tra = gameObject.GetComponentInChildren<TrailRenderer>(); if (tra != null) tra.enabled = false;
        AudioSource aud = gameObject.GetComponent<AudioSource>(); if (aud != null) { aud.volume = 1f; aud.pitch = 1.6f; }

        //change parent
        transform.transform.parent = go.transform;
        // The scale is local, so it multiplies with the player's own scale: a player at scale 1
        // shows the bug at 2.5 times its size.
        transform.localScale = new Vector3(2.5f, 2.5f, 1.0f);
        transform.localPosition = new Vector3(0, -0.08f, 0);

        Guard01 g = this;
        if (g != null) {
            Me me = go.gameObject.GetComponent<Me>();
            me.isBug = true;
            if (g.bugType == 3) {
                // The rock count is read from GameConfig.bug3_RockTimes, indexed by the current
                // level of ride "3", so that level must be a valid index into the array.
                Data_Ride data = Data_Util.GetRide("3");
                int Lv = data.curLv;
                me.bug3RockCount = GameConfig.bug3_RockTimes[Lv];
            }
            me.bugdata = g;
            me.onBugUse += this.UseBugEffect;
            if (bugType == 2) {
                // BroadcastMessage reaches this object and its children. UseBugEffect later sends
                // "DisableFire" to undo it.
                this.BroadcastMessage("EnableFire");
            }
        }
    }


    void OnTriggerEnter2D(Collider2D coll) {
        if (coll.gameObject.tag == "Me") {
            Me meMy = coll.gameObject.GetComponent<Me>();
            // A shell is taken only when the player is not already wearing one.
            if (!isBug && !meMy.inShell)//shell
            {
                ShellDO(coll);

            }
            if (isBug && !meMy.isBug) {
                BugDo(coll);
            }
            else if (isBug && meMy.isBug) {
                meMy.UseBug(0);
                StartCoroutine(WaitBugDo(coll));
            }
        }
    }
    IEnumerator WaitBugDo(Collider2D coll) {
        yield return new WaitForSeconds(.5f);
        BugDo(coll);
    }

    public float bugTriggerDistance {
        get { return 20.0f; }
    }

    void Update() {
        if (!isBug) return;
        if (isBugMove) return;
        if (meGo_ == null) {
            meGo_ = GameUlti.GetMeInLevel();
        }
        if (meGo_ == null) return;

        if (!isBugMove)
        {
            // Only the vertical gap counts. For example, with the player at y=95 and the bug at
            // y=110, d is 15, which is below 20, so the bug flies.
            float d = Mathf.Abs(meGo_.transform.position.y - transform.position.y);
            float td = bugTriggerDistance;
            if (d < td && !isForLearnBug) {
                BugFly();
            }
        }
    }

    /// <summary>
    /// If no BugMove is found, it returns without setting isBugMove, so Update tries again on the
    /// next frame.
    /// </summary>
    void BugFly() {
        //beemove并不是一定带在身上的component，有可能是Scrole的生产物
        BugMove bm = GetComponentInParent<BugMove>();

        if (bm != null) {
            bm.enabled = true;
        }
        else {
            return;
        }

        TweenPosition tp = GetComponent<TweenPosition>();
        if (tp != null) {
            tp.enabled = true;
        }

        // Unparents this object's parent from the rest of the hierarchy, so this object must have
        // a parent here.
        transform.parent.parent = null;
        isBugMove = true;
    }

    /// <summary>
    /// Reason codes handled here: 2 spawns dead effect 1; 5 spawns dead effect 2 and shakes the
    /// camera; any other reason spawns effect 0. Reason 3 adds no BugMove and no scale tween, and
    /// reason 0 moves at speed 25 instead of 1.
    /// </summary>
    void UseBugEffect(int reason) {
        if (bugType == 2) {
            this.BroadcastMessage("DisableFire");
        }
        isBugMove = false;
        Me meme = GameUlti.GetMeInLevel().GetComponent<Me>();
        if (meme != null) {
            meme.onBugUse -= this.UseBugEffect;
        }

        Debug.Log("使用了瓢虫，" + reason);

        GetComponent<Animation>().Play("Out02");

        if (reason == 2) TryCreateDeadEffect(1);
        else if (reason == 5) TryCreateDeadEffect(2);
        else TryCreateDeadEffect(0);

        if (reason == 5) {
            GameCam.Instance.SendMessage("camShake", 3);
        }

        float des = 3.0f;
        // The bug is moved under this temporary parent, which is destroyed after des (3 seconds)
        // and takes the bug with it.
        GameObject newParent = new GameObject("new parent");
        newParent.transform.position = transform.position;
        if (reason != 3) {
            BugMove bm = newParent.AddComponent<BugMove>();

            if (reason == 0) {
                bm.moveSpeed = 25.0f;
            }
            else {
                bm.moveSpeed = 1.0f;
            }
            // The BugMove gets the parent's starting y as its offset.
            bm.offset = newParent.transform.position.y;
            Debug.Log("use bug effect is reason:" + reason);
        }
        else {
            Debug.Log("11111111111111111111use bug effect is reason:" + reason);
        }

        transform.parent = newParent.transform;
        var coll = GetComponent<CircleCollider2D>();
        if (coll != null) {
            Destroy(coll);
        }


        var tp = GetComponentInChildren<TweenPosition>();
        if (tp != null) {
            Destroy(tp);
        }

        if (reason != 3) {
            // Scales the parent towards (2,2,3) over 3 seconds, which matches the destroy delay.
            TweenScale.Begin(newParent, 3, new Vector3(2, 2, 3));
        }
        Destroy(newParent, des);
    }



    /// <summary>
    /// Unsubscribes first so that a later onShellUse does not reach a destroyed object, then plays
    /// the exit animation and destroys the shell after 2 seconds.
    /// </summary>
    void UseShellEffect(int reason) {
        Me meme = GameUlti.GetMeInLevel().GetComponent<Me>();
        if (meme != null) {
            meme.onShellUse -= this.UseShellEffect;
        }
        Debug.Log("当使用了Shell：" + reason);
        GetComponent<Animation>().Play("Out02");

        TryCreateDeadEffect(0);

        float des = 2.0f;

        if (reason == 5) {
            GameCam.Instance.SendMessage("camShake", 3);
        }

        Destroy(gameObject, des);
    }

    /// <summary>
    /// An index outside the array, or an empty slot, spawns nothing.
    /// </summary>
    void TryCreateDeadEffect(int index) {
        if (Deadeffect.Length > index && Deadeffect[index] != null) {
            Instantiate(Deadeffect[index], this.transform.position, Quaternion.identity);
        }
    }
}
