/*
 * Three body states for an example: Idle, Running, Jumping.
 */
namespace Spine.Unity.Examples {
	public enum SpineBeginnerBodyState {
		Idle,
		Running,
		Jumping
	}
}
