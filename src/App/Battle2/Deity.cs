/*
 * Runs the battle's bookkeeping for buildings and warriors. It creates, upgrades, replaces and
 * removes level objects, fills building garrisons and spawn queues with warrior data, turns queued
 * data into live warriors, and tracks counts and totals per warrior type and per side. Removals,
 * deaths and spawns are queued first and applied later: Update handles deaths before spawns, while
 * queued removals wait for ProcessRemovals. Warrior data moves between a building's rosters and
 * live WarriorViews through the item manager, and each move keeps spawnedCounts, ownedCounts and
 * the used and reserved slot tables in step. MarketOrders holds one pending order of each kind and
 * raises a flag that all its instances share whenever any order is built.
 */
namespace App.Battle2
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public sealed partial class Deity
	{
		private readonly Game game;
		/// <summary>
		/// Source of the warrior data, speeds, attack durations and heights used when building
		/// rosters and views.
		/// </summary>
		private readonly SideHelper itemManager;
		private readonly Battle battle;
		/// <summary>
		/// Per-side count of warriors occupying slots; only AdjustUsage changes it, and
		/// GetAvailableCount reads it together with reservedSlots.
		/// </summary>
		private readonly Dictionary<ESide, int> usedSlots;
		/// <summary>
		/// Per-side share of usedSlots taken by the two warrior types that AdjustUsage singles out;
		/// GetAvailableCount subtracts it so those types do not reduce availability.
		/// </summary>
		private readonly Dictionary<ESide, int> reservedSlots;
		/// <summary>
		/// Warriors waiting for ProcessDeaths; QueueDeath adds each one at most once.
		/// </summary>
		private readonly LinkedList<WarriorView> dyingWarriors = new LinkedList<WarriorView>();
		/// <summary>
		/// Buildings waiting for ProcessSpawns; QueueSpawn does not check for duplicates, so a
		/// building added twice gets two spawn attempts in one pass.
		/// </summary>
		private readonly LinkedList<LevelObject> spawningLevelObjs = new LinkedList<LevelObject>();
		/// <summary>
		/// Level objects waiting for ProcessRemovals; QueueRemoval holds each one once, so an
		/// object is not removed twice in one pass.
		/// </summary>
		private readonly LinkedList<LevelObject> removedLevelObjs = new LinkedList<LevelObject>();
		/// <summary>
		/// Per warrior type, the number of states filed into building rosters; AddToRoster raises
		/// it and the normal path of SpawnFromQueue lowers it when a queued state becomes a live
		/// warrior.
		/// </summary>
		private readonly Dictionary<EWarrior, int> spawnedCounts = new Dictionary<EWarrior, int>(ConstLookup.C(31432));
		/// <summary>
		/// Per warrior type, the number currently owned; CountCapacity and GetArmyStrength read it.
		/// </summary>
		private readonly Dictionary<EWarrior, int> ownedCounts = new Dictionary<EWarrior, int>(ConstLookup.C(31436));
		/// <summary>
		/// Damage and spawned-health accumulators, one for each of the two sides created in the
		/// constructor.
		/// </summary>
		private readonly Dictionary<ESide, Deity.SideTotals> sideTotals = new Dictionary<ESide, Deity.SideTotals>(ConstLookup.C(31440));

		public Deity(Game game, Battle battle, World2 world)
		{
			this.game = game;
			itemManager = game.SharedState.ItemManager;
			this.battle = battle;
			World = world;

			// Seeds both count tables for every warrior value in the looped range, so
			// GetSpawnedCount and GetOwnedCount throw KeyNotFoundException for a warrior outside
			// it.
			for (int warrior = ConstLookup.C(31444); warrior < ConstLookup.C(31460); warrior += ConstLookup.C(31456))
			{
				spawnedCounts[(EWarrior)warrior] = ConstLookup.C(31448);
				ownedCounts[(EWarrior)warrior] = ConstLookup.C(31452);
			}

			// Only these two sides get totals; GetTotals, AddDamage and SpawnFromQueue throw for
			// any other side.
			sideTotals.Add((ESide)ConstLookup.C(31464), new Deity.SideTotals());
			sideTotals.Add((ESide)ConstLookup.C(31468), new Deity.SideTotals());

			usedSlots = new Dictionary<ESide, int>
			{
				{ (ESide)ConstLookup.C(31472), ConstLookup.C(31476) },
				{ (ESide)ConstLookup.C(31480), ConstLookup.C(31484) },
			};

			reservedSlots = new Dictionary<ESide, int>
			{
				{ (ESide)ConstLookup.C(31488), ConstLookup.C(31492) },
				{ (ESide)ConstLookup.C(31496), ConstLookup.C(31500) },
			};
		}

		public World2 World
		{
			get;
			private set;
		}

		public Deity.SideTotals GetTotals(ESide side)
		{
			return sideTotals[side];
		}

		/// <summary>
		/// Creates the world's camera on first use and returns the cached one after that. On
		/// creation it binds the camera to a scene object found by name and attaches a controller
		/// that holds the camera and the game.
		/// </summary>
		public PB GetCamera()
		{
			if (this.World.ActiveCamera == null)
			{
				this.World.ActiveCamera = new PB();
				this.World.ActiveCamera.K = GameObject.Find(ResourceText.ReadString(30371));
				JL controller = new JL();
				controller.BattleCamera = this.World.ActiveCamera;
				controller.Game = game;
				this.World.ActiveCamera.N = controller;
			}
			return this.World.ActiveCamera;
		}

		/// <summary>
		/// Swaps a level object's model for the one that matches its side, type and level. The
		/// level is shifted by a constant offset and must fall in a fixed range, or nothing
		/// changes. The type offset picks a per-type table, and the shifted level indexes into it.
		/// A type outside the five cases keeps the side's default model, and a model equal to the
		/// side's sentinel value yields no prefab, so the object is left as it is.
		/// </summary>
		public void UpdateLevelObjModel(LevelObject levelObj)
		{
			int level = levelObj.Soul.Level - ConstLookup.C(30680);

			if (level >= ConstLookup.C(30684) && level <= ConstLookup.C(30688))
			{
				GameObject prefab = null;
				EOrderLevelObjModels orderModel;
				EChaosLevelObjModels chaosModel;
				GameObject oldObject;
				ELevelObj levelObjType;

				// One side value reads the order prefab list; every other side falls through to
				// the chaos list.
				if ((int)levelObj.Side == ConstLookup.C(30692))
				{
					orderModel = (EOrderLevelObjModels)ConstLookup.C(30696);
					levelObjType = levelObj.LevelObjType;

					switch ((int)levelObjType - ConstLookup.C(30700))
					{
						case 0:
							EOrderLevelObjModels[] orderModels0;
							orderModels0 = new EOrderLevelObjModels[ConstLookup.C(30704)];
							orderModels0[ConstLookup.C(30708)] = (EOrderLevelObjModels)ConstLookup.C(30712);
							orderModels0[ConstLookup.C(30716)] = (EOrderLevelObjModels)ConstLookup.C(30720);
							// level indexes this table directly, so it must be a valid index into
							// this case's array; the same holds for each case below.
							orderModel = orderModels0[level];
							break;
						case 1:
							EOrderLevelObjModels[] orderModels1;
							orderModels1 = new EOrderLevelObjModels[ConstLookup.C(30724)];
							orderModels1[ConstLookup.C(30728)] = (EOrderLevelObjModels)ConstLookup.C(30732);
							orderModels1[ConstLookup.C(30736)] = (EOrderLevelObjModels)ConstLookup.C(30740);
							orderModels1[ConstLookup.C(30744)] = (EOrderLevelObjModels)ConstLookup.C(30748);
							orderModel = orderModels1[level];
							break;
						case 2:
							EOrderLevelObjModels[] orderModels2;
							orderModels2 = new EOrderLevelObjModels[ConstLookup.C(30752)];
							orderModels2[ConstLookup.C(30756)] = (EOrderLevelObjModels)ConstLookup.C(30760);
							orderModels2[ConstLookup.C(30764)] = (EOrderLevelObjModels)ConstLookup.C(30768);
							orderModels2[ConstLookup.C(30772)] = (EOrderLevelObjModels)ConstLookup.C(30776);
							orderModel = orderModels2[level];
							break;
						case 3:
							EOrderLevelObjModels[] orderModels3;
							orderModels3 = new EOrderLevelObjModels[ConstLookup.C(30780)];
							orderModels3[ConstLookup.C(30784)] = (EOrderLevelObjModels)ConstLookup.C(30788);
							orderModels3[ConstLookup.C(30792)] = (EOrderLevelObjModels)ConstLookup.C(30796);
							orderModels3[ConstLookup.C(30800)] = (EOrderLevelObjModels)ConstLookup.C(30804);
							orderModel = orderModels3[level];
							break;
						case 4:
							EOrderLevelObjModels[] orderModels4;
							orderModels4 = new EOrderLevelObjModels[ConstLookup.C(30808)];
							orderModels4[ConstLookup.C(30812)] = (EOrderLevelObjModels)ConstLookup.C(30816);
							orderModels4[ConstLookup.C(30820)] = (EOrderLevelObjModels)ConstLookup.C(30824);
							orderModels4[ConstLookup.C(30828)] = (EOrderLevelObjModels)ConstLookup.C(30832);
							orderModel = orderModels4[level];
							break;
					}

					if ((int)orderModel != ConstLookup.C(30836))
					{
						prefab = battle.m_prfbOrderLevelObjs[(int)orderModel];
					}
				}
				else
				{
					chaosModel = (EChaosLevelObjModels)ConstLookup.C(30840);
					levelObjType = levelObj.LevelObjType;

					switch ((int)levelObjType - ConstLookup.C(30844))
					{
						case 0:
							EChaosLevelObjModels[] chaosModels0;
							chaosModels0 = new EChaosLevelObjModels[ConstLookup.C(30848)];
							chaosModels0[ConstLookup.C(30852)] = (EChaosLevelObjModels)ConstLookup.C(30856);
							chaosModels0[ConstLookup.C(30860)] = (EChaosLevelObjModels)ConstLookup.C(30864);
							chaosModel = chaosModels0[level];
							break;
						case 1:
							EChaosLevelObjModels[] chaosModels1;
							chaosModels1 = new EChaosLevelObjModels[ConstLookup.C(30868)];
							chaosModels1[ConstLookup.C(30872)] = (EChaosLevelObjModels)ConstLookup.C(30876);
							chaosModels1[ConstLookup.C(30880)] = (EChaosLevelObjModels)ConstLookup.C(30884);
							chaosModels1[ConstLookup.C(30888)] = (EChaosLevelObjModels)ConstLookup.C(30892);
							chaosModel = chaosModels1[level];
							break;
						case 2:
							EChaosLevelObjModels[] chaosModels2;
							chaosModels2 = new EChaosLevelObjModels[ConstLookup.C(30896)];
							chaosModels2[ConstLookup.C(30900)] = (EChaosLevelObjModels)ConstLookup.C(30904);
							chaosModels2[ConstLookup.C(30908)] = (EChaosLevelObjModels)ConstLookup.C(30912);
							chaosModels2[ConstLookup.C(30916)] = (EChaosLevelObjModels)ConstLookup.C(30920);
							chaosModel = chaosModels2[level];
							break;
						case 3:
							EChaosLevelObjModels[] chaosModels3;
							chaosModels3 = new EChaosLevelObjModels[ConstLookup.C(30924)];
							chaosModels3[ConstLookup.C(30928)] = (EChaosLevelObjModels)ConstLookup.C(30932);
							chaosModels3[ConstLookup.C(30936)] = (EChaosLevelObjModels)ConstLookup.C(30940);
							chaosModels3[ConstLookup.C(30944)] = (EChaosLevelObjModels)ConstLookup.C(30948);
							chaosModel = chaosModels3[level];
							break;
						case 4:
							EChaosLevelObjModels[] chaosModels4;
							chaosModels4 = new EChaosLevelObjModels[ConstLookup.C(30952)];
							chaosModels4[ConstLookup.C(30956)] = (EChaosLevelObjModels)ConstLookup.C(30960);
							chaosModels4[ConstLookup.C(30964)] = (EChaosLevelObjModels)ConstLookup.C(30968);
							chaosModels4[ConstLookup.C(30972)] = (EChaosLevelObjModels)ConstLookup.C(30976);
							chaosModel = chaosModels4[level];
							break;
					}

					if ((int)chaosModel != ConstLookup.C(30980))
					{
						prefab = battle.m_prfbChaosLevelObjs[(int)chaosModel];
					}
				}

				// The new instance takes over the old object's local position, rotation and scale.
				// The soul's G is called only after the GameObject field already points at the new
				// instance.
				if (prefab != null)
				{
					oldObject = levelObj.GameObject;
					levelObj.GameObject = (GameObject)UnityEngine.Object.Instantiate(prefab);
					levelObj.GameObject.transform.localPosition = oldObject.transform.localPosition;
					levelObj.GameObject.transform.localRotation = oldObject.transform.localRotation;
					levelObj.GameObject.transform.localScale = oldObject.transform.localScale;
					levelObj.Soul.G(levelObj);
				}
			}
		}

		/// <summary>
		/// Builds a level object from a prefab that carries LevelObjData and returns null when the
		/// prefab has none. The soul state depends on whether the data's type is the enum's zero
		/// value. The level is set before UpdateLevelObjModel so the model matches it, and health
		/// is filled to HealthMax as the last step.
		/// </summary>
		public LevelObject CreateLevelObj(GameObject prefab, int level, Position3 position, Measure rotation)
		{
			LevelObject levelObj = null;
			LevelObjData data = prefab.GetComponent<LevelObjData>();

			if (data != null)
			{
				ELevelObj levelObjType = data.m_levelObj;
				levelObj = World.LevelObjs.C(prefab);
				levelObj.Position = position;
				levelObj.Rotation = rotation;
				BuildingState state = levelObj.Soul;
				state.E();
				state.BuildingTimer.C = AnimationTimer.MAX;
				state.State = (ELevelObjState)(levelObjType != 0 ? ConstLookup.C(30988) : ConstLookup.C(30984));
				state.Level = level;
				this.UpdateLevelObjModel(levelObj);
				state.G(levelObj);
				levelObj.HealthNow = levelObj.HealthMax;
			}

			return levelObj;
		}

		public void DestroyLevelObj(LevelObject levelObj)
		{
			battle.OnLevelObjDestroyed(levelObj);
		}

		public void QueueRemoval(LevelObject levelObj)
		{
			if (!removedLevelObjs.Contains(levelObj))
			{
				removedLevelObjs.AddLast(levelObj);
			}
		}

		/// <summary>
		/// Tears down a level object during ProcessRemovals. If its data names a replacement
		/// prefab, the replacement is created at the old x and y with the global level-object z, at
		/// a constant level and the old rotation, and takes the old height offset. If
		/// CreateLevelObj returns null, only the removal happens. The battle is told before the
		/// object leaves World.LevelObjs.
		/// </summary>
		protected void RemoveLevelObj(LevelObject levelObj)
		{
			BuildingState state = levelObj.Soul;
			state.G();
			GameObject gameObject = levelObj.GameObject;
			LevelObjData data = gameObject.GetComponent<LevelObjData>();
			GameObject replacementPrefab = data.m_prfbReplaceOnDestruction;

			if (replacementPrefab != null)
			{
				Position3 position;
				Position3 oldPosition = levelObj.Position;
				position = new Position3(oldPosition.x, levelObj.Position.y, Global.Consts.Battle.LevelObjs.PosZ);
				LevelObject replacement = this.CreateLevelObj(replacementPrefab, ConstLookup.C(30992), position, levelObj.Rotation);
				if (replacement != null)
				{
					replacement.HeightOffset = levelObj.HeightOffset;
				}
			}

			battle.OnLevelObjRemoved(levelObj);
			World.LevelObjs.F(levelObj);
		}

		/// <summary>
		/// Creates a new object from a prefab in the old one's place, copies position, rotation and
		/// height offset, and resets scale and colour. The old object gets a constant phase and is
		/// removed from the world at once instead of through the removal queue.
		/// </summary>
		public LevelObject ReplaceLevelObj(LevelObject oldLevelObj, GameObject prefab)
		{
			LevelObject levelObj = World.LevelObjs.C(prefab);
			// Runs before position and soul setup, so the model choice uses the soul level the
			// freshly created object starts with.
			this.UpdateLevelObjModel(levelObj);
			levelObj.Position = oldLevelObj.Position;
			levelObj.Rotation = oldLevelObj.Rotation;
			levelObj.Scale = Measure.D(ConstLookup.csv(30996));
			levelObj.Color = Color.white;
			levelObj.HeightOffset = oldLevelObj.HeightOffset;
			BuildingState state = levelObj.Soul;
			state.E();
			state.G(levelObj);
			oldLevelObj.Phase = (LevelObject.EEffectState)ConstLookup.C(31000);
			World.LevelObjs.F(oldLevelObj);
			return levelObj;
		}

		/// <summary>
		/// Places a new object at a world position with a default rotation. For one side it instead
		/// turns about Z to face the first level object of a set type, and keeps the default when
		/// there is none.
		/// </summary>
		public LevelObject PlaceLevelObj(Vector3 position, GameObject prefab)
		{
			LevelObject levelObj = World.LevelObjs.C(prefab);
			this.UpdateLevelObjModel(levelObj);
			levelObj.Position = Position3.C(position);
			levelObj.Rotation = Measure.D(ConstLookup.csv(31004));
			LevelObject facedLevelObj;

			if ((int)levelObj.Side == ConstLookup.C(31008))
			{
				facedLevelObj = World.LevelObjs.FirstOfType((ELevelObj)ConstLookup.C(31012));

				if (facedLevelObj != null)
				{
					levelObj.Rotation = Global.Math.FindRotationAroundZ(Position3.C(position), facedLevelObj.Position);
				}
			}

			levelObj.Scale = Measure.D(ConstLookup.csv(31016));
			levelObj.Color = Color.white;
			levelObj.HeightOffset = Measure.D(ConstLookup.csv(31020));
			BuildingState state = levelObj.Soul;
			state.E();
			state.G(levelObj);
			return levelObj;
		}

		/// <summary>
		/// Adds the amount to the damage total of the warrior's side and passes it to the battle as
		/// blood damage, rounded to an int; for example 2.6 becomes 3.
		/// </summary>
		public void AddDamage(EWarrior warrior, Measure amount)
		{
			ESide side = SideHelper.GetWarriorSide(warrior);
			Deity.SideTotals totals = this.GetTotals(side);
			totals.Damage = Measure.E(totals.Damage, amount);
			int blood = MathUtil.RoundToInt(amount);
			battle.AddBloodDamage(blood);
		}

		public void TakeResource(int amount)
		{
			battle.TakeResourceAndReport(amount);
		}

		public void AddFaith(int amount)
		{
			battle.AddFaith(amount);
		}

		/// <summary>
		/// Applies queued removals. Update does not call this, so a caller must run it for
		/// QueueRemoval to take effect. The list is cleared only after the loop, so nothing
		/// RemoveLevelObj triggers may queue further removals during it.
		/// </summary>
		public void ProcessRemovals()
		{
			foreach (LevelObject levelObj in removedLevelObjs)
			{
				this.RemoveLevelObj(levelObj);
			}

			removedLevelObjs.Clear();
		}

		/// <summary>
		/// Sets absolute speeds on nine named clips from item data, soul multipliers and the debug
		/// time multiplier, then multiplies them all by the soul's animation multiplier. The values
		/// are set fresh first, so calling this again does not compound the way ScaleAnimations
		/// alone does. Without a soul, constant fallbacks replace each multiplier.
		/// </summary>
		public void UpdateAnimationSpeeds(WarriorView warrior)
		{
			Measure baseSpeed = itemManager.GetWarriorSpeed(warrior.Warrior);
			Measure firstAttackSpeed = itemManager.GetWarriorNormalAttackDuration(warrior.Warrior, (EAttackType)ConstLookup.C(31024));
			Measure secondAttackSpeed = itemManager.GetWarriorNormalAttackDuration(warrior.Warrior, (EAttackType)ConstLookup.C(31028));
			Measure specialSpeed = itemManager.GetWarriorRareAttackDuration(warrior.Warrior);
			Measure attackMult = warrior.Soul == null ? Measure.D(ConstLookup.csv(31032)) : warrior.Soul.AttackSpeedMultEffective;
			Measure moveMult = warrior.Soul == null ? Measure.D(ConstLookup.csv(31036)) : Measure.D(warrior.Soul.MoveSpeedMult, baseSpeed);
			attackMult = Measure.C(attackMult, battle.DebugTimeMult);
			moveMult = Measure.C(moveMult, battle.DebugTimeMult);
			Measure walkFactor = this.GetWalkSpeedFactor(warrior.Warrior);
			Animation animation = warrior.GameObject.animation;
			// Walk speed combines the base speed, the type's walk factor, the warrior's scale and
			// the movement multiplier; the next clip copies the result.
			animation[ResourceText.ReadString(30394)].speed = Measure.C(Measure.D(Measure.D(baseSpeed, walkFactor), warrior.Scale), moveMult).ToFloat();
			animation[ResourceText.ReadString(30401)].speed = animation[ResourceText.ReadString(30394)].speed;
			// The attack clips set normalizedSpeed from a constant and the attack duration with
			// the attack multiplier. Unity links normalizedSpeed to speed through the clip length,
			// so the later speed multiply still scales these clips.
			animation[ResourceText.ReadString(30410)].normalizedSpeed = Measure.D(Measure.D(ConstLookup.C(31040)), Measure.D(firstAttackSpeed, attackMult)).ToFloat();
			animation[ResourceText.ReadString(30437)].normalizedSpeed = Measure.D(Measure.D(ConstLookup.C(31044)), Measure.D(secondAttackSpeed, attackMult)).ToFloat();
			animation[ResourceText.ReadString(30464)].normalizedSpeed = Measure.D(Measure.D(ConstLookup.C(31048)), Measure.D(specialSpeed, attackMult)).ToFloat();
			// These clips ignore soul multipliers and depend only on a constant, the scale and the
			// debug time; the last two also use DeathReleaseAnimationSpeed.
			animation[ResourceText.ReadString(30485)].speed = Measure.C(Measure.D(Measure.D(ConstLookup.csv(31052)), warrior.Scale), battle.DebugTimeMult).ToFloat();
			animation[ResourceText.ReadString(30498)].speed = Measure.C(Measure.D(Measure.D(ConstLookup.csv(31056)), warrior.Scale), battle.DebugTimeMult).ToFloat();
			animation[ResourceText.ReadString(30511)].speed = Measure.C(Measure.C(Measure.D(Measure.D(ConstLookup.csv(31060)), warrior.Scale), battle.DebugTimeMult), Global.Consts.Battle.Warriors.DeathReleaseAnimationSpeed).ToFloat();
			animation[ResourceText.ReadString(30538)].speed = Measure.C(Measure.C(Measure.D(Measure.D(ConstLookup.csv(31064)), warrior.Scale), battle.DebugTimeMult), Global.Consts.Battle.Warriors.DeathReleaseAnimationSpeed).ToFloat();
			Measure animationMult = warrior.Soul == null ? Measure.D(ConstLookup.csv(31068)) : warrior.Soul.AnimationSpeedMult;
			this.ScaleAnimations(warrior, animationMult);
		}

		/// <summary>
		/// Walk factor per warrior type: three groups of listed types each get their own constant,
		/// and all other types get a default.
		/// </summary>
		private Measure GetWalkSpeedFactor(EWarrior warrior)
		{
			switch (warrior)
			{
				case EWarrior.Mercenary:
				case EWarrior.Knight:
				case EWarrior.Goblin:
				case EWarrior.Orc:
					return Measure.D(ConstLookup.C(31072));
				case EWarrior.Mutant:
					return Measure.D(ConstLookup.C(31076));
				case EWarrior.Paladin:
				case EWarrior.ChiefPaladin:
				case EWarrior.SuperMutant:
					return Measure.D(ConstLookup.csv(31080));
				default:
					return Measure.D(ConstLookup.csv(31084));
			}
		}

		/// <summary>
		/// Multiplies the current speeds by a constant, so each call compounds on the previous
		/// result until UpdateAnimationSpeeds sets them fresh.
		/// </summary>
		public void ApplyAnimationScale(WarriorView warrior)
		{
			this.ScaleAnimations(warrior, Measure.D(ConstLookup.csv(31088)));
		}

		/// <summary>
		/// Multiplies the speed of the same nine clips that UpdateAnimationSpeeds sets; a factor of
		/// 2 doubles each clip's speed.
		/// </summary>
		private void ScaleAnimations(WarriorView warrior, Measure factor)
		{
			float scale = factor.ToFloat();
			Animation animation = warrior.GameObject.animation;
			animation[ResourceText.ReadString(30394)].speed *= scale;
			animation[ResourceText.ReadString(30401)].speed *= scale;
			animation[ResourceText.ReadString(30410)].speed *= scale;
			animation[ResourceText.ReadString(30437)].speed *= scale;
			animation[ResourceText.ReadString(30464)].speed *= scale;
			animation[ResourceText.ReadString(30485)].speed *= scale;
			animation[ResourceText.ReadString(30498)].speed *= scale;
			animation[ResourceText.ReadString(30511)].speed *= scale;
			animation[ResourceText.ReadString(30538)].speed *= scale;
		}

		public int GetSpawnedCount(EWarrior warrior)
		{
			return spawnedCounts[warrior];
		}

		/// <summary>
		/// Capacity minus net usage, where net usage is usedSlots minus reservedSlots. With
		/// capacity 12, used 5 and reserved 2, the result is 12 - 3 = 9. The result goes negative
		/// when net usage exceeds capacity.
		/// </summary>
		public int GetAvailableCount(ESide side)
		{
			int capacity = this.CountCapacity(side);
			int used = usedSlots[side] - reservedSlots[side];
			return capacity - used;
		}

		/// <summary>
		/// Sums a constant base and the owned counts of three warrior types chosen by side. One
		/// side value picks the first set, and every other side picks the second.
		/// </summary>
		private int CountCapacity(ESide side)
		{
			int total = ConstLookup.C(31092);

			if ((int)side == ConstLookup.C(31096))
			{
				total += this.GetOwnedCount((EWarrior)ConstLookup.C(31100));
				total += this.GetOwnedCount((EWarrior)ConstLookup.C(31104));
				total += this.GetOwnedCount((EWarrior)ConstLookup.C(31108));
			}
			else
			{
				total += this.GetOwnedCount((EWarrior)ConstLookup.C(31112));
				total += this.GetOwnedCount((EWarrior)ConstLookup.C(31116));
				total += this.GetOwnedCount((EWarrior)ConstLookup.C(31120));
			}

			return total;
		}

		/// <summary>
		/// A weighted sum in the shape of CountCapacity: each owned count is multiplied by a
		/// per-type constant, except one count on the first side, which is added unweighted.
		/// </summary>
		public int GetArmyStrength(ESide side)
		{
			int total = ConstLookup.C(31124);

			if ((int)side == ConstLookup.C(31128))
			{
				total += this.GetOwnedCount((EWarrior)ConstLookup.C(31132));
				total += this.GetOwnedCount((EWarrior)ConstLookup.C(31136)) * ConstLookup.C(31140);
				total += this.GetOwnedCount((EWarrior)ConstLookup.C(31144)) * ConstLookup.C(31148);
			}
			else
			{
				total += this.GetOwnedCount((EWarrior)ConstLookup.C(31152)) * ConstLookup.C(31156);
				total += this.GetOwnedCount((EWarrior)ConstLookup.C(31160)) * ConstLookup.C(31164);
				total += this.GetOwnedCount((EWarrior)ConstLookup.C(31168)) * ConstLookup.C(31172);
			}

			return total;
		}

		public int GetOwnedCount(EWarrior warrior)
		{
			return ownedCounts[warrior];
		}

		/// <summary>
		/// The AddWarrior overloads differ only in how the item manager builds the state. The forms
		/// that take a level send it to the roster picked by a constant flag. The bool-only form
		/// and AddWarriorTo let the caller choose garrison or spawn queue.
		/// </summary>
		public WarriorState AddWarrior(LevelObject levelObj, EWarrior warrior, bool queued)
		{
			WarriorState state = itemManager.GetWarriorData(warrior, levelObj);
			this.AddToRoster(levelObj, state, queued);
			return state;
		}

		public WarriorState AddWarrior(LevelObject levelObj, EWarrior warrior, int level)
		{
			WarriorState state = itemManager.GetWarriorData(warrior, levelObj, level);
			this.AddToRoster(levelObj, state, ConstLookup.C(31176) != 0);
			return state;
		}

		public WarriorState AddWarrior(LevelObject levelObj, EWarrior warrior, bool flag, int level)
		{
			WarriorState state = itemManager.GetWarriorData(warrior, levelObj, level, flag);
			this.AddToRoster(levelObj, state, ConstLookup.C(31180) != 0);
			return state;
		}

		public WarriorState AddWarriorTo(LevelObject levelObj, EWarrior warrior, int level, bool queued)
		{
			WarriorState state = itemManager.GetWarriorData(warrior, levelObj, level);
			this.AddToRoster(levelObj, state, queued);
			return state;
		}

		/// <summary>
		/// Builds a state from a live warrior and files it on the building through AddToRoster, so
		/// spawnedCounts rises as it does for any new roster entry.
		/// </summary>
		protected WarriorState ReturnWarrior(LevelObject levelObj, WarriorView warrior)
		{
			WarriorState state = itemManager.GetWarriorData(warrior);
			this.AddToRoster(levelObj, state, ConstLookup.C(31184) != 0);
			return state;
		}

		/// <summary>
		/// Moves a live warrior straight into the building's garrison. It bypasses AddToRoster, so
		/// spawnedCounts does not change. It then drops the battle's references to the view and
		/// counts the warrior against the side's slots.
		/// </summary>
		public void StationWarrior(LevelObject levelObj, WarriorView warrior)
		{
			WarriorState state = itemManager.GetWarriorData(warrior);
			levelObj.Soul.Garrison.Add(state);
			battle.RemoveWarriorReferences(warrior);
			this.RegisterUsage(warrior.Warrior, warrior.Side);
		}

		private void RegisterUsage(EWarrior warrior, ESide side)
		{
			this.AdjustUsage(warrior, side, ConstLookup.C(31188));
		}

		public void ReleaseUsage(EWarrior warrior, ESide side)
		{
			this.AdjustUsage(warrior, side, ConstLookup.C(31192));
		}

		/// <summary>
		/// Changes usedSlots by the amount and, for two warrior types, reservedSlots by the same
		/// amount. For those types used minus reserved stays the same, so they do not change
		/// GetAvailableCount.
		/// </summary>
		private void AdjustUsage(EWarrior warrior, ESide side, int amount)
		{
			usedSlots[side] += amount;

			if ((int)warrior == ConstLookup.C(31196) || (int)warrior == ConstLookup.C(31200))
			{
				reservedSlots[side] += amount;
			}
		}

		/// <summary>
		/// Raises the owned count. When a GUI exists and the warrior belongs to the player's side,
		/// it bumps one of three GUI elements chosen by warrior pair; other types bump nothing.
		/// </summary>
		public void RegisterOwned(EWarrior warrior)
		{
			ownedCounts[warrior] += ConstLookup.C(31204);
			ESide side = SideHelper.GetWarriorSide(warrior);
			RD gui = battle.GUI;

			if (gui != null && side == game.SharedState.Side)
			{
				switch (warrior)
				{
					case EWarrior.Mercenary:
					case EWarrior.Goblin:
						gui.E.Bump();
						break;
					case EWarrior.Knight:
					case EWarrior.Orc:
						gui.F.Bump();
						break;
					case EWarrior.Paladin:
					case EWarrior.Mutant:
						gui.G.Bump();
						break;
				}
			}
		}

		/// <summary>
		/// Lowers the owned count; SpawnFromQueue calls it when a spawned warrior loses its home.
		/// </summary>
		public void UnregisterOwned(EWarrior warrior)
		{
			ownedCounts[warrior] -= ConstLookup.C(31208);
		}

		/// <summary>
		/// Files a state into the spawn queue when queued is true, otherwise into the garrison, and
		/// counts it in spawnedCounts for its type.
		/// </summary>
		public void AddToRoster(LevelObject levelObj, WarriorState state, bool queued)
		{
			WarriorRoster roster = !queued ? levelObj.Soul.Garrison : levelObj.Soul.SpawnQueue;
			roster.Add(state);
			spawnedCounts[state.Warrior] += ConstLookup.C(31212);
		}

		/// <summary>
		/// Spawns into the side's home building only when that building exists, is active and its
		/// soul is in a given state; otherwise it returns a constant result without spawning.
		/// </summary>
		public bool TrySpawnAtHome(EWarrior warrior)
		{
			ESide side = SideHelper.GetWarriorSide(warrior);
			ELevelObj homeType = (ELevelObj)((int)side != ConstLookup.C(31216) ? ConstLookup.C(31224) : ConstLookup.C(31220));
			LevelObject home = game.World.LevelObjs.FirstOfType(homeType);

			if (home != null && home.IsActive && (int)home.Soul.State == ConstLookup.C(31228))
			{
				return this.SpawnWarrior(home, warrior);
			}

			return ConstLookup.C(31232) != 0;
		}

		/// <summary>
		/// Counts down from count and stops at the first SpawnWarrior that fails. When count does
		/// not exceed the loop bound, nothing is spawned and the final constant result is returned.
		/// </summary>
		public bool SpawnRepeatedly(LevelObject levelObj, EWarrior warrior, int count)
		{
			int remaining = count;

			while (remaining > ConstLookup.C(31244))
			{
				remaining -= ConstLookup.C(31240);

				if (!this.SpawnWarrior(levelObj, warrior))
				{
					return ConstLookup.C(31236) != 0;
				}
			}

			return ConstLookup.C(31248) != 0;
		}

		/// <summary>
		/// Adds the warrior's data to the building's garrison or spawn queue according to the
		/// battle's per-side spawn flag, then registers the warrior as owned. The result is a
		/// constant and does not depend on the spawn.
		/// </summary>
		public bool SpawnWarrior(LevelObject levelObj, EWarrior warrior)
		{
			ESide side = SideHelper.GetWarriorSide(warrior);
			bool queued = battle.GetSpawnFlag(side);
			this.AddWarrior(levelObj, warrior, queued);
			this.RegisterOwned(warrior);
			return ConstLookup.C(31252) != 0;
		}

		public void QueueDeath(WarriorView warrior)
		{
			if (!dyingWarriors.Contains(warrior))
			{
				dyingWarriors.AddLast(warrior);
			}
		}

		/// <summary>
		/// Applies queued deaths. A warrior whose soul is in neither of two states gets the poison
		/// statistics and a poison reset, and, if it has a home, its data is filed back on that
		/// home's garrison or queue according to the side flag. Every queued warrior then has its
		/// health set, its soul's R called, the battle notified and its view removed from the
		/// world. The list is cleared only after the loop, so nothing inside it may call
		/// QueueDeath.
		/// </summary>
		protected void ProcessDeaths(Measure deltaTime)
		{
			foreach (WarriorView warrior in dyingWarriors)
			{
				WarriorSoul soul = warrior.Soul;

				if ((int)soul.State != ConstLookup.C(31256) && (int)soul.State != ConstLookup.C(31260))
				{
					ESide side = warrior.Side;
					bool queued = battle.GetSpawnFlag(side);

					// A warrior that passes the poison check raises a battle statistic; once the
					// statistic reaches a threshold, each further one also advances an
					// achievement.
					if (Measure.H(soul.PoisonDamage, Measure.D(ConstLookup.C(31264))))
					{
						battle.BattleStatistics.T += ConstLookup.C(31268);

						if (battle.BattleStatistics.T >= ConstLookup.C(31272))
						{
							Achievement achievement = battle.Game.SharedState.Achievements.C((EOrderAchievementType)ConstLookup.C(31276));
							achievement.Progress += ConstLookup.C(31280);
						}
					}

					soul.PoisonDamage = Measure.D(ConstLookup.C(31284));

					if (soul.Home != null)
					{
						WarriorState state = itemManager.GetWarriorData(warrior);
						this.AddToRoster(soul.Home, state, queued);
						battle.OnWarriorDied(warrior);
					}
				}

				warrior.HealthNow = Measure.D(ConstLookup.C(31288));
				warrior.Soul.R();
				battle.OnWarriorRemoved(warrior);
				World.Warriors.E(warrior);
			}

			dyingWarriors.Clear();
		}

		public void QueueSpawn(LevelObject levelObj)
		{
			spawningLevelObjs.AddLast(levelObj);
		}

		/// <summary>
		/// Turns a stored state into a live warrior view. Health, size, the summon flag and the
		/// soul fields are copied from the state, and the soul gets the target. Animation speeds
		/// are set before the position is set and before the soul receives the state's multipliers.
		/// A warrior without a home is forced to attack. Two warrior types are always detached from
		/// any home and get fixed flags, whatever the state says.
		/// </summary>
		protected WarriorView CreateWarriorView(WarriorState state, Position3 position, Position3 target)
		{
			WarriorView warrior = World.Warriors.Spawn(state.Warrior);
			warrior.HealthMax = state.HealthMax;
			warrior.HealthNow = state.HealthNow;
			warrior.Radius = SideHelper.GetWarriorDefaultRadius(state.Warrior);
			warrior.Height = itemManager.GetWarriorDefaultHeight(state.Warrior);
			warrior.Summoned = state.Summoned;
			warrior.ShieldReady = Measure.C(state.HealthNow, state.HealthMax);
			this.UpdateAnimationSpeeds(warrior);
			warrior.Position = position;
			WarriorSoul soul = warrior.Soul;
			soul.Home = state.Home;
			soul.ExperienceNow = state.ExperienceNow;
			soul.ExperienceMax = state.ExperienceMax;
			soul.Level = state.Level;
			soul.CustomDamageMult = state.CustomDamageMult;
			soul.CustomHealthMult = state.CustomHealthMult;
			soul.CustomScaleMult = state.CustomScaleMult;
			soul.HealAtHome = state.HealAtHome;
			soul.K();
			soul.Q();
			soul.E(target, Measure.D(ConstLookup.csv(31292)));
			soul.PoisonDamage = state.PoisonDamage;
			soul.ForceAttack = soul.Home == null;

			if ((int)state.Warrior == ConstLookup.C(31296) || (int)state.Warrior == ConstLookup.C(31300))
			{
				soul.Home = null;
				soul.ForceAttack = ConstLookup.C(31304) != 0;
				soul.K();
				warrior.Summoned = ConstLookup.C(31308) != 0;
				warrior.IsDestroyed = ConstLookup.C(31312) != 0;
			}

			return warrior;
		}

		/// <summary>
		/// Takes one random state from the building's spawn queue and makes it live, but only while
		/// the side's home building exists, is not destroyed and is in a given state. One building
		/// type spawns around itself without touching spawnedCounts. For one player side it also
		/// updates achievement progress, then sends the warrior at the target, or calls U when
		/// there is none. All other buildings use the path further down.
		/// </summary>
		protected void SpawnFromQueue(LevelObject levelObj)
		{
			WarriorState state = levelObj.Soul.SpawnQueue.TakeRandom();

			if (state == null)
			{
				return;
			}

			ESide side = SideHelper.GetWarriorSide(state.Warrior);
			ELevelObj homeType = (ELevelObj)((int)side != ConstLookup.C(31316) ? ConstLookup.C(31324) : ConstLookup.C(31320));
			LevelObject home = game.World.LevelObjs.FirstOfType(homeType);

			if (home == null || home.IsDestroyed || (int)home.Soul.State != ConstLookup.C(31328))
			{
				return;
			}

			Unit target = battle.TargetingManager.C(levelObj.Position, side, null, (state.Home == null ? 1 : 0) == ConstLookup.C(31332));
			Measure angle, distance;
			Position3 spawnPosition;
			WarriorView warrior;
			WarriorSoul soul;

			if ((int)levelObj.LevelObjType == ConstLookup.C(31336))
			{
				// The angle comes from the network random source, scaled by pi. The spawn point
				// sits along (sin, cos) of that angle, at a distance combining the building's
				// radius and the warrior's radius.
				angle = Measure.C(Measure.C(Global.NetRandom.GetValue(ResourceText.ReadString(30565)), MathUtil.PI), Measure.D(ConstLookup.C(31340)));
				distance = Measure.E(levelObj.Radius, SideHelper.GetWarriorDefaultRadius(state.Warrior));
				spawnPosition = Position3.U(levelObj.Position, Position3.J(new Position3(MathUtil.Sin(angle), MathUtil.Cos(angle), Measure.D(ConstLookup.csv(31344))), distance));
				warrior = this.CreateWarriorView(state, spawnPosition, levelObj.Position);

				if (state.Summoned)
				{
					warrior.IsDestroyed = ConstLookup.C(31348) != 0;
				}

				soul = warrior.Soul;
				soul.HitOnlyByWeaklings = ConstLookup.C(31352) != 0;

				if ((int)game.SharedState.Side == ConstLookup.C(31356))
				{
					battle.BattleStatistics.R += ConstLookup.C(31360);
					Achievement achievement = battle.Game.SharedState.Achievements.C((EOrderAchievementType)ConstLookup.C(31364));
					achievement.Progress += ConstLookup.C(31368);

					if (battle.BattleStatistics.R >= ConstLookup.C(31372))
					{
						Achievement nextAchievement = battle.Game.SharedState.Achievements.C((EOrderAchievementType)ConstLookup.C(31376));
						nextAchievement.Progress += ConstLookup.C(31380);
					}
				}

				if (target != null)
				{
					soul.F(target);
					soul.V();
					soul.O();
				}
				else
				{
					soul.U();
				}

				return;
			}

			// The state leaves the roster here. If no target exists it is filed back, and
			// AddToRoster restores the count, so a count of 3 goes to 2 and back to 3.
			spawnedCounts[state.Warrior] -= ConstLookup.C(31384);

			if (target == null)
			{
				this.AddToRoster(levelObj, state, ConstLookup.C(31388) != 0);
			}
			else
			{
				if (battle.IsBattleSceneLoaded() || battle.HasBattleIntro)
				{
					// With the scene loaded or an intro running, the angle comes from the side's
					// fixed tutorial table, indexed by the lowered count. The nth remaining
					// warrior therefore always gets the same angle, and the index must be within
					// the table.
					int index = spawnedCounts[state.Warrior];
					angle = Measure.C((int)side != ConstLookup.C(31392) ? Global.Consts.Tutorial.DefaultSpawningAnglesChaos[index]
								: Global.Consts.Tutorial.DefaultSpawningAnglesOrder[index], MathUtil.Deg2Rad);
				}
				else
				{
					angle = Measure.C(Measure.C(Global.NetRandom.GetValue(ResourceText.ReadString(30654)), MathUtil.PI), Measure.D(ConstLookup.C(31396)));
				}

				Position3 direction = new Position3(MathUtil.Sin(angle), MathUtil.Cos(angle), Measure.D(ConstLookup.csv(31400)));
				distance = Measure.E(levelObj.Radius, SideHelper.GetWarriorDefaultRadius(state.Warrior));
				spawnPosition = Position3.U(levelObj.Position, Position3.J(direction, distance));
				warrior = this.CreateWarriorView(state, spawnPosition, target.Position);
				soul = warrior.Soul;
				// Spawn healing raises current health by an amount derived from HealthMax and
				// HealOnSpawn, capped at HealthMax by MathUtil.Min.
				warrior.HealthNow = MathUtil.Min(Measure.E(warrior.HealthNow, Measure.C(warrior.HealthMax, Global.Consts.Battle.Warriors.HealOnSpawn)), warrior.HealthMax);

				if (Measure.C(warrior.HealthNow, warrior.HealthMax))
				{
					soul.HitOnlyByWeaklings = ConstLookup.C(31404) != 0;
				}

				soul.F(target);
				soul.V();
				soul.O();

				// If the building was destroyed or left its required state in the meantime, the
				// warrior is forced to attack. If it still had a home, it loses that home and
				// stops counting as owned.
				if (levelObj.IsDestroyed || (int)levelObj.Soul.State != ConstLookup.C(31408))
				{
					soul.ForceAttack = ConstLookup.C(31412) != 0;

					if (soul.Home != null)
					{
						soul.Home = null;
						this.UnregisterOwned(warrior.Warrior);
					}
				}

				// The health of each warrior spawned here goes into its side's SpawnedHealth
				// total.
				Deity.SideTotals totals = this.GetTotals(warrior.Side);
				totals.SpawnedHealth = Measure.E(totals.SpawnedHealth, warrior.HealthNow);
			}
		}

		/// <summary>
		/// Gives each queued building one spawn attempt and refreshes the GUI info after each;
		/// battle.GUI must not be null at this point.
		/// </summary>
		protected void ProcessSpawns()
		{
			foreach (LevelObject levelObj in spawningLevelObjs)
			{
				this.SpawnFromQueue(levelObj);
				battle.GUI.C.RefreshInfo();
			}

			spawningLevelObjs.Clear();
		}

		/// <summary>
		/// Creates a live warrior at an exact position instead of from any roster. The side's home
		/// building, which may be null, is used only to build the state. Without a target, the
		/// warrior aims at the origin and has U then O called.
		/// </summary>
		public WarriorView SpawnWarriorAt(EWarrior warrior, Position3 position)
		{
			ESide side = SideHelper.GetWarriorSide(warrior);
			LevelObject home = (int)side != ConstLookup.C(31416) ? game.World.LevelObjs.FirstOfType((ELevelObj)ConstLookup.C(31424)) : game.World.LevelObjs.FirstOfType((ELevelObj)ConstLookup.C(31420));
			WarriorState state = itemManager.GetWarriorData(warrior, home);
			Unit target = battle.TargetingManager.C(position, side, null, (state.Home == null ? 1 : 0) == ConstLookup.C(31428));
			WarriorView view;

			if (target != null)
			{
				view = this.CreateWarriorView(state, position, target.Position);
				WarriorSoul soul = view.Soul;
				soul.F(target);
				soul.V();
				soul.O();
			}
			else
			{
				view = this.CreateWarriorView(state, position, Position3.C(Vector3.zero));
				WarriorSoul soul = view.Soul;
				soul.U();
				soul.O();
			}

			return view;
		}

		/// <summary>
		/// Deaths run before spawns, so a dead warrior filed into a spawn queue in this call can be
		/// spawned again by the same call if its building is queued.
		/// </summary>
		public void Update(Measure deltaTime)
		{
			this.ProcessDeaths(deltaTime);
			this.ProcessSpawns();
		}

		public sealed partial class SideTotals
		{
			/// <summary>
			/// Accumulated by AddDamage.
			/// </summary>
			public Measure Damage = Measure.D(ConstLookup.csv(31504));
			/// <summary>
			/// Accumulated by the normal spawn path of SpawnFromQueue.
			/// </summary>
			public Measure SpawnedHealth = Measure.D(ConstLookup.csv(31508));
		}
	}

	/// <summary>
	/// Holds at most one pending order of each kind. Every order constructor sets a static flag
	/// shared by all MarketOrders instances, while Handled is kept per instance.
	/// </summary>
	public sealed class MarketOrders
	{
		public MarketOrders.LevelObjOrder PendingLevelObj;
		public MarketOrders.PlacementOrder PendingPlacement;
		public MarketOrders.EnchantmentOrder PendingEnchantment;
		public MarketOrders.SpellOrder PendingSpell;

		/// <summary>
		/// Static, so a value set through any instance or any order constructor is seen by every
		/// instance.
		/// </summary>
		private static bool hasNewOrder;

		protected bool handled;

		public bool HasNewOrder
		{
			get { return MarketOrders.hasNewOrder; }
			set { MarketOrders.hasNewOrder = value; }
		}

		public bool Handled
		{
			get { return this.handled; }
			set { this.handled = value; }
		}

		public sealed class LevelObjOrder
		{
			public readonly MarketItem Item;
			public readonly LevelObject Building;
			public ELevelObj LevelObj;

			public LevelObjOrder(MarketItem item, LevelObject building, ELevelObj levelObj)
			{
				this.Item = item;
				this.Building = building;
				this.LevelObj = levelObj;
				MarketOrders.hasNewOrder = ConstLookup.C(31512) != 0;
			}
		}

		public sealed class PlacementOrder
		{
			public readonly MarketItem Item;
			public Position3 Position;
			public readonly LevelObject Building;

			public PlacementOrder(MarketItem item, Position3 position, LevelObject building)
			{
				this.Item = item;
				this.Position = position;
				this.Building = building;
				MarketOrders.hasNewOrder = ConstLookup.C(31516) != 0;
			}
		}

		public sealed class EnchantmentOrder
		{
			public readonly MarketItem Item;
			public readonly EEnchantment Enchantment;
			public Position3 Position;

			public EnchantmentOrder(MarketItem item, EEnchantment enchantment, Position3 position)
			{
				this.Item = item;
				this.Enchantment = enchantment;
				this.Position = position;
				MarketOrders.hasNewOrder = ConstLookup.C(31520) != 0;
			}
		}

		public sealed class SpellOrder
		{
			public readonly MarketItem Item;
			public readonly ESpell Spell;
			public Position3 Position;

			public SpellOrder(MarketItem item, ESpell spell, Position3 position)
			{
				this.Item = item;
				this.Spell = spell;
				this.Position = position;
				MarketOrders.hasNewOrder = ConstLookup.C(31524) != 0;
			}
		}
	}
}
