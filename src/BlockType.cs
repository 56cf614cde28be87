/*
 * Kind of block: solid and diggable flags plus one DigSound.
 */
namespace Blocksters.Terrain.chunk {
	public class BlockType {
		public enum DigSound { plant, ground, stone, sand, wood, snow, glass, ice, iron }

		public bool solid;
		public bool diggable;
		public DigSound digSound;
	}
}
