// Plays the engine's part: builds each scene when it loads, runs frames, and turns input lines into
// clicks, key presses and collisions.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Simulated seconds per frame. A wait of s seconds runs s / 0.02 frames, and each frame's
    /// Time.deltaTime is this value times Time.timeScale, so a frozen game (scale 0) gets no time
    /// at all.
    /// </summary>
    const float FrameSeconds = 0.02f;
    /// <summary>
    /// Objects that Status lists by name, in creation order, and only while they are active in the
    /// hierarchy.
    /// </summary>
    static readonly string[] Switched = { "PopUp", "PopUp2", "PausePanel", "LevelCompPanel", "LevelFailPanel",
        "Warning", "Rain", "Directional Light", "DummyTruck", "Truck" };

    /// <summary>
    /// Prints the first status, then one status per input line, until the game sets Engine.quit or
    /// input ends.
    /// </summary>
    public static void Main()
    {
        Start();
        Console.WriteLine(Status());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Console.WriteLine(Line(line));
    }

    public static void Start()
    {
        // The hook is set before the load is asked for. Application.LoadLevel only marks the scene
        // as pending, and the next Engine.Frame clears the old objects and calls onLoad to build
        // the new one.
        Engine.onLoad = Build;
        // Cleared so that a later Start, as Open in the tests calls, still works after an earlier
        // quit.
        Engine.quit = false;
        Application.LoadLevel("Splash");
        // This frame builds Splash and runs its Start and first Update.
        Engine.Frame(FrameSeconds);
    }

    // Runs one command, then its frames and those a newly loaded scene needs; gives the status line.
    public static string Line(string line)
    {
        var words = line.Trim().Split(' ');
        var frames = 1;
        // Rounding absorbs float error, so a quotient such as 2.9 / 0.02 that lands just off 145
        // still gives 145 frames. A wait of 0 asks for no frames of its own.
        if (words[0] == "wait") frames = (int)Math.Round(float.Parse(words[1]) / FrameSeconds);
        else if (words[0] == "key") Engine.Press(Enum.Parse<KeyCode>(words[1]));
        else if (words[0] == "hit") Hit(words[1]);
        else Click(words[0], words.Length > 1 ? int.Parse(words[1]) : null);
        // Runs at least the frames asked for, and keeps going while a load is pending. A scene
        // asked for by the command, or by a script during these frames, is therefore built and
        // started before the status is read. For example, wait 0 after LoadLevel runs exactly one
        // frame.
        for (var i = 0; i < frames || Application.isLoadingLevel; i++)
            Engine.Frame(FrameSeconds);
        return Status();
    }

    static void Hit(string tag)
    {
        // The object takes the tag as both its name and its tag and stays inactive, so no Start or
        // Update runs on it and Find and FindWithTag skip it. It is cleared at the next load. Both
        // messages are sent so that scripts handling either collisions or triggers see the hit.
        var other = Make(tag, false, null, tag).AddComponent<Collider>();
        Send("OnCollisionEnter", new Collision { collider = other });
        Send("OnTriggerEnter", other);
    }

    // As SendMessage on every active object; false when none answers.
    static bool Send(string method, object value) =>
        Engine.objects.Where(o => o.activeInHierarchy).ToList().Aggregate(false, (found, o) => o.SendMessage(method, value) | found);

    /// <summary>
    /// The first object with the name, active or not, decides. If it has a Button, the click goes
    /// only through onClick, and a locked button such as Level4 does nothing and prints nothing.
    /// Any other word is sent as a method name to all active objects, with the number as its one
    /// argument or with no argument.
    /// </summary>
    static void Click(string name, object number)
    {
        var button = Engine.objects.FirstOrDefault(o => o.name == name)?.GetComponent<Button>();
        if (button != null)
        {
            if (button.interactable) button.onClick();
        }
        else if (!Send(name, number))
            Console.WriteLine("Nothing here answers " + name);
    }

    /// <summary>
    /// Children take the parent's transform, so their activeInHierarchy follows the parent: a panel
    /// under RCCCanvas shows only while both are active.
    /// </summary>
    static GameObject Make(string name, bool active = true, GameObject parent = null, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        made.SetActive(active);
        made.transform.parent = parent?.transform;
        return made;
    }

    static GameObject Car(string name)
    {
        // Status finds the car through the first active object tagged Player. That is why Level1's
        // inactive Truck leaves DummyTruck as the car reported.
        var car = Make(name, true, null, "Player");
        car.AddComponent<RCCCarControllerV2>();
        car.AddComponent<Rigidbody>();
        return car;
    }

    /// <summary>
    /// Engine.Frame calls this with the scene just loaded. Any name not listed is taken as a level
    /// and built by its build index, so Level7 gives BuildLevel(7).
    /// </summary>
    static void Build(string scene)
    {
        if (scene == "Splash") Make(scene).AddComponent<Splash>();
        else if (scene == "MainMenu") Make(scene).AddComponent<MainMenu>();
        else if (scene == "ModeSelection") Make(scene).AddComponent<ModeSelection>();
        else if (scene == "LevelsScene") BuildLevelsScene();
        else BuildLevel(Application.loadedLevel);
    }

    static void BuildLevelsScene()
    {
        var script = Make("LevelsScene").AddComponent<LevelsSceneScript>();
        script.Loading = Make("Loading", false);
        // Twenty level buttons, all locked to begin with. Each click handler keeps its own number,
        // so Level3's button calls Levels(3).
        script.levels = Enumerable.Range(1, 20).Select(number =>
        {
            var level = Make("Level" + number);
            var button = level.AddComponent<Button>();
            button.interactable = false;
            button.onClick = () => script.Levels(number);
            Make("Text", true, level).AddComponent<Text>().enabled = false;
            Make("Lock", true, level).AddComponent<Image>();
            return level;
        }).ToArray();
    }

    static void BuildLevel(int number)
    {
        // Defaults a mode may change. With no mode chosen, the status shows LevelSky and ambient
        // 0.5.
        RenderSettings.skybox = new Material { name = "LevelSky" };
        RenderSettings.ambientLight = new Color(0.5f, 0.5f, 0.5f, 1f);
        var canvas = Make("RCCCanvas");
        var states = canvas.AddComponent<GameStates>();
        states.LevelCompPanel = Make("LevelCompPanel", false, canvas);
        states.LevelFailPanel = Make("LevelFailPanel", false, canvas);
        var timer = canvas.AddComponent<timerscript>();
        // The countdown starts disabled at 120 seconds, so nothing counts down until a script
        // enables it.
        timer.enabled = false;
        timer.seconds = 120;
        var buttons = canvas.AddComponent<GamePlayButtons>();
        buttons.WispySkyboxMat = new Material { name = "WispySkybox" };
        buttons.SkyEarlyDusk = new Material { name = "SkyEarlyDusk" };
        buttons.Rain = Make("Rain", false);
        buttons.PausePanel = Make("PausePanel", false, canvas);
        buttons.PopUp = Make("PopUp", false, canvas);
        buttons.PopUp2 = Make("PopUp2", false, canvas);
        Make("Directional Light");
        Make("Admob", true, null, "Admob").AddComponent<AdmobAds>();
        var truck = Car("Truck");
        truck.AddComponent<TruckCols>().Warning = Make("Warning", false, canvas);
        Make("Cargo", true, truck).AddComponent<ObjectsCols>();
        var camera = Make("RCCMainCamera").AddComponent<RCCCarCamera>();
        camera.playerCar = truck.transform;
        // Only Level1 gets the handover setup below; every other level starts with the camera on
        // Truck.
        if (number != 1) return;

        // Level1 starts with a dummy truck and trailer driving up to TruckPoint, where Truck takes over.
        var dummy = Car("DummyTruck");
        dummy.transform.position = new Vector3 { x = 40, z = 120 };
        var trailer = Make("DummyTrailer", true, null, "DummyTrailer").AddComponent<L1DummyTrailerScript>();
        trailer.DummyTruck = dummy;
        trailer.Truck = truck;
        // Truck waits inactive, so FindWithTag("Player") finds DummyTruck until the handover.
        truck.SetActive(false);
        camera.playerCar = dummy.transform;
    }

    /// <summary>
    /// Each match adds a leading space and its name, in the order the objects were made.
    /// </summary>
    static string Names(Func<GameObject, bool> which) => string.Concat(Engine.objects.Where(which).Select(o => " " + o.name));

    static string Status()
    {
        // This first part is read in every scene; opl reads 0 when it was never set.
        var status = $"{Application.loadedLevelName}: time {Time.timeScale}, volume {AudioListener.volume}, opl {PlayerPrefs.GetInt("opl")}; showing:"
            + Names(o => o.activeInHierarchy && Switched.Contains(o.name));
        if (Application.loadedLevelName == "LevelsScene")
            status += "; unlocked:" + Names(o => o.GetComponent<Button>()?.interactable == true);
        var canvas = GameObject.Find("RCCCanvas");
        // Only level scenes have RCCCanvas, so menu statuses end here.
        if (canvas == null) return status;
        // Steering reads wheel if that flag is set, else tilt, else buttons. Truck is looked up in
        // Engine.objects rather than with Find, so its position shows even while it is inactive in
        // Level1.
        var car = GameObject.FindWithTag("Player").GetComponent<RCCCarControllerV2>();
        var light = RenderSettings.ambientLight;
        return status + $"; sky {RenderSettings.skybox.name}, ambient ({light.r}, {light.g}, {light.b}); steering "
            + (car.steeringWheelControl ? "wheel" : car.useAccelerometerForSteer ? "tilt" : "buttons")
            + $"; camera on {GameObject.Find("RCCMainCamera").GetComponent<RCCCarCamera>().playerCar.gameObject.name}"
            + $", Truck at {Engine.objects.First(o => o.name == "Truck").transform.position}; timer {canvas.GetComponent<timerscript>().seconds}";
    }
}
