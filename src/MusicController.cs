using UnityEngine;

/// <summary>
/// The battle's music on the game's music source: one looping track per day time, switched as the
/// day time changes. Pausing hands the source over (the pause track plays on it), so on resume
/// the day track is set again. Stop ends the day music for the rest of the battle; a single clip
/// (the end-game fanfare) can still be played after it.
/// </summary>
public class MusicController
{
	private readonly AudioSource source;
	private readonly AudioClip[] dayTimeClips;
	private EDayTime playing = EDayTime.Unknown;
	private bool paused;
	private bool stopped;

	/// <summary>dayTimeClips is indexed by EDayTime.</summary>
	public MusicController(AudioSource source, AudioClip[] dayTimeClips)
	{
		this.source = source;
		this.dayTimeClips = dayTimeClips;
	}

	public void SetDayTime(EDayTime dayTime, Measure progress)
	{
		if (paused || stopped)
		{
			return;
		}
		AudioClip clip = (int)dayTime < dayTimeClips.Length ? dayTimeClips[(int)dayTime] : null;
		playing = dayTime;
		if (clip != null && source.clip != clip)
		{
			source.clip = clip;
			source.loop = true;
			source.Play();
		}
	}

	public void Update(BattleClock clock)
	{
		if (clock.DayTime != playing)
		{
			SetDayTime(clock.DayTime, clock.DayTimer.Progress);
		}
	}

	public void Pause()
	{
		paused = true;
		source.Pause();
	}

	public void Resume()
	{
		paused = false;
		playing = EDayTime.Unknown;
		source.clip = null;
	}

	public void Stop()
	{
		stopped = true;
		source.Stop();
	}

	public void PlayClip(AudioClip clip)
	{
		source.clip = clip;
		source.loop = false;
		source.Play();
	}
}
