/*
 * Once every think delay, may sell one of its side's buildings when exactly one building place is
 * left; Init must run before Update. Candidates are alive, in Normal state, unenchanted, neither
 * the main building nor a building place, and have no warriors spawning or waiting. They must also
 * be either a production building or at or below 30% health, and one is sold at random in
 * proportion to its weight.
 */
using System.Collections.Generic;


public class Seller
{
	protected Battle m_battle;
	protected ESide m_eSide;
	protected FixedPoint m_fThinkDelay = 0f;
	protected Phase m_thinkPhase = new Phase();

	protected ELevelObj m_eMainBuilding = ELevelObj.Unknown;
	protected ELevelObj m_eProductionBuilding = ELevelObj.Unknown;


	public Seller()
	{ }


	public void Init(Battle match, ESide eSide, FixedPoint fAIStrength)
	{
		m_battle = match;
		m_eSide = eSide;
		m_eMainBuilding = m_eSide == ESide.Order ? ELevelObj.MainCamp : ELevelObj.Castle;
		m_eProductionBuilding = m_eSide == ESide.Order ? ELevelObj.Inn : ELevelObj.WarriorsHall;
		// Strength 0 waits 10 and strength 1 waits 20 between checks.
		FixedPoint fSlowAI = MathFixed.Lerp(10f, 20f, fAIStrength);
		m_fThinkDelay = fSlowAI;
	}

	protected class BuildingForDemolition
	{
		public LevelObjModel m_building;
		public FixedPoint m_fImportance;
	}

	protected void ConsiderSellingSomeBuilding()
	{
		FixedPoint fTemp = 0f;
		m_battle.GetLevelObjTotalCount(ELevelObj.BuildingPlace, m_eSide, ref fTemp);
		// only when left one place
		if (fTemp == 1f)
		{
			FixedPoint fTotalImportance = 0f;
			List<BuildingForDemolition> importanceList = new List<BuildingForDemolition>();
			WorldLevelObjManager levelObjs = m_battle.Game.World.LevelObjs;
			foreach (LevelObjModel mdl in levelObjs.List(m_eSide))
			{
				if (mdl.LevelObj == ELevelObj.BuildingPlace) continue;
				if (mdl.LevelObj == m_eMainBuilding) continue;
				if (!mdl.IsAlive) continue;
				if (mdl.Soul.LevelObjState != ELevelObjState.Normal) continue;
				if (mdl.Soul.Enchantment != EEnchantment.Unknown) continue;
				if (mdl.Soul.AllWarriorsSpawning.List.Count + mdl.Soul.AllWarriorsWaiting.List.Count > 0) continue;
				FixedPoint fBadHealthLimit = 0.3f;
				FixedPoint fHealth = mdl.HealthNow / mdl.HealthMax;
				// only productive and damaged
				bool bGoodCandidat =
					(mdl.LevelObj == m_eProductionBuilding) ||
					(fHealth <= fBadHealthLimit);

				if (bGoodCandidat)
				{
					BuildingForDemolition bfc = new BuildingForDemolition();
					bfc.m_building = mdl;
					// Production buildings weigh 1; other damaged ones weigh from 3 at zero health
					// down to 0 at 30%, so 10% health gives 2.
					bfc.m_fImportance =
						mdl.LevelObj != m_eProductionBuilding ?
						3 - (fHealth / fBadHealthLimit) * 3 :
						1;

					importanceList.Add(bfc);
					fTotalImportance += bfc.m_fImportance;
				}
			}
			if (fTotalImportance > 0)
			{
				// run the dice
				fTotalImportance *= (FixedPoint)UnityEngine.Random.value;
				foreach (BuildingForDemolition bfc in importanceList)
				{
					fTotalImportance -= bfc.m_fImportance;
					if (fTotalImportance <= 0)
					{
						m_battle.SellBuilding(bfc.m_building);
						break;
					}
				}
			}
		}
	}

	public void Update(FixedPoint fDeltaTime)
	{
		if (m_thinkPhase.IncrementCycled(fDeltaTime, m_fThinkDelay))
		{
			ConsiderSellingSomeBuilding();
		}
	}

}
