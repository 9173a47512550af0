// Plays the Unity engine's part, which cannot run here: builds the game's levels in code as the scene
// files would, with blank placeholder textures and clips, then runs a player's actions read from
// standard input, one frame a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Game
{
    /// <summary>
    /// Printed in place of a frame whenever a line has an unknown action, a missing or unparsable
    /// argument, or a pole number out of range.
    /// </summary>
    const string Help = "actions: click X Y | hover X Y | touch X Y [PHASE] | hit N | wait S | platform NAME | screen W H | load LEVEL";
    /// <summary>
    /// Objects that have already had Start; HashSet.Add returning false keeps Start to one call per
    /// object.
    /// </summary>
    static readonly HashSet<GameObject> started = new HashSet<GameObject>();
    /// <summary>
    /// Objects under the pointer at the last click or hover, compared with the new set to decide
    /// which get OnMouseExit and which get OnMouseEnter.
    /// </summary>
    static List<GameObject> hovered = new List<GameObject>();

    public static void Main()
    {
        Begin();
        // Each input line is one action followed by one frame; end of input ends the run.
        for (string line; (line = Console.ReadLine()) != null;) Do(line);
    }

    // The game's start: the start-up level's sound controller, which keeps itself, then the main menu.
    public static void Begin()
    {
        // Statics outlive a call, so each start clears the objects, started set, time and screen
        // left by any earlier run.
        GameObject.live.Clear();
        started.Clear();
        Time.timeScale = 1;
        Time.time = 0;
        Application.platform = RuntimePlatform.WindowsPlayer;
        Screen.width = 1024;
        Screen.height = 768;
        var sound = new GameObject("SoundController");
        var controller = sound.AddComponent<StartUpSoundController_Script>();
        sound.AddComponent<AudioSource>();
        controller.BGMusic = sound.AddComponent<AudioSource>();
        controller.BGMusic.clip = new AudioClip { name = "race_music" };
        controller.runningMusic = sound.AddComponent<AudioSource>();
        controller.runningMusic.clip = new AudioClip { name = "horse_running" };
        controller.buttonSound = new AudioClip { name = "button_sound" };
        controller.faultSound = new AudioClip { name = "fault_sound" };
        // This frame runs the controller's Start, which marks it kept; without it the RemoveAll in
        // Show would drop the controller along with the menu.
        Frame();
        Show("MainMenu_3D_Scene");
    }

    public static void Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        try
        {
            switch (words.FirstOrDefault())
            {
                case "click":
                    // Mouse down then up goes to every object whose GUITexture holds the point;
                    // the click is also kept for the next frame's first OnGUI pass.
                    foreach (var o in Move(Number(1), Number(2)))
                    {
                        o.TrySendMessage("OnMouseDown");
                        o.TrySendMessage("OnMouseUp");
                    }
                    GUI.click = new Vector2(Number(1), Number(2));
                    break;
                case "hover": Move(Number(1), Number(2)); break;
                case "touch":
                    // With no phase given the touch is Began; an unknown phase name throws
                    // ArgumentException and prints the help.
                    var phase = words.Length > 3 ? Enum.Parse<TouchPhase>(words[3], true) : TouchPhase.Began;
                    Input.touches = new[] { new Touch { position = new Vector2(Number(1), Number(2)), phase = phase } };
                    break;
                case "hit":
                    // N counts from 1 over objects with a Rod_FallDown in creation order, so "hit
                    // 2" is pole2; a number past the end throws ArgumentOutOfRangeException, an
                    // ArgumentException, so it prints the help.
                    GameObject.live.Where(o => o.GetComponent<Rod_FallDown>() != null).ElementAt(int.Parse(words[1]) - 1)
                        .TrySendMessage("OnCollisionEnter", new Collision());
                    break;
                // Game time moves by the seconds times the time scale, so "wait 0.5" adds 0.5 at
                // scale 1 and nothing while the scale is 0.
                case "wait": Time.time += Number(1) * Time.timeScale; break;
                case "platform": Application.platform = Enum.Parse<RuntimePlatform>(words[1], true); break;
                case "screen":
                    Screen.width = int.Parse(words[1]);
                    Screen.height = int.Parse(words[2]);
                    break;
                // Only records the request; the level is shown at the end of this action's frame.
                case "load": Application.LoadLevel(words[1]); break;
                default: throw new FormatException();
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            Console.WriteLine(Help);
            return;
        }
        Frame();
    }

    // OnMouseExit to the objects the mouse has left, OnMouseEnter to those it comes onto.
    static List<GameObject> Move(float x, float y)
    {
        // Objects without a GUITexture compare null to true and are left out.
        var under = GameObject.live.Where(o => o.GetComponent<GUITexture>()?.HitTest(new Vector2(x, y)) == true).ToList();
        foreach (var o in hovered.Except(under)) o.TrySendMessage("OnMouseExit");
        foreach (var o in under.Except(hovered)) o.TrySendMessage("OnMouseEnter");
        hovered = under;
        return under;
    }

    // Start for new objects, Update, OnGUI (a pass for this frame's click, then one that draws),
    // coroutines; then the level asked for is loaded and shown.
    static void Frame()
    {
        // A copy, so objects made by handlers during this frame get their Start in the next one.
        var objects = GameObject.live.ToList();
        foreach (var o in objects.Where(started.Add)) o.TrySendMessage("Start");
        foreach (var o in objects) o.TrySendMessage("Update");
        // The click pass comes first so buttons can act on it; its GUI calls draw nothing because
        // GUI.click is set.
        if (GUI.click != null) foreach (var o in objects) o.TrySendMessage("OnGUI");
        GUI.click = null;
        foreach (var o in objects) o.TrySendMessage("OnGUI");
        MonoBehaviour.RunCoroutines();
        // A touch is seen by one frame only.
        Input.touches = new Touch[0];
        var level = Application.levelAsked;
        Application.levelAsked = null;
        // Show runs a frame itself, so a level asked for from a Start there is shown in turn.
        if (level != null) Show(level);
    }

    static void Show(string level)
    {
        if (level != "MainMenu_3D_Scene" && level != "LoadingScene")
        {
            Console.WriteLine($"no level named {level}");
            return;
        }
        // Everything not marked kept goes, which leaves the sound controller.
        GameObject.live.RemoveAll(o => !o.kept);
        // Without this, objects of the old level would get OnMouseExit on the next move.
        hovered.Clear();
        if (level == "MainMenu_3D_Scene")
        {
            // Click 850 680 is on the music button: x 850 lies in [820, 900) and y 680 in [640,
            // 720).
            Switch<MenuMusic>("music", new Rect(820, 640, 80, 80));
            Switch<MenuSound>("sound", new Rect(920, 640, 80, 80));
        }
        else
            Race();
        Frame();
    }

    static void Switch<T>(string name, Rect place) where T : MonoBehaviour, new()
    {
        var button = new GameObject(name + "_button");
        var texture = button.AddComponent<GUITexture>();
        texture.pixelInset = place;
        button.AddComponent<AudioSource>();
        // dynamic binds the field names at run time, so the same settings serve either switch
        // type.
        dynamic script = button.AddComponent<T>();
        script.menuSound = texture;
        script.Sound_tex_on = new[] { new Texture2D { name = name + "_on" } };
        script.Sound_tex_off = new[] { new Texture2D { name = name + "_off" } };
        script.click = new AudioClip { name = "click" };
    }

    // The race, which "LoadingScene" leads to.
    static void Race()
    {
        new GameObject("horse").AddComponent<Horse_Run>();
        new GameObject("ads").AddComponent<HeyzapAdding>();
        var pause = new GameObject("pause_menu").AddComponent<PauseController_Script>();
        pause.skin = new GUISkin { customStyles = new[] { "Resume", "Restart", "Home" }.Select(n => new GUIStyle { name = n }).ToArray() };
        pause.skin2 = new GUISkin { button = new GUIStyle { name = "pause" } };
        pause.TimerLableTexture = new GameObject("timer_label").AddComponent<GUITexture>();
        pause.HurdelLableTexture = new GameObject("hurdle_label").AddComponent<GUITexture>();
        pause.FaultLableTexture = new GameObject("fault_label").AddComponent<GUITexture>();
        pause.LoadingTexture = new Texture2D { name = "loading" };
        pause.PauseGameplayMusic = true;
        // Two poles, each with an Animation beside its Rod_FallDown, reached by "hit 1" and "hit
        // 2".
        for (int n = 1; n <= 2; n++)
        {
            var pole = new GameObject("pole" + n);
            pole.AddComponent<Rod_FallDown>();
            pole.AddComponent<Animation>();
        }
    }
}
