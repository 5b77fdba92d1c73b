/*
 * Gives a soul's setup, release, soul-forgetting, speed and per-frame update short names, and each
 * one passes its arguments unchanged to the matching member.
 */
using System.Collections.Generic;

/// <summary>
/// The names the dead-soul manager (WarriorManager) uses for a soul's members.
/// </summary>
public sealed partial class Souls
{
    public void C(FixedVector aStartPos, WarriorInstance aWarrior, SoulEffect aDeadSoul, WarriorStaticData aStaticData, FixedPoint aSpeed)
    {
        Init(aStartPos, aWarrior, aDeadSoul, aStaticData, aSpeed);
    }

    public void C()
    {
        Release();
    }

    public void C(SoulEffect aSoul)
    {
        ForgetSoul(aSoul);
    }

    public void E(FixedPoint aSpeedFactor)
    {
        SetSpeed(aSpeedFactor);
    }

    /// <summary>
    /// The caller's list is passed by reference, so anything Update adds to it is visible to the
    /// caller afterwards.
    /// </summary>
    public void C(FixedPoint timeDelta, List<HomeSoul> aAddInCamp)
    {
        Update(timeDelta, aAddInCamp);
    }

}
