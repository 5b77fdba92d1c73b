/*
 * Drives a flag's cloth with a wind that follows the battle's balance between the Order and Chaos
 * sides. Init stores the battle, finds the InteractiveCloth on the same object and starts a
 * coroutine. After one delay, the coroutine fixes two directions from the castle and main camp
 * positions. It then sets the cloth's external acceleration again after every delay.
 */
using System.Collections;
using UnityEngine;

public class FlagWindChange : MonoBehaviour
{
    #region Fields

    protected Battle m_battle;
    protected InteractiveCloth m_cloth;

    /// <summary>
    /// The main wind axis and the sideways axis, both already scaled by their constant multipliers.
    /// They stay zero until the first delay has passed.
    /// </summary>
    protected Vector3 m_vStrengthDifference = Vector3.zero;
    protected Vector3 m_vStrengthOverlap = Vector3.zero;

    #endregion

    #region Methods

    /// <summary>
    /// Runs for as long as the component's coroutine is alive. The loop has no exit of its own.
    /// </summary>
    protected IEnumerator UpdateWindRegularly()
    {
        yield return new WaitForSeconds(Global.Consts.Battle.LevelObjs.Flag.Wind.UpdateDelay.ToFloat());

        LevelObjModel castle = m_battle.World.LevelObjs.FindFirstLevelObj(ELevelObj.Castle);
        LevelObjModel mainCamp = m_battle.World.LevelObjs.FindFirstLevelObj(ELevelObj.MainCamp);
        // The direction from the castle to the main camp, mapped into Unity's axes by swapping Y
        // and Z, then normalized.
        m_vStrengthDifference = (mainCamp.Position - castle.Position).ToVector3_SwapYZ().normalized * Global.Consts.Battle.LevelObjs.Flag.Wind.StrengthDifferenceMult.ToFloat();
        // Crossing with up gives a horizontal axis at right angles to the main one.
        m_vStrengthOverlap = Vector3.Cross(m_vStrengthDifference, Vector3.up).normalized * Global.Consts.Battle.LevelObjs.Flag.Wind.StrengthOverlapMult.ToFloat();

        while (true)
        {
            FixedPoint fOrderStrength = m_battle.GetCombatEffectiveness(ESide.Order, ignoreDayTime: false);
            FixedPoint fChaosStrength = m_battle.GetCombatEffectiveness(ESide.Chaos, ignoreDayTime: false);
            FixedPoint fStrengthDifference = fOrderStrength - fChaosStrength;
            FixedPoint fStrengthOverlap = MathFixed.Min(fOrderStrength, fChaosStrength);

            EDayTime eDayTime = m_battle.BattleTime.CurrentDayTime;
            // Outside morning and noon the sideways push reverses. For example, Order 3 and Chaos
            // 1 give difference 2 along the main axis and overlap 1 sideways, or −1 in other day
            // times.
            bool bOrderGettingStronger = (eDayTime == EDayTime.Morning || eDayTime == EDayTime.Noon);
            if (!bOrderGettingStronger)
            {
                fStrengthOverlap *= -1;
            }

            m_cloth.externalAcceleration = m_vStrengthDifference * fStrengthDifference.ToFloat()
                                         + m_vStrengthOverlap * fStrengthOverlap.ToFloat();

            yield return new WaitForSeconds(Global.Consts.Battle.LevelObjs.Flag.Wind.UpdateDelay.ToFloat());
        }
    }

    #endregion

    #region Methods - Unity engine

    /// <summary>
    /// A second call changes nothing and only warns in the editor, so a second coroutine cannot
    /// start.
    /// </summary>
    public void Init(Battle battle)
    {
        if (m_battle != null)
        {
            if (Platform.IsUnityEditor)
            {
                Debug.LogWarning("FlagWindChange should be initialized only once.");
            }
            return;
        }

        m_battle = battle;
        m_cloth = gameObject.GetComponent<InteractiveCloth>();
        StartCoroutine(UpdateWindRegularly());
    }

    #endregion
}
