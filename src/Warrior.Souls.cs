using System.Collections.Generic;
using Selnevo.Core.Client;
using NativeCodeFile;
using UnityEngine;

/// <summary>
/// This class manages the soul of a warrior: it flies up, moves to the warrior's home with a little shaking and pulses in size.
/// </summary>
public sealed partial class Souls
{
    /// <summary>
    /// Position where the soul appeared.
    /// </summary>
    private FixedVector startPos;

    /// <summary>
    /// Point at the home border the soul flies to.
    /// </summary>
    private FixedVector homeTarget;

    /// <summary>
    /// Direction from the start position to the home center.
    /// </summary>
    private FixedVector homeDirection;

    /// <summary>
    /// Position of the soul at the previous update.
    /// </summary>
    private FixedVector prevPos;

    /// <summary>
    /// Current position of the soul.
    /// </summary>
    private FixedVector curPos;

    /// <summary>
    /// Offset from the home border point to the home center.
    /// </summary>
    private FixedVector homePositionOffset;

    /// <summary>
    /// Sideways offset used while blending into the home center.
    /// </summary>
    private FixedVector arcOffset;

    private FixedPoint blendDirection;
    private FixedPoint blendingSpeed;
    private FixedPoint baseFlyingSpeed;
    private FixedPoint flightDuration;
    private FixedPoint flyingHeight = (FixedPoint)EncryptedConstants.GetSingle(356);

    private readonly AnimationTimer positionUpdate = new AnimationTimer();
    private readonly AnimationTimer scalePhase1 = new AnimationTimer();
    private readonly AnimationTimer scalePhase2 = new AnimationTimer();

    private FixedPoint minRadius = Global.Consts.Battle.Warriors.Souls.ScalePulsingScaleMin;
    private FixedPoint maxRadius = Global.Consts.Battle.Warriors.Souls.ScalePulsingScaleMax;
    private FixedPoint previousRadius = (FixedPoint)EncryptedConstants.GetInt32(360);
    private FixedPoint targetRadius = (FixedPoint)EncryptedConstants.GetInt32(364);

    private readonly AnimationTimer sizeUpdate = new AnimationTimer();
    private readonly AnimationTimer flyingUp = new AnimationTimer();
    private readonly AnimationTimer flyingToHome = new AnimationTimer();

    private FixedPoint blendAngle = (FixedPoint)EncryptedConstants.GetSingle(368);
    private FixedPoint currentFlyingSpeed = Global.Consts.Battle.Warriors.Souls.AvgFlyingSpeed;
    private readonly FixedPoint flyingUpDuration = Global.Consts.Battle.Warriors.Souls.FlyingUpDuration;

    /// <summary>
    /// Shakes which make the movement of the soul not monotone.
    /// </summary>
    private readonly Shake[] currentShakes = new Shake[EncryptedConstants.GetInt32(372)];

    /// <summary>
    /// Current radius of the soul.
    /// </summary>
    public FixedPoint CurrentRadius
    {
        get
        {
            return CommonMath.Lerp(previousRadius, targetRadius, sizeUpdate.Value);
        }
    }

    /// <summary>
    /// Time the soul needs to reach its home.
    /// </summary>
    public FixedPoint FlightDuration
    {
        get
        {
            return flightDuration;
        }
    }

    public SoulEffect DeadSoul { get; private set; }

    public WarriorInstance WarriorData { get; private set; }

    /// <summary>
    /// Current position of the soul, blended between the last two updates.
    /// </summary>
    public FixedVector CurrentPosition
    {
        get
        {
            return FixedVector.Lerp(prevPos, curPos, positionUpdate.Value);
        }
    }

    /// <summary>
    /// Moves the soul.
    /// </summary>
    protected void updatePosition(FixedPoint aDelta)
    {
        if (positionUpdate.AdvanceLooped(aDelta, Global.Consts.Battle.Warriors.Souls.PosUpdateDelay))
        {
            prevPos = curPos;

            FixedPoint height = CommonMath.Lerp(CommonMath.Cos(flyingUp.Value * (FixedPoint)EncryptedConstants.GetInt32(248) - CommonMath.PI * (FixedPoint)EncryptedConstants.GetSingle(252)), flyingHeight, flyingUp.Value);
            FixedPoint homeProgress = CommonMath.Lerp(flyingToHome.Value, flyingToHome.Value * flyingToHome.Value, Global.Consts.Battle.Warriors.Souls.FlyingAccelerationEffect);

            curPos = FixedVector.Lerp(startPos, homeTarget, homeProgress) + new FixedVector((FixedPoint)EncryptedConstants.GetSingle(256), (FixedPoint)EncryptedConstants.GetSingle(260), height);

            FixedPoint shakeFactor = flyingUp.Value;

            for (int i = 0; i < currentShakes.Length; i++)
            {
                Shake shake = currentShakes[i];

                curPos = curPos + shake.NextValue() * shakeFactor;
            }

            curPos = curPos + (((FixedPoint)EncryptedConstants.GetSingle(272) - CommonMath.Cos(blendAngle)) * homePositionOffset + CommonMath.Sin(blendAngle) * arcOffset);
        }
    }

    /// <summary>
    /// Pulses the size of the soul.
    /// </summary>
    protected void updateSize(FixedPoint aDelta)
    {
        if (sizeUpdate.AdvanceLooped(aDelta, Global.Consts.Battle.Warriors.Souls.SizeUpdateDelay))
        {
            previousRadius = targetRadius;

            scalePhase1.AdvanceLooped(Global.Consts.Battle.Warriors.Souls.SizeUpdateDelay, Global.Consts.Battle.Warriors.Souls.ScalePhase1Duration);
            scalePhase2.AdvanceLooped(Global.Consts.Battle.Warriors.Souls.SizeUpdateDelay, Global.Consts.Battle.Warriors.Souls.ScalePhase2Duration);

            FixedPoint normalizedRadiusProgress = CommonMath.Clamp01((FixedPoint)EncryptedConstants.GetSingle(276) + (FixedPoint)EncryptedConstants.GetSingle(280) * CommonMath.Sin(scalePhase1.Value * CommonMath.PI) + (FixedPoint)EncryptedConstants.GetSingle(284) * CommonMath.Sin(scalePhase2.Value * CommonMath.PI));

            targetRadius = CommonMath.Lerp(minRadius, maxRadius, normalizedRadiusProgress);
        }
    }

    /// <summary>
    /// Sets the flying speed factor and recalculates the flight timings.
    /// </summary>
    public void SetSpeed(FixedPoint aSpeedFactor)
    {
        currentFlyingSpeed = baseFlyingSpeed * aSpeedFactor;
        flightDuration = (homeTarget - startPos).Length() / currentFlyingSpeed;
        blendingSpeed = currentFlyingSpeed / ((FixedPoint)EncryptedConstants.GetSingle(288) * WarriorData.Home.Radius) * (FixedPoint)EncryptedConstants.GetInt32(292) * (FixedPoint)EncryptedConstants.GetSingle(296);
        blendingSpeed = blendingSpeed * blendDirection;
    }

    /// <summary>
    /// Initializes the soul of a warrior.
    /// </summary>
    /// <param name="aStartPos">Start position of the soul.</param>
    /// <param name="aWarrior">Warrior the soul belongs to.</param>
    /// <param name="aDeadSoul">Visual of the soul.</param>
    /// <param name="aStaticData">Static data of the warrior.</param>
    /// <param name="aSpeed">Flying speed factor.</param>
    public void Init(FixedVector aStartPos, WarriorInstance aWarrior, SoulEffect aDeadSoul, WarriorStaticData aStaticData, FixedPoint aSpeed)
    {
        startPos = aStartPos;
        prevPos = aStartPos;
        curPos = aStartPos;

        WarriorData = aWarrior;

        homeTarget = aWarrior.Home.Center;
        homeDirection = (homeTarget - startPos).Normalized;
        homeTarget = homeTarget - homeDirection * aWarrior.Home.Radius;

        FixedPoint reachedLevelLocalProgress = (FixedPoint)((aWarrior.Level - EncryptedConstants.GetInt32(300) + aWarrior.ExperienceNow / aWarrior.ExperienceMax) / Global.Consts.Battle.Warriors.LevelCap);
        flyingHeight = CommonMath.Lerp(Global.Consts.Battle.Warriors.Souls.FlyingHeightMin, Global.Consts.Battle.Warriors.Souls.FlyingHeightMax, reachedLevelLocalProgress * reachedLevelLocalProgress);

        blendAngle = (FixedPoint)EncryptedConstants.GetSingle(304);
        blendDirection = (FixedPoint)(Global.NetRandom.GetValue("CurSoul_finalSoulPosOffset") < (FixedPoint)EncryptedConstants.GetSingle(308) ? EncryptedConstants.GetInt32(312) : EncryptedConstants.GetInt32(316));

        baseFlyingSpeed = Global.Consts.Battle.Warriors.Souls.AvgFlyingSpeed * aStaticData.GetWarriorSpeed(aWarrior.Warrior) / Global.Consts.Battle.Warriors.Speed.MAX;
        SetSpeed(aSpeed);

        homePositionOffset = aWarrior.Home.Center - homeTarget;
        arcOffset = FixedVector.Scale(homePositionOffset, FixedVector.FromVector3(new Vector3(EncryptedConstants.GetSingle(320), EncryptedConstants.GetSingle(324), EncryptedConstants.GetSingle(328))));

        for (int i = 0; i < currentShakes.Length; i++)
        {
            currentShakes[i] = new Shake();
        }

        FixedPoint sizeScale = aStaticData.GetWarriorDefaultHeight(aWarrior.Warrior) * CommonMath.Pow(Global.Consts.Battle.Warriors.LevelUp.ScaleMult, (FixedPoint)(aWarrior.Level - EncryptedConstants.GetInt32(340))) / Global.Consts.Battle.Warriors.Height.Max;
        minRadius = minRadius * sizeScale;
        maxRadius = maxRadius * sizeScale;

        previousRadius = minRadius;
        targetRadius = minRadius;

        DeadSoul = aDeadSoul;
    }

    /// <summary>
    /// Releases the visual of the soul.
    /// </summary>
    public void Release()
    {
        if (DeadSoul != null)
        {
            DeadSoul.Release();
            DeadSoul = null;
        }
    }

    public void ForgetSoul(SoulEffect aSoul)
    {
        if (DeadSoul == aSoul)
        {
            DeadSoul = null;
        }
    }

    /// <summary>
    /// Returns whether the soul has reached its home.
    /// </summary>
    /// <returns><c>true</c>, if reached, <c>false</c> otherwise.</returns>
    public bool IsHomeReached()
    {
        return flyingToHome.IsFinished();
    }

    /// <summary>
    /// Advances flying, shaking and size pulsing of the soul.
    /// </summary>
    public void Update(FixedPoint timeDelta, List<HomeSoul> aAddInCamp)
    {
        flyingUp.AdvanceClamped(timeDelta, flyingUpDuration);

        if (!flyingToHome.IsFinished())
        {
            flyingToHome.AdvanceClamped(timeDelta, flightDuration);
            if (flyingToHome.IsFinished())
            {
                aAddInCamp.Add(WarriorData.Home.Soul);
            }
        }

        if (flyingToHome.IsFinished())
        {
            blendAngle = CommonMath.Min(blendAngle + blendingSpeed * timeDelta, CommonMath.PI * (FixedPoint)EncryptedConstants.GetInt32(344));
        }

        Shake shake;

        for (int i = 0; i < currentShakes.Length; i++)
        {
            shake = currentShakes[i];
            shake.Advance(timeDelta);
        }

        updatePosition(timeDelta);
        updateSize(timeDelta);
    }

    /// <summary>
    /// A random periodic shake of the soul.
    /// </summary>
    protected sealed class Shake
    {
        private readonly FixedVector axis;
        private readonly AnimationTimer phase;
        private readonly FixedPoint duration;
        private readonly FixedPoint amplitude;

        public Shake()
        {
            axis = FixedVector.FromVector3(Global.NetRandom.GetVector3OnUnitSphere("Soul_shakeAxis"));
            phase = new AnimationTimer(Global.NetRandom.GetValue("Soul_shakePhase"));
            duration = Global.NetRandom.Range(Global.Consts.Battle.Warriors.Souls.ShakeDurationMin, Global.Consts.Battle.Warriors.Souls.ShakeDurationMax, "Soul_shakeDuration");
            amplitude = Global.NetRandom.Range(Global.Consts.Battle.Warriors.Souls.ShakeAmplitudeMin, Global.Consts.Battle.Warriors.Souls.ShakeAmplitudeMax, "Soul_shakeAmplitude");
        }

        /// <summary>
        /// Returns the current offset of this shake.
        /// </summary>
        public FixedVector NextValue()
        {
            return axis * CommonMath.Sin(phase.Value * CommonMath.PI * (FixedPoint)EncryptedConstants.GetInt32(376)) * amplitude;
        }

        /// <summary>
        /// Accumulates the time.
        /// </summary>
        /// <param name="time">The time to accumulate.</param>
        public void Advance(FixedPoint time)
        {
            phase.AdvanceLooped(time, duration);
        }
    }
}
