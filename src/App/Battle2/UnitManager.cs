/*
 * Tracks every warrior in a battle so it can be found by side or by kind, and creates and removes
 * warriors. Spawn builds a WarriorView from the prefab for its kind, fills in its state and calls
 * Register. Register links the unit into three linked lists and the entity pool, and sometimes
 * also into the world's selectable list. Each unit keeps its own list nodes, so Unregister, called
 * from Despawn, can unlink it without a search. The query methods scan the per-side or per-kind
 * list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace App.Battle2
{
	public sealed partial class UnitManager
	{
		public sealed partial class UnitNodes
		{
			/// <summary>
			/// Node handles let Unregister remove the unit in constant time; each is set to null
			/// once the unit is unlinked.
			/// </summary>
			public LinkedListNode<WarriorView> AllNode;

			public LinkedListNode<WarriorView> SideNode;

			public LinkedListNode<WarriorView> KindNode;
		}

		private readonly World2 m_world;

		private readonly Battle m_battle;

		private readonly Deity m_god;

		private readonly EntityPool<WarriorView> m_warriorPool;

		private readonly LinkedList<WarriorView> m_allWarriors = new LinkedList<WarriorView>();

		private readonly Dictionary<ESide, LinkedList<WarriorView>> m_teamWarriors = new Dictionary<ESide, LinkedList<WarriorView>>();

		private readonly Dictionary<EWarrior, LinkedList<WarriorView>> m_raceWarriors = new Dictionary<EWarrior, LinkedList<WarriorView>>();

		public EntityPool<WarriorView> Pool => m_warriorPool;

		public LinkedList<WarriorView> AllWarriors => m_allWarriors;

		public UnitManager(Battle battle)
		{
			m_world = battle.Game.World;
			m_battle = battle;
			m_god = battle.God;
			m_warriorPool = new EntityPool<WarriorView>(Measure.FromRaw(ConstLookup.GetInt(3584)), Measure.FromRaw(ConstLookup.GetInt(3588)), Measure.FromRaw(ConstLookup.GetInt(3592)), Measure.FromRaw(ConstLookup.GetInt(3596)), Measure.FromRaw(ConstLookup.GetRaw(3600)));
			// Every enum value gets an empty list up front, so GetUnitsBySide, GetUnitsByKind,
			// Register and Unregister never look up a missing dictionary key.
			foreach (ESide value in Enum.GetValues(typeof(ESide)))
			{
				m_teamWarriors[value] = new LinkedList<WarriorView>();
			}
			foreach (EWarrior value2 in Enum.GetValues(typeof(EWarrior)))
			{
				m_raceWarriors[value2] = new LinkedList<WarriorView>();
			}
		}

		/// <summary>
		/// Returns the live list, not a copy, so later Spawn and Despawn calls change what the
		/// caller holds.
		/// </summary>
		public LinkedList<WarriorView> GetUnitsBySide(ESide side)
		{
			return m_teamWarriors[side];
		}

		public LinkedList<WarriorView> GetUnitsByKind(EWarrior kind)
		{
			return m_raceWarriors[kind];
		}

		/// <summary>
		/// Paladin and ChiefPaladin share one prefab, as do Mutant and SuperMutant; any kind not
		/// listed returns null.
		/// </summary>
		protected GameObject GetPrefab(EWarrior kind)
		{
			switch (kind)
			{
			case EWarrior.Mercenary:
				return m_battle.m_prfbMercenary;
			case EWarrior.Knight:
				return m_battle.m_prfbKnight;
			case EWarrior.Paladin:
			case EWarrior.ChiefPaladin:
				return m_battle.m_prfbPaladin;
			case EWarrior.Goblin:
				return m_battle.m_prfbGoblin;
			case EWarrior.Orc:
				return m_battle.m_prfbOrc;
			case EWarrior.Mutant:
			case EWarrior.SuperMutant:
				return m_battle.m_prfbMutant;
			default:
				return null;
			}
		}

		public void UpdateAll()
		{
			foreach (WarriorView allWarrior in m_allWarriors)
			{
				m_warriorPool.Update(allWarrior);
			}
		}

		protected void Register(WarriorView unit)
		{
			unit.ListNodes.AllNode = m_allWarriors.AddLast(unit);
			// Team and Race pick the lists here, and Unregister uses them again, so they must not
			// change while the unit is registered.
			unit.ListNodes.SideNode = m_teamWarriors[unit.Team].AddLast(unit);
			unit.ListNodes.KindNode = m_raceWarriors[unit.Race].AddLast(unit);
			// Only units whose team differs from the shared state's side become selectable; the
			// stored node lets Unregister remove them later.
			if (unit.Team != m_battle.Game.SharedState.Side)
			{
				unit.SelectableNode = m_world.AllSelectables.AddLast(unit);
			}
			m_warriorPool.Add(unit);
		}

		protected void Unregister(WarriorView unit)
		{
			m_allWarriors.Remove(unit.ListNodes.AllNode);
			unit.ListNodes.AllNode = null;
			m_teamWarriors[unit.Team].Remove(unit.ListNodes.SideNode);
			unit.ListNodes.SideNode = null;
			m_raceWarriors[unit.Race].Remove(unit.ListNodes.KindNode);
			unit.ListNodes.KindNode = null;
			if (unit.SelectableNode != null)
			{
				m_world.AllSelectables.Remove(unit.SelectableNode);
				unit.SelectableNode = null;
			}
			// A targeted unit is also cleared and removed from the targeting manager before it
			// leaves the pool.
			if (unit.IsTargeted)
			{
				m_battle.TargetingManager.ClearTarget(unit);
				m_battle.TargetingManager.RemoveTarget(unit, (ETargetType)ConstLookup.GetInt(3540));
			}
			m_warriorPool.Remove(unit);
		}

		public WarriorView Spawn(EWarrior kind)
		{
			WarriorView warrior = new WarriorView();
			warrior.World = m_world;
			GameObject gameObject = GetPrefab(kind);
			warrior.GameObject = (GameObject)UnityEngine.Object.Instantiate(gameObject);
			warrior.Race = kind;
			// Team and mass both come from the kind, so a spawned unit's side is fixed by its
			// race.
			warrior.Team = SideHelper.GetSide(kind);
			warrior.BoundingShape = new SphereBounds(warrior);
			warrior.Mass = SideHelper.GetMass(kind);
			warrior.Color = Color.white;
			warrior.Soul = new WarriorSoul(m_battle.Game, m_battle, warrior, m_god);
			warrior.IsPoisoned = ConstLookup.GetInt(3544) != 0;
			warrior.WarriorsAttackingCount = ConstLookup.GetInt(3548);
			Register(warrior);
			return warrior;
		}

		public void Despawn(WarriorView unit)
		{
			unit.Soul = null;
			// Soul is cleared first and the GameObject last; Unregister in between still reads
			// Team, Race and the stored nodes.
			Unregister(unit);
			unit.GameObject = null;
		}

		public WarriorView FindNearest(PanelPosition position, ESide side)
		{
			return m_world.FindBestTarget<WarriorView>(position, GetUnitsBySide(side));
		}

		public WarriorView FindNearestOfKind(PanelPosition position, EWarrior kind)
		{
			return m_world.FindBestTarget<WarriorView>(position, GetUnitsByKind(kind));
		}

		public WarriorView PickRandomInArea(PanelPosition center, Measure radius, ESide side)
		{
			// Squared lengths are compared, so no square root is needed.
			Measure radiusSquared = Measure.Multiply(radius, radius);
			WarriorView result = null;
			int num = ConstLookup.GetInt(3552);
			foreach (WarriorView item in GetUnitsBySide(side))
			{
				if (item.IsAlive && item.IsActive)
				{
					Measure distanceSquared = PanelPosition.Subtract(PanelPosition.FromPosition(item.Position), center).SqrMagnitude();
					if (Measure.LessThan(distanceSquared, radiusSquared))
					{
						// Each unit inside the radius raises the draw's upper bound and replaces
						// the current pick when the draw returns zero, so later units face a wider
						// range.
						num += ConstLookup.GetInt(3556);
						if (Global.NetRandom.Range(ConstLookup.GetInt(3560), num, ResourceText.ReadString(7023)) == 0)
						{
							result = item;
						}
					}
				}
			}
			// Stays null when no live, active unit of the side is strictly inside the radius.
			return result;
		}

		public bool HasUnitOnSide(ESide side)
		{
			foreach (WarriorView item in GetUnitsBySide(side))
			{
				if (item.IsAlive && item.IsActive)
				{
					bool found;
					// The side decides the direction of the Z test: one side is checked against an
					// upper bound, the others against a lower one.
					if ((int)side == ConstLookup.GetInt(3564))
					{
						Position3 position = item.Position;
						found = Measure.LessOrEqual(position.Z, Measure.FromRaw(ConstLookup.GetRaw(3568)));
					}
					else
					{
						found = Measure.GreaterThan(item.Position.Z, Measure.FromRaw(ConstLookup.GetRaw(3572)));
					}
					if (found)
					{
						// Returns as soon as one live, active unit passes the Z test; the flag
						// after the loop applies only when none does.
						return ConstLookup.GetInt(3576) != 0;
					}
				}
			}
			return ConstLookup.GetInt(3580) != 0;
		}
	}
}
