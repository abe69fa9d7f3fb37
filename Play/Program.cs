using System;
using UnityEngine;

/// <summary>
/// The start: loads the scene, runs frames and plays what a player does, printing what the game does.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene scene = Scene.Build();
        Engine.Frame();
        foreach (LevelButton button in GUIManager.instance.levelSelectorGUI.LevelButtonList)
        {
            ChallangeLevel level = button.CL;
            Console.WriteLine($"Level button {button.transform.Find("Number").GetComponent<UnityEngine.UI.Text>().text}: {level.limit} moves, "
                + $"{level.numberofballs} balls, {level.BrickDataList.Count / 7} rows, cleared {level.LevelCleared}");
        }

        Console.WriteLine("The player presses Play.");
        GameManager.instance.StartGame();
        Engine.Frame();
        Console.WriteLine("Game state: " + GameManager.instance.gameState + ", score " + ScoreHandler.instance.score);

        Console.WriteLine("The player drags a touch up from the pointer.");
        Vector2 start = Camera.main.WorldToScreenPoint(scene.pointer.transform.position);
        Engine.Press(start);
        for (int i = 1; i <= 10; i++)
        {
            Engine.Move(start + Vector2.up * (20 * i));
            Engine.Frame();
        }
        Engine.Frame(40);
        Console.WriteLine("Arrow scale while dragging: " + scene.arrow.transform.localScale);
        Engine.Release();
        Engine.Frame();
        Console.WriteLine("Arrow scale after release: " + scene.arrow.transform.localScale);

        scene.AddRow(3.12f);
        Engine.Frame();
        ScoreHandler.instance.score = 7;
        Console.WriteLine("A row comes in and, some turns later, the score is 7; the app loses focus.");
        Engine.SendToAll("OnApplicationFocus", false);
        Console.WriteLine("Saved game: " + PlayerPrefs.GetString("UnlimitedLastGame"));
        Engine.SendToAll("OnApplicationFocus", true);
        Console.WriteLine("The app has focus again; saved game: '" + PlayerPrefs.GetString("UnlimitedLastGame") + "'");

        Console.WriteLine("The player opens the leaderboard.");
        Leaderboard.instance.ShowLeaderboard();

        Console.WriteLine("The game ends.");
        GameManager.instance.GameOver();
        Console.WriteLine("One more chance panel shown: " + scene.oneMoreChanceGUI.activeInHierarchy);
        Console.WriteLine("The player takes the one more chance.");
        GameManager.instance.oneMoreChanceUsed = true;
        GameManager.instance.gameState = GameManager.GameState.game;
        Console.WriteLine("The game ends again.");
        GameManager.instance.GameOver();
        Console.WriteLine("Game over panel shown: " + scene.gameOverGUI.activeInHierarchy);
        Leaderboard.instance.ShowLeaderboard();
    }
}
