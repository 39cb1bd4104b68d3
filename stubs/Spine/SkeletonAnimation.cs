// Stand-in for the Spine Unity runtime's SkeletonAnimation, SkeletonDataAsset and
// SkeletonExtensions: a component that holds a Skeleton and an AnimationState made from its
// skeleton data, and advances the state each frame by the scaled time times its timeScale.
using UnityEngine;

namespace Spine.Unity {
	public class SkeletonAnimation : MonoBehaviour, ISkeletonComponent, IAnimationStateComponent {
		public SkeletonDataAsset skeletonDataAsset;
		public string initialSkinName = "default";
		public bool loop;
		public float timeScale = 1;
		[SerializeField] string _animationName;

		Skeleton mSkeleton;
		AnimationState mState;

		public Skeleton skeleton { get { Initialize(false); return mSkeleton; } }
		public AnimationState state { get { Initialize(false); return mState; } }

		public Skeleton Skeleton { get { return skeleton; } }
		public AnimationState AnimationState { get { return state; } }
		public SkeletonDataAsset SkeletonDataAsset { get { return skeletonDataAsset; } }

		/// <summary>
		/// The animation on track 0; setting it plays that animation there (looping when loop is
		/// set), and an empty name clears the track.
		/// </summary>
		public string AnimationName {
			get {
				TrackEntry entry = state.GetCurrent(0);
				return entry == null ? null : entry.animation.name;
			}
			set {
				if (_animationName == value && state.GetCurrent(0) != null) return;
				_animationName = value;
				if (string.IsNullOrEmpty(value)) state.ClearTrack(0);
				else state.SetAnimation(0, value, loop);
			}
		}

		void Awake () {
			Initialize(false);
		}

		/// <summary>
		/// Makes the skeleton (with the initial skin) and the state from the data, and starts the
		/// animation set for the start.
		/// </summary>
		public void Initialize (bool overwrite) {
			if (mSkeleton != null && !overwrite) return;
			SkeletonData data = skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData(true) : null;
			mSkeleton = new Skeleton(data);
			if (!string.IsNullOrEmpty(initialSkinName) && initialSkinName != "default")
				mSkeleton.SetSkin(initialSkinName);
			mState = new AnimationState(data);
			if (!string.IsNullOrEmpty(_animationName))
				mState.SetAnimation(0, _animationName, loop);
		}

		void Update () {
			state.Update(Time.deltaTime * timeScale);
		}

		/// <summary>A new object with a SkeletonAnimation of the data.</summary>
		public static SkeletonAnimation NewSkeletonAnimationGameObject (SkeletonDataAsset skeletonDataAsset) {
			GameObject go = new GameObject("New Spine GameObject");
			SkeletonAnimation anim = go.AddComponent<SkeletonAnimation>();
			anim.skeletonDataAsset = skeletonDataAsset;
			anim.Initialize(true);
			return anim;
		}
	}

	/// <summary>
	/// The skeleton data of one exported skeleton. Its art is absent, so the data holds no
	/// animations.
	/// </summary>
	public class SkeletonDataAsset : UnityEngine.Object {
		SkeletonData mData;

		public SkeletonData GetSkeletonData (bool quiet) {
			if (mData == null) mData = new SkeletonData();
			return mData;
		}
	}

	public static class SkeletonExtensions {
		public static void SetColor (this Skeleton skeleton, Color color) {
			skeleton.r = color.r;
			skeleton.g = color.g;
			skeleton.b = color.b;
			skeleton.a = color.a;
		}
	}
}
