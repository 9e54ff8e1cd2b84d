// The start: a console host that does Unity's part. It builds each scene's objects (build order Home 0,
// MainPlay 1, Level 2, Loading 3, LeaderBoard 4), runs frames, and takes a player's typed commands.
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Wait steps time in slices of this length: Wait(0.05) runs one frame of 1/30 s and then one
    /// of about 0.0167 s.
    /// </summary>
    const float frameTime = 1f / 30f;
    // The buttons of the scene, each with the handler the scene wires to it.
    public static Dictionary<string, System.Action> buttons = new Dictionary<string, System.Action>();

    static void Main()
    {
        Start();
        Stopwatch clock = Stopwatch.StartNew();
        string line;
        // Engine.quit is tested before the next ReadLine, so a command that sets it ends the loop
        // without waiting for more input; end of input or a trimmed "quit" also ends it.
        while (!Engine.quit && (line = System.Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // The wall-clock time spent waiting for the typed line is replayed as frames first, so
            // game timers advance by real time between commands.
            Wait((float)clock.Elapsed.TotalSeconds);
            Command(line);
            // The clock restarts after the command, so time spent running the command is not
            // replayed again as waiting time.
            clock.Restart();
        }
    }

    // A new start of the game: nothing of an earlier run is kept; Home opens.
    public static void Start()
    {
        // Screen looks up its header by Application.loadedLevel in this array, so each entry's
        // position must equal that scene's build index.
        Engine.scenes = new (string, System.Action)[] { ("Home", Home), ("MainPlay", MainPlay), ("Level", Level), ("Loading", Loading), ("LeaderBoard", LeaderBoard) };
        // Each test's constructor also calls Start, so quit and the kept flags are reset here
        // before Home is loaded.
        Engine.objects.ForEach(o => o.kept = false);
        Engine.quit = false;
        Application.LoadLevel("Home");
        // An empty line matches no command and prints no usage text, so this only runs the frames
        // until Home has loaded and then prints its first screen.
        Command("");
    }

    public static void Wait(float seconds)
    {
        for (; seconds > 0f; seconds -= frameTime)
        {
            Engine.Frame(System.Math.Min(seconds, frameTime));
        }
    }

    // Runs one command, a frame and any scene load it asks for, then prints the screen.
    public static void Command(string line)
    {
        // Extra spaces are dropped, so "click  Play" still has exactly two words.
        string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length == 0 ? "" : words[0];
        // Only the first matching branch runs; an unknown button name, unparsable numbers (for
        // example "tap 1O 20") or "wait x" all fall through to the usage text.
        if (command == "click" && words.Length == 2 && buttons.ContainsKey(words[1])) buttons[words[1]]();
        else if (command == "tap" && words.Length == 3 && float.TryParse(words[1], out float x) && float.TryParse(words[2], out float y)) Engine.Tap(x, y);
        else if (command == "key" && words.Length == 2 && words[1] == "escape") Engine.Press(KeyCode.Escape);
        else if (command == "wait" && words.Length == 2 && float.TryParse(words[1], out float seconds)) Wait(seconds);
        else if (command != "") System.Console.WriteLine("commands: click NAME, tap X Y, key escape, wait S, quit");
        // At least one frame always runs, and frames keep running while Engine.loading is set, so
        // any load the command started has finished before the screen is printed.
        do
        {
            Engine.Frame(frameTime);
        }
        while (Engine.loading != null);
        System.Console.Write(Screen());
    }

    /// <summary>
    /// Text lines depend on each object's components; coordinates are Camera.main's screen
    /// projection truncated to int, in the form that "tap X Y" accepts.
    /// </summary>
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder("== " + Engine.scenes[Application.loadedLevel].name + " ==\n");
        foreach (GameObject o in Engine.objects)
        {
            if (!o.activeInHierarchy) continue;
            Vector3 p = Camera.main.WorldToScreenPoint(o.transform.position);
            string at = (int)p.x + " " + (int)p.y;
            Text text = o.GetComponent<Text>();
            Toggle toggle = o.GetComponent<Toggle>();
            Image image = o.GetComponent<Image>();
            if (text != null) screen.Append(o.name + ": " + text.text + "\n");
            // A disabled Toggle is shown with "(disabled)"; the scene's Toggle button does nothing
            // in that state.
            if (toggle != null) screen.Append("Toggle isOn: " + toggle.isOn + (toggle.enabled ? "\n" : " (disabled)\n"));
            if (image != null && image.enabled) screen.Append("panel " + o.name + " open\n");
            // This assumes MusicOnPlay carries an AudioSource, which Home adds.
            if (o.name == "MusicOnPlay") screen.Append("music " + (o.GetComponent<AudioSource>().mute ? "muted\n" : "playing\n"));
            // This assumes the Frog-tagged object carries an Animator, which MainPlay adds.
            if (o.tag == "Frog") screen.Append("Frog at " + at + (o.GetComponent<Animator>().GetBool("OnWater") ? " in the water\n" : "\n"));
            // Only objects with a Collider2D whose projected point lies on screen, bounds
            // included, are listed as tap targets.
            if (o.GetComponent<Collider2D>() != null && p.x >= 0 && p.x <= UnityEngine.Screen.width && p.y >= 0 && p.y <= UnityEngine.Screen.height)
            {
                screen.Append("tap " + at + ": " + o.name + " [" + o.tag + "]\n");
            }
        }
        return screen.Append("buttons: " + string.Join(" ", buttons.Keys) + "\n").ToString();
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to the parent; without a
    /// parent they are world coordinates.
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged", float x = 0f, float y = 0f, Transform parent = null)
    {
        GameObject o = new GameObject(name);
        o.tag = tag;
        if (parent != null) o.transform.parent = parent;
        o.transform.localPosition = new Vector3(x, y, 0f);
        return o;
    }

    static Text Label(string name, string text, Transform parent = null)
    {
        Text label = Make(name, "Untagged", 0f, 0f, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    // Seven empty texts, NAME1 to NAME7.
    static Text[] Labels(string name)
    {
        // Seven labels match the seven stored ranks per mode, so LeaderBoard prints
        // Classic1..Classic7 and Time1..Time7.
        Text[] labels = new Text[7];
        for (int i = 0; i < labels.Length; i++)
        {
            labels[i] = Label(name + (i + 1), "");
        }
        return labels;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    // What every scene holds: the camera (a child of LocalPos), a Canvas and a ControllManager.
    static ControllManager Common()
    {
        // The handlers of the previous scene's objects are dropped, so they can no longer be
        // clicked.
        buttons.Clear();
        // Because the camera is a child of LocalPos, moving LocalPos moves the view; the jump test
        // expects LocalPos at y 2.5 after one jump.
        GameObject camera = Make("Main Camera", "MainCamera", 0f, 0f, Make("LocalPos", "LocalPos").transform);
        camera.AddComponent<Camera>();
        Make("Canvas").AddComponent<Canvas>().gameObject.AddComponent<GetCamera>();
        GameObject controll = Make("ControllManager");
        controll.AddComponent<AudioSource>();
        ControllManager manager = controll.AddComponent<ControllManager>();
        manager.soundEffect = Clip("click");
        manager.androidPackage = "com.frog.river";
        return manager;
    }

    static void Home()
    {
        ControllManager manager = Common();
        buttons["Play"] = manager.Play;
        buttons["LeaderBoard"] = manager.LeaderBoard;
        buttons["Rate"] = manager.Rate;
        Make("MusicOnPlay").AddComponent<AudioSource>();
        Make("GameCenter").AddComponent<GameCenter>();
        Make("Admob").AddComponent<ShowAdmobBanner>();
        GameObject background = Make("Background");
        // The sprite bounds are 4.8 by 8 units; HomeOpens expects ResizeImage to scale the width
        // to 6.
        background.AddComponent<SpriteRenderer>().sprite = new Sprite { texture = new Texture2D(), bounds = new Bounds { size = new Vector3(4.8f, 8f, 0f) } };
        background.AddComponent<ResizeImage>();
        GameObject toggle = Make("Toggle");
        Toggle sound = toggle.AddComponent<Toggle>();
        SoundManager soundManager = toggle.AddComponent<SoundManager>();
        // The state is flipped before Sound runs, so Sound sees the new value: the first click
        // makes isOn True, the music is muted, and soundKey becomes 0.
        buttons["Toggle"] = () =>
        {
            if (!sound.enabled) return;
            sound.isOn = !sound.isOn;
            soundManager.Sound();
        };
    }

    static void Level()
    {
        ControllManager manager = Common();
        buttons["Classic"] = manager.Classic;
        buttons["TimeTrial"] = manager.TimeTrial;
    }

    static void Loading()
    {
        Common();
        // global:: is required because the method Host.Loading hides the Loading type inside this
        // class.
        Make("Loading").AddComponent<global::Loading>();
    }

    static void LeaderBoard()
    {
        ControllManager manager = Common();
        buttons["Menu"] = manager.Menu;
        LeaderBoardLocal board = Make("LeaderBoardLocal").AddComponent<LeaderBoardLocal>();
        board.classicText = Labels("Classic");
        board.timeTrialText = Labels("Time");
    }

    // A row of three pad positions 1.8 apart, each pad chosen by its LeafManager.
    static LeafManager Row(GameObject[] pads, float y)
    {
        GameObject row = Make("Leaves", "Untagged", 0f, y);
        LeafManager leaves = row.AddComponent<LeafManager>();
        leaves.leaf = pads;
        leaves.PosOfLeaf = new GameObject[] { Make("Pos", "Untagged", -1.8f, 0f, row.transform), Make("Pos", "Untagged", 0f, 0f, row.transform), Make("Pos", "Untagged", 1.8f, 0f, row.transform) };
        return leaves;
    }

    // A panel that opens when its Image is enabled and its content is scaled up from nothing.
    static Transform Panel(string parentTag, string tag)
    {
        // The outer object carries both name and tag, and Screen prints it, for example "panel
        // PanelParentWin open", once its Image is enabled.
        GameObject parent = Make(parentTag, parentTag);
        parent.AddComponent<Image>().enabled = false;
        GameObject panel = Make(tag, tag, 0f, 0f, parent.transform);
        // The win test expects PanelUIWin at scale 1 within 1.5 s after opening.
        panel.transform.localScale = new Vector3(0f, 0f, 0f);
        return panel.transform;
    }

    static void MainPlay()
    {
        ControllManager manager = Common();
        Make("Constants").AddComponent<Constant>();
        Make("Frog", "Frog", 0f, -3.75f).AddComponent<Animator>();
        // Index 0 is the plain pad; the tests treat LaRong, XoayNuoc and LaRach as hazards that
        // end the game.
        string[] tags = { "Untagged", "LaRach", "LaAnThit", "XoayNuoc", "LaRong" };
        GameObject[] pads = new GameObject[tags.Length];
        for (int i = 0; i < tags.Length; i++)
        {
            pads[i] = Engine.Prefab(Make(i == 0 ? "Leaf" : tags[i], tags[i]));
            pads[i].AddComponent<Collider2D>().size = new Vector2(1.2f, 1.2f);
            pads[i].AddComponent<OnLeafEvent>().soundEffect = Clip("jump");
            pads[i].AddComponent<AudioSource>();
            // Left disabled; the LaRach test expects this Animator to be enabled once the frog
            // lands on it.
            pads[i].AddComponent<Animator>().enabled = false;
        }
        Make("Spawner", "Spawner").AddComponent<SpawnerLeaf>().leaf = Engine.Prefab(Row(pads, 0f).gameObject);
        // This makes rows at y -3.75, -1.25, 1.25 and 3.75; only the first, level with the frog,
        // is the start row.
        for (int i = 0; i < 4; i++)
        {
            Row(pads, -3.75f + 2.5f * i).isLeafStart = i == 0;
        }
        Label("Tap", "Tap the lily pad above the frog");
        // The finish starts far above the rows; the TimeTrial test expects it to sit 0.8 above
        // spawnerYPos once it is reached.
        GameObject finish = Make("FinishGround", "Untagged", 0f, 100f);
        finish.AddComponent<Collider2D>().size = new Vector2(4.8f, 0.4f);
        finish.AddComponent<OnFinishLeaf>();
        Transform over = Panel("PanelParent", "PanelUI");
        Transform win = Panel("PanelParentWin", "PanelUIWin");
        GameObject game = Make("GameManager");
        game.AddComponent<AudioSource>();
        GameManager gameManager = game.AddComponent<GameManager>();
        gameManager.isMainPlay = true;
        gameManager.mainPlayClip = Clip("river");
        gameManager.posOfLeft = new GameObject[0];
        gameManager.timeUI = Label("Time", "");
        gameManager.uiScoreOver = Label("ScoreOver", "", over);
        gameManager.uiScoreWin = Label("ScoreWin", "", win);
        gameManager.uiNewScore = Label("NewBest", "New best!", win).gameObject;
        // Hidden until a run sets a new best.
        gameManager.uiNewScore.SetActive(false);
        buttons["Retry"] = gameManager.Retry;
        buttons["Menu"] = manager.Menu;
    }
}
