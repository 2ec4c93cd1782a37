/*
 * Raises difficulty in steps once onBreakOut fires. Every changeNeedTime seconds, Change lowers
 * the Me gravity by 10 and raises the GameCenter spider values by 10, each held at a cap derived
 * from MaxSpeed.
 */
using System;
using UnityEngine;

public class SetSDifficult : MonoBehaviour
{
	private float _lastime;

	private bool isStart;

	private float DMax;

	private float DFG;

	private GameCenter gc;

	public float MaxSpeed;

	public float changeNeedTime = 1f;

	private void Start()
	{
		this.gc = UnityEngine.Object.FindObjectOfType<GameCenter>();
		this.isStart = false;
		PlayerSystem.Instance.eventSys.onBreakOut += new Action(this.StartGame);
		this.DMax = this.gc.spriderMaxG - this.gc.spriderMinG;
		// DMax and DFG keep the starting gaps from spriderMinG so the caps preserve them; for
		// example min 100, max 150, FG 120 and MaxSpeed 200 cap at 200, 250 and 220.
		this.DFG = this.gc.spriderFG - this.gc.spriderMinG;
	}

	private void OnDisable()
	{
		if (PlayerSystem.Instance != null)
		{
			PlayerSystem.Instance.eventSys.onBreakOut -= new Action(this.StartGame);
		}
	}

	private void StartGame()
	{
		this._lastime = Time.time;
		this.isStart = true;
	}

	private void Update()
	{
		if (this.isStart)
		{
			float num = Time.time - this._lastime;
			// Only one step happens per interval, however many frames pass.
			if (num > this.changeNeedTime)
			{
				this._lastime = Time.time;
				this.Change();
			}
		}
	}

	private void Change()
	{
		Me me = UnityEngine.Object.FindObjectOfType<Me>();
		me.gravity -= 10f;
		if (me.gravity < -this.MaxSpeed)
		{
			me.gravity = -this.MaxSpeed;
		}
		this.gc.spriderMaxG += 10f;
		this.gc.spriderMinG += 10f;
		this.gc.spriderFG += 10f;
		if (this.gc.spriderMinG > this.MaxSpeed)
		{
			this.gc.spriderMinG = this.MaxSpeed;
		}
		if (this.gc.spriderMaxG > this.MaxSpeed + this.DMax)
		{
			this.gc.spriderMaxG = this.MaxSpeed + this.DMax;
		}
		if (this.gc.spriderFG > this.MaxSpeed + this.DFG)
		{
			this.gc.spriderFG = this.MaxSpeed + this.DFG;
		}
	}
}
