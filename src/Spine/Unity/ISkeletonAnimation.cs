/*
 * Implementers raise three bone update events, each passing the raising ISkeletonAnimation itself,
 * expose their Skeleton, and provide a LateUpdate method.
 */
using UnityEngine;

namespace Spine.Unity {
	public delegate void UpdateBonesDelegate (ISkeletonAnimation animated);

	public interface ISkeletonAnimation {
		event UpdateBonesDelegate UpdateLocal;
		event UpdateBonesDelegate UpdateWorld;
		event UpdateBonesDelegate UpdateComplete;

		void LateUpdate ();

		Skeleton Skeleton { get; }
	}
}
