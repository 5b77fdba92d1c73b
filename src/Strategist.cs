/*
 * Drives an AI player in periodic think cycles. Each time Update's phase timer completes a cycle,
 * the subclass refreshes its options and rescores each one, which also sets the option's KeyModel.
 * The total score then decides whether to keep the current favorite or draw a new one at random.
 * If the favorite is affordable and passes the resource-saving gate, it is bought or cast and then
 * cleared. Init must run before Update, since it supplies the battle, think delay and
 * indecisiveness. Snapshots taken when a favorite is picked let later cycles measure how far
 * scores have drifted.
 */
using System;
using System.Collections.Generic;

public abstract class Strategist
{
	protected Battle m_battle;
	/// <summary>
	/// When resource saving is on, buying waits until the stored resource reaches m_nResourcesMin,
	/// and that minimum grows after each purchase.
	/// </summary>
	protected bool m_bSaveResources;
	protected int m_nResourcesMin;
	protected FixedPoint m_fThinkDelay = (FixedPoint)0.0f;
	/// <summary>
	/// Acts as the weight of choosing nothing in the random draw.
	/// </summary>
	protected FixedPoint m_fIndecisiveness = (FixedPoint)0.0f;
	protected Phase m_thinkPhase = new Phase();
	protected List<StrategicOption> m_allValidStrategicOptions = new List<StrategicOption>();

	/// <summary>
	/// Importance and KeyModel are overwritten by RecalculateImportance on every think cycle.
	/// KeyModel is the building, place or warrior that the purchase acts on.
	/// </summary>
	public class StrategicOption
	{
		public StrategicOption(EMarketplaceItem eMarketplaceItem, BattleResource price)
		{
			MarketplaceItem = eMarketplaceItem;
			Price = price;
		}

		public EMarketplaceItem MarketplaceItem
		{
			get;
			private set;
		}

		public BattleResource Price
		{
			get;
			private set;
		}

		public FixedPoint Importance
		{
			get;
			set;
		}

		public Model KeyModel
		{
			get;
			set;
		}
	}

	protected abstract void UpdateValidOptionsList();

	/// <summary>
	/// Returns true when there is no favorite, when any snapshot is 0 (which also guards the
	/// divisions below), when the total or the favorite's score has drifted relatively beyond its
	/// tolerance, or when the favorite is older than its valid time. For example, a last total of
	/// 200 and a current total of 260 give a drift of 0.3.
	/// </summary>
	private bool NeedToPickNewOption()
	{
		if (FavoriteStrategicOption == null)
		{
			return true;
		}

		if (LastTotalImportance == (FixedPoint)0 ||
			LastFavoriteOptionImportance == (FixedPoint)0 ||
			FavoriteStrategicOption.Importance == (FixedPoint)0)
		{
			return true;
		}

		FixedPoint immediatelyImportanceDelta = MathFixed.Abs(TotalImportance - LastTotalImportance) / LastTotalImportance;
		if (immediatelyImportanceDelta > Global.Consts.Battle.AI.TotalImportanceChangeTolerance)
		{
			return true;
		}

		FixedPoint favoriteOptionImportanceDelta = MathFixed.Abs(FavoriteStrategicOption.Importance - LastFavoriteOptionImportance) / LastFavoriteOptionImportance;
		if (favoriteOptionImportanceDelta > Global.Consts.Battle.AI.FavoriteOptionImportanceChangeTolerance)
		{
			return true;
		}

		// This age is measured in wall-clock UTC seconds, not in the battle time that Update
		// receives.
		FixedPoint favoriteOptionTimeCounter = (FixedPoint)(DateTime.UtcNow - LastFavoriteOptionPickTime).TotalSeconds;
		if (favoriteOptionTimeCounter > Global.Consts.Battle.AI.FavoriteOptionValidTime)
		{
			return true;
		}

		return false;
	}

	public StrategicOption FavoriteStrategicOption
	{
		get;
		protected set;
	}

	public FixedPoint TotalImportance
	{
		get;
		private set;
	}

	public FixedPoint LastTotalImportance
	{
		get;
		private set;
	}

	public FixedPoint LastFavoriteOptionImportance
	{
		get;
		private set;
	}

	public DateTime LastFavoriteOptionPickTime
	{
		get;
		private set;
	}

	/// <summary>
	/// Each call to the subclass also refreshes that option's KeyModel as a side effect.
	/// </summary>
	private void RecalculateAllImportances()
	{
		TotalImportance = (FixedPoint)0;
		foreach (var option in m_allValidStrategicOptions)
		{
			TotalImportance += RecalculateImportance(option);
		}
	}

	/// <summary>
	/// Draws a value between 0 and the total plus indecisiveness. If the value falls within the
	/// indecisiveness share, nothing is picked. Otherwise it walks the cumulative weights. For
	/// example, with indecisiveness 50 and options scoring 100 and 150, a draw of 300 × 0.5 = 150
	/// leaves 100 after subtraction, which uses up the first option exactly, so the first option is
	/// picked.
	/// </summary>
	private void ChooseNewFavoriteOptionRandomly()
	{
		FavoriteStrategicOption = null;
		LastTotalImportance = (FixedPoint)0;
		LastFavoriteOptionImportance = (FixedPoint)0;

		FixedPoint fDecision = (TotalImportance + m_fIndecisiveness) * (FixedPoint)UnityEngine.Random.value;
		if (fDecision <= m_fIndecisiveness)
		{
			return;
		}

		fDecision -= m_fIndecisiveness;

		foreach (var option in m_allValidStrategicOptions)
		{
			// If the weights run out before the decision reaches zero, the last option stays the
			// favorite.
			FavoriteStrategicOption = option;
			fDecision -= option.Importance;
			if (fDecision <= (FixedPoint)0.0f)
			{
				break;
			}
		}

		// The snapshots stay at 0 when nothing is picked, so the next cycle draws again.
		if (FavoriteStrategicOption != null)
		{
			LastTotalImportance = TotalImportance;
			LastFavoriteOptionImportance = FavoriteStrategicOption.Importance;
			LastFavoriteOptionPickTime = DateTime.UtcNow;
		}
	}

	protected abstract FixedPoint RecalculateImportance(StrategicOption option);

	/// <summary>
	/// Drops the favorite if it targets the given model, so TryToBuyNextItem never acts on it.
	/// Other options get fresh targets on the next recalculation.
	/// </summary>
	public void MakeSureNoOneTargets(Model model)
	{
		if (FavoriteStrategicOption == null)
		{
			return;
		}
		if (FavoriteStrategicOption.KeyModel == model)
		{
			FavoriteStrategicOption.KeyModel = null;
			FavoriteStrategicOption = null;
		}
	}

	/// <summary>
	/// Looks for a point near the building that covers the most level objects able to take this
	/// enchantment. Candidates are gathered within twice the range, which is why the squared range
	/// is multiplied by 4: for example, a range of 5 gives a search radius of 10 and a squared
	/// limit of 100. Probes then sit on a ring of radius range minus ReduceEnchantRange, at random
	/// angle steps.
	/// </summary>
	private bool ApplyEnchantAroundBuilding(LevelObjModel building, EEnchantment eEnchant)
	{
		ESide eLevelObjSide = ItemDataManager.GetEnchantmentSide(eEnchant);
		FixedPoint fEnchantRange = m_battle.ItemManager.GetEnchantmentArea(eEnchant);
		FixedPoint fEnchantRangeSqr = fEnchantRange * fEnchantRange;
		FixedPoint fEnchantRangeSearchSqr = (FixedPoint)4.0f * fEnchantRangeSqr;
		FixedPoint fEnchantDistance = fEnchantRange - Global.Consts.Battle.AI.Enchanter.ReduceEnchantRange;

		var bestPosition = building.Position;
		// Starting at 1 means a probe must cover at least two objects to replace the building's
		// own position.
		int bestValue = 1;
		var allPotentialBuildings = new List<LevelObjModel>();

		foreach (LevelObjModel levelObj in m_battle.Game.World.LevelObjs.List(eLevelObjSide))
		{
			if (levelObj.Soul.CanApplyEnchantment(eEnchant))
			{
				if ((building.Position - levelObj.Position).SqrMagnitude() <= fEnchantRangeSearchSqr)
				{
					allPotentialBuildings.Add(levelObj);
				}
			}
		}

		FixedPoint nextAngDeg = (FixedPoint)UnityEngine.Random.value * Global.Consts.Battle.AI.Enchanter.EnchantProbingAngleStepDeg;
		while (nextAngDeg < (FixedPoint)360)
		{
			FixedPoint nextAngRad = nextAngDeg * MathFixed.Deg2Rad;
			// The probe offset lies in the x/y plane, with z set to 0.
			var probeTestPosition = building.Position + new FixedVector3(MathFixed.Sin(nextAngRad) * fEnchantDistance, MathFixed.Cos(nextAngRad) * fEnchantDistance, (FixedPoint)0);
			int goodForEnchants = GetBuildingsGoodForEnchant(allPotentialBuildings, fEnchantRangeSqr, probeTestPosition, eEnchant);
			if (goodForEnchants > bestValue)
			{
				bestValue = goodForEnchants;
				bestPosition = probeTestPosition;
			}
			// Each step is a random fraction of the configured step, so the number of probes
			// varies between calls.
			nextAngDeg += (FixedPoint)UnityEngine.Random.value * Global.Consts.Battle.AI.Enchanter.EnchantProbingAngleStepDeg;
		}
		bool bApplied = m_battle.ApplyEnchantAtPosition((FixedVector2)bestPosition, eEnchant);
		return bApplied;
	}

	private bool ApplySpellAroundWarrior(WarriorModel warrior, ESpell eSpell)
	{
		FixedVector3 position = warrior.Position;
		bool bApplied = m_battle.ApplySpellAtPosition((FixedVector2)position, eSpell);
		return bApplied;
	}

	private int GetBuildingsGoodForEnchant(
		List<LevelObjModel> allPotentialBuildings, 
		FixedPoint fEnchantRangeSqr,
		FixedVector3 vTestPosition,
		EEnchantment eEnchant)
	{
		int counter = 0;
		foreach (var levelObj in allPotentialBuildings)
		{
			// Uses a strict less-than, so an object exactly at the range edge is not counted.
			if ((levelObj.Position - vTestPosition).SqrMagnitude() < fEnchantRangeSqr)
			{
				++counter;
			}
		}
		return counter;
	}

	/// <summary>
	/// Requires a non-null favorite, which Update checks. When the price cannot be paid, the
	/// favorite is kept for later cycles. Otherwise the favorite is cleared whether or not the
	/// action succeeded, and resources are paid only on success.
	/// </summary>
	private void TryToBuyNextItem()
	{
		BattleResource price = FavoriteStrategicOption.Price;
		if (m_battle.Resources.CanPay(price))
		{
			var keyBuilding = FavoriteStrategicOption.KeyModel as LevelObjModel;
			var keyWarrior = FavoriteStrategicOption.KeyModel as WarriorModel;
			EMarketplaceItem eItem = FavoriteStrategicOption.MarketplaceItem;
			EMarketplaceItemType eItemType = Marketplace.GetMarketplaceItemType(eItem);
			bool bBought = false;
			switch (eItemType)
			{
			default:
				break;
			case EMarketplaceItemType.Building:
				var eBuilding = Marketplace.GetLevelObjType(eItem);
				// For buildings, KeyModel is the building place chosen when the option was scored.
				bBought = m_battle.TryBuild(m_battle.GetLevelObjPrefab(eBuilding), keyBuilding);
				break;
			case EMarketplaceItemType.Warrior:
				if (keyBuilding.IsAlive)
				{
					switch (eItem)
					{
					default:
						break;
					case EMarketplaceItem.Warrior_Mercenary:
						bBought = m_battle.TryPurchaseWarriorInBuilding(keyBuilding, EWarrior.Mercenary);
						break;
					case EMarketplaceItem.Warrior_Knight:
						bBought = m_battle.TryPurchaseWarriorInBuilding(keyBuilding, EWarrior.Knight);
						break;
					case EMarketplaceItem.Warrior_Paladin:
						bBought = m_battle.TryPurchaseWarriorInBuilding(keyBuilding, EWarrior.Paladin);
						break;
					case EMarketplaceItem.Warrior_Goblin:
						bBought = m_battle.TryPurchaseWarriorInBuilding(keyBuilding, EWarrior.Goblin);
						break;
					case EMarketplaceItem.Warrior_Orc:
						bBought = m_battle.TryPurchaseWarriorInBuilding(keyBuilding, EWarrior.Orc);
						break;
					case EMarketplaceItem.Warrior_Mutant:
						bBought = m_battle.TryPurchaseWarriorInBuilding(keyBuilding, EWarrior.Mutant);
						break;
					}
				}
				break;
			case EMarketplaceItemType.Enchantment:
				if (keyBuilding.IsAlive)
				{
					switch (eItem)
					{
					default:
						break;
					case EMarketplaceItem.Enchantment_Armour:
						bBought = ApplyEnchantAroundBuilding(keyBuilding, EEnchantment.Armour);
						break;
					case EMarketplaceItem.Enchantment_Repair:
						bBought = ApplyEnchantAroundBuilding(keyBuilding, EEnchantment.Repair);
						break;
					case EMarketplaceItem.Enchantment_Explosives:
						bBought = ApplyEnchantAroundBuilding(keyBuilding, EEnchantment.Explosives);
						break;
					case EMarketplaceItem.Enchantment_DoubleEffort:
						bBought = ApplyEnchantAroundBuilding(keyBuilding, EEnchantment.DoubleEffort);
						break;
					case EMarketplaceItem.Enchantment_Fear:
						bBought = ApplyEnchantAroundBuilding(keyBuilding, EEnchantment.Fear);
						break;
					case EMarketplaceItem.Enchantment_Overwork:
						bBought = ApplyEnchantAroundBuilding(keyBuilding, EEnchantment.Overwork);
						break;
					case EMarketplaceItem.Enchantment_PatchUp:
						bBought = ApplyEnchantAroundBuilding(keyBuilding, EEnchantment.PatchUp);
						break;
					case EMarketplaceItem.Enchantment_Spikes:
						bBought = ApplyEnchantAroundBuilding(keyBuilding, EEnchantment.Spikes);
						break;
					}
				}
				break;
			case EMarketplaceItemType.Spell:
				if (keyWarrior.IsAlive)
				{
					switch (eItem)
					{
					default:
						break;
					case EMarketplaceItem.Spell_Sprint:
						bBought = ApplySpellAroundWarrior(keyWarrior, ESpell.Sprint);
						break;
					case EMarketplaceItem.Spell_Might:
						bBought = ApplySpellAroundWarrior(keyWarrior, ESpell.Might);
						break;
					case EMarketplaceItem.Spell_Heal:
						bBought = ApplySpellAroundWarrior(keyWarrior, ESpell.Heal);
						break;
					case EMarketplaceItem.Spell_Duplicate:
						bBought = ApplySpellAroundWarrior(keyWarrior, ESpell.Duplicate);
						break;
					case EMarketplaceItem.Spell_Berserker:
						bBought = ApplySpellAroundWarrior(keyWarrior, ESpell.Berserker);
						break;
					case EMarketplaceItem.Spell_StoneSkin:
						bBought = ApplySpellAroundWarrior(keyWarrior, ESpell.StoneSkin);
						break;
					case EMarketplaceItem.Spell_Invisibility:
						bBought = ApplySpellAroundWarrior(keyWarrior, ESpell.Invisibility);
						break;
					case EMarketplaceItem.Spell_Reanimate:
						bBought = ApplySpellAroundWarrior(keyWarrior, ESpell.Reanimate);
						break;
					}
				}
				break;
			}
			if (bBought)
			{
				m_battle.Resources.Pay(price);
				if (m_bSaveResources)
				{
					m_nResourcesMin += Global.Consts.Battle.AI.SaveResourcesMinIncrement;
				}
			}
			FavoriteStrategicOption = null;
		}
	}

	/// <summary>
	/// Must be called before Update, since it sets the battle, the think delay and the
	/// resource-saving flag.
	/// </summary>
	protected void Init(
		Battle match, 
		FixedPoint fThinkDelay,
		FixedPoint fIndecisiveness,
		bool bSaveResources)
	{
		m_battle = match;
		m_fThinkDelay = fThinkDelay;
		m_fIndecisiveness = fIndecisiveness;
		m_bSaveResources = bSaveResources;
	}

	public void Update(FixedPoint fDeltaTime)
	{
		// All the thinking work runs only when the phase timer completes a cycle of m_fThinkDelay,
		// not on every call.
		if (m_thinkPhase.IncrementCycled(fDeltaTime, m_fThinkDelay))
		{
			UpdateValidOptionsList();
			RecalculateAllImportances();
			if (NeedToPickNewOption())
			{
				ChooseNewFavoriteOptionRandomly();
			}
			if (FavoriteStrategicOption != null)
			{
				// The gate compares the player's stored resource, found through the price's type,
				// against the current minimum.
				if (!m_bSaveResources ||
					m_battle.Resources.Find(FavoriteStrategicOption.Price.GetType()).GetUnsafeInt() >= m_nResourcesMin)
				{
					TryToBuyNextItem();
				}
			}
		}
	}
}
