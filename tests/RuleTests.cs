/*
 * Checks the rules behind the jobs: how sums are answered and marked, how success saves levels,
 * how levels are picked, how ads rotate, where the camera pitch stops and what keeps spinning.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Overwrites the text of every problem slot, so whichever slot is drawn next, the test knows
    /// its sum.
    /// </summary>
    static void Sums(string sum)
    {
        for (int i = 0; i < UI.Problems.transform.childCount; i++)
            UI.Problems.transform.GetChild(i).GetComponent<Text>().text = sum;
    }

    [Fact]
    public void Each_operator_gives_the_answer_of_the_drawn_sum()
    {
        ToLevel(0);
        Play("click GamePlay BtnOk");
        // A sum's answer is read from the shown text when the sum is drawn, that is on entering a
        // book or after each answer. Here 7/2 gives 3 by integer division, and 3-8, written before
        // that answer, gives -5.
        Sums("7/2");
        Play("enter Book1");
        Sums("3-8");
        Play("click GamePlay GetInput 3");
        Assert.True(Shown(UI.CheckMarks, 0));
        Sums("4*2");
        Play("click GamePlay GetInput -5");
        Assert.True(Shown(UI.CheckMarks, 1));
        // The answer 8 closes the round; Book2 draws 4*2 again on entry and then 5+4, so only its
        // two right answers are marked.
        Play("click GamePlay GetInput 8", "exit Book1", "enter Book2");
        Sums("5+4");
        Play("click GamePlay GetInput 8", "click GamePlay GetInput 9");
        Assert.Equal(2, ShownCount(UI.CheckMarks));
        Assert.Equal(0, ShownCount(UI.WrongCheckMarks));
    }

    [Fact]
    public void Answers_are_marked_a_round_of_three_closes_and_two_wrong_fail()
    {
        ToLevel(0);
        Play("click GamePlay BtnOk");
        Sums("2+2");
        Play("enter Book1", "click GamePlay GetInput 4");
        Assert.True(Shown(UI.CheckMarks, 0));
        Play("click GamePlay GetInput 05");
        // 05 is wrong for 2+2; its cross shows in the second slot and the input is cleared.
        Assert.True(Shown(UI.WrongCheckMarks, 1));
        Assert.Equal("", UI.inputf.text);
        Play("click GamePlay GetInput 4");
        Assert.Null(Find("ProblemPanel"));
        // The third answer closes the panel and clears every mark; a single wrong answer does not
        // fail the level.
        Assert.Equal(0, ShownCount(UI.CheckMarks) + ShownCount(UI.WrongCheckMarks));
        Assert.Null(Find("dia_failed"));
        Play("exit Book1", "enter Book2", "click GamePlay GetInput 4", "click GamePlay GetInput 4");
        Assert.Null(Find("dia_failed"));
        Play("click GamePlay GetInput 3");
        // The second wrong answer fails the level, even though it comes in a later round.
        Assert.NotNull(Find("dia_failed"));
    }

    [Theory]
    [InlineData(2, 5, 3, 5)]
    [InlineData(9, 9, 9, 9)]
    public void Success_advances_the_level_up_to_nine_and_never_lowers_the_unlocked(int level, int unlocked, int next, int nowUnlocked)
    {
        // Level 2 advances to 3 but the unlocked count stays at 5, and level 9 stays at 9.
        ToLevel(level, $"LockLevels={unlocked}");
        Play("click GamePlay Dia_Success");
        Assert.Equal(next, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal(nowUnlocked, PlayerPrefs.GetInt("LockLevels"));
    }

    [Fact]
    public void Level_selection_clamps_unlocked_levels_to_the_last_button()
    {
        ToLevelSelection("LockLevels=12");
        Assert.Equal("LevelSelection", Scene);
        Assert.All(UnityEngine.Object.FindObjectOfType<LevelSelection>().Buttons, b => Assert.True(b.GetComponent<Button>().interactable));
    }

    [Fact]
    public void Levelchecker_plays_the_inspector_level_instead_of_the_saved_one()
    {
        Scenes.levelchecker = true;
        Scenes.levelnumber = 4;
        ToLevel(1);
        // Level 4's six props and 140 seconds show that levelnumber was played, not the saved
        // level 1.
        Assert.Equal("6", UI.TotalProps.text);
        Assert.Equal(140, UI.levelTime);
    }

    [Fact]
    public void Ads_rotate_interstitial_unity_interstitial_and_reload_a_missing_interstitial()
    {
        Begin();
        Play("wait 0.1", "click AdsManager ShowAd");
        Assert.Equal(1, Count("[ads] interstitial shown"));
        Play("click AdsManager ShowAd");
        Assert.Equal(1, Count("[ads] Unity ad shown"));
        // The third call shows no interstitial but loads one, and the fourth call shows it.
        Play("click AdsManager ShowAd");
        Assert.Equal(1, Count("[ads] interstitial shown"));
        Assert.Equal(2, Count("HandleInterstitialLoaded event received"));
        Play("click AdsManager ShowAd");
        Assert.Equal(2, Count("[ads] interstitial shown"));
    }

    [Fact]
    public void Fly_camera_pitch_stops_at_straight_up()
    {
        ToLevel(0);
        Play("axis Mouse Y 1", "wait 0.2", "axis Mouse Y -1", "wait 0.02");
        // At 15 degrees a step, 0.2 seconds of upward pitch would pass straight up; the pitch
        // stops at 90, so one step down leaves 75.
        Assert.Equal(MathF.Sin(75 * MathF.PI / 180), Find("Fly Camera").transform.forward.y, 3);
    }

    [Fact]
    public void Objects_without_applystopcheck_keep_spinning()
    {
        ToLevel(0);
        Play("click GamePlay BtnOk", "wait 5");
        var book = Find("Book1").transform;
        var before = book.forward;
        Play("wait 0.02");
        // Book1 is still turning five seconds in, unlike the logo.
        Assert.NotEqual(before, book.forward);
    }
}
