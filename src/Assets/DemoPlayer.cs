/*
 * Plays a timeline of takes against a clock, which is the song time while the song is playing and
 * otherwise the serialized t. Each Run collects the event starts and ends that fall between the
 * previous time and the current one, sets up or cleans up takes in time order, then runs every
 * active take. Seeking backwards clears all active takes and rescans from the start.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TimelineEvent {
	public float StartTime;
	public float EndTime;
	public SceneTake Take;
}

[Serializable]
public class Timeline {
	public TimelineEvent[] Events;
}

public class DemoPlayer : MonoBehaviour {
	[SerializeField]
	public float Duration;

	[SerializeField]
	private Timeline Timeline;

	[SerializeField]
	private AudioSource song;

	[SerializeField]
	private float t;
	public float CurrTime {
		// In play mode with a song, setting the time seeks the audio. Otherwise it stores t, and
		// in the editor outside play mode it runs immediately, so the chosen time shows without
		// Update.
		set {
			if (song != null && Application.isPlaying) {
				song.time = value;
			} else {
				t = value;
			}

			if (Application.isEditor && !Application.isPlaying) {
				Run(t);
			}
		}

		get {
			// A paused or stopped song falls back to the stored t, not to song.time.
			if (song != null && song.isPlaying) {
				return song.time;
			}

			return t;
		}
	}

	private HashSet<TimelineEvent> activeTimelineEvents = new HashSet<TimelineEvent>();

	private void Start() {
		if (Application.isEditor) {
			CurrTime = t;
		}
	}

	private void Update() {
		Run(CurrTime);
	}

	/// <summary>
	/// Starting at -1 lets events whose StartTime is 0 be caught on the first run, because the
	/// bounds are inclusive.
	/// </summary>
	private float prev_t = -1f;
	public void Run(float t) {
		if (t < prev_t) {
			prev_t = -1f;
			// The snapshot is needed because InactivateEvent removes entries from the set during
			// the loop.
			foreach (var timelineEvent in activeTimelineEvents.ToArray()) {
				InactivateEvent(timelineEvent);
			}
		}

		var occurrences = GatherTimelineEventsForTimePeriod(prev_t, t);
		prev_t = t;

		foreach (var occurrence in occurrences) {
			// The active check matters because inclusive bounds gather a start equal to prev_t
			// again on the next frame. An event that both starts and ends within one interval is
			// activated and then deactivated in the same call, so it never gets Run.
			if (occurrence.type == TimelineEventOccurrenceType.BEGIN && !activeTimelineEvents.Contains(occurrence.ev)) {
				occurrence.ev.Take.Setup();
				ActivateEvent(occurrence.ev);
			} else if (occurrence.type == TimelineEventOccurrenceType.END) {
				InactivateEvent(occurrence.ev);
			}
		}

		foreach (var timelineEvent in activeTimelineEvents) {
			// Takes receive the absolute timeline time, not time relative to StartTime.
			timelineEvent.Take.Run(t);
		}
	}

	private void ActivateEvent(TimelineEvent ev) {
		Debug.Log("ACTIVATE: " + ev.Take.name);
		ev.Take.Setup();
		activeTimelineEvents.Add(ev);
	}

	private void InactivateEvent(TimelineEvent ev) {
		Debug.Log("INACTIVATE: " + ev.Take.name);
		ev.Take.Cleanup();
		activeTimelineEvents.Remove(ev);
	}

	private enum TimelineEventOccurrenceType {
		BEGIN, END
	}

	private class TimelineEventOccurrence {
		public TimelineEvent ev;
		public TimelineEventOccurrenceType type;
		public float t;
	}

	private TimelineEventOccurrence[] GatherTimelineEventsForTimePeriod(float t0, float t1) {
		List<TimelineEventOccurrence> occurrences = new List<TimelineEventOccurrence>();
		foreach (var timelineEvent in this.Timeline.Events) {
			if (timelineEvent.StartTime >= t0 && timelineEvent.StartTime <= t1) {
				occurrences.Add(new TimelineEventOccurrence {
					ev = timelineEvent,
					type = TimelineEventOccurrenceType.BEGIN,
					t = timelineEvent.StartTime,
				});
			}

			if (timelineEvent.EndTime >= t0 && timelineEvent.EndTime <= t1) {
				occurrences.Add(new TimelineEventOccurrence {
					ev = timelineEvent,
					type = TimelineEventOccurrenceType.END,
					t = timelineEvent.EndTime,
				});
			}
		}

		occurrences.Sort((a, b) => {
			if (a.t != b.t) {
				return a.t.CompareTo(b.t);
			} 

			// At equal times, the comparer puts a after an END of a different event and before its
			// own END. Every other tie compares equal.
			if (b.type == TimelineEventOccurrenceType.END) {
				if (a.ev != b.ev) {
					return 1;
				} else {
					return -1;
				}
			}

			return 0;
		});

		return occurrences.ToArray();
	}
}
