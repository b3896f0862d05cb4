// The start: it does the engine's part for the game's scripts. It registers the builders of scene 1 (menu) and
// scene 2 (level), loads scene 1, and turns the lines it reads into a player's clicks, trigger contacts and
// waits, until the lines end or the game quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Both builders are registered before the first Input, because Input loads the requested scene
    /// right after its action and an unregistered number is only reported as not in this build.
    /// </summary>
    static void Main()
    {
        Engine.Register(1, Scenes.Menu);
        Engine.Register(2, Scenes.Level);
        // Application.LoadLevel only records the request; wrapping it in Engine.Input loads scene
        // 1 and runs its first frame before any line is read.
        Engine.Input(() => Application.LoadLevel(1));
        string line;
        // Ends at the end of input or once Application.Quit has set Engine.Quitting; a quit during
        // a wait also cuts that Run short.
        while (!Engine.Quitting && (line = Console.ReadLine()) != null)
        {
            // Piped input is echoed, so the output shows each line beside what it caused.
            if (Console.IsInputRedirected)
                Console.WriteLine("> " + line);
            // Runs of spaces count as one, and a blank line gives no words and is skipped.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            if (!Obey(words))
                Console.WriteLine($"cannot read \"{line}\": the lines are click OBJECT METHOD [ARG], wait SECONDS, look, hit TAG, stay TAG, leave TAG");
        }
    }

    static bool Obey(string[] words)
    {
        // The verb and the word count are matched together, so a known verb with the wrong count,
        // or a wait whose seconds do not parse, falls through to false.
        switch (words[0], words.Length)
        {
            case ("click", 3 or 4):
                var target = GameObject.Find(words[1]);
                // A fourth word that parses as an int is sent as that int, any other as the
                // string, and none as null: levelselection 2 gets the int 2, buttonsArgs cam gets
                // "cam".
                object arg = words.Length < 4 ? null : int.TryParse(words[3], out int number) ? number : words[3];
                if (target == null)
                    Console.WriteLine($"no active object named {words[1]}");
                else
                    Engine.Input(() => target.SendMessage(words[2], arg));
                return true;
            // The invariant culture makes 0.1 a tenth on any machine; Run rounds to whole 1/64 s
            // frames, so 0.1 runs 6.4 rounded to 6 frames.
            case ("wait", 2) when float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                Engine.Run(seconds);
                return true;
            case ("look", 1):
                Look();
                return true;
            case ("hit" or "stay" or "leave", 2):
                Touch(words[0] == "hit" ? "OnTriggerEnter" : words[0] == "stay" ? "OnTriggerStay" : "OnTriggerExit", words[1]);
                return true;
        }
        return false;
    }

    /// <summary>The player's vehicle meets a trigger collider of that tag: the scene's active object of the tag,
    /// or one made for it.</summary>
    static void Touch(string message, string tag)
    {
        var vehicle = Vehicle();
        if (vehicle == null)
        {
            Console.WriteLine("no vehicle in this scene");
            return;
        }
        // With no active object of the tag, one named after it is made and joins the loaded
        // scene's objects, so the message still carries a collider.
        var trigger = GameObject.FindGameObjectWithTag(tag) ?? new GameObject(tag) { tag = tag };
        var collider = trigger.GetComponent<Collider>() ?? trigger.AddComponent<Collider>();
        // DontRequireReceiver keeps a vehicle with no handler for the message from printing the
        // no-receiver line.
        Engine.Input(() => vehicle.SendMessage(message, collider, SendMessageOptions.DontRequireReceiver));
    }

    /// <summary>
    /// The Truck tag is tried first, so a scene with both takes the truck.
    /// </summary>
    static GameObject Vehicle() => GameObject.FindGameObjectWithTag("Truck") ?? GameObject.FindGameObjectWithTag("cars");

    public static bool IsPanel(GameObject o) => o.name.Contains("Panel") || o.name.Contains("Pannel");

    static void Look()
    {
        // Only objects active in their hierarchy are listed as panels or shown; the texts line
        // below walks all objects, hidden ones too.
        var shown = Engine.Objects.Where(o => o.activeInHierarchy).ToList();
        Console.WriteLine($"scene {Application.loadedLevel}, time scale {Number(Time.timeScale)}, physics step {Number(Time.fixedDeltaTime)}, audio paused {AudioListener.pause}");
        Console.WriteLine($"selected: mode {mainmenu.currentmode}, truck {mainmenu.currentTruck}, car {mainmenu.currentCar}, level {mainmenu.currentlevel}");
        Console.WriteLine("panels: " + string.Join(" ", shown.Where(IsPanel).Select(o => o.name)));
        Console.WriteLine("shown: " + string.Join(" ", shown.Where(o => !IsPanel(o)).Select(Describe)));
        Console.WriteLine("texts: " + string.Join(" ", Engine.Objects.Select(o => o.GetComponent<Text>()).Where(t => t != null).Select(t => $"{t.gameObject.name}={t.text}")));
        // Ordinal order puts capitals first, as in Car0=1 Truck0=1 coins=400 level=2, and keeps
        // the line the same from run to run.
        Console.WriteLine("prefs: " + string.Join(" ", PlayerPrefs.All.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => $"{p.Key}={p.Value}")));
        var vehicle = Vehicle();
        if (vehicle != null)
        {
            var body = vehicle.GetComponent<Rigidbody>();
            var controller = vehicle.GetComponent<RCCCarControllerV2>();
            Console.WriteLine($"vehicle {vehicle.name} at {vehicle.transform.position} rotation {vehicle.transform.rotation}, parent {vehicle.transform.parent?.gameObject.name ?? "none"}, "
                + $"drag {Number(body.drag)}, constraints {body.constraints}, steeringWheelControl {controller.steeringWheelControl}, "
                + $"useAccelerometerForSteer {controller.useAccelerometerForSteer}, brakeInput {Number(controller.brakeInput)}, handbrakeInput {Number(controller.handbrakeInput)}");
        }
        var camera = GameObject.FindGameObjectWithTag("Camera");
        if (camera != null)
            Console.WriteLine($"camera at {camera.transform.position}, chase {(camera.GetComponent<RCCCarCamera>().enabled ? "on" : "off")}");
        // The vehicle is left out because its own line is printed above.
        foreach (var o in shown.Where(o => o != vehicle && (o.GetComponent<Rigidbody>() != null || o.GetComponent<Movementpoints>() != null)))
            Console.WriteLine($"{o.name} at {o.transform.position} rotation {o.transform.rotation}");
    }

    /// <summary>The name, then [off] for a button that can't be pressed and [sprite] for a picture.</summary>
    static string Describe(GameObject o) =>
        o.name + (o.GetComponent<Button>() is { interactable: false } ? "[off]" : "") + (o.GetComponent<Image>()?.sprite is Sprite s ? $"[{s.name}]" : "");

    /// <summary>
    /// At most four decimals with trailing zeros dropped: 1 prints 1, 0.02 prints 0.02, 1/64 prints
    /// 0.0156.
    /// </summary>
    static string Number(float v) => v.ToString("0.####", CultureInfo.InvariantCulture);
}
