/*
 * Keeps every warrior model in one main list, a list per side, a list per type and a spatial grid.
 * Warriors whose side differs from the shared-state side also go into the world's selectables
 * list. Create instantiates the type's prefab, sets up the model and its soul, and links it
 * everywhere; each model stores its list nodes so RemoveFromAllLists unlinks it without searching,
 * and Destroy undoes Create. Grid positions change only when UpdateGrid runs. Queries cover the
 * nearest warrior, a random warrior in range, whether enemies stand on this side's half of the
 * map, and experience sharing when a model dies.
 */
using System.Collections.Generic;
using UnityEngine;


public class WorldWarriorsManager
{
	/// <summary>
	/// Nodes a warrior holds in the three manager lists, so each can be removed in constant time.
	/// </summary>
	public class WarriorNodes
	{
		public LinkedListNode<WarriorModel> MainListNode;
		public LinkedListNode<WarriorModel> BySideListNode;
		public LinkedListNode<WarriorModel> ByTypeListNode;
	}


	private readonly World m_world;
	private readonly Battle m_battle;
	private readonly God m_god;
	private readonly SpaceGrid<WarriorModel> m_grid;
	private readonly LinkedList<WarriorModel> m_allWarriors = new LinkedList<WarriorModel>();
	private readonly Dictionary<ESide, LinkedList<WarriorModel>> m_allWarriorsBySide = new Dictionary<ESide, LinkedList<WarriorModel>>();
	private readonly Dictionary<EWarrior, LinkedList<WarriorModel>> m_allWarriorsByType = new Dictionary<EWarrior, LinkedList<WarriorModel>>();
	// cached values:
	private Dictionary<ESide, int> m_warriorsInTerritoryCacheTime = new Dictionary<ESide, int>(2);
	private Dictionary<ESide, bool> m_warriorsInTerritoryCacheState = new Dictionary<ESide, bool>(2);


	public WorldWarriorsManager(Battle battle)
	{
		m_world = battle.Game.World;
		m_battle = battle;
		m_god = battle.God;
		m_grid = new SpaceGrid<WarriorModel>(-50, 50, -30, 30, 1);
		// create structures for side and type splitted lists
		foreach (ESide eSide in System.Enum.GetValues(typeof(ESide)))
		{
			m_allWarriorsBySide[eSide] = new LinkedList<WarriorModel>();
		}
		foreach (EWarrior eType in System.Enum.GetValues(typeof(EWarrior)))
		{
			m_allWarriorsByType[eType] = new LinkedList<WarriorModel>();
		}
	}

	public SpaceGrid<WarriorModel> Grid { get { return m_grid; } }
	public LinkedList<WarriorModel> All { get { return m_allWarriors; } }
	public LinkedList<WarriorModel> List(ESide eSide) { return m_allWarriorsBySide[eSide]; }
	public LinkedList<WarriorModel> List(EWarrior eWarrior) { return m_allWarriorsByType[eWarrior]; }


	/// <summary>
	/// ChiefPaladin and SuperMutant reuse the Paladin and Mutant prefabs; any other type returns
	/// null.
	/// </summary>
	protected GameObject GetWarriorPrefab(EWarrior eWarrior)
	{
		switch (eWarrior)
		{
			case EWarrior.Mercenary: return m_battle.m_prfbMercenary;
			case EWarrior.Knight: return m_battle.m_prfbKnight;
			case EWarrior.Paladin: return m_battle.m_prfbPaladin;
			case EWarrior.ChiefPaladin: return m_battle.m_prfbPaladin;
			case EWarrior.Goblin: return m_battle.m_prfbGoblin;
			case EWarrior.Orc: return m_battle.m_prfbOrc;
			case EWarrior.Mutant: return m_battle.m_prfbMutant;
			case EWarrior.SuperMutant: return m_battle.m_prfbMutant;
		}
		return null;
	}


	public void UpdateGrid()
	{
		foreach (WarriorModel modelWarrior in m_allWarriors)
		{
			m_grid.UpdateModelPosition(modelWarrior);
		}
	}


	protected void AddToAllLists(WarriorModel model)
	{
		model.WarriorNodes.MainListNode = m_allWarriors.AddLast(model);
		model.WarriorNodes.BySideListNode = m_allWarriorsBySide[model.Side].AddLast(model);
		model.WarriorNodes.ByTypeListNode = m_allWarriorsByType[model.Warrior].AddLast(model);
		// Only warriors whose side differs from the shared-state side become selectable;
		// RemoveFromAllLists checks SelectableNode for null to match this.
		if (model.Side != m_battle.Game.SharedState.Side) model.SelectableNode = m_world.AllSelectables.AddLast(model);
		m_grid.AddModel(model);
	}

	protected void RemoveFromAllLists(WarriorModel model)
	{
		m_allWarriors.Remove(model.WarriorNodes.MainListNode);
		model.WarriorNodes.MainListNode = null;

		m_allWarriorsBySide[model.Side].Remove(model.WarriorNodes.BySideListNode);
		model.WarriorNodes.BySideListNode = null;

		m_allWarriorsByType[model.Warrior].Remove(model.WarriorNodes.ByTypeListNode);
		model.WarriorNodes.ByTypeListNode = null;
		if (model.SelectableNode != null)
		{
			m_world.AllSelectables.Remove(model.SelectableNode);
			model.SelectableNode = null;
		}
		// Besides unlinking, clears the warrior's visual and effective targeting before it leaves
		// the grid.
		m_battle.TargetingManager.SetVisualTargeting(model, false);
		m_battle.TargetingManager.SetEffectiveTargeting(model, false);
		m_grid.RemoveModel(model);
	}



	public WarriorModel Create(EWarrior eWarrior)
	{
		WarriorModel model = new WarriorModel();
		model.World = m_world;
		var prfbWarrior = GetWarriorPrefab(eWarrior);
		model.GameObject = (GameObject)GameObject.Instantiate(prfbWarrior);
		model.Warrior = eWarrior;
		model.Side = ItemDataManager.GetWarriorSide(eWarrior);
		model.BoundingShape = new BoundingSphere(model);
		model.Scale = ItemDataManager.GetWarriorScale(eWarrior);
		model.TintColor = Color.white;
		model.Soul = new WarriorSoul(m_battle.Game, m_battle, model, m_god);
		model.CollisionEnabled = true;
		model.WarriorsAttackingCount = 0;

		AddToAllLists(model);
		return model;
	}

	public void Destroy(WarriorModel model)
	{
		model.Soul = null;
		RemoveFromAllLists(model);
		model.GameObject = null;
	}

	public WarriorModel FindNearestWarrior(FixedVector2 vPosition, ESide eSide)
	{
		return m_world.FindNearestModel<WarriorModel>(vPosition, List(eSide));
	}

	public WarriorModel FindNearestWarrior(FixedVector2 vPosition, EWarrior eWarrior)
	{
		return m_world.FindNearestModel<WarriorModel>(vPosition, List(eWarrior));
	}

	/// <summary>
	/// Picks uniformly among visible living warriors of the side in range, in one pass: the k-th
	/// match replaces the result with chance 1/k, so with three matches the third wins with 1/3 and
	/// each ends with 1/3 overall. Distances are compared squared, which avoids a square root.
	/// </summary>
	public WarriorModel FindAnyWarriorWithinRange(FixedVector2 vPosition, FixedPoint fRange, ESide eSide)
	{
		FixedPoint fRangeSqr = fRange * fRange;
		WarriorModel result = null;
		int nCount = 0;
		foreach (WarriorModel mdl in List(eSide))
		{
			// skip dead ones and invisible ones
			if (!mdl.IsAlive || !mdl.Visible) continue;
			var vDistance = mdl.Position - vPosition;
			var fDistanceSqr = vDistance.SqrMagnitude();
			// check distance
			if (fDistanceSqr <= fRangeSqr)
			{
				++nCount;
				// accept anyway in 1/nCount probability
				int rnd = Global.NetRandom.Range(0, nCount, "WorldWarriorsManager(207).FindAnyWarriorWithinRange()");
				if (rnd == 0)
				{
					result = mdl;
				}
			}
		}

		return result;
	}

	public bool HaveEnemyWarriorsInOurTerritory(ESide eEnemySide)
	{
		// Cache hit only when this side was already checked in the current Unity frame.
		if (m_warriorsInTerritoryCacheTime.ContainsKey(eEnemySide) && m_warriorsInTerritoryCacheTime[eEnemySide] == Time.frameCount)
		{
			return m_warriorsInTerritoryCacheState[eEnemySide];
		}
		bool result = false;
		foreach (WarriorModel mdl in List(eEnemySide))
		{
			// skip dead ones and invisible ones
			if (!mdl.IsAlive || !mdl.Visible) continue;
			// Order enemies count when they are right of x = 0, and Chaos enemies when they are
			// left of it.
			bool bOnOurTerritory =
				eEnemySide == ESide.Order ?
				(mdl.Position.x > 0) : // chaos is on the right
				(mdl.Position.x < 0);
			if (bOnOurTerritory)
			{
				result = true;
				break;
			}
		}
		m_warriorsInTerritoryCacheTime[eEnemySide] = Time.frameCount;
		m_warriorsInTerritoryCacheState[eEnemySide] = result;
		return result;
	}

	/// <summary>
	/// Splits the dead model's max health, times a building or warrior multiplier, among living
	/// enemy warriors below the level cap, each weighted by 1/(1 + gap between their edges).
	/// Example: a bonus of 100 with one warrior touching the dead model gives total weight 1 + 1 =
	/// 2, so it gets 50. A warrior 3 units away instead weighs 0.25 and gets 100 * 0.25 / 1.25 =
	/// 20.
	/// </summary>
	public void ShareExperienceForAllWarriorsOnDeath(Model deadModel)
	{
		ESide eEnemySide = ItemDataManager.GetEnemySide(deadModel.Side);
		FixedPoint fBonusHealthMultiplier = deadModel is LevelObjModel ?
			Global.Consts.Battle.Warriors.XPBonusBuildingHealthMult :
			Global.Consts.Battle.Warriors.XPBonusWarriorHealthMult ;
		FixedPoint fBonusTotal = deadModel.HealthMax * fBonusHealthMultiplier;
		// compute total sum of per-warrior multipliers
		FixedPoint fTotalWarriorMult = (FixedPoint)1; // 1 is just to fix approximation errors, so each alive enemy gains at least 1 point
		foreach (WarriorModel mdl in List(eEnemySide))
		{
			if (!mdl.IsAlive || mdl.Soul == null || mdl.Soul.Level >= Global.Consts.Battle.Warriors.LevelCap) continue;
			FixedPoint fDistance = MathFixed.Max(0, (mdl.Position - deadModel.Position).Magnitude() - mdl.Radius - deadModel.Radius);
			FixedPoint fMult = 1 / (1 + fDistance);
			fTotalWarriorMult += fMult;
		}
		// share bonus exp
		foreach (var mdl in List(eEnemySide))
		{
			// Must apply the same filter as the first loop, so the weights match the total.
			if (!mdl.IsAlive || mdl.Soul == null || mdl.Soul.Level >= Global.Consts.Battle.Warriors.LevelCap) continue;
			FixedPoint fDistance = MathFixed.Max(0, (mdl.Position - deadModel.Position).Magnitude() - mdl.Radius - deadModel.Radius);
			FixedPoint fMult = 1 / (1 + fDistance);
			var fTotalWarriorBonus = fMult * fBonusTotal / fTotalWarriorMult;
			var nValue = MathFixed.RoundToInt(fTotalWarriorBonus);
			// Shares that round to zero are not granted.
			if (nValue > 0)
			{
				mdl.Soul.GainExperience(nValue);
			}
		}
	}
}
