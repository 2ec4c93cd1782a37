/*
 * Drives Unity's global Time.timeScale and Time.fixedDeltaTime from a shared factor,
 * otherTimeScale, times gameTargetSpeed. Update reacts to the battle UI pause. FixedUpdate lowers
 * time while the player is not pressing and raises it again while they press. It also runs a short
 * half-speed phase after game over, then writes the product to Time. CreateInstance and
 * DestroyInstance manage the single instance, and OnDestroy resets both scales to 1.
 */
using System;
using UnityEngine;

public class GameSpeed : MonoBehaviour
{
	public float gameTargetSpeed = 1f;

	public static float otherTimeScale = 1f;

	private int isLastPause = -1;

	private int lastGameState = -1;

	private bool isLooping_;

	private float startLoopingTime_;

	private float gameState2Time;

	private bool isLastCongciNotPress;

	public static GameSpeed Instance
	{
		get;
		private set;
	}

	public static void CreateInstance()
	{
		Debug.Log("create GameSpeed");
		if (GameSpeed.Instance == null)
		{
			GameObject gameObject = new GameObject("game speed");
			GameSpeed.Instance = gameObject.AddComponent<GameSpeed>();
		}
		else
		{
			Debug.LogError("game speed not null,don`t need create new");
		}
	}

	public static void DestroyInstance()
	{
		if (GameSpeed.Instance != null)
		{
			GameObject gameObject = GameSpeed.Instance.gameObject;
			if (gameObject)
			{
				UnityEngine.Object.Destroy(gameObject);
			}
			GameSpeed.Instance = null;
		}
	}

	private void Update()
	{
		bool isPause = BattleUI.Instance != null && BattleUI.Instance.IsPause;
		if (Time.timeScale <= 0f && !isPause)
		{
			Time.timeScale = 0.01f;
		}
		// isLastPause starts at -1 so the first frame always applies the pause state; after that
		// this acts only when pause toggles.
		if (isPause != (this.isLastPause == 1) || this.isLastPause == -1)
		{
			if (isPause)
			{
				GameSpeed.otherTimeScale = 1E-05f;
			}
			else
			{
				GameSpeed.otherTimeScale = 1f;
				Time.timeScale = 1f;
			}
		}
		this.isLastPause = ((!isPause) ? 0 : 1);
	}

	private void OnDestroy()
	{
		Time.timeScale = 1f;
		GameSpeed.otherTimeScale = 1f;
	}

	private void FixedUpdate()
	{
		if (LevelManager.Instance != null && LevelManager.Instance.gameState == GameState.Gameover)
		{
			if (this.lastGameState != LevelManager.Instance.gameState)
			{
				this.gameState2Time = Time.realtimeSinceStartup;
			}
			// The game runs at half speed for the first 2 real seconds after entering Gameover;
			// realtimeSinceStartup is used because scaled time is itself slowed.
			if (Time.realtimeSinceStartup - this.gameState2Time < 2f)
			{
				GameSpeed.otherTimeScale = 0.5f;
				Time.timeScale = 0.5f;
			}
			else if (Time.timeScale < 0.8f)
			{
				GameSpeed.otherTimeScale = this.gameTargetSpeed;
				Time.timeScale = this.gameTargetSpeed;
			}
		}
		else
		{
			bool isPause = BattleUI.Instance != null && BattleUI.Instance.IsPause;
			if (!GameCenter.instance.isLearn && !isPause)
			{
				bool isCongci = UIJump.IsCongci;
				if (!Me.isMouseDown)
				{
					if (isCongci)
					{
						this.isLastCongciNotPress = true;
					}
				}
				else
				{
					this.isLastCongciNotPress = false;
				}
				// isLastCongciNotPress latches once IsCongci is seen without a press and clears on
				// the next press, so the slow-down below stays off until then.
				if (!Me.isMouseDown && !isCongci && !this.isLastCongciNotPress)
				{
					if (GameSpeed.otherTimeScale <= 0.005f || GameSpeed.otherTimeScale > 1f)
					{
						GameSpeed.otherTimeScale = 0.005f;
					}
					else
					{
						// At 0.1 per fixed step, a factor of 1 reaches the 0.005 floor in about 10
						// steps.
						GameSpeed.otherTimeScale -= 0.1f;
						if (GameSpeed.otherTimeScale < 0.005f)
						{
							GameSpeed.otherTimeScale = 0.005f;
						}
					}
				}
				else if (UISlowTime.Instance != null && UISlowTime.Instance.IsSlow && !isCongci)
				{
					GameSpeed.otherTimeScale = 0.4f;
				}
				else if (GameSpeed.otherTimeScale < this.gameTargetSpeed)
				{
					GameSpeed.otherTimeScale += 0.05f;
				}
			}
			if (GameCenter.instance.isLearn && GameSpeed.otherTimeScale > 0.01f)
			{
				GameSpeed.otherTimeScale -= 0.01f;
				if (GameSpeed.otherTimeScale < 0.01f)
				{
					GameSpeed.otherTimeScale = 0.01f;
				}
			}
		}
		if (LevelManager.Instance == null)
		{
			return;
		}
		this.lastGameState = LevelManager.Instance.gameState;
		if (!LevelManager.Instance.isStartBattle)
		{
			return;
		}
		if (LevelManager.Instance.isFinishBattle)
		{
			GameSpeed.otherTimeScale = 1f;
			return;
		}
		float timeScale = this.gameTargetSpeed;
		timeScale *= GameSpeed.otherTimeScale;
		timeScale = Mathf.Clamp(timeScale, 0f, 100f);
		Time.timeScale = timeScale;
		// Scaling fixedDeltaTime by otherTimeScale keeps physics steps per real second steady:
		// with gameTargetSpeed 1 and any factor s, 0.03333·s / s gives about 30 steps per real
		// second.
		Time.fixedDeltaTime = 0.03333f * GameSpeed.otherTimeScale;
	}
}
