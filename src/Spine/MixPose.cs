/*
 * Three mix poses: Setup, Current and CurrentLayered, numbered 0 to 2.
 */
namespace Spine {
	public enum MixPose {
		Setup,
		Current,
		CurrentLayered
	}
}
