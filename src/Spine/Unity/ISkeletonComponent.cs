/*
 * Implementers expose their SkeletonDataAsset and Skeleton, each as a read-only property.
 */
using UnityEngine;

namespace Spine.Unity {
	public interface ISkeletonComponent {
		SkeletonDataAsset SkeletonDataAsset { get; }
		Skeleton Skeleton { get; }
	}
}
