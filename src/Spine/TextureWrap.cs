/*
 * Three texture wrap modes numbered 0 to 2, MirroredRepeat first.
 */
namespace Spine {
	public enum TextureWrap {
		MirroredRepeat,
		ClampToEdge,
		Repeat
	}
}
