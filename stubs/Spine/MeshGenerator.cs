// Stand-in for the Spine Unity runtime's MeshGenerator, which MeshGeneratorBuffers names. Nothing
// is drawn here, so it builds no meshes.
namespace Spine.Unity {
	public class MeshGenerator {
	}
}
