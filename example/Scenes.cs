// The game's four scenes, built in code in build order with the game's own scripts on their objects
// and their inspector fields set, and its Resources. Scene files are not written.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>UIScript's inspector fields levelchecker and levelnumber for the GamePlay scene.</summary>
    public static bool levelchecker;
    /// <summary>
    /// Read only when the GamePlay scene is built, so they must be set before that scene loads; a
    /// change made later reaches only the next build of it.
    /// </summary>
    public static int levelnumber;

    /// <summary>A fresh start: registers the scenes and Resources, opens PlayerPrefs and loads scene 0.</summary>
    public static void Start(string prefsFile)
    {
        // Invariant culture makes float.Parse in the host and every printed number use a dot as
        // the decimal mark.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Reset also clears the scene list and Resources, so it comes first; the order of AddScene
        // gives the build indices 0 to 3.
        Engine.Reset();
        Engine.AddScene("Splash", Splash);
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("GamePlay", GamePlay);
        Engine.AddScene("LevelSelection", LevelSelection);
        var baldi = new GameObject("baldi");
        // Registering the object takes it out of the object list before any script is added, so
        // the prefab's scripts never get Awake and it survives each scene load; each Instantiate
        // copy is awoken instead.
        Resources.Add("baldi", baldi);
        baldi.AddComponent<AudioSource>();
        baldi.AddComponent<lookAt>();
        baldi.AddComponent<destroy>().Time = 5;
        for (int i = 1; i <= 3; i++) Resources.Add("baldi" + i, new AudioClip("baldi" + i));
        // Prefs are opened before the first scene is built, so its scripts' Awake already sees
        // saved values.
        PlayerPrefs.Open(prefsFile);
        // The first scene is built at once, not on the next frame.
        Engine.Load(0);
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        // A null parent leaves the object at the root of the scene.
        go.transform.parent = parent?.transform;
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent = null, string text = "", string tag = "Untagged")
    {
        var label = Obj(name, parent, true, tag).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static void Splash()
    {
        Obj("AdsManager").AddComponent<AdsManager>();
        Obj("Splash").AddComponent<Splash>();
    }

    static void MainMenu()
    {
        var menu = Obj("MainMenu").AddComponent<main_menu_script>();
        menu.SoundON = Obj("SoundON", menu.gameObject);
        menu.SoundOFF = Obj("SoundOFF", menu.gameObject, false);
        menu.Loading = Obj("Loading", menu.gameObject, false);
        var logo = Obj("Logo").AddComponent<RotateSample>();
        logo.y = 2;
        logo.applystopcheck = true;
    }

    static void LevelSelection()
    {
        var selection = Obj("LevelSelection").AddComponent<LevelSelection>();
        selection.Buttons = Enumerable.Range(0, 10).Select(i =>
        {
            var button = Obj("Button" + i, selection.gameObject);
            // Every button starts non-interactable with a Lock child.
            button.AddComponent<Button>().interactable = false;
            Obj("Lock", button);
            return button;
        }).ToArray();
        selection.loadingScreenBG = Obj("loadingScreenBG", selection.gameObject, false);
        selection.fillImage = Obj("fillImage", selection.loadingScreenBG).AddComponent<Image>();
    }

    static void GamePlay()
    {
        var ui = Obj("GamePlay", tag: "GamePlay").AddComponent<UIScript>();
        ui.levelchecker = levelchecker;
        ui.levelnumber = levelnumber;
        ui.Levels = Obj("Levels");
        ui.PlayerPostion = Obj("PlayerPostion");
        for (int i = 0; i < 10; i++)
        {
            // Levels are built inactive, so their scripts stay idle until one is switched on.
            var level = Obj("Level" + i, ui.Levels, false);
            // Level i holds i + 2 books, from 2 in Level0 to 11 in Level9.
            for (int b = 1; b <= i + 2; b++)
            {
                var book = Obj("Book" + b, level, tag: "book");
                // Levels lie 20 apart along x; book b of level i sits at x = i * 20 + b * 2, so
                // Level1's Book3 is at (26, 0, 4).
                book.transform.position = new Vector3(i * 20 + b * 2, 0, 4);
                book.AddComponent<Collider>();
                book.AddComponent<RotateSample>().y = 3;
            }
            var zombie = Obj("Baldi", level, tag: "baldi");
            zombie.transform.position = new Vector3(i * 20, 0, 8);
            zombie.AddComponent<Collider>();
            // One start point per level, at that level's x and one unit up.
            Obj("Start" + i, ui.PlayerPostion).transform.position = new Vector3(i * 20, 1, 0);
        }
        ui.HudSystemeyy = Obj("HUD", active: false);
        ui.HudSystemeyy.AddComponent<bl_HudManager>();
        ui.TotalProps = Label("TotalProps", ui.HudSystemeyy);
        ui.CollectedProps = Label("CollectedProps", ui.HudSystemeyy);
        ui.levelTimeText = Label("levelTimeText", ui.HudSystemeyy);
        ui.btn_pause = Obj("btn_pause", ui.HudSystemeyy);
        ui.objective = Obj("objective");
        ui.objectiveText = Label("objectiveText", ui.objective);
        ui.objectiveText.gameObject.AddComponent<ObjectiveTextTyper>().clip = new AudioClip("click");
        ui.dia_pause = Obj("dia_pause", active: false);
        ui.dia_success = Obj("dia_success", active: false);
        ui.dia_failed = Obj("dia_failed", active: false);
        ui.loadingScreenBG = Obj("loadingScreenBG");
        ui.fillImage = Obj("fillImage", ui.loadingScreenBG).AddComponent<Image>();
        ui.ProblemPanel = Obj("ProblemPanel", active: false);
        ui.inputf = Obj("inputf", ui.ProblemPanel).AddComponent<InputField>();
        ui.Problems = Obj("Problems", ui.ProblemPanel);
        for (int i = 0; i < 32; i++)
            Label("Problem" + i, ui.Problems, $"{i * 7 % 10}{"+-*/"[i % 4]}{i % 9 + 1}").gameObject.SetActive(false);
        ui.CheckMarks = Obj("CheckMarks", ui.ProblemPanel);
        ui.WrongCheckMarks = Obj("WrongCheckMarks", ui.ProblemPanel);
        for (int i = 0; i < 3; i++)
        {
            // Three right and three wrong marks, all hidden.
            Obj("Right" + i, ui.CheckMarks, false);
            Obj("Wrong" + i, ui.WrongCheckMarks, false);
        }
        ui.ProblemManager = Obj("ProblemManager", active: false);
        ui.ProblemManager.AddComponent<EnemyManager>().whatTag = "book";
        // The host finds the player by this exact name for its enter and exit commands.
        var player = Obj("FPS Player");
        player.AddComponent<Player>();
        player.AddComponent<Collider>();
        // World height 1.6, since the player sits at the origin.
        Obj("PlayerEye", player).transform.position = new Vector3(0, 1.6f, 0);
        Obj("GamePlaySound").AddComponent<AudioSource>().enabled = false;
        Obj("PickUPSound").AddComponent<AudioSource>().clip = new AudioClip("pickup");
        Label("NoH", tag: "NoH");
        Obj("Fly Camera").AddComponent<flyControllerScript>();
    }
}
