using UnityEngine;
using App.Battle2;

/// <summary>
/// The names the souls, the input controller, the scene scripts, the older HUD and the network
/// session use for the battle's members; each forwards to the member in Battle.cs.
/// </summary>
public partial class Battle
{
	// Spawning, building, selling.

	public void SetSpawningWarriors(ESide side, bool value)
	{
		SetSpawningFlag(side, value);
	}

	public bool TryToSpawnNewWarrior(EWarrior warriorType, Position3 pos, LevelObject home)
	{
		return TrySpawnWarrior(warriorType, pos, home);
	}

	public GameObject GetLevelObjPrefab(ELevelObj levelObj)
	{
		return FindLevelObjPrefab(levelObj);
	}

	public GameObject G(ELevelObj levelObj)
	{
		return FindLevelObjPrefab(levelObj);
	}

	public bool TryBuild(GameObject prefab, LevelObject levelObj)
	{
		return TryUpgradeLevelObj(prefab, levelObj);
	}

	public bool G(GameObject prefab, LevelObject levelObj)
	{
		return TryUpgradeLevelObj(prefab, levelObj);
	}

	public bool TryPurchaseWarriorInBuilding(LevelObject building, EWarrior warriorType)
	{
		return SpawnWarriorAt(building, warriorType);
	}

	public int GetLevelObjTotalCount(ELevelObj levelObj, ESide side, ref Measure maxLevelDivNotMaxLevel)
	{
		return CountLevelObjsWithDelta(levelObj, side, ref maxLevelDivNotMaxLevel);
	}

	/// <summary>Standing objects of the type on the side that can still be raised a level.</summary>
	public int GetUpgradableLevelObjTotalCount(ELevelObj levelObj, ESide side)
	{
		return CountActiveWarriors(levelObj, side);
	}

	public bool TrySellBuilding(LevelObject building)
	{
		return CanSellBuilding(building);
	}

	public bool N(LevelObject building)
	{
		return CanSellBuilding(building);
	}

	public int G(ELevelObj levelObj, ESide side, ref Measure maxLevelDivNotMaxLevel)
	{
		return CountLevelObjsWithDelta(levelObj, side, ref maxLevelDivNotMaxLevel);
	}

	public void UpdateLevelObjHp(EMarketplaceItem item)
	{
		ApplyMarketItemHeal(item);
	}

	public bool IsMarketplaceItemAvailableForPlayer(EMarketplaceItem item)
	{
		return IsItemAvailableToSide(item);
	}

	public bool I(EMarketplaceItem item)
	{
		return IsItemAvailableToSide(item);
	}

	// Spells and enchantments.

	/// <summary>The network session passes the ground point; its height is zero.</summary>
	public bool ApplySpellAtPosition(PanelPosition centerPos, ESpell spell)
	{
		return CastSpellOnWarriors(new Position3(centerPos.x, centerPos.y, 0), spell);
	}

	public bool ApplyEnchantAtPosition(PanelPosition centerPos, EEnchantment enchantment)
	{
		return ApplyEnchantmentAt(new Position3(centerPos.x, centerPos.y, 0), enchantment);
	}

	public ResourceStore Resources
	{
		get { return GameResourcesCurrent; }
	}

	public void G(int damage)
	{
		AddBloodDamage(damage);
	}

	public void M(Measure amount)
	{
		AddOrderAchievementProgress(amount);
	}

	public void G(EBattleResource resource, Measure amount)
	{
		AddResource(resource, amount);
	}

	public void M(LevelObject levelObj)
	{
		ClearBattleInputIfMatch(levelObj);
	}

	public void L(LevelObject levelObj)
	{
		ResetTargeting(levelObj);
	}

	public void AB()
	{
		UpdateSelection();
	}

	/// <summary>True in the tutorial scene.</summary>
	public bool G()
	{
		return IsBattleSceneLoaded();
	}

	public bool IsTutorialEnabled()
	{
		return Tutorial != null;
	}

	// Pause, end.

	public void J(Measure amplifier)
	{
		SetDebugTimeScale(amplifier);
	}

	public bool IsGamePaused()
	{
		return IsInPausedState();
	}

	public void PauseGame()
	{
		EnterPauseState();
	}

	public void ResumeGame()
	{
		ExitPauseState();
	}

	public void FreezeGame()
	{
		PauseBattle();
	}

	public void UnfreezeGame()
	{
		UnpauseBattle();
	}

	/// <summary>Turns the player's warriors' spawning on or off.</summary>
	public void ToggleCombat()
	{
		EndBattleStats();
	}

	public void QuitGameplay()
	{
		ExitBattle();
	}

	public void EndGameInVictory(bool isLoggedIn)
	{
		OnVictory(isLoggedIn);
	}

	public void EndGameInDefeat(bool isLoggedIn)
	{
		OnDefeat(isLoggedIn);
	}

	public void LateInitEverythingForMultiplayer(string itemData)
	{
		SetupNetworkItems(itemData);
	}
}
