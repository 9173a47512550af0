/*
 * Each test restarts the game through Game.Begin and drives it with the same action lines the
 * example reads, checking the console transcript it produces. The game keeps its state in statics,
 * and the console writer is process-wide, so the tests run one at a time and the constructor
 * resets what Begin does not. Take hands back the text written so far and empties the buffer, so
 * each Begin or Play returns only the output of its own actions. The assertions check the order of
 * lines, so each expected block is matched as one string.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the example does and plays a player's actions through it.
public class GameTests
{
    /// <summary>
    /// Takes the place of standard output for the whole process during a test.
    /// </summary>
    readonly StringWriter transcript = new StringWriter();

    public GameTests()
    {
        // Begin leaves stored choices and the pause flag alone, so a stored choice from one test
        // would change the next one's menu.
        PlayerPrefs.DeleteAll();
        PauseController_Script.paused = false;
        Console.SetOut(transcript);
    }

    string Begin()
    {
        Game.Begin();
        return Take();
    }

    string Play(params string[] actions)
    {
        // Throws away output left by setup steps such as SetInt calls made before Play.
        Take();
        foreach (var action in actions) Game.Do(action);
        return Take();
    }

    string Take()
    {
        var text = transcript.ToString();
        transcript.GetStringBuilder().Clear();
        return text;
    }

    [Fact]
    public void MusicSwitch()
    {
        Assert.Contains("volume of race_music 1\nmusic on\nmusic_button shows music_on", Begin());
        var touch = Play("touch 850 680");
        Assert.Contains("volume of race_music 0\nsound off selector\nmusic_button shows music_off\nPlayerPrefs music = 0", touch);
        var click = Play("click 850 680");
        Assert.Contains("music_button shows music_on\nPlayerPrefs music = 1\nvolume of race_music 1", click);
        Assert.Contains("music_button shows music_off", Play("click 850 680"));
    }

    [Fact]
    public void SoundSwitch()
    {
        Assert.Contains("sound on\nsound_button shows sound_on", Begin());
        Assert.Contains("click plays once", Play("hover 950 680"));
        Assert.Contains("sound_button shows sound_off\nPlayerPrefs sound = 0", Play("touch 950 680"));
        // Leaving the button and coming back fires OnMouseEnter again, and with the sound off that
        // must make no click.
        Assert.DoesNotContain("click", Play("hover 0 0", "hover 950 680"));
        Assert.Contains("sound_button shows sound_on\nPlayerPrefs sound = 1", Play("click 950 680"));
        Assert.Contains("sound_button shows sound_off", Play("click 950 680"));
    }

    [Fact]
    public void PauseAndResume()
    {
        Begin();
        Assert.Contains("race_music plays at volume 1\nhorse_running plays", Play("load LoadingScene"));
        var pause = Play("click 980 100");
        Assert.Contains("button_sound plays once\nhorse_running paused\ntimer_label hidden\nhurdle_label hidden\nfault_label hidden\ntime scale 0", pause);
        Assert.Contains("race_music paused", pause);
        var resume = Play("click 500 300");
        Assert.Contains("time scale 1\nhorse_running plays at volume 1\nbutton_sound plays once", resume);
        Assert.Contains("timer_label shown\nhurdle_label shown\nfault_label shown\nrace_music plays", resume);
    }

    [Fact]
    public void Restart()
    {
        Begin();
        var restart = Play("load LoadingScene", "click 980 100", "click 500 500");
        Assert.Contains("ad asked for: interstitial (none shown)\nlevel LoadingScene asked for", restart);
        Assert.Contains("texture loading drawn at (0, 0, 1024, 768)\nbutton pause drawn at (955, 69, 67, 75)", restart);
        Assert.True(Horse_Run.gameStart && !Horse_Run.GameOverGUI);
    }

    [Fact]
    public void Home()
    {
        Begin();
        var home = Play("click 850 680", "load LoadingScene", "click 980 100", "click 500 400");
        Assert.Contains("ad asked for: interstitial (none shown)\nlevel MainMenu_3D_Scene asked for", home);
        // The music choice made with the first click holds after returning home from the race, so
        // the rebuilt menu starts with music off.
        Assert.EndsWith("volume of race_music 0\nmusic off\nmusic_button shows music_off\nsound on\nsound_button shows sound_on\n", home);
    }

    [Fact]
    public void JumpPole()
    {
        Begin();
        Play("load LoadingScene");
        Assert.Contains("pole1 animation plays\nfault_sound plays once", Play("hit 1"));
        Assert.True(Rod_FallDown.isFaultCollide);
        // Half a second after a hit the same pole does not react; after another half second it
        // animates again, but no second fault sound plays.
        Assert.DoesNotContain("animation", Play("wait 0.5", "hit 1"));
        var again = Play("wait 0.5", "hit 1");
        Assert.Contains("pole1 animation plays", again);
        Assert.DoesNotContain("fault_sound", again);
    }

    [Fact]
    public void StoredChoicesHoldOverTheFirstRunAndSilenceTheRace()
    {
        PlayerPrefs.SetInt("is_first_music", 1);
        PlayerPrefs.SetInt("is_first_sound", 1);
        PlayerPrefs.SetInt("sound", 0);
        Assert.Contains("volume of race_music 0\nmusic off\nmusic_button shows music_off\nsound off\nsound_button shows sound_off", Begin());
        Assert.DoesNotContain("fault_sound", Play("load LoadingScene", "hit 2"));
        Assert.DoesNotContain("button_sound", Play("click 980 100", "click 500 300"));
    }

    [Fact]
    public void SwitchesIgnoreTouchesPastBeganAndMouseUpOnMobile()
    {
        Begin();
        // Touches in the Moved or Ended phase change no stored choice.
        Assert.DoesNotContain("PlayerPrefs", Play("touch 850 680 Moved", "touch 950 680 Ended"));
        // On mobile platforms mouse clicks are ignored, leaving touches as the only way to flip a
        // switch.
        Assert.DoesNotContain("PlayerPrefs", Play("platform Android", "click 850 680", "click 950 680"));
        Assert.DoesNotContain("PlayerPrefs", Play("platform IPhonePlayer", "click 850 680"));
    }

    [Fact]
    public void PauseButtonScalesWithTheScreen()
    {
        Begin();
        Play("load LoadingScene", "screen 2048 1536");
        // At 2048 by 1536 the pause button's area doubles in scale, so 980 100 misses it while
        // 1960 200 lands on it.
        Assert.DoesNotContain("time scale 0", Play("click 980 100"));
        Assert.Contains("time scale 0", Play("click 1960 200"));
    }
}
