/*
 * Runs an AI opponent that casts spells on warriors. AddSpell registers one option per spell, and
 * the base strategist rescores those options each think cycle through RecalculateImportance. For
 * each spell, TargetOptionsGroup picks which side's warriors to consider, which states qualify,
 * and which evaluators and multipliers score them. SelectedWarriorsGroup turns those choices into
 * scored targets. RecalculateImportance then sums the scores into the option's importance and
 * picks one key warrior by a weighted random draw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Spellcaster : Strategist
{
	public Spellcaster(
		Battle battle,
		ESide eSide,
		FixedPoint fStrengthOfAI)
	{
		m_battle = battle;
		Side = eSide;

		// Lerp runs from the slow delay to the fast one, so a higher AI strength thinks more
		// often. For example, if SlowThinking were 2 and FastThinking 1, a strength of 0.5 gives
		// 1.5, and a random factor of 1.1 makes it 1.65.
		FixedPoint fAgilityRandomness = (FixedPoint)UnityEngine.Random.Range(0.9f, 1.1f);
		FixedPoint fMinThinkDelay = Global.Consts.Battle.AI.Spellcaster.FastThinking;
		FixedPoint fMaxThinkDelay = Global.Consts.Battle.AI.Spellcaster.SlowThinking;
		FixedPoint fThinkDelay = MathFixed.Lerp(fMaxThinkDelay, fMinThinkDelay, fStrengthOfAI) * fAgilityRandomness;

		// Passing true turns on resource saving, so purchases wait until the stored resource
		// reaches a minimum that rises after every purchase.
		Init(battle, fThinkDelay, Global.Consts.Battle.AI.Spellcaster.Indecisiveness, true);
	}

	public ESide Side
	{
		get;
		protected set;
	}

	/// <summary>
	/// The price is resolved once, when the option is created, from the marketplace item that
	/// matches the spell. Adding the same spell twice yields two separate options.
	/// </summary>
	public void AddSpell(ESpell eSpell)
	{
		EMarketplaceItem eItem = Marketplace.GetMarketplaceItem(eSpell);
		BattleResource eResource = m_battle.ItemManager.GetItemResourcePrice(eItem);
		SpellOption option = new SpellOption(eItem, eSpell, eResource);
		m_allValidStrategicOptions.Add(option);
	}

	/// <summary>
	/// Left empty, so the option list changes only through AddSpell.
	/// </summary>
	protected override void UpdateValidOptionsList()
	{
	}

	/// <summary>
	/// Keeps the spell alongside the marketplace item, so RecalculateImportance can choose targets
	/// for it after casting the option back.
	/// </summary>
	protected class SpellOption : Strategist.StrategicOption
	{
		public SpellOption(EMarketplaceItem eItem, ESpell eSpell, BattleResource price)
			: base(eItem, price)
		{
			Spell = eSpell;
		}

		public ESpell Spell
		{
			get;
			private set;
		}
	}

	/// <summary>
	/// Runs lazily: the world is read only when the result is enumerated, and again on each
	/// enumeration. The multiplier array is indexed in step with the evaluator array, so it needs
	/// at least as many entries. Only targets with a positive best score are yielded.
	/// </summary>
	protected IEnumerable<TargetOption> SelectedWarriorsGroup(
		IEnumerable<WarriorModel> warriorsGroup,
		List<EWarriorState> validStateList,
		ImportanceEvaluator[] importanceEvaluatorsArray,
		FixedPoint[] importanceMultArray,
		ESpell eSpell)
	{
		foreach (WarriorModel warrior in warriorsGroup)
		{
			if (!validStateList.Contains(warrior.Soul.State))
			{
				continue;
			}

			// Skips warriors already under this spell, so the AI does not recast it on them.
			if (warrior.Soul.SpellsManager.GetSpellsEffect(eSpell) > (FixedPoint)0)
			{
				continue;
			}

			// Starting at zero means a negative weighted score never makes a warrior a target.
			FixedPoint fHighestImportance = (FixedPoint)0;

			for (int nEvaluator = 0; nEvaluator < importanceEvaluatorsArray.Length; ++nEvaluator)
			{
				// For example, Heal on a warrior at 35% health with no poison: the wounded score
				// is 0.25 and 0.25 × 400 = 100, the poison score is 0, so 100 is kept.
				FixedPoint fNewImportance = importanceEvaluatorsArray[nEvaluator](warrior) * importanceMultArray[nEvaluator];
				fHighestImportance = MathFixed.Max(fHighestImportance, fNewImportance);
			}

			if (fHighestImportance > (FixedPoint)0)
			{
				TargetOption option = new TargetOption();
				option.KeyWarrior = warrior;
				option.Importance = fHighestImportance;
				yield return option;
			}
		}
	}

	public class TargetOption
	{
		public TargetOption()
		{
		}

		public WarriorModel KeyWarrior
		{
			get;
			set;
		}

		public FixedPoint Importance
		{
			get;
			set;
		}
	}

	protected delegate FixedPoint ImportanceEvaluator(WarriorModel warrior);

	/// <summary>
	/// Maps the health ratio over 0.8..1.0 onto 0..1 and squares it, so 90% health gives 0.5, which
	/// squares to 0.25. Checking for a positive HealthMax keeps the division from dividing by zero.
	/// </summary>
	protected FixedPoint PreferHealthyWarriors(WarriorModel warrior)
	{
		FixedPoint Importance = (FixedPoint)0;
		if (warrior.HealthMax > (FixedPoint)0)
		{
			FixedPoint fHealthRatio = warrior.HealthNow / warrior.HealthMax;
			FixedPoint lerp = MathFixed.InverseLerp((FixedPoint)0.8f, (FixedPoint)1.0f, fHealthRatio);
			Importance = lerp * lerp;
		}
		return Importance;
	}

	protected FixedPoint PreferDeadWarriors(WarriorModel warrior)
	{
		FixedPoint Importance = (FixedPoint)(warrior.IsDead ? 1 : 0);
		return Importance;
	}

	protected FixedPoint PreferWoundedWarriors(WarriorModel warrior)
	{
		FixedPoint Importance = (FixedPoint)0;
		if (warrior.HealthMax > (FixedPoint)0)
		{
			FixedPoint fHealthRatio = warrior.HealthNow / warrior.HealthMax;
			// The range is reversed, so lower health scores higher: 35% health maps to 0.5, which
			// squares to 0.25.
			FixedPoint lerp = MathFixed.InverseLerp((FixedPoint)0.7f, (FixedPoint)0.0f, fHealthRatio);
			Importance = lerp * lerp;
		}
		return Importance;
	}

	protected FixedPoint PreferPoisonedWarriors(WarriorModel warrior)
	{
		FixedPoint Importance = (FixedPoint)0;
		if (warrior.HealthMax > (FixedPoint)0)
		{
			// Poison damage is mapped over 0..0.2, so 0.1 gives 0.5, which squares to 0.25.
			FixedPoint fPoisonRatio = MathFixed.InverseLerp((FixedPoint)0.0f, (FixedPoint)0.2f, warrior.Soul.PoisonDamage);
			Importance = fPoisonRatio * fPoisonRatio;
		}
		return Importance;
	}

	/// <summary>
	/// True only when Chaos warriors outnumber both Order warriors and Order level objects. For
	/// example, 10 Chaos warriors against 8 Order warriors and 12 Order buildings gives false.
	/// </summary>
	protected bool SupperiorChaosArmy()
	{
		int numOrderBuildings = m_battle.World.LevelObjs.List(ESide.Order).Count;
		int numOrderWarriors = m_battle.World.Warriors.List(ESide.Order).Count;
		int numChaosWarriors = m_battle.World.Warriors.List(ESide.Chaos).Count;
		bool supperior = numChaosWarriors > numOrderWarriors && numChaosWarriors > numOrderBuildings;
		return supperior;
	}

	protected IEnumerable<TargetOption> TargetOptionsGroup(ESpell eSpell)
	{
		// Starts as an empty list, so a spell with no case yields no targets and its option scores
		// 0.
		IEnumerable<TargetOption> warriorImportanceGroup = new List<TargetOption>();
		switch (eSpell)
		{
		case ESpell.Sprint:
			warriorImportanceGroup = SelectedWarriorsGroup(
				m_battle.World.Warriors.List(ESide.Order),
				new List<EWarriorState>()
				{
					EWarriorState.Moving
				},
				new ImportanceEvaluator[] 
				{
					PreferHealthyWarriors
				},
				new FixedPoint[] 
				{
					(FixedPoint)50.0f
				},
				ESpell.Sprint);
			break;

		case ESpell.Might:
			warriorImportanceGroup = SelectedWarriorsGroup(
				m_battle.World.Warriors.List(ESide.Order),
				new List<EWarriorState>()
				{
					EWarriorState.Attacking
				},
				new ImportanceEvaluator[] 
				{
					PreferHealthyWarriors
				},
				new FixedPoint[] 
				{
					(FixedPoint)200.0f
				},
				ESpell.Might);
			break;

		case ESpell.Heal:
			warriorImportanceGroup = SelectedWarriorsGroup(
				m_battle.World.Warriors.List(ESide.Order),
				new List<EWarriorState>()
				{
					EWarriorState.Attacking, 
					EWarriorState.Moving
				},
				new ImportanceEvaluator[] 
				{
					PreferWoundedWarriors,
					PreferPoisonedWarriors
				},
				new FixedPoint[] 
				{
					(FixedPoint)400.0f, (FixedPoint)800.0f
				},
				ESpell.Heal);
			break;

		case ESpell.Duplicate:
			warriorImportanceGroup = SelectedWarriorsGroup(
				m_battle.World.Warriors.List(ESide.Order),
				new List<EWarriorState>()
				{
					EWarriorState.Moving
				},
				new ImportanceEvaluator[] 
				{
					PreferHealthyWarriors
				},
				new FixedPoint[] 
				{
					(FixedPoint)100.0f
				},
				ESpell.Duplicate);
			break;

		case ESpell.Berserker:
			warriorImportanceGroup = SelectedWarriorsGroup(
				m_battle.World.Warriors.List(ESide.Chaos),
				new List<EWarriorState>()
				{
					EWarriorState.Moving, 
					EWarriorState.Attacking
				},
				new ImportanceEvaluator[] 
				{
					PreferHealthyWarriors
				},
				new FixedPoint[] 
				{
					SupperiorChaosArmy() ? (FixedPoint)150.0f : (FixedPoint)50.0f
				},
				ESpell.Berserker);
			break;

		case ESpell.Invisibility:
			warriorImportanceGroup = SelectedWarriorsGroup(
				m_battle.World.Warriors.List(ESide.Chaos),
				new List<EWarriorState>()
				{
					EWarriorState.Moving
				},
				new ImportanceEvaluator[] 
				{
					PreferHealthyWarriors
				},
				new FixedPoint[] 
				{
					(FixedPoint)300.0f
				},
				ESpell.Invisibility);
			break;

		case ESpell.StoneSkin:
			warriorImportanceGroup = SelectedWarriorsGroup(
				m_battle.World.Warriors.List(ESide.Chaos),
				new List<EWarriorState>()
				{
					EWarriorState.Attacking
				},
				new ImportanceEvaluator[] 
				{
					PreferHealthyWarriors
				},
				new FixedPoint[] 
				{
					(FixedPoint)200.0f
				},
				ESpell.StoneSkin);
			break;

		case ESpell.Reanimate:
			// Reanimate looks at warriors of both sides that are dying or dead.
			warriorImportanceGroup = SelectedWarriorsGroup(
				m_battle.World.Warriors.All,
				new List<EWarriorState>()
				{
					EWarriorState.Dying, 
					EWarriorState.Dead
				},
				new ImportanceEvaluator[] 
				{
					PreferDeadWarriors
				},
				new FixedPoint[] 
				{
					(FixedPoint)100.0f
				},
				ESpell.Reanimate);
			break;
		}
		return warriorImportanceGroup;
	}

	/// <summary>
	/// Assumes every option is a SpellOption. Importance and KeyModel are reset first, so an option
	/// with no targets ends with importance 0 and no key warrior.
	/// </summary>
	protected override FixedPoint RecalculateImportance(Strategist.StrategicOption option)
	{
		SpellOption spellOption = option as SpellOption;
		spellOption.Importance = (FixedPoint)0.0f;
		spellOption.KeyModel = null;
		IEnumerable<TargetOption> warriorImportanceGroup = TargetOptionsGroup(spellOption.Spell);
		foreach (var target in warriorImportanceGroup)
		{
			FixedPoint fImportanceSum = spellOption.Importance + target.Importance;
			FixedPoint fDecision = fImportanceSum * (FixedPoint)UnityEngine.Random.value;
			// The first target is always taken, because the running importance is still 0. Each
			// later target replaces the key with a chance of about its share of the running sum.
			// For example, with targets scoring 100 and 300, the second wins when the random value
			// exceeds 0.25, which is 75% of the time, or 300/400.
			if (fDecision > spellOption.Importance || spellOption.Importance == (FixedPoint)0.0f)
			{
				spellOption.KeyModel = target.KeyWarrior;
			}
			// The option's final importance is the sum over all its targets, so the option is more
			// likely to be chosen when it has more good targets.
			spellOption.Importance += target.Importance;
		}
		return spellOption.Importance;
	}
}
