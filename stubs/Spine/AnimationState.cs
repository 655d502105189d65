// Stand-in for the Spine runtime (Spine): animation tracks that play one-second animations,
// queue follow-ups, and raise Complete and Event as the real AnimationState does.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Spine
{
    /// <summary>What an event key is: its name.</summary>
    public class EventData
    {
        public string Name { get; }

        public EventData(string name)
        {
            Name = name;
        }
    }

    /// <summary>One firing of an event key.</summary>
    public class Event
    {
        public EventData Data { get; }

        public Event(EventData data)
        {
            Data = data;
        }
    }

    /// <summary>An animation playing, or waiting to play, on a track.</summary>
    public class TrackEntry
    {
        /// <summary>The animation's name.</summary>
        public string Name { get; }

        public bool Loop { get; }

        /// <summary>Seconds played so far, across loops; negative while a delay is pending.</summary>
        public float Time { get; internal set; }

        /// <summary>Seconds into the previous entry at which this one starts.</summary>
        internal float Delay;

        internal TrackEntry Next;

        internal TrackEntry(string name, bool loop)
        {
            Name = name;
            Loop = loop;
        }
    }

    /// <summary>Plays animations on numbered tracks; each animation lasts one second.</summary>
    public class AnimationState
    {
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

        public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);

        /// <summary>Raised when a track's animation reaches its end, and at the end of each loop.</summary>
        public event CompleteDelegate Complete;

        /// <summary>Raised for each event key the playhead passes.</summary>
        public event EventDelegate Event;

        private const float Duration = 1f;

        private readonly List<TrackEntry> tracks = new List<TrackEntry>();
        private readonly Func<string, IEnumerable<(float time, string name)>> eventsOf;

        /// <param name="eventsOf">The event keys (time, name) listed for an animation name.</param>
        internal AnimationState(Func<string, IEnumerable<(float time, string name)>> eventsOf)
        {
            this.eventsOf = eventsOf;
        }

        /// <summary>The entry playing on the track, or null.</summary>
        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        /// <summary>Plays the animation on the track from its start, dropping anything queued there.</summary>
        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            SetCurrent(trackIndex, new TrackEntry(animationName, loop));
        }

        /// <summary>
        /// Queues the animation after the track's last entry, to start once that entry has played
        /// delay seconds; a delay of zero or less counts from that entry's end.
        /// </summary>
        public void AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry entry = new TrackEntry(animationName, loop);
            TrackEntry last = GetCurrent(trackIndex);
            if (last == null)
            {
                entry.Time = -Math.Max(delay, 0f);
                SetCurrent(trackIndex, entry);
                return;
            }
            while (last.Next != null)
            {
                last = last.Next;
            }
            entry.Delay = delay <= 0f ? Duration + delay : delay;
            last.Next = entry;
        }

        /// <summary>Advances every track by delta seconds, raising events and completions in order.</summary>
        internal void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry entry = tracks[i];
                if (entry == null)
                {
                    continue;
                }
                float from = entry.Time;
                entry.Time += delta;
                Advance(i, entry, from, entry.Time);

                // A handler may have replaced the track's entry; then the new one starts next frame.
                while (tracks[i] == entry && entry.Next != null && entry.Time >= entry.Next.Delay)
                {
                    // An entry queued after its start time had passed starts at the start of this step.
                    TrackEntry next = entry.Next;
                    next.Time = entry.Time - Math.Max(next.Delay, from);
                    tracks[i] = next;
                    entry = next;
                    from = 0f;
                    Advance(i, entry, 0f, entry.Time);
                }
            }
        }

        private void SetCurrent(int trackIndex, TrackEntry entry)
        {
            while (tracks.Count <= trackIndex)
            {
                tracks.Add(null);
            }
            tracks[trackIndex] = entry;
        }

        /// <summary>Raises what the entry's playhead passes going from one time to the other.</summary>
        private void Advance(int trackIndex, TrackEntry entry, float from, float to)
        {
            var keys = eventsOf(entry.Name)
                .Select(k => (time: Math.Clamp(k.time, 0f, Duration), k.name))
                .OrderBy(k => k.time)
                .ToList();
            int loop = Math.Max(0, (int)Math.Floor(from / Duration));
            while (entry.Loop || loop == 0)
            {
                float start = loop * Duration;
                float end = start + Duration;
                bool reachesEnd = from < end && to >= end;
                foreach (var key in keys)
                {
                    float at = start + key.time;
                    bool passed = key.time < Duration ? at >= from && at < to : reachesEnd;
                    if (passed)
                    {
                        Event?.Invoke(this, trackIndex, new Event(new EventData(key.name)));
                        if (tracks[trackIndex] != entry)
                        {
                            return;
                        }
                    }
                }
                if (!reachesEnd)
                {
                    return;
                }
                Complete?.Invoke(this, trackIndex, loop + 1);
                if (tracks[trackIndex] != entry)
                {
                    return;
                }
                loop++;
            }
        }
    }
}
