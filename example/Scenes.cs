// Stands in for Unity's part: the game's scenes, made of the real components with the field
// values that a Unity scene would hold. Prefabs are objects kept outside the scene; art is blank
// placeholder sprites that have a name and nothing else.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Order matters: PlayerBehavior plays sounds by index, 0 for a swing, 3 for hurt, 4 for block
    /// and 6 for the player's death.
    /// </summary>
    static readonly string[] soundNames = { "swing", "pickup", "enemy death", "hurt", "block", "cast", "player death", "lunge" };

    public static void Register()
    {
        SceneManager.Register("Title", Title);
        SceneManager.Register("Overworld", Overworld);
        // StatScreen keeps the run's stats; GameOver and GameEnd pass true to reset them.
        SceneManager.Register("StatScreen", () => StatText(false));
        SceneManager.Register("GameOver", () => StatText(true));
        SceneManager.Register("GameEnd", () => StatText(true));
    }

    static GameObject Make(string name, bool prefab = false, string sprite = null)
    {
        GameObject go = new GameObject(name, prefab);
        // The sprite carries only a name, which is the art's placeholder.
        if (sprite != null) go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = sprite };
        return go;
    }

    static CircleCollider2D Collider(GameObject go, float radius, bool trigger = false)
    {
        CircleCollider2D c = go.AddComponent<CircleCollider2D>();
        c.radius = radius;
        c.isTrigger = trigger;
        return c;
    }

    /// <summary>A moving prefab: a body with mass and drag, an animator and a solid collider.</summary>
    static GameObject Body<T>(string name, float radius) where T : MonoBehaviour, new()
    {
        // The sprite is named after the object.
        GameObject go = Make(name, true, name);
        go.AddComponent<T>();
        Rigidbody2D rb = go.AddComponent<Rigidbody2D>();
        // Every moving prefab shares this mass and drag.
        rb.mass = 10;
        rb.drag = 5;
        go.AddComponent<Animator>();
        Collider(go, radius);
        return go;
    }

    static GameObject Pickup(string name, int value, bool exitItem = false)
    {
        GameObject go = Make(name, true, name);
        ItemPickup item = go.AddComponent<ItemPickup>();
        item.value = value;
        item.exitItem = exitItem;
        return go;
    }

    static void Title()
    {
        // The GOD object also carries the PlayerStats and the AudioSource for sounds.
        GameObject go = Make("GOD");
        GOD god = go.AddComponent<GOD>();
        god.genMap = true;
        go.AddComponent<PlayerStats>();
        go.AddComponent<AudioSource>();
        god.sounds = soundNames.Select(n => new AudioClip { name = n }).ToArray();
        // Three gold pickups, worth 1, 5 and 10.
        god.lootTable = new[] { Pickup("gold", 1), Pickup("gold", 5), Pickup("gold", 10) };
        // The key is flagged as an exit item.
        god.keyItems = new[] { Pickup("key", 0, true) };
        god.eball = Body<EnergyBall>("energy ball", 0.03f);
        // Leaving the title starts a fresh run with reset stats.
        Make("Title").AddComponent<LoadLevel>().resetStats = true;
    }

    static void Overworld()
    {
        GameObject player = Make("Player", false, "player");
        player.tag = "Player";
        // Starts on GOD's start tile. Its z of 25 sits in front of spawned objects, which take the
        // spawner's z of 30, and of the tiles at 50, with the camera at -10.
        player.transform.position = new Vector3((float)GOD.START_X / GOD.TILES_PER_UNIT, (float)GOD.START_Y / GOD.TILES_PER_UNIT, 25);
        player.AddComponent<PlayerBehavior>();
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        Collider(player, 0.04f);
        Make("Sword", false, "sword").transform.parent = player.transform;
        player.AddComponent<ChangeSkin>().spriteSheetName = "skins/hero";
        // ChangeSkin loads its sprites from this path, so the path must match spriteSheetName
        // above.
        Resources.Put("skins/hero", new Sprite { name = "player" }, new Sprite { name = "shield" });

        GameObject camera = Make("Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<ScreenScale>();
        camera.AddComponent<CameraFollow>().target = player.transform;

        GameObject wall = Make("wall", true, "wall");
        // The only solid prefab among the tiles.
        Collider(wall, 0.0625f);
        TileSpawner tiles = Make("Tiles").AddComponent<TileSpawner>();
        tiles.transform.position = new Vector3(0, 0, 50);
        tiles.target = player.transform;
        // Two floors then the wall, in the order of MapCreator's codes 0, 1 and 2; code 1 is also
        // floor. The wall's name "wall" is what Host.Show draws as '#'.
        tiles.tilePrefabs = new[] { Make("floor", true, "floor"), Make("floor", true, "floor"), wall };

        GameObject exit = Make("exit", true, "exit");
        exit.AddComponent<LevelExit>();
        // A trigger collider, so the exit is entered rather than walked into.
        Collider(exit, 0.06f, true);
        GameObject boss = Body<BigBoss>("boss", 0.08f);
        // The tag tells the boss apart from ordinary enemies.
        boss.tag = "Boss";
        ObjectSpawner spawner = Make("Spawner").AddComponent<ObjectSpawner>();
        spawner.transform.position = new Vector3(0, 0, 30);
        spawner.target = player.transform;
        // For each enemy cell the ObjectSpawner picks one of these three at random.
        spawner.enemyPrefabs = new[] { Body<EnemyBehavior>("enemy", 0.04f), Body<DervishAI>("dervish", 0.04f), Body<Breakable>("crate", 0.04f) };
        spawner.exitPrefab = exit;
        spawner.bossPrefab = boss;
        // From floor 3 on, the boss takes the exit's place.
        spawner.bossFloor = 3;

        GameObject selector = Make("Selector", false, "selector");
        selector.AddComponent<Animator>();
        selector.AddComponent<Selector>();

        GameObject hud = Make("HUD");
        hud.AddComponent<CanvasScaler>();
        hud.AddComponent<CanvasResizer>();
        hud.AddComponent<GUISNAP>();
        Bar<HealthScale>(hud, "Health");
        Bar<StamScale>(hud, "Stamina");
        Bar<ExpScaleUI>(hud, "Experience");
        // The background bar is made first; Host.Show reads the one without the background flag.
        Bar<BossHealth>(hud, "Boss bar back").background = true;
        Bar<BossHealth>(hud, "Boss bar");
    }

    static T Bar<T>(GameObject hud, string name) where T : MonoBehaviour, new()
    {
        GameObject bar = Make(name);
        bar.AddComponent<RectTransform>().parent = hud.transform;
        // The boss bars start with their Image hidden, so Show prints "off" until the Image is
        // enabled.
        if (typeof(T) == typeof(BossHealth)) bar.AddComponent<Image>().enabled = false;
        return bar.AddComponent<T>();
    }

    /// <summary>The stats' text, and a LoadLevel on to its default world, the Overworld.</summary>
    static void StatText(bool resetStats)
    {
        // DisplayStats goes on the same object as the Text it fills.
        Make("Stats").AddComponent<Text>().gameObject.AddComponent<DisplayStats>();
        Make("Next").AddComponent<LoadLevel>().resetStats = resetStats;
    }
}
