// Stand-in for the Spine runtime's Skeleton, SkeletonData, Skin, Attachment and Animation: a
// skeleton holds its colour, its skin and the attachment names set on its slots. The game's
// skeleton art is absent, so skeleton data offers no animations and no attachments.
using System.Collections.Generic;

namespace Spine {
	public class Skeleton {
		internal SkeletonData data;
		internal Skin skin;
		public float r = 1, g = 1, b = 1, a = 1;
		readonly Dictionary<string, string> slotAttachments = new Dictionary<string, string>();

		public Skeleton (SkeletonData data) {
			this.data = data ?? new SkeletonData();
		}

		public void SetSkin (string skinName) {
			skin = new Skin(skinName);
		}

		/// <summary>Puts the slots back to the setup pose: the attachments set on them are cleared.</summary>
		public void SetToSetupPose () {
			slotAttachments.Clear();
		}

		/// <summary>The attachment of that name for the slot, or null; there is no attachment data.</summary>
		public Attachment GetAttachment (string slotName, string attachmentName) {
			return null;
		}

		/// <summary>Shows the named attachment on the slot, or none for null.</summary>
		public void SetAttachment (string slotName, string attachmentName) {
			if (attachmentName == null) slotAttachments.Remove(slotName);
			else slotAttachments[slotName] = attachmentName;
		}

		/// <summary>The attachment name set on the slot, or null.</summary>
		public string GetSlotAttachmentName (string slotName) {
			string name;
			return slotAttachments.TryGetValue(slotName, out name) ? name : null;
		}
	}

	public class SkeletonData {
		internal readonly List<Animation> animations = new List<Animation>();

		/// <summary>The animation of that name, or null.</summary>
		public Animation FindAnimation (string animationName) {
			foreach (Animation animation in animations)
				if (animation.name == animationName) return animation;
			return null;
		}
	}

	public class Skin {
		internal readonly string name;

		public Skin (string name) {
			this.name = name;
		}
	}

	public class Attachment {
	}

	public class Animation {
		internal readonly string name;
		internal readonly float duration;

		public Animation (string name, float duration) {
			this.name = name;
			this.duration = duration;
		}

		public string Name { get { return name; } }
		public float Duration { get { return duration; } }
	}
}
