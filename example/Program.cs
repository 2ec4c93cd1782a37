// The start: does Unity's part for the menu scene (creates its start objects, runs the frame loop, quits).
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        SceneManager.LoadScene("Main_level");
        new GameObject("PlayerSystem", typeof(PlayerSystem));
        new GameObject("Main_level", typeof(Main_Level));
        TiliManager.CreateInstance();
        for (int i = 0; i < 30; i++)
            EngineLoop.Step(1f / 30);
        MoneySystem money = PlayerSystem.Instance.moneySys;
        Console.WriteLine("gold: " + money.Gold + ", diamonds: " + money.Dim + ", stamina: " + TiliManager.Instance.CurTili);
        EngineLoop.Quit();
    }
}
