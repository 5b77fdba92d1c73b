/// <summary>
/// The battle resources, in the order the purchase panels switch over them.
/// </summary>
public enum EBattleResource
{
	ChaosFood,
	OrderFood,
	Faith,
	Rage
}

/// <summary>
/// A normal battle, or one won by holding out for the scene's days to survive.
/// </summary>
public enum EBattleType
{
	Normal,
	Survive
}

/// <summary>
/// The Chaos level-object models by building and level, in the order of the battle's Chaos
/// prefab list; the Chaos counterpart of EOrderLevelObjModels.
/// </summary>
public enum EChaosLevelObjModels
{
	MainCamp_Level1,
	MainCamp_Level2,
	MainCamp_Level3,
	Slaughterhouse_Level1,
	Slaughterhouse_Level2,
	Slaughterhouse_Level3,
	SlavesCage_Level1,
	SlavesCage_Level2,
	SlavesCage_Level3,
	ScoutTower_Level1,
	ScoutTower_Level2,
	ScoutTower_Level3,
	PoisonTower_Level1,
	PoisonTower_Level2,
	PoisonTower_Level3,
	Unknown
}
