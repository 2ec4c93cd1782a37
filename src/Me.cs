/*
 * Drives the player body and its damage rules. Each physics step, moveMe steers toward the pointer
 * and FixedUpdate adds several decaying vertical forces (UpForce, CCForce, enegryFast) that
 * collisions and triggers set. Each frame, Update handles tapping out of a JJ hold, death once
 * GameCenter blood reaches zero, and the energy-full effect, then calls MyUpdate on the sibling
 * components Me_MC, Me_Gold and Me_Audio. All damage goes through AddHP: a bug or shell absorbs
 * the hit first, then a 2-second invulnerability window applies, based on lasthurtTime and
 * lastRebornTime, which Me_Gold also reads. The static fields are read or written by other
 * classes.
 */
using UnityEngine;
using System.Collections;

public class Me : MonoBehaviour {
	/// <summary>
	/// Static flag: while true, a new press in Update calls OutJJ; Awake resets it, and OutJJ
	/// clears it when JJOutNum reaches zero.
	/// </summary>
	public static bool touchedJJ = false;
	public static Vector3 LAST_POS = Vector3.zero;
	/// <summary>
	/// Written by moveMe every physics step; FixedUpdate spawns SlowEff on the pressed-to-released
	/// edge, and Me_Audio starts or pauses music from it.
	/// </summary>
	public static bool isMouseDown = true;
	private Me_Gold me_gold;
	private Me_Audio me_audio;
	private Me_CreateEffect me_createEffect;
	private Me_MC me_mc;
	public GameObject anmObj;   
	public Transform SlowEff;
	private Animator meAnimator;
	private Rigidbody2D thisRig;
	/// <summary>
	/// Held at -260 while tTime is positive, then raised by 200 per physics step until it reaches
	/// 0, e.g. -260, -60, 0.
	/// </summary>
	public float UpForce;
	/// <summary>
	/// Upward burst (2600 from SpriderNear, 500 after leaving JJ) that loses 450 per physics step
	/// while positive, e.g. 500 is applied, then 50.
	/// </summary>
	public float CCForce;
	/// <summary>
	/// Negative values rise by 1000 per step: -3000 applies -3000, -2000 and -1000, then snaps to 0
	/// because it is above -10. Positive values fall by 40 per step.
	/// </summary>
	public float enegryFast;
	bool touchedYB = false;
	/// <summary>
	/// Seconds of push-down left after touching a "Broud" collider, which sets it to 0.6.
	/// </summary>
	private float tTime = 0;
	private float bTime = 0;

	private float lastMouseX;
	private float lastMousePosY;
	private float moveForce;
	private float t1;
	private float t2;
	private float mouseXDelta;
	private float lastmouseXDelta;
	private float noSoomthForce;
	private float lastnoSoomthForce;
	private float fixDtX;
	private float SmoothX;
	private float mePos;
	private float escapeTime;
	public GameObject enegryEff;
	[Tooltip("energy满的特效")]
	public GameObject energyFullEff;
	private int ControlSen;
	private bool EnegryNoFull;
	public TweenColor WaringColor;
	public TweenPosition WaringUI;
	public float gravity;
	public Transform GCenter;
	/// <summary>
	/// World-x divisor used in moveMe to map the body position into the same -1..1 range as the
	/// pointer; 10 on iPad, otherwise 12.
	/// </summary>
	private float MoveSen;
	[Tooltip("尾巴的物体")]
	public GameObject[] tails;
	private bool isColl;
	public GameObject moveTip;
	/// <summary>
	/// Overwritten from GameConfig on every physics step while isBug is true.
	/// </summary>
	public float bugTimeC = 5f;

	//bug
	public bool inShell = false;
	public bool isBug = false;
	public int bug3RockCount = 0;
	public Guard01 bugdata = null;
	private float bugTime = 0;
	float LRForce = 0;
	float LRForceTemp = 0 ;
	
	public System.Action<int> onBugUse;
	public System.Action<int> onShellUse;
	
	private GameObject hurtEff;
	private float startBugTimeUp_ = 0;
	
	public AnimationCurve MeSpeedX;
	public AnimationCurve MeSpeedY;

	[Tooltip("瓢虫时间到，Y速度变化曲线")]
	public AnimationCurve bugTimeUpYSpeed;
	[Tooltip("瓢虫时间到，X速度变化曲线")]
	public AnimationCurve bugTimeUpXSpeed;

	/// <summary>
	/// Starting both times at -10 keeps the 2-second invulnerability check and the Me_Gold blink
	/// off at startup.
	/// </summary>
	public Me() {
		lasthurtTime = -10;
		lastRebornTime = -10;
	}
	public int JJOutMaxNum { get; private set; }
	/// <summary>
	/// Taps still needed to leave a JJ hold; OutJJ decrements it and releases the body at zero.
	/// </summary>
	public int JJOutNum = 3;
	public float lasthurtTime { get; private set; }
	public float lastRebornTime { get; set; }
	void Awake() {
		me_gold = this.GetComponent<Me_Gold>();
		// Me_Gold keeps this reference to read lasthurtTime and lastRebornTime every frame.
		me_gold.Init(this);
		me_audio = this.GetComponent<Me_Audio>();
		me_audio.Init();
		me_createEffect	= this.GetComponent<Me_CreateEffect>();
		me_mc = this.GetComponent<Me_MC>();
		me_mc.Init();
		touchedJJ = false;
		// LAST_POS takes the spawn position only in the first half second after startup; later
		// instances keep the previous value until the first Update.
		if (Time.realtimeSinceStartup < 0.5f) {
			LAST_POS = transform.position;
		}
		GCenter = GameObject.Find("/GameCenter").transform;
		gravity = -180;
		meAnimator = anmObj.GetComponent<Animator>();
		thisRig = gameObject.GetComponent<Rigidbody2D>();
		inShell = false;
		t1 = 0;
		
		
		GameObject waringObj = GameObject.Find("/UI Root/Spridericon/Waring");
		if(waringObj)
		{
			WaringUI = waringObj.GetComponent<TweenPosition>();
		}
		else
		{
			Debug.LogError("/UI Root/Spridericon/Waring 找不到");
		}

		GameObject waringColorObj = GameObject.Find("/UI Root/Spridericon/Waring/waring");
		if(waringColorObj)
		{
			WaringColor = waringColorObj.GetComponent<TweenColor>();
		}
		else
		{
			Debug.LogError("/UI Root/Spridericon/Waring/waring 找不到");
		}

		GameUlti.TrySetActive(enegryEff, false);

		if (PlayerPrefs.HasKey("sensitive")) {
			ControlSen = PlayerPrefs.GetInt("sensitive");
			// A stored sensitivity below 1 is raised to 1.
			if (ControlSen < 1) {
				ControlSen = 1;
			}
		} else {
			ControlSen = 1;
		}

		if(SystemInfo.deviceModel.Contains("iPhone"))
		{
			MoveSen = 12;
		}
		else if(SystemInfo.deviceModel.Contains("iPad"))
		{
			MoveSen = 10;
		}
		else
		{
			MoveSen = 12;
		}
	}


	/// <summary>
	/// Shows enegryEff for 2 seconds; it does so only when started as a coroutine.
	/// </summary>
	IEnumerator SetEnergyEff() {
		GameUlti.TrySetActive(enegryEff, true);
		yield return new WaitForSeconds(2);
		GameUlti.TrySetActive(enegryEff, false);
	}
	
	public void SetTailsActive(bool active) {
		for (int i = 0; i < tails.Length; ++i) {
			tails[i].SetActive(active);
		}
	}

	bool islastMouseDown = false;

	void FixedUpdate() {
		// moveMe runs first so isMouseDown is current before the release edge is checked.
		moveMe();
		if (islastMouseDown != isMouseDown) {
			islastMouseDown = isMouseDown;
			
			if (!isMouseDown && SlowEff != null) {
				Instantiate(SlowEff, transform.position, Quaternion.identity);
			}
		}
		if (tTime > 0) {
			tTime -= Time.deltaTime;
			UpForce = -260;
		}
		// Once the push-down time is over, a negative UpForce eases back toward 0 instead of
		// stopping at once.
		if (tTime <= 0 && UpForce < 0) {
			UpForce += 200;
			if (UpForce > 0) {
				UpForce = 0;
			}
		}
		thisRig.AddForce(new Vector2(0, UpForce));
		if (CCForce > 0) {
			thisRig.AddForce(new Vector2(0, CCForce));
			CCForce -= 450;
			if (CCForce < 10) {
				CCForce = 0;
			}
		}
		if (CCForce <= 0) {
			thisRig.AddForce(new Vector2(0, CCForce));
			CCForce += 10;
			if (CCForce < 10 ) {
				CCForce = 0;
			}
		}
		if (enegryFast > 0) {
			thisRig.AddForce(new Vector2(0, enegryFast));
			enegryFast -= 40;
			if (enegryFast < 10) {
				enegryFast = 0;
			}
		}
		if (enegryFast < 0) {
			thisRig.AddForce(new Vector2(0, enegryFast));
			enegryFast += 1000;
			if (enegryFast > -10) {
				enegryFast = 0;
			}
		}
	}

	private float lastClickTouchJJTime = 0;

	void Update () {
		if (GameInput.GetMouseButtonDown(0)) {
			// Presses within 0.04 s of the previous OutJJ are ignored, so one tap cannot count
			// twice.
			if (touchedJJ && lastClickTouchJJTime + 0.04f < Time.time) {
				OutJJ();
			}
		}
		
		if (GameCenter.instance != null){
			if (GameCenter.instance.nowBlood <= 0) {
				// Dead may be reached on many frames; its own counter lets it act only once.
				Dead ();
			}
		}
		LAST_POS = transform.position;

		// energyFullEff is active only while energy is at least 100.
		if (GameCenter.instance.nowEnegry >= 100 && EnegryNoFull) {
			EnegryNoFull = false;
		}
		if (GameCenter.instance.nowEnegry < 100) {
			EnegryNoFull = true;
		}
		GameUlti.TrySetActive(energyFullEff, !EnegryNoFull);
		CheckZhiliaoCount();
		me_mc.MyUpdate();

		me_gold.MyUpdate();
		me_audio.MyUpdate();
	}

	/// <summary>
	/// A type-3 bug ends with reason 0 when its rock count runs out.
	/// </summary>
	private void CheckZhiliaoCount(){
		if(isBug &&
		   bugdata != null &&
		   bugdata.bugType == 3 &&
		   bug3RockCount <= 0){
			UseBug(0);
		}
	}

	void OnCollisionEnter2D(Collision2D coll) {
		// A ground hit pushes down for 0.6 s, moves the particle burst to the first contact point,
		// and plays the warning tweens when GameCam.spriderDis is at least 12.
		if(coll.gameObject.tag == "Broud") {
			tTime = 0.6f;
			var cp = coll.contacts[0];
			me_mc.OnCollisionBroud(cp.point);
			me_audio.OnCollisionBroud();
			if (GameCam.spriderDis >= 12) {
				WaringUI.ResetToBeginning();
				WaringUI.Play();
				WaringColor.ResetToBeginning();
				WaringColor.Play();
			}
		}
		if(coll.gameObject.tag == "Rock") {
			coll.gameObject.GetComponent<Animation>().Play();	
			me_audio.OnCollisionRock();
		}
		if(coll.gameObject.tag == "SRock") {
			// An SRock hit pushes down harder (-5000) when the player's hit-rock count is exactly
			// 8, otherwise -3000.
			if(PlayerSystem.Instance.GetHitRockNum() == 8) {
				enegryFast = -5000;
			}else {
				enegryFast = -3000;
			}
			coll.gameObject.GetComponent<Animation>().Play();	
		}
		// A lockSprit hit gives a -2500 downward push, plays the object's animation and spawns
		// effect 4.
		if (coll.gameObject.tag == "lockSprit") {
			int pNum = 1;
			LockRock rock = coll.gameObject.GetComponent<LockRock>();
			if (rock != null) {
				pNum = rock.GetHitNum() + 1;
			}

			int enegryAdd = 1;
			if (enegryAdd == 1) {
				enegryFast = Random.Range(-2500, -2500);
			} else {
				enegryFast = Random.Range(-3000, -3000);
			}
			coll.gameObject.GetComponent<Animation>().Play();

			me_createEffect.TryCreateDeadEff(4);
		}




	}

	public static int  DeadEffectIndex = 0;

	void OnTriggerEnter2D(Collider2D coll) {
		// The near-spider zone slows otherTimeScale to 0.6, gives a 2600 upward burst, deals 1
		// damage with reason 14 and selects death effect 3.
		if(coll.gameObject.tag == "SpriderNear") {
			GameSpeed.otherTimeScale = 0.6f;
			CCForce = 2600;
			Sprider.instance.HitSprider(-800);
			AddHP(-1, 14);
			DeadEffectIndex = 3;
			me_audio.OnCollisionSpriderNear();
		}
	}

	/// <summary>
	/// For negative hp, an active bug and then a shell absorb the hit. Otherwise the hit is dropped
	/// within 2 s of the last hurt or reborn time. Example: a hit at t=10 blocks a hit at 11.5, and
	/// a hit at 12.1 applies. Reasons 14 and 2 spawn effect 2. Positive hp goes straight to
	/// AddBlood.
	/// </summary>
	public void AddHP(int hp, int reason) {
		if (hp < 0) {
			if (isBug) {
				UseBug(reason);
				return;
			}
			if (inShell) {
				UseShell(reason);
				return;
			}
		}
		if ((hp < 0)) {
			if (Time.realtimeSinceStartup <= (lasthurtTime + 2f) || Time.realtimeSinceStartup <= (lastRebornTime + 2f)) {
				return;
			}
		}

		if (hp < 0) {
			lasthurtTime = Time.realtimeSinceStartup;
			
			if (reason == 14 || reason == 2) {
				me_createEffect.TryCreateDeadEff(2);
			}
		}
		GameCenter.instance.AddBlood(hp);
		GameEvent.OnGetHurt(-hp);
	}

	/// <summary>
	/// The finalizer runs at garbage collection, so the static isMouseDown is reset to true at no
	/// fixed time.
	/// </summary>
	~Me() {
		isMouseDown = true;
	}
	private void moveMe() {	
		// gravityScale takes the value the previous step computed, because gravity is recomputed
		// further down.
		thisRig.gravityScale = gravity;
		if (GameInput.GetMouseButtonDown(0)) {
			lastMouseX = GameInput.mousePosition.x;
			lastmouseXDelta = mouseXDelta;
		}
		if (GameInput.GetMouseButton(0)) {
			isMouseDown = true;
			if (!isBug) {
				bugTime = 0;
				// Outside a bug, the X curve is sampled over a 1 s cycle and the Y curve over a
				// 0.5 s cycle, so LRForce wobbles between -50 and 50 and gravity between -160 and
				// -200.
				float percentX = MeSpeedX.Evaluate(Time.time * 1f % 1);
				float percentY = MeSpeedY.Evaluate(Time.time * 2f % 1);
				LRForce = Mathf.Lerp(-50, 50, percentX);
				gravity  = Mathf.Lerp(-160, -200, percentY);
			}
			if (ControlSen == 0) {
				ControlSen = 1;
			}
			mouseXDelta = GameInput.mousePosition.x - lastMouseX;
			mePos = transform.position.x / MoveSen / 2;
			
			//以下代码为控制瓢虫向屏幕中心方向移动 
			fixDtX = ((GameInput.mousePosition.x-Screen.width/2)/Screen.width*2 - mePos) * 13f + (mouseXDelta/Screen.width) * 400 * 1.0f;
			moveForce = Mathf.Clamp(50f * fixDtX, -1000f, 1000f) + LRForce;
			thisRig.AddForce (new Vector2(moveForce,0));
			// Tilts opposite to the force by a fifth of it, limited to ±60 degrees and eased
			// toward that angle.
			transform.localRotation = Quaternion.Lerp (transform.localRotation,Quaternion.Euler (0,0,Mathf.Clamp(-moveForce/5,-60f,60f)),Time.deltaTime*10);
			lastMouseX = GameInput.mousePosition.x;
		} else {
			isMouseDown = false;
		}

		if (isBug) {
			bugTime += Time.deltaTime;
			int type = bugdata.bugType;
			int[] bugArr = null;

			bugTimeC = GameConfig.otherBug_Time; 
			if (type == 1) {
				bugArr = GameConfig.bug1_gravity;
				
				Data_Ride rdata = Data_Util.GetRide("1");
				int index = rdata.curLv;
				bugTimeC = GameConfig.bug1_Time[index];
			}else if (type == 2) {
				bugArr = GameConfig.bug2_gravity;
			}else if (type == 3) {
				bugArr = GameConfig.bug3_gravity;
			}

			// Types 2 and 3 always take this first branch, so only type 1 goes through the timed
			// phases. Those phases are the next 0.1 s on bugArr[2..3] and the 0.1 s after on
			// bugArr[4] to -200.
			if (bugTime <= bugTimeC || type != 1) {
				Guard01 fire = GetComponentInChildren<Guard01>(true);
				if (fire != null) {
					fire.BugFire();
				}
				float percentX = bugTimeUpXSpeed.Evaluate(Time.time * 2f % 1);
				float percentY = bugTimeUpYSpeed.Evaluate(Time.time * 2f % 1);
				LRForce = Mathf.Lerp(-100f, 100f, percentX);
				gravity  = Mathf.Lerp(bugArr[0], bugArr[1], percentY);
			} else if (bugTime > bugTimeC && bugTime <= bugTimeC + 0.1f) {
				Guard01 fire = GetComponentInChildren<Guard01>(true);
				// t1 and t2 are kept in fields so the last phase can reuse them.
				t1 = bugTimeUpXSpeed.Evaluate(Time.time * 0.3f % 1);
				t2 = bugTimeUpYSpeed.Evaluate(Time.time * 1f % 1);
				LRForce = Mathf.Lerp(-200, 200, t1);
				gravity = Mathf.Lerp(bugArr[2], bugArr[3], t2);
			} else if (bugTime > bugTimeC + 0.1f && bugTime < bugTimeC + 0.2f) {
				Guard01 fire = GetComponentInChildren<Guard01>(true);
				if (fire != null) {
					fire.BugTimeUp();
				}
				LRForce = Mathf.Lerp(-30f, 30f, t1);
				gravity = Mathf.Lerp(bugArr[4], -200f, t2);
			}

			// A type-1 bug ends 2 s after its time runs out.
			if (bugTime >= bugTimeC + 2 && type == 1) {
				UseBug(0);
			}

			if (isBug && type == 1 && bugdata != null) {
				// The fraction of time left, e.g. 0.6 with bugTimeC 5 and bugTime 2; it goes
				// negative after expiry.
				bugdata.rate = Mathf.Min((bugTimeC - bugTime) / bugTimeC, 1f);
			}
		}

	}


	void PlayMeAnm(string triggerName) {
		meAnimator.SetTrigger(triggerName);
	}
	public GameObject jj_ = null;
	
	private Transform lastParent_;
	private float lastOutJJTime = 0;
	/// <summary>
	/// Each tap flashes the TweenColor above jj_, so jj_ must be set. At zero, the body gets its
	/// physics, parent, scale and collider back, plus a 500 upward burst.
	/// </summary>
	void OutJJ() {
		lastClickTouchJJTime = Time.time;
		JJOutNum--;
		TweenColor tw = jj_.GetComponentInParent<TweenColor>();
		tw.ResetToBeginning();
		tw.Play();

		if (JJOutNum == 0) {
			jj_ = null;
			GameSpeed.otherTimeScale = 1;
			touchedJJ = false;
			thisRig.isKinematic = false;
			CCForce = 500;
			lastOutJJTime = Time.time;
			transform.parent = lastParent_;
			transform.localScale = Vector2.one;
			enabled = true;
			GetComponent<Collider2D>().enabled = true;
		}
	}

	void EnegryFast(float CF) {
		enegryFast = CF;
	}

	void TouchBomb() {
	}

	/// <summary>
	/// Deals 1 damage with reason 2. UpForce -300 then eases to -100 and 0 over the next steps once
	/// tTime is over.
	/// </summary>
	void DuCi() {
		AddHP(-1, 2);
		DeadEffectIndex = 3;
		PlayMeAnm("Hurt");
		UpForce = -300;
	}

	void Caw() {
		AddHP(-10, 5);
		DeadEffectIndex = 0;
	}

	int deadEffectCount = 0;
	/// <summary>
	/// Shows the selected death effect only if blood is actually zero, shakes the camera and
	/// destroys the body after 0.05 s.
	/// </summary>
	void Dead() {
		if (deadEffectCount > 0) {
			return;
		}
		deadEffectCount ++;

		if (GameCenter.instance.nowBlood <=0) {
			me_createEffect.TryCreateDeadEff(DeadEffectIndex);
		}
		GameCam.Instance.camShake(3);
		Destroy(gameObject, 0.05f);
	}

	public void UseBug(int reason) {
		// Consuming the bug also starts the 2-second invulnerability window.
		lasthurtTime = Time.realtimeSinceStartup;
		// SetGravityNormal is called by name 2 seconds later.
		Invoke("SetGravityNormal", 2);
		isBug = false;
		bugdata = null;
		if (onBugUse != null) {
			onBugUse(reason);
		}
	}

	public void UseShell(int reason) {
		lasthurtTime = Time.realtimeSinceStartup;
		inShell = false;
		if (onShellUse != null) {
			onShellUse(reason);
		}
	}

	/// <summary>
	/// Enemy classes 2 and 22 sting, class 5 deals 10 damage, and any other class has no effect.
	/// </summary>
	public void OnHurtByEnemy(Enemy enemy) {
		int cl = enemy.enemyClass;
		if (cl == 2 || cl == 22) {
			DuCi();
		} else if (cl == 5) {
			Caw();
		}
	}
}
