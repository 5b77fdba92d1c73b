/*
 * Gives Deity and its nested SideTotals a second set of member names, descriptive and one-letter,
 * each a one-line forward to another Deity member with its arguments passed through unchanged.
 * None of these members keeps state of its own. Several names share one target (SpawnWarriorAt,
 * AddWarrior, GetTotals, UpdateAnimationSpeeds, SpawnedHealth), so callers using either name get
 * the same behaviour. A change to a target's signature or meaning reaches every name here.
 */
namespace App.Battle2
{
	using UnityEngine;

	/// <summary>
	/// The names the battle stage, the souls and the scene scripts use for the god's members; each
	/// forwards to the member of the other file.
	/// </summary>
	public sealed partial class Deity
	{
		/// <summary>
		/// SpawnWarrior and C(EWarrior, Position3) are the same call, so a change to spawning
		/// belongs in SpawnWarriorAt to keep both names matching.
		/// </summary>
		public WarriorView SpawnWarrior(EWarrior warrior, Position3 position)
		{
			return this.SpawnWarriorAt(warrior, position);
		}

		public WarriorView C(EWarrior warrior, Position3 position)
		{
			return this.SpawnWarriorAt(warrior, position);
		}

		/// <summary>
		/// SpawnFromBuilding and C(LevelObject, EWarrior, bool) both reach AddWarrior; D below also
		/// takes a level and goes to AddWarriorTo instead.
		/// </summary>
		public WarriorState SpawnFromBuilding(LevelObject levelObj, EWarrior warrior, bool queued)
		{
			return this.AddWarrior(levelObj, warrior, queued);
		}

		public WarriorState C(LevelObject levelObj, EWarrior warrior, bool queued)
		{
			return this.AddWarrior(levelObj, warrior, queued);
		}

		public WarriorState D(LevelObject levelObj, EWarrior warrior, int level, bool queued)
		{
			return this.AddWarriorTo(levelObj, warrior, level, queued);
		}

		public void C(LevelObject levelObj, WarriorState state, bool queued)
		{
			this.AddToRoster(levelObj, state, queued);
		}

		public void RegisterSpawn(EWarrior warrior)
		{
			this.RegisterOwned(warrior);
		}

		public void ReleaseWarrior(EWarrior warrior)
		{
			this.UnregisterOwned(warrior);
		}

		public void D(EWarrior warrior, ESide side)
		{
			this.ReleaseUsage(warrior, side);
		}

		/// <summary>
		/// Forwards to ApplyAnimationScale, while ApplyTimeScale and C(WarriorView) below both
		/// forward to UpdateAnimationSpeeds.
		/// </summary>
		public void FreezeWarrior(WarriorView warrior)
		{
			this.ApplyAnimationScale(warrior);
		}

		public void ApplyTimeScale(WarriorView warrior)
		{
			this.UpdateAnimationSpeeds(warrior);
		}

		public void C(WarriorView warrior)
		{
			this.UpdateAnimationSpeeds(warrior);
		}

		public int GetWarriorsInBuildingsCount(EWarrior warrior)
		{
			return this.GetSpawnedCount(warrior);
		}

		public int GetLiveWarriorsTotalStrength(ESide side)
		{
			return this.GetArmyStrength(side);
		}

		/// <summary>
		/// HealthStatistics and C(ESide) both return GetTotals(side) as it comes, so callers of
		/// either name see the same SideTotals result.
		/// </summary>
		public Deity.SideTotals HealthStatistics(ESide side)
		{
			return this.GetTotals(side);
		}

		public int GetWarriorsTotalCount(EWarrior warrior)
		{
			return this.GetOwnedCount(warrior);
		}

		public int CountPending(ESide side)
		{
			return this.GetAvailableCount(side);
		}

		public Deity.SideTotals C(ESide side)
		{
			return this.GetTotals(side);
		}

		public void C(EWarrior warrior, Measure amount)
		{
			this.AddDamage(warrior, amount);
		}

		public void C(int amount)
		{
			this.TakeResource(amount);
		}

		public void Tick(Measure deltaTime)
		{
			this.Update(deltaTime);
		}

		public void ProcessQueue()
		{
			this.ProcessRemovals();
		}

		public LevelObject UpgradeLevelObj(LevelObject oldLevelObj, GameObject prefab)
		{
			return this.ReplaceLevelObj(oldLevelObj, prefab);
		}

		public void RefreshLevelObj(LevelObject levelObj)
		{
			this.UpdateLevelObjModel(levelObj);
		}

		public void D(LevelObject levelObj)
		{
			this.DestroyLevelObj(levelObj);
		}

		public void E(LevelObject levelObj)
		{
			this.QueueRemoval(levelObj);
		}

		public void E(WarriorView warrior)
		{
			this.QueueDeath(warrior);
		}

		public void G(LevelObject levelObj)
		{
			this.QueueSpawn(levelObj);
		}

		public sealed partial class SideTotals
		{
			/// <summary>The spawned-health tally, as the warrior soul names it.</summary>
			public Measure D
			{
				get { return this.SpawnedHealth; }
				set { this.SpawnedHealth = value; }
			}

			/// <summary>
			/// m_fSpawnedHP and D read and write the same SpawnedHealth member, so a value set
			/// through one name is read back through the other.
			/// </summary>
			public Measure m_fSpawnedHP
			{
				get { return this.SpawnedHealth; }
				set { this.SpawnedHealth = value; }
			}

			/// <summary>
			/// Reads and writes Damage with no conversion.
			/// </summary>
			public Measure m_fDamageHP
			{
				get { return this.Damage; }
				set { this.Damage = value; }
			}
		}
	}
}
