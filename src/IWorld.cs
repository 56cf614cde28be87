/*
 * Read-only block lookup by x, y, z; World adds the setter.
 */
namespace Blocksters.Terrain.chunk {
	public interface IWorld {
		Block this[int x, int y, int z] { get; }
	}
}
