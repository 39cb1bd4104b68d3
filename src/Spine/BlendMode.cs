/*
 * Four blend modes, Normal through Screen, numbered 0 to 3.
 */
namespace Spine {
	public enum BlendMode {
		Normal,
		Additive,
		Multiply,
		Screen
	}
}
