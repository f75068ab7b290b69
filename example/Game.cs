// The host, doing Unity's part: builds each scene as its scene file would, runs frames, takes typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    private const float FrameTime = 0.02f;
    /// <summary>
    /// Layer numbers for the floor and the player. Masks handed to scripts are 1 &lt;&lt; layer, so
    /// the ground mask is 64 and the player mask is 128.
    /// </summary>
    private const int GroundLayer = 6, PlayerLayer = 7;
    /// <summary>
    /// Build sets this whenever a scene loads, and Run clears it before each frame. Run therefore
    /// keeps going until a frame passes with no load, so a new scene gets its first Awake and Start
    /// before the report.
    /// </summary>
    private static bool built;

    public static void Main()
    {
        Console.WriteLine(Start());
        string line;
        // Stops at the end of input, or once a script has called Application.Quit, which only sets
        // Engine.quit.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Console.WriteLine(Handle(line));
        }
    }

    public static string Start()
    {
        // Static state lives on between runs in one process, since the tests call Start before
        // each case, so the time scale and the quit flag are reset here. The builder must be
        // hooked before Load calls it.
        Time.timeScale = 1f;
        Engine.quit = false;
        Engine.BuildScene = Build;
        Engine.Load(0);
        // Load has set built, yet Run(1) still gives exactly one frame: the flag is cleared inside
        // the loop, and the count is met after that frame.
        return Run(1);
    }

    // One typed command: its frames, then a report of what is on screen.
    public static string Handle(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.ElementAtOrDefault(0), name = words.ElementAtOrDefault(1);
        // number stays 0 when the third word is missing or is not an integer; only click uses it.
        int.TryParse(words.ElementAtOrDefault(2), out int number);
        // Matched by name or by tag, among active objects only, so a hidden panel can't be a
        // target.
        GameObject target = Engine.Objects.FirstOrDefault(o => o.name == name || o.tag == name);
        GameObject player = GameObject.Find("PlayerObj");
        switch (command)
        {
            // IsDefined is needed because TryParse also accepts a bare number that names no key.
            // The key is down for this frame and up for the next one, which Run(1) below supplies,
            // since Frame clears both sets at its end.
            case "key" when Enum.TryParse(name, out KeyCode key) && Enum.IsDefined(key):
                Engine.keysDown.Add(key);
                Engine.Frame(FrameTime);
                Engine.keysUp.Add(key);
                break;
            // Finds the first behaviour on an active object whose own type declares a public
            // instance method of that name, then sends the message to every behaviour on that
            // object. A method without parameters ignores number, and a null name becomes an empty
            // one because GetMethod throws on null.
            case "click" when Engine.Objects.SelectMany(o => o.GetComponents<MonoBehaviour>())
                .FirstOrDefault(b => b.GetType().GetMethod(name ?? "", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null) is MonoBehaviour button:
                button.gameObject.SendMessage(name, number);
                break;
            // Each side receives a Collision2D naming the other, standing in for a physical hit.
            // Outside scenes 1 and 4 there is no PlayerObj, so this falls to default.
            case "touch" when target != null && player != null:
                target.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = player });
                player.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = target });
                break;
            // Only losing focus is simulated; "focus on" is reported as unknown.
            case "focus" when name == "off":
                Engine.Objects.ForEach(o => o.SendMessage("OnApplicationFocus", false));
                break;
            case "select" when target != null:
                target.SendMessage("OnDrawGizmosSelected");
                break;
            // Seconds become frames, rounded and at least one: 0.5 gives 25 frames and 0.001 gives
            // 1. The invariant culture makes "0.5" parse whatever the machine's locale.
            case "wait" when float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                return Run(Math.Max(1, (int)Math.Round(seconds / FrameTime)));
            default:
                // Also reached by a known command whose when clause failed, and then no frame
                // runs.
                return "nothing here for: " + line;
        }
        // One frame so the command's effects show; a key command therefore costs two frames in
        // all.
        return Run(1);
    }

    // Runs frames (a newly loaded scene gets its first one too), then tells what is on screen.
    private static string Run(int frames)
    {
        // Runs the requested number of frames, then more while the last one loaded a scene. For
        // example, a frame that loads scene 1 makes Build set built, so one more frame runs in the
        // new scene.
        for (int i = 0; i < frames || built; i++)
        {
            built = false;
            Engine.Frame(FrameTime);
        }
        string report = "scene " + SceneManager.GetActiveScene().buildIndex;
        foreach (GameObject o in Engine.Objects)
        {
            // Legacy Text is read first, and TextMeshPro only when there is none.
            string text = o.GetComponent<Text>()?.text ?? o.GetComponent<TMP_Text>()?.text;
            if (text != null) report += " | " + o.name + " \"" + text + "\"";
            if (o.GetComponent<Image>() is Image image) report += " | " + o.name + " " + image.color;
            // 2D bodies report position and velocity. Other moving or followed objects report
            // position alone, and an object with neither shows only its text or colour.
            if (o.GetComponent<Rigidbody2D>() is Rigidbody2D rb) report += " | " + o.name + " " + o.transform.position + " v " + (Vector3)rb.velocity;
            else if (new Component[] { o.GetComponent<Rigidbody>(), o.GetComponent<NavMeshAgent>(), o.GetComponent<CameraFollow>(), o.GetComponent<Enemy>() }.Any(c => c != null)) report += " | " + o.name + " " + o.transform.position;
        }
        return report + (Engine.quit ? " | quit" : "");
    }

    // Scene n, as its scene file would hold it: the objects and their wired fields.
    private static void Build(int scene)
    {
        built = true;
        // Scene 0 is the one Start loads. Scenes 1 and 4 share one level layout, while 2 and 3
        // hold only UI.
        if (scene == 0)
        {
            // 50 wide and centred at y -1, so its top is at -0.5; it keeps layer 0 in this scene.
            Make("Floor", 0f, -1f, 50f).AddComponent<Collider2D>();
            GameObject runner = Make("Runner", -20f, 2f);
            Add<MenuAnimation>(runner, "rb", Body(runner, RigidbodyType2D.Dynamic));
            Add<Settings>(Make("Settings"), "settingsMenu", Panel("SettingsMenu", false).gameObject, "settingsButton", Panel("SettingsButton", true).gameObject,
                "saveTimeCheck", Make("SaveTimeCheck").AddComponent<TMP_Text>(), "saveDeathsCheck", Make("SaveDeathsCheck").AddComponent<TMP_Text>());
        }
        if (scene == 1 || scene == 4)
        {
            // Spans x from -10 to 40 with its top at -0.5, on the ground layer so that masks built
            // from GroundLayer find it.
            Make("Floor", 15f, -1f, 50f).AddComponent<Collider2D>().gameObject.layer = GroundLayer;
            GameObject player = Make("PlayerObj", 0f, 0f);
            player.tag = "Player";
            player.layer = PlayerLayer;
            player.AddComponent<Collider2D>();
            // Created at world (0, -0.5) before it has a parent. With the player at the origin,
            // that same offset becomes its local one, so it rides half a unit below the player's
            // centre.
            Transform groundCheck = Make("GroundCheck", 0f, -0.5f).transform;
            groundCheck.parent = player.transform;
            // The mask goes through LayerMask's implicit int conversion: 1 << 6 is 64.
            Add<PlayerMovement>(player, "rb", Body(player, RigidbodyType2D.Dynamic), "groundCheck", groundCheck, "groundLayer", (LayerMask)(1 << GroundLayer));
            GameObject camera = Make("Main Camera");
            // A z of -10 puts the camera ten units behind the plane the objects sit on.
            camera.transform.position = new Vector3(0f, 0f, -10f);
            Add<CameraFollow>(camera, "target", player.transform);
            // Markers named after their own tags, so touch finds them by either; each is a unit
            // box at the origin.
            foreach (string tag in new[] { "Death", "Win", "Stop", "Up" }) Make(tag).tag = tag;
            GameObject timer = Make("Timer");
            Add<PauseMenu>(timer, "pauseMenu", Panel("PauseMenu", false).gameObject);
            Text deaths = Make("DeathsText").AddComponent<Text>(), time = Make("TimeText").AddComponent<Text>();
            // Scene 4 puts Death1 and Level1Timer on the same objects and adds an unlock point at
            // x 30, then returns before the platform and enemies are made.
            if (scene == 4)
            {
                Add<Death1>(player, "deaths", deaths);
                Add<Level1Timer>(timer, "disvar", time);
                Make("Level1Unlock", 30f, 0f).AddComponent<level1Unlock>();
                return;
            }
            Add<Death>(player, "deaths", deaths);
            Add<Timer>(timer, "disvar", time);
            // 3 by 0.5 at (50, 3). It is kinematic, so the physics step applies no gravity until a
            // script makes it dynamic.
            GameObject platform = Make("FallingPlatform", 50f, 3f, 3f, 0.5f);
            Add<FallingPlatforms>(platform, "rb", Body(platform, RigidbodyType2D.Kinematic));
            GameObject enemy = Make("Enemy", 5f, 0f);
            Add<Enemy>(enemy, "EnemyObject", enemy);
            // A template for the AI to copy, parked 20 units below; its copies are named
            // Projectile(Clone).
            GameObject projectile = Make("Projectile", 0f, -20f);
            projectile.AddComponent<Rigidbody>();
            GameObject enemyAi = Make("EnemyAI", 15f, 0f);
            // Default speed is 3.5 units a second, walked in a straight line by the physics step.
            enemyAi.AddComponent<NavMeshAgent>();
            // Masks as above: ground 64, player 128. Sight 10 and attack 4 are the radii the tests
            // read back from the gizmos.
            Add<EnemyAiTutorial>(enemyAi, "whatIsGround", (LayerMask)(1 << GroundLayer), "whatIsPlayer", (LayerMask)(1 << PlayerLayer), "health", 3f,
                "walkPointRange", 3f, "timeBetweenAttacks", 1f, "projectile", projectile, "sightRange", 10f, "attackRange", 4f);
        }
        if (scene == 2)
        {
            Add<DisplayScores>(Make("Scores"), "deaths", Make("DeathsText").AddComponent<Text>(), "timer", Make("TimeText").AddComponent<Text>());
            Make("Win").AddComponent<Win>();
        }
        if (scene == 3)
        {
            // Both buttons start shown and white; Unlocked is that same white, and Locked is a
            // dark grey.
            Add<LevelsUnlocked>(Make("Levels"), "Level2", Panel("Level 2", true), "Level3", Panel("Level 3", true),
                "Unlocked", new Color(1f, 1f, 1f, 1f), "Locked", new Color(0.3f, 0.3f, 0.3f, 1f));
        }
    }

    /// <summary>
    /// Width and height become the scale, which the physics reads as the box size.
    /// </summary>
    private static GameObject Make(string name, float x = 0f, float y = 0f, float width = 1f, float height = 1f)
    {
        GameObject o = new GameObject(name);
        o.transform.position = new Vector3(x, y, 0f);
        o.transform.localScale = new Vector3(width, height, 1f);
        return o;
    }

    // A script on o, its fields set by name as Unity's scene loader sets them.
    private static T Add<T>(GameObject o, params object[] fields) where T : Component, new()
    {
        T component = o.AddComponent<T>();
        // fields alternates a field name and its value. Each name must be a field of T itself or a
        // public inherited one, and each value must fit that field's type; otherwise the null from
        // GetField or SetValue throws.
        for (int i = 0; i < fields.Length; i += 2)
        {
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
        }
        return component;
    }

    private static Rigidbody2D Body(GameObject o, RigidbodyType2D type)
    {
        Rigidbody2D rb = o.AddComponent<Rigidbody2D>();
        rb.bodyType = type;
        return rb;
    }

    // A UI panel or button: a white Image, shown or hidden.
    private static Image Panel(string name, bool shown)
    {
        GameObject o = Make(name);
        // Inactive objects drop out of Engine.Objects. A hidden panel therefore gets no frames,
        // can't be found and isn't reported until it is shown.
        o.SetActive(shown);
        Image image = o.AddComponent<Image>();
        image.color = new Color(1f, 1f, 1f, 1f);
        return image;
    }
}
