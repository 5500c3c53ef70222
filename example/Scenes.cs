// The host's part: the scenes "Level" and "Title" built in code as the Unity scenes hold them, and the
// lines of input that drive them. Art and sounds are blank placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cinemachine;
using CreativeSpore.SuperTilemapEditor;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Props;

/// <summary>
/// Register must run before Host.LoadScene can find either builder by name. Play then drives
/// whichever scene is loaded.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Host.RegisterScene("Level", BuildLevel);
        Host.RegisterScene("Title", BuildTitle);
    }

    public static Level FirstLevel()
    {
        // The counts are strings and match what BuildLevel places: three coins, one enemy (the
        // Walker) and no burgers.
        Level level = ScriptableObject.CreateInstance<Level>();
        level.worldNumber = "1";
        level.levelNumber = "1";
        level.levelName = "Green Hills";
        level.editorName = "1-1";
        level.levelID = "W1L1";
        level.coinCount = "3";
        level.burgerCount = "0";
        level.enemyCount = "1";
        level.averageTime = "1:30";
        return level;
    }

    static void BuildLevel()
    {
        GameManagerScript manager = Make("GameManager").AddComponent<GameManagerScript>();
        Make("LevelInfo").AddComponent<LevelInfo>().level = FirstLevel();
        // The camera sits at z -10 and is found through its MainCamera tag by Camera.main. CMCam
        // then moves it onto the player each LateUpdate while keeping that z.
        Make("Main Camera", null, 0, 0, "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        Make("WipeImage", Make("ScreenWipe")).AddComponent<Animator>();

        GameObject card = Make("LevelTitle");
        Text("Text", card).gameObject.AddComponent<Animator>();
        card.AddComponent<DisplayLevelTitle>().displayTime = 1;

        GameObject hud = Make("HUD");
        Text("GoldDisplay", hud).gameObject.AddComponent<GoldDisplay>();
        GameObject icon = Make("ItemIcon", hud);
        icon.AddComponent<Image>();
        icon.AddComponent<DisplayItemGraphic>();

        manager.pauseBGAnim = Make("PauseBG").AddComponent<Animator>();
        GameObject pausePanel = Make("PauseMenuPanel");
        manager.pauseAnim = pausePanel.AddComponent<Animator>();
        Menu(pausePanel, "Resume", "Quit");

        Make("LevelEndBG").AddComponent<Animator>();
        GameObject endPanel = Make("LevelEndPanel");
        PostLevelScreen results = endPanel.AddComponent<PostLevelScreen>();
        results.headerAnim = Make("Header", endPanel).AddComponent<Animator>();
        GameObject grid = Make("StatsGrid", endPanel);
        results.statAnim = grid.AddComponent<Animator>();
        // Builds one panel per stat, each with a StatText whose RainbowText starts disabled and a
        // StatTextBG. The gradient runs red at 0, green at 0.5 and blue at 1.
        foreach (string stat in new[] { "Coin", "Burger", "Enemy", "Time" })
        {
            GameObject panel = Make(stat + "StatPanel", grid);
            RainbowText rainbow = Text("StatText", panel).gameObject.AddComponent<RainbowText>();
            rainbow.enabled = false;
            rainbow.duration = 1;
            rainbow.colorGradient = new Gradient { colorKeys = new[] { new GradientColorKey(Color.red, 0), new GradientColorKey(new Color(0, 1, 0), 0.5f), new GradientColorKey(Color.blue, 1) } };
            Text("StatTextBG", panel);
        }
        results.optionAnim = Menu(endPanel, "Continue").gameObject.AddComponent<Animator>();
        // LevelEndController.isActive starts false, so Fire does nothing here until something
        // switches it on; after that it saves and loads Title.
        Make("ContinueController").AddComponent<LevelEndController>().sceneToLoad = "Title";

        // The capsule's foot, 0.5 below y 0.5, lands at y 0, the top of the first Ground.
        GameObject player = Player(0, 0.5f);
        Make("CMCam").AddComponent<CinemachineVirtualCamera>().Follow = player.transform;

        // The grounds span x -20..20 and 23..44, leaving x 20..23 open. The Ledge spans 12..16,
        // with its top at 1.
        Ground("Ground", -20, 20, 0);
        Ground("Ledge", 12, 16, 1);
        Ground("Ground", 23, 44, 0);
        // Six cells, x 0 to 2 by y 0 to 1, on the Diggable layer that the pickaxe masks.
        STETilemap diggable = Make("DiggableTilemap", null, 20, -2, "Ground", "Diggable").AddComponent<STETilemap>();
        for (int x = 0; x < 3; x++)
        {
            diggable.cells.Add((x, 0));
            diggable.cells.Add((x, 1));
        }
        // Must come after both Player and the tilemap exist. Find only looks at direct children,
        // and PickaxeSpot is one.
        player.transform.Find("PickaxeSpot").GetComponent<PickaxeBehaviour>().diggableTilemap = diggable;
        Coin(3, 0.5f);
        Coin(5, 0.5f);
        Coin(7, 0.5f);
        // A 0.8 box at y 0.4 has its bottom at 0. The door at x 38 stands on the second ground.
        Walker(30, 0.4f);
        Door(38);
    }

    static void BuildTitle()
    {
        Make("Main Camera", null, 0, 0, "MainCamera").AddComponent<Camera>();
        Animator wipe = Make("WipeImage", Make("ScreenWipe")).AddComponent<Animator>();
        GameObject title = Make("Title");
        TitleController controller = Make("TitleController").AddComponent<TitleController>();
        controller.titleAnim = title.AddComponent<Animator>();
        controller.guiController = Menu(title, "Start", "Options", "Quit");
        controller.wipeAnim = wipe;
        controller.confirmSound = Clip("confirm");

        // Built without Make, so it has no parent and keeps the default tag and layer, and it
        // starts with a RectTransform and an Animator. gravityScale 0 keeps it from falling.
        GameObject walker = new GameObject("TitlePlayer", typeof(RectTransform), typeof(Animator));
        walker.transform.localPosition = new Vector3(-900, -300, 0);
        Body(walker).gravityScale = 0;
        TitlePlayer titlePlayer = walker.AddComponent<TitlePlayer>();
        titlePlayer.walkSpeed = 300;
        titlePlayer.duration = 2;

        GameObject mapPanel = Make("MapPanel");
        controller.mapPanelAnim = mapPanel.AddComponent<Animator>();
        LevelManager details = Make("LevelDetails", mapPanel).AddComponent<LevelManager>();
        details.coinText = Text("CoinText", details.gameObject);
        details.burgerText = Text("BurgerText", details.gameObject);
        details.enemyText = Text("EnemyText", details.gameObject);
        details.timeText = Text("TimeText", details.gameObject);
        MapInfoDisplay info = Make("MapInfoDisplay", mapPanel).AddComponent<MapInfoDisplay>();
        info.worldTMP = Text("WorldText", info.gameObject);
        info.levelTMP = Text("LevelText", info.gameObject);
        info.levelManager = details;
        // The panel is filled first and deactivated last, so its components exist but stay
        // inactive until switched on; Map below is handled the same way.
        mapPanel.SetActive(false);

        GameObject map = Make("Map");
        controller.mapAnim = map.AddComponent<Animator>();
        GameObject mapPlayer = Make("MapPlayer", map);
        Body(mapPlayer).gravityScale = 0;
        Sprite(mapPlayer);
        MapPlayerMovement movement = mapPlayer.AddComponent<MapPlayerMovement>();
        movement.moveSpeed = 2;
        movement.footstepSounds = new[] { Clip("step1"), Clip("step2") };
        movement.footStepRate = 0.3f;
        map.SetActive(false);
    }

    /// <summary>
    /// Plays one line, "frames [Axis=value]... [Button]...": axes held for its frames, buttons pressed
    /// on the first, a frame being 1/60 s. Gives what the screen would show.
    /// </summary>
    public static string Play(string line)
    {
        // Splitting drops empty words, so extra spaces do no harm. Each later word with exactly
        // one "=" becomes an axis, and any other word becomes a button. "30 Horizontal=1 Jump"
        // holds Horizontal at 1 for 30 frames and presses Jump on the first.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Dictionary<string, float> axes = new Dictionary<string, float>();
        List<string> buttons = new List<string>();
        foreach (string word in words.Skip(1))
        {
            string[] parts = word.Split('=');
            if (parts.Length == 2)
            {
                axes[parts[0]] = float.Parse(parts[1], CultureInfo.InvariantCulture);
            }
            else
            {
                buttons.Add(word);
            }
        }
        // Cleared before stepping, so the sounds shown are only this line's.
        AudioSource.heard.Clear();
        // An empty line gives zero frames: nothing steps and the current screen is returned.
        int frames = words.Length > 0 ? int.Parse(words[0]) : 0;
        // Stops early once Application.Quit has set quitting.
        for (int i = 0; i < frames && !Application.quitting; i++)
        {
            // The same axes dictionary goes to every frame. Buttons go only to frame 0; later
            // frames get an empty list.
            Host.Step(axes, i == 0 ? buttons : new List<string>());
        }
        return Screen();
    }

    /// <summary>
    /// The time, the player's position, each active text as name=text, and the sounds heard.
    /// </summary>
    public static string Screen()
    {
        // Time is shown to two decimals with an "s", such as "1.50s". All parts are joined with
        // two spaces.
        List<string> parts = new List<string> { Time.time.ToString("0.00", CultureInfo.InvariantCulture) + "s" };
        // Found by name. Title has no Player object, so its screen leaves the position out.
        GameObject player = GameObject.Find("Player");
        if (player != null)
        {
            parts.Add("Player" + player.transform.position);
        }
        // Only non-empty texts are listed, each prefixed with its parent's name. A Text under
        // LevelTitle appears as "LevelTitle/Text=…", while a root-level text gets no prefix.
        foreach (TextMeshProUGUI text in UnityEngine.Object.FindObjectsOfType<TextMeshProUGUI>())
        {
            if (text.text != "")
            {
                parts.Add((text.transform.parent == null ? "" : text.transform.parent.gameObject.name + "/") + text.gameObject.name + "=" + text.text);
            }
        }
        if (AudioSource.heard.Count > 0)
        {
            parts.Add("sounds: " + string.Join(" ", AudioSource.heard));
        }
        return string.Join("  ", parts);
    }
}
