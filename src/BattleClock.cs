/// <summary>
/// The battle's time of day. Each day time (morning, noon, evening, night) lasts DayTimeDuration;
/// DayTimer is the progress through the current one, and a new day starts after the night.
/// </summary>
public class BattleClock
{
	private readonly AnimationTimer dayTimer = new AnimationTimer();
	private EDayTime dayTime = EDayTime.Morning;
	private int daysInGame;
	private Measure elapsed;

	public EDayTime DayTime
	{
		get { return dayTime; }
		set { dayTime = value; }
	}

	public EDayTime CurrentDayTime
	{
		get { return dayTime; }
	}

	public AnimationTimer DayTimer
	{
		get { return dayTimer; }
	}

	public AnimationTimer DayTimePhase
	{
		get { return dayTimer; }
	}

	public AnimationTimer GetDayPhase()
	{
		return dayTimer;
	}

	/// <summary>Whole days passed since the battle began.</summary>
	public int DaysInGame
	{
		get { return daysInGame; }
	}

	/// <summary>
	/// The day time and its progress, as the tutorial sets them: assigning a day time sets
	/// DayTime, and the result's C is the progress of DayTimer.
	/// </summary>
	public Slot C
	{
		get { return new Slot(this, dayTime); }
		set { dayTime = value.DayTime; }
	}

	public void Advance(Measure step)
	{
		elapsed = elapsed + step;
		if (dayTimer.IncrementCycled(step, Global.Consts.Battle.Time.DayTimeDuration))
		{
			if (dayTime == EDayTime.Night)
			{
				dayTime = EDayTime.Morning;
				daysInGame += 1;
			}
			else
			{
				dayTime = dayTime + 1;
			}
		}
	}

	/// <summary>Battle time simulated so far, in seconds.</summary>
	public Measure ElapsedTime()
	{
		return elapsed;
	}

	public sealed class Slot
	{
		private readonly BattleClock clock;

		public Slot(BattleClock clock, EDayTime dayTime)
		{
			this.clock = clock;
			this.DayTime = dayTime;
		}

		public EDayTime DayTime
		{
			get;
			private set;
		}

		public Measure C
		{
			get { return clock.DayTimer.Progress; }
			set { clock.DayTimer.Progress = value; }
		}

		public static implicit operator Slot(EDayTime dayTime)
		{
			return new Slot(null, dayTime);
		}
	}
}
