/*
 * Chooses which enchantment to buy and which building to cast it on. AddEnchantment registers each
 * enchantment as an option priced through the marketplace, and UpdateValidOptionsList here does
 * nothing, so the options are just those added. RecalculateImportance asks TargetOptionsGroup for
 * candidates. That method picks a building list, allowed states and weighted evaluators per
 * enchantment, mostly depending on whether enemy warriors are in this side's territory, and
 * SelectedBuildingsGroup scores each building lazily. The option's importance is the sum of the
 * candidate scores, and its target is one candidate drawn at random in proportion to its score.
 */
using System.Collections.Generic;
using System.Linq;


public class Enchanter : Strategist
{
	/// <summary>
	/// Side this AI plays for; TargetOptionsGroup uses it only to find the enemy side for the
	/// territory check.
	/// </summary>
	protected ESide m_eSide;

	public Enchanter(Battle battle, ESide eSide, FixedPoint fStrengthOfAI)
	{
		m_battle = battle;
		m_eSide = eSide;

		// Unity's random generator gives a factor in 0.9..1.1 that scales the think delay.
		FixedPoint fRandomDelayMult = (FixedPoint)UnityEngine.Random.Range(0.9f, 1.1f);
		FixedPoint fFastThinking = Global.Consts.Battle.AI.Enchanter.FastThinking;
		FixedPoint fSlowThinking = Global.Consts.Battle.AI.Enchanter.SlowThinking;
		// Strength picks a point from the slow delay (strength 0) to the fast delay (strength 1),
		// so strength 0.5 lands halfway before the random factor is applied.
		FixedPoint fRealThinkDelay = MathFixed.Lerp(fSlowThinking, fFastThinking, fStrengthOfAI) * fRandomDelayMult;
		
		// suppose enchanter has no long-term goals, everything is instant
		// otherwise, need different state machine
		Init(battle, fRealThinkDelay, Global.Consts.Battle.AI.Enchanter.Indecisiveness, true);
	}


	/// <summary>
	/// Resolves the marketplace item and its price from the battle's item manager, then adds it as
	/// a strategic option; adding the same enchantment twice gives two separate options.
	/// </summary>
	public void AddEnchantment(EEnchantment eEnchantment)
	{
		EMarketplaceItem eEnchantmentItem = Marketplace.GetMarketplaceItem(eEnchantment);
		BattleResource commonPrice = m_battle.ItemManager.GetItemResourcePrice(eEnchantmentItem);
		EnchantmentOption option = new EnchantmentOption(eEnchantmentItem, eEnchantment, commonPrice);
		m_allValidStrategicOptions.Add(option);
	}


	/// <summary>
	/// Empty: the valid options are only the ones AddEnchantment put in the list.
	/// </summary>
	protected override void UpdateValidOptionsList() {}


	/// <summary>
	/// Lazy iterator: nothing is scored until the caller enumerates it, and the scoring runs again
	/// on each enumeration. It skips dead buildings, already enchanted ones and ones whose state is
	/// not in validStateList. Each remaining building scores the highest product of an evaluator
	/// and the multiplier at the same index, so importanceMultArray must be at least as long as
	/// importanceEvaluatorsArray. Only buildings scoring above zero are yielded.
	/// </summary>
	protected IEnumerable<TargetOption> SelectedBuildingsGroup(
		IEnumerable<LevelObjModel> buildingGroup,
		List<ELevelObjState> validStateList,
		ImportanceEvaluator[] importanceEvaluatorsArray,
		FixedPoint[] importanceMultArray)
	{
		foreach (var levelObj in buildingGroup)
		{
			// skip dead ones
			if (levelObj.IsDead) continue;
			// skip if already enchanted
			if (levelObj.Soul.Enchantment != EEnchantment.Unknown) continue;
			// skip if state is not appropriate
			if (!validStateList.Contains(levelObj.Soul.LevelObjState)) continue;
			// Starting at zero means a building whose weighted scores are all zero or negative is
			// never returned.
			FixedPoint fHighestImportance = 0f;
			// find max by all evaluators
			for (int nEvaluator = 0; nEvaluator < importanceEvaluatorsArray.Length; ++nEvaluator)
			{
				// Weights let one evaluator dominate: under Armour a main building scoring 0.125
				// on PreferRescueMainBuilding becomes 1250, while a 0.5 score from
				// PreferSomewhatHealthyAndUnderAttack is only 300.
				FixedPoint fNewImportance = importanceEvaluatorsArray[nEvaluator].Invoke(levelObj) * importanceMultArray[nEvaluator];
				fHighestImportance = MathFixed.Max(fHighestImportance, fNewImportance);
			}
			// return building with >0 importance
			if (fHighestImportance > 0f)
			{
				TargetOption option = new TargetOption();
				option.KeyBuilding = levelObj;
				option.Importance = fHighestImportance;
				yield return option;
			}
		}
	}


	/// <summary>
	/// Scores buildings near full health that are being attacked. A health ratio of 0.8..1 maps to
	/// 0..1, the attacker count maps to count/5 capped at 1, and the product is squared. Example:
	/// 90% health and 3 attackers gives 0.5 * 0.6 = 0.3, squared 0.09.
	/// </summary>
	protected FixedPoint PreferHealthyAndUnderAttack(LevelObjModel building)
	{
		// 0=min max=1.0
		FixedPoint fTemp1 = building.HealthNow / building.HealthMax;
		// 0=min health, 1=max health
		FixedPoint fImportanceByHealth = MathFixed.InverseLerp(0.8f, 1f, fTemp1);
		int nWarriorsAttacking = building.WarriorsAttackingCount;
		// 1 warrior attacking -> 0.2
		// 2 warriors attacking -> 0.4, etc
		// 5 or more warriors attacking -> 1
		FixedPoint fImportanceByAttackersCount = UnityEngine.Mathf.Clamp01((float)nWarriorsAttacking / 5f);
		FixedPoint fImportance = fImportanceByHealth * fImportanceByAttackersCount;
		// increase the magic
		fImportance = fImportance * fImportance;
		return fImportance;
	}


	/// <summary>
	/// Same shape as PreferHealthyAndUnderAttack, but the health ratio maps from 0.8 down to 0.3,
	/// so lower health scores higher; 55% health and 5 attackers gives 0.5 * 1 = 0.5, squared 0.25.
	/// </summary>
	protected FixedPoint PreferDamagedAndUnderAttack(LevelObjModel building)
	{
		// 0=min max=1.0
		FixedPoint fTemp1 = building.HealthNow / building.HealthMax;
		FixedPoint fImportanceByHealth = MathFixed.InverseLerp(0.8f, 0.3f, fTemp1);
		int nWarriorsAttacking = building.WarriorsAttackingCount;
		// 1 warrior attacking -> 0.2
		// 2 warriors attacking -> 0.4, etc
		// 5 or more warriors attacking -> 1
		FixedPoint fImportanceByAttackersCount = UnityEngine.Mathf.Clamp01((float)nWarriorsAttacking / 5f);
		FixedPoint fImportance = fImportanceByHealth * fImportanceByAttackersCount;
		// increase the magic
		fImportance = fImportance * fImportance;
		return fImportance;
	}


	/// <summary>
	/// Health only, with no attacker factor: 0.8..1 health maps to 0..1 and is squared, so 90%
	/// health gives 0.25.
	/// </summary>
	protected FixedPoint PreferHealthyBuildings(LevelObjModel building)
	{
		// 0=min max=1.0
		FixedPoint fTemp1 = building.HealthNow / building.HealthMax;
		// 0=min health, 1=max health
		FixedPoint fImportance = MathFixed.InverseLerp(0.8f, 1f, fTemp1);
		// increase the magic
		fImportance = fImportance * fImportance;
		return fImportance;
	}


	/// <summary>
	/// Like PreferHealthyAndUnderAttack with a wider health band starting at 50%: 75% health and 1
	/// attacker gives 0.5 * 0.2 = 0.1, squared 0.01.
	/// </summary>
	protected FixedPoint PreferSomewhatHealthyAndUnderAttack(LevelObjModel building)
	{
		// 0=min max=1.0
		FixedPoint fTemp1 = building.HealthNow / building.HealthMax;
		// 0=min health, 1=max health
		FixedPoint fImportanceByHealth = MathFixed.InverseLerp(0.5f, 1f, fTemp1);
		int nWarriorsAttacking = building.WarriorsAttackingCount;
		// 1 warrior attacking -> 0.2
		// 2 warriors attacking -> 0.4, etc
		// 5 or more warriors attacking -> 1
		FixedPoint fImportanceByAttackersCount = UnityEngine.Mathf.Clamp01((float)nWarriorsAttacking / 5f);
		FixedPoint fImportance = fImportanceByHealth * fImportanceByAttackersCount;
		// increase the magic
		fImportance = fImportance * fImportance;
		return fImportance;
	}


	/// <summary>
	/// Zero unless the building is a MainCamp or Castle with at least one attacker. In that case
	/// health from 50% down to 0 maps to 0..1 and is cubed, so 25% health gives 0.125.
	/// </summary>
	protected FixedPoint PreferRescueMainBuilding(LevelObjModel building)
	{
		FixedPoint fImportance = 0f;
		// check if main building
		if (building.LevelObj == ELevelObj.MainCamp || building.LevelObj == ELevelObj.Castle)
		{
			// check if under attack
			if (building.WarriorsAttackingCount > 0)
			{
				FixedPoint fTemp1 = building.HealthNow / building.HealthMax;
				FixedPoint fTemp2 = MathFixed.InverseLerp(0.5f, 0f, fTemp1) ;
				fImportance = fTemp2 * fTemp2 * fTemp2;
			}
		}
		return fImportance;
	}


	/// <summary>
	/// Zero for anything but MainCamp or Castle; otherwise the missing health fraction is cubed,
	/// regardless of attackers, so 50% health gives 0.125.
	/// </summary>
	protected FixedPoint PreferDamagedMainBuilding(LevelObjModel building)
	{
		FixedPoint fImportance = 0f;
		// check if main building
		if (building.LevelObj == ELevelObj.MainCamp || building.LevelObj == ELevelObj.Castle)
		{
			FixedPoint fTemp1 = building.HealthNow / building.HealthMax;
			FixedPoint fTemp2 = MathFixed.InverseLerp(1f, 0f, fTemp1) ;
			fImportance = fTemp2 * fTemp2 * fTemp2;
		}
		return fImportance;
	}


	/// <summary>
	/// Health from 70% down to 0 maps to 0..1 and is squared: 35% health gives 0.25.
	/// </summary>
	protected FixedPoint PreferDamagedBuildings(LevelObjModel building)
	{
		// 0=min max=1.0
		FixedPoint fTemp1 = building.HealthNow / building.HealthMax;
		FixedPoint fImportance = MathFixed.InverseLerp(0.7f, 0f, fTemp1);
		// increase the magic
		fImportance = fImportance * fImportance;
		return fImportance;
	}

	/// <summary>
	/// Builds the candidate sequence for one enchantment; it is scored only when
	/// RecalculateImportance enumerates it. Armour, Repair and DoubleEffort look at Order
	/// buildings, while Fear, Overwork, PatchUp and Spikes look at Chaos buildings.
	/// </summary>
	protected IEnumerable<TargetOption> TargetOptionsGroup(EEnchantment eEnchantment)
	{
		ESide eEnemySide = ItemDataManager.GetEnemySide(m_eSide);
		// Computed once per call; the warriors manager caches this answer per frame and side.
		bool bEnemyWarriorsAttacking = m_battle.Game.World.Warriors.HaveEnemyWarriorsInOurTerritory(eEnemySide);
		// Empty default: enchantments without a case, or whose condition fails, yield no targets
		// and so score zero.
		IEnumerable<TargetOption> result = new List<TargetOption>();
		switch (eEnchantment)
		{
			case EEnchantment.Armour:
				if (bEnemyWarriorsAttacking)
				{
					result = SelectedBuildingsGroup(
						m_battle.World.LevelObjs.List(ESide.Order), 
						new List<ELevelObjState> { ELevelObjState.Normal }, 
						new ImportanceEvaluator[] { 
							PreferSomewhatHealthyAndUnderAttack,
							PreferRescueMainBuilding
						}, new FixedPoint[] { 
							600,
							10000,
						});
				}
				break;
			case EEnchantment.Repair:
				// Repair always produces candidates; only the weights change.
				// PreferDamagedBuildings weighs 400 and main buildings 5000 when
				// ShouldSpawnWarriors(ESide.Chaos) is false, and 75 and 3000 when it is true.
				if (!m_battle.ShouldSpawnWarriors(ESide.Chaos))
				{
					result = SelectedBuildingsGroup(
						m_battle.World.LevelObjs.List(ESide.Order), 
						new List<ELevelObjState> { ELevelObjState.Normal }, 
						new ImportanceEvaluator[] { 
							PreferDamagedBuildings,
							PreferDamagedMainBuilding
						}, new FixedPoint[] { 
							400,
							5000,
						});
				}
				else
				{
					result = SelectedBuildingsGroup(
						m_battle.World.LevelObjs.List(ESide.Order), 
						new List<ELevelObjState> { ELevelObjState.Normal }, 
						new ImportanceEvaluator[] { 
							PreferDamagedBuildings,
							PreferDamagedMainBuilding
						}, new FixedPoint[] { 
							75,
							3000,
						});
				}
				break;
			case EEnchantment.Explosives:
 				if (bEnemyWarriorsAttacking)
				{
					result = SelectedBuildingsGroup(
						m_battle.World.LevelObjs.OrderFiringEnabldBuildingsGroup(), 
						new List<ELevelObjState> { ELevelObjState.Normal }, 
						new ImportanceEvaluator[] { 
							PreferHealthyAndUnderAttack,
						}, new FixedPoint[] { 
							400,
						});
				}
				break;
			case EEnchantment.DoubleEffort:
				if (bEnemyWarriorsAttacking)
				{
					result = SelectedBuildingsGroup(
						m_battle.World.LevelObjs.OrderFiringEnabldBuildingsGroup(), 
						new List<ELevelObjState> { ELevelObjState.Normal }, 
						new ImportanceEvaluator[] { 
							PreferHealthyAndUnderAttack,
						}, new FixedPoint[] { 
							400,
						});
				}
				else
				{
					result = SelectedBuildingsGroup(
						m_battle.World.LevelObjs.OrderProductionBuildingsGroup(), 
						new List<ELevelObjState> { ELevelObjState.Building, ELevelObjState.Normal }, 
						new ImportanceEvaluator[] { 
							PreferHealthyBuildings,
						}, new FixedPoint[] { 
							30,
						});
				}
				break;
			case EEnchantment.Fear:
				if (bEnemyWarriorsAttacking)
				{
					result = SelectedBuildingsGroup(
						m_battle.World.LevelObjs.List(ESide.Chaos), 
						new List<ELevelObjState> { ELevelObjState.Normal }, 
						new ImportanceEvaluator[] { 
							PreferDamagedAndUnderAttack,
							PreferRescueMainBuilding
						}, new FixedPoint[] { 
							100,
							10000,
						});
				}
				break;
			case EEnchantment.Overwork:
				if (bEnemyWarriorsAttacking)
				{
					result = SelectedBuildingsGroup(
						m_battle.World.LevelObjs.ChaosFiringEnabldBuildingsGroup(), 
						new List<ELevelObjState> { ELevelObjState.Normal }, 
						new ImportanceEvaluator[] { 
							PreferHealthyAndUnderAttack
						}, new FixedPoint[] { 
							500
						});
				}
				else
				{
					result = SelectedBuildingsGroup(
						m_battle.World.LevelObjs.ChaosProductionBuildingsGroup(), 
						new List<ELevelObjState> { ELevelObjState.Building, ELevelObjState.Normal }, 
						new ImportanceEvaluator[] { 
							PreferHealthyBuildings,
						}, new FixedPoint[] { 
							100, 
						});
				}
				break;
			case EEnchantment.PatchUp:
				if (!bEnemyWarriorsAttacking)
				{
					result = SelectedBuildingsGroup(
						m_battle.World.LevelObjs.List(ESide.Chaos), 
						new List<ELevelObjState> { ELevelObjState.Normal }, 
						new ImportanceEvaluator[] { 
							PreferDamagedBuildings,
							PreferDamagedMainBuilding
						}, new FixedPoint[] { 
							200,
							1000,
						});
				}
				else
				{
					// Under attack, PatchUp considers only MainCamp objects, scored by missing
					// health.
					result = SelectedBuildingsGroup(
						m_battle.World.LevelObjs.List(ELevelObj.MainCamp), 
						new List<ELevelObjState> { ELevelObjState.Normal }, 
						new ImportanceEvaluator[] { 
							PreferDamagedMainBuilding
						}, new FixedPoint[] { 
							300,
						});
				}
				break;
			case EEnchantment.Spikes:
				if (bEnemyWarriorsAttacking)
				{
					result = SelectedBuildingsGroup(
						m_battle.World.LevelObjs.List(ESide.Chaos), 
						new List<ELevelObjState> { ELevelObjState.Normal }, 
						new ImportanceEvaluator[] { 
							PreferHealthyAndUnderAttack,
						}, new FixedPoint[] { 
							200,
						});
				}
				break;
		}
		return result;
	}


	/// <summary>
	/// Clears the option's previous importance and target first, so with no candidates it returns
	/// zero and KeyModel stays null. It then runs a weighted one-pass draw over the candidates.
	/// </summary>
	protected override FixedPoint RecalculateImportance(Strategist.StrategicOption option)
	{
		EnchantmentOption enchantOption = (option as EnchantmentOption);
		enchantOption.Importance = 0f;
		enchantOption.KeyModel = null;
		var possibleTargets = TargetOptionsGroup(enchantOption.Enchantment);
		foreach (TargetOption targetOption in possibleTargets)
		{
			// A candidate with weight w replaces the current target with probability w/(S+w),
			// where S is the sum so far, so each candidate ends up chosen in proportion to its
			// importance. Example: a first candidate of 300 is taken because S is 0, and a second
			// of 100 replaces it only if the random value exceeds 0.75, a 100/400 chance.
			FixedPoint x = (enchantOption.Importance + targetOption.Importance) * (FixedPoint)UnityEngine.Random.value;
			if (x > enchantOption.Importance || enchantOption.Importance == 0f)
				enchantOption.KeyModel = targetOption.KeyBuilding;
			enchantOption.Importance += targetOption.Importance;
		}
		return enchantOption.Importance;
	}


	/// <summary>
	/// Option type AddEnchantment creates; RecalculateImportance casts each option to it to read
	/// the enchantment.
	/// </summary>
	protected class EnchantmentOption : Strategist.StrategicOption
	{
		public EnchantmentOption(EMarketplaceItem eItem, EEnchantment eEnchantment, BattleResource price) : base(eItem, price)
		{
			Enchantment = eEnchantment;
		}
		public EEnchantment Enchantment { get; private set; }
	}

	/// <summary>
	/// One scored candidate from SelectedBuildingsGroup: the building and its highest weighted
	/// importance.
	/// </summary>
	public class TargetOption
	{
		public LevelObjModel KeyBuilding { get; set; }
		public FixedPoint Importance { get; set; }
	}

	/// <summary>
	/// Signature shared by the Prefer scoring methods, taking a building and returning its raw
	/// score.
	/// </summary>
	protected delegate FixedPoint ImportanceEvaluator(LevelObjModel building);
}
