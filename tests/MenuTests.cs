/*
 * Checks the menu's side panels, using the same command driver as the game tests: the leaderboard
 * and its save file, settings, the tutorial, the like reward and the exit buttons. Saves are
 * written straight through SaveManager. Start() then begins a new run, so any leaderboard read
 * comes from the file and not from memory.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void LeaderboardListsAnEarlierRunsScoresAndClears()
    {
        SaveManager.GetInstance().SavaNewData("Ann", 20, 40);
        SaveManager.GetInstance().SavaNewData("Bob", 30, 90);
        SaveManager.GetInstance().LoadDataToRank();
        // A new run, so the leaderboard must come from the file.
        Start();
        // Bob's 90 is listed above Ann's 40.
        Assert.Contains("Name \"Bob\"\n            Score \"90\"\n            Time \"30\"\n          rankGrid(Clone)\n            Name \"Ann\"", Run("click btn_Rank", "show"));
        Assert.DoesNotContain("rankGrid", Run("click btn_Clear", "show"));
        Assert.False(File.Exists(SaveFile));
        Assert.DoesNotContain("RankPanel", Run("click btn_Back", "show"));
    }

    [Fact]
    public void LeaderboardKeepsTheTenHighestAndAMissingFileLeavesItEmpty()
    {
        SaveManager save = SaveManager.GetInstance();
        // Twelve saves with scores 1 to 12 leave ten lines in the file, and after a reload the
        // scores read 12 down to 3.
        for (int score = 1; score <= 12; score++)
        {
            save.SavaNewData("p" + score, score, score);
        }
        save.LoadDataToRank();
        Assert.Equal(10, File.ReadAllLines(SaveFile).Length);
        save.InitDatas();
        Assert.Equal(Enumerable.Range(3, 10).Reverse(), save.Datas.Select(data => data.score));
        File.Delete(SaveFile);
        // With the file gone, the reload gives an empty list rather than failing.
        save.InitDatas();
        Assert.Empty(save.Datas);
    }

    [Fact]
    public void SettingsSetTheVolumesAndTheResolution()
    {
        // Dropdown index 2 is expected to set 1920 by 1080.
        Run("click btn_Start", "click btn_Pause", "click btn_Quit", "click btn_Setting", "set Slider_MusicValue 0.5", "set Slider_ClipValue 0.25", "set Dropdown_Resolution 2");
        Assert.Equal(0.25f, AudioMgr.GetInstance().soundValue);
        Assert.Contains("at volume 0.5", Show());
        Assert.Equal((1920, 1080), (Screen.width, Screen.height));
        Run("click btn_Close", "click btn_Setting");
        Assert.Contains("Slider_MusicValue 0.5\n      Slider_ClipValue 0.25\n      Dropdown_Resolution 0 (little, mid, big)", Show());
    }

    [Fact]
    public void TutorialOpensAndCloses()
    {
        Assert.Contains("TeachPanel", Run("click btn_Teach", "show"));
        Assert.DoesNotContain("TeachPanel", Run("click btn_Close", "show"));
    }

    [Fact]
    public void LikeRewardSpeedsUpTheRoundOnce()
    {
        // The first like sets speed to 200. A second click shows the hint that the like was
        // already given.
        Run("click btn_Buy", "click btn_DianZan");
        Assert.Equal(200, MainManager.GetInstance().speed);
        Assert.Contains("BuyPanel(Clone) [isClick]", Show());
        Assert.DoesNotContain("已经点过赞啦", Show());
        Assert.Contains("txt_提示 \"已经点过赞啦\"", Run("click btn_DianZan", "show"));
        Run("click btn_Close", "click btn_Start");
        Assert.Equal(200, GameManager.GetInstance().player.speed);
        string menu = Run("click btn_Pause", "click btn_Quit", "show");
        Assert.Contains("MainPanel", menu);
        // Going back to the menu must leave one root MainManager, with the speed of 200 kept.
        Assert.Single(Regex.Matches(menu, "^MainManager", RegexOptions.Multiline));
        Assert.Equal(200, MainManager.GetInstance().speed);
    }

    [Fact]
    public void LinkOpensThePageAndQuitEnds()
    {
        // The link button only prints OpenURL here, and it does not end the program.
        Assert.Contains("OpenURL https://creator.example/space", Run("click btn_Go"));
        Assert.False(Engine.quit);
        Run("click btn_Quit");
        Assert.True(Engine.quit);
    }
}
