// The game's scenes, built in code from the real classes with their serialized fields set as a
// scene file would set them. Sprites and sound clips are named blank placeholders. Build order:
// 0 start screen, 1 menu, 2 to 4 the level scenes of groups D, B and S.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void StartScreen()
    {
        // Splash on this object counts frames and then loads the menu, scene 1.
        var screen = new GameObject("StartScreen");
        screen.AddComponent<StartAppBackPlugin>();
        screen.AddComponent<Splash>();
    }

    public static void Menu()
    {
        var play = Label("PlayPanel", "");
        play.gameObject.AddComponent<Count>();
        var menu = new GameObject("Menu").AddComponent<MainMenu>();
        menu.PlayPanel = play.gameObject;
        // Panel objects start active unless false is passed, so the train picker and the three
        // group panels start hidden.
        menu.trainselpanel = Panel("TrainPanel", "Pick a train: Truck, Bus or Trucki", false);
        menu.LevelSelPanel = Panel("LevelSelPanel", "Pick a group: Dlevel, Blevel or Slevel");
        menu.QuitPanel = Panel("QuitPanel", "Quit? Yes or No");
        menu.loadingpanel = Panel("LoadingPanel", "Loading");
        // One hidden panel per group, DPanel, BPanel and SPanel, in that order.
        menu.Levelpanel = new[] { "D", "B", "S" }
            .Select(g => Panel(g + "Panel", $"LevelBtnClick {g}1 to {g}5", false)).ToArray();
        // Set reaches this field by name. Range(2, 14) counts 14 numbers from 2, giving Lock2 to
        // Lock15.
        Set(menu, "Lockecbtn", Enumerable.Range(2, 14).Select(n => new GameObject("Lock" + n)).ToArray());
    }

    // Every level scene: the level itself is MainMenu.levelNum.
    public static void Level()
    {
        // The tags let Camera.main find the camera and FindGameObjectWithTag("Player") find the
        // train.
        new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var train = new GameObject("Train") { tag = "Player" };
        var hud = new GameObject("HUD");
        var throttle = new GameObject("Throttle").AddComponent<Scrollbar>();
        var speed = Label("Speed", "0");
        var needle = new GameObject("Needle");
        var banner = Label("StationName", "Drive to the first station");
        Set(banner.gameObject.AddComponent<Stationtext>(), "enabletime", 5f);
        // The briefing's station names stand on its own object, so that they hide with it.
        var briefing = new GameObject("Briefing");
        briefing.AddComponent<Image>();
        // Seven names go to Stationname, and Take(6) gives PreStationname Station 1 to Station 6.
        var names = Enumerable.Range(1, 7).Select(n => "Station " + n).ToArray();
        // Each pair is a field name and its value. Every Panel and Label call makes a new object,
        // and among these panels only GameoverPanel and PausePanel start hidden.
        Set(train.AddComponent<GroundController>(),
            "stnname", banner.gameObject, "text", banner, "Warning", Panel("Warning", "Warning"),
            "stophere", Panel("StopHere", "Stop here"), "stopalert", Panel("StopAlert", "Station ahead"),
            "stopmissisng", Panel("StopMissed", "You missed the stop"),
            "dorclose", Panel("DoorClose", "Close the doors"), "doropn", Panel("DoorOpen", "Open the doors"),
            "GameoverPanel", Panel("GameoverPanel", "Game over: Retry or menu", false),
            "PausePanel", Panel("PausePanel", "Paused: ReumeButton, Retry or menu", false),
            "WinPanel", Panel("WinPanel", "Level won: next, Retry or menu"),
            "Stationtex", Label("StationText", ""), "Stationname", names, "PreStationname", names.Take(6).ToArray(),
            "PickupPessangerText", Label("Pickups", "0"), "DropPessangerText", Label("Drops", "0"),
            "OpenDoorText", Label("DoorText", ""), "prepanel", briefing,
            "prepanelsprite", Enumerable.Range(1, 5).Select(n => new Sprite { name = "briefing" + n }).ToArray(),
            "obj", new[] { hud, throttle.gameObject, speed.gameObject, needle, banner.gameObject },
            "PreLevelInfotext", Enumerable.Range(0, 4).Select(_ => briefing.AddComponent<Text>()).ToArray(),
            "opendoorclip", Clip("door-open"), "closedoorclip", Clip("door-close"));
        // The train's box is centred on the train and is 10 long in z.
        train.AddComponent<BoxCollider>().size = new Vector3(2, 2, 10);
        train.AddComponent<AudioSource>();
        var shift = train.AddComponent<Shift>();
        // Road2 stands one length, 100, ahead of Road1 at the origin.
        shift.length = 100;
        shift.groad1 = new GameObject("Road1");
        shift.groad2 = new GameObject("Road2");
        shift.groad2.transform.position = new Vector3(0, 0, 100);

        Set(hud.AddComponent<ScrollBarEvent>(), "objectomove", train, "scb", throttle, "speedtext", speed,
            "Needleobj", new[] { needle.transform });
        hud.AddComponent<AudioSource>();

        // Six stations, each a StopAlert zone, a here zone and a stop zone inside it.
        for (int i = 1; i <= 6; i++)
        {
            // Zones sit every 300 in z. Two boxes touch when twice their centre distance is under
            // the sum of their sizes on every axis. So the train, 10 long, meets zone 1's alert
            // box within 105 of z = 300, its here box within 55 and its stop box within 20.
            Zone("Alert" + i, "StopAlert", 300 * i, 200);
            Zone("Here" + i, "here", 300 * i, 100);
            Zone("Stop" + i, "stop", 300 * i, 30);
        }

        var car = new GameObject("Car");
        Set(car.AddComponent<TrafficMove>(), "speed", 1f, "baja", Clip("horn"));
        car.AddComponent<AudioSource>();
        // Kept inactive as a prefab, so this object itself never gets Awake or Update; a clone
        // made by Instantiate comes out active.
        car.SetActive(false);
        Set(new GameObject("Traffic").AddComponent<TrafficController>(), "Traffic", car, "TrafficPoint", train,
            "TrafficPointxoffset", 4f, "TrafficPointzoffset", 600f);

        var rotating = new GameObject("Rotating");
        var slider = new GameObject("RotatingSlider").AddComponent<Slider>();
        // The slider clamps to minValue..maxValue, so it takes 0 to 100.
        slider.maxValue = 100;
        // The three sprites stand in the order truck, bus, trucki. Horn and Brake are each their
        // own object with an AudioSource holding the clip.
        Set(rotating.AddComponent<Rotating>(), "slider", slider, "sr", rotating.AddComponent<SpriteRenderer>(),
            "trainimage", new[] { "truck", "bus", "trucki" }.Select(n => new Sprite { name = n }).ToArray(),
            "horn", Speaker("Horn", "horn"), "breakaud", Speaker("Brake", "brake"), "TrainEngine", Clip("engine"));
        rotating.AddComponent<AudioSource>();

        var control = new GameObject("TrainControl");
        var knob = new GameObject("Knob");
        // Adding a RectTransform replaces the knob's Transform, and anchoredPosition writes its x
        // and y, putting it at (0, -220, 0).
        knob.AddComponent<RectTransform>().anchoredPosition = new Vector2(0, -220);
        knob.AddComponent<PointerButton>();
        Set(control.AddComponent<TrainControl>(), "objectomove", control, "pointerbutton", knob,
            "speedtext", control.AddComponent<Text>(), "Needleobj", new[] { new GameObject("ControlNeedle").transform });

        Set(new GameObject("TrainSpeed").AddComponent<TrainSpeed>(), "slider", new GameObject("TrainSpeedSlider").AddComponent<Slider>());
        Set(new GameObject("Example").AddComponent<Example>(), "sld", new GameObject("ExampleSlider").AddComponent<Slider>());
    }

    // Sets fields by name, private serialized ones too, as a scene file does.
    static T Set<T>(T target, params object[] fields)
    {
        // Names are looked up on the target's runtime type and must match one of its fields
        // exactly; GetField gives null for any other name, and the call then throws.
        for (int i = 0; i < fields.Length; i += 2)
            target.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .SetValue(target, fields[i + 1]);
        return target;
    }

    static Text Label(string name, string text)
    {
        var label = new GameObject(name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject Panel(string name, string text, bool active = true)
    {
        var panel = Label(name, text).gameObject;
        // While a scene is being built, SetActive only sets the flag. A hidden panel's scripts
        // therefore get no Awake until it is shown.
        panel.SetActive(active);
        return panel;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static GameObject Speaker(string name, string clip)
    {
        var speaker = new GameObject(name);
        speaker.AddComponent<AudioSource>().clip = Clip(clip);
        return speaker;
    }

    static void Zone(string name, string tag, float z, float length)
    {
        var zone = new GameObject(name) { tag = tag };
        zone.transform.position = new Vector3(0, 0, z);
        // The box is centred on z, so it reaches length/2 either side: Stop1 covers 285 to 315.
        zone.AddComponent<BoxCollider>().size = new Vector3(10, 10, length);
    }

    // Goes on to the menu after 2 s, counted in frames whatever the time scale, as a start screen does.
    class Splash : MonoBehaviour
    {
        int frames;

        void Update()
        {
            // Update first runs on the frame after the load, so the 120th Update falls on frame
            // 121. After Start, wait 2 runs frames 2 to 121, and Splash's load is due at the end
            // of frame 121, at time 2.02 s. The test is equality, so it fires once.
            if (++frames == 120) Application.LoadLevel(1);
        }
    }
}
