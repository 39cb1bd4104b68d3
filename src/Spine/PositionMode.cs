/*
 * Positions come in two modes: Fixed is 0, Percent is 1.
 */
namespace Spine {
	public enum PositionMode {
		Fixed, Percent
	}
}
