/*
 * Hands decisions to sub-strategies. UpdateValidOptionsList activates the first valid one in the
 * order Add registered them and takes over its option list, and RecalculateImportance forwards to
 * the active one, scoring zero while none is active.
 */
using System.Collections.Generic;


public class Mastermind : Strategist
{
	protected SubStrategy m_activeSubStrategy;
	protected List<SubStrategy> m_allSubStrategies = new List<SubStrategy>();


	public Mastermind(Battle match, FixedPoint fStrengthOfAI)
	{
		m_battle = match;
		FixedPoint fRandomDelayMult = (FixedPoint)UnityEngine.Random.Range(0.9f, 1.1f);
		// slower think if less strong
		FixedPoint fSlowThinking = 1 - (1 - fStrengthOfAI) * (1 - fStrengthOfAI);
		FixedPoint fFastThinking = Global.Consts.Battle.AI.Mastermind.FastThinking;
		FixedPoint fSlowestThinking = Global.Consts.Battle.AI.Mastermind.SlowThinking;
		FixedPoint fRealThinkDelay = MathFixed.Lerp(fSlowestThinking, fFastThinking, fSlowThinking) * fRandomDelayMult;
		Init(match, fRealThinkDelay, Global.Consts.Battle.AI.Mastermind.Indecisiveness, false);
	}

	public void Add(SubStrategy subStrategy)
	{
		m_allSubStrategies.Add(subStrategy);
	}


	protected override void UpdateValidOptionsList()
	{
		// choose the first valid strategy with current progress check
		foreach (SubStrategy subStrategy in m_allSubStrategies)
		{
			// skip if not valid
			if (!subStrategy.IsValid()) continue;
			// valid and the same as current
			if (subStrategy == m_activeSubStrategy) return;
			// valid and that's new one
			m_activeSubStrategy = subStrategy;
			m_allValidStrategicOptions = subStrategy.AllOptionsList;
			// Clears any favorite picked from the previous sub-strategy's options.
			FavoriteStrategicOption = null;
			break;
		}
	}


	protected override FixedPoint RecalculateImportance(Strategist.StrategicOption option)
	{
		if (m_activeSubStrategy == null) return 0f;
		return m_activeSubStrategy.RecalculateImportance(option);
	}
}
