/// <summary>
/// A value from MIN (0) to MAX (1) that is moved by time steps divided by a duration. The code
/// also calls it AnimationTimer, QM, QS, ST, Meter and Interpolator (aliases in Aliases.cs);
/// C is the obfuscated name of the value.
/// </summary>
public class Phase
{
    public static readonly FixedPoint MIN = FixedPoint.Zero;
    public static readonly FixedPoint MAX = FixedPoint.One;

    public FixedPoint C;

    /// <summary>While false, the time steps leave the value where it is.</summary>
    public bool Running = true;

    public Phase()
    {
        C = MIN;
    }

    public Phase(FixedPoint initial)
    {
        C = initial;
    }

    public FixedPoint Value { get { return C; } set { C = value; } }
    public FixedPoint InvValue { get { return MAX - C; } }

    /// <summary>Moves towards MAX by dt / duration and stops there.</summary>
    public void Increment(FixedPoint dt, FixedPoint duration)
    {
        if (!Running)
        {
            return;
        }
        C = MathFixed.Min(MAX, C + dt / duration);
    }

    /// <summary>Moves towards MIN by dt / duration and stops there.</summary>
    public void Decrement(FixedPoint dt, FixedPoint duration)
    {
        if (!Running)
        {
            return;
        }
        C = MathFixed.Max(MIN, C - dt / duration);
    }

    /// <summary>Moves by dt / period and starts again from MIN on passing MAX; true when it did.</summary>
    public bool IncrementCycled(FixedPoint dt, FixedPoint period)
    {
        if (!Running)
        {
            return false;
        }
        C += dt / period;
        if (C < MAX)
        {
            return false;
        }
        C -= MAX;
        return true;
    }

    public void IncrementOrDecrement(bool up, FixedPoint dt, FixedPoint upDuration, FixedPoint downDuration)
    {
        if (up)
        {
            Increment(dt, upDuration);
        }
        else
        {
            Decrement(dt, downDuration);
        }
    }

    public bool IsAtMax() { return C >= MAX; }
    public bool IsAtMin() { return C <= MIN; }

    public FixedPoint BlendFromTo(FixedPoint from, FixedPoint to) { return from + (to - from) * C; }

    #region Other names (AnimationTimer, Interpolator, QM)

    public static readonly FixedPoint Zero = MIN;
    public static readonly FixedPoint One = MAX;
    public static readonly FixedPoint StartValue = MIN;
    public static readonly FixedPoint EndValue = MAX;
    public static readonly FixedPoint RunType = MIN;
    public static readonly FixedPoint IdleType = MAX;

    public FixedPoint Progress { get { return C; } set { C = value; } }
    public FixedPoint Type { get { return C; } set { C = value; } }
    public FixedPoint Remaining { get { return InvValue; } }
    public FixedPoint Time { get { return InvValue; } }

    public bool IsFinished() { return IsAtMax(); }
    public void Advance(FixedPoint dt, FixedPoint duration) { Increment(dt, duration); }
    public void AdvanceClamped(FixedPoint dt, FixedPoint duration) { Increment(dt, duration); }
    public void Update(FixedPoint dt, FixedPoint duration) { Increment(dt, duration); }
    public bool AdvanceLooped(FixedPoint dt, FixedPoint period) { return IncrementCycled(dt, period); }
    public bool TickEvery(FixedPoint dt, FixedPoint period) { return IncrementCycled(dt, period); }
    /// <summary>Cycles once a second.</summary>
    public bool Tick(FixedPoint dt) { return IncrementCycled(dt, MAX); }

    #endregion
}

/// <summary>
/// QM members whose names clash with the value C and with the property D (1 - value).
/// </summary>
public static class PhaseExtensions
{
    public static bool D(this Phase phase) { return phase.IsAtMax(); }

    /// <summary>Adds a step that is already a fraction of the whole, stopping at MAX.</summary>
    public static void C(this Phase phase, FixedPoint step)
    {
        phase.C = MathFixed.Min(Phase.MAX, phase.C + step);
    }

    /// <summary>Moves by dt / period and returns how many whole cycles were completed.</summary>
    public static int C(this Phase phase, FixedPoint dt, FixedPoint period)
    {
        phase.C += dt / period;
        int cycles = phase.C.ToInt();
        phase.C -= cycles;
        return cycles;
    }

    public static void C(this Phase phase, bool up, FixedPoint dt, FixedPoint upDuration, FixedPoint downDuration)
    {
        phase.IncrementOrDecrement(up, dt, upDuration, downDuration);
    }
}
