/*
 * Wraps one BlockType as the value World stores for a place.
 */
namespace Blocksters.Terrain.chunk {
	public struct Block {
		public BlockType type;

		public Block(BlockType type) {
			this.type = type;
		}
	}
}
