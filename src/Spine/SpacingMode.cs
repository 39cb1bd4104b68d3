/*
 * Three spacing modes: Length, Fixed and Percent, numbered 0 to 2.
 */
namespace Spine {
	public enum SpacingMode {
		Length,
		Fixed,
		Percent
	}
}
