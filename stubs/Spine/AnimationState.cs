// Stand-in for the Spine runtime's AnimationState, TrackEntry, Event and EventData: tracks of
// queued animations advanced by Update. An animation without data lasts no time: its track entry
// completes on the frame after it starts, raising Complete and then End, and the next queued entry
// (or none) takes the track.
using System.Collections.Generic;
using UnityEngine;

namespace Spine {
	public class AnimationState {
		public delegate void TrackEntryDelegate (TrackEntry trackEntry);
		public delegate void TrackEntryEventDelegate (TrackEntry trackEntry, Event e);

		public event TrackEntryDelegate Complete, End;
		// Raised by the events keyed in an animation's data; there is no such data here.
#pragma warning disable CS0067
		public event TrackEntryEventDelegate Event;
#pragma warning restore CS0067

		readonly List<TrackEntry> tracks = new List<TrackEntry>();
		readonly SkeletonData data;

		public AnimationState (SkeletonData data) {
			this.data = data ?? new SkeletonData();
		}

		/// <summary>The entry playing on the track, or null.</summary>
		public TrackEntry GetCurrent (int trackIndex) {
			return trackIndex < tracks.Count ? tracks[trackIndex] : null;
		}

		/// <summary>Plays the animation on the track at once, ending what was there.</summary>
		public TrackEntry SetAnimation (int trackIndex, string animationName, bool loop) {
			ClearTrack(trackIndex);
			TrackEntry entry = NewEntry(animationName, loop, 0);
			SetCurrent(trackIndex, entry);
			return entry;
		}

		/// <summary>Queues the animation after the last one on the track; on an empty track it plays at once.</summary>
		public TrackEntry AddAnimation (int trackIndex, string animationName, bool loop, float delay) {
			TrackEntry entry = NewEntry(animationName, loop, delay);
			TrackEntry last = GetCurrent(trackIndex);
			if (last == null) {
				SetCurrent(trackIndex, entry);
			} else {
				while (last.next != null) last = last.next;
				last.next = entry;
			}
			return entry;
		}

		/// <summary>Queues an empty animation, which returns the track to the setup pose.</summary>
		public TrackEntry AddEmptyAnimation (int trackIndex, float mixDuration, float delay) {
			return AddAnimation(trackIndex, "<empty>", false, delay);
		}

		/// <summary>Ends the entry on the track and drops the entries queued after it.</summary>
		public void ClearTrack (int trackIndex) {
			TrackEntry current = GetCurrent(trackIndex);
			if (current == null) return;
			tracks[trackIndex] = null;
			current.next = null;
			OnEnd(current);
		}

		/// <summary>Advances every track by the time, in seconds.</summary>
		public void Update (float delta) {
			int frame = Time.frameCount;
			for (int i = 0; i < tracks.Count; i++) {
				TrackEntry entry = tracks[i];
				if (entry == null || entry.startFrame >= frame) continue;
				if (entry.delay > 0) {
					entry.delay -= delta;
					if (entry.delay > 0) continue;
				}
				entry.trackTime += delta;
				float duration = entry.animation.duration;
				if (entry.trackTime < duration) continue;
				if (entry.loop && duration > 0) {
					while (entry.trackTime >= duration * (entry.completed + 1)) {
						entry.completed++;
						OnComplete(entry);
					}
					continue;
				}
				OnComplete(entry);
				if (tracks[i] != entry) continue;
				TrackEntry next = entry.next;
				tracks[i] = null;
				OnEnd(entry);
				if (next != null && tracks[i] == null) SetCurrent(i, next);
			}
		}

		TrackEntry NewEntry (string animationName, bool loop, float delay) {
			Animation animation = data.FindAnimation(animationName) ?? new Animation(animationName, 0);
			return new TrackEntry(animation, loop, delay);
		}

		void SetCurrent (int trackIndex, TrackEntry entry) {
			while (tracks.Count <= trackIndex) tracks.Add(null);
			tracks[trackIndex] = entry;
			entry.startFrame = Time.frameCount;
		}

		void OnComplete (TrackEntry entry) {
			entry.OnComplete();
			if (Complete != null) Complete(entry);
		}

		void OnEnd (TrackEntry entry) {
			entry.OnEnd();
			if (End != null) End(entry);
		}
	}

	public class TrackEntry {
		internal readonly Animation animation;
		internal bool loop;
		internal float delay, trackTime;
		internal int completed, startFrame;
		internal TrackEntry next;

		public event AnimationState.TrackEntryDelegate Complete, End;

		internal TrackEntry (Animation animation, bool loop, float delay) {
			this.animation = animation;
			this.loop = loop;
			this.delay = delay;
		}

		public Animation Animation { get { return animation; } }

		/// <summary>Seconds played of the animation.</summary>
		public float TrackTime { get { return trackTime; } set { trackTime = value; } }

		internal void OnComplete () { if (Complete != null) Complete(this); }
		internal void OnEnd () { if (End != null) End(this); }
	}

	public class Event {
		internal readonly EventData data;

		public Event (EventData data) {
			this.data = data;
		}

		public EventData Data { get { return data; } }
	}

	public class EventData {
		internal readonly string name;

		public EventData (string name) {
			this.name = name;
		}

		public string Name { get { return name; } }
	}
}
