/*
 * An on-screen debug panel, drawn with Unity's immediate-mode GUI, that shows the current
 * time-scale values and lets a tester edit money and item counts. Inside a level it also moves
 * coins, sprites or the player, empties stamina and triggers the egg hit. Two private toggles
 * expand the money and item sections across GUI passes, and the level row changes with
 * LevelManager's levelType.
 */
using UnityEngine;

public class GameDebug : MonoBehaviour {
	public const bool isKouxue=true;

    public static bool isDaojuBugUnlock = true;
    public static bool isDaojuBeeUnlock = true;
    public static bool isDaojuZhiliaoUnlock = true;
    public static bool isDaojuTimeUnlock = true;

 

    /// <summary>
    /// Both toggles keep their value between OnGUI calls, so an expanded section stays open until
    /// its button is pressed again.
    /// </summary>
    private bool isDebugZuoqi =false;
	private bool isDebugMoney=false;
	

	/// <summary>
	/// Unity can call OnGUI several times per frame for layout and repaint, so each button's action
	/// runs only on the pass where the click is reported.
	/// </summary>
	void OnGUI () {
		GUILayout.Space (30);

        if (GUILayout.Button("手动restored tili", new GUILayoutOption[0])) {
            PlayerSystem.Instance.iap.RestoreTili();
        }

		// Shows Time.timeScale, GameSpeed.otherTimeScale and Time.fixedDeltaTime together, so the
		// 0.1 otherTimeScale that GetEgg sets on the last hit can be seen here.
		GUILayout.Label (string.Format("ts:{0},os:{1},fts:{2}",Time.timeScale,GameSpeed.otherTimeScale,Time.fixedDeltaTime));
		if (Button(isDebugMoney?"隐藏货币相关":"显示货币相关")) {
			isDebugMoney=!isDebugMoney;
		}
		if (isDebugMoney) {
			OnGUIMoney();
		}

        // Level cheats need a LevelManager; its levelType decides whether the Normal or the
        // Endless row is drawn below the shared row.
        if (LevelManager.Instance != null) {
            int leixin = LevelManager.Instance.levelType;

            GUILayout.BeginHorizontal();
            if (Button("获取所有的金币")) {
                GetAllGold();
            }

            if (Button("获取所有的精灵")) {
                GetAllSprite();
            }
            if (Button("清空体力")) {
                // Writes the stamina value directly, with no spending logic in between.
                TiliManager.Instance.CurTili = 0;
            }
            GUILayout.EndHorizontal();


			if (leixin == GameLevelType.Normal) {
				if (Button("跳到关卡结尾")) {
					EndLevel();
				}
			}
			else if(leixin == GameLevelType.Endless) {
                if (Button("跳过200米")) {
                    Jump(200 );
                }

                if (Button("撞蛋")) {
                    ZhuangDan();
                }

				if (Button(isDebugZuoqi?"隐藏坐骑相关":"显示坐骑相关")) {
					isDebugZuoqi=!isDebugZuoqi;
				}

				if (isDebugZuoqi) {
					OnGUIZuoqi ();
				}
			}



		}

	}



    /// <summary>
    /// Finds the GetEgg in the scene and calls its collision handler directly, with a made-up
    /// Collision2D whose gameObject is the player. GetEgg then checks the "Me" tag and its
    /// one-second cooldown, so presses less than a second after the last counted hit are ignored.
    /// </summary>
    void ZhuangDan() {
        GameObject me = GameUlti.GetMeInLevel();
        if (me == null) {
            return;
        }
        GetEgg egg = FindObjectOfType<GetEgg>();
        if (egg != null) {
            egg.OnCollisionEnter2D(new Collision2D { gameObject = me });
        }
    }

    /// <summary>
    /// Places the player 5 units below the object named "End". The if checks use Unity's
    /// object-to-bool test, which is false for missing or destroyed objects.
    /// </summary>
    static void EndLevel() {
        GameObject end = GameObject.Find("End");
        if (end) {
            GameObject me = GameUlti.GetMeInLevel();
            if (me) {
                me.transform.position = end.transform.position - new Vector3(0, 5, 0);
            }
        }
    }
    /// <summary>
    /// Moves every Transform whose name begins with "LotCorns" or "gold" onto the player's
    /// position; the name test is prefix-only and case-sensitive.
    /// </summary>
    static void GetAllGold() {

        Transform[] ts = FindObjectsOfType<Transform>();
        GameObject me = GameUlti.GetMeInLevel();
        foreach (var t in ts) {
            if (t.name.StartsWith("LotCorns") || t.name.StartsWith("gold")) {
                t.position = me.transform.position;
            }
        }

    }

    /// <summary>
    /// Moves only enemies whose enemyClass equals 4 onto the player.
    /// </summary>
    static void GetAllSprite() {
        Enemy[] ems = FindObjectsOfType<Enemy>();
        GameObject me = GameUlti.GetMeInLevel();
        foreach (var m in ems) {
            if (m.enemyClass == 4) {
                m.transform.position = me.transform.position;
            }
        }
    }


	/// <summary>
	/// Converts meters to world units by dividing by 0.51 and moves the player up along Y. For
	/// example, 200 meters gives about 392.16 units.
	/// </summary>
	static void Jump(float meters) {
		GameObject me = GameUlti.GetMeInLevel();
		if(me){
			float unityLength=meters/0.51f;
			me.transform.position=me.transform.position+new Vector3(0,unityLength,0);
		}
	}


	/// <summary>
	/// All buttons made through this helper share a fixed height of 30.
	/// </summary>
	bool Button(string text){
		return GUILayout.Button(text,GUILayout.Height(30));
	}




	/// <summary>
	/// Four counters, each with a +5 and a -5 button. Each decrease is capped by Mathf.Min, so a
	/// count never drops below zero: a BugNum of 3 loses 3 and ends at 0.
	/// </summary>
	public void OnGUIZuoqi () {
		//bug


		GUILayout.Label ("当前bug："+PlayerSystem.Instance.itemSys.BugNum);

	
		if (GUILayout.Button ("增加 bug 5 个", new GUILayoutOption[0])) {
			PlayerSystem.Instance.itemSys.BugNum +=5;
		}


		if (GUILayout.Button ("减少 bug 5 个", new GUILayoutOption[0])) {

			int num=Mathf.Min(5,PlayerSystem.Instance.itemSys.BugNum);
			PlayerSystem.Instance.itemSys.BugNum-=num;
		}
		
		
		//bee
		
		
		GUILayout.Label ("当前bee："+PlayerSystem.Instance.itemSys.BeeNum);
		
		
		if (GUILayout.Button ("增加 bee 5 个", new GUILayoutOption[0])) {
			PlayerSystem.Instance.itemSys.BeeNum +=5;
		}
		
		
		if (GUILayout.Button ("减少 bee 5 个", new GUILayoutOption[0])) {
			
			int num=Mathf.Min(5,PlayerSystem.Instance.itemSys.BeeNum);
			PlayerSystem.Instance.itemSys.BeeNum-=num;
		}



		//zhiliao
		
		
		GUILayout.Label ("当前 chan："+PlayerSystem.Instance.itemSys.ZhiliaoNum);
		
		
		if (GUILayout.Button ("增加 chan 5 个", new GUILayoutOption[0])) {
			PlayerSystem.Instance.itemSys.ZhiliaoNum +=5;
		}
		
		
		if (GUILayout.Button ("减少 chan 5 个", new GUILayoutOption[0])) {
			
			int num=Mathf.Min(5,PlayerSystem.Instance.itemSys.ZhiliaoNum);
			PlayerSystem.Instance.itemSys.ZhiliaoNum-=num;
		}


		//slowtime
		
		
		GUILayout.Label ("当前时间："+PlayerSystem.Instance.itemSys.SlowTimeNum);
		
		
		if (GUILayout.Button ("添加时间 5个", new GUILayoutOption[0])) {
			PlayerSystem.Instance.itemSys.SlowTimeNum +=5;
		}
		
		
		if (GUILayout.Button ("减少时间 5个", new GUILayoutOption[0])) {
			
			int num=Mathf.Min(5,PlayerSystem.Instance.itemSys.SlowTimeNum);
			PlayerSystem.Instance.itemSys.SlowTimeNum-=num;
		}

	}

	/// <summary>
	/// Loops the integer values 0 through 11, casting each to MoneyType, and draws two buttons per
	/// value. The first adds 100. The second removes at most 10, capped to the current balance, so
	/// a balance of 4 loses 4.
	/// </summary>
	void OnGUIMoney(){
		
		for (int type=0; type<= 11; type++) {

			if(GUILayout.Button(">>>>>>>"+((MoneySystem.MoneyType)type).ToString()+"  100",new GUILayoutOption[0])){
				PlayerSystem.Instance.moneySys.AddMoney((MoneySystem.MoneyType)type,100);
			}

			if(GUILayout.Button("----- "+((MoneySystem.MoneyType)type).ToString()+"  100",new GUILayoutOption[0])){
				int num=10;
				num=Mathf.Min(num,PlayerSystem.Instance.moneySys.GetMoney(type));
				PlayerSystem.Instance.moneySys.AddMoney((MoneySystem.MoneyType)type,-num);
			}
		}
	}




}
