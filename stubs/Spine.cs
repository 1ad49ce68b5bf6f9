// Stand-in for the Spine runtime: SkeletonAnimation and the animation state that the scripts
// queue their animations on. The skeleton data is art and is missing, so every animation lasts
// one placeholder second and nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
	public Spine.AnimationState state = new Spine.AnimationState();
	public Spine.Skeleton skeleton = new Spine.Skeleton();

	void Update()
	{
		state.Update(Time.deltaTime);
	}
}

namespace Spine
{
	public class Animation
	{
		internal string name;

		public string Name => name;
	}

	public class TrackEntry
	{
		internal Animation animation;
		internal bool loop;
		internal float delay;
		internal float time;

		public Animation Animation => animation;
	}

	public class Event
	{
		public int Int;
	}

	public class Skeleton
	{
		/// <summary>
		/// The attachment shown in each slot, by slot name.
		/// </summary>
		public readonly Dictionary<string, string> attachments = new Dictionary<string, string>();

		public void SetToSetupPose()
		{
			attachments.Clear();
		}

		public void SetAttachment(string slotName, string attachmentName)
		{
			attachments[slotName] = attachmentName;
		}
	}

	/// <summary>
	/// Each track plays its current entry and then its queue. End is raised while the ending entry
	/// is still current, Start once the next one is.
	/// </summary>
	public class AnimationState
	{
		public delegate void StartEndDelegate(AnimationState state, int trackIndex);

		public const float Duration = 1;

		readonly Dictionary<int, List<TrackEntry>> tracks = new Dictionary<int, List<TrackEntry>>();

		public event StartEndDelegate Start;
		public event StartEndDelegate End;

		public TrackEntry GetCurrent(int trackIndex) => Track(trackIndex).FirstOrDefault();

		/// <summary>
		/// Drops the queue and replaces the current entry at once.
		/// </summary>
		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			var track = Track(trackIndex);
			if (track.Count > 1)
			{
				track.RemoveRange(1, track.Count - 1);
			}
			var entry = Entry(animationName, loop, 0);
			track.Add(entry);
			if (track.Count > 1)
			{
				Next(trackIndex, track);
			}
			else
			{
				Start?.Invoke(this, trackIndex);
			}
			return entry;
		}

		/// <summary>
		/// Queues an entry: with a delay above 0 it starts that many seconds after the entry before
		/// it started, with 0 or less when that entry ends. On an empty track it starts at once.
		/// </summary>
		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			var track = Track(trackIndex);
			var entry = Entry(animationName, loop, delay);
			track.Add(entry);
			if (track.Count == 1)
			{
				Start?.Invoke(this, trackIndex);
			}
			return entry;
		}

		public void Update(float delta)
		{
			foreach (var trackIndex in tracks.Keys.ToArray())
			{
				var track = tracks[trackIndex];
				if (track.Count == 0)
				{
					continue;
				}
				track[0].time += delta;
				while (track.Count > 0)
				{
					var current = track[0];
					float endsAt = track.Count > 1 && track[1].delay > 0 ? track[1].delay : Duration;
					if (current.time < endsAt || (current.loop && track.Count == 1))
					{
						break;
					}
					if (track.Count > 1)
					{
						track[1].time = current.time - endsAt;
					}
					Next(trackIndex, track);
				}
			}
		}

		List<TrackEntry> Track(int trackIndex)
		{
			if (!tracks.TryGetValue(trackIndex, out var track))
			{
				track = tracks[trackIndex] = new List<TrackEntry>();
			}
			return track;
		}

		static TrackEntry Entry(string animationName, bool loop, float delay)
		{
			return new TrackEntry { animation = new Animation { name = animationName }, loop = loop, delay = delay };
		}

		void Next(int trackIndex, List<TrackEntry> track)
		{
			var ending = track[0];
			End?.Invoke(this, trackIndex);
			track.Remove(ending);
			if (track.Count > 0)
			{
				Start?.Invoke(this, trackIndex);
			}
		}
	}
}
