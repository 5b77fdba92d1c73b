/*
 * Groups candidate purchases with conditions that decide whether the group applies. InvalidIf adds
 * measurements and AddOption adds scored options, which callers read through AllOptionsList.
 * IsValid checks every measurement against the live battle. RecalculateImportance scores an option
 * by using the current count of its item as an index into the option's importance list, clamped to
 * the last entry, and sets the option's KeyModel target.
 */
using System;
using System.Collections.Generic;

public class SubStrategy
{
	public enum EMeasurementType
	{
		BuildingPlacesLessThan,
		TowerDefenseValueMoreThan,
		WarriorsCombatValueMoreThan,
		ProductionBuildingsValueMoreThan
	}

	protected class Measurement
	{
		public EMeasurementType m_eMeasurementType;
		public int m_nMinValue;
		public Measurement(EMeasurementType eMeasurementType, int nMinValue)
		{
			m_eMeasurementType = eMeasurementType;
			m_nMinValue = nMinValue;
		}

		/// <summary>
		/// BuildingPlacesLessThan makes the group invalid when the side has too few level objects.
		/// The other types make it invalid when their weighted value exceeds the limit. An unknown
		/// type always counts as invalid.
		/// </summary>
		public bool IsInvalid(Battle match, ESide eSide)
		{
			int nTotalValue = 0;
			switch (m_eMeasurementType)
			{
			case EMeasurementType.BuildingPlacesLessThan:
				nTotalValue += match.Game.World.LevelObjs.List(eSide).Count;
				return nTotalValue < m_nMinValue;
			case EMeasurementType.TowerDefenseValueMoreThan:
				if (eSide == ESide.Order)
				{
					nTotalValue += match.Game.World.LevelObjs.List(ELevelObj.GuardTower).Count;
					// Cannon and poison towers count double. For example, 2 guard towers and 1
					// cannon tower give 4.
					nTotalValue += match.Game.World.LevelObjs.List(ELevelObj.CannonTower).Count * 2;
				}
				else
				{
					nTotalValue += match.Game.World.LevelObjs.List(ELevelObj.ScoutTower).Count;
					nTotalValue += match.Game.World.LevelObjs.List(ELevelObj.PoisonTower).Count * 2;
				}
				return nTotalValue > m_nMinValue;
			case EMeasurementType.ProductionBuildingsValueMoreThan:
				if (eSide == ESide.Order)
				{
					nTotalValue += match.Game.World.LevelObjs.List(ELevelObj.Cottage).Count;
				}
				else
				{
					nTotalValue += match.Game.World.LevelObjs.List(ELevelObj.Slaughterhouse).Count;
				}
				return nTotalValue > m_nMinValue;
			case EMeasurementType.WarriorsCombatValueMoreThan:
				if (eSide == ESide.Order)
				{
					nTotalValue += match.God.GetWarriorsTotalCount(EWarrior.Mercenary);
					nTotalValue += match.God.GetWarriorsTotalCount(EWarrior.Knight) * 2;
					// Warriors are weighted 1, 2 and 4 by tier, and the side's dead-soul strength
					// is added. For example, 3 mercenaries, 2 knights and 1 paladin give 11 before
					// the souls.
					nTotalValue += match.God.GetWarriorsTotalCount(EWarrior.Paladin) * 4;
				}
				else
				{
					nTotalValue += match.God.GetWarriorsTotalCount(EWarrior.Goblin);
					nTotalValue += match.God.GetWarriorsTotalCount(EWarrior.Orc) * 2;
					nTotalValue += match.God.GetWarriorsTotalCount(EWarrior.Mutant) * 4;
				}
				nTotalValue += match.Game.World.DeadWarriorSoulsManager.GetSoulStrength(eSide);
				return nTotalValue > m_nMinValue;
			default:
				return true;
			}
		}
	}

	protected class Option : Strategist.StrategicOption
	{
		public EStrategicOption m_eStrategicOption;
		/// <summary>
		/// Indexed by how many of the item already exist. Counts past the end reuse the last entry,
		/// and an empty list gives 0.
		/// </summary>
		public List<FixedPoint> m_importanceList;

		public Option(EStrategicOption eStrategicOption, EMarketplaceItem eMarketplaceItem, List<FixedPoint> importanceList, BattleResource price)
			: base(eMarketplaceItem, price)
		{
			m_eStrategicOption = eStrategicOption;
			m_importanceList = importanceList;
		}
	}

	protected Battle m_battle;
	protected ESide m_eSide;
	protected List<Measurement> m_allMeasurementsList = new List<Measurement>();

	public SubStrategy(Battle match, ESide eSide)
	{
		m_battle = match;
		m_eSide = eSide;
		AllOptionsList = new List<Strategist.StrategicOption>();
	}

	public List<Strategist.StrategicOption> AllOptionsList
	{
		get;
		private set;
	}

	public void InvalidIf(EMeasurementType eMeasurementType, int nValue)
	{
		m_allMeasurementsList.Add(new Measurement(eMeasurementType, nValue));
	}

	public void AddOption(EStrategicOption eStrategicOption, EMarketplaceItem eItem, List<FixedPoint> importanceList)
	{
		BattleResource eResource = m_battle.ItemManager.GetItemResourcePrice(eItem);
		AllOptionsList.Add(new Option(eStrategicOption, eItem, importanceList, eResource));
	}

	/// <summary>
	/// Fails if any measurement is invalid, or if no options were added.
	/// </summary>
	public bool IsValid()
	{
		foreach (var measurement in m_allMeasurementsList)
		{
			if (measurement.IsInvalid(m_battle, m_eSide))
			{
				return false;
			}
		}
		if (AllOptionsList.Count == 0)
		{
			return false;
		}
		return true;
	}

	public FixedPoint RecalculateImportance(Strategist.StrategicOption strategicOption)
	{
		Option option = strategicOption as Option;
		EMarketplaceItem eItem = option.MarketplaceItem;

		option.Importance = (FixedPoint)0.0f;

		int nValue = 0;
		switch (option.m_eStrategicOption)
		{
		case EStrategicOption.ConstructBuilding:
			ELevelObj eLevelObj = Marketplace.GetLevelObjType(eItem);
			FixedPoint fTowerCalmDown = (FixedPoint)0.0f;
			// The call also fills fTowerCalmDown. When that value is 1 or more, the importance
			// stays 0.
			nValue = m_battle.GetLevelObjTotalCount(eLevelObj, m_eSide, ref fTowerCalmDown);
			if (fTowerCalmDown < (FixedPoint)1.0f)
			{

				if (nValue < option.m_importanceList.Count)
				{
					// For example, with a list of [50, 30, 10], a count of 1 gives 30 and a count
					// of 5 gives 10.
					option.Importance = option.m_importanceList[nValue];
				}
				else if (option.m_importanceList.Count > 0)
				{
					option.Importance = option.m_importanceList[option.m_importanceList.Count - 1];
				}
			}
			break;
		case EStrategicOption.UpgradeBuilding:
			ELevelObj eParentLevelObj = Marketplace.GetLevelObjType(eItem);
			nValue = m_battle.GetUpgradableLevelObjTotalCount(eParentLevelObj, m_eSide);
			if (nValue > 0)
			{
				if (nValue <= option.m_importanceList.Count)
				{
					// Uses nValue minus 1, because the count here is of upgradable objects and 0
					// means there is nothing to upgrade.
					option.Importance = option.m_importanceList[nValue - 1];
				}
				else if (option.m_importanceList.Count > 0)
				{
					option.Importance = option.m_importanceList[option.m_importanceList.Count - 1];
				}
			}
			break;
		case EStrategicOption.RecruitWarrior:
			EWarrior eWarrior = Marketplace.GetWarriorType(eItem);
			// Counts dead warriors' souls as well as living warriors, so losses do not immediately
			// raise recruiting importance.
			nValue = m_battle.God.GetWarriorsTotalCount(eWarrior) + m_battle.Game.World.DeadWarriorSoulsManager.GetSoulsCount(eWarrior);
			if (nValue < option.m_importanceList.Count)
			{
				option.Importance = option.m_importanceList[nValue];
			}
			else if (option.m_importanceList.Count > 0)
			{
				option.Importance = option.m_importanceList[option.m_importanceList.Count - 1];
			}
			break;
		}

		switch (option.m_eStrategicOption)
		{
		case EStrategicOption.ConstructBuilding:
			var eBuilding = Marketplace.GetLevelObjType(option.MarketplaceItem);
			option.KeyModel = m_battle.Game.World.LevelObjs.FindNiceBuildingPlaceFor(eBuilding, m_eSide);
			break;
		case EStrategicOption.UpgradeBuilding:
			var eBuildingToUpgrade = Marketplace.GetLevelObjType(option.MarketplaceItem);
			option.KeyModel = m_battle.Game.World.LevelObjs.FindRandomLevelObjForUpgrading(eBuildingToUpgrade, m_eSide);
			break;
		case EStrategicOption.RecruitWarrior:
			// Recruiting always targets the side's main building: the Castle for Order, and
			// MainCamp otherwise.
			ELevelObj eWarriorBuilding = (m_eSide == ESide.Order) ? ELevelObj.Castle : ELevelObj.MainCamp;
			option.KeyModel = m_battle.Game.World.LevelObjs.FindFirstLevelObj(eWarriorBuilding);
			break;
		}

		return option.Importance;
	}
}
