/*
 * A delegate receives one MeshGeneratorBuffers value carrying a vertex count, vertex, UV and color
 * arrays, and the MeshGenerator in use.
 */
using UnityEngine;

namespace Spine.Unity {	
	public delegate void MeshGeneratorDelegate (MeshGeneratorBuffers buffers);

	public struct MeshGeneratorBuffers {
		public int vertexCount;
		public Vector3[] vertexBuffer;
		public Vector2[] uvBuffer;
		public Color32[] colorBuffer;
		public MeshGenerator meshGenerator;
	}
}
