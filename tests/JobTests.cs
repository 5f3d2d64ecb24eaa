/*
 * Drives a fresh game for each player-facing job and checks scenes, objects, printed ad messages,
 * saved values and timing. Waits come in pairs just under and just over a threshold, such as 2.9
 * and 0.2 around three seconds, so a test pins down when a change happens as well as what it is.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of the game, in the order of JOBS.md.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void Splash_opens_the_main_menu_after_three_seconds()
    {
        Begin();
        // At 2.9 seconds the splash is still showing and by 3.1 the main menu is, so the switch
        // falls at three seconds.
        Play("wait 2.9");
        Assert.Equal("Splash", Scene);
        Play("wait 0.2");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void Ads_are_set_up_at_start_the_banner_shows_on_the_menu_and_hides()
    {
        Begin();
        // A tenth of a second is enough for every ad service to start and load, and each prints
        // its message exactly once.
        Play("wait 0.1");
        Assert.Equal(1, Count("[ads] Mobile Ads SDK initialised"));
        Assert.Equal(1, Count("HandleAdLoaded event received"));
        Assert.Equal(1, Count("HandleInterstitialLoaded event received"));
        Assert.Equal(1, Count("[ads] Unity Ads initialised"));
        Play("click AdsManager HideBanner", "click AdsManager DesroyBanner");
        Assert.Equal(1, Count("[ads] banner hidden"));
        Assert.Equal(1, Count("[ads] banner destroyed"));
        // The banner was hidden and destroyed on the splash; it is shown only once the main menu
        // opens.
        Play("wait 3.5");
        Assert.Equal(1, Count("[ads] banner shown"));
    }

    [Fact]
    public void Main_menu_play_shows_an_ad_and_the_loading_panel_then_level_selection()
    {
        Begin();
        Play("wait 3.5", "click MainMenu play");
        Assert.Equal(1, Count("HandleInterstitialOpened event received"));
        Assert.NotNull(Find("Loading"));
        // The level selection opens three seconds after the click, behind the loading panel.
        Play("wait 2.9");
        Assert.Equal("MainMenu", Scene);
        Play("wait 0.2");
        Assert.Equal("LevelSelection", Scene);
    }

    [Fact]
    public void Main_menu_sound_buttons_swap_icons_and_volume_and_links_open()
    {
        Begin();
        Play("wait 3.5", "click MainMenu SoundOn");
        // Muting sets the listener volume to zero and swaps which sound icon exists; the other
        // button reverses both.
        Assert.Equal(0, AudioListener.volume);
        Assert.NotNull(Find("SoundOFF"));
        Assert.Null(Find("SoundON"));
        Play("click MainMenu SoundOFfBtn");
        Assert.Equal(1, AudioListener.volume);
        Assert.NotNull(Find("SoundON"));
        Assert.Null(Find("SoundOFF"));
        Play("click MainMenu RateUS", "click MainMenu more", "click MainMenu PrivacyPolicy");
        Assert.Equal(3, Count("OpenURL: "));
    }

    [Theory]
    [InlineData("click MainMenu Exit")]
    [InlineData("key Escape")]
    public void Main_menu_quits(string command)
    {
        Begin();
        Play("wait 3.5");
        Assert.False(Engine.quit);
        Play(command);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void Level_selection_unlocks_saved_levels_and_opens_the_chosen_one()
    {
        ToLevelSelection("LockLevels=3");
        var buttons = UnityEngine.Object.FindObjectOfType<LevelSelection>().Buttons;
        // With LockLevels=3, buttons 0 to 3 can be pressed and hide their first child, while
        // buttons 4 to 9 are disabled with it shown.
        for (int i = 0; i < 10; i++)
        {
            Assert.Equal(i <= 3, buttons[i].GetComponent<Button>().interactable);
            Assert.Equal(i > 3, Shown(buttons[i], 0));
        }
        Play("click LevelSelection LoadTheLevel1932 2");
        // The chosen level is written through to the prefs file straight away.
        Assert.Contains("CurrentLevel=2", File.ReadAllText(prefs));
        Assert.NotNull(Find("loadingScreenBG"));
        Play("wait 2.9");
        Assert.Equal("LevelSelection", Scene);
        Play("wait 0.2");
        Assert.Equal("GamePlay", Scene);
    }

    [Fact]
    public void Level_selection_back_shows_an_ad_and_opens_the_main_menu()
    {
        ToLevelSelection();
        Play("click LevelSelection BckBtn");
        // Two loads are counted over the whole run, the one at startup included.
        Assert.Equal(2, Count("HandleInterstitialLoaded event received"));
        Assert.NotNull(Find("loadingScreenBG"));
        Play("wait 3.1");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void Briefing_shows_the_level_and_types_out_its_objective()
    {
        const string objective = "Reach every corner in this school to find the problems in time!. ";
        ToLevel(8);
        // Level 8 has ten props to collect and a 200-second limit.
        Assert.Equal("10", UI.TotalProps.text);
        Assert.Equal("0", UI.CollectedProps.text);
        Assert.Equal(200, UI.levelTime);
        var typed = Get<Text>("objectiveText");
        var letters = typed.text.Length;
        Play("wait 0.6");
        // Ten letters in 0.6 seconds means the objective is typed at one letter every 0.06
        // seconds.
        Assert.Equal(letters + 10, typed.text.Length);
        Assert.StartsWith(typed.text, objective);
        // The typing sound plays once for each letter typed so far.
        Assert.Equal(typed.text.Length, typed.GetComponent<AudioSource>().plays);
        Play("wait 5");
        Assert.Equal(objective, typed.text);
    }

    [Theory]
    [InlineData("click GamePlay BtnOk")]
    [InlineData("key Escape")]
    public void Level_start_shows_the_level_and_moves_the_player(string command)
    {
        ToLevel(1);
        Play(command);
        Assert.Null(Find("objective"));
        Assert.Equal("00:02:00", Get<Text>("levelTimeText").text);
        Assert.NotNull(Find("Book3"));
        var player = Find("FPS Player").transform;
        // Starting the level moves the player to the Start1 point and hands it to the HUD.
        Assert.Equal(Find("Start1").transform.position, player.position);
        Assert.Same(player, Get<bl_HudManager>("HUD").LocalPlayer);
        Assert.NotNull(Find("ProblemManager"));
        Assert.True(Get<AudioSource>("GamePlaySound").enabled);
    }

    [Fact]
    public void Countdown_ticks_each_second_holds_while_paused_and_fails_once_at_zero()
    {
        ToLevel(0);
        Play("click GamePlay BtnOk", "wait 1");
        // Level 0 has 100 seconds, so one second after the start the clock reads 00:01:39.
        Assert.Equal("00:01:39", Get<Text>("levelTimeText").text);
        Play("click GamePlay Btn_Paused", "wait 3", "click GamePlay Btn_Resume");
        Assert.Equal("00:01:39", Get<Text>("levelTimeText").text);
        Play("key Escape", "wait 1");
        Assert.Equal("00:01:38", Get<Text>("levelTimeText").text);
        // One second, plus one, plus 98 spends the full 100, so the level fails, hides the HUD and
        // stops time.
        Play("wait 98");
        Assert.NotNull(Find("dia_failed"));
        Assert.Null(Find("HUD"));
        Assert.Equal(0, Time.timeScale);
        Play("click GamePlay Btn_Resume", "wait 3");
        // Resuming after a failure does not fail the level a second time.
        Assert.Equal(1, Count("tiem is fail"));
    }

    [Fact]
    public void Walking_into_a_book_opens_a_sum_and_counts_it_walking_out_removes_it()
    {
        ToLevel(0);
        // Entering the same book twice still shows one sum and counts one prop.
        Play("click GamePlay BtnOk", "enter Book1", "enter Book1");
        Assert.NotNull(Find("ProblemPanel"));
        Assert.Equal(1, ShownCount(UI.Problems));
        Assert.Equal("1", UI.CollectedProps.text);
        Play("exit Book1");
        Assert.Null(Find("Book1"));
    }

    [Fact]
    public void Clearing_the_last_book_opens_the_success_dialog_and_next_plays_the_next_level()
    {
        ToLevel(0);
        // Level 0 has two books; once both are cleared, the success dialog follows within 1.1
        // seconds.
        Play("click GamePlay BtnOk", "enter Book1", "exit Book1", "enter Book2", "exit Book2", "wait 1.1");
        Assert.NotNull(Find("dia_success"));
        Assert.Null(Find("btn_pause"));
        Assert.Contains("CurrentLevel=1", File.ReadAllText(prefs));
        Assert.Contains("LockLevels=1", File.ReadAllText(prefs));
        Assert.Equal(2, Count("HandleInterstitialLoaded event received"));
        Assert.Equal(0, Time.timeScale);
        Play("click GamePlay Btn_Next", "wait 0.1");
        Assert.Equal("3", UI.TotalProps.text);
    }

    [Fact]
    public void Pause_freezes_the_level_and_resume_goes_on()
    {
        ToLevel(0);
        // Escape pressed while paused leaves the game paused rather than resuming it.
        Play("click GamePlay BtnOk", "click GamePlay Btn_Paused", "key Escape");
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Find("dia_pause"));
        Assert.Null(Find("HUD"));
        Assert.False(Get<AudioSource>("GamePlaySound").enabled);
        Play("click GamePlay Btn_Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find("dia_pause"));
        Assert.NotNull(Find("HUD"));
        Assert.True(Get<AudioSource>("GamePlaySound").enabled);
    }

    [Fact]
    public void Leaving_a_level_shows_the_loading_bar_then_the_main_menu()
    {
        ToLevel(0);
        Play("click GamePlay BtnOk", "click GamePlay missionCompleteStats");
        Assert.Null(Find("HUD"));
        Play("click GamePlay Btn_MainMenu");
        // The loading bar starts empty, is full after one 0.02-second step, and the main menu
        // opens on the next step.
        Assert.Equal(0, Get<Image>("fillImage").fillAmount);
        Play("wait 0.02");
        Assert.Equal(1, Get<Image>("fillImage").fillAmount);
        Play("wait 0.02");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void Extra_health_is_saved_shown_and_sounds()
    {
        ToLevel(0, "ExtraHealth=2");
        Play("click GamePlay HealPlayerheath");
        // One pickup raises the saved count from 2 to 3, and the NoH label shows the new value.
        Assert.Contains("ExtraHealth=3", File.ReadAllText(prefs));
        Assert.Equal("3", Get<Text>("NoH").text);
        Assert.True(Get<AudioSource>("PickUPSound").isPlaying);
    }

    [Fact]
    public void Zombie_appears_at_its_trigger_with_a_voice_faces_the_player_and_goes()
    {
        ToLevel(0);
        Play("click GamePlay BtnOk", "enter Baldi");
        // The trigger object is removed and a zombie is spawned at (0, 0, 8).
        Assert.Null(Find("Baldi"));
        var zombie = Find("baldi(Clone)").transform;
        Assert.Equal(new Vector3(0, 0, 8), zombie.position);
        Assert.Matches("^baldi[123]$", zombie.GetComponent<AudioSource>().lastPlayed.name);
        var toEye = System.Numerics.Vector3.Normalize(Find("PlayerEye").transform.position - zombie.position);
        // Facing the player means the zombie's forward axis is the unit vector from it to
        // PlayerEye.
        Near(toEye, zombie.forward);
        Play("wait 4.9");
        Assert.NotNull(Find("baldi(Clone)"));
        Play("wait 0.2");
        // The zombie lasts five seconds: it is still there at 4.9 and gone by 5.1.
        Assert.Null(Find("baldi(Clone)"));
    }

    [Fact]
    public void Fly_camera_moves_with_the_axes_and_keys_and_turns_with_the_mouse()
    {
        ToLevel(0);
        var camera = Find("Fly Camera").transform;
        // The faster speed that LeftShift sets is used from the next frame.
        Play("axis Vertical 1", "key LeftShift");
        Near(new Vector3(0, 0, 0.1f), camera.position);
        Play("wait 0.02");
        // With LeftShift held, the next 0.02-second step moves the camera 0.4 further, against 0.1
        // for the first step.
        Near(new Vector3(0, 0, 0.5f), camera.position);
        Play("axis Vertical 0", "axis Horizontal -1", "wait 0.02", "axis Horizontal 0", "key Space");
        // Horizontal -1 moves the camera 0.1 to the left, and Space raises it by 0.1.
        Near(new Vector3(-0.1f, 0.1f, 0.5f), camera.position);
        Play("axis Mouse X 1", "wait 0.02");
        // A Mouse X of 1 over one 0.02-second step turns the camera 15 degrees (pi/12) to the
        // right about the up axis.
        Near(new Vector3(MathF.Sin(MathF.PI / 12), 0, MathF.Cos(MathF.PI / 12)), camera.forward);
    }

    [Fact]
    public void Logo_spins_then_stops_after_four_seconds()
    {
        Begin();
        Play("wait 3.5");
        var logo = Find("Logo").transform;
        var before = logo.forward;
        Play("wait 0.02");
        // The logo turns 2 degrees about the up axis in each 0.02-second step.
        Near(Quaternion.AngleAxis(2, Vector3.up) * before, logo.forward);
        Play("wait 4");
        var stopped = logo.forward;
        Play("wait 1");
        Assert.Equal(stopped, logo.forward);
    }
}
