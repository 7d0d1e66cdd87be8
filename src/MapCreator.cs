using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds each floor: rooms of floor within walls, each new room joined to one already placed
/// through a door in the wall between them. Cells use ShortestPath's codes: 0 floor, 1 a floor
/// cell where an enemy starts, 2 wall. Maps are indexed [y, x].
/// </summary>
public static class MapCreator {

	public class Room {
		public int x, y, width, height;
		public Room(int r_x, int r_y, int w, int h) {
			x = r_x; y = r_y; width = w; height = h;
		}
	}

	public class Door {
		public int x, y;
		public Door(int d_x, int d_y) {
			x = d_x; y = d_y;
		}
	}

	public static List<Room> rooms = new List<Room>();
	public static List<Door> doors = new List<Door>();
	static int roomCount = 6;

	public static int[,] newMap() {
		GOD.MAP_X = 40;
		GOD.MAP_Y = 30;
		int[,] map = new int[GOD.MAP_Y, GOD.MAP_X];
		for (int y = 0; y < GOD.MAP_Y; y++)
			for (int x = 0; x < GOD.MAP_X; x++)
				map[y, x] = 2;

		// The first room holds the start tile (5, 5).
		carve(map, new Room(3, 3, Random.Range(4, 8), Random.Range(4, 7)));
		for (int tries = 0; rooms.Count < roomCount && tries < 200; tries++) {
			Room from = rooms[Random.Range(0, rooms.Count)];
			int w = Random.Range(4, 10), h = Random.Range(4, 8);
			int side = Random.Range(0, 4);
			int dx, dy, x, y;
			// The door is a cell of the wall line beside "from"; the new room lies past it.
			if (side < 2) {
				dy = Random.Range(from.y, from.y + from.height);
				dx = side == 0 ? from.x + from.width : from.x - 1;
				x = side == 0 ? dx + 1 : dx - w;
				y = dy - Random.Range(0, h);
			} else {
				dx = Random.Range(from.x, from.x + from.width);
				dy = side == 2 ? from.y + from.height : from.y - 1;
				y = side == 2 ? dy + 1 : dy - h;
				x = dx - Random.Range(0, w);
			}
			Room room = new Room(x, y, w, h);
			if (!fits(map, room)) continue;
			carve(map, room);
			map[dy, dx] = 0;
			doors.Add(new Door(dx, dy));
		}

		// Enemies stand only on cells at odd offsets inside a room, so the cells around them stay
		// joined; the middle of the last room is kept for the exit.
		Room last = rooms[rooms.Count - 1];
		for (int r = 1; r < rooms.Count; r++) {
			Room room = rooms[r];
			for (int n = Random.Range(1, 4); n > 0; n--) {
				int x = room.x + 1 + 2 * Random.Range(0, (room.width - 1) / 2);
				int y = room.y + 1 + 2 * Random.Range(0, (room.height - 1) / 2);
				if (room != last || x != last.x + last.width / 2 || y != last.y + last.height / 2)
					map[y, x] = 1;
			}
		}
		return map;
	}

	/// <summary>
	/// A room fits where it and a one-cell wall around it are all wall inside the map's edge.
	/// </summary>
	static bool fits(int[,] map, Room room) {
		if (room.x < 1 || room.y < 1 || room.x + room.width >= GOD.MAP_X || room.y + room.height >= GOD.MAP_Y)
			return false;
		for (int y = room.y - 1; y <= room.y + room.height; y++)
			for (int x = room.x - 1; x <= room.x + room.width; x++)
				if (map[y, x] != 2) return false;
		return true;
	}

	static void carve(int[,] map, Room room) {
		for (int y = room.y; y < room.y + room.height; y++)
			for (int x = room.x; x < room.x + room.width; x++)
				map[y, x] = 0;
		rooms.Add(room);
	}
}
