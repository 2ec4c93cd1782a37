/*
 * A static event hub. Gameplay code calls each On... raiser, and the raiser forwards its argument
 * to the matching event's subscribers. Every raiser checks for subscribers first, so raising an
 * event nobody listens to does nothing. OnGetSprite alone also credits Sprit money before
 * notifying.
 */
using System;
using UnityEngine;

public static class GameEvent
{
    /// <summary>
    /// Each event follows the same pattern: a public event plus a raiser that invokes it only when
    /// it is non-null. Invoking an event with no subscribers would throw a NullReferenceException.
    /// </summary>
    public static event Action onEnterLu;
    public static void OnEnterLU()
    {
        if (onEnterLu != null)
        {
            onEnterLu();
        }
    }
   
    /// <summary>
    /// The Born and Get events come in pairs per collectible kind, and each passes its int count
    /// through unchanged.
    /// </summary>
    public static event Action<int> onBornGold;
    public static void OnBornGold(int num)
    {
        if (onBornGold != null)
        {
            onBornGold(num);
        }
    }


    public static event Action<int> onGetGold;
    public static void OnGetGold(int num)
    {
        if (onGetGold != null)
        {
            onGetGold(num);
        }
    }

    public static event Action<int> onBornSprite;
    public static void OnBornSprite(int num)
    {
        if (onBornSprite != null)
        {
            onBornSprite(num);
        }
    }

    public static event Action<int> onGetSprite;
    public static void OnGetSprite(int num)
    {
        // The balance is credited before subscribers run, so a listener that reads moneySys in its
        // handler already sees the new amount.
        PlayerSystem.Instance.moneySys.AddMoney(MoneySystem.MoneyType.Sprit, num);
        if (onGetSprite != null)
        {
            onGetSprite(num);
        }
    }


    public static event Action<int> onBornNit;
    public static void OnBornNit(int num)
    {
        if (onBornNit != null)
        {
            onBornNit(num);
        }

    }

    public static event Action<int> onGetNit;
    public static void OnGetNit(int num)
    {
        if (onGetNit != null)
        {
            onGetNit(num);
        }
    }

    public static event Action<int> onGetHurt;
    public static void OnGetHurt(int num)
    {
        if (onGetHurt != null)
        {
            onGetHurt(num);
        }
    }

    public static event Action<int> onGetEnergy;
    public static void OnGetEnergy(int num)
    {
        if (onGetEnergy != null)
        {
            onGetEnergy(num);
        }
    }

    public static event Action<int> onBornEnergy;
    public static void OnBornEnergy(int num)
    {
        if (onBornEnergy != null)
        {
            onBornEnergy(num);
        }

    }


    /// <summary>
    /// The level start and end events carry no argument; they only mark the transition.
    /// </summary>
    public static event Action onLevelEnd;
    public static void OnLevelEnd()
    {
        if(onLevelEnd!=null)
        {
            onLevelEnd();
        }
    }


    public static event Action onLevelStart;
    public static void OnLevelStart()
    {
        if (onLevelStart != null)
        {
            onLevelStart();
        }
    }


	//bug
	
	public static event Action<int> onBornBug;
	/// <summary>
	/// The bug, bee, zhiliao and rock pairs repeat the same guarded-invoke pattern with an int
	/// count.
	/// </summary>
	public static void OnBornBug(int num)
	{
		if (onBornBug != null)
		{
			onBornBug(num);
		}
	}


	
	public static event Action<int> onGetBug;
	public static void OnGetBug(int num)
	{
		if (onGetBug != null)
		{
			onGetBug(num);
		}
	}


	public static event Action<int> onBornBee;
	public static void OnBornBee(int num)
	{
		if (onBornBee != null)
		{
			onBornBee(num);
		}
	}
	
	
	
	public static event Action<int> onGetBee;
	public static void OnGetBee(int num)
	{
		if (onGetBee != null)
		{
			onGetBee(num);
		}
	}
	//zhiliao
	
	public static event Action<int> onBornZhiliao;
	public static void OnBornZhiliao(int num)
	{
		if (onBornZhiliao != null)
		{
			onBornZhiliao(num);
		}
	}
	
	
	
	public static event Action<int> onGetZhiliao;
	public static void OnGetZhiliao(int num)
	{
		if (onGetZhiliao != null)
		{
			onGetZhiliao(num);
		}
	}


	//rock

	public static event Action<int> onBornRock;
	public static void OnBornRock(int num)
	{
		if (onBornRock != null)
		{
			onBornRock(num);
		}
	}



	public static event Action<int> onGetRock;
	public static void OnGetRock(int num)
	{
		if (onGetRock != null)
		{
			onGetRock(num);
		}
	}


}
