// Scene 1 (the menu) and scene 2 (the level), built in code as the engine would load them from its scene
// files: each reference field of a script is set to an object of the field's own name.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the menu scene and the level scene in code, by the names and field names that the game's
/// scripts expect. Named finds or makes a top-level object, so a script field and a direct lookup
/// of the same name share one object, while Child always makes a new child. Each builder sets its
/// scripts' special fields by hand first and calls Wire after, because Wire fills only fields that
/// are still null. The lines after each Wire call use the objects it made.
/// </summary>
static class Scenes
{
    public static void Menu()
    {
        var menu = new GameObject("mainmenu");
        var script = menu.AddComponent<mainmenu>();
        script.audio = menu.AddComponent<AudioSource>();
        script.Buttonaudiclip = new AudioClip();
        // The ten level buttons start locked.
        var levels = Named("lvls");
        for (int i = 1; i <= 10; i++)
            Child(levels, "level" + i).AddComponent<Button>().interactable = false;
        foreach (var kind in new[] { "Truck", "Car" })
        {
            var carousel = Named(kind + "s");
            for (int i = 0; i < 3; i++)
            {
                // Index i of the carousel, as the "Truck" + index and "Car" + index preferences count;
                // the unread fields Truck1 to Truck3 and Car1 to Car3 name the same three vehicles.
                var vehicle = Child(carousel, kind + i);
                // Only the first vehicle of each carousel starts shown.
                vehicle.SetActive(i == 0);
                // Carousel child i goes in field i + 1; for example, child "Car0" is stored in
                // Car1.
                typeof(mainmenu).GetField(kind + (i + 1)).SetValue(script, vehicle);
            }
        }
        Named("soundBtn").AddComponent<Image>();
        // This runs after the vehicle fields are set, so Wire skips them and makes no top-level
        // Truck1 or Car1.
        Wire(script);
        // These hold objects that Wire has just made.
        script.BuyButton.SetActive(false);
        script.BuyButtonCar.SetActive(false);
        // Index 0 is the on picture and index 1 is the off picture.
        script.soundONOff = new[] { new Sprite { name = "soundON" }, new Sprite { name = "soundOFF" } };
        script.musicONOff = new[] { new Sprite { name = "musicON" }, new Sprite { name = "musicOFF" } };
        script.TruckPrices = new List<int> { 0, 500, 1000 };
        script.CarPrices = new List<int> { 0, 800, 1500 };
    }

    public static void Level()
    {
        var gamePlay = new GameObject("GamePlay");
        var script = gamePlay.AddComponent<GamePlay>();
        script.audio = gamePlay.AddComponent<AudioSource>();
        // The three fields share one clip.
        script.Buttonaudiclip = script.completeaudiclip = script.failaudiclip = new AudioClip();
        var camera = Named("Maincamera");
        camera.tag = "Camera";
        camera.AddComponent<RCCCarCamera>();
        camera.transform.position = new Vector3(0f, 5f, -10f);
        foreach (var name in new[] { "Camera0", "Camera1", "Camera2", "Camera3", "Camera4", "completeLight" })
            Child(camera, name).SetActive(false);
        Place(Named("Pos3"), new Vector3(0f, 20f, -30f), Quaternion.Euler(30f, 0f, 0f));
        Place(Named("Pos4"), new Vector3(30f, 20f, 0f), Quaternion.Euler(30f, -90f, 0f));
        Place(Named("Pos5"), new Vector3(0f, 40f, 0f), Quaternion.Euler(90f, 0f, 0f));
        Child(Named("finishAnimation"), "finishFlag").AddComponent<Animator>();
        foreach (var name in new[] { "TiltButton", "SteerButton", "AccelerometeButton" })
            Named(name).AddComponent<Button>();
        // The named fields stay null. The others, including positions, LevelsLevel and the player
        // parents used below, are filled here.
        Wire(script, "LevelsParent", "ReSpawn1", "ReSpawn2", "ReSpawn3", "ReSpawn4");
        // This one panel is shown, even if Named made it hidden.
        script.GamePlayPannel.SetActive(true);
        for (int level = 1; level <= 10; level++)
        {
            // Every level starts on a ramp, facing +X.
            Place(Child(script.positions, "start" + level), new Vector3(5f * level, 0f, -20f), Quaternion.Euler(-10f, 90f, 0f));
            // Every level track starts hidden.
            var track = Child(script.LevelsLevel, "Level" + level);
            track.SetActive(false);
            for (int k = 1; k <= 4; k++)
            {
                // Respawn k sits at z = 25k and turns 45k degrees; for example, ReSpawn2 is at (0,
                // 0, 50), turned 90 degrees. Tagged makes its tag "ReSpawn2".
                Place(Tagged(Child(track, "ReSpawn" + k)), new Vector3(0f, 0f, 25f * k), Quaternion.Euler(0f, 45f * k, 0f));
                var roller = Tagged(Child(track, "b" + k));
                roller.AddComponent<Rigidbody>();
                // Roller k is placed at x = -20, 10 up, level with respawn k.
                roller.transform.position = new Vector3(-20f, 10f, 25f * k);
            }
            var obstacle = Child(track, "Obstacle").AddComponent<Movementpoints>();
            obstacle.speed = 10f;
            // Each pair is the x and z of one of eight points, so point i reads indexes 2i and 2i
            // + 1; for example, pointb is at (10, 10).
            float[] ring = { 10f, 0f, 10f, 10f, 0f, 10f, -10f, 10f, -10f, 0f, -10f, -10f, 0f, -10f, 10f, -10f };
            for (int i = 0; i < 8; i++)
            {
                var point = Child(track, "point" + (char)('a' + i));
                point.transform.position = new Vector3(ring[2 * i], 0f, ring[2 * i + 1]);
                // Each point object is stored in the Movementpoints field that has its name,
                // pointa to pointh.
                typeof(Movementpoints).GetField(point.name).SetValue(obstacle, point);
            }
        }
        // Trucks take the tag "Truck" and cars take the tag "cars".
        foreach (var (players, kind, tag) in new[] { (script.Jeepplayers, "Truck", "Truck"), (script.Carplayers, "Car", "cars") })
        {
            for (int i = 0; i < 3; i++)
            {
                var vehicle = Child(players, kind + i);
                vehicle.tag = tag;
                vehicle.SetActive(false);
                // The roller fields are left null. Wire gives the other fields top-level objects.
                Wire(vehicle.AddComponent<PlayerScript>(), "roller1", "roller2", "roller3", "roller4");
                vehicle.AddComponent<RCCCarControllerV2>();
                vehicle.AddComponent<Rigidbody>();
            }
        }
    }

    /// <summary>Sets each unset GameObject, Transform and Text field of the script, but the ones named, to the
    /// scene's object of the field's name, made if there is none yet.</summary>
    static void Wire(MonoBehaviour script, params string[] leftUnset)
    {
        // Only public fields that are still null are set. A field of any other type is left as it
        // is.
        foreach (var field in script.GetType().GetFields().Where(f => !leftUnset.Contains(f.Name) && f.GetValue(script) == null))
        {
            if (field.FieldType == typeof(GameObject))
                field.SetValue(script, Named(field.Name));
            else if (field.FieldType == typeof(Transform))
                field.SetValue(script, Named(field.Name).transform);
            else if (field.FieldType == typeof(Text))
                field.SetValue(script, Named(field.Name).GetComponent<Text>() ?? Named(field.Name).AddComponent<Text>());
        }
    }

    /// <summary>The scene's top-level object of that name, made if there is none: panels start hidden.</summary>
    static GameObject Named(string name)
    {
        // A child with the same name, such as a carousel vehicle, is never returned; the first
        // match made wins.
        var found = Engine.Objects.FirstOrDefault(o => o.name == name && o.transform.parent == null);
        if (found != null)
            return found;
        var made = new GameObject(name);
        made.SetActive(!Program.IsPanel(made));
        return made;
    }

    static GameObject Child(GameObject parent, string name)
    {
        // A new object is made every time, even when the parent already has a child of that name.
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static GameObject Tagged(GameObject o)
    {
        // The name doubles as the tag.
        o.tag = o.name;
        return o;
    }

    static void Place(GameObject o, Vector3 position, Quaternion rotation)
    {
        o.transform.position = position;
        o.transform.rotation = rotation;
    }
}
