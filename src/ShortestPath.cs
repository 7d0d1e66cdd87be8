using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Result cells hold the step count at first discovery, or -1 if never reached. The goal cell is
/// always overwritten with -5. Arrays are indexed [y, x].
/// </summary>
public class ShortestPath {

	private struct Node{
		public int x;
		public int y;
		public int count;
		public Node (int c_x, int c_y, int co) {
			x = c_x;
			y = c_y;
			count = co;
		}
	}

	/*
	@param map which tiles can be travelled through. Walls are 2, enemies are 1

	@param startx, starty the given starting location, x and y

	@param goalx, goaly the ending tile. pathfinding stops when either the player finds the tile
	or the tiles are depleted
	*/
	public static int[,] getShortArray(int[,] map, int startx, int starty, int goalx, int goaly) {
		//shortest path array that will be returned
		int[,] result = new int[map.GetLength(0), map.GetLength(1)];
	
		//blank all the tiles
		for (int i = 0; i < map.GetLength(0); i++) {
			for (int j = 0; j < map.GetLength(1); j++) {
				result[i, j] = -1;
			}
		}

		//create a queue sorted by lowest number of rounds
		PriorityQueue<Node> activeNodes = new PriorityQueue<Node>();
		activeNodes.Add(new Node(startx, starty, 0), 0);
		//set the first node (starting game node) to be 0 rounds
		result[starty, startx] = 0;
		bool done = false;

		while (activeNodes.hasNext() && !done) {
			//remove the highest (lowest round count) to work on
			Node activeNode = activeNodes.removeTop();
			// The goal is tested when dequeued, not when found. A goal on a 1 or 2 tile is never
			// queued, so the whole reachable area is searched.
			if (activeNode.x == goalx && activeNode.y==goaly) {
				done = true;
			} else {
				//if is past the left wall, attempting to check for tiles to the left
				if (activeNode.x > 0) {
					checkHeur(map, result, activeNode, activeNodes, -1, 0, goalx, goaly);
				}
				//if is not the far right wall, check for tiles to the right of node
				if (activeNode.x < (map.GetLength(1) - 1)) {
					checkHeur(map, result, activeNode, activeNodes, 1, 0, goalx, goaly);
				}
				//if is past the bottom wall, check for nodes down from this node
				if (activeNode.y > 0) {
					checkHeur(map, result, activeNode, activeNodes, 0, -1, goalx, goaly);
				}
				//if this node is not on the top wall, check for tiles above of this node
				if (activeNode.y < (map.GetLength(0) - 1)) {
					checkHeur(map, result, activeNode, activeNodes, 0, 1, goalx, goaly);
				}
			}
		}
		// Set whether or not the goal was reached.
		result [goaly, goalx] = -5;
		if (!done) {
			Debug.Log("Didn't find the goal!");
		}
		return result;
	}

	private static bool checkHeur(int[,] map, int[,] result, Node node, PriorityQueue<Node> activeNodes, int shift_x, int shift_y, int goalx, int goaly) {
		//check if there is a wall
		if (map[node.y + shift_y, node.x+shift_x] == 2 || map[node.y + shift_y, node.x+shift_x] == 1) {
			return false;
		}
		//check if point has not already been found
		if (result [node.y + shift_y, node.x+shift_x] == -1) {
			//find distance traveled from start + distance to goal
			int priority = heur(node, shift_x, shift_y, goalx, goaly);

			//create a new node with the new location and rounds increased
			Node n = new Node(node.x + shift_x, node.y + shift_y, node.count + 1);

			//add it to the active nodes list sorted by distance
			activeNodes.Add(n, priority);
			//set the "map" to keep count of how many rounds it has been since the nodes were generated
			result [node.y + shift_y, node.x + shift_x] = n.count;
			return true;
		} else {
			return false;
		}
		
	}
	//given the astar heur of rounds and estimated distance to player
	private static int heur(Node node, int movex, int movey, int goalx, int goaly) {
		//number of rounds
		int dist = node.count;
		//distance to player in x and y
		dist += Mathf.Abs(goalx - (node.x+movex));
		// Example: a node at (2,2) with count 3 moving +1 in x toward goal (6,4) scores 3 + 3 + 2
		// = 8. The parent's count is used, not the new one.
		dist += Mathf.Abs(goaly - (node.y+movey));
		//smaller distances are better
		return dist;
	}
	
}
