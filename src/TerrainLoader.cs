/*
 * Holds the world that blocks are read from, a new World by default.
 */
using UnityEngine;
using Blocksters.Terrain.chunk;

public class TerrainLoader : MonoBehaviour {
	public IWorld world = new World();
}
