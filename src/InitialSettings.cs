using UnityEngine;

/// <summary>
/// A battle scene's starting settings: day time, battle type and days to survive, the starting
/// resources and the warriors each main building starts with.
/// </summary>
public class InitialSettings : MonoBehaviour
{
	public EDayTime StartingTime;
	public EBattleType m_eBattleType;
	public float m_fTimeToSurvive;
	public int m_nOrderFood;
	public int m_nFaith;
	public int m_nChaosFood;
	public int m_nBlood;
	public int m_nMercenaries;
	public int m_nKnights;
	public int m_nPaladins;
	public int m_nGoblins;
	public int m_nOrcs;
	public int m_nMutants;
}
