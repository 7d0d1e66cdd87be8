using UnityEngine;
using System.Collections.Generic;

public class TileSpawner : MonoBehaviour {

	public GameObject[] tilePrefabs;
	public Transform target;
	public Dictionary<KeyValuePair<int, int>, GameObject> tiles;
	/// <summary>
	/// Half-extents in tiles, so the loaded window is 35 by 21 tiles around the player.
	/// </summary>
	int gridx = 17;
	int gridy = 10;
	//these extra squares are deleted, and lazily loaded
	//makes the delete and pop-in animations smooth
	int edgex = 2;
	int edgey = 2;
	float delay = .05f;
	float nextAdd;
	float nextDelete;

	// Use this for initialization
	void Start () {
		tiles = new Dictionary<KeyValuePair<int, int>, GameObject>();
		SpawnMap();
		// Add and remove alternate. Add runs at 0.05 s and remove runs 0.05 s later, then the
		// cycle repeats, so each runs every 0.1 s.
		nextAdd = delay;
		nextDelete = delay * 2;
	}

	Vector2 getPlayerTiles() {
		Vector2 result = Vector2.zero;
		result.x = (int)Mathf.Round(target.position.x * GOD.TILES_PER_UNIT);
		result.y = (int)Mathf.Round(target.position.y * GOD.TILES_PER_UNIT);
		return result;
	}

	/// <summary>
	/// Dictionary.Add throws on a duplicate key, so this only runs on the empty dictionary from
	/// Start.
	/// </summary>
	void SpawnMap() {
		//get the player pos as tiles
		Vector2 current = getPlayerTiles();
		//get the unit size of each tile
		float size = 1f / GOD.TILES_PER_UNIT;
		//get the map object created in the GOD
		int[,] list = GOD.GET_MAP();
		//loop through players tiles, using grid range specified outside GOD.TILES_PER_UNIT
		for(int i = -gridx; i <= gridx; i++) {
			for(int j = -gridy; j <= gridy; j++) {
				//if the tile is within the map bounds
				int cur_x = (int)(i + current.x);
				int cur_y = (int)(j + current.y);
				// Map values index tilePrefabs, so every value must be below tilePrefabs.Length.
				// The map is indexed [y, x].
				if(cur_x >= 0 && cur_x < GOD.MAP_X &&
					cur_y >= 0 && cur_y < GOD.MAP_Y) {
						//store th epoint
						var point = new KeyValuePair<int, int>(cur_x, cur_y);
						//get the type of tile
						GameObject tilePrefab = tilePrefabs[list[cur_y, cur_x]];
						//instantiate the object in world space
						tiles.Add(point, Instantiate(tilePrefab,
						new Vector3(cur_x * size, 
						cur_y * size, 
						transform.position.z), 
						transform.rotation));
				}
			}
		}
	}
	void addTiles() {
		//get the player pos as tiles
		Vector2 current = getPlayerTiles();
		//get the unit size of each tile
		float size = 1f / GOD.TILES_PER_UNIT;
		//get the map object created in the GOD
		int[,] list = GOD.GET_MAP();
		//loop through players tiles, using grid range 
		for(int i = -gridx; i <= gridx; i++) {
			for(int j = -gridy; j <= gridy; j++) {
				//if the tile is within the map bounds
				int cur_x = (int)(i + current.x);
				int cur_y = (int)(j + current.y);
				if(cur_x >= 0 && cur_x < GOD.MAP_X &&
					cur_y >= 0 && cur_y < GOD.MAP_Y) {
						//store th epoint
						var point = new KeyValuePair<int, int>(cur_x, cur_y);
						//get the type of tile
						GameObject tilePrefab = tilePrefabs[list[cur_y, cur_x]];
						//if the dictionary already has this point, don't load twice
						if(!tiles.ContainsKey(point)) {
						tiles.Add(point, Instantiate(tilePrefab,
						new Vector3(cur_x * size, 
						cur_y * size, 
						transform.position.z), 
						transform.rotation));
						}
				}
			}
		}
	}
	void removeTiles() {
		Vector2 current = getPlayerTiles();
		// Keys are copied first because removing from a dictionary while enumerating it throws.
		List<KeyValuePair<int,int>> list = new List<KeyValuePair<int, int>>(tiles.Keys);
		foreach(KeyValuePair<int,int> key in list) {
			// Tiles are only removed beyond grid plus edge. The two-tile margins stay loaded, so
			// small moves don't churn.
			if(key.Key < current.x - gridx - edgex ||
				key.Key > current.x + gridx + edgex ||
				key.Value < current.y - gridy - edgey ||
				key.Value > current.y + gridy + edgey) {
					GameObject temp = tiles[key];
					tiles.Remove(key);
					if(temp) Destroy(temp);
				}
		}
	}
	
	// Update is called once per frame
	void Update () {
		//pressing q hides the tile under the mouse
		if(Input.GetKeyDown(KeyCode.Q)) {
			int x = (int)Mathf.Round(ScreenScale.WORLD_MOUSE.x * GOD.TILES_PER_UNIT);
			int y = (int)Mathf.Round(ScreenScale.WORLD_MOUSE.y * GOD.TILES_PER_UNIT);
			KeyValuePair<int,int> key = new KeyValuePair<int, int>(x, y);
			// The hidden tile stays in the dictionary, so addTiles won't recreate it until it is
			// removed and reloaded.
			if(tiles.ContainsKey(key))
				tiles[key].SetActive(false);
			Debug.Log("Mousex: " + x + " Mousey: " + y);
		}

		//after a delay add new tiles
		if(nextAdd > 0) {
			nextAdd -= Time.deltaTime;
			if(nextAdd <= 0) {
				addTiles();
				nextDelete = delay;
			}
		}
		//after another delay, delete all extraneous tiles
		if(nextDelete > 0) {
			nextDelete -= Time.deltaTime;
			if(nextDelete <= 0) {
				removeTiles();
				nextAdd = delay;
			}
		}
	}
}
