// The example host: the part of Unity's player that loads a scene and sends a player's touches. It builds the
// game's rooms on the UnityEngine stand-in, as a loaded scene would, and plays the scripts from typed commands.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Shown once by Main as the menu, and again in every reply to a command that Do can't carry
    /// out.
    /// </summary>
    const string Commands = "room NAME, tap NAME, move NAME, wait N, pref KEY VALUE";
    /// <summary>
    /// Bus gives every bus object the sprite named bus, while bus2 is handed to the Washroom,
    /// BusShine and BusTyre scripts as Bus_sprite. OnlyBusTwoSwapsTheSprite expects bus2 on the Bus
    /// only when the pref Bus is 2.
    /// </summary>
    static readonly Sprite bus = new Sprite { name = "bus" }, bus2 = new Sprite { name = "bus2" };
    /// <summary>
    /// Sound, log and level lines gathered from Engine's callbacks between two replies; Do empties
    /// it each time it answers.
    /// </summary>
    static readonly List<string> said = new List<string>();
    /// <summary>
    /// The last level asked for by Application.LoadLevel, read and reset by Run after each frame.
    /// </summary>
    static string level;

    /// <summary>
    /// One builder per room, each making the objects its scene holds; Load empties the scene before
    /// calling one. The order of the calls counts, because GameObject.Find gives the first object
    /// of a name and Physics2D.Raycast gives the latest one made under the pointer.
    /// </summary>
    static readonly Dictionary<string, Action> rooms = new Dictionary<string, Action>
    {
        ["MainScreen"] = () =>
        {
            Box("btnPlay", 0, -1, 2, 1, true, true);
            Box("play-pressed", 0, -1, 2, 1, false);
            new GameObject("MainScreen").AddComponent<AudioSource>().gameObject.AddComponent<MainScreen>();
            new GameObject("AdMob").AddComponent<InterstitialAdMob>();
        },
        ["Washroom"] = () =>
        {
            Bus(0, 0);
            Box("mud", 0, 0, 6, 3);
            // Ten layers named 1 to 10 over the bus, all hidden, with only layer 1 touchable.
            for (int i = 1; i <= 10; i++) Box("" + i, 0, 0, 6, 3, false, i == 1);
            Box("water", 0, 0, 4, 2, false, true);
            Box("dirt1", -2, -1.2f, .6f, .6f, true, true).tag = "tdirt";
            Box("dirt2", 2, -1.2f, .6f, .6f, true, true).tag = "tdirt";
            // Nineteen hidden points across the top, 0.3 apart at y = 2.2: i = 1 gives x = -2.7
            // and i = 19 gives x = 2.7.
            for (int i = 1; i <= 19; i++) Box("drop-pos" + i, .3f * i - 3, 2.2f, .1f, .1f, false);
            Box("dropfall-pos", 0, -2.6f, 7, .4f, false, true);
            string[] tools = { "blower", "tyreduster", "soap", "shower", "towel" };
            string[] hints = { "bloweranim", "tyredusterAnim", "soapAnim", "showerAnim", "towelAnim" };
            for (int i = 0; i < 5; i++)
            {
                Box("btn-" + tools[i], -5.8f, 2.5f - i, .6f, .6f, true, true);
                // The blower is put down on btn-blower, where it touches tyredusterAnim.
                Box(hints[i], -4.9f, i == 1 ? 2 : 2.5f - i, .6f, .6f, i == 0, i == 1);
            }
            // Prefab takes the drop out of the scene, so it runs only as copies; the Rigidbody2D
            // lets those copies fall under the engine's gravity.
            var drop = Prefab("drop", 0, 0, .1f, .1f);
            drop.AddComponent<Rigidbody2D>();
            drop.AddComponent<selfDestruct>();
            var shower = Prefab("shower", 3.5f, 2.5f, .8f, .8f);
            shower.AddComponent<AudioSource>();
            shower.AddComponent<Shower>().drop = drop;
            // Indexed in the order of tools. Slot 3 is the shower prefab built above with its
            // Shower script, so only the other four get a script here.
            GameObject[] controls = { Prefab("blower", 0, 0, 1.4f, .6f), Prefab("tyreduster", 0, 0, .8f, .8f), Prefab("sponge", 0, 0, 1, 1), shower, Prefab("towel", 0, 0, .8f, .8f) };
            controls[0].AddComponent<Roller>();
            controls[1].AddComponent<TyreDuster>();
            controls[2].AddComponent<Spong>();
            controls[4].AddComponent<Tissue>();
            // btnNext starts hidden, and here untouchable too; TowelDriesTheWater expects its
            // collider on once the towel is done.
            Next().collider2D.enabled = false;
            var room = new GameObject("Washroom");
            room.AddComponent<AudioSource>();
            room.AddComponent<AudioSource>();
            var washroom = room.AddComponent<Washroom>();
            washroom.controls = controls;
            washroom.Bus_sprite = bus2;
            washroom.firework = Firework();
        },
        ["BusShine"] = () =>
        {
            var shineroom = Bus(-3, -.5f).AddComponent<Shineroom>();
            shineroom.Target = Box("Target", 3, -.5f, .2f, .2f, false);
            shineroom.tyre1 = Box("tyre1", -4.5f, -1.5f, .8f, .8f);
            shineroom.tyre2 = Box("tyre2", -1.5f, -1.5f, .8f, .8f);
            // A gravityScale of 0 keeps Engine.Frame's fall step from moving the tyres.
            shineroom.tyre1.AddComponent<Rigidbody2D>().gravityScale = 0;
            shineroom.tyre2.AddComponent<Rigidbody2D>().gravityScale = 0;
            shineroom.firework = Firework();
            shineroom.Bus_sprite = bus2;
            Next();
        },
        ["BusTyre"] = () =>
        {
            Bus(0, 0);
            for (int i = 1; i <= 8; i++) Box("tyre" + i, 0, -1.5f, .8f, .8f, i > 6);
            Choices("tyrechoice");
            new GameObject("Tyreroom").AddComponent<AudioSource>().gameObject.AddComponent<Tyreroom>().Bus_sprite = bus2;
            Next();
        },
        ["Logoroom"] = () =>
        {
            for (int i = 2; i <= 6; i++) Box("tyre" + i, 0, -1.5f, .8f, .8f);
            for (int i = 1; i <= 6; i++) Box("logo" + i, 0, 0, 1, 1, false);
            Choices("logochoice");
            new GameObject("Logoroom").AddComponent<AudioSource>().gameObject.AddComponent<Logoroom>();
            Next();
        },
        ["Shampoo"] = () =>
        {
            var bottle = Box("shampoo", -4, 2, .8f, 1.2f, true, true);
            bottle.AddComponent<Rigidbody2D>().gravityScale = 0;
            bottle.AddComponent<Shampoo>().bubble = Prefab("bubble", 0, 0, .2f, .2f);
            Box("shampoo-pos", 0, 1, .6f, .6f, true, true);
            Box("drop_pos", 0, .2f, .2f, .2f, false);
            Box("btnSpongAnim", 4, -2, 1, 1, false);
        },
    };

    public static void Main()
    {
        Console.WriteLine("Rooms: " + string.Join(", ", rooms.Keys) + ". Commands: " + Commands + ".");
        for (string line; (line = Console.ReadLine()) != null;) Console.Write(Do(line));
    }

    // Carries out one command and returns what a player would see and hear after it.
    public static string Do(string line)
    {
        // Only a two-word command names a target, looked up in the current scene before the
        // command runs. room loads and plays one frame so Start runs. tap points at the target and
        // presses for 5 frames; Engine.Frame lifts the press after the first frame, so it is one
        // click. move only points, for 30 frames. The reply is the gathered lines, then one shown
        // line.
        var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (word.Length == 0) return "";
        var target = word.Length == 2 ? GameObject.Find(word[1]) : null;
        // A room name not in rooms, like a command with the wrong number of words, falls through
        // to the error reply.
        if (word[0] == "room" && word.Length == 2 && rooms.ContainsKey(word[1])) { Load(word[1]); Run(1); }
        else if (word[0] == "wait" && word.Length == 2 && int.TryParse(word[1], out var frames) && frames > 0) Run(frames);
        else if (word[0] == "pref" && word.Length == 3) PlayerPrefs.SetString(word[1], word[2]);
        else if (word[0] == "tap" && target != null) { Point(target); Input.pressed = true; Run(5); }
        else if (word[0] == "move" && target != null) { Point(target); Run(30); }
        else return $"can't do \"{line}\": the commands are {Commands}, on the rooms and objects named\n";
        // Objects with a disabled or missing renderer are left out. Names keep their first-seen
        // order, the sprite is taken from the first object of a name, and a count is added for
        // several: two shown drops read drop(Clone) x2.
        var shown = Engine.scene.Where(o => o.renderer is { enabled: true }).GroupBy(o => o.name).Select(same =>
            same.Key + (same.First().GetComponent<SpriteRenderer>().sprite is Sprite s ? $" [{s.name}]" : "") + (same.Count() > 1 ? " x" + same.Count() : ""));
        said.Add("shown: " + string.Join(", ", shown));
        var text = string.Join("\n", said) + "\n";
        said.Clear();
        return text;
    }

    static Host()
    {
        // Runs before Do or Main first touches Host, so every sound, log and level request of the
        // game is caught into said.
        Engine.heard = name => said.Add("sound: " + name);
        Engine.logged = message => said.Add("log: " + message);
        Engine.asked = name => { said.Add("level: " + name); level = name; };
    }

    static void Load(string room)
    {
        // Clearing also forgets which colliders were touching, so no trigger state from the old
        // room carries into the new one.
        Engine.Clear();
        rooms[room]();
    }

    // Frames of the game; a level that is one of the rooms here is loaded between two frames, as Unity does.
    static void Run(int frames)
    {
        // A level that is not a room here, such as BusSelection or Gameover in the tests, is only
        // reported and dropped, and the scene stays as it is.
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
            if (level != null && rooms.ContainsKey(level)) Load(level);
            level = null;
        }
    }

    /// <summary>
    /// Turns the target's world position into the pointer's screen position: (0, -1) gives (640,
    /// 260) on the 1280 by 720 screen.
    /// </summary>
    static void Point(GameObject target) => Input.mousePosition = Camera.main.WorldToScreenPoint(target.transform.position);

    /// <summary>
    /// The width and height become the scale, which the stub engine takes as the size of the
    /// collider box. An object that is not shown keeps its disabled SpriteRenderer, so Do leaves it
    /// out of the shown line.
    /// </summary>
    static GameObject Box(string name, float x, float y, float width, float height, bool shown = true, bool touchable = false)
    {
        var box = new GameObject(name);
        box.transform.position = new Vector3(x, y, 0);
        box.transform.localScale = new Vector3(width, height, 1);
        box.AddComponent<SpriteRenderer>().enabled = shown;
        if (touchable) box.AddComponent<Collider2D>();
        return box;
    }

    static GameObject Bus(float x, float y)
    {
        var box = Box("Bus", x, y, 6, 3);
        box.GetComponent<SpriteRenderer>().sprite = bus;
        return box;
    }

    static GameObject Prefab(string name, float x, float y, float width, float height) =>
        Engine.Prefab(Box(name, x, y, width, height, true, true));

    static GameObject Firework() => Engine.Prefab(Box("firework", 0, 0, .5f, .5f));

    /// <summary>
    /// Hidden but touchable; the AudioSource reports its sound under the name btnNext.
    /// </summary>
    static GameObject Next()
    {
        var next = Box("btnNext", 5.5f, 3, 1, .6f, false, true);
        next.AddComponent<AudioSource>();
        next.AddComponent<btnNext>();
        return next;
    }

    static void Choices(string name)
    {
        // Six choices along y = -3 at x = 2i - 7, from -5 for the first to 5 for the sixth.
        for (int i = 1; i <= 6; i++) Box(name + i, 2 * i - 7, -3, .8f, .8f, true, true);
    }
}
