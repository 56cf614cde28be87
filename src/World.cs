/*
 * Stores blocks sparsely, keyed by the text "x,y,z" of their coordinates.
 */
using System.Collections.Generic;

namespace Blocksters.Terrain.chunk {
	public class World : IWorld {
		/// <summary>
		/// A new BlockType: not solid, not diggable, digSound plant, the enum's first value.
		/// </summary>
		static Block air = new Block(new BlockType());
		Dictionary<string, Block> blocks = new Dictionary<string, Block>();

		// A place never set holds air.
		public Block this[int x, int y, int z] {
			get {
				Block block;
				return blocks.TryGetValue(x + "," + y + "," + z, out block) ? block : air;
			}
			set { blocks[x + "," + y + "," + z] = value; }
		}
	}
}
