/*
 * Moves an enemy through the maze toward the latest sound it can hear, otherwise toward random
 * grid cells, and kills the player on contact. Update reads from the shared SoundTracker.tracker,
 * steers by LookAt with pitch flattened, and moves in a straight line with MoveTowards. A stun
 * pauses all of this for three seconds. Grid and world coordinates convert through the cell size
 * taken from MazeDrawer. DFS and ShortestPathFunction search the MazeGenerator.maze grid and
 * return cell paths ordered from the end back to the start.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Security;
using Random = System.Random;
using System.Linq;
using System.Reflection.Emit;

public class EasyEnemy : MonoBehaviour {
	
	public float speed = 2f;
	public float targetDistance;
	private GameObject player;
	private GameObject initScripts;
	public float lastHeardX = 3;
	public float lastHeardY= 3;

	public bool stunned;
	/// <summary>
	/// Time.realtimeSinceStartup at the moment the stun began.
	/// </summary>
	public float ms_stun;
	
	private Transform target;
	private float cubeThickness;

	public bool arrived = true;

	public void stun() {
		this.ms_stun = Time.realtimeSinceStartup;
		this.stunned = true;
	}

	public void attack() {
		Player_Stats.State.dead = true;
	}
	
	void Start () {
		this.initScripts = GameObject.FindGameObjectWithTag("InitialScripts");
		this.player = GameObject.FindGameObjectWithTag("Player");

		this.nextPosition = new Vector3 (9, 1.9f, 9);
		this.target = player.transform;
		this.cubeThickness = this.initScripts.GetComponent<MazeDrawer>().cube_h;
		this.rnd = new System.Random();
	}

	void Update () {

		targetDistance = Vector3.Distance(target.position, transform.position);
		// Contact is checked before the stun test, so a stunned enemy still kills within 2 units.
		if (targetDistance <= 2) { attack(); }
		if (this.stunned) {
			if (Time.realtimeSinceStartup - this.ms_stun > 3) {
				this.stunned = false;
			}
			return;
		}

		Vec position = PositionToGrid(this.transform.position);

		// get_last_heard removes the sounds it returns or passes over, so a sound taken by one
		// enemy is gone for all the others.
		Vector2 last_heard = SoundTracker.tracker.get_last_heard(transform.position.x, transform.position.z);
		if (last_heard.x != -1 || last_heard.y != -1) {
			this.nextPosition.x = last_heard.x;
			this.nextPosition.y = 1.9f;
			this.nextPosition.z = last_heard.y;
		}
		// Within 1 unit on both x and z counts as arrived. Next's upper bound is exclusive, so x
		// falls on cells 1..w-3, placed in world units as the drawer lays them.
		if (Mathf.Abs(this.nextPosition.x - transform.position.x) < 1 &&
			Mathf.Abs(this.nextPosition.z - transform.position.z) < 1) {
			this.nextPosition = GridToPosition(new Vec(rnd.Next(1, MazeGenerator.maze.w-2), rnd.Next(1, MazeGenerator.maze.h-2)));
		}


		// Facing keeps only yaw; the position is set directly, moving straight toward the target
		// at speed units per second.
		transform.LookAt(this.nextPosition);
		transform.eulerAngles = new Vector3(0,transform.eulerAngles.y, 0);
		float directed_speed = this.speed*Time.deltaTime;
		this.transform.position = Vector3.MoveTowards(
			this.transform.position,
			this.nextPosition,
			directed_speed
		);
	}

	/// <summary>
	/// Variant that follows only heard sounds, keeping the last one in lastHeardPosition and
	/// exposing the raw reading in lastHeardX and lastHeardY.
	/// </summary>
	void _Update () {

		Vector2 last_heard = SoundTracker.tracker.get_last_heard(transform.position.x, transform.position.z);
		this.lastHeardX = last_heard.x;
		this.lastHeardY = last_heard.y;
		float directed_speed = this.speed*Time.deltaTime;
		
		// Unlike Update, this requires both coordinates to differ from -1.
		if (last_heard.x != -1 && last_heard.y != -1) {
			this.lastHeardPosition = last_heard;
		}
		transform.LookAt(V2toV3(lastHeardPosition));
		this.transform.position = Vector3.MoveTowards(
			this.transform.position, 
			V2toV3(lastHeardPosition), 
			directed_speed);
	}

	private Vector3 V2toV3(Vector2 v) {
		return new Vector3(v.x, 1.9f, v.y);
	}
	/// <summary>
	/// Grid cell with value equality on x and y, so HashSet and Dictionary treat two instances of
	/// the same cell as one key.
	/// </summary>
	public class Vec {
		public int x; public int y;
		public Vec (int x, int y) {
			this.x = x; this.y = y;			
		}
		public bool Equals(Vec vec) { return this.x == vec.x && this.y == vec.y; }
		public override bool Equals(object o) { return o is Vec && Equals((Vec)o); }
		public static bool operator==(Vec a ,Vec b) { return a.Equals(b); }
		public static bool operator!=(Vec a ,Vec b) { return !(a.Equals(b)); }
		public override int GetHashCode() {
			int hash = 1007;
			hash = hash*1123+x.GetHashCode();
			hash = hash*297+y.GetHashCode();
			return hash;
 		}
	}
	
	private Vector2 lastHeardPosition;
	private Vector3 nextPosition;
	private List<Vec> path;
	private Random rnd;
	
	private Vec PositionToGrid(Vector2 position) {
		int x = (int)Math.Floor(position.x/this.cubeThickness);
		int y = (int)Math.Floor(position.y/this.cubeThickness);
		return new Vec(x,y);
	}
	/// <summary>
	/// Uses world x and z; with cell size 3, x = 7.5 floors to column 2 and x = 5 floors to column
	/// 1.
	/// </summary>
	private Vec PositionToGrid(Vector3 position) {
		int x = (int)Math.Floor(position.x/this.cubeThickness);
		int y = (int)Math.Floor(position.z/this.cubeThickness);
		return new Vec(x,y);
	}
	/// <summary>
	/// Inverse scaling: cell (2, 3) maps to world (6, 1.9, 9), the point where the drawer centres
	/// that cell.
	/// </summary>
	private Vector3 GridToPosition(Vec vec) {
		float x = vec.x*this.cubeThickness;
		float y = vec.y*this.cubeThickness;
		return new Vector3(x,1.9f,y);
	}
	/// <summary>
	/// Depth-limited depth-first search over non-wall cells, trying +x, +y, -x, -y in turn. visited
	/// is shared across all branches and never cleared, so each cell is expanded at most once per
	/// search. A found path lists the end first and this vertex last, because each level appends
	/// itself after the recursive result; depth 7 or more returns null.
	/// </summary>
	public List<Vec> DFS(Vec vertex, Vec end, HashSet<Vec> visited, int depth) {

		visited.Add(vertex);
		if (depth >= 7) {
			return null;
		}
		// get_at takes the row first, which the drawer lays along world x, so x is the row. A wall
		// cell ends the branch unless it is the end cell, which yields an empty path.
		if (MazeGenerator.maze.get_at(vertex.x,vertex.y)) {
			if (vertex == end) {
				return new List<Vec>();	
			}
			return null;
		}
		if (vertex == end) {
			List<Vec> path = new List<Vec>();
			path.Add(vertex);
			return path;
		}
		Vec[] children = new Vec[]{
			new Vec(vertex.x+1,vertex.y),new Vec(vertex.x,vertex.y+1),
			new Vec(vertex.x-1,vertex.y),new Vec(vertex.x,vertex.y-1)
		};
		foreach(Vec child in children) {
			if (!visited.Contains(child)) {
				List<Vec> r = DFS(child,end,visited,depth+1);
				if (r != null) {
					r.Add(vertex);
					return r;
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Breadth-first search from start to end over non-wall cells, where previous maps each reached
	/// cell to the cell it was reached from. A wall start returns null. Walls are skipped before
	/// the end test, so a wall end is never reached unless it equals start. The end cell is not
	/// entered in previous; the result, also stored in path, is end, then the cell it was found
	/// from, then its predecessors back to start.
	/// </summary>
	public List<Vec> ShortestPathFunction(Vec start, Vec end)
 {
  Dictionary<Vec, Vec> previous = new Dictionary<Vec, Vec>();
  Queue<Vec> Q = new Queue<Vec>();
  Q.Enqueue(start);
  if (MazeGenerator.maze.get_at(start.x,start.y)) {
	return null;
  }
  Vec last = new Vec(0, 0);
  bool found = false;
  while (Q.Count > 0) {
   last = Q.Dequeue();
   if (last.Equals(end)) {
	   break;
   } 
   Vec[] neighbors = new Vec[]{
	   new Vec(last.x + 1, last.y),
	   new Vec(last.x, last.y + 1),
	   new Vec(last.x - 1, last.y),
	   new Vec(last.x, last.y - 1)
   };
   foreach(Vec v in neighbors) {
    bool visited = false;
    // Visited means already entered in previous; start itself is not in it.
    foreach(Vec pre in previous.Keys) {
     if (pre.Equals(v)) {
      visited = true;
      break;
     }
    }
    if (visited) {
     continue;
    }
    if (MazeGenerator.maze.get_at(v.x,v.y)) {
     continue;
    }
    if (v.Equals(end)) {
     found = true;
     break;
    }
    previous[v] = last;
    Q.Enqueue(v);
   }
   if (found) {
    break;
   }
  }
  Debug.Log(start.x + " " + start.y + "    " + last.x + " " + last.y);
  // From the end back to the start, as DFS orders its path; null when the end was not reached.
  this.path = found || last.Equals(end) ? new List<Vec>{end} : null;
  if (found) {
   this.path.Add(last);
   while (!last.Equals(start)) {
    last = previous[last];
    this.path.Add(last);
   }
  }
  return this.path;
 }
}
