/*
 * Animates the soul of a fallen warrior as it flies from where the warrior died to its home
 * building, then circles that building until it can be resurrected. Init must run first: it fixes
 * the path, the travel time from the physical distance, the flying height from level and
 * experience, the size range, and the random orbit direction and shakes. Each Update advances the
 * fly-up and travel phases and adds the home's soul to the given list once, when travel completes.
 * It then resamples position and size at fixed delays, and Position and Size interpolate between
 * the last two samples. All randomness comes from Global.NetRandom, with a label passed on each
 * call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DeadWarriorSoul
{
    private FixedVector3 m_vInitialPos;
    private FixedVector3 m_vDestinationPos;
    private FixedVector3 m_vDirection;

    private FixedVector3 m_vPrevPos;
    private FixedVector3 m_vNextPos;
    /// <summary>
    /// Advanced by IncrementCycled in UpdatePos; each completed cycle moves m_vNextPos into
    /// m_vPrevPos and computes a new target, and Position lerps between the two.
    /// </summary>
    private readonly Phase m_phaseUpdatePos = new Phase();

    private readonly Phase m_scalePhase1 = new Phase();
    private readonly Phase m_scalePhase2 = new Phase();
    private FixedPoint m_fScaleMin = Global.Consts.Battle.Warriors.Souls.ScalePulsingScaleMin;
    private FixedPoint m_fScaleMax = Global.Consts.Battle.Warriors.Souls.ScalePulsingScaleMax;

    private FixedPoint m_fPrevSize = (FixedPoint)1;
    private FixedPoint m_fNextSize = (FixedPoint)1;
    private readonly Phase m_phaseSizeUpdate = new Phase();

    private readonly Phase m_flyUpPhase = new Phase();
    private readonly Phase m_travelPhase = new Phase();

    /// <summary>
    /// Distance from the death position to the edge of the home building, used only for timing; the
    /// drawn path uses the visual positions.
    /// </summary>
    private FixedPoint m_nPhysicalTravelDistance;

    private FixedPoint m_fFlyingHeight = (FixedPoint)1f;
    private FixedVector3 m_vRotationAxis1;
    private FixedVector3 m_vRotationAxis2;
    private FixedPoint m_fRotationAngle = (FixedPoint)0f;
    private FixedPoint m_fRotationDirection;
    private FixedPoint m_fRotationSpeed;
    /// <summary>
    /// Speed before the multiplier; UpdateSpeed derives m_fSpeed, the travel time and the rotation
    /// speed from it.
    /// </summary>
    private FixedPoint m_fRegularSpeed;

    private FixedPoint m_fSpeed = Global.Consts.Battle.Warriors.Souls.AvgFlyingSpeed;
    private FixedPoint m_fTotalTravelTime;
    private readonly FixedPoint m_fFlyUpTime = Global.Consts.Battle.Warriors.Souls.FlyingUpDuration;

    /// <summary>
    /// Four independent random wobbles whose sum is added to the position, faded in by the fly-up
    /// phase.
    /// </summary>
    private readonly ShakeData[] m_shakeData = new ShakeData[4];

    public DeadWarriorSoul()
    {
    }

    public Phase GetTravelPhase()
    {
        return m_travelPhase;
    }

    public FixedPoint Size
    {
        get{ return MathFixed.Lerp( m_fPrevSize, m_fNextSize, m_phaseSizeUpdate.Value ); }
    }

    public FixedPoint TotalTravelTime
    {
        get
        {
            return m_fTotalTravelTime;
        }
    }

    public ESide Side { get; private set; }

    public WarriorSoul DeadSoul { get; private set; }
    public WarriorInBuilding WarriorData { get; private set; }

    public FixedVector3 Position
    {
        get { return FixedVector3.Lerp( m_vPrevPos, m_vNextPos, m_phaseUpdatePos.Value ); }
    }

    protected void UpdatePos( FixedPoint fDeltaTime )
    {
        // Resamples only when the position phase completes a cycle of PosUpdateDelay, so the
        // heavier maths runs at a fixed rate whatever the frame time.
        if (m_phaseUpdatePos.IncrementCycled(fDeltaTime, Global.Consts.Battle.Warriors.Souls.PosUpdateDelay))
        {
            m_vPrevPos = m_vNextPos;

            // Vertical offset: early on it follows cos(7·f − 0.8π), about −0.81 at f = 0, and it
            // blends toward m_fFlyingHeight as the fly-up phase f nears 1, where it equals the
            // flying height.
            FixedPoint flyingUpInfluence = MathFixed.Cos(
                                                       m_flyUpPhase.Value * (FixedPoint) 7
                                                     - MathFixed.PI * (FixedPoint) 0.8f);
            
            FixedPoint flyingUpOptimized = MathFixed.Lerp(flyingUpInfluence, m_fFlyingHeight, m_flyUpPhase.Value);

            // Progress along the path mixes linear t with t squared by FlyingAccelerationEffect,
            // so the soul speeds up; with t = 0.5 and an effect of 0.5 it is lerp(0.5, 0.25, 0.5)
            // = 0.375.
            FixedPoint traveledDistanceInfluence = MathFixed.Lerp(
                                                            m_travelPhase.Value,
                                                            m_travelPhase.Value * m_travelPhase.Value,
                                                            Global.Consts.Battle.Warriors.Souls.FlyingAccelerationEffect);
            
            m_vNextPos
                = FixedVector3.Lerp(
                    m_vInitialPos,
                    m_vDestinationPos,
                    traveledDistanceInfluence
                  )
                + new FixedVector3( (FixedPoint) 0f, (FixedPoint) 0f, flyingUpOptimized );

            FixedPoint flyUpPhaseValue = m_flyUpPhase.Value;
            // Shakes are weighted by the fly-up phase value, so they fade in from zero while the
            // soul rises.
            foreach( ShakeData data in m_shakeData ){

                m_vNextPos += data.GetEffect() * flyUpPhaseValue;

            }

            // Orbit term: (1 − cos a)·axis1 + sin a·axis2 is zero at a = 0 and 2·axis1 at a = π,
            // which carries the soul from the near edge of the home round its centre to the far
            // edge.
            m_vNextPos += ((FixedPoint) 1f - MathFixed.Cos(m_fRotationAngle)) * m_vRotationAxis1 + MathFixed.Sin(m_fRotationAngle) * m_vRotationAxis2;
        }
    }

    protected void UpdateSize( FixedPoint fDeltaTime )
    {
        // The two scale phases advance by the fixed SizeUpdateDelay rather than by frame time, so
        // the pulse rate does not depend on frame rate.
        if( m_phaseSizeUpdate.IncrementCycled( fDeltaTime, Global.Consts.Battle.Warriors.Souls.SizeUpdateDelay ) )
        {
            m_fPrevSize = m_fNextSize;
            m_scalePhase1.IncrementCycled(Global.Consts.Battle.Warriors.Souls.SizeUpdateDelay, Global.Consts.Battle.Warriors.Souls.ScalePhase1Duration);
            m_scalePhase2.IncrementCycled(Global.Consts.Battle.Warriors.Souls.SizeUpdateDelay, Global.Consts.Battle.Warriors.Souls.ScalePhase2Duration);
            // With phase values between 0 and 1 both sines are non-negative, so the normalized
            // size stays between 0.5 and 1; for example phases 0.5 and 0 give 0.5 + 0.2 = 0.7.
            FixedPoint normalizedSize = MathFixed.Clamp01(
                   (FixedPoint) 0.5f
                 + (FixedPoint) 0.2f * MathFixed.Sin(m_scalePhase1.Value * MathFixed.PI)
                 + (FixedPoint) 0.3f * MathFixed.Sin(m_scalePhase2.Value * MathFixed.PI)
            );
            m_fNextSize = MathFixed.Lerp( m_fScaleMin, m_fScaleMax, normalizedSize );
        }
    }

    /// <summary>
    /// The rotation rate works out to speed divided by the home radius, speed / (2πR) · 2π, signed
    /// by the orbit direction, so the orbit keeps the soul's linear speed; WarriorData must already
    /// be set by Init.
    /// </summary>
    public void UpdateSpeed( FixedPoint fSpeedMult )
    {
        m_fSpeed = m_fRegularSpeed * fSpeedMult;
        m_fTotalTravelTime = m_nPhysicalTravelDistance / m_fSpeed;
        m_fRotationSpeed = m_fSpeed / ((FixedPoint)(Mathf.PI * 2) * WarriorData.Home.Radius) * (FixedPoint)2 * (FixedPoint)Mathf.PI;
        m_fRotationSpeed *= m_fRotationDirection;
    }

    public void Init(
        FixedVector3 vVisualPosition,
        FixedVector3 vPhysicalPosition,
        WarriorInBuilding warriorData,
        WarriorSoul deadSoul,
        ItemDataManager itemManager,
        FixedPoint fSpeedMult
    )
    {
        Side = ItemDataManager.GetWarriorSide( warriorData.Warrior );

        m_vInitialPos = vVisualPosition;

        m_vPrevPos = vVisualPosition;
        m_vNextPos = vVisualPosition;

        WarriorData = warriorData;

        FixedVector3 vFlightCorrection = warriorData.Home.Position;
        // Clamped at zero so a warrior that died inside the radius gets no travel distance.
        m_nPhysicalTravelDistance = MathFixed.Max( (FixedPoint) 0, (vFlightCorrection - vPhysicalPosition).Magnitude() - warriorData.Home.Radius );

        m_vDestinationPos = warriorData.Home.Position;
        m_vDirection = (m_vDestinationPos - m_vInitialPos).normalized;
        // The visual destination is pulled back from the home centre by its radius along the
        // flight direction, so the soul stops at the edge it approaches.
        m_vDestinationPos -= m_vDirection * warriorData.Home.Radius;

        // Weight is level minus one plus ExperienceNow over ExperienceMax, divided by LevelCap;
        // squaring it keeps low-level souls near FlyingHeightMin.
        FixedPoint weight = (FixedPoint)((warriorData.Level - 1 + warriorData.ExperienceNow / warriorData.ExperienceMax)
                          / Global.Consts.Battle.Warriors.LevelCap);

        m_fFlyingHeight = MathFixed.Lerp(
            Global.Consts.Battle.Warriors.Souls.FlyingHeightMin,
            Global.Consts.Battle.Warriors.Souls.FlyingHeightMax,
            weight * weight
        );

        m_fRotationAngle = (FixedPoint) 0.0f;
        // A NetRandom value below 0.5 gives direction 1, otherwise −1.
        m_fRotationDirection = (FixedPoint)( Global.NetRandom.GetValue( "DeadWarriorSoul(152).Init()" ) < (FixedPoint) 0.5f ?  1 :  -1 );
        m_fRegularSpeed = Global.Consts.Battle.Warriors.Souls.AvgFlyingSpeed * itemManager.GetWarriorSpeed( warriorData.Warrior ) / Global.Consts.Battle.Warriors.Speed.MAX;

        // Must come after m_fRegularSpeed and m_fRotationDirection are set, since UpdateSpeed
        // reads both.
        UpdateSpeed( fSpeedMult );

        // axis1 points from the stopping point to the home centre and is as long as the radius;
        // axis2 is its cross product with the up axis and supplies the second direction of the
        // orbit circle.
        m_vRotationAxis1 = warriorData.Home.Position - m_vDestinationPos;
        m_vRotationAxis2 = FixedVector3.Cross( m_vRotationAxis1, (FixedVector3) new Vector3(0f, 0f, 1f));

        for( int i = 0; i < m_shakeData.Length; ++i )
            m_shakeData[i] = new ShakeData();

        // Default height grown by ScaleMult for each level above 1, relative to the maximum
        // warrior height; it scales the configured pulse range.
        FixedPoint fScale = itemManager.GetWarriorDefaultHeight(warriorData.Warrior) * MathFixed.Pow( Global.Consts.Battle.Warriors.LevelUp.ScaleMult, (FixedPoint)(warriorData.Level - 1) ) / Global.Consts.Battle.Warriors.Height.Max;
        m_fScaleMin *= fScale;
        m_fScaleMax *= fScale;

        m_fPrevSize = m_fScaleMin;
        m_fNextSize = m_fScaleMin;

        DeadSoul = deadSoul;
    }

    public void DisposeBody()
    {
        // Sends the held soul to the grave and drops the reference, so later calls do nothing.
        if( DeadSoul != null )
        {
            DeadSoul.DescendToGraveNow();
            DeadSoul = null;
        }
    }

    public void MakeSureToNotUse( WarriorSoul warriorSoul )
    {
        // The casts to object force a reference comparison, so only that exact instance is
        // released.
        if( (object)DeadSoul == (object)warriorSoul )
        {
            DeadSoul = null;
        }
    }

    public bool ReadyToResurrect()
    {
        return m_travelPhase.IsAtMax();
    }

    public void Update( FixedPoint fDeltaTime, List<LevelObjSoul> levelObjSoulsList )
    {
        m_flyUpPhase.Increment( fDeltaTime, m_fFlyUpTime );

        // The home's soul is added only in the update where travel reaches its end, because this
        // check skips every later update.
        if( !m_travelPhase.IsAtMax() )
        {
            m_travelPhase.Increment( fDeltaTime, m_fTotalTravelTime );

            if( m_travelPhase.IsAtMax() )
            {
                levelObjSoulsList.Add( WarriorData.Home.Soul );
            }
        }

        if( m_travelPhase.IsAtMax() )
        {
            // After arrival the angle advances by rotation speed times delta and is wrapped into
            // 0..2π by Repeat.
            m_fRotationAngle = MathFixed.Repeat(m_fRotationAngle + m_fRotationSpeed * fDeltaTime, MathFixed.PI * (FixedPoint) 2);
        }

        foreach( ShakeData data in m_shakeData )
            data.Update( fDeltaTime );

        // Position and size are resampled after all phases advance, so the samples use this
        // update's values.
        UpdatePos( fDeltaTime );
        UpdateSize( fDeltaTime );
    }

    protected class ShakeData
    {
        public ShakeData()
        {
            // Each field draws from NetRandom with its own label: a unit direction, a start phase,
            // and a duration and amplitude within the configured ranges.
            m_vDirection = (FixedVector3) Global.NetRandom.GetVector3OnUnitSphere( "DeadWarriorSoul(111).ShakeData()" );
            m_phase = new Phase( Global.NetRandom.GetValue( "DeadWarriorSoul(112).ShakeData()" ) );
            m_fDuration = Global.NetRandom.Range(
                Global.Consts.Battle.Warriors.Souls.ShakeDurationMin,
                Global.Consts.Battle.Warriors.Souls.ShakeDurationMax,
                "DeadWarriorSoul(113).ShakeData()"
            );
            m_fAmplitude = Global.NetRandom.Range(
                Global.Consts.Battle.Warriors.Souls.ShakeAmplitudeMin,
                Global.Consts.Battle.Warriors.Souls.ShakeAmplitudeMax,
                "DeadWarriorSoul(114).ShakeData()"
            );
        }

        public FixedVector3 GetEffect()
        {
            // One full sine cycle per m_fDuration, so the offset swings by up to m_fAmplitude
            // either way along the direction.
            return m_vDirection * MathFixed.Sin( m_phase.Value * MathFixed.PI * (FixedPoint) 2 ) * m_fAmplitude;
        }

        public void Update( FixedPoint fDeltaTime )
        {
            m_phase.IncrementCycled( fDeltaTime, m_fDuration );
        }

        private readonly FixedVector3 m_vDirection;
        private readonly Phase m_phase;
        private readonly FixedPoint m_fDuration;
        private readonly FixedPoint m_fAmplitude;
    }
}
