/*
 * Runs the battle behaviour of one level object (construction, working life, damage and collapse)
 * on the model it owns. Other code calls C(step) once per tick, and C dispatches on State. The
 * building branch advances BuildingTimer and drives the spawn animation through G(V). The working
 * branch runs selling lockout, production, shooting and health regeneration. The collapsing branch
 * shrinks the model until God.E removes it. Damage enters through D, which can end in K().
 * Enchantments are applied by G(ench), cleared by G() and timed out in C. The GUI is created
 * lazily by H() and dropped by I(), so code that touches GUI checks it for null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace A
{
	public sealed partial class KL : LL
	{
		/// <summary>
		/// Reload time for the current shot. E() fills it from ItemManager, and ShootingAbility
		/// swaps it between RapidReload and the normal value during bursts. ReloadTime() builds the
		/// effective reload time from it.
		/// </summary>
		private ZP m_Reload;
		/// <summary>
		/// Position inside a rapid-fire burst. It advances modulo Level plus a constant after each
		/// shot, and resets when no target is found.
		/// </summary>
		private int m_SoulCounterRapid;
		/// <summary>
		/// Starts at QM.MAX, which lets the object be sold. LockSelling sets it back to QM.MIN on
		/// every hit, and UpdateSellTimer counts it over NoSellAfterHitTime before calling
		/// UnlockSelling.
		/// </summary>
		private QM m_SellTimer;
		/// <summary>
		/// Holds the last ProductionTime() result. UpdateProduction uses it as the length of one
		/// production cycle and to decide whether production runs at all.
		/// </summary>
		private ZP m_SoulMassOverworkHpPerSec;
		private ZP m_SlavesCleaningUpCounter;
		private ZP m_SlavesTorturingCounter;
		/// <summary>
		/// When true, a finished production cycle takes dead-warrior data instead of calling
		/// ProductionMisc, and ProductionTime uses the revive time from the static E(V, CL).
		/// </summary>
		private bool m_SlavesSuckingMassSoulMachine;
		/// <summary>
		/// Backing field for BuildTime. It is the divisor for build progress in C and the base for
		/// collapse time, so it must be set before C runs the building or collapsing branch.
		/// </summary>
		private ZP m_BuildTime;

		public KL(Game game, Battle battle, V lo, XI lod)
		{
			AttackingTimer = new QM();
			ReloadTimer = new QM(QM.MAX);
			ProductionTimer = new QM();
			m_SellTimer = new QM(QM.MAX);
			BuildingTimer = new QM();
			Enchantment = (EEnchantment) XQ.C(50916);
			EnchantmentFadingOutTimer = new QM(QM.MIN);
			m_SlavesCleaningUpCounter = ZP.D(XQ.csv(50920));
			m_SlavesTorturingCounter = ZP.D(XQ.csv(50924));
			SlavesCage = new DL();
			CorpsesCage = new DL();

			Game = game;
			Battle = battle;
			Model = lo;
			God = lod;

			BuildingTimer.C = QM.MIN;
			State = (ELevelObjState) XQ.C(50928);
			AttackingTimer.C = QM.MIN;
			ReloadTimer.C = QM.MAX;

			// BuildTime comes from the model's LevelObjType at construction. E() does not refresh
			// it, so a reused instance keeps this value.
			BuildTime = Game.SharedState.ItemManager.GetConstructionTime(lo.LevelObjType);
			DamageStrength = ZP.D(XQ.csv(50932));
		}

		#region Properties

		public ZP DamageStrength { get; set; }

		public WE GUI { get; set; }

		public W SelectedTargetModel { get; set; }

		public QM AttackingTimer { get; set; }

		public QM ReloadTimer { get; set; }

		public QM ProductionTimer { get; set; }

		public QM BuildingTimer { get; set; }

		public ELevelObjState State { get; set; }

		public ZP BuildTime
		{
			get { return m_BuildTime; }
			set { m_BuildTime = value; }
		}

		public new V Model
		{
			get { return base.Model as V; }
			set { base.Model = value; }
		}

		public EEnchantment Enchantment { get; private set; }

		public QM EnchantmentFadingOutTimer { get; private set; }

		public DL SlavesCage { get; set; }

		public DL CorpsesCage { get; set; }

		public bool PlayedBuildingCompleteSound { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Prepares the object for a fresh start: it rewinds the build and production timers,
		/// resets state, experience and level, and loads the reload time. It then passes the model
		/// to Game.World.LevelObjs.Pool.C. The cached production time at 102 is computed before
		/// m_SlavesSuckingMassSoulMachine is assigned at 108, so ProductionTime sees the flag value
		/// the instance already had.
		/// </summary>
		public void E()
		{
			BuildingTimer.C = QM.MIN;
			State = (ELevelObjState) XQ.C(49976);

			AttackingTimer = new QM(QM.MIN);
			ProductionTimer.C = QM.MIN;

			ExperienceNow = XQ.C(49980);
			Level = XQ.C(49984);
			m_SoulMassOverworkHpPerSec = ProductionTime();

			m_Reload = Game.SharedState.ItemManager.GetBuildingReloadTime(Model.LevelObjType);

			// Clearing the target keeps ShootingAbility from aiming at an object selected before
			// the reset.
			SelectedTargetModel = null;

			m_SlavesSuckingMassSoulMachine = XQ.C(49988) != 0;
			PlayedBuildingCompleteSound = XQ.C(49992) != 0;

			Game.World.LevelObjs.Pool.C(Model);
		}

		/// <summary>
		/// Decides whether ench may be put on this object. It is refused unless State matches one
		/// of two constants, and also when the model type equals a constant or is 0. Otherwise the
		/// enchantment group decides: Armour, Repair and DoubleEffort need one side value, PatchUp,
		/// Fear, Spikes and Overwork need another, and Explosives depends only on the model type.
		/// </summary>
		public bool E(EEnchantment ench)
		{
			if ((int) State != XQ.C(49996) && (int) State != XQ.C(50000))
			{
				return XQ.C(50004) != 0;
			}

			var lmt = Model.LevelObjType;
			if ((int) lmt == XQ.C(50008) || lmt == 0)
			{
				return XQ.C(50012) != 0;
			}

			switch (ench)
			{
				case EEnchantment.Armour:
				case EEnchantment.Repair:
				case EEnchantment.DoubleEffort:
					return (int)Model.Side == XQ.C(50016);

				case EEnchantment.Explosives:
					// Explosives: the first two types give XQ.C(50032), the third gives 1, every
					// other type gives 0, and the result is then tested against zero.
					return ((int) lmt == XQ.C(50020) || (int) lmt == XQ.C(50024) ? XQ.C(50032) : ((int) lmt == XQ.C(50028) ? 1 : 0)) != 0;

				case EEnchantment.PatchUp:
				case EEnchantment.Fear:
				case EEnchantment.Spikes:
				case EEnchantment.Overwork:
					return (int)Model.Side == XQ.C(50036);

				default:
					return XQ.C(50040) != 0;
			}
		}

		/// <summary>
		/// Counts the objects of one type whose soul carries a given enchantment. G(ench) assigns
		/// Enchantment before calling onNewEnchantmentActivated, so this object is already included
		/// when the count is checked there.
		/// </summary>
		protected int CountEnchantedMachines()
		{
			int answer = XQ.C(50044);

			var machines = Battle.Game.World.LevelObjs.C((ELevelObj) XQ.C(50048));
			foreach (var m in machines)
			{
				if ((int) m.Soul.Enchantment == XQ.C(50052))
				{
					answer += XQ.C(50056);
				}
			}

			return answer;
		}

		/// <summary>
		/// Side effects when an enchantment becomes active. For one enchantment value it may
		/// advance an Order achievement once enough machines are enchanted, then calls Battle.AB().
		/// For one model type it advances a Chaos achievement whatever the enchantment.
		/// </summary>
		protected void onNewEnchantmentActivated(EEnchantment ench)
		{
			if ((int) ench == XQ.C(50060))
			{
				if ((int) Model.LevelObjType == XQ.C(50064) && CountEnchantedMachines() >= XQ.C(50068))
				{
					var ach = base.get_E().Achievements.C((EOrderAchievementType) XQ.C(50072));
					ach.Progress = ach.Progress + XQ.C(50076);
				}
				Battle.AB();
			}

			if ((int) Model.LevelObjType == XQ.C(50080))
			{
				var ach = base.get_E().Achievements.C((EChaosAchievementType) XQ.C(50084));
				ach.Progress = ach.Progress + XQ.C(50088);
			}
		}

		/// <summary>
		/// Reverses side effects when an enchantment ends, with cases keyed by offset from a
		/// constant. Case 0 calls Battle.AB() again. Case 3 hands the model back to
		/// TargetingManager.F, but only when it has a nonzero EffectiveTargetType.
		/// </summary>
		protected void oldEnchantmentDeactivated(EEnchantment ench)
		{
			switch ((int) ench - XQ.C(50092))
			{
				case 0:
					Battle.AB();
					break;
				case 3:
				{
					if (Model.EffectiveTargetType != 0)
					{
						Battle.TargetingManager.F(Model);
					}
				}
					break;
			}
		}

		/// <summary>
		/// Shows a floating level text above the object, only for the local player's side. The text
		/// key depends on whether the soul's Level equals a constant, and the text is placed at
		/// Model.Height above the position.
		/// </summary>
		public void F()
		{
			if (Game.SharedState.Side == Model.Side)
			{
				M levelText = Game.World.FlyingResourcesTexts.Allocate();
				CQ pos = CQ.U(Model.Position, new CQ(ZP.D(XQ.C(50096)), Model.Height, ZP.D(XQ.C(50100))));
				string name;
				int level = Model.Soul.Level;
				if (level != XQ.C(50104))
				{
					name = base.get_E().Texts.C(WQ.C(35617));
				}
				else
				{
					name = base.get_E().Texts.C(WQ.C(35588));
				}

				levelText.Create(pos, name);
			}
		}

		/// <summary>
		/// Applies an enchantment in two allowed states. The old enchantment is deactivated only
		/// when it differs and is not the constant value that G() uses for "none". The fading timer
		/// is set back to QM.MAX even when ench is unchanged, so recasting the same enchantment
		/// restarts its duration. H() then makes sure the GUI shows it.
		/// </summary>
		public void G(EEnchantment ench)
		{
			if ((int) State == XQ.C(50108) || (int) State == XQ.C(50112))
			{
				if (Enchantment != ench)
				{
					if ((int) Enchantment != XQ.C(50116))
					{
						oldEnchantmentDeactivated(Enchantment);
					}

					Enchantment = ench;
					onNewEnchantmentActivated(Enchantment);
				}

				EnchantmentFadingOutTimer.C = QM.MAX;

				H();
			}
		}
		
		/// <summary>
		/// Ends the current enchantment: it runs the deactivation side effects, hides the
		/// enchantment icon if a GUI exists, and stores the constant "none" value. C(step) calls
		/// this when the fading timer reaches its minimum, and K() calls it on destruction.
		/// </summary>
		public void G()
		{
			if ((int) Enchantment != XQ.C(50120))
			{
				oldEnchantmentDeactivated(Enchantment);
			}
			
			if (GUI != null)
			{
				GUI.LevelObjEnchantment.D();
			}
			
			Enchantment = (EEnchantment) XQ.C(50124);
			EnchantmentFadingOutTimer.C = QM.MAX;
		}

		/// <summary>
		/// Creates the GUI on first use, built from the base model, then shows the health bar. The
		/// enchantment icon is shown only when an enchantment is set.
		/// </summary>
		public void H()
		{
			if (GUI == null)
			{
				GUI = new WE(Battle, Game.World, base.Model);
			}
			GUI.HealthBar.Show();
			if ((int) Enchantment != XQ.C(50128))
			{
				GUI.LevelObjEnchantment.Show();
			}
		}
		
		/// <summary>
		/// Hides every GUI element and drops the reference. Later code must null-check GUI, and H()
		/// will build a new one.
		/// </summary>
		public void I()
		{
			if (GUI != null)
			{
				GUI.HealthBar.F();
				GUI.LevelObjEnchantment.D();
				GUI.SellButton.C();
				GUI.ReloadBar.F();
				GUI.ProductionBar.F();
				GUI.SlaveInCage.D();
				GUI = null;
			}
		}

		/// <summary>
		/// When the slaves cage holds more warriors than a constant, R() moves them all into
		/// CorpsesCage. The God.G loop is then bounded by CorpsesCage's count read after the move,
		/// so corpses already caged before count as well.
		/// </summary>
		protected void ReleaseSlaves()
		{
			if (SlavesCage.Warriors.Count > XQ.C(50132))
			{
				R();
				for (int i = XQ.C(50136); i < CorpsesCage.Warriors.Count; i += XQ.C(50140))
				{
					God.G(Model);
				}
			}
		}

		/// <summary>
		/// Switches the object to its destroyed state. G() runs before I() so the enchantment icon
		/// is hidden while the GUI still exists. The selectable node is removed from AllSelectables
		/// and then nulled, so a second call does not try to remove it again.
		/// </summary>
		public void K()
		{
			G();
			I();

			Model.EffectState = (V.EEffectState) XQ.C(50144);
			BuildingTimer.C = QM.MAX;
			State = (ELevelObjState) XQ.C(50148);
			G(Model);
			Battle.M(Model);

			if (Model.SelectableNode != null)
			{
				Game.World.AllSelectables.Remove(Model.SelectableNode);
			}

			Model.SelectableNode = null;

			ReleaseSlaves();
		}

		/// <summary>
		/// Empties both cages by calling C() until it returns null, unregistering each warrior with
		/// God. The loops rely on C() eventually returning null; if it did not, they would not end.
		/// </summary>
		public void L()
		{
			for (var cl = CorpsesCage.C(); cl != null; cl = CorpsesCage.C())
			{
				God.UnregisterOwned(cl.Warrior);
			}

			for (var cl = SlavesCage.C(); cl != null; cl = SlavesCage.C())
			{
				God.UnregisterOwned(cl.Warrior);
			}
		}

		/// <summary>
		/// Main damage path; it returns at once for a dead model. Each hit locks selling, reduces
		/// damage by the Armour effect when Enchantment is 0, rounds it to a whole number, clamps
		/// it to current health and lowers HealthNow. The hit also resets the shake strength read
		/// by UpdateShape and pushes the reload and production timers back. A fatal hit pays
		/// refunds, plays the destroy sound and calls K(). A non-fatal hit plays a damage sound
		/// whose volume scales with the incoming damage.
		/// </summary>
		public override void D(CQ dir, ZP damage)
		{
			if (Model.IsDead)
			{
				return;
			}

			LockSelling();

			var dmg = damage;
			var healthNow = Model.HealthNow;

			if (Enchantment == 0)
			{
				dmg = ZP.C(dmg, Game.SharedState.ItemManager.GetEnchantmentEffect((EEnchantment) XQ.C(50152), Global.Consts.Battle.Enchantments.Effect.Armour));
			}

			// Random rounding: the floored damage gets one of two constants added. Which one
			// depends on a ZP.H test between the leftover ZP.F(dmg, floored dmg) and
			// Global.NetRandom.GetValue. Using the synchronised NetRandom keeps this choice the
			// same wherever the battle is simulated.
			dmg = ZP.D(EQ.FloorToInt(dmg) + (!ZP.H(ZP.F(dmg, ZP.D(EQ.FloorToInt(dmg))), Global.NetRandom.GetValue(WQ.C(35650))) ? XQ.csv(50160) : XQ.csv(50156)));
			dmg = EQ.Min(dmg, healthNow);
			// Health is held at or above the constant, and because dmg was clamped at 350 the
			// statistics below never count more damage than the health that was present.
			healthNow = EQ.Max(ZP.D(XQ.csv(50164)), ZP.F(healthNow, dmg));
			Model.HealthNow = healthNow;

			var realDmg = EQ.RoundToInt(dmg);
			if (realDmg > XQ.C(50168))
			{
				Battle.G(realDmg);
			}

			if (Model.Side == Game.SharedState.Side)
			{
				II statistics = Battle.BattleStatistics;
				statistics.TotalPlayerBuildingDamage = ZP.E(statistics.TotalPlayerBuildingDamage, dmg);
			}

			// Resets the shake strength after every hit. UpdateShape then runs it down over
			// SingleShakeDuration.Default.
			DamageStrength = ZP.D(XQ.csv(50172));
			// The penalty grows with dmg relative to HealthMax and is scaled by
			// ProductivityPenaltyMult. Both timers are decremented by it, so a hit delays the next
			// shot and the next production cycle. Each timer is touched only when its current time
			// passes the ZP.H test.
			ZP productivityPenalty = ZP.C(ZP.D(ZP.E(Global.Consts.Battle.LevelObjs.ProductivityPenaltyDamageAdd, dmg), Model.HealthMax), Global.Consts.Battle.LevelObjs.ProductivityPenaltyMult);

			ZP curReloadTime = ReloadTime();
			if (ZP.H(curReloadTime, ZP.D(XQ.csv(50176))))
			{
				ReloadTimer.Decrement(productivityPenalty, curReloadTime);
			}
			ZP curProductionTime = ProductionTime();
			if (ZP.H(curProductionTime, ZP.D(XQ.csv(50180))))
			{
				ProductionTimer.Decrement(productivityPenalty, curProductionTime);
			}

			var isOrder = (int)Model.Side == XQ.C(50184);
			if (Model.IsDead)
			{
				// Destroy achievements are credited only when the destroyed object is not on the
				// local player's side.
				if (Model.Side != Game.SharedState.Side)
				{
					var prisonDestroyed = base.get_E().Achievements.C((EChaosAchievementType) XQ.C(50188));
					prisonDestroyed.Progress = prisonDestroyed.Progress + XQ.C(50192);

					var destroyPrison = base.get_E().Achievements.C((EChaosAchievementType) XQ.C(50196));
					destroyPrison.Progress = destroyPrison.Progress + XQ.C(50200);
				}

				God.D(Model);

				// Gold and metal amounts depend on type and Level. A zero amount skips both the
				// resource change and its flying text, and the text appears only when FI.C allows
				// that resource for the local side.
				int goldCost = Battle.ItemManager.C(Model.LevelObjType, Level);
				if (goldCost != 0)
				{
					God.C(goldCost);
					if (FI.C((EBattleResource) XQ.C(50204), Game.SharedState.Side))
					{
						M flyingGoldFunds = Game.World.FlyingResourcesTexts.Allocate();
						CQ position = Model.Position;
						flyingGoldFunds.Create(position, (EBattleResource) XQ.C(50208), goldCost);
					}
				}

				int refundMetalCost = Game.SharedState.ItemManager.D(Model.LevelObjType, Level);
				if (refundMetalCost != 0)
				{
					Battle.GameResourcesCurrent.Change((EBattleResource) XQ.C(50212), refundMetalCost);
					if (FI.C((EBattleResource) XQ.C(50216), Game.SharedState.Side))
					{
						M flyingMetalFunds = Game.World.FlyingResourcesTexts.Allocate();
						CQ position = Model.Position;
						flyingMetalFunds.Create(position, (EBattleResource) XQ.C(50220), refundMetalCost);
					}
				}

				// Play destroy sound
				AudioClip snd = !isOrder
					? Battle.m_sndChaosBuildingDestroyed
					: Battle.m_sndOrderBuildingDestroyed;
				Game.SoundPlayer.PlayOneShot(snd);

				// For one object type, each caged slave goes back to Battle.God with the side that
				// FJ.GetWarriorSide reports. This must happen before K(), because ReleaseSlaves
				// inside K() moves the slaves into CorpsesCage.
				if ((int) Model.LevelObjType == XQ.C(50224))
				{
					foreach (var cl in SlavesCage.Warriors)
					{
						ESide side = FJ.GetWarriorSide(cl.Warrior);
						Battle.God.D(cl.Warrior, side);
					}
				}

				K();
			}
			else
			{
				AudioClip cdsnd = !isOrder
					? Battle.m_sndChaosBuildingDamageList[Random.Range(XQ.C(50232), Battle.m_sndChaosBuildingDamageList.Length)]
					: Battle.m_sndOrderBuildingDamageList[Random.Range(XQ.C(50228), Battle.m_sndOrderBuildingDamageList.Length)];

				ZP damageVolume;

				// Volume uses the raw damage argument, not the armour-reduced dmg. Below
				// BuildingDamageForEffectsMin it uses the minimum volume, above
				// BuildingDamageForEffectsMax the maximum, and in between it interpolates linearly
				// across the two damage limits. The result is then scaled by MasterSoundVolume.
				if (ZP.E(damage, Global.Consts.Audio.Volume.BuildingDamageForEffectsMin))
				{
					damageVolume = Global.Consts.Audio.Volume.BuildingDamageEffectsMin;
				}
				else if (ZP.F(damage, Global.Consts.Audio.Volume.BuildingDamageForEffectsMax))
				{
					damageVolume = Global.Consts.Audio.Volume.BuildingDamageEffectsMax;
				}
				else
				{
					ZP volumeRange = ZP.F(Global.Consts.Audio.Volume.BuildingDamageEffectsMax, Global.Consts.Audio.Volume.BuildingDamageEffectsMin);
					ZP damageOverMin = ZP.F(damage, Global.Consts.Audio.Volume.BuildingDamageForEffectsMin);
					ZP damageRange = ZP.F(Global.Consts.Audio.Volume.BuildingDamageForEffectsMax, Global.Consts.Audio.Volume.BuildingDamageForEffectsMin);
					damageVolume = ZP.E(Global.Consts.Audio.Volume.BuildingDamageEffectsMin, ZP.D(ZP.C(volumeRange, damageOverMin), damageRange));
				}

				damageVolume = ZP.C(damageVolume, base.get_E().MasterSoundVolume);

				Battle.FrequentSoundsManager.C(cdsnd, damageVolume);

				// For one object type, a non-fatal hit restarts an unfinished ReloadTimer from
				// QM.MIN.
				if ((int) Model.LevelObjType == XQ.C(50236) && !ReloadTimer.D())
				{
					ReloadTimer.C = QM.MIN;
				}
			}
		}

		/// <summary>
		/// Time needed to revive prisoner in levelObj. It starts from the warrior's resurrect time,
		/// scales it by ResurrectTimeMult raised to the warrior's effective level offset, and then
		/// applies a factor that depends on the object's soul Level.
		/// </summary>
		public static ZP E(V levelObj, CL prisoner)
		{
			ZP reviveTimeMult = ZP.D(XQ.csv(50240)/(XQ.csv(50244) + XQ.csv(50248)*levelObj.Soul.Level));

			ZP unitHpRecoverTime = FJ.GetWarriorResurrectTime(prisoner.Warrior);
			int levelsGained = FJ.GetWarriorEffectiveLevel(prisoner.Level);

			ZP reviveTime =
				ZP.C(ZP.C(unitHpRecoverTime, EQ.Pow(Global.Consts.Battle.Warriors.LevelUp.ResurrectTimeMult, ZP.D(levelsGained - XQ.C(50252)))), reviveTimeMult);

			return reviveTime;
		}

		/// <summary>
		/// Length of one production cycle. The base comes from the type (or the revive time for the
		/// soul machine), falling back to a constant for other types. It is then slowed by damage
		/// through a lerp from DamageSlowDownMax driven by the health values, unless the HealthMax
		/// test picks a constant. DoubleEffort or Overwork on the soul then applies its time
		/// multiplier. It is recomputed each tick by UpdateProduction, so health and enchantment
		/// changes take effect at once.
		/// </summary>
		protected ZP ProductionTime()
		{
			ZP answer = ZP.D(XQ.csv(50256));

			ZP damageSlowDown;
			ZP enchantmentSpeedup;

			ELevelObj lmt = Model.LevelObjType;
			switch ((int) lmt - XQ.C(50260))
			{
				case 0:
				case 5:
					answer = !m_SlavesSuckingMassSoulMachine
						? Game.SharedState.ItemManager.GetBuildingProductionSpeed(Model.LevelObjType)
						: E(Model, Game.World.DeadWarriorSoulsManager.GetWarriorData(Model));
					break;
				case 1:
				case 2:
				case 6:
				case 7:
					answer = Game.SharedState.ItemManager.GetBuildingProductionSpeed(Model.LevelObjType);
					break;
			}
			
			damageSlowDown = !ZP.C(Model.HealthMax, ZP.D(XQ.csv(50264)))
				? EQ.Lerp(Global.Consts.Battle.LevelObjs.Production.DamageSlowDownMax, ZP.D(XQ.csv(50272)), ZP.D(Model.HealthNow, Model.HealthMax))
				: ZP.D(XQ.csv(50268));
			enchantmentSpeedup = ZP.D(XQ.csv(50276));
			EEnchantment ench = Model.Soul.Enchantment;
			if ((int) ench == XQ.C(50280))
			{
				enchantmentSpeedup =
					Game.SharedState.ItemManager.GetEnchantmentEffect(
						(EEnchantment) XQ.C(50288), Global.Consts.Battle.Enchantments.Effect.DoubleEffortTimeMult);
			}
			else if ((int) ench == XQ.C(50284))
			{
				enchantmentSpeedup =
					Game.SharedState.ItemManager.GetEnchantmentEffect(
						(EEnchantment) XQ.C(50292), Global.Consts.Battle.Enchantments.Effect.OverworkEffortTimeMult);
			}

			var productionTime = ZP.C(ZP.C(answer, damageSlowDown), enchantmentSpeedup);
			return productionTime;
		}

		/// <summary>
		/// Builds shot damage from GetBuildingDamageMin, its span to GetBuildingDamageMax and
		/// factor. DamageOperateTower passes Battle.GetDifficultyForSide as factor.
		/// </summary>
		protected ZP TowerDamage(ZP factor)
		{
			ZP minDamage = Battle.ItemManager.GetBuildingDamageMin(Model.LevelObjType);
			ZP maxDamage = Battle.ItemManager.GetBuildingDamageMax(Model.LevelObjType);

			ZP answer = ZP.E(minDamage, ZP.C(ZP.F(maxDamage, minDamage), factor));
			return answer;
		}

		/// <summary>
		/// Picks a target and fires one projectile. TargetingManager.C may update target first, and
		/// a building it returns is used as is. A soldier is dropped if it is dead or out of
		/// radius, and then the nearest enemy warrior within radius is looked up. If there is still
		/// neither, the nearest enemy building is tried, subject to the same radius check.
		/// Explosives enlarges the radius and the damage.
		/// </summary>
		protected W DamageOperateTower(W target)
		{
			ESide side = Model.Side;
			var oppositeSide = (ESide) ((int) side != XQ.C(50296) ? XQ.C(50304) : XQ.C(50300));

			var radius = Battle.ItemManager.GetBuildingFiringRange(Model.LevelObjType);
			if ((int) Enchantment == XQ.C(50308))
			{
				radius = ZP.C(radius, Game.SharedState.ItemManager.GetEnchantmentEffect((EEnchantment) XQ.C(50312), Global.Consts.Battle.Enchantments.Effect.ExplosivesRadiusMult));
			}

			Battle.TargetingManager.C(oppositeSide, radius, side, Model, ref target);
			V building = target as V;
			BC soldier = target as BC;
			if (building == null)
			{
				if (soldier != null)
				{
					CQ offset = CQ.T(soldier.Position, Model.Position);
					ZP distance = offset.G();
					if (ZP.H(distance, radius) || soldier.IsDead)
					{
						soldier = null;
					}
				}

				if (soldier == null)
				{
					soldier = God.World.Warriors.C(new BQ(Model.Position.x, Model.Position.y), radius, oppositeSide);
				}
			}

			if (soldier == null && building == null)
			{
				BQ position = BQ.D(Model.Position);
				building = God.World.LevelObjs.D(position, oppositeSide);
				if (building != null)
				{
					if (ZP.H(CQ.T(building.Position, Model.Position).G(), radius))
					{
						building = null;
					}
				}
			}

			// When something was found, target is replaced by it. A soldier is preferred to a
			// building, and only a soldier gets poison, and only from one tower type, scaled by
			// DamageMult to the power of Level minus a constant.
			if (soldier != null || building != null)
			{
				var targetMult = Model.DamageMult;
				var basicDamage = Battle.GetDifficultyForSide(Model.Side);

				ZP damage = ZP.C(TowerDamage(basicDamage), targetMult);
				if ((int) Enchantment == XQ.C(50316))
				{
					damage = ZP.C(damage, Game.SharedState.ItemManager.GetEnchantmentEffect((EEnchantment) XQ.C(50320), Global.Consts.Battle.Enchantments.Effect.ExplosivesDamageMult));
				}

				ZP poisonDamageProjectile = ZP.D(XQ.csv(50324));
				if (soldier != null)
				{
					if ((int) Model.LevelObjType == XQ.C(50328))
					{
						poisonDamageProjectile = ZP.C(Global.Consts.Battle.Warriors.PoisonPerDartDamage, EQ.Pow(Global.Consts.Battle.LevelObjs.LevelUp.DamageMult, ZP.D(Level - XQ.C(50332))));
					}

					target = soldier;
				}
				else
				{
					target = building;
				}

				Battle.ProjectilesManager.C(Model, target, damage, poisonDamageProjectile);

				// Sound
				var towerShootingSnd = Shooting();
				var maxVolume = ZP.C(base.get_E().MasterSoundVolume, Global.Consts.Audio.Volume.BuildingFireEffects);
				Battle.FrequentSoundsManager.C(towerShootingSnd, maxVolume);
			}

			return target;
		}

		/// <summary>
		/// Firing sound keyed by offset of the model type from a constant. Other types return null,
		/// and that null is passed to FrequentSoundsManager unchanged.
		/// </summary>
		private AudioClip Shooting()
		{
			switch ((int) Model.LevelObjType - XQ.C(50336))
			{
				case 0:
				case 3: return Battle.m_sndGuardTowerFire;
				case 4: return Battle.m_sndCannonTowerFire;
				case 5:
				case 8: return Battle.m_sndScoutTowerFire;
				case 9: return Battle.m_sndPoisonTowerFire;
				default: return null;
			}
		}

		/// <summary>
		/// Counts producers of one type whose production reaches a threshold. The production is
		/// worked out the same way as in GiveProduction, with the base combined with the number of
		/// dead-warrior souls and the level bonus taken from each producer's soul Level.
		/// GiveProduction uses this count to gate an achievement.
		/// </summary>
		protected int CountHighProducers()
		{
			var answer = XQ.C(50340);

			int souls = Game.World.DeadWarriorSoulsManager.Warriors.Count;
			ZP baseProduction = Game.SharedState.ItemManager.D((ELevelObj) XQ.C(50344));
			ZP linearProductionAdd = ZP.E(baseProduction, ZP.D(souls));

			foreach (var producer in Battle.Game.World.LevelObjs.C((ELevelObj) XQ.C(50348)))
			{
				var soulLevel = producer.Soul.Level;
				var production = EQ.RoundToInt(ZP.C(linearProductionAdd, ZP.E(ZP.D(XQ.csv(50352)), ZP.C(ZP.D(soulLevel - XQ.C(50356)), Global.Consts.Battle.LevelObjs.LevelUp.ProductionAdd))));
				if (production >= XQ.C(50360))
				{
					answer += XQ.C(50364);
				}
			}

			return answer;
		}

		/// <summary>
		/// Pays out one production cycle. The rounded amount is the level-1 base adjusted by
		/// ProductionAdd for each level above the base level. For one resource type it also calls
		/// Battle.M with the amount actually added.
		/// </summary>
		protected int GiveProduction(EBattleResource restype, ZP productionAtLevel1WithoutBonuses, int bonusBuildingLevel)
		{
			var production = EQ.RoundToInt(ZP.C(productionAtLevel1WithoutBonuses, ZP.E(ZP.D(XQ.csv(50368)), ZP.C(ZP.D(bonusBuildingLevel - XQ.C(50372)), Global.Consts.Battle.LevelObjs.LevelUp.ProductionAdd))));
			// realProduction is the amount Change reports as added, which can differ from the amount
			// asked for. Statistics, the achievement and the floating text all use it.
			var realProduction = EQ.RoundToInt(ZP.D(Battle.GameResourcesCurrent.Change(restype, production)));

			if ((int) restype == XQ.C(50376))
			{
				Battle.M(ZP.D(realProduction));
			}

			if (restype == 0 && production >= XQ.C(50380))
			{
				var producers = CountHighProducers();
				if (producers >= XQ.C(50384))
				{
					var ach = base.get_E().Achievements.C((EChaosAchievementType) XQ.C(50388));
					ach.Progress = ach.Progress + XQ.C(50392);
				}
			}

			if (FI.C(restype, base.get_E().Side))
			{
				M flyText = Battle.Game.World.FlyingResourcesTexts.Allocate();
				CQ dir = CQ.U(Model.Position, new CQ(ZP.D(XQ.C(50396)), ZP.D(XQ.C(50400)), ZP.C(Model.Height, Global.Consts.UI.FlyingResourcesText.InitialLevelObjHeightMult)));
				flyText.Create(dir, restype, realProduction);
			}

			return realProduction;
		}

		/// <summary>
		/// Passes the warrior to God.C with this model and then registers it as owned by God.
		/// </summary>
		protected void HealSoul(EWarrior injured)
		{
			God.C(Model, injured, XQ.C(50404) != 0);
			God.RegisterOwned(injured);
		}

		/// <summary>
		/// Gives experience to every caged slave. A slave gains at most one level per call, because
		/// the test is an if, not a loop, and the leftover carries over. For example, 90 of 100
		/// plus 30 becomes 20 at the next level. A slave that reaches LevelCap moves to CorpsesCage
		/// and gets a new Home. The break ends the foreach right after Remove has changed the
		/// collection it is enumerating.
		/// </summary>
		protected void HealPrisonedSlaves(ZP experience)
		{
			foreach (var prisoner in SlavesCage.Warriors)
			{
				prisoner.ExperienceNow += EQ.RoundToInt(experience);

				if (prisoner.ExperienceNow > prisoner.ExperienceMax)
				{
					prisoner.ExperienceNow -= prisoner.ExperienceMax;
					prisoner.Level += XQ.C(50408);
					prisoner.ExperienceMax = FJ.GetWarriorLevelUpExperience(prisoner.Warrior, prisoner.Level - XQ.C(50412));
					
					if (prisoner.Level == Global.Consts.Battle.Warriors.LevelCap)
					{
						CorpsesCage.C(prisoner);
						SlavesCage.Warriors.Remove(prisoner);
						var home = Battle.Game.World.LevelObjs.FirstOfType((ELevelObj) XQ.C(50416));
						prisoner.Home = home;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Counts the alive level objects of one side. ProductionMisc uses the count to scale one
		/// resource type.
		/// </summary>
		protected int CountActiveLevelObjs()
		{
			int count = XQ.C(50420);
			var objs = Game.World.LevelObjs.C((ESide) XQ.C(50424));
			foreach (var obj in objs)
			{
				if (obj.IsAlive)
				{
					count += XQ.C(50428);
				}
			}

			return count;
		}

		/// <summary>
		/// Pays out the resource that belongs to this type, keyed by offset from a constant. Case 6
		/// adds the dead-warrior soul count to the base, and case 2 adds the count of active level
		/// objects. Types without a case produce nothing.
		/// </summary>
		protected void ProductionMisc()
		{
			var productionMult = Game.SharedState.ItemManager.D(Model.LevelObjType);
			switch ((int) Model.LevelObjType - XQ.C(50432))
			{
				case 5:
				{
					GiveProduction((EBattleResource) XQ.C(50436), productionMult, Model.Soul.Level);
					break;
				}
				case 6:
				{
					var souls = Game.World.DeadWarriorSoulsManager.Warriors.Count;
					GiveProduction((EBattleResource) XQ.C(50440), ZP.E(productionMult, ZP.D(souls)), Model.Soul.Level);
					break;
				}
				case 7:
				{
					GiveProduction((EBattleResource) XQ.C(50444), productionMult, Model.Soul.Level);
					break;
				}
				case 0:
				{
					GiveProduction((EBattleResource) XQ.C(50448), productionMult, Model.Soul.Level);
					break;
				}
				case 1:
				{
					GiveProduction((EBattleResource) XQ.C(50452), productionMult, Model.Soul.Level);
					break;
				}
				case 2:
				{
					var activeObjs = CountActiveLevelObjs();
					GiveProduction((EBattleResource) XQ.C(50456), ZP.E(productionMult, ZP.D(activeObjs)), Model.Soul.Level);
					break;
				}
			}
		}

		protected void OnProduce(ZP regen, ZP step)
		{
			// Raises health by an amount built from step, regen and HealthMax, capped at
			// HealthMax, so the regen rate is a share of maximum health.
			Model.HealthNow = EQ.Min(ZP.E(Model.HealthNow, ZP.C(ZP.C(step, regen), Model.HealthMax)), Model.HealthMax);
		}

		public void F(ZP value)
		{
			if (GUI != null)
			{
				GUI.C(value);
			}
		}

		/// <summary>
		/// Forgets the selected target when that object is removed, so ShootingAbility does not aim
		/// at it later.
		/// </summary>
		public void F(V removedObj)
		{
			if (SelectedTargetModel == removedObj)
			{
				SelectedTargetModel = null;
			}
		}

		/// <summary>
		/// One torture cycle on the prisoner taken from SlavesCage.C(). UpdateProduction calls it
		/// only when the cage count passes its test. It reads GUI.SlaveInCage without a null check,
		/// so a GUI must exist. Damage is a random share between SlavesCageMin and SlavesCageMax,
		/// based on the prisoner's HealthMax, the cycle delay and DamageMult, plus poison for that
		/// delay. It is rounded the same way as D and capped at the prisoner's current health.
		/// </summary>
		protected void PrisonersTorturing()
		{
			ZP torturingDelay = Global.Consts.Battle.LevelObjs.Weapons.SlavesCageTortureDelay;
			if ((int) Enchantment == XQ.C(50460))
			{
				// Overwork makes the delay longer or shorter by OverworkReloadMult, and attack and
				// poison both scale with this delay.
				torturingDelay = ZP.C(torturingDelay, Game.SharedState.ItemManager.GetEnchantmentEffect((EEnchantment) XQ.C(50464), Global.Consts.Battle.Enchantments.Effect.OverworkReloadMult));
			}

			var firstPrisoner = SlavesCage.C();
			var damageFactor = EQ.Lerp(Global.Consts.Battle.LevelObjs.Weapons.Damage.SlavesCageMin, Global.Consts.Battle.LevelObjs.Weapons.Damage.SlavesCageMax, Global.NetRandom.GetValue(WQ.C(35709)));
			var attackTimed = ZP.C(ZP.C(damageFactor, firstPrisoner.HealthMax), torturingDelay);
			attackTimed = ZP.C(attackTimed, Model.DamageMult);

			var poisonTimed = ZP.C(firstPrisoner.PoisonDamage, torturingDelay);

			var hpDamage = ZP.E(attackTimed, poisonTimed);
			hpDamage = ZP.D(EQ.FloorToInt(hpDamage) + (!ZP.H(ZP.F(hpDamage, ZP.D(EQ.FloorToInt(hpDamage))), Global.NetRandom.GetValue(WQ.C(35772))) ? XQ.csv(50472) : XQ.csv(50468)));
			hpDamage = EQ.Min(hpDamage, firstPrisoner.HealthNow);
			firstPrisoner.HealthNow = ZP.F(firstPrisoner.HealthNow, hpDamage);
			
			// Summoned prisoners take extra damage on top, based on the prisoner's HealthMax.
			if (firstPrisoner.Summoned)
			{
				var summonedLoss = EQ.Min(ZP.C(ZP.C(Global.Consts.Battle.Spells.Effect.DuplicateHeathLoss, firstPrisoner.HealthMax), torturingDelay), firstPrisoner.HealthNow);
				firstPrisoner.HealthNow = ZP.F(firstPrisoner.HealthNow, summonedLoss);
				hpDamage = ZP.E(hpDamage, summonedLoss);
			}

			var realDmg = EQ.RoundToInt(hpDamage);
			if (realDmg > XQ.C(50476))
			{
				if (Model.Side == Game.SharedState.Side)
				{
					Game.SharedState.DamageDoneByPlayerBuildings += realDmg;
				}

				God.C(firstPrisoner.Warrior, ZP.D(realDmg));
			}

			// A prisoner for which get_C() is true goes back into the cage and produces
			// rage-scaled resource output for the mana achievement. Otherwise the prisoner is
			// treated as killed. Statistics, achievements, gold for prisoners that were not
			// summoned, the soul record and the return to Battle.God all happen there, and the
			// cage GUI and ReloadTimer are reset.
			if (firstPrisoner.get_C())
			{
				SlavesCage.C(firstPrisoner);
				GUI.SlaveInCage.Health = ZP.D(firstPrisoner.HealthNow, firstPrisoner.HealthMax);

				var extraRespect = ZP.C(Battle.ItemManager.D((ELevelObj) XQ.C(50480)), Global.Consts.Battle.LevelObjs.Production.Rage.SlavesCageWithPrisonerMult);
				var resp = GiveProduction((EBattleResource) XQ.C(50484), extraRespect, Model.Soul.Level);

				var manaAchievement = base.get_E().Achievements.C((EChaosAchievementType) XQ.C(50488));
				manaAchievement.Progress = manaAchievement.Progress + resp;
			}
			else
			{
				Battle.BattleStatistics.P += XQ.C(50492);
				if ((int) firstPrisoner.Warrior == XQ.C(50496) && firstPrisoner.Level == Global.Consts.Battle.Warriors.LevelCap)
				{
					var warriorAchievement = base.get_E().Achievements.C((EChaosAchievementType) XQ.C(50500));
					warriorAchievement.Progress = warriorAchievement.Progress + XQ.C(50504);
				}

				firstPrisoner.PoisonDamage = ZP.D(XQ.C(50508));
				if (!firstPrisoner.Summoned)
				{
					var droppedGold = EQ.RoundToInt(ZP.C(ZP.D(Battle.ItemManager.GetChaosFoodOnKill(firstPrisoner.Warrior)), FJ.GetWarriorDeathRewardMult(firstPrisoner.Level)));
					if (droppedGold != 0)
					{
						Battle.GameResourcesCurrent.Change((EBattleResource) XQ.C(50512), droppedGold);
						if (FI.C((EBattleResource) XQ.C(50516), Game.SharedState.Side))
						{
							M flyText = Game.World.FlyingResourcesTexts.Allocate();
							CQ dir = Model.Position;
							flyText.Create(dir, (EBattleResource) XQ.C(50520), droppedGold);
						}
					}
				}

				if (firstPrisoner.Home != null)
				{
					God.UnregisterOwned(firstPrisoner.Warrior);
				}

				GUI.SlaveInCage.D();
				ReloadTimer.C = QM.MIN;

				Battle.OnWarriorKilledBy(firstPrisoner.Warrior);
				Game.World.DeadWarriorSoulsManager.C(Model.Position, firstPrisoner, null);
				ESide warriorSide = FJ.GetWarriorSide(firstPrisoner.Warrior);
				Battle.God.D(firstPrisoner.Warrior, warriorSide);
				Battle.L(Model);
			}
		}

		/// <summary>
		/// Called on every hit from D. It restarts m_SellTimer and disables the sell button until
		/// UpdateSellTimer unlocks it.
		/// </summary>
		protected void LockSelling()
		{
			m_SellTimer.C = QM.MIN;
			if (GUI != null)
			{
				GUI.SellButton.Enabled = XQ.C(50524) != 0;
			}
		}

		protected void UnlockSelling()
		{
			m_SellTimer.C = QM.MAX;
			if (GUI != null)
			{
				GUI.SellButton.Enabled = XQ.C(50528) != 0;
			}
		}

		/// <summary>
		/// Per-tick update. While an enchantment is set, its fading timer runs down over the
		/// enchantment duration. The icon alpha drops once the remaining time falls below
		/// FadeOutTime, and G() clears the enchantment when the timer hits its minimum. The State
		/// branch follows, and UpdateShape always runs last.
		/// </summary>
		public override void C(ZP step)
		{
			if ((int) Enchantment != XQ.C(50532))
			{
				ZP duration = Game.SharedState.ItemManager.GetEnchantmentDuration(Enchantment);
				EnchantmentFadingOutTimer.Decrement(step, duration);
				if (EnchantmentFadingOutTimer.IsAtMin())
				{
					G();
				}
				else
				{
					var remaining = ZP.C(duration, EnchantmentFadingOutTimer.C);
					if (ZP.G(remaining, Global.Consts.UI.Enchantment.FadeOutTime))
					{
						var alpha = ZP.D(remaining, Global.Consts.UI.Enchantment.FadeOutTime);
						if (GUI != null)
						{
							GUI.LevelObjEnchantment.C(alpha);
						}
					}
				}
			}

			switch ((int) State - XQ.C(50536))
			{
				case 0:
				{
					// Building branch. Progress per tick is step divided by BuildTime, sped up by
					// DoubleEffort or Overwork, and Overwork also costs health. Health rises by
					// the growth in a build-progress value scaled between SpawnHealthMult and full
					// health, with progress measured up to jumpStart. When the timer finishes, the
					// object switches state and registers with TargetingManager. The completion
					// sound plays once, as soon as elapsed time reaches RaiseToTime.
					ZP jumpStart = ZP.F(ZP.D(XQ.csv(50540)), ZP.D(Global.Consts.Battle.LevelObjs.Spawning.JumpToTime, BuildTime));
					ZP progressBefore = EQ.InverseLerp(ZP.D(XQ.C(50544)), jumpStart, BuildingTimer.C);
					ZP progress = ZP.D(step, BuildTime);
					if ((int) Enchantment == XQ.C(50548))
					{
						progress = ZP.C(progress, Game.SharedState.ItemManager.GetEnchantmentEffect((EEnchantment) XQ.C(50552), Global.Consts.Battle.Enchantments.Effect.DoubleEffortConstructionSpeedMult));
					}
					if ((int) Enchantment == XQ.C(50556))
					{
						progress = ZP.C(progress, Game.SharedState.ItemManager.GetEnchantmentEffect((EEnchantment) XQ.C(50560), Global.Consts.Battle.Enchantments.Effect.OverworkConstructionSpeedMult));
						OverworkDamage(step);
					}
					BuildingTimer.C(progress);
					ZP progressAfter = EQ.InverseLerp(ZP.D(XQ.C(50564)), jumpStart, BuildingTimer.C);
					G(Model);
					ZP healthMax = Game.SharedState.ItemManager.GetLevelObjHealth(Model.LevelObjType);
					progressBefore = ZP.C(ZP.C(healthMax, ZP.F(ZP.D(XQ.csv(50568)), Global.Consts.Battle.LevelObjs.SpawnHealthMult)), progressBefore);
					progressAfter = ZP.C(ZP.C(healthMax, ZP.F(ZP.D(XQ.csv(50572)), Global.Consts.Battle.LevelObjs.SpawnHealthMult)), progressAfter);
					// On the first tick, when progressBefore passes its test, health is set to the
					// spawn share of full health before the growth is added.
					if (ZP.C(progressBefore, ZP.D(XQ.csv(50576))))
					{
						Model.HealthNow = ZP.C(healthMax, Global.Consts.Battle.LevelObjs.SpawnHealthMult);
					}

					var levelObj = Model;
					levelObj.HealthNow = ZP.E(levelObj.HealthNow, ZP.F(progressAfter, progressBefore));
					if (BuildingTimer.D())
					{
						State = (ELevelObjState) XQ.C(50580);
						PlayedBuildingCompleteSound = XQ.C(50584) != 0;

						if (Battle.SelectingEnabled)
						{
							Battle.AB();
						}

						Battle.TargetingManager.J(Model);
						Battle.TargetingManager.I(Model);
					}

					if (!PlayedBuildingCompleteSound)
					{
						var elapsed = ZP.C(BuildTime, BuildingTimer.InvValue);
						if (ZP.E(elapsed, Global.Consts.Battle.LevelObjs.Spawning.RaiseToTime))
						{
							ESide side = base.Model.Side;
							AudioClip sndBuildComplete = ((int) side != XQ.C(50588))
								? Battle.m_sndChaosBuildingComplete
								: Battle.m_sndOrderBuildingComplete;
							Game.SoundPlayer.PlayOneShot(sndBuildComplete);

							PlayedBuildingCompleteSound = XQ.C(50592) != 0;
						}
					}
					break;
				}
				case 1:
				{
					// Working branch. The sell lockout is updated before production and shooting,
					// and health regeneration runs after them in the same tick.
					UpdateSellTimer(step);
					UpdateProduction(step);
					ShootingAbility(step);
					CurrentHealthRegen(step);
					I(step);
					break;
				}
				case 2:
				{
					// Collapse lasts BuildTime times CollapseMult. At the minimum God.E(Model)
					// removes the object and the GUI is torn down. Until then the model's Z and XY
					// scale move toward CollapsedScaleUp and CollapsedScaleSides.
					ZP collapseTime = ZP.C(BuildTime, Global.Consts.Battle.LevelObjs.CollapseMult);
					BuildingTimer.Decrement(step, collapseTime);
					if (BuildingTimer.IsAtMin())
					{
						God.E(Model);
						if (GUI != null)
						{
							I();
						}
					}
					else
					{
                            Model.ScaleZ = EQ.Lerp(ZP.D(XQ.csv(50596)), Global.Consts.Battle.LevelObjs.CollapsedScaleUp, ZP.F(ZP.D(XQ.csv(50600)), BuildingTimer.C));
                            Model.ScaleXY = EQ.Lerp(ZP.D(XQ.csv(50604)), Global.Consts.Battle.LevelObjs.CollapsedScaleSides, ZP.F(ZP.D(XQ.csv(50608)), BuildingTimer.C));
					}
					break;
				}
			}

			UpdateShape(step);
		}

		/// <summary>
		/// True when any alive warrior of one side has this model as its soul's Home.
		/// </summary>
		protected bool InOrder()
		{
			var warriors = Battle.Game.World.Warriors.C((ESide) XQ.C(50612));
			foreach (var warrior in warriors)
			{
				if (warrior.IsAlive && warrior.Soul.Home == Model)
				{
					return XQ.C(50616) != 0;
				}
			}

			return XQ.C(50620) != 0;
		}

		/// <summary>
		/// Sets the model's collapse ratio while collapsing. Otherwise it runs DamageStrength down
		/// by step over SingleShakeDuration.Default and feeds it, capped, into Model.Damage.
		/// </summary>
		protected void UpdateShape(ZP step)
		{
			if ((int) State == XQ.C(50624))
			{
				ZP collapseTime = ZP.C(BuildTime, Global.Consts.Battle.LevelObjs.CollapseMult);
				ZP destroyingTime = ZP.C(BuildingTimer.InvValue, collapseTime);
				ZP ratio = !ZP.F(destroyingTime, collapseTime) ? ZP.D(destroyingTime, collapseTime) : ZP.D(XQ.csv(50628));
				Model.Collapse = ratio;
			}
			else if (ZP.H(DamageStrength, ZP.D(XQ.csv(50632))))
			{
				DamageStrength = EQ.Max(ZP.D(XQ.csv(50636)), ZP.F(DamageStrength, ZP.D(step, Global.Consts.Battle.LevelObjs.Damage.SingleShakeDuration.Default)));
				Model.Damage = EQ.Min(DamageStrength, ZP.D(XQ.csv(50640)));
			}
			else
			{
				Model.Damage = ZP.D(XQ.csv(50644));
			}
		}

		/// <summary>
		/// Applies each active health effect. Repair and PatchUp use separate rates for one special
		/// type, and Overwork drains health. The tests are separate ifs, but only the one matching
		/// the single Enchantment value takes effect.
		/// </summary>
		protected void CurrentHealthRegen(ZP step)
		{
			if ((int) Enchantment == XQ.C(50648))
			{
				var askedHealthRegen = ((int) Model.LevelObjType != XQ.C(50652))
					? Global.Consts.Battle.Enchantments.Effect.RepairNormal
					: Global.Consts.Battle.Enchantments.Effect.RepairCastle;
				var lossRegen = Game.SharedState.ItemManager.GetEnchantmentEffect((EEnchantment) XQ.C(50656), askedHealthRegen);
				OnProduce(lossRegen, step);
			}

			if ((int) Enchantment == XQ.C(50660))
			{
				var askedHealthRegen = ((int) Model.LevelObjType != XQ.C(50664))
					? Global.Consts.Battle.Enchantments.Effect.PatchUpNormal
					: Global.Consts.Battle.Enchantments.Effect.PatchUpMainCamp;
				var regen = Game.SharedState.ItemManager.GetEnchantmentEffect((EEnchantment) XQ.C(50668), askedHealthRegen);
				OnProduce(regen, step);
			}
			
			if ((int) Enchantment == XQ.C(50672))
			{
				OverworkDamage(step);
			}
		}

		/// <summary>
		/// Effective reload time: m_Reload slowed by damage through the same health lerp as
		/// ProductionTime, using DamageSlowDownReloadMax. Overwork applies its multiplier from
		/// Global.Consts directly, while DoubleEffort goes through GetEnchantmentEffect.
		/// </summary>
		protected ZP ReloadTime()
		{
			ZP damageSlowDown = !ZP.C(Model.HealthMax, ZP.D(XQ.csv(50688)))
				? EQ.Lerp(Global.Consts.Battle.LevelObjs.Weapons.DamageSlowDownReloadMax, ZP.D(XQ.csv(50696)), ZP.D(Model.HealthNow, Model.HealthMax))
				: ZP.D(XQ.csv(50692));
			var reloadTimeRow = ZP.C(m_Reload, damageSlowDown);
			if ((int) Enchantment == XQ.C(50700))
			{
				reloadTimeRow = ZP.C(reloadTimeRow, Global.Consts.Battle.Enchantments.Effect.OverworkReloadMult);
			}

			if ((int) Enchantment == XQ.C(50704))
			{
				reloadTimeRow = ZP.C(reloadTimeRow, Game.SharedState.ItemManager.GetEnchantmentEffect((EEnchantment) XQ.C(50708), Global.Consts.Battle.Enchantments.Effect.DoubleEffortReloadMult));
			}
			return reloadTimeRow;
		}

		/// <summary>
		/// Weapon cycle for objects whose m_Reload passes its test, outside one excluded state.
		/// ReloadTimer fills over ReloadTime(). Once it is full, AttackingTimer cycles over
		/// AimingTimeMax, and a shot is attempted only on the tick the cycle wraps. A shot resets
		/// both timers. A miss restores the normal reload and ends any burst.
		/// </summary>
		protected void ShootingAbility(ZP step)
		{
			if (ZP.H(m_Reload, ZP.D(XQ.csv(50712))) && (int) State != XQ.C(50716))
			{
				var reloadTimeRow = ReloadTime();
				ReloadTimer.Increment(step, reloadTimeRow);
				if (ReloadTimer.D())
				{
					if (AttackingTimer.IncrementCycled(step, Global.Consts.Battle.LevelObjs.Weapons.AimingTimeMax))
					{
						if (SelectedTargetModel != null)
						{
							ReloadTimer.C = ZP.D(XQ.csv(50720));
							AttackingTimer.C = QM.MAX;
						}

						SelectedTargetModel = DamageOperateTower(SelectedTargetModel);
						if (SelectedTargetModel != null)
						{
							ReloadTimer.C = ZP.D(XQ.csv(50724));
							AttackingTimer.C = QM.MAX;
							SelectedTargetModel = null;
							if ((int) Model.LevelObjType == XQ.C(50728))
							{
								// The rapid tower fires bursts whose length grows with Level. The
								// counter advances modulo burstLength, and each time it lands on
								// zero the normal reload applies between bursts. Any other value
								// gives RapidReload.
								var burstLength = Level + XQ.C(50732);
								m_SoulCounterRapid = (m_SoulCounterRapid + XQ.C(50736))%burstLength;

								m_Reload = m_SoulCounterRapid != 0
									? Global.Consts.Battle.LevelObjs.Weapons.ReloadTime.RapidReload
									: Game.SharedState.ItemManager.GetBuildingReloadTime(Model.LevelObjType);
							}
						}
						else
						{
							m_Reload = Game.SharedState.ItemManager.GetBuildingReloadTime(Model.LevelObjType);
							m_SoulCounterRapid = XQ.C(50740);
						}
					}

					if (GUI != null)
					{
						GUI.ReloadBar.F();
					}
				}

				if (!ReloadTimer.D() && GUI != null)
				{
					// While reloading, the bar's opacity comes from the reload time still left, so
					// the bar fades as the reload nears its end.
					var reloadRemaining = ZP.C(ZP.F(ZP.D(XQ.csv(50744)), ReloadTimer.C), m_Reload);
					ZP guiReloadOpacity = !ZP.G(reloadRemaining, Global.Consts.UI.ReloadWeaponsBar.FadeOutTime)
						? ZP.D(XQ.csv(50748))
						: ZP.D(reloadRemaining, Global.Consts.UI.ReloadWeaponsBar.FadeOutTime);
					GUI.ReloadBar.Show();
					GUI.ReloadBar.FrontAlpha = ZP.C(Global.Consts.UI.ReloadWeaponsBar.FrontAlpha, guiReloadOpacity);
					GUI.ReloadBar.BackAlpha = ZP.C(Global.Consts.UI.ReloadWeaponsBar.BackAlpha, guiReloadOpacity);
					GUI.ReloadBar.Progress = ReloadTimer.C;
				}
			}
		}

		/// <summary>
		/// Only two object types can resurrect; every other type returns the other constant.
		/// </summary>
		public bool IsAbleToResurrect()
		{
			var levelObjType = Model.LevelObjType;

			if ((int) levelObjType == XQ.C(50752) || (int) levelObjType == XQ.C(50756))
			{
				return XQ.C(50760) != 0;
			}
			return XQ.C(50764) != 0;
		}

		/// <summary>
		/// Production runs when the cached cycle length passes its test or the soul-machine flag is
		/// set, outside one excluded state. When the cycle wraps, exactly one payout path runs:
		/// soul extraction, prisoner torture for one type with caged slaves, or the regular
		/// ProductionMisc. The progress bar is shown only to the local side.
		/// </summary>
		protected void UpdateProduction(ZP step)
		{
			if (ZP.H(m_SoulMassOverworkHpPerSec, ZP.D(XQ.csv(50788))) || m_SlavesSuckingMassSoulMachine)
			{
				if ((int) State != XQ.C(50792))
				{
					m_SoulMassOverworkHpPerSec = ProductionTime();
					if (ProductionTimer.IncrementCycled(step, m_SoulMassOverworkHpPerSec))
					{
						if (m_SlavesSuckingMassSoulMachine)
						{
							Game.World.DeadWarriorSoulsManager.D(Model);
							E(XQ.C(50796) != 0);
						}
						else if ((int) Model.LevelObjType == XQ.C(50800) && SlavesCage.Warriors.Count > XQ.C(50804))
						{
							PrisonersTorturing();
						}
						else
						{
							ProductionMisc();
							E(XQ.C(50808) != 0);
						}
					}

					if (Model.Side == Game.SharedState.Side && ZP.H(m_SoulMassOverworkHpPerSec, ZP.D(XQ.csv(50812))) && GUI != null)
					{
						GUI.ProductionBar.Show();
						GUI.ProductionBar.Progress = ProductionTimer.C;
					}
				}
			}
		}

		/// <summary>
		/// While the sell lockout is running, it advances by step over NoSellAfterHitTime and calls
		/// UnlockSelling on the tick it finishes.
		/// </summary>
		protected void UpdateSellTimer(ZP step)
		{
			if (!m_SellTimer.D())
			{
				m_SellTimer.Increment(step, Global.Consts.Battle.LevelObjs.NoSellAfterHitTime);
				if (m_SellTimer.D())
				{
					UnlockSelling();
				}
			}
		}
		
		/// <summary>
		/// Overwork drains health in proportion to HealthMax and step. When the ZP.F test between
		/// dmg and hp holds, the loss goes through D, which can destroy the object and credits an
		/// achievement. Otherwise health is lowered directly, which skips armour, the sell lock,
		/// the shake effect and the sounds.
		/// </summary>
		private void OverworkDamage(ZP step)
		{
			var hp = Model.HealthNow;
			if (ZP.H(hp, ZP.D(XQ.csv(50816))))
			{
				ZP dmg = ZP.C(ZP.C(Global.Consts.Battle.Enchantments.Effect.OverworkDamageMult, Model.HealthMax), step);
				if (ZP.F(dmg, hp))
				{
					var overworkAchievement = base.get_E().Achievements.C((EChaosAchievementType) XQ.C(50820));
					overworkAchievement.Progress = overworkAchievement.Progress + XQ.C(50824);
					D(Model.Position, dmg);
				}
				else
				{
					Model.HealthNow = ZP.F(hp, dmg);
				}
			}
		}

		/// <summary>
		/// Moves every slave into CorpsesCage, relying on SlavesCage.C() to shrink Warriors.Count
		/// so the loop ends.
		/// </summary>
		public void R()
		{
			while (SlavesCage.Warriors.Count > XQ.C(50828))
			{
				var slave = SlavesCage.C();
				CorpsesCage.C(slave);
			}
		}

		/// <summary>
		/// Refreshes levelObj's stats and spawn animation. For a nonzero side and type, HealthMax
		/// and DamageMult grow by their LevelUp multipliers raised to the soul Level offset. Type 0
		/// gets a fixed height and scale. Other types animate by elapsed build time: raising until
		/// RaiseToTime, a sine jump of JumpHeight until JumpToTime, then a damped bounce in ScaleZ.
		/// Level scale is applied last to both scales.
		/// </summary>
		public void G(V levelObj)
		{
			QM buildingTimer = levelObj.Soul.BuildingTimer;
			ELevelObj levelObjType = levelObj.LevelObjType;
			ESide side = levelObj.Side;
			ZP noHealth = ZP.D(XQ.csv(50832));
			ZP healthMax = Game.SharedState.ItemManager.GetLevelObjHealth(levelObjType);
			if (side != 0 && levelObjType != 0)
			{
				if (ZP.C(healthMax, noHealth))
				{
					// Logs an error when the ItemManager health passes the test against noHealth,
					// then carries on with that value.
					Debug.LogError(WQ.C(35835));
				}

				levelObj.HealthMax = ZP.C(healthMax, EQ.Pow(Global.Consts.Battle.LevelObjs.LevelUp.HealthMaxMult, ZP.D(levelObj.Soul.Level - XQ.C(50836))));
				levelObj.DamageMult = EQ.Pow(Global.Consts.Battle.LevelObjs.LevelUp.DamageMult, ZP.D(levelObj.Soul.Level - XQ.C(50840)));
			}

			if (levelObjType == 0)
			{
                levelObj.Position = new CQ(levelObj.Position.x, levelObj.Position.y, Global.Consts.Battle.OtherObjects.BuildingPlace.PosZ);
				levelObj.Scale = Global.Consts.Battle.OtherObjects.BuildingPlace.Scale;
			}
			else
			{
				KL soul = levelObj.Soul;
				ZP buildTime = soul.BuildTime;
				ZP elapsed = ZP.C(buildTime, buildingTimer.InvValue);
				ZP height = ZP.D(XQ.csv(50844));
				if (ZP.H(elapsed, Global.Consts.Battle.LevelObjs.Spawning.RaiseToTime))
				{
					var raising = new QM(ZP.F(ZP.D(XQ.csv(50848)), ZP.D(ZP.F(elapsed, Global.Consts.Battle.LevelObjs.Spawning.RaiseToTime), ZP.F(buildTime, Global.Consts.Battle.LevelObjs.Spawning.RaiseToTime))));
					height = raising.BlendFromTo(ZP.C(ZP.C(levelObj.Height, Global.Consts.Battle.LevelObjs.Spawning.RaiseScaleUpMult), ZP.D(XQ.csv(50852))), ZP.D(XQ.csv(50856)));
                    levelObj.ScaleZ = Global.Consts.Battle.LevelObjs.Spawning.RaiseScaleUpMult;
                    levelObj.ScaleXY = Global.Consts.Battle.LevelObjs.Spawning.RaiseScaleSidesMult;
				}
				else if (ZP.H(elapsed, Global.Consts.Battle.LevelObjs.Spawning.JumpToTime))
				{
					var jumping = new QM(ZP.F(ZP.D(XQ.csv(50860)), ZP.D(ZP.F(elapsed, Global.Consts.Battle.LevelObjs.Spawning.JumpToTime), ZP.F(Global.Consts.Battle.LevelObjs.Spawning.RaiseToTime, Global.Consts.Battle.LevelObjs.Spawning.JumpToTime))));
					height = ZP.C(Global.Consts.Battle.LevelObjs.Spawning.JumpHeight, EQ.Sin(ZP.C(jumping.C, EQ.PI)));
                    levelObj.ScaleZ = jumping.BlendFromTo(Global.Consts.Battle.LevelObjs.Spawning.RaiseScaleUpMult, ZP.D(XQ.csv(50864)));
                    levelObj.ScaleXY = jumping.BlendFromTo(Global.Consts.Battle.LevelObjs.Spawning.RaiseScaleSidesMult, ZP.D(XQ.csv(50868)));
				}
				else
				{
					var bouncing = new QM(ZP.F(ZP.D(XQ.csv(50872)), ZP.D(elapsed, Global.Consts.Battle.LevelObjs.Spawning.JumpToTime)));
					ZP bounceSq = ZP.C(bouncing.InvValue, bouncing.InvValue);
					var bounceWave = new QM(ZP.F(ZP.F(ZP.D(XQ.csv(50876)), ZP.C(bounceSq, ZP.D(XQ.csv(50880)))), ZP.C(bouncing.InvValue, ZP.D(XQ.csv(50884)))));
					var bounceDamping = new QM(ZP.E(ZP.C(bounceSq, ZP.D(XQ.csv(50888))), ZP.C(ZP.C(bounceSq, bouncing.InvValue), ZP.D(XQ.csv(50892)))));
					ZP wave = EQ.Sin(ZP.C(EQ.PI, ZP.E(ZP.D(XQ.C(50900)), ZP.C(bounceWave.C, ZP.D(XQ.C(50904))))));
                    levelObj.ScaleZ = ZP.E(ZP.D(XQ.csv(50896)), ZP.C(ZP.C(Global.Consts.Battle.LevelObjs.Spawning.BounceMax, wave), bounceDamping.C));
                    levelObj.ScaleXY = ZP.D(XQ.csv(50908));
				}

				ZP levelScale = EQ.Pow(Global.Consts.Battle.LevelObjs.LevelUp.ScaleMult, ZP.D(soul.Level - XQ.C(50912)));
                levelObj.ScaleZ = ZP.C(levelObj.ScaleZ, levelScale);
                levelObj.ScaleXY = ZP.C(levelObj.ScaleXY, levelScale);
                levelObj.Position = new CQ(levelObj.Position.x, levelObj.Position.y, height);
			}
		}
		#endregion
	}
}
