/// <summary>
/// Counters of one battle, read by the achievements, missions and the tutorial. The short names
/// are the counters as the input controller, the souls and the god name them; the named ones that
/// count the same thing forward to them.
/// </summary>
public class BattleStats
{
	// Spells cast, enchantments used, warriors bought, new buildings bought, items dropped.
	public int OB;
	public int PB;
	public int DB;
	public int NB;
	public int SB;
	// Warriors bought per kind: mercenaries, knights, paladins, goblins, orcs, mutants.
	public int V;
	public int W;
	public int Z;
	public int AB;
	public int BB;
	public int CB;
	// Buildings bought per kind, and the two spell and two enchantment kinds counted apart.
	public int EB;
	public int FB;
	public int GB;
	public int HB;
	public int IB;
	public int JB;
	public int KB;
	public int LB;
	public int MB;
	public int UB;
	public int VB;
	public int WB;
	public int ZB;
	// Counters of the god, the souls, the projectiles and the tutorial.
	public int C;
	public int D;
	public int O;
	public int P;
	public int R;
	public int S;
	public int T;
	public int RB;
	/// <summary>Damage the player's buildings took.</summary>
	public Measure TotalPlayerBuildingDamage;

	public int ReanimatedWarriors;
	public int BuildingsEnchanted;
	public int BuildingsPlaced;
	public int MaxLevelKindA;
	public int MaxLevelKindB;
	public int MaxLevelKindC;
	public int MaxLevelKindD;
	public int MaxLevelTowers;
	public int LevelUps;
	public int BattleEndings;
	public int SelectionCount;
	public int OwnBuildingsLost;
	public int MissionBuildingsDestroyed;
	public int EnemyBuildingsDestroyed;
	public int TargetsCleared;
	public Measure DayTimer;
	public bool LongDayReached;
	public int LossesKindA;
	public int LossesKindB;
	public int LossesKindC;
	public int Kills;
	/// <summary>Enemies poisoned during the current attack of the computer opponent.</summary>
	public int PoisonedEnemiesOnThisAttack;
	public int Losses;

	public int SpellsUsed
	{
		get { return OB; }
		set { OB = value; }
	}

	public int EnchantmentsUsed
	{
		get { return PB; }
		set { PB = value; }
	}

	public int EnchantmentsBought
	{
		get { return PB; }
		set { PB = value; }
	}

	public int WarriorsBought
	{
		get { return DB; }
		set { DB = value; }
	}

	public int BuildingsBought
	{
		get { return NB; }
		set { NB = value; }
	}

	public int PurchasesMade
	{
		get { return SB; }
		set { SB = value; }
	}
}
