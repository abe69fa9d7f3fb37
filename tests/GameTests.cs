/*
 * Drives the game scene through xUnit facts and checks the preferences, UI objects and console
 * output that result. Each fact starts from the scene that SceneTest's constructor builds after
 * clearing all preferences, then reaches the game through shared singleton `instance` fields.
 * Input comes from GameManager calls, Engine touch and frame steps, and focus messages. Banner and
 * sound events are checked as lines in the captured console output.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : SceneTest
{
    [Fact]
    public void Start_keeps_first_run_keys_and_makes_a_button_for_each_level()
    {
        // With no saved preferences, the first frame should set the defaults: no crown collected,
        // music on and full volume.
        Assert.Equal(0, PlayerPrefs.GetInt("CollectedCrown"));
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.Equal(1f, AudioListener.volume);
        var buttons = GUIManager.instance.levelSelectorGUI.LevelButtonList;
        // Expects one button per level, in order, whose "Number" child shows the level number.
        Assert.Equal(new[] { "1", "2" }, buttons.Select(b => b.transform.Find("Number").GetComponent<Text>().text));
        Assert.True(buttons.All(b => b.gameObject.activeInHierarchy));
        ChallangeLevel first = buttons[0].CL;
        // A tuple compares six level fields in one assert: limit 15, three balls, two starting
        // rows, can move down and not yet cleared.
        Assert.Equal((1, 15, 3, 2, true, false), (first.levelNumber, first.limit, first.numberofballs, first.rowsonstart, first.CanMoveDown, first.LevelCleared));
        Assert.Equal("Break every brick!", first.openleveldialog);
        // The file's last row comes first.
        Assert.Equal(new[] { 1, 13, 1, 0, 1, 11, 1, 1, 0, 1, 9, 1, 0, 1 }, first.BrickDataList.Select(b => b.type));
        // Index 9 of the list above is a type 1 brick, and it should have three lives.
        Assert.Equal(3, first.BrickDataList[9].life);

        PlayerPrefs.SetInt("ChallangeLevel2Cleared", 1);
        // Level 1 is stored as 2 and is expected not cleared, while level 2 is stored as 1 and is
        // expected cleared.
        PlayerPrefs.SetInt("ChallangeLevel1Cleared", 2);
        PlayerPrefs.SetInt("Music", 0);
        // Restart rebuilds the scene without deleting preferences, so the values just set are read
        // on its first frame.
        Restart();
        buttons = GUIManager.instance.levelSelectorGUI.LevelButtonList;
        Assert.Equal(new[] { false, true }, buttons.Select(b => b.CL.LevelCleared));
        Assert.Equal(0f, AudioListener.volume);
    }

    [Fact]
    public void A_new_game_clears_the_last_one()
    {
        // Leftover state is set up first so that each reset StartGame performs can be seen in the
        // asserts.
        ScoreHandler.instance.score = 9;
        RowsManager.instance.IsDouble = true;
        Launch();
        Object.Instantiate(Resources.Load("hitParticle"), scene.effects.transform);
        MainBall.instance.Hide();
        scene.character.transform.position = new Vector3(2, 0, 0);

        GameManager.instance.StartGame();

        // Score returns to 1, and rows, shot balls, spawned children and effects are all gone.
        Assert.Equal(1, ScoreHandler.instance.score);
        Assert.Empty(RowsManager.instance.rows);
        Assert.False(RowsManager.instance.IsDouble);
        Assert.True(scene.row == null);
        Assert.Empty(ShootHandler.instance.ShootedBalls);
        Assert.Equal(0, scene.ballsContainer.transform.childCount);
        Assert.Equal(0, scene.effects.transform.childCount);
        Assert.True(scene.ball.activeInHierarchy);
        Assert.Equal(new Vector3(0, -3.666f, -9), scene.character.transform.position);
        Assert.Equal(GameManager.GameState.game, GameManager.instance.gameState);
        Assert.Contains("Banner shown: test-banner", Printed);
    }

    [Fact]
    public void A_touch_dragged_up_from_the_pointer_shows_the_arrow()
    {
        GameManager.instance.StartGame();
        // Converts the pointer to screen pixels so the touch offsets below are measured in pixels
        // from it.
        Vector2 start = Camera.main.WorldToScreenPoint(scene.pointer.transform.position);
        // The press lands 300 px to the right, but aiming is judged from the moved position: 60 px
        // above the pointer gives full arrow scale.
        Engine.Press(start + Vector2.right * 300);
        Engine.Move(start + Vector2.up * 60);
        Engine.Frame(30);
        Assert.Equal(new Vector3(1, 1, 0), scene.arrow.transform.localScale);

        // Less than 50 px above the pointer, or below it, is not aiming.
        Engine.Move(start + Vector2.up * 40);
        Engine.Frame(30);
        Assert.Equal(Vector3.zero, scene.arrow.transform.localScale);
        Engine.Move(start + Vector2.up * 80);
        Engine.Frame(30);
        // Releasing after aiming 80 px up should hide the arrow.
        Engine.Release();
        Engine.Frame();
        Assert.Equal(Vector3.zero, scene.arrow.transform.localScale);

        // No input while balls are out.
        Launch();
        Engine.Press(start);
        Engine.Move(start + Vector2.up * 80);
        Engine.Frame(30);
        Assert.False(DragHandler.instance.isDragging);
        Assert.Equal(Vector3.zero, scene.arrow.transform.localScale);
    }

    [Fact]
    public void Game_over_offers_one_more_chance_then_reports_the_score()
    {
        GameManager.instance.StartGame();
        Leaderboard.instance.ShowLeaderboard();
        ScoreHandler.instance.score = 8;
        // The enlarged text lets the assert below see GameOver reset its scale to one.
        scene.availableBallsText.transform.localScale = Vector3.one * 2;

        // The first game over should show the one-more-chance panel and report no score.
        GameManager.instance.GameOver();
        Assert.True(scene.oneMoreChanceGUI.activeInHierarchy);
        Assert.False(scene.gameOverGUI.activeInHierarchy);
        Assert.DoesNotContain("New Score", Printed);
        Assert.Equal(Vector3.one, scene.availableBallsText.transform.localScale);
        Assert.Contains("Banner hidden", Printed);
        Assert.Contains("Sound: game over", Printed);

        // With the chance marked used, the next GameOver should show the game-over panel and print
        // the score after a tab.
        GameManager.instance.oneMoreChanceUsed = true;
        GameManager.instance.GameOver();
        Assert.True(scene.gameOverGUI.activeInHierarchy);
        Assert.Contains("New Score:\t8", Printed);
        Assert.Equal(GameManager.GameState.gameover, GameManager.instance.gameState);
    }

    [Fact]
    public void A_completed_level_shows_its_panel()
    {
        GameManager.instance.StartGame();
        GameManager.instance.LevelCompleted();
        Assert.True(scene.levelCompletedGUI.activeInHierarchy);
        Assert.Contains("Sound: level completed", Printed);
        Assert.Contains("Banner hidden", Printed);
    }

    [Fact]
    public void Losing_focus_saves_an_unlimited_game_and_regaining_it_clears_it()
    {
        GameManager.instance.StartGame();
        ScoreHandler.instance.score = 5;
        // The frame runs after AddRow, before focus is lost, so the row is part of what gets
        // saved.
        scene.AddRow(-3.12f);
        Engine.Frame();
        Engine.SendToAll("OnApplicationFocus", false);
        // Expected save: semicolon-separated fields, then the row as type_life pairs separated by
        // spaces, followed by eight EmptyRow entries.
        Assert.Equal("NumberOfBalls=1;Score=5;BallPositionX=0;1_5 1_5 0_0 9_1 13_1 0_0 11_1" + string.Concat(Enumerable.Repeat(";EmptyRow", 8)),
            PlayerPrefs.GetString("UnlimitedLastGame"));
        Engine.SendToAll("OnApplicationFocus", true);
        Assert.Equal(string.Empty, PlayerPrefs.GetString("UnlimitedLastGame"));

        // In Challange mode, losing focus should write no ChallangeLastGame key and leave the
        // unlimited save empty.
        GameManager.CurrentGameMode = GameMode.Challange;
        Engine.SendToAll("OnApplicationFocus", false);
        Assert.False(PlayerPrefs.HasKey("ChallangeLastGame"));
        Assert.Equal(string.Empty, PlayerPrefs.GetString("UnlimitedLastGame"));
    }
}
