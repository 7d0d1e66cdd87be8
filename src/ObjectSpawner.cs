using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Puts the map's objects into the world as the player comes near: an enemy on each cell of code
/// 1, and the exit, or the boss on the boss floor, at the middle of the last room. Each cell is
/// handled once a floor.
/// </summary>
public class ObjectSpawner : MonoBehaviour {

	public static Dictionary<KeyValuePair<int, int>, bool> spawned = new Dictionary<KeyValuePair<int, int>, bool>();
	public GameObject[] enemyPrefabs;
	public GameObject exitPrefab;
	public GameObject bossPrefab;
	public Transform target;
	public int bossFloor = 3;
	// Half-extents in tiles of the window around the target, about the screen's.
	int gridx = 10;
	int gridy = 7;
	float delay = .1f;
	float nextSpawn;

	void Update () {
		nextSpawn -= Time.deltaTime;
		if(nextSpawn > 0) return;
		nextSpawn = delay;
		int[,] map = GOD.GET_MAP();
		MapCreator.Room last = MapCreator.rooms[MapCreator.rooms.Count - 1];
		int px = (int)Mathf.Round(target.position.x * GOD.TILES_PER_UNIT);
		int py = (int)Mathf.Round(target.position.y * GOD.TILES_PER_UNIT);
		for(int x = px - gridx; x <= px + gridx; x++) {
			for(int y = py - gridy; y <= py + gridy; y++) {
				var point = new KeyValuePair<int, int>(x, y);
				if(x < 0 || x >= GOD.MAP_X || y < 0 || y >= GOD.MAP_Y || spawned.ContainsKey(point)) continue;
				spawned[point] = true;
				Vector3 pos = new Vector3((float)x / GOD.TILES_PER_UNIT, (float)y / GOD.TILES_PER_UNIT, transform.position.z);
				if(map[y, x] == 1)
					Instantiate(enemyPrefabs[Random.Range(0, enemyPrefabs.Length)], pos, transform.rotation);
				if(x == last.x + last.width / 2 && y == last.y + last.height / 2)
					Instantiate(GOD.ps.floor >= bossFloor ? bossPrefab : exitPrefab, pos, transform.rotation);
			}
		}
	}
}
