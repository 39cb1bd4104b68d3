/*
 * Implementers expose the AnimationState they use through one read-only property.
 */
using UnityEngine;

namespace Spine.Unity {
	public interface IAnimationStateComponent {
		AnimationState AnimationState { get; }
	}
}
