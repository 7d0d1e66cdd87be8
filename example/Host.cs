// Stands in for Unity's part: loads the scenes, runs the frames at 60 a second of game time,
// takes typed commands from standard input and shows the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// One frame of game time, 1/60 s; Wait turns seconds into a whole count of these frames.
    /// </summary>
    public const float Frame = 1f / 60;
    /// <summary>
    /// The scene name last printed, so report writes a line only when the loaded scene changes.
    /// </summary>
    static string shownScene;

    /// <summary>
    /// Reads commands until standard input ends. Only reading a command is inside the try; the
    /// action runs outside it.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Action act;
            // Empty entries are dropped, so "wait  2" reads like "wait 2". A missing word gives
            // IndexOutOfRangeException, a bad number or button gives FormatException, and an
            // unknown first word gives null; each prints "cannot read".
            try { act = Parse(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { act = null; }
            if (act == null) Console.WriteLine("cannot read: " + line);
            else act();
        }
    }

    static Action Parse(string[] w)
    {
        switch (w[0])
        {
            // Arguments are parsed here, before the returned action runs, so a bad argument is
            // caught above and nothing happens.
            case "wait": float seconds = number(w[1]); return () => Wait(seconds);
            // Only stores the position; behaviours read it on the next frame.
            case "mouse": Vector3 at = new Vector3(number(w[1]), number(w[2])); return () => Input.mousePosition = at;
            case "click": return Click;
            // The button stays held across frames until "release".
            case "hold": int held = button(w[1]); return () => Input.Press(held);
            case "release": int released = button(w[1]); return () => Input.Release(released);
            case "key":
                // Case is ignored; None is turned away as not a key.
                if (!Enum.TryParse(w[1], true, out KeyCode key) || key == KeyCode.None) throw new FormatException();
                return () => Key(key);
            case "show": return () => Console.Write(Show());
        }
        return null;
    }

    /// <summary>
    /// The invariant culture reads "0.5" the same under any system locale.
    /// </summary>
    static float number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>
    /// 0 is the left button and 1 the right; any other word throws FormatException.
    /// </summary>
    static int button(string s) { return s == "left" ? 0 : s == "right" ? 1 : throw new FormatException(); }

    /// <summary>A new world, with the title loaded.</summary>
    public static void Start()
    {
        // Reset also removes kept objects, so each Start begins from nothing. Register must come
        // before Load, because Load looks up the builder and throws for an unknown name.
        Engine.Reset();
        Scenes.Register();
        Engine.Load("Title");
        report();
    }

    static void report()
    {
        // A scene changes only inside a Step, so calling this after each frame prints every change
        // once.
        if (Engine.scene != shownScene) Console.WriteLine("scene: " + (shownScene = Engine.scene));
    }

    public static void Wait(float seconds)
    {
        // Rounds to the nearest frame count: "wait 0.5" runs 30 frames, and a wait under half a
        // frame runs none.
        for (int i = (int)Mathf.Round(seconds / Frame); i > 0; i--)
        {
            Engine.Step(Frame);
            report();
        }
    }

    public static void Click()
    {
        // The press gives GetMouseButtonDown for exactly the one frame below, because the down
        // flag is cleared at the end of that frame. If the left button is already held, Press sets
        // no down, so a click does nothing new.
        Input.Press(0);
        Wait(Frame);
        // The release takes effect from the next frame on.
        Input.Release(0);
    }

    public static void Key(KeyCode key)
    {
        Input.PressKey(key);
        // The key is cleared at the end of this frame, so behaviours see it for exactly one frame.
        Wait(Frame);
    }

    /// <summary>Where a world position stands on the screen, in pixels from the bottom left.</summary>
    public static Vector2 ToScreen(Vector3 world)
    {
        // Needs a ScreenScale object, which only the Overworld builds; elsewhere FindObjectOfType
        // finds none.
        Vector3 camera = UnityEngine.Object.FindObjectOfType<ScreenScale>().transform.position;
        // World units per pixel. Screen.height / 2 is integer division, giving 300 at 600 pixels.
        // If SCREEN_BOUNDS.y were 1.5, a point 0.1 right of the camera would land at 0.1 / 0.005 +
        // 400 = 420.
        float perPixel = ScreenScale.SCREEN_BOUNDS.y / (Screen.height / 2);
        return new Vector2(Mathf.Round((world.x - camera.x) / perPixel + Screen.width / 2),
            Mathf.Round((world.y - camera.y) / perPixel + Screen.height / 2));
    }

    static IEnumerable<T> all<T>() where T : Component
    {
        // Skips inactive objects. The component's bool conversion drops objects that lack T, and
        // only each object's first T is taken.
        return Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<T>()).Where(c => c);
    }

    /// <summary>
    /// World coordinate to tile index, rounded to the nearest tile.
    /// </summary>
    static int tile(float v) { return (int)Mathf.Round(v * GOD.TILES_PER_UNIT); }

    static string bar<T>() where T : Component
    {
        // First throws when no active object carries the bar.
        return scale(all<T>().First());
    }

    /// <summary>
    /// The bar's fill is its x scale, shown with up to two decimals.
    /// </summary>
    static string scale(Component bar) { return bar.GetComponent<RectTransform>().localScale.x.ToString("0.##"); }

    public static string Show()
    {
        StringBuilder s = new StringBuilder("scene " + Engine.scene + "\n");
        TileSpawner spawner = all<TileSpawner>().FirstOrDefault();
        // Scenes without tiles, such as the title and stat screens, are shown as their texts only.
        if (spawner == null)
        {
            foreach (Text text in all<Text>()) s.AppendLine(text.text);
            return s.ToString();
        }
        PlayerBehavior player = all<PlayerBehavior>().First();
        PlayerStats ps = GOD.ps;
        Dictionary<(int, int), char> marks = new Dictionary<(int, int), char>();
        foreach (KeyValuePair<KeyValuePair<int, int>, GameObject> t in spawner.tiles)
            marks[(t.Key.Key, t.Key.Value)] = !t.Value.activeSelf ? '~' : t.Value.name == "wall" ? '#' : '.';
        // Bounds come from the spawned tiles only; marks that fall outside them are not drawn.
        int x0 = marks.Keys.Min(k => k.Item1), x1 = marks.Keys.Max(k => k.Item1);
        int y0 = marks.Keys.Min(k => k.Item2), y1 = marks.Keys.Max(k => k.Item2);
        Selector selector = all<Selector>().First();
        // Later marks overwrite earlier ones, so objects cover the selector and the player, set
        // last, covers all.
        if (selector.GetComponent<SpriteRenderer>().enabled) marks[(tile(selector.transform.position.x), tile(selector.transform.position.y))] = '+';
        List<string> things = new List<string>();
        foreach (GameObject o in Engine.objects.Where(o => o.activeSelf))
        {
            EnemyBehavior enemy = o.GetComponent<EnemyBehavior>();
            // BigBoss is tested inside the enemy case, so a boss gets 'B' and not 'e'. Objects
            // that are not enemies, pickups or exits are skipped.
            char mark = enemy ? (enemy is BigBoss ? 'B' : 'e') : o.GetComponent<ItemPickup>() ? '$' : o.GetComponent<LevelExit>() ? '>' : ' ';
            if (mark == ' ') continue;
            marks[(tile(o.transform.position.x), tile(o.transform.position.y))] = mark;
            // Off-screen objects are still marked on the map but left out of the list.
            if (!ScreenScale.ON_SCREEN(o.transform.position)) continue;
            string what = enemy ? o.name + " " + enemy.state + " health " + enemy.health : mark == '$' ? "item " + o.name : "exit";
            things.Add(what + " at " + ToScreen(o.transform.position));
        }
        marks[(tile(player.transform.position.x), tile(player.transform.position.y))] = '@';
        Vector2 corner = ToScreen(new Vector3((float)x0 / GOD.TILES_PER_UNIT, (float)y0 / GOD.TILES_PER_UNIT));
        // Both ends are rounded to whole pixels, so the span is whole too.
        float tilePixels = ToScreen(Vector3.one / GOD.TILES_PER_UNIT).x - ToScreen(Vector3.zero).x;
        s.AppendLine("tiles " + x0 + ".." + x1 + " by " + y0 + ".." + y1 + "; the bottom-left one is at " + corner + " on screen and a tile spans " + tilePixels + " pixels");
        // Rows go from the top y down, so up on screen is up in the text.
        for (int y = y1; y >= y0; y--)
        {
            for (int x = x0; x <= x1; x++) s.Append(marks.TryGetValue((x, y), out char c) ? c : ' ');
            s.AppendLine();
        }
        s.AppendLine("player tile (" + tile(player.transform.position.x) + ", " + tile(player.transform.position.y) + ") " + player.state
            + " health " + ps.health.ToString("0.#") + "/" + ps.maxHealth + " stamina " + ps.stamina.ToString("0.#") + "/" + ps.maxStamina);
        s.AppendLine("floor " + ps.floor + " level " + ps.level + " exp " + ps.exp + "/" + ps.nextLevel + " attack " + ps.getAttack()
            + " defense " + ps.getDefense() + " kills " + ps.kills + " gold " + ps.gold);
        // The bar that is not the background one.
        BossHealth boss = all<BossHealth>().First(b => !b.background);
        s.AppendLine("bars: health " + bar<HealthScale>() + " stamina " + bar<StamScale>() + " exp " + bar<ExpScaleUI>()
            + " boss " + (boss.GetComponent<Image>().enabled ? scale(boss) : "off"));
        foreach (string thing in things) s.AppendLine(thing);
        return s.ToString();
    }
}
