// Stand-in for the engine's battle scene file: the objects a battle map holds (Battle.Setup.cs
// finds them by name, tag or type). Values the code does not give are blank.
using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The battle scene.</summary>
	public const string BattleSceneName = "Battle";

	/// <summary>
	/// The battle stage's name is a hidden prefix plus the side (CampaignMap, EndGame's replay):
	/// blank, so it reads back empty.
	/// </summary>
	private const string BattleHiddenName = "";

	/// <summary>Building slots each side's half of the map holds besides its main building.</summary>
	private const int BattleSlotsPerSide = 3;

	static partial void AddBattleScenes()
	{
		Engine.AddScene(BattleSceneName, BuildBattle);
	}

	/// <summary>
	/// The battle map. The camera, the sparkles, the marketplace list and the starting settings
	/// are looked up by hidden names, which read empty, so these objects carry the empty name
	/// (the first one made answers every such lookup). The placed level objects carry the hidden
	/// tag the battle collects them by (empty too).
	/// </summary>
	private static void BuildBattle()
	{
		AddGame(BattleHiddenName + ESide.Order);

		// The camera (Deity.GetCamera), the sparkles (WarriorManager), the map's marketplace list
		// (LoadMarketplaceItems) and its starting settings (ApplyInitialSettings).
		new GameObject(string.Empty);
		new GameObject(string.Empty).AddComponent<ParticleSystem>();
		Add<ValidMarketplaceItems>(string.Empty).m_validItemsArray = new EMarketplaceItem[0];
		Add<InitialSettings>(string.Empty);
		// The lights LightingController.Init finds by these names.
		Add<Light>("Directional Light");
		Add<Light>("OrderWarriorsLight");
		Add<Light>("ChaosWarriorsLight");

		// Each side's elements: the common, missions and login ones under the side's name followed
		// by their hidden (empty) name, the others under the side's name and the component's.
		foreach (ESide side in new ESide[] { ESide.Order, ESide.Chaos })
		{
			GameObject elements = new GameObject(side.ToString());
			FillArt(elements.AddComponent<CommonElements>());
			FillArt(elements.AddComponent<MissionsPanelElements>());
			FillArt(elements.AddComponent<LoginPanelElements>());
			Add<SharedPanelsElements>(side + "SharedPanelsElements");
			Add<ShopElements>(side + "ShopElements");
			Add<MarketplaceElements>(side + typeof(MarketplaceElements).Name);
			Add<TutorialElements>(side + typeof(TutorialElements).Name);
			Add<AchievementsElements>(side + typeof(AchievementsElements).Name);
		}

		// The stage of each side that can be played, on the side's object (named as its elements
		// are, the hidden prefix being empty).
		foreach (ESide side in new ESide[] { ESide.Order, ESide.Chaos })
		{
			FillBattle(AddTo<Battle>(GameObject.Find(BattleHiddenName + side)));
		}

		BattlePlacedLevelObj("Castle", ELevelObj.Castle, ESide.Order);
		BattlePlacedLevelObj("MainCamp", ELevelObj.MainCamp, ESide.Chaos);
		for (int i = 0; i < BattleSlotsPerSide; i++)
		{
			BattlePlacedLevelObj("BuildingPlaceOrder", ELevelObj.BuildingPlace, ESide.Order);
			BattlePlacedLevelObj("BuildingPlaceChaos", ELevelObj.BuildingPlace, ESide.Chaos);
		}
	}

	/// <summary>The prefabs a battle stage is given.</summary>
	private static void FillBattle(Battle battle)
	{
		battle.m_prfbSelectedEntity = BattleModelPrefab("SelectedEntity");
		battle.m_prfbSelectedTowerRange = BattleModelPrefab("SelectedTowerRange");
		battle.m_prfbSpellRange = BattleModelPrefab("SpellRange");
		battle.m_prfbTargetBuilding = BattleModelPrefab("TargetBuilding");
		battle.m_prfbTargetBuildingTrap = BattleModelPrefab("TargetBuildingTrap");
		battle.m_prfbMercenary = BattleWarriorPrefab(EWarrior.Mercenary);
		battle.m_prfbKnight = BattleWarriorPrefab(EWarrior.Knight);
		battle.m_prfbPaladin = BattleWarriorPrefab(EWarrior.Paladin);
		battle.m_prfbGoblin = BattleWarriorPrefab(EWarrior.Goblin);
		battle.m_prfbOrc = BattleWarriorPrefab(EWarrior.Orc);
		battle.m_prfbMutant = BattleWarriorPrefab(EWarrior.Mutant);
		battle.m_prfbOrderLevelObjs = BattleLevelObjPrefabs(typeof(EOrderLevelObjModels), ESide.Order);
		battle.m_prfbChaosLevelObjs = BattleLevelObjPrefabs(typeof(EChaosLevelObjModels), ESide.Chaos);
		string[] projectiles = Enum.GetNames(typeof(EProjectile));
		battle.m_prfbTowerProjectiles = new GameObject[projectiles.Length - 1];
		for (int i = 0; i < battle.m_prfbTowerProjectiles.Length; i++)
		{
			battle.m_prfbTowerProjectiles[i] = BattleModelPrefab(projectiles[i]);
		}
	}

	/// <summary>A model prefab: an object with a mesh, whose material the model colours.</summary>
	private static GameObject BattleModelPrefab(string name)
	{
		GameObject prefab = Engine.MakePrefab(new GameObject(name));
		prefab.AddComponent<MeshRenderer>();
		return prefab;
	}

	private static GameObject BattleLevelObjPrefab(string name, ELevelObj type, ESide side)
	{
		GameObject prefab = BattleModelPrefab(name);
		LevelObjData data = prefab.AddComponent<LevelObjData>();
		data.m_levelObj = type;
		data.m_side = side;
		return prefab;
	}

	/// <summary>One prefab per model of the enum (`Type_LevelN`), in the enum's order; its last member (Unknown) has none.</summary>
	private static GameObject[] BattleLevelObjPrefabs(Type models, ESide side)
	{
		string[] names = Enum.GetNames(models);
		GameObject[] prefabs = new GameObject[names.Length - 1];
		for (int i = 0; i < prefabs.Length; i++)
		{
			ELevelObj type = (ELevelObj)Enum.Parse(typeof(ELevelObj), names[i].Substring(0, names[i].IndexOf('_')));
			prefabs[i] = BattleLevelObjPrefab(names[i], type, side);
		}
		return prefabs;
	}

	/// <summary>A warrior prefab: a skinned mesh and its animations.</summary>
	private static GameObject BattleWarriorPrefab(EWarrior warrior)
	{
		GameObject prefab = Engine.MakePrefab(new GameObject(warrior.ToString()));
		prefab.AddComponent<SkinnedMeshRenderer>();
		prefab.AddComponent<Animation>();
		return prefab;
	}

	/// <summary>A level object placed on the map, with the tag the battle collects them by.</summary>
	private static void BattlePlacedLevelObj(string name, ELevelObj type, ESide side)
	{
		GameObject placed = new GameObject(name);
		placed.tag = string.Empty;
		placed.AddComponent<MeshRenderer>();
		LevelObjData data = placed.AddComponent<LevelObjData>();
		data.m_levelObj = type;
		data.m_side = side;
	}
}
