// Stand-in for the Spine runtime: AnimationState remembers the animation per track and fires Complete after a fixed 1 s (each loop when looping). Not the real library.
using System.Collections.Generic;

namespace Spine
{
	public class Animation
	{
		public Animation(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
	}

	public class TrackEntry
	{
		public Animation animation;
		public int TrackIndex;
		public bool Loop;
		public float TrackTime;
	}

	public class AnimationState
	{
		/// <summary>
		/// Every animation counts as lasting this one second, unlike Spine, which ends each
		/// animation after its own duration.
		/// </summary>
		public const float AnimationDuration = 1f;

		public delegate void TrackEntryDelegate(TrackEntry trackEntry);

		public event TrackEntryDelegate Complete;

		private readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

		public float TimeScale = 1f;

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			TrackEntry entry = new TrackEntry { animation = new Animation(animationName), TrackIndex = trackIndex, Loop = loop };
			tracks[trackIndex] = entry;
			return entry;
		}

		public TrackEntry GetCurrent(int trackIndex)
		{
			TrackEntry entry;
			tracks.TryGetValue(trackIndex, out entry);
			return entry;
		}

		public void Update(float delta)
		{
			delta *= TimeScale;
			foreach (TrackEntry entry in new List<TrackEntry>(tracks.Values))
			{
				if (GetCurrent(entry.TrackIndex) != entry)
				{
					continue;
				}
				float before = entry.TrackTime;
				entry.TrackTime += delta;
				bool completed = entry.Loop
					? (int)(entry.TrackTime / AnimationDuration) > (int)(before / AnimationDuration)
					: before < AnimationDuration && entry.TrackTime >= AnimationDuration;
				if (completed && Complete != null)
				{
					Complete(entry);
				}
			}
		}
	}
}
