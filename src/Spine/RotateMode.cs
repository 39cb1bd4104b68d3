/*
 * Three rotate modes: Tangent, Chain and ChainScale, numbered 0 to 2.
 */
namespace Spine {
	public enum RotateMode {
		Tangent,
		Chain,
		ChainScale
	}
}
