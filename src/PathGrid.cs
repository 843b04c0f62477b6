using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Cells of 0.1 from this object's position, centred on the points GlobalAction snaps to. Towers
/// are walls; walking enemies take the shortest free path from From to Goal, flying ones go straight.
/// </summary>
[AddComponentMenu("Project/Path/PathGrid")]
public class PathGrid : MonoBehaviour {

	public int Width = 21;
	public int Height = 21;
	public Vector3 From;
	public Vector3 Goal;

	private static PathGrid grid;
	private static int[] dx = {1, -1, 0, 0};
	private static int[] dz = {0, 0, 1, -1};

	void Awake () {
		grid = this;
	}

	//level direction straight to the goal, zero within half a cell of it
	public static Vector3 FilightDir(Vector3 pos) {
		if(grid == null) return Vector3.zero;
		Vector3 d = grid.Goal - pos;
		d.y = 0;
		if(d.magnitude < 0.05f) return Vector3.zero;
		return d.normalized;
	}

	//true when a tower at pos would leave no free path from From to Goal
	public static bool TestLock(Vector3 pos) {
		if(grid == null) return false;
		int from = grid.index(grid.From);
		return from < 0 || grid.field(grid.index(pos))[from] < 0;
	}

	//toward the next cell of the shortest free path, zero at the goal
	public static Vector3 GroundDir(Vector3 pos) {
		if(grid == null) return Vector3.zero;
		int[] d = grid.field(-1);
		int c = grid.index(pos);
		int best = c >= 0 && d[c] >= 0 ? d[c] : int.MaxValue;
		int next = -1;
		for(int i=0;i<4;i++) {
			int n = grid.index(pos + new Vector3(dx[i], 0, dz[i]) * 0.1f);
			if(n >= 0 && d[n] >= 0 && d[n] < best) {
				best = d[n];
				next = n;
			}
		}
		if(next < 0) return Vector3.zero;
		Vector3 dir = grid.center(next) - pos;
		dir.y = 0;
		return dir.normalized;
	}

	private int index(Vector3 pos) {
		int x = (int)Mathf.Floor((pos.x - transform.position.x) * 10 + 0.5f);
		int z = (int)Mathf.Floor((pos.z - transform.position.z) * 10 + 0.5f);
		if(x < 0 || z < 0 || x >= Width || z >= Height) return -1;
		return z * Width + x;
	}

	private Vector3 center(int i) {
		return transform.position + new Vector3(i % Width, 0, i / Width) * 0.1f;
	}

	//steps from each cell to the goal (-1: no way), with the towers and the cell wall as walls
	private int[] field(int wall) {
		int[] d = new int[Width * Height];
		bool[] block = new bool[d.Length];
		for(int i=0;i<d.Length;i++) d[i] = -1;
		if(wall >= 0) block[wall] = true;
		foreach(GameObject t in GameObject.FindGameObjectsWithTag("Tower")) {
			int c = index(t.transform.position);
			if(c >= 0) block[c] = true;
		}
		int goal = index(Goal);
		if(goal < 0 || block[goal]) return d;
		Queue<int> queue = new Queue<int>();
		d[goal] = 0;
		queue.Enqueue(goal);
		while(queue.Count > 0) {
			int c = queue.Dequeue();
			for(int i=0;i<4;i++) {
				int n = index(center(c) + new Vector3(dx[i], 0, dz[i]) * 0.1f);
				if(n < 0 || block[n] || d[n] >= 0) continue;
				d[n] = d[c] + 1;
				queue.Enqueue(n);
			}
		}
		return d;
	}
}
