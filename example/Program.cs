// The host's part that the engine's scene files would do: builds scenes 0-4, turns typed lines into
// key and mouse input for the stand-in's frame loop, and prints what the screen would show.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        // Start leaves scene 0 built before the first line is read; the loop ends at end of input
        // or after Application.Quit.
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Command(line);
    }

    // Registers the scenes and loads the main menu.
    public static void Start()
    {
        // Typed numbers are parsed, and the status line is formatted, with a dot for decimals
        // whatever the machine's culture.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.quit = false;
        // Indexed by scene number: 0 is the menu, 1 the maze, and 2 to 4 the same end menu, which
        // the tests reach by dying, breaking the neck and reaching the exit.
        Action[] builders = { Menu, Maze, End, End, End };
        for (int n = 0; n < builders.Length; n++)
        {
            // Without this copy every lambda would share n, which is 5 after the loop, and
            // builders[5] would throw.
            int number = n;
            Engine.scenes[n] = () => { Console.WriteLine("scene " + number + " loads"); builders[number](); };
        }
        // LoadScene only marks scene 0 pending; the frame that Run plays builds it and calls its
        // scripts' Start.
        SceneManager.LoadScene(0);
        Run(1, new string[0], 0, 0);
    }

    // "N [key ...] [mouse DX DY]", "click NAME [NUMBER]" or "map"; then one status line.
    public static void Command(string line)
    {
        // "60 w leftshift mouse 90 0" gives m = 3: 60 frames with w and leftshift held and the
        // mouse moving 90 by 0 in each of them.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        int m = Array.IndexOf(w, "mouse");
        // A mouse with fewer than two numbers after it fails the m + 2 test and gets the usage
        // text; click arguments go through float.Parse, so a word there throws.
        if (w[0] == "map") Map();
        else if (w[0] == "click" && w.Length > 1) Click(w[1], w.Skip(2).Select(a => (object)float.Parse(a)).ToArray());
        else if (int.TryParse(w[0], out int n) && (m < 0 || m + 2 < w.Length))
            Run(n, w.Skip(1).TakeWhile(k => k != "mouse").ToArray(), m < 0 ? 0 : float.Parse(w[m + 1]), m < 0 ? 0 : float.Parse(w[m + 2]));
        else Console.WriteLine("? N [w a s d space leftshift leftcontrol mouse0 1-6 h] [mouse DX DY] | click NAME [NUMBER] | map");
        Console.WriteLine(Status());
    }

    static void Run(int frames, string[] keys, float dx, float dy)
    {
        for (int i = 0; i < frames && !Engine.quit; i++)
        {
            // Set turns the last frame's keys into the 'before' set, so a key held through a run
            // is down only in its first frame; pressing it again needs a line without it in
            // between.
            Input.Set(keys, dx, dy);
            Engine.Frame();
        }
    }

    // As the engine's buttons and slider would: the loaded scene's scripts that have the public
    // method get the call, then a frame runs with no key held.
    static void Click(string name, object[] args)
    {
        // Only scripts on live objects of the loaded scene are searched, and DeclaredOnly skips
        // methods that a script inherits.
        foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
        {
            MethodInfo m = b.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            // Every script with a match is called; a name that no script has still runs the frame.
            if (m != null && m.GetParameters().Length == args.Length) m.Invoke(b, args);
        }
        // This frame builds any scene the call asked for, so the status printed next shows its
        // number.
        Run(1, new string[0], 0, 0);
    }

    static string Status()
    {
        string s = "scene " + Engine.scene + (Engine.quit ? ", quit" : Cursor.visible ? ", cursor shown" : ", cursor hidden");
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        // Details are added only in the maze while a live object is tagged Player; the prefab
        // built in Maze is not live.
        if (Engine.scene != 1 || player == null) return s;
        PlayerUItext hud = Object.FindObjectsOfType<PlayerUItext>()[0];
        // Each name is sought under the HUD, the Equipment and the Camera; misses give null and
        // drop out, and only active finds are listed.
        var shown = new[] { hud.transform, player.transform.Find("Equipment"), player.transform.Find("Camera") }
            .SelectMany(t => new[] { "CrossHair", "MiddleDot", "Flashlight", "TaserGun", "Firecracker", "Spotlight" }.Select(t.Find))
            .Where(t => t != null && t.gameObject.activeSelf).Select(t => t.gameObject.name);
        return s + string.Format(" | player {0} facing {1:0} pitch {2:0} noise {3} | {4} | {5} | {6} | {7} | {8} | bars {9:0.00} {10:0.00} | item {11}, shows {12} | enemy {13}",
            player.transform.position, player.transform.eulerAngles.y, player.transform.Find("Camera").localEulerAngles.x, player.GetComponent<Noise>().noise,
            hud.Oxygen.text, hud.Health.text, hud.Noise.text.Replace("\n    ", ""), hud.OxygenDrop.text, hud.State.text, hud.OxygenBar.fillAmount,
            hud.HealthBar.fillAmount, Items.activeItem, string.Join(" ", shown), Object.FindObjectsOfType<EasyEnemy>()[0].transform.position);
    }

    // The maze from above, a row of the grid a line: # wall, . floor, b branch, P player, E enemy, X exit.
    static void Map()
    {
        if (Engine.scene != 1) return;
        Maze maze = MazeGenerator.maze;
        char[,] cells = new char[maze.h, maze.w];
        for (int i = 0; i < maze.h; i++)
            for (int j = 0; j < maze.w; j++) cells[i, j] = maze.get_at(i, j) ? '#' : '.';
        cells[maze.h - 1, maze.w - 2] = 'X';
        foreach (branch_sound b in Object.FindObjectsOfType<branch_sound>())
            if (b.transform.position.y > 0) Mark(cells, b.transform.position, 'b');
        Mark(cells, Object.FindObjectsOfType<EasyEnemy>()[0].transform.position, 'E');
        Mark(cells, GameObject.FindGameObjectWithTag("Player").transform.position, 'P');
        for (int i = 0; i < maze.h; i++)
            Console.WriteLine(new string(Enumerable.Range(0, maze.w).Select(j => cells[i, j]).ToArray()));
    }

    static void Mark(char[,] cells, Vector3 p, char c)
    {
        // World x gives the row and z the column, at three units a cell: (3, 1, 8) lands on row 1,
        // column round(2.67) = 3. Halves round to even, so 4.5 gives 4.
        int i = (int)Math.Round(p.x / 3), j = (int)Math.Round(p.z / 3);
        if (i >= 0 && j >= 0 && i < cells.GetLength(0) && j < cells.GetLength(1)) cells[i, j] = c;
    }

    static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        if (parent != null) g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    static GameObject Prefab(string name, bool trigger = false)
    {
        GameObject g = Make(name);
        // Copy does not carry isPrefab, so clones are live while this original and its children
        // stay out of finds.
        g.isPrefab = true;
        // Triggers are passed over by Physics.Raycast and reported to a CharacterController that
        // moves into them.
        g.AddComponent<Collider>().isTrigger = trigger;
        return g;
    }

    // A clip named after each AudioClip field of the script.
    static void Clips(MonoBehaviour script)
    {
        // GetFields with no flags sees public fields only; each clip's name, such as menu_theme,
        // is what the sound lines print.
        foreach (FieldInfo f in script.GetType().GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            f.SetValue(script, new AudioClip { name = f.Name });
    }

    static void Menu()
    {
        GameObject menu = Make("MainMenu");
        menu.AddComponent<MainMenu>().sensitivity = 1;
        Clips(menu.AddComponent<menu_theme_play>());
        menu.AddComponent<AudioSource>();
        menu.AddComponent<AudioSource>();
    }

    static void Maze()
    {
        GameObject audio = Make("AudioPlayer", "AudioPlayer");
        Clips(audio.AddComponent<Sounds>());
        for (int i = 0; i < 5; i++) audio.AddComponent<AudioSource>();

        GameObject init = Make("InitialScripts", "InitialScripts");
        init.AddComponent<MazeGenerator>();
        MazeDrawer drawer = init.AddComponent<MazeDrawer>();
        init.AddComponent<SoundTracker>();
        PlayerSpawner spawner = init.AddComponent<PlayerSpawner>();
        drawer.wall = Prefab("wall");
        drawer.floor = Prefab("floor");
        drawer.branch = Prefab("branch", true);
        drawer.branch.transform.localScale = new Vector3(1, 0.3f, 1);
        drawer.branch.AddComponent<branch_sound>();

        GameObject player = Make("Player", "Player");
        // As a prefab, the player and its children stay out of the scene; Instantiate points a
        // clone's Movement.camera at the clone's own camera, because that camera is part of the
        // original.
        player.isPrefab = true;
        Movement movement = player.AddComponent<Movement>();
        player.AddComponent<Player_Stats>();
        Items items = player.AddComponent<Items>();
        player.AddComponent<Noise>();
        player.AddComponent<CameraBreathEffect>();
        player.AddComponent<CharacterController>();
        movement.camera = Make("Camera", "FPScam", player);
        movement.camera.transform.localPosition = new Vector3(0, 0.6f, 0);
        Make("Spotlight", parent: movement.camera, active: false);
        GameObject equipment = Make("Equipment", parent: player);
        foreach (string n in new[] { "Flashlight", "TaserGun", "Firecracker" }) Make(n, parent: equipment, active: false);
        // The firecracker is a prefab root of its own, outside the player, so a player clone's
        // firec still refers to it.
        items.firec = Make("firecracker");
        items.firec.isPrefab = true;
        items.firec.AddComponent<Rigidbody>();
        spawner.player = player;

        GameObject enemy = Make("Enemy");
        enemy.AddComponent<EasyEnemy>();
        enemy.AddComponent<Collider>();
        enemy.transform.position = new Vector3(57, 1.9f, 57);

        GameObject exit = Make("Exit");
        exit.AddComponent<Victory>();
        exit.AddComponent<Collider>().isTrigger = true;
        // The trigger box spans 118.5 to 121.5 in x and 115.5 to 118.5 in z.
        exit.transform.position = new Vector3(120, 0, 117);
        exit.transform.localScale = new Vector3(3, 3, 3);

        GameObject hud = Make("HUD");
        PlayerUItext ui = hud.AddComponent<PlayerUItext>();
        ui.Oxygen = hud.AddComponent<Text>();
        ui.Health = hud.AddComponent<Text>();
        ui.Noise = hud.AddComponent<Text>();
        ui.OxygenDrop = hud.AddComponent<Text>();
        ui.State = hud.AddComponent<Text>();
        ui.OxygenBar = hud.AddComponent<Image>();
        ui.HealthBar = hud.AddComponent<Image>();
        Make("CrossHair", parent: hud);
        Make("MiddleDot", parent: hud);
    }

    static void End() => Make("EndMenu").AddComponent<EndMenu>();
}
