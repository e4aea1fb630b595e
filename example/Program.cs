using System;
using UnityEngine;

/// <summary>
/// Starts the game on its title screen, where no engine runs: loads the scene, and where the age gate
/// opens, answers it as a player would with the given birth year and month, then prints what the game
/// computed. The answers stay in the PlayerPrefs file beside this program until that file is deleted.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length != 2)
        {
            Console.WriteLine("Usage: dotnet run --project example -- <birth year> <birth month>");
            return 1;
        }
        var gate = TitleScene.Build();
        if (!gate.ageGatePopUp.activeSelf)
        {
            Console.WriteLine("The stored answers skip the age gate. Stored Age: " + PlayerPrefs.GetInt("Age"));
            return 0;
        }
        Host.Run(0.4f);
        gate.gameObject.SendMessage("OnClickDownArrow");
        if (!Click(gate.contentPanel, args[0], "OnClickAge")) return 1;
        gate.gameObject.SendMessage("OnClickMonthDownArrow");
        if (!Click(gate.contentPanelMonth, int.TryParse(args[1], out int month) ? month.ToString() : args[1], "OnClickMonth")) return 1;
        Console.WriteLine("Shown year: " + gate.showYear.Text);
        Console.WriteLine("Shown month: " + gate.showMonth.Text);
        gate.gameObject.SendMessage("OnClickAccept");
        for (int frame = 0; frame < 600 && gate.ageGatePopUp.activeSelf; frame++) Host.Frame();

        Console.WriteLine("Stored Age: " + PlayerPrefs.GetInt("Age") + ", AgeGate: " + PlayerPrefs.GetInt("AgeGate") + ", Never: " + PlayerPrefs.GetInt("Never"));
        Console.WriteLine("Under thirteen: " + Singleton<HKMonoDevelopSingleton>.Instance.isAgeBelow);
        Console.WriteLine("More apps shown: " + gate.moreApps.activeSelf);
        return 0;
    }

    /// <summary>Sends the cell's click to the cell of the open list named by value.</summary>
    static bool Click(Transform list, string value, string message)
    {
        var cell = GameObject.Find(value);
        if (cell == null || cell.transform.parent != list)
        {
            Console.WriteLine("No cell for " + value + " in the list.");
            return false;
        }
        cell.SendMessage(message);
        return true;
    }
}
