// The start: it plays the engine's part. It builds the Menu and Game scenes as the editor's
// scenes would hold them, loads "Menu", then runs one typed command a line.
using System.Linq;
using ControlFreak2;
using UnityEngine;

public static class Example
{
    /// <summary>
    /// Reads standard input to its end and hands each line to Run. The engine advances only on a
    /// wait command, so nothing runs between the other commands.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while ((line = System.Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>
    /// Scene builders must be registered before LoadLevel. LoadLevel looks the name up in
    /// Engine.scenes and runs the builder at once, after dropping every object not marked kept. The
    /// tests call this after Engine.Reset to start on a fresh menu.
    /// </summary>
    public static void Start()
    {
        Engine.scenes["Menu"] = Menu;
        Engine.scenes["Game"] = Game;
        Application.LoadLevel("Menu");
    }

    /// <summary>
    /// Nothing here runs yet: Awake and Start come with the first Engine.Step.
    /// </summary>
    static void Menu()
    {
        new GameObject("Menu").AddComponent<MenuGL>().Bundle_Id = "com.example.catch";
        var gdpr = new GameObject("GDPR").AddComponent<GDPR>();
        // Engine.Set writes these by reflection, private fields included, the way serialized scene
        // values would be filled in.
        Engine.Set(gdpr, "_privacyUrl", "https://example.com/privacy");
        Engine.Set(gdpr, "_termsUrl", "https://example.com/terms");
        Engine.Set(gdpr, "_panelGdpr", new GameObject("PanelGdpr"));
        Engine.Set(gdpr, "_panelAds", new GameObject("PanelAds"));
        new GameObject("Ads").AddComponent<myAds>().AppKey = "example-app-key";
        var banner = new GameObject("Banner");
        // The Canvas sits on the same object as Banner, and the tests read its enabled flag to see
        // the banner.
        banner.AddComponent<Banner>().banner = banner.AddComponent<Canvas>();
    }

    static void Game()
    {
        // The floor is 121 by 121 solid blocks at y 0, with x and z from -60 to 60. Every other
        // cell reads as empty.
        var map = new GameObject("Map").AddComponent<Map>();
        for (int x = -60; x <= 60; x++)
        {
            for (int z = -60; z <= 60; z++)
            {
                map.SetBlock(x, 0, z, Block.Solid);
            }
        }
        // One block to hop over on each creature's way.
        map.SetBlock(0, 1, 25, Block.Solid);
        map.SetBlock(25, 1, 0, Block.Solid);
        map.SetBlock(0, 1, -25, Block.Solid);
        map.SetBlock(-25, 1, 0, Block.Solid);

        var gui = new GameObject("GUI");
        gui.AddComponent<GUIManager>();
        gui.AddComponent<GameGUI>();
        var camera = new GameObject("Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 1.5f, 0);
        camera.AddComponent<MouseLook>();

        // Engine.Prefab takes the ball out of Engine.objects, so it never runs, collides or shows
        // up in a search. Only the clones that Instantiate makes from it are live.
        var ball = Engine.Prefab(new GameObject("PokeBall") { tag = "PokeBall" });
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<Collider>().radius = 0.2f;
        ball.AddComponent<POkeBallImpulse>();
        var player = new GameObject("Player").AddComponent<PokeBallGo>();
        player.pokeball = ball;
        player.point_go = new GameObject("PointGo");
        player.point_go.transform.position = new Vector3(0, 1.5f, 0.5f);
        player.pokeball_off_on = new GameObject("BallIcon");
        new GameObject("Finish") { tag = "Finish" };

        // Four creatures stand ten units out, each facing away from the centre. Angle 90 turns
        // forward (0, 0, 1) into (1, 0, 0), so Creature90 starts at (10, 0.5, 0).
        foreach (float angle in new[] { 0f, 90f, 180f, -90f })
        {
            var creature = new GameObject("Creature" + angle);
            creature.transform.rotation = Quaternion.Euler(0, angle, 0);
            creature.transform.position = creature.transform.rotation * Vector3.forward * 10 + Vector3.up * 0.5f;
            creature.AddComponent<CharacterCollider>();
            creature.AddComponent<CharacterMotor>();
            creature.AddComponent<PokemonMove>();
            creature.AddComponent<PokemonCatch>();
            creature.AddComponent<Collider>().radius = 1.5f;
        }
    }

    public static void Run(string line)
    {
        // Empty entries are dropped, so extra spaces are harmless and a blank line gives no words,
        // which reaches case null. name is the second word, or an empty string.
        string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        string name = words.Length > 1 ? words[1] : "";
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "click":
                // A UI button: the public method on whatever object holds it.
                Component holder = Engine.objects.SelectMany(o => o.components).FirstOrDefault(c => c.GetType().GetMethod(name) != null);
                if (holder == null)
                {
                    System.Console.WriteLine("no object holds " + name);
                }
                else
                {
                    holder.GetType().GetMethod(name).Invoke(holder, null);
                }
                break;
            case "press":
                CF2Input.Press(name);
                break;
            case "hold":
                CF2Input.Hold(name);
                break;
            case "release":
                CF2Input.Release(name);
                break;
            case "mouse":
                // The second and third words are read directly, so a missing word or a non-number
                // throws rather than being reported.
                CF2Input.Mouse(float.Parse(words[1]), float.Parse(words[2]));
                break;
            case "wait":
                // Seconds become whole 1/60 s frames. wait 0.1 gives 6 steps and wait 2 gives 120,
                // while wait 0.005 rounds to 0 and steps nothing.
                for (int i = (int)System.Math.Round(float.Parse(name) * 60); i > 0; i--)
                {
                    Engine.Step(1 / 60f);
                }
                break;
            case "focus":
                Engine.Focus();
                break;
            case "load":
                Application.LoadLevel(name);
                break;
            case "show":
                Show();
                break;
            default:
                System.Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>
    /// Prints every object, inactive ones included, with any disabled behaviours. It then prints
    /// the clock and cursor state and the labels drawn by the last step's OnGUI.
    /// </summary>
    static void Show()
    {
        foreach (GameObject o in Engine.objects)
        {
            Transform t = o.transform;
            string off = string.Concat(o.components.OfType<Behaviour>().Where(b => !b.enabled).Select(b => ", " + b.GetType().Name + " disabled"));
            System.Console.WriteLine($"{o.name}: active {o.activeSelf}, position {t.position}, rotation {t.eulerAngles}, scale {t.localScale}{off}");
        }
        System.Console.WriteLine($"time {Time.time:0.00}, time scale {Time.timeScale}, cursor visible {CFCursor.visible}, locked {CFScreen.lockCursor}");
        foreach (string label in Engine.labels)
        {
            System.Console.WriteLine("label " + label);
        }
    }
}
