// examples/Play does the host's part: it builds the game's scenes (Scenes.cs) and turns each typed
// line into a player's click, drag, press, key or wait, answered on standard output.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Play
{
    /// <summary>
    /// Set by Application.quitting and checked before each read, so a command that makes the game
    /// quit ends the loop without reading another line.
    /// </summary>
    static bool quit;

    public static void Main()
    {
        Application.quitting += () => quit = true;
        Start();
        for (string line; !quit && (line = Console.ReadLine()) != null;)
        {
            // Only malformed commands are reported and skipped: a missing word gives
            // IndexOutOfRangeException, and a word that is no number or no key gives
            // FormatException or ArgumentException. Any other exception leaves Main.
            try
            {
                Do(line);
            }
            catch (Exception e) when (e is FormatException or IndexOutOfRangeException or ArgumentException)
            {
                Console.WriteLine($"cannot do \"{line}\": {e.Message}");
            }
        }
    }

    // Loads the start screen, as the game's first frame does.
    public static void Start()
    {
        PlayerLoop.scenes = new Action[] { Scenes.StartScreen, Scenes.Menu, Scenes.Level, Scenes.Level, Scenes.Level };
        // LoadLevel only records the index, and the scene is built at the end of the following
        // Frame. After Start the start screen stands and time reads 1/60 s.
        Application.LoadLevel(0);
        PlayerLoop.Frame();
    }

    // Clicks, drags, presses and mouse moves happen between frames; only wait and key run frames.
    public static void Do(string line)
    {
        // Runs of spaces count as one, and a blank line does nothing.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        GameObject target;
        switch (words[0])
        {
            case "look":
                Look();
                break;
            case "wait":
                // Seconds become frames at 60 a second, rounded, so wait 0.5 runs 30 frames and
                // wait 0.005 runs none. The time shown grows by timeScale/60 a frame, so it stands
                // still while the game is stopped.
                for (int i = (int)Math.Round(Number(words[1]) * 60); i > 0; i--) PlayerLoop.Frame();
                Console.WriteLine($"time {PlayerLoop.time:0.00} s");
                break;
            case "key":
                var key = Enum.Parse<KeyCode>(words[1]);
                // Frame clears both key sets at its end, so the key is down for exactly one frame
                // and up for the next. Each key command costs two frames.
                PlayerLoop.keysDown.Add(key);
                PlayerLoop.Frame();
                PlayerLoop.keysUp.Add(key);
                PlayerLoop.Frame();
                Console.WriteLine($"key {key}");
                break;
            case "mouse":
                // Only moves the pointer; no handler or frame runs.
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                Console.WriteLine($"mouse at {words[1]} {words[2]}");
                break;
            // The guard runs Find. When Find gives null, it has already printed why, and the
            // command falls through to the empty case below.
            case "drag" when (target = Find(words[1])) != null:
                Drag(target, Number(words[2]));
                break;
            case "press" when (target = Find(words[1])) != null:
                Input.mousePosition = new Vector3(Number(words[2]), Number(words[3]), 0);
                // The pointer moves first, so handlers that read Input.mousePosition see the press
                // point. Only handlers on the target object itself are called, and no frame runs.
                foreach (var h in target.GetComponents<IPointerDownHandler>())
                    h.OnPointerDown(new PointerEventData { position = new Vector2(Input.mousePosition.x, Input.mousePosition.y) });
                Console.WriteLine($"pressed {words[1]}");
                break;
            case "release" when (target = Find(words[1])) != null:
                foreach (var h in target.GetComponents<IPointerUpHandler>()) h.OnPointerUp(new PointerEventData());
                Console.WriteLine($"released {words[1]}");
                break;
            case "drag" or "press" or "release":
                break;
            default:
                // Here words[0] names an object, words[1] a method on one of its scripts, and the
                // rest are that method's arguments.
                if (words.Length < 2) Console.WriteLine($"unknown command {words[0]}");
                else Click(words);
                break;
        }
    }

    /// <summary>
    /// Invariant culture, so a point is the decimal mark whatever the machine's locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static GameObject Find(string name)
    {
        // Only an object that is itself active counts, so a hidden panel cannot be clicked. With
        // two objects of the same name, the earlier one in the list wins.
        var found = PlayerLoop.objects.Find(o => o.name == name && o.activeSelf);
        if (found == null) Console.WriteLine($"no object {name} on screen");
        return found;
    }

    // The click of the button wired to that public method of one of the object's scripts.
    static void Click(string[] words)
    {
        var target = Find(words[0]);
        if (target == null) return;
        var args = words.Skip(2).ToArray();
        foreach (var script in target.GetComponents<MonoBehaviour>())
        {
            // GetMethods gives public methods only. The method must be declared by the script's
            // own class, so inherited ones such as Invoke are skipped, and it must take as many
            // parameters as words follow.
            var method = script.GetType().GetMethods().FirstOrDefault(m => m.Name == words[1]
                && m.DeclaringType == script.GetType() && m.GetParameters().Length == args.Length);
            if (method == null) continue;
            var values = method.GetParameters()
                .Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            // The method runs at once, between frames; anything it leaves to Update shows only
            // after the next wait or key.
            method.Invoke(script, values);
            Console.WriteLine($"clicked {string.Join(' ', words)}");
            return;
        }
        Console.WriteLine($"no button {words[1]} on {words[0]}");
    }

    static void Drag(GameObject target, float value)
    {
        var scrollbar = target.GetComponent<Scrollbar>();
        var slider = target.GetComponent<Slider>();
        // The setters clamp values, so dragging a scrollbar to 5 sets 1 while the message still
        // says 5. A slider has no lock here.
        if (scrollbar && !scrollbar.interactable) Console.WriteLine($"{target.name} is locked");
        else if (scrollbar || slider)
        {
            if (scrollbar) scrollbar.value = value;
            else slider.value = value;
            Console.WriteLine($"dragged {target.name} to {value}");
        }
        else Console.WriteLine($"{target.name} is no slider or scrollbar");
    }

    // The screen as text: each active object, where it is, and what it shows.
    static void Look()
    {
        Console.WriteLine($"scene {Application.loadedLevel}, time {PlayerLoop.time:0.00} s{(Time.timeScale == 0 ? ", stopped" : "")}"
            + (AudioListener.pause ? ", sound paused" : ""));
        foreach (var o in PlayerLoop.objects.Where(o => o.activeSelf))
        {
            Vector3 p = o.transform.position;
            Quaternion q = o.transform.rotation;
            var shown = $"  {o.name} ({p.x:0.##}, {p.y:0.##}, {p.z:0.##})";
            // Reads only the turn about the z axis: q = (0, 0, 0.7071, 0.7071) gives 2 ×
            // atan2(0.7071, 0.7071) = 90 degrees.
            double angle = Math.Round(2 * Math.Atan2(q.z, q.w) * 180 / Math.PI, 1);
            if (angle != 0) shown += $" turned {angle}";
            foreach (var c in o.GetComponents<Component>())
                shown += c switch
                {
                    Text t => $" text \"{t.text}\"",
                    Slider s => $" value {s.value:0.###}",
                    Scrollbar s => $" value {s.value:0.###}{(s.interactable ? "" : " locked")}",
                    Image i when i.sprite => $" sprite {i.sprite.name}",
                    SpriteRenderer r when r.sprite => $" sprite {r.sprite.name}",
                    AudioSource a => (a.isPlaying ? $" playing {a.clip.name} pitch {a.pitch:0.###}" : "")
                        + (a.played.IsEmpty ? "" : $" last played {a.played[^1].name}"),
                    _ => "",
                };
            Console.WriteLine(shown);
        }
    }
}
