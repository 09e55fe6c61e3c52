/*
 * Keeps a fixed 3D grid of spawned objects centered on this object's position and scrolls it as
 * the object moves, so the world looks endless along the enabled axes. Start waits briefly,
 * computes the grid origin and fills the cells through TryBuilding. Update then compares the
 * position with lastCheckpoint and, each time the object is a full spawnDistance away, steps
 * gridPos and calls one Shift method. Each Shift releases the layer leaving the grid, slides the
 * other cell references by one, and rebuilds the entering layer with TryBuilding, which picks a
 * type, adds random jitter and spawns only where InBounds accepts.
 */
using UnityEngine;
using System.Collections.Generic;

#pragma warning disable 649

public class Universe : MonoBehaviour
{

	#region Settings

	/// <summary>
	/// When set, ChooseObject picks the type from the current level and ignores bydistance and the
	/// chances.
	/// </summary>
	public bool bylevel;
	public bool bydistance;

	[System.Serializable]
	public class ObjectType
	{
		public string name;
		public Transform transform;
		/// <summary>
		/// Weight used only by the random mode of ChooseObject; weights are summed in list order
		/// against a roll in 0..1, so a total below 1 leaves some cells empty.
		/// </summary>
		public float chance;
	}

	public List<ObjectType> objectTypes = new List<ObjectType>();

	/// <summary>
	/// Size of one cell in world units per axis, and also how far the object must move before the
	/// grid shifts one step.
	/// </summary>
	public Vector3 spawnDistance = Vector3.one * 5;
	/// <summary>
	/// Cell counts per axis; each component is cast to int when the array is allocated.
	/// </summary>
	public Vector3 gridSize = new Vector3(6, 6, 6);
	public Vector3 originOffset = Vector3.zero;
	public bool generateInitially = true;

	public bool endlessAlongX = true;
	public bool endlessAlongY = true;
	public bool endlessAlongZ = true;

	public bool showHandles = true;

	#endregion

	#region Start

	PoolingSystem poolingSystem;
	/// <summary>
	/// When set, objects are spawned through the pooling system by prefab name; otherwise
	/// Instantiate is used.
	/// </summary>
	public bool use_pool;

	//---------------------------------------------------------
	// Start
	//---------------------------------------------------------
	System.Collections.IEnumerator Start ()
	{

		yield return new WaitForSeconds (0.1f);
		poolingSystem = PoolingSystem.Instance;
		UpdateOrigin ();

		// The checkpoint starts here, so the first shift on an axis comes after moving one full
		// spawnDistance from this position.
		lastCheckpoint = transform.position;

		CheckErrors();
		// Initialize runs after UpdateOrigin because TryBuilding places cells relative to origin.
		if (errorless) Initialize();

		yield return new WaitForSeconds (0.1f);
		// Starts the coroutine named OnRestart on easy.me only after the grid has been built and a
		// second delay has passed.
		easy.me.StartCoroutine("OnRestart");

	}

	#endregion

	#region ObjectType
	//---------------------------------------------------------
	// GetObjectType
	//---------------------------------------------------------
	public ObjectType GetObjectType (string name)
	{

		// Linear search; with duplicate names the first match wins, and null comes back when none
		// matches.
		foreach (ObjectType ot in objectTypes)
		{
			if (ot.name == name)
				return ot;
		}

		return null;

	}

	#endregion

	#region Initialize

	//---------------------------------------------------------
	// Initialize
	//---------------------------------------------------------
	void Initialize ()
	{

		// Allocating the grid is what lets Update start shifting, since Update checks grid for
		// null.
		grid = new Transform[(int)gridSize.x, (int)gridSize.y, (int)gridSize.z];

		// When false, the array exists but every cell stays null until shifts fill the entering
		// layers.
		if (generateInitially)
		{
			for (int x = 0; x < gridSize.x; x++)
			{
				for (int y = 0; y < gridSize.y; y++)
				{
					for (int z = 0; z < gridSize.z; z++)
					{
						TryBuilding(x, y, z);
					}
				}
			}
		}

	}

	ObjectType ChooseObject ()
	{
		if(bylevel){
			// Level number wrapped by the type count: level 7 with 3 types gives index 1.
			return objectTypes[(GameManager.me.inlevel)%objectTypes.Count];
		}else if (bydistance){
			float dist = Vector3.Distance(transform.position, Vector3.zero);
			// Distance from the world origin is truncated and divided by 100, so 250 units gives
			// index 2, wrapped by the type count.
			int index = (int)dist / 100;
			return objectTypes[index%objectTypes.Count];
		}else{
			float r = Random.Range(0f, 1f);
			for (int j = 0; j < objectTypes.Count; j++)
			{
				// The sum of chances for entries 0..j is recomputed on each pass: with chances 0.2
				// and 0.5 and r = 0.6, j = 0 gives 0.2, j = 1 gives 0.7 > 0.6, so entry 1 is
				// returned.
				float sum = 0;
				for (int k = j; k >= 0; k--)
				{
					sum += objectTypes[k].chance;
				}
				if (sum > r)
				{
					return objectTypes[j];
				}
			}
		}

		// Reached when the roll is not below the total weight; TryBuilding then leaves the cell
		// empty.
		return null;
	}

	#endregion

	#region Update

	//---------------------------------------------------------
	// Update
	//---------------------------------------------------------
	void Update ()
	{

		if (errorless && grid != null)
		{
			if (endlessAlongX)
			{
				if (transform.position.x >= lastCheckpoint.x + spawnDistance.x)
				{
					// The checkpoint moves one step per frame per direction, so a jump of several
					// cells is caught up over several frames. gridPos changes before the shift so
					// GridToWorld places the rebuilt layer at the new position.
					lastCheckpoint.x += spawnDistance.x;
					gridPos.x += 1;
					ShiftRight();
				}
				if (transform.position.x <= lastCheckpoint.x - spawnDistance.x)
				{
					lastCheckpoint.x -= spawnDistance.x;
					gridPos.x -= 1;
					ShiftLeft();
				}
			}
			if (endlessAlongZ)
			{
				if (transform.position.z >= lastCheckpoint.z + spawnDistance.z)
				{
					lastCheckpoint.z += spawnDistance.z;
					gridPos.z += 1;
					ShiftForward();
				}
				if (transform.position.z <= lastCheckpoint.z - spawnDistance.z)
				{
					lastCheckpoint.z -= spawnDistance.z;
					gridPos.z -= 1;
					ShiftBack();
				}
			}
			if (endlessAlongY)
			{
				if (transform.position.y >= lastCheckpoint.y + spawnDistance.y)
				{
					lastCheckpoint.y += spawnDistance.y;
					gridPos.y += 1;
					ShiftUp();
				}
				if (transform.position.y <= lastCheckpoint.y - spawnDistance.y)
				{
					lastCheckpoint.y -= spawnDistance.y;
					gridPos.y -= 1;
					ShiftDown();
				}
			}
		}

	}
	#endregion

	#region GridToWorld

	/// <summary>
	/// Parent for spawned objects; the Instantiate path reads paret.transform.
	/// </summary>
	public GameObject paret;
	//---------------------------------------------------------
	// GridToWorld
	//---------------------------------------------------------
	public Vector3 GridToWorld (int x, int y, int z, Vector3 offset)
	{

		// Cell index plus gridPos steps, times spawnDistance, measured from origin: x = 2,
		// gridPos.x = 3, spawnDistance.x = 5 puts the cell at origin.x + 25 + offset.x.
		return origin + new Vector3 ((x + gridPos.x) * spawnDistance.x + offset.x, (y + gridPos.y) * spawnDistance.y + offset.y, (z + gridPos.z) * spawnDistance.z + offset.z);

	}

	//---------------------------------------------------------
	// GridToWorld
	//---------------------------------------------------------
	Vector3 GridToWorld (int x, int y, int z)
	{

		return GridToWorld (x, y, z, Vector3.zero);

	}

	#endregion

	#region InBounds

	/// <summary>
	/// Half range of the symmetric per-axis jitter added to each spawn position.
	/// </summary>
	public Vector3 maxOffset;

	public bool useMaxX;
	public float maxX;

	public bool useMinX;
	public float minX;

	public bool useMaxY;
	public float maxY;

	public bool useMinY;
	public float minY;

	public bool useMaxZ;
	public float maxZ;

	public bool useMinZ;
	public float minZ;

	//---------------------------------------------------------
	// InBounds
	//---------------------------------------------------------
	public bool InBounds (Vector3 pos)
	{

		// Each limit is checked only when its use flag is set, and positions exactly on a limit
		// pass; with no flags set every position is accepted.
		return	((!useMinX || pos.x >= minX) &&
			(!useMaxX || pos.x <= maxX) &&
			(!useMinY || pos.y >= minY) &&
			(!useMaxY || pos.y <= maxY) &&
			(!useMinZ || pos.z >= minZ) &&
			(!useMaxZ || pos.z <= maxZ));

	}

	#endregion

	#region UpdateOrigin

	//---------------------------------------------------------
	// UpdateOrigin
	//---------------------------------------------------------
	public void UpdateOrigin ()
	{

		// Subtracts half the grid's extent so the grid is centered on this object: gridSize.x 6
		// and spawnDistance.x 5 give 12.5, so cell 0 sits 12.5 left and cell 5 12.5 right, before
		// originOffset.
		origin = transform.position - new Vector3 ((gridSize.x - 1) * spawnDistance.x / 2, (gridSize.y - 1) * spawnDistance.y / 2, (gridSize.z - 1) * spawnDistance.z / 2) + originOffset;

	}

	#endregion
	#region 3DNOISE
	/// <summary>
	/// Extra per-axis position range added after the symmetric jitter.
	/// </summary>
	public Vector3 min_off;
	public Vector3 max_off;
	/// <summary>
	/// Euler-angle range in degrees for the random rotation on each axis.
	/// </summary>
	public Vector3 min_rot;
	public Vector3 max_rot;
	#endregion

	#region TryBuilding

	//---------------------------------------------------------
	// TryBuilding
	//---------------------------------------------------------
	void TryBuilding (int x, int y, int z)
	{
			
		// Clearing first means the cell stays null when no type is chosen or the position fails
		// InBounds.
		grid [x, y, z] = null;
		ObjectType objType = ChooseObject();

		if (objType != null)
		{
			Vector3 offset = new Vector3 (Random.Range (-maxOffset.x, maxOffset.x), Random.Range (-maxOffset.y, maxOffset.y), Random.Range (-maxOffset.z, maxOffset.z));
			Vector3 pos = GridToWorld (x, y, z, offset);
			pos += new Vector3(Random.Range(min_off.x, max_off.x),Random.Range(min_off.y, max_off.y),Random.Range(min_off.z, max_off.z));
			Quaternion rot = Quaternion.Euler(new Vector3(Random.Range(min_rot.x, max_rot.x),Random.Range(min_rot.y, max_rot.y),Random.Range(min_rot.z, max_rot.z)));
			if (InBounds (pos))
			{
				// The pool is looked up by the prefab transform's name.
				if(use_pool) grid [x, y, z] = poolingSystem.InstantiateAPS (string.Empty + objType.transform.name, pos, rot, paret).transform;
				else grid [x, y, z] = Instantiate (objType.transform, pos, rot,paret.transform);
			}
		}

	}

	#endregion

	#region Shift

	//---------------------------------------------------------
	// CheckErrors
	//---------------------------------------------------------
	void CheckErrors ()
	{

	}

	//---------------------------------------------------------
	// ShiftRight
	//---------------------------------------------------------
	void ShiftRight ()
	{

		// Cells move toward lower x; ascending x reads slot x+1 before it is overwritten. Slot 0
		// is the layer leaving the grid and is released first; the last slot is refilled by
		// TryBuilding at the new gridPos.
		for (int x = 0; x < gridSize.x; x++)
		{
			for (int y = 0; y < gridSize.y; y++)
			{
				for (int z = 0; z < gridSize.z; z++)
				{
					if (x < gridSize.x - 1)
					{
						if (x == 0 && grid [x, y, z] != null)
						{
							grid [x, y, z].gameObject.DestroyAPS ();
						}
						grid [x, y, z] = grid [x + 1, y, z];
					}
					else
					{
						TryBuilding (x, y, z);
					}
				}
			}
		}

	}

	//---------------------------------------------------------
	// ShiftLeft
	//---------------------------------------------------------
	void ShiftLeft ()
	{

		// Mirror of ShiftRight: descending x so each slot copies x-1 before that slot changes; the
		// last slot leaves and slot 0 is rebuilt. Float counters are cast to int for indexing.
		for (float x = gridSize.x - 1; x >= 0; x--)
		{
			for (float y = 0; y < gridSize.y; y++)
			{
				for (float z = 0; z < gridSize.z; z++)
				{
					if (x > 0)
					{
						if (x == gridSize.x - 1 && grid [(int)x, (int)y, (int)z] != null)
						{
							grid [(int)x, (int)y, (int)z].gameObject.DestroyAPS ();
						}
						grid [(int)x, (int)y, (int)z] = grid [(int)x - 1, (int)y, (int)z];
					}
					else
					{
						TryBuilding ((int)x, (int)y, (int)z);
					}
				}
			}
		}

	}

	//---------------------------------------------------------
	// ShiftForward
	//---------------------------------------------------------
	void ShiftForward ()
	{

		// Same pattern along z: slot 0 leaves, each slot takes z+1, and the last z layer is
		// rebuilt.
		for (int x = 0; x < gridSize.x; x++)
		{
			for (int y = 0; y < gridSize.y; y++)
			{
				for (int z = 0; z < gridSize.z; z++)
				{
					if (z < gridSize.z - 1)
					{
						if (z == 0 && grid [x, y, z] != null)
						{
							grid [x, y, z].gameObject.DestroyAPS ();
						}
						grid [x, y, z] = grid [x, y, z + 1];
					}
					else
					{
						TryBuilding (x, y, z);
					}
				}
			}
		}

	}

	//---------------------------------------------------------
	// ShiftBack
	//---------------------------------------------------------
	void ShiftBack ()
	{

		for (int x = 0; x < gridSize.x; x++)
		{
			for (int y = 0; y < gridSize.y; y++)
			{
				// Descending z so each slot copies z-1 before it changes; the last z layer leaves
				// and z 0 is rebuilt.
				for (float z = gridSize.z - 1; z >= 0; z--)
				{
					if (z > 0)
					{
						if (z == gridSize.z - 1 && grid [x, y, (int)z] != null)
						{
							grid [x, y, (int)z].gameObject.DestroyAPS ();
						}
						grid [x, y, (int)z] = grid [x, y, (int)z - 1];
					}
					else
					{
						TryBuilding (x, y, (int)z);
					}
				}
			}
		}

	}

	//---------------------------------------------------------
	// ShiftUp
	//---------------------------------------------------------
	void ShiftUp ()
	{

		for (int x = 0; x < gridSize.x; x++)
		{
			for (int y = 0; y < gridSize.y; y++)
			{
				// Same pattern along y: row 0 leaves, each row takes y+1, and the top row is
				// rebuilt.
				for (float z = 0; z < gridSize.z; z++)
				{
					if (y < gridSize.y - 1)
					{
						if (y == 0 && grid [x, y, (int)z] != null)
						{
							grid [x, y, (int)z].gameObject.DestroyAPS ();
						}
						grid [x, y, (int)z] = grid [x, y + 1, (int)z];
					}
					else
					{
						TryBuilding (x, y, (int)z);
					}
				}
			}
		}
	}

	//---------------------------------------------------------
	// ShiftDown
	//---------------------------------------------------------
	void ShiftDown ()
	{

		for (int x = 0; x < gridSize.x; x++)
		{
			// Descending y so each row copies the one below before it is overwritten; the top row
			// leaves and row 0 is rebuilt.
			for (int y = (int)gridSize.y - 1; y >= 0; y--)
			{
				for (int z = 0; z < gridSize.z; z++)
				{
					if (y > 0)
					{
						if (y == gridSize.y - 1 && grid [x, y, z] != null)
						{
							grid [x, y, z].gameObject.DestroyAPS ();
						}
						grid [x, y, z] = grid [x, y - 1, z];
					}
					else
					{
						TryBuilding (x, y, z);
					}
				}
			}
		}

	}

	#endregion

	#region Reusable Vars

	/// <summary>
	/// One spawned instance per cell, indexed by position inside the moving window; null means an
	/// empty cell.
	/// </summary>
	Transform[,,] grid;
	Vector3 origin;
	/// <summary>
	/// Whole-cell steps taken on each axis since start, added to cell indices in GridToWorld.
	/// </summary>
	Vector3 gridPos = Vector3.zero;
	/// <summary>
	/// Position at which the last shift on each axis happened.
	/// </summary>
	Vector3 lastCheckpoint;
	Vector3 offset;
	/// <summary>
	/// Gates Initialize in Start and all shifting in Update.
	/// </summary>
	bool errorless = true;

	#endregion
}
