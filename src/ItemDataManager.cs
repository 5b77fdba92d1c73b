/*
 * Holds the upgrade and availability state of each marketplace item and turns base values from
 * Global.Consts into the numbers the battle uses. The constructor builds one ItemData per
 * building, warrior, enchantment and spell item and marks each side's default items available.
 * GetDataString and SetItemsData move that state in and out of a checksummed text form. Most stat
 * getters pick a base value by enum with a switch, map the object to its marketplace item and pass
 * both to GetModifiedItemStat, which scales the value by upgrade level. That method reads the
 * static ms_ePlayersSide, ms_nAIShopLevel and ms_eSuperchargedItem, and hands items of the other
 * side to NetworkItemManager when one is set, so the statics must be set before stats are read.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;

/// <summary>
/// Instances carry no side of their own: which upgrade levels apply to an item depends on the
/// static fields below, which every instance shares.
/// </summary>
public class ItemDataManager
{
	/// <summary>
	/// Side of the local player, shared by every instance. GetModifiedItemStat compares each item's
	/// side against it to choose whose upgrade levels apply, and swaps it for the length of a call
	/// into NetworkItemManager.
	/// </summary>
	public static ESide ms_ePlayersSide;
	/// <summary>
	/// Upgrade level used for items of the other side when no NetworkItemManager is set, in place
	/// of the level stored for that item. At 0 such items keep their base stats, since Pow(m, 0) is
	/// 1 and the add term is 0.
	/// </summary>
	public static int ms_nAIShopLevel;
	/// <summary>
	/// Item whose stats are computed at level 5, whatever its stored level or side. It starts as
	/// Unknown until some item is chosen.
	/// </summary>
	public static EMarketplaceItem ms_eSuperchargedItem = EMarketplaceItem.Unknown;

	/// <summary>
	/// texts goes only to UpgradableItemData. ItemsData ends up ordered by the integer value of
	/// each item, and GetDataString and SetItemsData both rely on that order being the same on both
	/// ends.
	/// </summary>
	public ItemDataManager (Texts texts)
	{
		#region Fill ItemsData
		ItemsData = new List<ItemData>();
		// Walks integer values 0 to 33 cast to EMarketplaceItem. The type reported by Marketplace
		// picks the ItemData subclass, and an item of any other type gets no entry, so GetItemData
		// returns null for it later.
		for (var i = 0; i < 34; i++)
		{
			EMarketplaceItem item = (EMarketplaceItem)i;

			EMarketplaceItemType type = Marketplace.GetMarketplaceItemType (item);
			switch (type)
			{
			case EMarketplaceItemType.Building:
			case EMarketplaceItemType.Warrior:
				ItemsData.Add(new UpgradableItemData (texts, item));
				break;
			case EMarketplaceItemType.Enchantment:
			case EMarketplaceItemType.Spell:
				ItemsData.Add(new SpellItemData (item));
				break;
			}
		}
		#endregion

		#region Default Items
		// Marks the default items of both sides available, whatever ms_ePlayersSide is. Each
		// default item must have an entry built above: GetItemData returns null for a missing one,
		// and setting Available on null would throw a NullReferenceException.
		foreach (EMarketplaceItem item in Global.Consts.Battle.Marketplace.OrderDefaultItems)
		{
			GetItemData (item).Available = true;
		}

		foreach (EMarketplaceItem item in Global.Consts.Battle.Marketplace.ChaosDefaultItems)
		{
			GetItemData (item).Available = true;
		}
		#endregion
	}

	/// <summary>
	/// When set, stats of items from the side other than ms_ePlayersSide come from this manager, so
	/// its own stored upgrade levels apply instead of ms_nAIShopLevel.
	/// </summary>
	public ItemDataManager NetworkItemManager { get; set; }

	/// <summary>
	/// One entry per building, warrior, enchantment and spell item, in the order the constructor
	/// built them; SetItemsData matches incoming data to entries by this position.
	/// </summary>
	public List<ItemData> ItemsData { get; set; }

	/// <summary>
	/// Linear search that returns the first entry with a matching item, or null when there is none,
	/// as for an item type the constructor skipped.
	/// </summary>
	public ItemData GetItemData(EMarketplaceItem eMarketItem)
	{
		foreach (ItemData item in ItemsData)
		{
			if (item.MarketItem == eMarketItem)
			{
				return item;
			}
		}

		return null;
	}

	/// <summary>
	/// Applies upgrades as value * m^level + a * level, where m and a are the item's multiplier and
	/// add for this stat. Example: value 100, m 1.1, a 5 at level 2 gives 100 * 1.21 + 10 = 131.
	/// Items that are not UpgradableItemData, or that have no data for the stat, come back
	/// unchanged.
	/// </summary>
	public FixedPoint GetModifiedItemStat (FixedPoint fStatValue, EMarketplaceItem eMarketItem, EStatType eStat)
	{
		// Identity values: if no upgrade applies, the return line gives fStatValue * 1 + 0.
		FixedPoint fStatMult = 1;
		FixedPoint fStatAdd = 0;

		ESide eItemSide = Marketplace.GetMarketplaceItemSide (eMarketItem);
		// Items of the other side are handed to the network manager. Setting ms_ePlayersSide to
		// the item's side first makes this check fail inside that call, so it uses its own stored
		// levels instead of handing off again. The saved side is put back afterwards because the
		// field is static and shared by every instance.
		if (eItemSide != ms_ePlayersSide && NetworkItemManager != null)
		{
			//item isnt from my side and there is network enemy
			//then we need network enemy's item stats
			ESide eSavedPlayersSide = ms_ePlayersSide;
			ms_ePlayersSide = eItemSide;
			FixedPoint fModifiedByNetworkItemManager = NetworkItemManager.GetModifiedItemStat (fStatValue, eMarketItem, eStat);
			ms_ePlayersSide = eSavedPlayersSide;
			return fModifiedByNetworkItemManager;
		}

		// The as cast gives null both for a missing item and for a SpellItemData entry, so
		// enchantments and spells are never scaled here.
		UpgradableItemData upgradableData = GetItemData (eMarketItem) as UpgradableItemData;
		if (upgradableData != null)
		{
			var statData = upgradableData.GetStat (eStat);
			// statNum indexes the parallel StatMultipliers and StatAdds arrays of the item's
			// upgrades.
			var statNum = upgradableData.Upgrades.GetStatNum (eStat);
			if (statData != null)
			{
				int nLevel;

				// Level choice, in priority order: the supercharged item always uses 5; an item of
				// the other side with no network manager uses ms_nAIShopLevel; any other item uses
				// the stat's own stored level.
				if (eMarketItem == ms_eSuperchargedItem)
				{
					nLevel = 5;
				}
				else if (eItemSide != ms_ePlayersSide)
				{
					nLevel = ms_nAIShopLevel;
				}
				else
				{
					nLevel = statData.Level;
				}

				// At level 0 this is m^0 = 1 and the add below is 0, so the base value passes
				// through unchanged.
				fStatMult = MathFixed.Pow (upgradableData.Upgrades.StatMultipliers[statNum], nLevel);
				fStatAdd = upgradableData.Upgrades.StatAdds[statNum] * nLevel;
			}
		}

		return fStatValue * fStatMult + fStatAdd;
	}

	/// <summary>
	/// Collects available Order items in ItemsData order. The side comes from Marketplace, not from
	/// ms_ePlayersSide, and the array is empty when none are available.
	/// </summary>
	public EMarketplaceItem[] GetValidOrderItemArray()
	{
		List<EMarketplaceItem> order = new List<EMarketplaceItem>();
		foreach (var item in ItemsData)
		{
			if (item.Available && Marketplace.GetMarketplaceItemSide (item.MarketItem) == ESide.Order)
			{
				order.Add(item.MarketItem);
			}
		}

		return order.ToArray();
	}

	/// <summary>
	/// Same filter as GetValidOrderItemArray, keeping Chaos items instead.
	/// </summary>
	public EMarketplaceItem[] GetValidChaosItemArray()
	{
		List<EMarketplaceItem> chaos = new List<EMarketplaceItem>();
		foreach (var item in ItemsData)
		{
			if (item.Available && Marketplace.GetMarketplaceItemSide (item.MarketItem) == ESide.Chaos)
			{
				chaos.Add(item.MarketItem);
			}
		}

		return chaos.ToArray();
	}

	#region DataString
	/// <summary>
	/// Writes each entry as a | followed by the enum name, a ?, the Available flag as 1 or 0, the
	/// item's own data and a newline, then appends = and the MD5 sum of all the text before it. The
	/// string begins with |, so splitting it on | yields an empty first piece.
	/// </summary>
	public string GetDataString ()
	{
		string sAllStats = string.Empty;

		foreach (var item in ItemsData)
		{
			sAllStats += "|";
			sAllStats += item.MarketItem;
			sAllStats += "?";
			sAllStats += (item.Available ? 1 : 0);
			// The item data follows the flag character with no separator, so SetItemsData finds it
			// by position after the ?.
			sAllStats += item.GetDataString ();
			sAllStats += "\n";
		}

		sAllStats += "=" + Global.Helper.GetMd5Sum (sAllStats);
		return sAllStats;
	}

	/// <summary>
	/// Restores Available and item data from a string in the GetDataString form. A failed checksum
	/// returns early and leaves every entry untouched. Entries are matched by position, and segment
	/// i+1 must name the same item as ItemsData[i] or that entry is skipped, so both ends must
	/// build ItemsData in the same order.
	/// </summary>
	public void SetItemsData(string strDatasString)
	{
		string strData;
		if (Global.Helper.FailedChecksumCheck (strDatasString, out strData))
		{
			return;
		}

		// items[0] is the empty text before the leading |, hence the i+1 offsets below. There must
		// be at least ItemsData.Count + 1 segments, or the indexing throws.
		string[] items = strData.Split('|');

		for (int i = 0; i < ItemsData.Count; i++)
		{
			// nItemTypeIndex is the position just after the last ?, and the name is the text
			// before that ?. Example: for Spell_Heal?0xyz it is 11, giving the name Spell_Heal,
			// the flag 0 and the item data xyz.
			var nItemTypeIndex = items[i+1].LastIndexOf("?") + 1;
			var sItemType = items[i+1].Substring(0, nItemTypeIndex - 1);
			if (ItemsData[i].MarketItem.ToString() == sItemType)
			{
				// Only the character 1 counts as available; any other character clears the flag.
				ItemsData[i].Available = items[i+1][nItemTypeIndex] == '1';
				// Everything after the flag character, up to the end of the segment, goes to the
				// item's own parser.
				var sItemData = items[i+1].Substring(nItemTypeIndex+1, items[i+1].Length - (nItemTypeIndex+1));
				ItemsData[i].SetItemData (sItemData);
			}
		}
	}

	#endregion

	/// <summary>
	/// Base HP by object type, with Default for any type not listed, then scaled by BuildingHealth
	/// upgrades. Objects whose marketplace item comes back Unknown keep the unscaled base.
	/// </summary>
	public FixedPoint GetLevelObjHealth(ELevelObj eLevelObj)
	{
		FixedPoint fBaseHealth;
		switch (eLevelObj)
		{
		case ELevelObj.MainCamp:
			fBaseHealth = Global.Consts.Battle.LevelObjs.HP.MainCamp;
			break;

		case ELevelObj.SlavesCage:
			fBaseHealth = Global.Consts.Battle.LevelObjs.HP.SlavesCage;
			break;

		case ELevelObj.Slaughterhouse:
			fBaseHealth = Global.Consts.Battle.LevelObjs.HP.Slaughterhouse;
			break;

		case ELevelObj.ScoutTower:
			fBaseHealth = Global.Consts.Battle.LevelObjs.HP.ScoutTower;
			break;

		case ELevelObj.PoisonTower:
			fBaseHealth = Global.Consts.Battle.LevelObjs.HP.PoisonTower;
			break;

		case ELevelObj.Castle:
			fBaseHealth = Global.Consts.Battle.LevelObjs.HP.Castle;
			break;

		case ELevelObj.Cottage:
			fBaseHealth = Global.Consts.Battle.LevelObjs.HP.Cottage;
			break;

		case ELevelObj.Temple:
			fBaseHealth = Global.Consts.Battle.LevelObjs.HP.Temple;
			break;

		case ELevelObj.GuardTower:
			fBaseHealth = Global.Consts.Battle.LevelObjs.HP.GuardTower;
			break;

		case ELevelObj.CannonTower:
			fBaseHealth = Global.Consts.Battle.LevelObjs.HP.CannonTower;
			break;
		case ELevelObj.Prop:
			fBaseHealth = Global.Consts.Battle.LevelObjs.HP.Prop;
			break;
		default:
			fBaseHealth = Global.Consts.Battle.LevelObjs.HP.Default;
			break;
		}

		EMarketplaceItem eItem = Marketplace.GetMarketplaceItem (eLevelObj);
		if (eItem != EMarketplaceItem.Unknown)
		{
			return GetModifiedItemStat (fBaseHealth, eItem, EStatType.BuildingHealth);
		}

		return fBaseHealth;
	}

	/// <summary>
	/// Only the six producing objects are known here, and any other type throws. SlavesCage uses
	/// its no-prisoner quantity.
	/// </summary>
	public BattleResource GetBuildingProductionQuantity(ELevelObj eLevelObj)
	{
		BattleResource baseResource;
		switch (eLevelObj)
		{
		case ELevelObj.MainCamp:
			baseResource = Global.Consts.Battle.LevelObjs.Production.Resources.MainCamp;
			break;

		case ELevelObj.SlavesCage:
			baseResource = Global.Consts.Battle.LevelObjs.Production.Resources.SlavesCageNoPrisoner;
			break;

		case ELevelObj.Slaughterhouse:
			baseResource = Global.Consts.Battle.LevelObjs.Production.Resources.Slaughterhouse;
			break;

		case ELevelObj.Castle:
			baseResource = Global.Consts.Battle.LevelObjs.Production.Resources.Castle;
			break;

		case ELevelObj.Cottage:
			baseResource = Global.Consts.Battle.LevelObjs.Production.Resources.Cottage;
			break;

		case ELevelObj.Temple:
			baseResource = Global.Consts.Battle.LevelObjs.Production.Resources.Temple;
			break;

		default:
			throw new Exception("Building type not found.");
		}

		EMarketplaceItem eItem = Marketplace.GetMarketplaceItem (eLevelObj);
		if (eItem != EMarketplaceItem.Unknown)
		{
			// The resource amount is scaled through FixedPoint and rounded back to an integer,
			// e.g. 10 with m 1.2 at level 1 gives 12.
			FixedPoint fCustom = GetModifiedItemStat ((FixedPoint)baseResource.GetSaferInt (), eItem, EStatType.ProductionQuantity);

			// The result goes into a new object of the same runtime type, so the BattleResource
			// read from Global.Consts is not written to. Activator.CreateInstance needs a public
			// parameterless constructor on that type.
			baseResource = Activator.CreateInstance (baseResource.GetType()) as BattleResource;			
			baseResource.SetUnsafeValue (MathFixed.RoundToInt (fCustom));
		}

		return baseResource;
	}

	/// <summary>
	/// Objects without production keep 0 as the base, but still pass through the ProductionSpeed
	/// upgrade when they map to an item, so the result is 0 * m + a * level.
	/// </summary>
	public FixedPoint GetBuildingProductionSpeed(ELevelObj eLevelObj)
	{
		FixedPoint fBaseTime = 0;
		switch (eLevelObj)
		{
		case ELevelObj.MainCamp:
			fBaseTime = Global.Consts.Battle.LevelObjs.Production.Time.MainCamp;
			break;

		case ELevelObj.Castle:
			fBaseTime = Global.Consts.Battle.LevelObjs.Production.Time.Castle;
			break;

		case ELevelObj.SlavesCage:
			fBaseTime = Global.Consts.Battle.LevelObjs.Production.Time.SlavesCage;
			break;

		case ELevelObj.Slaughterhouse:
			fBaseTime = Global.Consts.Battle.LevelObjs.Production.Time.Slaughterhouse;
			break;

		case ELevelObj.Cottage:
			fBaseTime = Global.Consts.Battle.LevelObjs.Production.Time.Cottage;
			break;

		case ELevelObj.Temple:
			fBaseTime = Global.Consts.Battle.LevelObjs.Production.Time.Temple;
			break;
		}

		EMarketplaceItem eItem = Marketplace.GetMarketplaceItem (eLevelObj);
		if (eItem != EMarketplaceItem.Unknown)
		{
			return GetModifiedItemStat (fBaseTime, eItem, EStatType.ProductionSpeed);
		}

		return fBaseTime;
	}

	/// <summary>
	/// Listed buildings only; other types throw. The Price-upgraded cost goes into a fresh resource
	/// object. GetLevelObjFaithOnDestruction, GetLevelObjChaosFoodOnDestruction and
	/// GetItemResourcePrice all read costs through here, so price upgrades reach them as well.
	/// </summary>
	public BattleResource GetBuildingCost(ELevelObj eLevelObj)
	{
		BattleResource baseCost;
		switch (eLevelObj)
		{
		case ELevelObj.MainCamp:
			baseCost = Global.Consts.Battle.LevelObjs.Cost.MainCamp;
			break;

		case ELevelObj.SlavesCage:
			baseCost = Global.Consts.Battle.LevelObjs.Cost.SlavesCage;
			break;

		case ELevelObj.Slaughterhouse:
			baseCost = Global.Consts.Battle.LevelObjs.Cost.Slaughterhouse;
			break;

		case ELevelObj.ScoutTower:
			baseCost = Global.Consts.Battle.LevelObjs.Cost.ScoutTower;
			break;

		case ELevelObj.PoisonTower:
			baseCost = Global.Consts.Battle.LevelObjs.Cost.PoisonTower;
			break;

		case ELevelObj.Castle:
			baseCost = Global.Consts.Battle.LevelObjs.Cost.Castle;
			break;

		case ELevelObj.Cottage:
			baseCost = Global.Consts.Battle.LevelObjs.Cost.Cottage;
			break;

		case ELevelObj.Temple:
			baseCost = Global.Consts.Battle.LevelObjs.Cost.Temple;
			break;

		case ELevelObj.GuardTower:
			baseCost = Global.Consts.Battle.LevelObjs.Cost.GuardTower;
			break;

		case ELevelObj.CannonTower:
			baseCost = Global.Consts.Battle.LevelObjs.Cost.CannonTower;
			break;

		default:
			throw new Exception("Unknown building in GetBuildingCost(...)");
		}

		EMarketplaceItem eItem = Marketplace.GetMarketplaceItem (eLevelObj);
		if (eItem != EMarketplaceItem.Unknown)
		{
			FixedPoint fCustom = GetModifiedItemStat ((FixedPoint)baseCost.GetSaferInt (), eItem, EStatType.Price);

			// Fresh instance for the same reason as in GetBuildingProductionQuantity: the constant
			// object stays unchanged.
			baseCost = Activator.CreateInstance (baseCost.GetType()) as BattleResource;
			baseCost.SetUnsafeValue (MathFixed.RoundToInt(fCustom));
		}

		return baseCost;
	}

	/// <summary>
	/// Only weapon-bearing objects have a reload time; any other object gets 0.
	/// </summary>
	public FixedPoint GetBuildingReloadTime(ELevelObj eLevelObj)
	{
		FixedPoint fBaseReload = 0;
		switch (eLevelObj)
		{
		case ELevelObj.Castle:
			fBaseReload = Global.Consts.Battle.LevelObjs.Weapons.ReloadTime.Castle;
			break;

		case ELevelObj.GuardTower:
			fBaseReload = Global.Consts.Battle.LevelObjs.Weapons.ReloadTime.GuardTower;
			break;

		case ELevelObj.CannonTower:
			fBaseReload = Global.Consts.Battle.LevelObjs.Weapons.ReloadTime.CannonTower;
			break;

		case ELevelObj.MainCamp:
			fBaseReload = Global.Consts.Battle.LevelObjs.Weapons.ReloadTime.MainCamp;
			break;

		case ELevelObj.ScoutTower:
			fBaseReload = Global.Consts.Battle.LevelObjs.Weapons.ReloadTime.ScoutTower;
			break;

		case ELevelObj.PoisonTower:
			fBaseReload = Global.Consts.Battle.LevelObjs.Weapons.ReloadTime.PoisonTower;
			break;
		}

		//Reload speed not updgradable at the moment

		return fBaseReload;
	}

	/// <summary>
	/// Minimum and maximum both use the TowersDamage stat, so one upgrade scales both ends of the
	/// range by the same m and a. Objects without a weapon start at 0.
	/// </summary>
	public FixedPoint GetBuildingDamageMin(ELevelObj eLevelObj)
	{
		FixedPoint fBaseDamage = 0;
		switch (eLevelObj)
		{
		case ELevelObj.Castle:
			fBaseDamage = Global.Consts.Battle.LevelObjs.Weapons.Damage.CastleMin;
			break;

		case ELevelObj.GuardTower:
			fBaseDamage = Global.Consts.Battle.LevelObjs.Weapons.Damage.GuardTowerMin;
			break;

		case ELevelObj.CannonTower:
			fBaseDamage = Global.Consts.Battle.LevelObjs.Weapons.Damage.CannonTowerMin;
			break;

		case ELevelObj.MainCamp:
			fBaseDamage = Global.Consts.Battle.LevelObjs.Weapons.Damage.MainCampMin;
			break;

		case ELevelObj.ScoutTower:
			fBaseDamage = Global.Consts.Battle.LevelObjs.Weapons.Damage.ScoutTowerMin;
			break;

		case ELevelObj.PoisonTower:
			fBaseDamage = Global.Consts.Battle.LevelObjs.Weapons.Damage.PoisonTowerMin;
			break;
		}

		EMarketplaceItem eItem = Marketplace.GetMarketplaceItem (eLevelObj);
		if (eItem != EMarketplaceItem.Unknown)
		{
			//building side
			return GetModifiedItemStat (fBaseDamage, eItem, EStatType.TowersDamage);
		}

		return fBaseDamage;
	}

	/// <summary>
	/// Same steps as GetBuildingDamageMin, reading the Max constants.
	/// </summary>
	public FixedPoint GetBuildingDamageMax(ELevelObj eLevelObj)
	{
		FixedPoint fBaseDamage = 0;
		switch (eLevelObj)
		{
		case ELevelObj.Castle:
			fBaseDamage = Global.Consts.Battle.LevelObjs.Weapons.Damage.CastleMax;
			break;

		case ELevelObj.GuardTower:
			fBaseDamage = Global.Consts.Battle.LevelObjs.Weapons.Damage.GuardTowerMax;
			break;

		case ELevelObj.CannonTower:
			fBaseDamage = Global.Consts.Battle.LevelObjs.Weapons.Damage.CannonTowerMax;
			break;

		case ELevelObj.MainCamp:
			fBaseDamage = Global.Consts.Battle.LevelObjs.Weapons.Damage.MainCampMax;
			break;

		case ELevelObj.ScoutTower:
			fBaseDamage = Global.Consts.Battle.LevelObjs.Weapons.Damage.ScoutTowerMax;
			break;

		case ELevelObj.PoisonTower:
			fBaseDamage = Global.Consts.Battle.LevelObjs.Weapons.Damage.PoisonTowerMax;
			break;
		}

		EMarketplaceItem eItem = Marketplace.GetMarketplaceItem (eLevelObj);
		if (eItem != EMarketplaceItem.Unknown)
		{
			return GetModifiedItemStat (fBaseDamage, eItem, EStatType.TowersDamage);
		}

		return fBaseDamage;
	}

	/// <summary>
	/// Objects without a weapon start at 0 but still pass through the FiringRange upgrade when they
	/// map to an item.
	/// </summary>
	public FixedPoint GetBuildingFiringRange(ELevelObj eLevelObj)
	{
		FixedPoint fBaseFiringRange;
		switch (eLevelObj)
		{
		case ELevelObj.Castle:
			fBaseFiringRange = Global.Consts.Battle.LevelObjs.Weapons.Range.Castle;
			break;

		case ELevelObj.GuardTower:
			fBaseFiringRange = Global.Consts.Battle.LevelObjs.Weapons.Range.GuardTower;
			break;

		case ELevelObj.CannonTower:
			fBaseFiringRange = Global.Consts.Battle.LevelObjs.Weapons.Range.CannonTower;
			break;

		case ELevelObj.MainCamp:
			fBaseFiringRange = Global.Consts.Battle.LevelObjs.Weapons.Range.MainCamp;
			break;

		case ELevelObj.ScoutTower:
			fBaseFiringRange = Global.Consts.Battle.LevelObjs.Weapons.Range.ScoutTower;
			break;

		case ELevelObj.PoisonTower:
			fBaseFiringRange = Global.Consts.Battle.LevelObjs.Weapons.Range.PoisonTower;
			break;

		default:
			fBaseFiringRange = 0;
			break;
		}

		EMarketplaceItem eItem = Marketplace.GetMarketplaceItem (eLevelObj);
		if (eItem != EMarketplaceItem.Unknown)
		{
			return GetModifiedItemStat (fBaseFiringRange, eItem, EStatType.FiringRange);
		}

		return fBaseFiringRange;
	}

	/// <summary>
	/// Static and never upgraded. Warriors not listed, ChiefPaladin and SuperMutant among them, get
	/// the default of 1.
	/// </summary>
	public static FixedPoint GetWarriorResurrectTime (EWarrior eWarrior)
	{
		switch (eWarrior)
		{
		case EWarrior.Mercenary:
			return Global.Consts.Battle.Warriors.ResurrectTime.Mercenary;
		case EWarrior.Knight:
			return Global.Consts.Battle.Warriors.ResurrectTime.Knight;
		case EWarrior.Paladin:
			return Global.Consts.Battle.Warriors.ResurrectTime.Paladin;
		case EWarrior.Goblin:
			return Global.Consts.Battle.Warriors.ResurrectTime.Goblin;
		case EWarrior.Orc:
			return Global.Consts.Battle.Warriors.ResurrectTime.Orc;
		case EWarrior.Mutant:
			return Global.Consts.Battle.Warriors.ResurrectTime.Mutant;
		default:
			return 1.0f;
		}
	}

	/// <summary>
	/// nLevel is a count of level-ups, and the GetWarriorData methods pass Level - 1. The
	/// WarriorHealth upgrade is applied first and the level factor after it: a base of 100 upgraded
	/// to 110, at nLevel 2 with HealthMaxMult 1.1, gives 110 * 1.21 = 133.1.
	/// </summary>
	public FixedPoint GetWarriorHealth(EWarrior eWarrior, int nLevel)
	{
		FixedPoint fBaseHealth = 0;
		switch (eWarrior)
		{
		case EWarrior.Mercenary:
			fBaseHealth = Global.Consts.Battle.Warriors.HP.Mercenary;
			break;

		case EWarrior.Knight:
			fBaseHealth = Global.Consts.Battle.Warriors.HP.Knight;
			break;

		case EWarrior.Paladin:
			fBaseHealth = Global.Consts.Battle.Warriors.HP.Paladin;
			break;

		case EWarrior.ChiefPaladin:
			fBaseHealth = Global.Consts.Battle.Warriors.HP.ChiefPaladin;
			break;

		case EWarrior.Goblin:
			fBaseHealth = Global.Consts.Battle.Warriors.HP.Goblin;
			break;

		case EWarrior.Orc:
			fBaseHealth = Global.Consts.Battle.Warriors.HP.Orc;
			break;

		case EWarrior.Mutant:
			fBaseHealth = Global.Consts.Battle.Warriors.HP.Mutant;
			break;

		case EWarrior.SuperMutant:
			fBaseHealth = Global.Consts.Battle.Warriors.HP.SuperMutant;
			break;
		}

		EMarketplaceItem eItem = Marketplace.GetMarketplaceItem (eWarrior);
		if (eItem != EMarketplaceItem.Unknown)
		{
			fBaseHealth = GetModifiedItemStat (fBaseHealth, eItem, EStatType.WarriorHealth);
		}

		//Level up: +x% per level	
		return fBaseHealth * MathFixed.Pow (Global.Consts.Battle.Warriors.LevelUp.HealthMaxMult, nLevel);
	}

	/// <summary>
	/// Unlisted warriors return 0 at once and skip the upgrade step. Minimum and maximum share the
	/// WarriorsDamage stat, so the same upgrade scales both.
	/// </summary>
	public FixedPoint GetWarriorDamageMin(EWarrior eWarrior)
	{
		FixedPoint fBaseDamage;
		switch (eWarrior)
		{
		case EWarrior.Mercenary:
			fBaseDamage = Global.Consts.Battle.Warriors.Weapons.Damage.MercenaryMin;
			break;

		case EWarrior.Knight:
			fBaseDamage = Global.Consts.Battle.Warriors.Weapons.Damage.KnightMin;
			break;

		case EWarrior.Paladin:
			fBaseDamage = Global.Consts.Battle.Warriors.Weapons.Damage.PaladinMin;
			break;

		case EWarrior.ChiefPaladin:
			fBaseDamage = Global.Consts.Battle.Warriors.Weapons.Damage.ChiefPaladinMin;
			break;

		case EWarrior.Goblin:
			fBaseDamage = Global.Consts.Battle.Warriors.Weapons.Damage.GoblinMin;
			break;

		case EWarrior.Orc:
			fBaseDamage = Global.Consts.Battle.Warriors.Weapons.Damage.OrcMin;
			break;

		case EWarrior.Mutant:
			fBaseDamage = Global.Consts.Battle.Warriors.Weapons.Damage.MutantMin;
			break;

		case EWarrior.SuperMutant:
			fBaseDamage = Global.Consts.Battle.Warriors.Weapons.Damage.SuperMutantMin;
			break;

		default:
			return 0;
		}

		EMarketplaceItem eItem = Marketplace.GetMarketplaceItem (eWarrior);
		if (eItem != EMarketplaceItem.Unknown)
		{
			return GetModifiedItemStat (fBaseDamage, eItem, EStatType.WarriorsDamage);
		}

		return fBaseDamage;
	}

	/// <summary>
	/// Same steps as GetWarriorDamageMin, reading the Max constants.
	/// </summary>
	public FixedPoint GetWarriorDamageMax(EWarrior eWarrior)
	{
		FixedPoint fBaseDamage;
		switch (eWarrior)
		{
		case EWarrior.Mercenary:
			fBaseDamage = Global.Consts.Battle.Warriors.Weapons.Damage.MercenaryMax;
			break;

		case EWarrior.Knight:
			fBaseDamage = Global.Consts.Battle.Warriors.Weapons.Damage.KnightMax;
			break;

		case EWarrior.Paladin:
			fBaseDamage = Global.Consts.Battle.Warriors.Weapons.Damage.PaladinMax;
			break;

		case EWarrior.ChiefPaladin:
			fBaseDamage = Global.Consts.Battle.Warriors.Weapons.Damage.ChiefPaladinMax;
			break;

		case EWarrior.Goblin:
			fBaseDamage = Global.Consts.Battle.Warriors.Weapons.Damage.GoblinMax;
			break;

		case EWarrior.Orc:
			fBaseDamage = Global.Consts.Battle.Warriors.Weapons.Damage.OrcMax;
			break;

		case EWarrior.Mutant:
			fBaseDamage = Global.Consts.Battle.Warriors.Weapons.Damage.MutantMax;
			break;

		case EWarrior.SuperMutant:
			fBaseDamage = Global.Consts.Battle.Warriors.Weapons.Damage.SuperMutantMax;
			break;

		default:
			return 0;
		}

		EMarketplaceItem eItem = Marketplace.GetMarketplaceItem (eWarrior);
		if (eItem != EMarketplaceItem.Unknown)
		{
			return GetModifiedItemStat (fBaseDamage, eItem, EStatType.WarriorsDamage);
		}

		return fBaseDamage;
	}

	/// <summary>
	/// Unlisted warriors start at 0 but still pass through the WarriorSpeed upgrade when they map
	/// to an item.
	/// </summary>
	public FixedPoint GetWarriorSpeed(EWarrior eWarrior)
	{
		FixedPoint fBaseSpeed = 0f;
		switch (eWarrior)
		{
		case EWarrior.Knight:
			fBaseSpeed = Global.Consts.Battle.Warriors.Speed.Knight;
			break;

		case EWarrior.Mercenary:
			fBaseSpeed = Global.Consts.Battle.Warriors.Speed.Mercenary;
			break;

		case EWarrior.Paladin:
			fBaseSpeed = Global.Consts.Battle.Warriors.Speed.Paladin;
			break;

		case EWarrior.ChiefPaladin:
			fBaseSpeed = Global.Consts.Battle.Warriors.Speed.ChiefPaladin;
			break;

		case EWarrior.Orc:
			fBaseSpeed = Global.Consts.Battle.Warriors.Speed.Orc;
			break;

		case EWarrior.Goblin:
			fBaseSpeed = Global.Consts.Battle.Warriors.Speed.Goblin;
			break;

		case EWarrior.Mutant:
			fBaseSpeed = Global.Consts.Battle.Warriors.Speed.Mutant;
			break;

		case EWarrior.SuperMutant:
			fBaseSpeed = Global.Consts.Battle.Warriors.Speed.SuperMutant;
			break;
		}

		EMarketplaceItem eItem = Marketplace.GetMarketplaceItem (eWarrior);
		if (eItem != EMarketplaceItem.Unknown)
		{
			return GetModifiedItemStat (fBaseSpeed, eItem, EStatType.WarriorSpeed);
		}

		return fBaseSpeed;
	}

	/// <summary>
	/// Each listed warrior's cost is scaled by the Price upgrade and written to a new resource of
	/// the same type; unlisted warriors throw.
	/// </summary>
	public BattleResource GetWarriorCost(EWarrior eWarrior)
	{
		BattleResource baseCost;
		switch (eWarrior)
		{
		case EWarrior.Mercenary:
			baseCost = Global.Consts.Battle.Warriors.Cost.Mercenary;
			break;

		case EWarrior.Knight:
			baseCost = Global.Consts.Battle.Warriors.Cost.Knight;
			break;

		case EWarrior.Paladin:
			baseCost = Global.Consts.Battle.Warriors.Cost.Paladin;
			break;

		case EWarrior.ChiefPaladin:
			baseCost = Global.Consts.Battle.Warriors.Cost.ChiefPaladin;
			break;

		case EWarrior.Goblin:
			baseCost = Global.Consts.Battle.Warriors.Cost.Goblin;
			break;

		case EWarrior.Orc:
			baseCost = Global.Consts.Battle.Warriors.Cost.Orc;
			break;

		case EWarrior.Mutant:
			baseCost = Global.Consts.Battle.Warriors.Cost.Mutant;
			break;

		case EWarrior.SuperMutant:
			baseCost = Global.Consts.Battle.Warriors.Cost.SuperMutant;
			break;
		default:
			throw new Exception("Warrior type not found in GetWarriorCost(...)");
		}

		//if unknown warrior, then return original cost (training speed case)
		if (eWarrior != EWarrior.Unknown)
		{
			EMarketplaceItem eItem = Marketplace.GetMarketplaceItem (eWarrior);
			FixedPoint fCustom = GetModifiedItemStat ((FixedPoint)baseCost.GetSaferInt (), eItem, EStatType.Price);

			baseCost = Activator.CreateInstance (baseCost.GetType ()) as BattleResource;
			baseCost.SetUnsafeValue (MathFixed.RoundToInt (fCustom));
		}

		return baseCost;
	}

	/// <summary>
	/// Enchantment durations and areas are plain constant lookups with no upgrade step; unlisted
	/// values give 0.
	/// </summary>
	public FixedPoint GetEnchantmentDuration(EEnchantment eEnchantment)
	{
		FixedPoint fBaseDuration = 0f;
		switch (eEnchantment)
		{
		case EEnchantment.Armour:
			fBaseDuration = Global.Consts.Battle.Enchantments.Duration.Armour;
			break;

		case EEnchantment.Repair:
			fBaseDuration = Global.Consts.Battle.Enchantments.Duration.Repair;
			break;

		case EEnchantment.Explosives:
			fBaseDuration = Global.Consts.Battle.Enchantments.Duration.Explosives;
			break;

		case EEnchantment.DoubleEffort:
			fBaseDuration = Global.Consts.Battle.Enchantments.Duration.DoubleEffort;
			break;

		case EEnchantment.PatchUp:
			fBaseDuration = Global.Consts.Battle.Enchantments.Duration.PatchUp;
			break;

		case EEnchantment.Fear:
			fBaseDuration = Global.Consts.Battle.Enchantments.Duration.Fear;
			break;

		case EEnchantment.Overwork:
			fBaseDuration = Global.Consts.Battle.Enchantments.Duration.Overwork;
			break;

		case EEnchantment.Spikes:
			fBaseDuration = Global.Consts.Battle.Enchantments.Duration.Spikes;
			break;
		}

		return fBaseDuration;
	}

	public FixedPoint GetEnchantmentArea(EEnchantment eEnchantment)
	{
		FixedPoint fBaseArea = 0f;
		switch (eEnchantment)
		{
		case EEnchantment.Armour:
			fBaseArea = Global.Consts.Battle.Enchantments.Range.Armour;
			break;

		case EEnchantment.Repair:
			fBaseArea = Global.Consts.Battle.Enchantments.Range.Repair;
			break;

		case EEnchantment.Explosives:
			fBaseArea = Global.Consts.Battle.Enchantments.Range.Explosives;
			break;

		case EEnchantment.DoubleEffort:
			fBaseArea = Global.Consts.Battle.Enchantments.Range.DoubleEffort;
			break;

		case EEnchantment.PatchUp:
			fBaseArea = Global.Consts.Battle.Enchantments.Range.PatchUp;
			break;

		case EEnchantment.Fear:
			fBaseArea = Global.Consts.Battle.Enchantments.Range.Fear;
			break;

		case EEnchantment.Overwork:
			fBaseArea = Global.Consts.Battle.Enchantments.Range.Overwork;
			break;

		case EEnchantment.Spikes:
			fBaseArea = Global.Consts.Battle.Enchantments.Range.Spikes;
			break;
		}

		return fBaseArea;
	}

	/// <summary>
	/// No enchantment changes its effect here, so the given value is returned as is.
	/// </summary>
	public FixedPoint GetEnchantmentEffect(EEnchantment eEnchantment, FixedPoint fBaseEffect)
	{
		return fBaseEffect;
	}

	/// <summary>
	/// Unlike building and warrior costs, this returns the BattleResource held in Global.Consts
	/// itself, not a new instance, and applies no Price upgrade. Unlisted values throw.
	/// </summary>
	public BattleResource GetEnchantmentCost(EEnchantment eEchantment)
	{
		switch (eEchantment)
		{
		case EEnchantment.Armour:
			return Global.Consts.Battle.Enchantments.Cost.Armour;

		case EEnchantment.Repair:
			return Global.Consts.Battle.Enchantments.Cost.Repair;

		case EEnchantment.Explosives:
			return Global.Consts.Battle.Enchantments.Cost.Explosives;

		case EEnchantment.Fear:
			return Global.Consts.Battle.Enchantments.Cost.Fear;

		case EEnchantment.Overwork:
			return Global.Consts.Battle.Enchantments.Cost.Overwork;

		case EEnchantment.PatchUp:
			return Global.Consts.Battle.Enchantments.Cost.PatchUp;

		case EEnchantment.DoubleEffort:
			return Global.Consts.Battle.Enchantments.Cost.DoubleEffort;

		case EEnchantment.Spikes:
			return Global.Consts.Battle.Enchantments.Cost.Spikes;

		default:
			throw new Exception("Enchantment type not found.");
		}
	}

	/// <summary>
	/// Constant lookups as for enchantments, with no upgrade step; unlisted spells give 0.
	/// </summary>
	public FixedPoint GetSpellDuration(ESpell eSpell)
	{
		FixedPoint fBaseDuration = 0;
		switch (eSpell)
		{
		case ESpell.Heal:
			fBaseDuration = Global.Consts.Battle.Spells.Duration.Heal;
			break;

		case ESpell.Sprint:
			fBaseDuration = Global.Consts.Battle.Spells.Duration.Sprint;
			break;

		case ESpell.Might:
			fBaseDuration = Global.Consts.Battle.Spells.Duration.Might;
			break;

		case ESpell.Duplicate:
			fBaseDuration = Global.Consts.Battle.Spells.Duration.Duplicate;
			break;

		case ESpell.Berserker:
			fBaseDuration = Global.Consts.Battle.Spells.Duration.Berserker;
			break;

		case ESpell.StoneSkin:
			fBaseDuration = Global.Consts.Battle.Spells.Duration.StoneSkin;
			break;

		case ESpell.Reanimate:
			fBaseDuration = Global.Consts.Battle.Spells.Duration.Reanimate;
			break;

		case ESpell.Invisibility:
			fBaseDuration = Global.Consts.Battle.Spells.Duration.Invisibility;
			break;
		}

		return fBaseDuration;
	}

	public FixedPoint GetSpellArea(ESpell eSpell)
	{
		FixedPoint fBaseArea = 0;
		switch (eSpell)
		{
		case ESpell.Heal:
			fBaseArea = Global.Consts.Battle.Spells.Range.Heal;
			break;

		case ESpell.Sprint:
			fBaseArea = Global.Consts.Battle.Spells.Range.Sprint;
			break;

		case ESpell.Might:
			fBaseArea = Global.Consts.Battle.Spells.Range.Might;
			break;

		case ESpell.Duplicate:
			fBaseArea = Global.Consts.Battle.Spells.Range.Duplicate;
			break;

		case ESpell.Berserker:
			fBaseArea = Global.Consts.Battle.Spells.Range.Berserker;
			break;

		case ESpell.StoneSkin:
			fBaseArea = Global.Consts.Battle.Spells.Range.StoneSkin;
			break;

		case ESpell.Reanimate:
			fBaseArea = Global.Consts.Battle.Spells.Range.Reanimate;
			break;

		case ESpell.Invisibility:
			fBaseArea = Global.Consts.Battle.Spells.Range.Invisibility;
			break;
		}

		return fBaseArea;
	}

	#region GetSpellBaseEffect(...)
	/// <summary>
	/// Only Heal and Sprint have a base effect here, and every other spell returns 0. For Sprint
	/// the value is the run-speed multiplier constant.
	/// </summary>
	public FixedPoint GetSpellBaseEffect(ESpell eSpell)
	{
		switch (eSpell)
		{
		case ESpell.Heal:
			return Global.Consts.Battle.Spells.Effect.Heal;


		case ESpell.Sprint:
			return Global.Consts.Battle.Spells.Effect.SprintRunSpeedMult;

		default:
			return 0;
		}
	}
	#endregion

	#region GetSpellCost(...)
	/// <summary>
	/// Returns the shared constant object itself, with no upgrade step; unlisted spells throw.
	/// </summary>
	public BattleResource GetSpellCost(ESpell eSpell)
	{
		switch (eSpell)
		{
		case ESpell.Heal:
			return Global.Consts.Battle.Spells.Cost.Heal;

		case ESpell.Sprint:
			return Global.Consts.Battle.Spells.Cost.Sprint;

		case ESpell.Might:
			return Global.Consts.Battle.Spells.Cost.Might;

		case ESpell.Duplicate:
			return Global.Consts.Battle.Spells.Cost.Duplicate;

		case ESpell.Berserker:
			return Global.Consts.Battle.Spells.Cost.Berserker;

		case ESpell.StoneSkin:
			return Global.Consts.Battle.Spells.Cost.StoneSkin;

		case ESpell.Reanimate:
			return Global.Consts.Battle.Spells.Cost.Reanimate;

		case ESpell.Invisibility:
			return Global.Consts.Battle.Spells.Cost.Invisibility;

		default:
			throw new Exception("Spell type not found.");
		}
	}
	#endregion

	/// <summary>
	/// Objects not listed, MainCamp and Castle among them, take the Default build time.
	/// </summary>
	public FixedPoint GetConstructionTime(ELevelObj eBuilding)
	{
		switch (eBuilding)
		{
		case ELevelObj.BuildingPlace:
			return Global.Consts.Battle.LevelObjs.BuildTime.BuildingPlace;

		case ELevelObj.SlavesCage:
			return Global.Consts.Battle.LevelObjs.BuildTime.SlavesCage;

		case ELevelObj.Slaughterhouse:
			return Global.Consts.Battle.LevelObjs.BuildTime.Slaughterhouse;

		case ELevelObj.ScoutTower:
			return Global.Consts.Battle.LevelObjs.BuildTime.ScoutTower;

		case ELevelObj.PoisonTower:
			return Global.Consts.Battle.LevelObjs.BuildTime.PoisonTower;

		case ELevelObj.Cottage:
			return Global.Consts.Battle.LevelObjs.BuildTime.Cottage;

		case ELevelObj.Temple:
			return Global.Consts.Battle.LevelObjs.BuildTime.Temple;

		case ELevelObj.GuardTower:
			return Global.Consts.Battle.LevelObjs.BuildTime.GuardTower;

		case ELevelObj.CannonTower:
			return Global.Consts.Battle.LevelObjs.BuildTime.CanonTower;
		}

		return Global.Consts.Battle.LevelObjs.BuildTime.Default;
	}

	/// <summary>
	/// Unlisted objects, such as Prop, take the Default height.
	/// </summary>
	public FixedPoint GetLevelObjHeight(ELevelObj eLevelObj)
	{
		switch (eLevelObj)
		{
		case ELevelObj.BuildingPlace:
			return Global.Consts.Battle.LevelObjs.Height.BuildingPlace;

		case ELevelObj.MainCamp:
			return Global.Consts.Battle.LevelObjs.Height.MainCamp;

		case ELevelObj.SlavesCage:
			return Global.Consts.Battle.LevelObjs.Height.SlavesCage;

		case ELevelObj.Slaughterhouse:
			return Global.Consts.Battle.LevelObjs.Height.Slaughterhouse;

		case ELevelObj.ScoutTower:
			return Global.Consts.Battle.LevelObjs.Height.ScoutTower;

		case ELevelObj.PoisonTower:
			return Global.Consts.Battle.LevelObjs.Height.PoisonTower;

		case ELevelObj.Castle:
			return Global.Consts.Battle.LevelObjs.Height.Castle;

		case ELevelObj.Cottage:
			return Global.Consts.Battle.LevelObjs.Height.Cottage;

		case ELevelObj.Temple:
			return Global.Consts.Battle.LevelObjs.Height.Temple;

		case ELevelObj.GuardTower:
			return Global.Consts.Battle.LevelObjs.Height.GuardTower;

		case ELevelObj.CannonTower:
			return Global.Consts.Battle.LevelObjs.Height.CannonTower;

		default:
			return Global.Consts.Battle.LevelObjs.Height.Default;
		}
	}

	/// <summary>
	/// MainCamp and Castle give the first fixed Faith value. Any other object not on the Chaos
	/// side, whether Order or Unknown such as BuildingPlace, gives the second. Only Chaos buildings
	/// give a reward from their upgraded cost: cost 40 at level 3 with multiplier 0.5 gives 60.
	/// </summary>
	public Faith GetLevelObjFaithOnDestruction(ELevelObj eLevelObj, int nLevel)
	{
		if (eLevelObj == ELevelObj.MainCamp || eLevelObj == ELevelObj.Castle)
		{
			return new Faith(-6, 6, "-1", "1");
		}

		ESide eSide = GetLevelObjSide(eLevelObj);
		if (eSide != ESide.Chaos)
		{
			return new Faith(-5, 5, "-1", "1");
		}

		// Each Chaos object that reaches this line is listed in GetBuildingCost, so the cost
		// lookup does not throw here. The cost includes Price upgrades.
		int nCost = GetBuildingCost(eLevelObj).GetSaferInt() * nLevel;

		Faith faith = new Faith();
		faith.SetUnsafeValue(MathFixed.RoundToInt(nCost * Global.Consts.Battle.LevelObjs.OrderFaithOnDestructionCostMult));

		return faith;
	}

	/// <summary>
	/// The Faith method with the sides swapped. Castle and MainCamp get a fixed value, and objects
	/// not on the Order side another one. Order buildings give cost * nLevel *
	/// FoodOnDestructionCostMult, e.g. 30 * 2 * 0.5 = 30.
	/// </summary>
	public ChaosFood GetLevelObjChaosFoodOnDestruction(ELevelObj eLevelObj, int nLevel)
	{
		if (eLevelObj == ELevelObj.Castle || eLevelObj == ELevelObj.MainCamp)
		{
			return new ChaosFood(8, -8, "-1", "1");
		}

		ESide eSide = GetLevelObjSide(eLevelObj);
		if (eSide != ESide.Order)
		{
			return new ChaosFood (6, -6, "-1", "1");
		}

		int nCost = GetBuildingCost(eLevelObj).GetSaferInt() * nLevel;

		ChaosFood chaosFood = new ChaosFood();
		chaosFood.SetUnsafeValue(MathFixed.RoundToInt(nCost * Global.Consts.Battle.LevelObjs.FoodOnDestructionCostMult));

		return chaosFood;
	}

	public FixedPoint GetWarriorDefaultHeight(EWarrior eWarrior)
	{
		switch (eWarrior)
		{
		case EWarrior.Mercenary:
			return Global.Consts.Battle.Warriors.Height.Mercenary;

		case EWarrior.Knight:
			return Global.Consts.Battle.Warriors.Height.Knight;

		case EWarrior.Paladin:
			return Global.Consts.Battle.Warriors.Height.Paladin;

		case EWarrior.ChiefPaladin:
			return Global.Consts.Battle.Warriors.Height.ChiefPaladin;

		case EWarrior.Goblin:
			return Global.Consts.Battle.Warriors.Height.Goblin;

		case EWarrior.Orc:
			return Global.Consts.Battle.Warriors.Height.Orc;

		case EWarrior.Mutant:
			return Global.Consts.Battle.Warriors.Height.Mutant;

		case EWarrior.SuperMutant:
			return Global.Consts.Battle.Warriors.Height.SuperMutant;
		}

		return 0;
	}

	#region GetProjectileSpeed(...)
	/// <summary>
	/// Static lookup; objects without a weapon get 0.
	/// </summary>
	public static FixedPoint GetProjectileSpeed(ELevelObj eLevelObj)
	{
		switch (eLevelObj)
		{
		case ELevelObj.Castle:
			return Global.Consts.Battle.LevelObjs.Weapons.ProjectileSpeed.Castle;

		case ELevelObj.GuardTower:
			return Global.Consts.Battle.LevelObjs.Weapons.ProjectileSpeed.GuardTower;

		case ELevelObj.CannonTower:
			return Global.Consts.Battle.LevelObjs.Weapons.ProjectileSpeed.CannonTower;

		case ELevelObj.MainCamp:
			return Global.Consts.Battle.LevelObjs.Weapons.ProjectileSpeed.MainCamp;

		case ELevelObj.ScoutTower:
			return Global.Consts.Battle.LevelObjs.Weapons.ProjectileSpeed.ScoutTower;

		case ELevelObj.PoisonTower:
			return Global.Consts.Battle.LevelObjs.Weapons.ProjectileSpeed.PoisonTower;
		}

		return 0;
	}
	#endregion

	#region GetWarriorMass(...)
	public static FixedPoint GetWarriorMass(EWarrior eWarrior)
	{
		switch (eWarrior)
		{
		case EWarrior.Knight:
			return Global.Consts.Battle.Warriors.Mass.Knight;
		case EWarrior.Mercenary:
			return Global.Consts.Battle.Warriors.Mass.Mercenary;
		case EWarrior.Paladin:
			return Global.Consts.Battle.Warriors.Mass.Paladin;
		case EWarrior.ChiefPaladin:
			return Global.Consts.Battle.Warriors.Mass.ChiefPaladin;
		case EWarrior.Orc:
			return Global.Consts.Battle.Warriors.Mass.Orc;
		case EWarrior.Goblin:
			return Global.Consts.Battle.Warriors.Mass.Goblin;
		case EWarrior.Mutant:
			return Global.Consts.Battle.Warriors.Mass.Mutant;
		case EWarrior.SuperMutant:
			return Global.Consts.Battle.Warriors.Mass.SuperMutant;
		default:
			return 0.0f;
		}
	}
	#endregion

	#region GetWarriorNormalAttackDuration(...)
	/// <summary>
	/// Normal1 reads the first duration table; any other attack type, Rare included, reads the
	/// second. Unlisted warriors get 0.
	/// </summary>
	public FixedPoint GetWarriorNormalAttackDuration(EWarrior eWarrior, EAttackType eAttackType)
	{
		switch (eWarrior)
		{
		case EWarrior.Knight:
			return eAttackType == EAttackType.Normal1 ? Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration1.Knight : Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration2.Knight;

		case EWarrior.Mercenary:
			return eAttackType == EAttackType.Normal1 ? Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration1.Mercenary : Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration2.Mercenary;

		case EWarrior.Paladin:
			return eAttackType == EAttackType.Normal1 ? Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration1.Paladin : Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration2.Paladin;

		case EWarrior.ChiefPaladin:
			return eAttackType == EAttackType.Normal1 ? Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration1.ChiefPaladin : Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration2.ChiefPaladin;

		case EWarrior.Orc:
			return eAttackType == EAttackType.Normal1 ? Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration1.Orc : Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration2.Orc;

		case EWarrior.Goblin:
			return eAttackType == EAttackType.Normal1 ? Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration1.Goblin : Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration2.Goblin;

		case EWarrior.Mutant:
			return eAttackType == EAttackType.Normal1 ? Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration1.Mutant : Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration2.Mutant;

		case EWarrior.SuperMutant:
			return eAttackType == EAttackType.Normal1 ? Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration1.SuperMutant : Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration2.SuperMutant;

		default:
			return 0.0f;
		}
	}
	#endregion

	#region GetWarriorRareAttackDuration(...)
	public FixedPoint GetWarriorRareAttackDuration(EWarrior eWarrior)
	{
		switch (eWarrior)
		{
		case EWarrior.Knight:
			return Global.Consts.Battle.Warriors.Weapons.RareAttackDuration.Knight;

		case EWarrior.Mercenary:
			return Global.Consts.Battle.Warriors.Weapons.RareAttackDuration.Mercenary;

		case EWarrior.Paladin:
			return Global.Consts.Battle.Warriors.Weapons.RareAttackDuration.Paladin;

		case EWarrior.ChiefPaladin:
			return Global.Consts.Battle.Warriors.Weapons.RareAttackDuration.ChiefPaladin;

		case EWarrior.Orc:
			return Global.Consts.Battle.Warriors.Weapons.RareAttackDuration.Orc;

		case EWarrior.Goblin:
			return Global.Consts.Battle.Warriors.Weapons.RareAttackDuration.Goblin;

		case EWarrior.Mutant:
			return Global.Consts.Battle.Warriors.Weapons.RareAttackDuration.Mutant;

		case EWarrior.SuperMutant:
			return Global.Consts.Battle.Warriors.Weapons.RareAttackDuration.SuperMutant;

		default:
			return 0.0f;
		}
	}
	#endregion

	#region GetWarriorNormalHitAtPhase(...)
	/// <summary>
	/// Makes the same choice as GetWarriorNormalAttackDuration between Normal1 and any other attack
	/// type; unlisted warriors get 0.
	/// </summary>
	public FixedPoint GetWarriorNormalHitAtPhase(EWarrior eWarrior, EAttackType eAttackType)
	{
		switch (eWarrior)
		{
		case EWarrior.Knight:
			return eAttackType == EAttackType.Normal1 ? Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.Knight : Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase2.Knight;

		case EWarrior.Mercenary:
			return eAttackType == EAttackType.Normal1 ? Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.Mercenary : Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase2.Mercenary;

		case EWarrior.Paladin:
			return eAttackType == EAttackType.Normal1 ? Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.Paladin : Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase2.Paladin;

		case EWarrior.ChiefPaladin:
			return eAttackType == EAttackType.Normal1 ? Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.ChiefPaladin : Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase2.ChiefPaladin;

		case EWarrior.Orc:
			return eAttackType == EAttackType.Normal1 ? Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.Orc : Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase2.Orc;

		case EWarrior.Goblin:
			return eAttackType == EAttackType.Normal1 ? Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.Goblin : Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase2.Goblin;

		case EWarrior.Mutant:
			return eAttackType == EAttackType.Normal1 ? Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.Mutant : Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase2.Mutant;

		case EWarrior.SuperMutant:
			return eAttackType == EAttackType.Normal1 ? Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.SuperMutant : Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase2.SuperMutant;
		}

		return 0.0f;
	}

	/// <summary>
	/// Returns FixedPoint.MaxValue when the attack has no second hit. The pairs that have a second
	/// phase are Orc, Mutant and SuperMutant on Normal1, Knight on Normal2 and Goblin on Rare.
	/// These are the same pairs for which GetWarriorAttackCount returns 2, so the two methods must
	/// change together.
	/// </summary>
	public FixedPoint GetWarriorSecondHitAtPhase(EWarrior eWarrior, EAttackType eAttackType)
	{
		FixedPoint fPhase = FixedPoint.MaxValue;

		switch (eAttackType)
		{
		case EAttackType.Normal1:

			switch (eWarrior)
			{
			case EWarrior.Orc:
				fPhase = Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.Orc2;
				break;

			case EWarrior.Mutant:
				fPhase = Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.Mutant2;
				break;

			case EWarrior.SuperMutant:
				fPhase = Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.SuperMutant2;
				break;
			}
			break;
		case EAttackType.Normal2:
			switch (eWarrior)
			{
			case EWarrior.Knight:
				fPhase = Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase2.Knight2;
				break;
			}
			break;
		case EAttackType.Rare:
			switch (eWarrior)
			{
			case EWarrior.Goblin:
				fPhase = Global.Consts.Battle.Warriors.Weapons.RareHitAtPhase.Goblin2;
				break;
			}
			break;
		}

		return fPhase;
	}

	/// <summary>
	/// Unlisted warriors give 0. Example: Knight gives 2 for Normal2 and 1 for Normal1 or Rare;
	/// Goblin gives 2 only for Rare.
	/// </summary>
	public int GetWarriorAttackCount(EWarrior eWarrior, EAttackType eAttackType)
	{
		var nCount = 0;

		switch (eWarrior)
		{
		case EWarrior.Mercenary:
		case EWarrior.Paladin:
		case EWarrior.ChiefPaladin:
			nCount = 1;
			break;

		case EWarrior.Knight:
			nCount = eAttackType == EAttackType.Normal2 ? 2 : 1;
			break;

		case EWarrior.Orc:
		case EWarrior.Mutant:
		case EWarrior.SuperMutant:
			nCount = eAttackType == EAttackType.Normal1 ? 2 : 1;
			break;

		case EWarrior.Goblin:
			nCount = eAttackType == EAttackType.Rare ? 2 : 1;
			break;
		}

		return nCount;
	}
	#endregion

	#region GetWarriorRareHitAtPhase(...)
	/// <summary>
	/// Unlisted warriors get 0.
	/// </summary>
	public FixedPoint GetWarriorRareHitAtPhase(EWarrior eWarrior)
	{
		switch (eWarrior)
		{
		case EWarrior.Knight:
			return Global.Consts.Battle.Warriors.Weapons.RareHitAtPhase.Knight;

		case EWarrior.Mercenary:
			return Global.Consts.Battle.Warriors.Weapons.RareHitAtPhase.Mercenary;

		case EWarrior.Paladin:
			return Global.Consts.Battle.Warriors.Weapons.RareHitAtPhase.Paladin;

		case EWarrior.ChiefPaladin:
			return Global.Consts.Battle.Warriors.Weapons.RareHitAtPhase.ChiefPaladin;

		case EWarrior.Orc:
			return Global.Consts.Battle.Warriors.Weapons.RareHitAtPhase.Orc;

		case EWarrior.Goblin:
			return Global.Consts.Battle.Warriors.Weapons.RareHitAtPhase.Goblin;

		case EWarrior.Mutant:
			return Global.Consts.Battle.Warriors.Weapons.RareHitAtPhase.Mutant;

		case EWarrior.SuperMutant:
			return Global.Consts.Battle.Warriors.Weapons.RareHitAtPhase.SuperMutant;
		}

		return 0.0f;
	}
	#endregion

	/// <summary>
	/// nLevel counts level-ups from the first level. ChiefPaladin, SuperMutant and any unlisted
	/// warrior use the Default base. Example: base 100 with ExperienceMaxMult 1.5 at nLevel 2 gives
	/// 100 * 2.25 = 225.
	/// </summary>
	public static int GetWarriorLevelUpExperience(EWarrior eWarrior, int nLevel)
	{
		int nBaseXP;
		switch (eWarrior)
		{
		case EWarrior.Knight:
			nBaseXP = Global.Consts.Battle.Warriors.LevelUpExperience.Knight;
			break;

		case EWarrior.Mercenary:
			nBaseXP = Global.Consts.Battle.Warriors.LevelUpExperience.Mercenary;
			break;

		case EWarrior.Paladin:
			nBaseXP = Global.Consts.Battle.Warriors.LevelUpExperience.Paladin;
			break;

		case EWarrior.Orc:
			nBaseXP = Global.Consts.Battle.Warriors.LevelUpExperience.Orc;
			break;

		case EWarrior.Goblin:
			nBaseXP = Global.Consts.Battle.Warriors.LevelUpExperience.Goblin;
			break;

		case EWarrior.Mutant:
			nBaseXP = Global.Consts.Battle.Warriors.LevelUpExperience.Mutant;
			break;

		default:
			nBaseXP = Global.Consts.Battle.Warriors.LevelUpExperience.Default;
			break;
		}

		//x% increase each level
		return MathFixed.RoundToInt(nBaseXP * MathFixed.Pow (Global.Consts.Battle.Warriors.LevelUp.ExperienceMaxMult, nLevel));
	}

	#region GetWarriorChaosFoodOnKill(...)
	/// <summary>
	/// Only the three listed Order warriors have their own value; every other warrior gets Default.
	/// The shared constant object is returned itself.
	/// </summary>
	public ChaosFood GetWarriorChaosFoodOnKill(EWarrior eWarrior)
	{
		switch (eWarrior)
		{
		case EWarrior.Mercenary:
			return Global.Consts.Battle.Warriors.ChaosFoodOnKill.Mercenary;

		case EWarrior.Knight:
			return Global.Consts.Battle.Warriors.ChaosFoodOnKill.Knight;

		case EWarrior.Paladin:
			return Global.Consts.Battle.Warriors.ChaosFoodOnKill.Paladin;

		default:
			return Global.Consts.Battle.Warriors.ChaosFoodOnKill.Default;
		}
	}
	#endregion

	#region GetWarriorFaithOnKill(...)
	/// <summary>
	/// Goblin, Orc and Mutant have their own values; every other warrior gets Default.
	/// </summary>
	public Faith GetWarriorFaithOnKill(EWarrior eWarrior)
	{
		switch (eWarrior)
		{
		case EWarrior.Goblin:
			return Global.Consts.Battle.Warriors.FaithOnKill.Goblin;

		case EWarrior.Orc:
			return Global.Consts.Battle.Warriors.FaithOnKill.Orc;

		case EWarrior.Mutant:
			return Global.Consts.Battle.Warriors.FaithOnKill.Mutant;

		default:
			return Global.Consts.Battle.Warriors.FaithOnKill.Default;
		}
	}
	#endregion

	#region GetWarriorOrderFoodOnKill(...)
	/// <summary>
	/// Same three warriors as the Faith lookup have their own values; the rest get Default.
	/// </summary>
	public OrderFood GetWarriorOrderFoodOnKill(EWarrior eWarrior, int nLevel)
	{
		switch (eWarrior)
		{
		case EWarrior.Goblin:
			return Global.Consts.Battle.Warriors.OrderFoodOnKill.Goblin;

		case EWarrior.Orc:
			return Global.Consts.Battle.Warriors.OrderFoodOnKill.Orc;

		case EWarrior.Mutant:
			return Global.Consts.Battle.Warriors.OrderFoodOnKill.Mutant;

		default:
			return Global.Consts.Battle.Warriors.OrderFoodOnKill.Default;
		}
	}
	#endregion

	#region GetWarriorData(...)
	/// <summary>
	/// Builds a new warrior at level 1. XP and health are computed for 0 level-ups, so they are the
	/// base XP and the upgraded base health, and health starts full.
	/// </summary>
	public WarriorInBuilding GetWarriorData(EWarrior eWarrior, LevelObjModel home)
	{
		WarriorInBuilding warriorData = new WarriorInBuilding();
		warriorData.Warrior = eWarrior;
		warriorData.Level = 1;
		warriorData.ExperienceNow = 0;
		warriorData.ExperienceMax = GetWarriorLevelUpExperience (eWarrior, warriorData.Level - 1);
		warriorData.HealthMax = GetWarriorHealth(eWarrior, warriorData.Level - 1);
		warriorData.HealthNow = warriorData.HealthMax;
		warriorData.Home = home;
		warriorData.PoisonDamage = 0;
		warriorData.Summoned = false;
		warriorData.CustomDamageMult = 1;
		warriorData.CustomHealthMult = 1;
		warriorData.CustomScaleMult = 1;
		warriorData.HealAtHome = Global.Consts.Battle.Warriors.AllWarriorsHealHP;

		return warriorData;
	}

	/// <summary>
	/// Same as the level 1 version but at nLevel. Level - 1 level-ups feed the XP and health
	/// formulas, so nLevel 3 uses two.
	/// </summary>
	public WarriorInBuilding GetWarriorData (EWarrior eWarrior, LevelObjModel home, int nLevel)
	{
		WarriorInBuilding warriorData = new WarriorInBuilding();
		warriorData.Warrior = eWarrior;
		warriorData.Level = nLevel;
		warriorData.ExperienceNow = 0;
		warriorData.ExperienceMax = GetWarriorLevelUpExperience (eWarrior, warriorData.Level - 1);
		warriorData.HealthMax = GetWarriorHealth(eWarrior, warriorData.Level - 1);
		warriorData.HealthNow = warriorData.HealthMax;
		warriorData.Home = home;
		warriorData.PoisonDamage = 0;
		warriorData.Summoned = false;
		warriorData.CustomDamageMult = 1;
		warriorData.CustomHealthMult = 1;
		warriorData.CustomScaleMult = 1;
		warriorData.HealAtHome = Global.Consts.Battle.Warriors.AllWarriorsHealHP;

		return warriorData;
	}

	public WarriorInBuilding GetWarriorData (
		EWarrior eWarrior, 
		LevelObjModel home, 
		int nLevel, 
		bool bAlmostLeveled)
	{
		WarriorInBuilding warriorData = new WarriorInBuilding();
		warriorData.Warrior = eWarrior;
		warriorData.Level = nLevel;
		// bAlmostLeveled starts the warrior one point short of ExperienceMax, e.g. 224 of 225.
		warriorData.ExperienceNow = bAlmostLeveled ? GetWarriorLevelUpExperience (eWarrior, warriorData.Level - 1) - 1 : 0;
		warriorData.ExperienceMax = GetWarriorLevelUpExperience (eWarrior, warriorData.Level - 1);
		warriorData.HealthMax = GetWarriorHealth(eWarrior, warriorData.Level - 1);
		warriorData.HealthNow = warriorData.HealthMax;
		warriorData.Home = home;
		warriorData.PoisonDamage = 0;
		warriorData.Summoned = false;
		warriorData.CustomDamageMult = 1;
		warriorData.CustomHealthMult = 1;
		warriorData.CustomScaleMult = 1;
		warriorData.HealAtHome = Global.Consts.Battle.Warriors.AllWarriorsHealHP;

		return warriorData;
	}

	/// <summary>
	/// Takes a snapshot of a live warrior, copying its current health and XP rather than
	/// recomputing them. The custom multipliers and HealAtHome fall back to 1 and AllWarriorsHealHP
	/// when Soul is null.
	/// </summary>
	public WarriorInBuilding GetWarriorData(WarriorModel warrior)
	{
		WarriorInBuilding warriorData = new WarriorInBuilding();
		warriorData.Warrior = warrior.Warrior;
		warriorData.Level = warrior.Soul.Level;
		warriorData.ExperienceNow = warrior.Soul.ExperienceNow;
		warriorData.ExperienceMax = warrior.Soul.ExperienceMax;
		warriorData.HealthMax = warrior.HealthMax;
		warriorData.HealthNow = warrior.HealthNow;
		warriorData.Home = warrior.Soul.Home;
		warriorData.PoisonDamage = warrior.Soul.PoisonDamage;
		warriorData.Summoned = warrior.Summoned;
		warriorData.CustomDamageMult = warrior.Soul == null ? 1 : warrior.Soul.CustomDamageMult;
		warriorData.CustomHealthMult = warrior.Soul == null ? 1 : warrior.Soul.CustomHealthMult;
		warriorData.CustomScaleMult = warrior.Soul == null ? 1 : warrior.Soul.CustomScaleMult;
		warriorData.HealAtHome =  warrior.Soul == null ? Global.Consts.Battle.Warriors.AllWarriorsHealHP : warrior.Soul.HealAtHome;

		return warriorData;
	}
	#endregion

	#region GetItemResourcePrice(...)
	/// <summary>
	/// Sends each item to the cost getter for its category. Building and warrior prices include
	/// Price upgrades, while enchantment and spell prices are plain constants. Items outside the
	/// four lists throw.
	/// </summary>
	public BattleResource GetItemResourcePrice(EMarketplaceItem eItem)
	{
		switch (eItem)
		{
		case EMarketplaceItem.Building_Castle:
		case EMarketplaceItem.Building_Cottage:
		case EMarketplaceItem.Building_Temple:
		case EMarketplaceItem.Building_GuardTower:
		case EMarketplaceItem.Building_CannonTower:
		case EMarketplaceItem.Building_MainCamp:
		case EMarketplaceItem.Building_Butchery:
		case EMarketplaceItem.Building_Trap:
		case EMarketplaceItem.Building_ScoutTower:
		case EMarketplaceItem.Building_PoisonTower:
			return GetBuildingCost (Marketplace.GetLevelObjType (eItem));

		case EMarketplaceItem.Warrior_Mercenary:
		case EMarketplaceItem.Warrior_Knight:
		case EMarketplaceItem.Warrior_Paladin:
		case EMarketplaceItem.Warrior_Goblin:
		case EMarketplaceItem.Warrior_Orc:
		case EMarketplaceItem.Warrior_Mutant:
		case EMarketplaceItem.Warrior_ChiefPaladin:
		case EMarketplaceItem.Warrior_SuperMutant:
			return GetWarriorCost (Marketplace.GetWarriorType (eItem));

		case EMarketplaceItem.Enchantment_Armour:
		case EMarketplaceItem.Enchantment_Repair:
		case EMarketplaceItem.Enchantment_Explosives:
		case EMarketplaceItem.Enchantment_DoubleEffort:
		case EMarketplaceItem.Enchantment_PatchUp:
		case EMarketplaceItem.Enchantment_Fear:
		case EMarketplaceItem.Enchantment_Overwork:
		case EMarketplaceItem.Enchantment_Spikes:
			return GetEnchantmentCost (Marketplace.GetEnchantmentType (eItem));

		case EMarketplaceItem.Spell_Heal:
		case EMarketplaceItem.Spell_Sprint:
		case EMarketplaceItem.Spell_Might:
		case EMarketplaceItem.Spell_Duplicate:
		case EMarketplaceItem.Spell_Berserker:
		case EMarketplaceItem.Spell_StoneSkin:
		case EMarketplaceItem.Spell_Reanimate:
		case EMarketplaceItem.Spell_Invisibility:
			return GetSpellCost (Marketplace.GetSpellType (eItem));

		default:
			throw new Exception("Marketplace item type not found.");
		}
	}
	#endregion

	/// <summary>
	/// Static mapping; unlisted warriors give Unknown.
	/// </summary>
	public static ESide GetWarriorSide(EWarrior eWarrior)
	{
		switch (eWarrior)
		{
		case EWarrior.Mercenary:
		case EWarrior.Knight:
		case EWarrior.Paladin:
		case EWarrior.ChiefPaladin:
			return ESide.Order;

		case EWarrior.Goblin:
		case EWarrior.Orc:
		case EWarrior.Mutant:
		case EWarrior.SuperMutant:
			return ESide.Chaos;

		default:
			return ESide.Unknown;
		}
	}

	/// <summary>
	/// Starts as Unknown, which unlisted enchantments keep.
	/// </summary>
	public static ESide GetEnchantmentSide(EEnchantment eEnchantment)
	{
		ESide eSide = ESide.Unknown;
		switch (eEnchantment)
		{
		case EEnchantment.Armour:
		case EEnchantment.Repair:
		case EEnchantment.Explosives:
		case EEnchantment.DoubleEffort:
			eSide = ESide.Order;
			break;

		case EEnchantment.PatchUp:
		case EEnchantment.Fear:
		case EEnchantment.Spikes:
		case EEnchantment.Overwork:
			eSide = ESide.Chaos;
			break;
		}

		return eSide;
	}

	/// <summary>
	/// BuildingPlace and any unlisted object, such as Prop, give Unknown.
	/// </summary>
	public static ESide GetLevelObjSide(ELevelObj eLevelObj)
	{
		ESide eSide = ESide.Unknown;
		switch (eLevelObj)
		{
		case ELevelObj.BuildingPlace:
			eSide = ESide.Unknown;
			break;

		case ELevelObj.Castle:
		case ELevelObj.Cottage:
		case ELevelObj.Temple:
		case ELevelObj.GuardTower:
		case ELevelObj.CannonTower:
			eSide = ESide.Order;
			break;

		case ELevelObj.MainCamp:
		case ELevelObj.Slaughterhouse:
		case ELevelObj.SlavesCage:
		case ELevelObj.ScoutTower:
		case ELevelObj.PoisonTower:
			eSide = ESide.Chaos;
			break;
		}

		return eSide;
	}

	/// <summary>
	/// Order and Chaos swap; any other side gives Unknown.
	/// </summary>
	public static ESide GetEnemySide(ESide eSide)
	{
		switch (eSide)
		{
		case ESide.Order:
			return ESide.Chaos;

		case ESide.Chaos:
			return ESide.Order;

		default:
			return ESide.Unknown;
		}
	}

	public static ESide GetSpellSide(ESpell eSpell)
	{
		switch (eSpell)
		{
		case ESpell.Heal:
		case ESpell.Sprint:
		case ESpell.Might:
		case ESpell.Duplicate:
			return ESide.Order;

		case ESpell.Berserker:
		case ESpell.StoneSkin:
		case ESpell.Invisibility:
		case ESpell.Reanimate:
			return ESide.Chaos;
		}

		return ESide.Unknown;
	}

	/// <summary>
	/// The category is independent of side. MainCamp, Slaughterhouse, Castle, Cottage and Temple
	/// are Production; SlavesCage, ScoutTower, PoisonTower, GuardTower and CannonTower are Defense.
	/// </summary>
	public static ELevelObjType GetLevelObjType(ELevelObj eLevelObj)
	{
		switch (eLevelObj)
		{
		case ELevelObj.BuildingPlace:
			return ELevelObjType.BuildingPlace;

		case ELevelObj.MainCamp:
		case ELevelObj.Slaughterhouse:
			return ELevelObjType.Production;

		case ELevelObj.SlavesCage:
		case ELevelObj.ScoutTower:
		case ELevelObj.PoisonTower:
			return ELevelObjType.Defense;

		case ELevelObj.Castle:
		case ELevelObj.Cottage:
		case ELevelObj.Temple:
			return ELevelObjType.Production;

		case ELevelObj.GuardTower:
		case ELevelObj.CannonTower:
			return ELevelObjType.Defense;
		}
		return ELevelObjType.Unknown;
	}

	/// <summary>
	/// Adds an object part to half of the largest warrior radius after level-up scaling. MainCamp,
	/// Castle and Prop use the given fRadius. Other objects use the side's maximum building radius,
	/// and any side other than Order takes the Chaos value.
	/// </summary>
	public static FixedPoint GetBoundingRadius (ELevelObj eLevelObj, ESide eSide, FixedPoint fRadius)
	{
		FixedPoint fBuildingRadius = 0;
		if (eLevelObj == ELevelObj.MainCamp 
			|| eLevelObj == ELevelObj.Castle 
			|| eLevelObj == ELevelObj.Prop)
		{
			fBuildingRadius = fRadius;
		}
		else
		{
			fBuildingRadius = eSide == ESide.Order 
				? Global.Consts.Battle.LevelObjs.MaxOrderBuildingRadius 
				: Global.Consts.Battle.LevelObjs.MaxChaosBuildingRadius;
		}

		FixedPoint fWarriorRadius = 0;
		// Keeps the largest default radius over the first eight EWarrior values, taken by integer
		// cast. With <=, a tie replaces the value with an equal one.
		for (int i = 0; i < 8; ++i)
		{
			if (fWarriorRadius <= GetWarriorDefaultRadius((EWarrior)i))
			{
				fWarriorRadius = GetWarriorDefaultRadius((EWarrior)i);
			}
		}
		// Scales by 1 + 3 * (ScaleMult - 1), so ScaleMult 1.1 gives 1.3. Example: a building
		// radius of 4 and a warrior radius of 1 give 4 + 1.3 / 2 = 4.65.
		fWarriorRadius *= 1 + (Global.Consts.Battle.Warriors.LevelUp.ScaleMult - 1) * 3;


		return fBuildingRadius + (fWarriorRadius/2);
	}

	public static FixedPoint GetWarriorDefaultRadius(EWarrior eWarrior)
	{
		switch(eWarrior)
		{
		case EWarrior.Mercenary:
			return Global.Consts.Battle.Warriors.Radius.Mercenary;

		case EWarrior.Knight:
			return Global.Consts.Battle.Warriors.Radius.Knight;

		case EWarrior.Paladin:
			return Global.Consts.Battle.Warriors.Radius.Paladin;

		case EWarrior.ChiefPaladin:
			return Global.Consts.Battle.Warriors.Radius.ChiefPaladin;

		case EWarrior.Goblin:
			return Global.Consts.Battle.Warriors.Radius.Goblin;

		case EWarrior.Orc:
			return Global.Consts.Battle.Warriors.Radius.Orc;

		case EWarrior.Mutant:
			return Global.Consts.Battle.Warriors.Radius.Mutant;

		case EWarrior.SuperMutant:
			return Global.Consts.Battle.Warriors.Radius.SuperMutant;
		}

		return 0;
	}

	/// <summary>
	/// Unlisted warriors get 0.
	/// </summary>
	public static FixedPoint GetWarriorScale(EWarrior eWarrior)
	{
		FixedPoint fScale = 0.0f;
		switch (eWarrior)
		{
		case EWarrior.Knight:
			fScale = Global.Consts.Battle.Warriors.Scale.Knight;
			break;

		case EWarrior.Mercenary:
			fScale = Global.Consts.Battle.Warriors.Scale.Mercenary;
			break;

		case EWarrior.Paladin:
			fScale = Global.Consts.Battle.Warriors.Scale.Paladin;
			break;

		case EWarrior.ChiefPaladin:
			fScale = Global.Consts.Battle.Warriors.Scale.ChiefPaladin;
			break;

		case EWarrior.Orc:
			fScale = Global.Consts.Battle.Warriors.Scale.Orc;
			break;

		case EWarrior.Goblin:
			fScale = Global.Consts.Battle.Warriors.Scale.Goblin;
			break;

		case EWarrior.Mutant:
			fScale = Global.Consts.Battle.Warriors.Scale.Mutant;
			break;

		case EWarrior.SuperMutant:
			fScale = Global.Consts.Battle.Warriors.Scale.SuperMutant;
			break;
		}
		return fScale;
	}

	/// <summary>
	/// Only a warrior exactly at LevelCap counts one level higher: with LevelCap 5, level 5 gives 6
	/// and level 4 gives 4.
	/// </summary>
	public static int GetWarriorEffectiveLevel(int nLevel)
	{
		var nEffectiveLevel = nLevel != Global.Consts.Battle.Warriors.LevelCap 
			? nLevel 
			: nLevel + 1;

		return nEffectiveLevel;
	}

	/// <summary>
	/// The multiplier is DeathRewardMult^(effective level - 1), so level 1 gives 1. With LevelCap 5
	/// and a multiplier of 1.2, level 5 counts as 6 and gives 1.2^5, about 2.49.
	/// </summary>
	public static FixedPoint GetWarriorDeathRewardMult(int nLevel)
	{
		var nEffectiveLevel = GetWarriorEffectiveLevel(nLevel);
		FixedPoint fWarriorDeathRewardMult = MathFixed.Pow(Global.Consts.Battle.Warriors.LevelUp.DeathRewardMult, (FixedPoint)(nEffectiveLevel-1));

		return fWarriorDeathRewardMult;
	}

	#region Other names
	// The same lookups under the names the other versions of the code call them by.
	public ItemData GetItem(EMarketplaceItem eMarketItem) { return GetItemData(eMarketItem); }
	public EMarketplaceItem[] GetOrderItems() { return GetValidOrderItemArray(); }
	public EMarketplaceItem[] GetChaosItems() { return GetValidChaosItemArray(); }
	public void Load(string strDatasString) { SetItemsData(strDatasString); }
	public FixedPoint GetSpeed(EWarrior eWarrior) { return GetWarriorSpeed(eWarrior); }
	public FixedPoint GetScale(EWarrior eWarrior) { return GetWarriorScale(eWarrior); }
	public FixedPoint GetHealth(ELevelObj eLevelObj) { return GetLevelObjHealth(eLevelObj); }
	/// <summary>
	/// Returns the production quantity's integer, read through GetUnsafeInt, as a FixedPoint;
	/// throws for non-producing objects just as GetBuildingProductionQuantity does.
	/// </summary>
	public FixedPoint D(ELevelObj eLevelObj) { return (FixedPoint)GetBuildingProductionQuantity(eLevelObj).GetUnsafeInt(); }
	public int GetPrice(ELevelObj eLevelObj) { return GetBuildingCost(eLevelObj).GetUnsafeInt(); }
	public FixedPoint GetAttackRange(ELevelObj eLevelObj) { return GetBuildingFiringRange(eLevelObj); }
	/// <summary>
	/// Integer amount of the Faith from GetLevelObjFaithOnDestruction, read through GetUnsafeInt.
	/// </summary>
	public int C(ELevelObj eLevelObj, int nLevel) { return GetLevelObjFaithOnDestruction(eLevelObj, nLevel).GetUnsafeInt(); }
	/// <summary>
	/// Integer amount of the ChaosFood from GetLevelObjChaosFoodOnDestruction.
	/// </summary>
	public int D(ELevelObj eLevelObj, int nLevel) { return GetLevelObjChaosFoodOnDestruction(eLevelObj, nLevel).GetUnsafeInt(); }
	public int GetChaosFoodOnKill(EWarrior eWarrior) { return GetWarriorChaosFoodOnKill(eWarrior).GetUnsafeInt(); }
	public int GetFaithOnKill(EWarrior eWarrior) { return GetWarriorFaithOnKill(eWarrior).GetUnsafeInt(); }
	/// <summary>
	/// Integer amount of the OrderFood from GetWarriorOrderFoodOnKill.
	/// </summary>
	public int D(EWarrior eWarrior, int nLevel) { return GetWarriorOrderFoodOnKill(eWarrior, nLevel).GetUnsafeInt(); }
	public FixedPoint GetEnchantmentRadius(EEnchantment eEnchantment) { return GetEnchantmentArea(eEnchantment); }
	public FixedPoint GetEnchantmentValue(EEnchantment eEnchantment, FixedPoint fBaseEffect) { return GetEnchantmentEffect(eEnchantment, fBaseEffect); }
	public FixedPoint GetSpellRadius(ESpell eSpell) { return GetSpellArea(eSpell); }
	public static FixedPoint GetMass(EWarrior eWarrior) { return GetWarriorMass(eWarrior); }
	public static ESide GetSide(EWarrior eWarrior) { return GetWarriorSide(eWarrior); }
	public static ESide SideOf(EWarrior eWarrior) { return GetWarriorSide(eWarrior); }
	public static ESide SideOf(EEnchantment eEnchantment) { return GetEnchantmentSide(eEnchantment); }
	public static ESide SideOf(ELevelObj eLevelObj) { return GetLevelObjSide(eLevelObj); }
	public static ESide SideOf(ESpell eSpell) { return GetSpellSide(eSpell); }
	public static ESide Opposite(ESide eSide) { return GetEnemySide(eSide); }
	/// <summary>
	/// Returns the object's category, Production, Defense, BuildingPlace or Unknown, from
	/// GetLevelObjType.
	/// </summary>
	public static ELevelObjType JSonLevelObjSide(ELevelObj eLevelObj) { return GetLevelObjType(eLevelObj); }
	public static FixedPoint GetPlacementRadius(ELevelObj eLevelObj, ESide eSide, FixedPoint fRadius) { return GetBoundingRadius(eLevelObj, eSide, fRadius); }
	#endregion
}
