/*
 * A persistent singleton that holds game-wide state and helpers as statics: map constants and the
 * current tile map, the player stats, boss fight flags, and helpers for sounds, loot, energy balls
 * and scene changes. Awake keeps the first instance across scene loads and destroys any later
 * copy. Each scene change through LOAD_NEXT, LOAD_END or GAME_OVER clears the map, resets the
 * world's static collections, and sets genMap so that Update builds a new map. reseting is held
 * true during a transition, so a nested call returns at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class GOD : MonoBehaviour {

    /// <summary>
    /// Positions are snapped to steps of 1/HALF_HEIGHT world units; TILES_PER_UNIT converts tile
    /// counts to world units.
    /// </summary>
    public static int HALF_HEIGHT = 128;
    public static int TILES_PER_UNIT = 8;
    public static int START_X = 5;
    public static int START_Y = 5;
    public static GOD INSTANCE;
    public static int MAP_X;
    public static int MAP_Y;
    public bool debug;
    private static int[,] tilemap;
    public bool genMap;
    public static bool reseting;
    public static PlayerStats ps;

    public GameObject[] lootTable;
    public GameObject[] keyItems;

    public GameObject eball;

    public static bool fightingBoss;
    public static float bossHealth;

    public AudioClip[] sounds;

    /// <summary>
    /// Each ball spawns 0.1 units along direction at z 23 and moves at direction × 0.3. With unit
    /// directions, every ball shares a speed of 0.3.
    /// </summary>
    public static void createEball(Vector2 direction, Transform loc)
    {
        if (!INSTANCE) return;
        Vector3 pos = loc.position;
        pos.x += direction.x * 0.1f;
        pos.y += direction.y * 0.1f;
        pos.z = 23;
        GameObject eb = Instantiate(INSTANCE.eball, pos, loc.rotation);
        if (eb)
        {
            Rigidbody2D eball = eb.GetComponent<Rigidbody2D>();
            eball.velocity = direction * 0.3f;
        }
        else Debug.Log("WHY");
    }

    public AudioSource soundSource;

    public static void playSound(int id)
    {
        if (!INSTANCE) return;
        // id must be a valid index into sounds.
        INSTANCE.soundSource.PlayOneShot(INSTANCE.sounds[id]);
    }

    /// <summary>
    /// Builds the map on first request, and again after a transition has cleared it.
    /// </summary>
    public static int[,] GET_MAP()
    {
        if (tilemap == null) tilemap = MapCreator.newMap();
        return tilemap;
    }

    public static void LOAD_END()
    {
        if (reseting) return;
        reseting = true;
        tilemap = null;
        INSTANCE.genMap = true;
        resetWorld();
        UnityEngine.SceneManagement.SceneManager.LoadScene("GameEnd");
        reseting = false;
    }

    public static void LOAD_NEXT()
    {
        if (reseting) return;
        reseting = true;
        // Moves to the next floor before loading the stat screen.
        ps.floor++;
        tilemap = null;
        INSTANCE.genMap = true;
        resetWorld();
        UnityEngine.SceneManagement.SceneManager.LoadScene("StatScreen");
        reseting = false;
    }

    public static void spawnLoot(int value, Vector3 position)
    {
        if (!INSTANCE) return;
        if (INSTANCE.lootTable.Length < 1) return;
        // Picks a random prefab from lootTable.
        Instantiate(INSTANCE.lootTable[Random.Range(0, INSTANCE.lootTable.Length)], position, INSTANCE.transform.rotation);
    }

    public static void spawnKeyLoot(int id, Vector3 position)
    {
        if (!INSTANCE) return;
        if (INSTANCE.keyItems.Length < 1) return;
        // id must be a valid index into keyItems.
        Instantiate(INSTANCE.keyItems[id], position, INSTANCE.transform.rotation);
    }

    public static void GAME_OVER()
    {
        if (reseting) return;
        reseting = true;
        tilemap = null;
        INSTANCE.genMap = true;
        resetWorld();
        UnityEngine.SceneManagement.SceneManager.LoadScene("GameOver");
        reseting = false;
    }

    private static void resetWorld()
    {
        // Replaces the shared collections and clears the map size and boss flag before a new map
        // is built.
        ObjectSpawner.spawned = new Dictionary<KeyValuePair<int, int>, bool>();
        MapCreator.doors = new List<MapCreator.Door>();
        MapCreator.rooms = new List<MapCreator.Room>();
        MAP_X = 0; MAP_Y = 0;
        fightingBoss = false;
    }

    void Start()
    {
        ps = GetComponent<PlayerStats>();
        soundSource = GetComponent<AudioSource>();
    }

	/// <summary>
	/// Runs before Start, so the singleton exists early. When genMap is set on the first instance,
	/// a map is built at once.
	/// </summary>
	void Awake()
    {
        if (INSTANCE == null)
        {
            INSTANCE = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }
        if (genMap)
        {
            resetWorld();
            tilemap = MapCreator.newMap();
            genMap = false;
        }
    }

    void Update()
    {
        // Regenerates the map on the first frame after a transition or LoadLevel sets genMap.
        if(genMap)
        {
            resetWorld();
            tilemap = MapCreator.newMap();
            genMap = false;
        }
    }
}
