/*
 * Simulates one building in a battle: construction growth, cancellation shrink, enchantments,
 * firing at enemies, resource or unit production, and a garrison of units. Tick is the per-frame
 * entry point; it drains any active enchantment timer, then branches on the construction state
 * into growth (BuildProgress rises, health is added in step, RefreshBuilding reshapes the model),
 * operation (damage indicator, production, reload and firing, enchantment effects) or cancellation
 * (BuildProgress drains until the building is removed). OnHit is the incoming-damage path: it
 * lowers health, sets back the reload and production meters, and at zero health pays rewards and
 * calls Destroy. Shared progress lives in Meter fields running from Meter.Zero to Meter.One, and
 * many thresholds and selectors come from Consts and Tuning tables.
 */
namespace Alexandria.game.addin {
    using System.Collections.Generic;
    using UnityEngine;

    public sealed partial class BuildingAddin : ConstructionAddin {
        /// <summary>
        /// Hit flash intensity: OnHit sets it and UpdateVisuals fades it each tick into
        /// Building.Flash.
        /// </summary>
        private Fixed m_HitFlash;
        private BuildingBars m_Bars;
        private Combatant m_Target;
        /// <summary>
        /// Gates how often a fully loaded building tries to acquire a target; it is ticked against
        /// RetargetInterval only while m_Reload is full.
        /// </summary>
        private Meter m_RetargetTimer;
        /// <summary>
        /// Base reload duration before health and enchantment scaling; reloaded from the item
        /// manager in Reset and after a failed shot, and swapped to BurstReload mid-burst for one
        /// building type.
        /// </summary>
        private Fixed m_ReloadTime;
        /// <summary>
        /// Full means ready to fire; UpdateReload fills it over GetReloadTime and OnHit drains it.
        /// </summary>
        private Meter m_Reload;
        /// <summary>
        /// Position inside the current burst, kept modulo Level plus a constant by UpdateReload.
        /// </summary>
        private int m_BurstCount;
        /// <summary>
        /// Production cycle progress; each time Tick reports a completed cycle one unit, fight or
        /// resource batch is produced.
        /// </summary>
        private Meter m_Production;
        /// <summary>
        /// Set to empty on each hit and refilled over DamageIndicatorTime; the bar alert stays on
        /// until it is full again.
        /// </summary>
        private Meter m_DamageIndicator;
        private Fixed m_ProductionTime;
        /// <summary>
        /// Rises from empty to full during construction, drains during cancellation, and is forced
        /// full by Destroy.
        /// </summary>
        private Meter m_BuildProgress;
        /// <summary>
        /// Selector for the Tick switch and for the guards in CanEnchant, SetEnchantment and
        /// UpdateVisuals.
        /// </summary>
        private ConstructionState m_State;
        /// <summary>
        /// Seconds for BuildProgress to go from empty to full at normal speed; also scales the
        /// cancellation time.
        /// </summary>
        private Fixed m_BuildTime;
        private Color m_Tint;
        private EEnchantment m_Enchantment;
        /// <summary>
        /// Remaining fraction of the active enchantment, refilled to full by SetEnchantment and
        /// drained in Tick over the enchantment's duration.
        /// </summary>
        private Meter m_EnchantmentTime;
        private Fixed m_ReservedA;
        private Fixed m_ReservedB;
        /// <summary>
        /// When set, production spawns units instead of resources and production time comes from
        /// GetTrainingTime.
        /// </summary>
        private bool m_AutoTrain;
        /// <summary>
        /// Units stationed in the building; trained by TrainGarrison and consumed by
        /// FightWithGarrison.
        /// </summary>
        private UnitQueue m_Garrison;
        /// <summary>
        /// Units on their way out, filled when the garrison is evacuated or a unit reaches MaxRank.
        /// </summary>
        private UnitQueue m_Leaving;
        /// <summary>
        /// Ensures the completion sound in the construction branch of Tick plays at most once per
        /// build.
        /// </summary>
        private bool m_CompletionSoundPlayed;
        private int m_Counter;
        private Meter m_Spare;
        private Battle m_Battle;
        /// <summary>
        /// Stored as Combatant; the Building property casts it back.
        /// </summary>
        private Combatant m_Building;
        private Game m_Game;
        private UnitManager m_Units;

        /// <summary>
        /// Takes the game, battle, building and unit manager it works with for its whole life;
        /// every later method reads them from these fields.
        /// </summary>
        public BuildingAddin(Game game0, Battle battle0, Building building0, UnitManager units0) {
            this.m_HitFlash = (Fixed)Consts.Float(49404);
            this.m_RetargetTimer = new Meter();
            this.m_ReloadTime = (Fixed)Consts.Float(49408);
            this.m_Reload = new Meter(Meter.One);
            this.m_Production = new Meter(Meter.Zero);
            this.m_DamageIndicator = new Meter(Meter.One);
            this.m_ProductionTime = (Fixed)Consts.Int(49412);
            this.m_BuildProgress = new Meter();
            this.m_BuildTime = (Fixed)Consts.Float(49416);
            this.m_Tint = Color.white;
            this.m_Enchantment = (EEnchantment)Consts.Int(49420);
            this.m_EnchantmentTime = new Meter(Meter.Zero);
            this.m_ReservedA = (Fixed)Consts.Float(49424);
            this.m_ReservedB = (Fixed)Consts.Float(49428);
            this.m_Garrison = new UnitQueue();
            this.m_Leaving = new UnitQueue();
            this.m_Spare = new Meter();
            this.m_Game = game0;
            this.m_Battle = battle0;
            this.m_Building = building0;
            this.m_Units = units0;
            // These property writes overwrite some of the field initialisations above, so the
            // values set here are the ones the first Tick sees.
            this.BuildProgress.Value = Meter.Zero;
            this.State = (ConstructionState)Consts.Int(49432);
            this.RetargetTimer.Value = Meter.Zero;
            this.Reload.Value = Meter.One;
            // Construction duration depends on the building's type, looked up once here; Reset
            // does not recompute it.
            this.BuildTime = this.m_Game.SharedState.ItemManager.GetBuildTime(building0.Type);
            this.HitFlash = (Fixed)Consts.Float(49436);
        }

        public Fixed HitFlash {
            get { return this.m_HitFlash; }
            set { this.m_HitFlash = value; }
        }

        public BuildingBars Bars {
            get { return this.m_Bars; }
            set { this.m_Bars = value; }
        }

        public Combatant Target {
            get { return this.m_Target; }
            set { this.m_Target = value; }
        }

        public Meter RetargetTimer {
            get { return this.m_RetargetTimer; }
            set { this.m_RetargetTimer = value; }
        }

        public Meter Reload {
            get { return this.m_Reload; }
            set { this.m_Reload = value; }
        }

        public Meter Production {
            get { return this.m_Production; }
            set { this.m_Production = value; }
        }

        public Meter BuildProgress {
            get { return this.m_BuildProgress; }
            set { this.m_BuildProgress = value; }
        }

        public ConstructionState State {
            get { return this.m_State; }
            set { this.m_State = value; }
        }

        public Fixed BuildTime {
            get { return this.m_BuildTime; }
            set { this.m_BuildTime = value; }
        }

        /// <summary>
        /// The as-cast yields null if the stored combatant is not a Building, while the setter
        /// accepts any Building.
        /// </summary>
        public Building Building {
            get { return (object)this.m_Building as Building; }
            set { this.m_Building = value; }
        }

        /// <summary>
        /// Read-only from outside; only SetEnchantment and CancelEnchantment change it, so the
        /// started and ended callbacks always run.
        /// </summary>
        public EEnchantment Enchantment {
            get { return this.m_Enchantment; }
        }

        public Meter EnchantmentTime {
            get { return this.m_EnchantmentTime; }
        }

        public UnitQueue Garrison {
            get { return this.m_Garrison; }
            set { this.m_Garrison = value; }
        }

        public UnitQueue Leaving {
            get { return this.m_Leaving; }
            set { this.m_Leaving = value; }
        }

        public bool CompletionSoundPlayed {
            get { return this.m_CompletionSoundPlayed; }
            set { this.m_CompletionSoundPlayed = value; }
        }

        /// <summary>
        /// Returns the building to its initial construction state and recomputes derived timings;
        /// it also registers the building with the world registry's building list.
        /// </summary>
        public void Reset() {
            this.m_BuildProgress.Value = Meter.Zero;
            this.m_State = (ConstructionState)Consts.Int(48404);
            this.m_RetargetTimer = new Meter(Meter.Zero);
            this.m_Production.Value = Meter.Zero;
            base.Tier = Consts.Int(48408);
            this.Level = Consts.Int(48412);
            // Computed from the building type, its current health ratio and enchantment, after
            // Tier and Level have been reset.
            this.m_ProductionTime = this.GetProductionTime();
            this.m_ReloadTime = this.OwnerGame.SharedState.ItemManager.GetReloadTime(this.Building.Type);
            // Drops any remembered target so the first shot after a reset searches afresh.
            this.m_Target = null;
            this.m_Counter = Consts.Int(48416);
            this.m_AutoTrain = Consts.Int(48420) != 0;
            this.m_CompletionSoundPlayed = Consts.Int(48424) != 0;
            this.m_Game.World.Registry.Buildings.Register(this.Building);
        }

        /// <summary>
        /// Decides whether an enchantment may be applied: the building must be in one of two states
        /// and not of two excluded types, then each enchantment kind checks side or type.
        /// </summary>
        public bool CanEnchant(EEnchantment enchantment0) {
            if ((int)this.m_State != Consts.Int(48428) && (int)this.m_State != Consts.Int(48432)) {
                return Consts.Int(48436) != 0;
            }
            ELevelObj targetType = this.Building.Type;
            // Rejects one configured type and the zero type before any per-enchantment rule is
            // consulted.
            if ((int)targetType == Consts.Int(48440) || (int)targetType == 0) {
                return Consts.Int(48444) != 0;
            }
            switch (enchantment0) {
                // These three kinds are allowed only for buildings of one configured side.
                case EEnchantment.Armour:
                case EEnchantment.Repair:
                case EEnchantment.DoubleEffort:
                    return (int)this.Building.Side == Consts.Int(48448);
                case EEnchantment.Explosives:
                    // Buildings of either of two listed types get a fixed answer; any other type
                    // is allowed only if it matches a third configured type.
                    return ((int)targetType == Consts.Int(48452) || (int)targetType == Consts.Int(48456)) ? Consts.Int(48464) != 0 : (int)targetType == Consts.Int(48460);
                case EEnchantment.PatchUp:
                // These four kinds are allowed only for buildings of another configured side.
                case EEnchantment.Fear:
                case EEnchantment.Spikes:
                case EEnchantment.Overwork:
                    return (int)this.Building.Side == Consts.Int(48468);
                // Any enchantment not listed falls back to a constant answer.
                default:
                    return Consts.Int(48472) != 0;
            }
        }

        /// <summary>
        /// Counts buildings of one configured type that currently carry one configured enchantment;
        /// start value and step both come from Consts.
        /// </summary>
        protected int CountEnchantedOfType() {
            int i = Consts.Int(48476);
            WorldRegistry registry = this.m_Battle.Game.World.Registry;
            foreach (Building building in registry.ByType((ELevelObj)Consts.Int(48480))) {
                if ((int)building.Addin.Enchantment == Consts.Int(48484)) {
                    i += Consts.Int(48488);
                }
            }
            return i;
        }

        /// <summary>
        /// Runs after m_Enchantment has been set, so CountEnchantedOfType already includes this
        /// building when it checks the achievement threshold.
        /// </summary>
        protected void OnEnchanted(EEnchantment enchantment0) {
            if ((int)enchantment0 == Consts.Int(48492)) {
                if ((int)this.Building.Type == Consts.Int(48496) && this.CountEnchantedOfType() >= Consts.Int(48500)) {
                    Achievement orderAchievement = this.m_Battle.Game.SharedState.Achievements.Get((EOrderAchievementType)Consts.Int(48504));
                    orderAchievement.Value = orderAchievement.Value + Consts.Int(48508);
                }
                // Refreshes the selection so the UI reflects the newly applied enchantment.
                this.m_Battle.UpdateSelection();
            }
            // Any enchantment on a building of this configured type counts toward a chaos
            // achievement, independent of the branch above.
            if ((int)this.Building.Type == Consts.Int(48512)) {
                Achievement chaosAchievement = this.m_Battle.Game.SharedState.Achievements.Get((EChaosAchievementType)Consts.Int(48516));
                chaosAchievement.Value = chaosAchievement.Value + Consts.Int(48520);
            }
        }

        /// <summary>
        /// Only one enchantment value needs the selection refreshed when it ends.
        /// </summary>
        protected void OnEnchantmentEnded(EEnchantment enchantment0) {
            if ((int)enchantment0 == Consts.Int(48524)) {
                this.m_Battle.UpdateSelection();
            }
        }

        /// <summary>
        /// Shows a popup with a level text above the building, only for buildings on the local
        /// player's side.
        /// </summary>
        public void ShowLevelText() {
            if (this.m_Game.SharedState.Side == this.Building.Side) {
                PopupManager popups = this.m_Game.World.Registry.GetTextPopups();
                // The popup sits at the building's height above its base position, offset by two
                // constant amounts on the other axes.
                FixedVector position = this.Building.Position + new FixedVector((Fixed)Consts.Int(48528), this.Building.Height, (Fixed)Consts.Int(48532));
                string text = string.Empty;
                int level = this.Building.Addin.Level;
                // Chooses between two localized texts depending on whether Level equals a
                // configured value.
                if (level == Consts.Int(48536)) {
                    text = this.m_Battle.Game.SharedState.Texts.Get(Strings.Get(37519));
                } else {
                    text = this.m_Battle.Game.SharedState.Texts.Get(Strings.Get(37548));
                }
                popups.Show(position, text);
            }
        }

        /// <summary>
        /// Applies or refreshes an enchantment, but only in one of two construction states;
        /// otherwise the call has no effect.
        /// </summary>
        public void SetEnchantment(EEnchantment enchantment0) {
            if ((int)this.m_State == Consts.Int(48540) || (int)this.m_State == Consts.Int(48544)) {
                // Reapplying the same enchantment skips both callbacks and just refills the timer
                // below.
                if (this.m_Enchantment != enchantment0) {
                    // The previous enchantment's end callback is skipped when it holds the
                    // configured value Tick also treats as inactive.
                    if ((int)this.m_Enchantment != Consts.Int(48548)) {
                        this.OnEnchantmentEnded(this.m_Enchantment);
                    }
                    this.m_Enchantment = enchantment0;
                    this.OnEnchanted(this.m_Enchantment);
                }
                // Refilled in both cases, so recasting extends the duration back to full.
                this.m_EnchantmentTime.Value = Meter.One;
                this.ShowBars();
            }
        }

        /// <summary>
        /// Ends the current enchantment immediately; Tick calls it when the timer empties and
        /// Destroy calls it first.
        /// </summary>
        public void CancelEnchantment() {
            if ((int)this.m_Enchantment != Consts.Int(48552)) {
                this.OnEnchantmentEnded(this.m_Enchantment);
            }
            if (this.m_Bars != null) {
                this.m_Bars.Main.Hide();
            }
            // After this reset, Tick's guard on the configured value stops draining the
            // enchantment timer.
            this.m_Enchantment = (EEnchantment)Consts.Int(48556);
            this.m_EnchantmentTime.Value = Meter.One;
        }

        /// <summary>
        /// Creates the bar set on first use, anchored to the building, then shows the main bar.
        /// </summary>
        public void ShowBars() {
            if (this.m_Bars == null) {
                this.m_Bars = new BuildingBars(this.Anchor, this.OwnerGame.World, this.Anchor);
            }
            this.m_Bars.Main.Show();
            // The bar pulses while an enchantment other than the configured value is active.
            if ((int)this.m_Enchantment != Consts.Int(48560)) {
                this.m_Bars.Main.Pulse();
            }
        }

        /// <summary>
        /// Tears the bars down and drops the reference, so a later ShowBars builds a fresh set.
        /// </summary>
        public void HideBars() {
            if (this.m_Bars != null) {
                this.m_Bars.Main.Reset();
                this.m_Bars.Main.Hide();
                this.m_Bars.Main.Destroy();
                this.m_Bars.Main.Reset();
                this.m_Bars.Secondary.Reset();
                this.m_Bars.Main.Hide();
                this.m_Bars = null;
            }
        }

        /// <summary>
        /// Moves every garrisoned unit to the leaving queue, then asks the unit manager to release
        /// from this building once for each step over the leaving queue's count, which includes
        /// units that were already leaving.
        /// </summary>
        protected void EvacuateGarrison() {
            if (this.m_Garrison.Items.Count > Consts.Int(48564)) {
                this.MoveGarrisonToLeaving();
                for (int count = Consts.Int(48568); count < this.m_Leaving.Items.Count; count += Consts.Int(48572)) {
                    this.m_Units.ReleaseFrom(this.Building);
                }
            }
        }

        /// <summary>
        /// Tears the building down in a fixed order: the enchantment ends and bars are hidden
        /// first, then the state and shape are finalised and the battle is notified, before
        /// registry removal and garrison evacuation.
        /// </summary>
        public void Destroy() {
            this.CancelEnchantment();
            this.HideBars();
            this.Building.Life = (Building.LifeState)Consts.Int(48576);
            // Full progress makes RefreshBuilding see zero time left and apply its settled shape.
            this.m_BuildProgress.Value = Meter.One;
            this.m_State = (ConstructionState)Consts.Int(48580);
            this.RefreshBuilding(this.Building);
            this.m_Battle.OnBuildingDestroyed(this.Building);
            // ListNode is cleared right after removal, so a second Destroy skips the registry
            // removal.
            if ((object)this.Building.ListNode != null) {
                this.m_Game.World.Registry.Remove(this.Building.ListNode);
            }
            this.Building.ListNode = (LinkedListNode<Combatant>)null;
            this.EvacuateGarrison();
        }

        /// <summary>
        /// Empties both queues by popping until Pop returns null, releasing each unit's world
        /// object; leaving units go first.
        /// </summary>
        public void ReleaseAll() {
            for (GarrisonUnit leaving = this.m_Leaving.Pop(); leaving != null; leaving = this.m_Leaving.Pop()) {
                this.m_Units.Release(leaving.Unit);
            }
            for (GarrisonUnit garrison = this.m_Garrison.Pop(); garrison != null; garrison = this.m_Garrison.Pop()) {
                this.m_Units.Release(garrison.Unit);
            }
        }

        /// <summary>
        /// Applies incoming damage; the adjusted damage is used for health and records, while the
        /// raw damage0 sets the hit sound volume.
        /// </summary>
        public override void OnHit(FixedVector hitPoint, Fixed damage0) {
            Fixed damage = damage0;
            Fixed health = this.Building.Health;
            // A building already at this health value ignores further hits, so rewards and
            // destruction cannot trigger twice.
            if (health == (Fixed)Consts.Float(48584)) {
                return;
            }
            this.ShowDamageIndicator();
            // The enchantment with the enum's zero value scales damage by its DamageTakenMult
            // entry.
            if ((int)this.m_Enchantment == 0) {
                damage = damage * this.OwnerGame.SharedState.ItemManager.GetEnchantmentValue((EEnchantment)Consts.Int(48588), Tuning.Sim.Buildings.Enchantments.DamageTakenMult);
            }
            // The whole part of the damage is kept and the fractional part is compared with a
            // random value to choose which of two constant increments to add.
            damage = (Fixed)(FixedMath.Floor(damage) + (!(damage - (Fixed)FixedMath.Floor(damage) > Tuning.Rng.Value(Strings.Get(37581))) ? Consts.Float(48596) : Consts.Float(48592)));
            // Clamped to remaining health so the recorded damage never exceeds what the building
            // had: health 5 and damage 8 give damage 5.
            damage = FixedMath.Min(damage, health);
            health = FixedMath.Max((Fixed)Consts.Float(48600), health - damage);
            this.Building.Health = health;
            int totalDamageDone = FixedMath.ToInt(damage);
            if (totalDamageDone > Consts.Int(48604)) {
                this.m_Battle.RecordDamage(totalDamageDone);
            }
            // Only hits on the local player's buildings count toward damage taken in the battle
            // statistics.
            if (this.Building.Side == this.OwnerGame.SharedState.Side) {
                BattleStats stats = this.m_Battle.BattleStatistics;
                stats.DamageTaken = stats.DamageTaken + damage;
            }
            this.m_HitFlash = (Fixed)Consts.Float(48608);
            // The setback grows with the hit's share of max health; for example HitBoostBase 10,
            // damage 40, MaxHealth 500 and scale 1 give 0.1, which is passed to Drain where Tick
            // passes elapsed time.
            Fixed boost = ((Tuning.Sim.Buildings.General.HitBoostBase + damage) / this.Building.MaxHealth) * Tuning.Sim.Buildings.General.HitBoostScale;
            Fixed reloadTime = this.GetReloadTime();
            // Skipped when the computed time does not exceed the configured value, so buildings
            // without a reload or production cycle are not drained.
            if (reloadTime > (Fixed)Consts.Float(48612)) {
                this.m_Reload.Drain(boost, reloadTime);
            }
            Fixed productionTime = this.GetProductionTime();
            if (productionTime > (Fixed)Consts.Float(48616)) {
                this.m_Production.Drain(boost, productionTime);
            }
            bool isOrder = (int)this.Building.Side == Consts.Int(48620);
            // Death branch: achievements, rewards, sound and Destroy all run only when health has
            // reached this value.
            if (health == (Fixed)Consts.Float(48624)) {
                // Achievements count only buildings that do not belong to the local player's side.
                if (this.Building.Side != this.OwnerGame.SharedState.Side) {
                    Achievement firstAchievement = this.m_Battle.Game.SharedState.Achievements.Get((EChaosAchievementType)Consts.Int(48628));
                    firstAchievement.Value = firstAchievement.Value + Consts.Int(48632);
                    Achievement secondAchievement = this.m_Battle.Game.SharedState.Achievements.Get((EChaosAchievementType)Consts.Int(48636));
                    secondAchievement.Value = secondAchievement.Value + Consts.Int(48640);
                }
                this.OwnerGame.OnBuildingDestroyed(this.Building);
                // Rewards depend on the building's type and level; a zero reward skips both the
                // grant and its popup.
                int coins = this.m_Battle.ItemManager.GetCoinReward(this.Building.Type, base.Level);
                if (coins != 0) {
                    this.OwnerGame.AddCoins(coins);
                    if (ResourceDisplay.ShouldShow((EBattleResource)Consts.Int(48644), this.m_Game.SharedState.Side)) {
                        PopupManager coinPopups = this.m_Game.World.Registry.GetTextPopups();
                        FixedVector coinPosition = this.Building.Position;
                        coinPopups.ShowResource(coinPosition, (EBattleResource)Consts.Int(48648), coins);
                    }
                }
                int resources = this.OwnerGame.SharedState.ItemManager.GetResourceReward(this.Building.Type, base.Level);
                if (resources != 0) {
                    this.m_Battle.GameResourcesCurrent.Add((EBattleResource)Consts.Int(48652), resources);
                    if (ResourceDisplay.ShouldShow((EBattleResource)Consts.Int(48656), this.m_Game.SharedState.Side)) {
                        PopupManager resourcePopups = this.m_Game.World.Registry.GetTextPopups();
                        FixedVector resourcePosition = this.Building.Position;
                        resourcePopups.ShowResource(resourcePosition, (EBattleResource)Consts.Int(48660), resources);
                    }
                }
                if (isOrder) {
                    this.m_Game.SoundPlayer.PlayOneShot(this.m_Battle.m_sndOrderBuildingDestroyed);
                } else {
                    this.m_Game.SoundPlayer.PlayOneShot(this.m_Battle.m_sndChaosBuildingDestroyed);
                }
                // Destroy runs last, after the rewards that still read the building's type, level
                // and position.
                this.Destroy();
            } else {
                AudioClip clip = null;
                if (isOrder) {
                    // A damage sound is picked at random from the side's clip list.
                    clip = this.m_Battle.m_sndOrderBuildingDamageList[UnityEngine.Random.Range(Consts.Int(48664), this.m_Battle.m_sndOrderBuildingDamageList.Length)];
                } else {
                    clip = this.m_Battle.m_sndChaosBuildingDamageList[UnityEngine.Random.Range(Consts.Int(48668), this.m_Battle.m_sndChaosBuildingDamageList.Length)];
                }
                Fixed volume = (Fixed)Consts.Float(48672);
                // Volume interpolates linearly between the tuned limits: damage0 30 with
                // HitDamageMin 10, HitDamageMax 50, HitVolumeMin 0.2 and HitVolumeMax 1.0 gives
                // 0.2 + 0.8 × 20 / 40 = 0.6.
                if (damage0 < Tuning.Sim.Audio.HitDamageMin) {
                    volume = Tuning.Sim.Audio.HitVolumeMin;
                } else if (damage0 >= Tuning.Sim.Audio.HitDamageMax) {
                    volume = Tuning.Sim.Audio.HitVolumeMax;
                } else {
                    volume = Tuning.Sim.Audio.HitVolumeMin + ((Tuning.Sim.Audio.HitVolumeMax - Tuning.Sim.Audio.HitVolumeMin) * (damage0 - Tuning.Sim.Audio.HitDamageMin)) / (Tuning.Sim.Audio.HitDamageMax - Tuning.Sim.Audio.HitDamageMin);
                }
                // With sound disabled a constant replaces the global SoundVolume factor.
                volume = volume * (!this.m_Battle.Game.SharedState.SoundEnabled ? (Fixed)Consts.Float(48676) : Tuning.Sim.SoundVolume);
                this.m_Battle.FrequentSoundsManager.Play(clip, volume);
                // For one building type a hit while not fully loaded resets the reload to empty.
                if ((int)this.Building.Type == Consts.Int(48680) && !this.m_Reload.IsFull) {
                    this.m_Reload.Value = Meter.Zero;
                }
            }
        }

        /// <summary>
        /// Training time = base time for the warrior type × RankGrowth raised to the training level
        /// minus an offset × a level factor; with RankGrowth 1.5 and a training level two above the
        /// offset, the base time is multiplied by 2.25 before the level factor.
        /// </summary>
        public static Fixed GetTrainingTime(Building building, GarrisonUnit unit) {
            // The level factor is a constant divided by a constant plus a constant times the
            // building's Level.
            Fixed levelFactor = (Fixed)(Consts.Float(48684) / (Consts.Float(48688) + Consts.Float(48692) * building.Addin.Level));
            Fixed baseTime = UnitTables.BaseTrainingTime(unit.WarriorType);
            int trainingLevel = UnitTables.TrainingLevel(unit.Rank);
            Fixed time = baseTime * FixedMath.Pow(Tuning.Sim.Units.RankGrowth, (Fixed)(trainingLevel - Consts.Int(48696))) * levelFactor;
            return time;
        }

        /// <summary>
        /// Production cycle length = type-specific base time × a health factor × an enchantment
        /// factor; types outside the switch keep the constant default.
        /// </summary>
        protected Fixed GetProductionTime() {
            Fixed time = (Fixed)Consts.Float(48700);
            Fixed damageFactor, enchantmentFactor, result;
            ELevelObj type = this.Building.Type;
            switch ((int)type - Consts.Int(48704)) {
                case 0:
                case 5:
                    // Two type offsets train units: with auto-train on, the time comes from
                    // GetTrainingTime for the next unit the registry picks for this building.
                    time = !this.m_AutoTrain ? this.OwnerGame.SharedState.ItemManager.GetProductionTime(this.Building.Type) : GetTrainingTime(this.Building, this.m_Game.World.Registry.NextUnitToTrain(this.Building));
                    break;
                case 1:
                case 2:
                case 6:
                case 7:
                    time = this.OwnerGame.SharedState.ItemManager.GetProductionTime(this.Building.Type);
                    break;
            }
            // Interpolates from DamagedTimeFactor at zero health toward a constant at full health;
            // the comparison skips the Health / MaxHealth division when MaxHealth equals the
            // configured value and uses a fixed factor instead.
            damageFactor = !(this.Building.MaxHealth == (Fixed)Consts.Float(48708)) ? FixedMath.Lerp(Tuning.Sim.Buildings.Production.DamagedTimeFactor, (Fixed)Consts.Float(48716), this.Building.Health / this.Building.MaxHealth) : (Fixed)Consts.Float(48712);
            enchantmentFactor = (Fixed)Consts.Float(48720);
            EEnchantment enchantment = this.Building.Addin.Enchantment;
            // Two enchantments each substitute their own production time multiplier; at most one
            // applies because the enchantment holds a single value.
            if ((int)enchantment == Consts.Int(48724)) {
                enchantmentFactor = this.OwnerGame.SharedState.ItemManager.GetEnchantmentValue((EEnchantment)Consts.Int(48732), Tuning.Sim.Buildings.Enchantments.ProductionTimeMult);
            } else if ((int)enchantment == Consts.Int(48728)) {
                enchantmentFactor = this.OwnerGame.SharedState.ItemManager.GetEnchantmentValue((EEnchantment)Consts.Int(48736), Tuning.Sim.Buildings.Enchantments.ProductionTimeMultAlt);
            }
            result = time * damageFactor * enchantmentFactor;
            return result;
        }

        /// <summary>
        /// Linear interpolation between the type's min and max damage: factor 0.25 with min 10 and
        /// max 30 gives 15.
        /// </summary>
        protected Fixed GetDamage(Fixed factor) {
            Fixed minDamage = this.m_Battle.ItemManager.GetMinDamage(this.Building.Type);
            Fixed maxDamage = this.m_Battle.ItemManager.GetMaxDamage(this.Building.Type);
            Fixed damage = minDamage + (maxDamage - minDamage) * factor;
            return damage;
        }

        /// <summary>
        /// Picks a target in range, fires a projectile at it and returns it; when nothing is found
        /// the passed-in current is returned unchanged.
        /// </summary>
        protected Combatant FireAtTarget(Combatant current) {
            ESide side = this.Building.Side;
            // The enemy side is one of two configured values, chosen by whether this building's
            // side equals a configured value.
            ESide enemySide = (ESide)((int)side != Consts.Int(48740) ? Consts.Int(48748) : Consts.Int(48744));
            LinkedList<Combatant> candidates = (int)enemySide != Consts.Int(48752) ? this.m_Battle.TargetingManager.SecondSideTargets : this.m_Battle.TargetingManager.FirstSideTargets;
            Fixed range = this.m_Battle.ItemManager.GetRange(this.Building.Type);
            if ((int)this.Enchantment == Consts.Int(48756)) {
                // One enchantment extends the range by its RangeMult entry before any distance
                // checks.
                range = range * this.OwnerGame.SharedState.ItemManager.GetEnchantmentValue((EEnchantment)Consts.Int(48760), Tuning.Sim.Buildings.Enchantments.RangeMult);
            }
            Monster monster = (object)current as Monster;
            Building building = (object)current as Building;
            int seen = Consts.Int(48764);
            // Each in-range enemy increments seen, and a random draw bounded by seen decides
            // whether it replaces the current pick, so later candidates compete with those already
            // seen.
            foreach (Combatant candidate in candidates) {
                FixedVector offset = ((WorldObject)candidate).Position - this.Building.Position;
                // Compares squared distances to avoid a square root: range 5 compares against 25.
                if (offset.SqrMagnitude() < range * range && candidate.Side != side) {
                    seen += Consts.Int(48768);
                    bool pick = Tuning.Rng.Range(Consts.Int(48772), seen, Strings.Get(37640)) == Consts.Int(48776);
                    if (pick) {
                        if ((object)candidate is Building) {
                            building = (object)candidate as Building;
                            monster = null;
                        } else {
                            monster = (object)candidate as Monster;
                            building = null;
                        }
                    }
                }
            }
            // With no building picked, a remembered monster is rechecked with the true distance
            // and a health threshold, and dropped if it fails.
            if (building == null) {
                if (monster != null) {
                    FixedVector toMonster = ((WorldObject)monster).Position - this.Building.Position;
                    Fixed distance = toMonster.Magnitude();
                    if (distance > range || monster.Health < (Fixed)Consts.Float(48780)) {
                        monster = null;
                    }
                }
                if (monster == null) {
                    // Falls back to the map finder, searching from the building's position for a
                    // monster of the enemy side within range.
                    monster = this.m_Units.Map.Finder.FindMonster(new TilePoint(this.Building.Position.X, this.Building.Position.Y), range, enemySide);
                }
            }
            // Buildings are only searched when no monster was found; the finder's result is
            // rejected if it lies beyond range.
            if (monster == null && building == null) {
                TilePoint tile = TilePoint.FromPosition(this.Building.Position);
                building = this.m_Units.Map.Finder.FindBuilding(tile, enemySide);
                if (building != null) {
                    if ((building.Position - this.Building.Position).Magnitude() > range) {
                        building = null;
                    }
                }
            }
            if (monster != null || building != null) {
                // DamageMultiplier is the level scaling written by RefreshBuilding; the battle
                // adds a per-side damage factor.
                Fixed multiplier = this.Building.DamageMultiplier;
                Fixed factor = this.m_Battle.GetDamageFactor(this.Building.Side);
                Fixed damage = this.GetDamage(factor) * multiplier;
                if ((int)this.m_Enchantment == Consts.Int(48788)) {
                    damage = damage * this.OwnerGame.SharedState.ItemManager.GetEnchantmentValue((EEnchantment)Consts.Int(48792), Tuning.Sim.Buildings.Enchantments.DamageMult);
                }
                Fixed splash = (Fixed)Consts.Float(48796);
                if (monster != null) {
                    if ((int)this.Building.Type == Consts.Int(48800)) {
                        // Only monster targets of this building type get splash, with radius
                        // SplashRadius × the damage growth raised to Level minus an offset.
                        splash = Tuning.Sim.Units.SplashRadius * FixedMath.Pow(Tuning.Sim.Buildings.LevelGrowth.Damage, (Fixed)(base.Level - Consts.Int(48804)));
                    }
                    current = monster;
                } else {
                    current = building;
                }
                this.m_Battle.ProjectilesManager.Fire(this.Building, current, damage, splash);
                AudioClip clip = null;
                // Fire sound by type offset; types not listed leave the clip null.
                switch ((int)this.Building.Type - Consts.Int(48808)) {
                    case 0:
                    case 3:
                        clip = this.m_Battle.m_sndGuardTowerFire;
                        break;
                    case 4:
                        clip = this.m_Battle.m_sndCannonTowerFire;
                        break;
                    case 5:
                    case 8:
                        clip = this.m_Battle.m_sndScoutTowerFire;
                        break;
                    case 9:
                        clip = this.m_Battle.m_sndPoisonTowerFire;
                        break;
                }
                Fixed volume = (!this.m_Battle.Game.SharedState.SoundEnabled ? (Fixed)Consts.Float(48812) : Tuning.Sim.SoundVolume) * Tuning.Sim.Audio.FireVolume;
                this.m_Battle.FrequentSoundsManager.Play(clip, volume);
            }
            return current;
        }

        /// <summary>
        /// Counts buildings of one configured type whose production, computed with the same level
        /// formula as Produce on the configured amount plus the total building count, reaches a
        /// threshold.
        /// </summary>
        protected int CountRichBuildings() {
            int count = Consts.Int(48816);
            int buildingCount = this.m_Game.World.Registry.Buildings.Count;
            Fixed amount = this.OwnerGame.SharedState.ItemManager.GetProductionAmount((ELevelObj)Consts.Int(48820));
            Fixed total = amount + (Fixed)buildingCount;
            foreach (Building building in this.m_Battle.Game.World.Registry.ByType((ELevelObj)Consts.Int(48824))) {
                int level = building.Addin.Level;
                int produced = FixedMath.ToInt(total * ((Fixed)Consts.Float(48828) + (Fixed)(level - Consts.Int(48832)) * Tuning.Sim.Buildings.LevelGrowth.Production));
                if (produced >= Consts.Int(48836)) {
                    count += Consts.Int(48840);
                }
            }
            return count;
        }

        /// <summary>
        /// Scales the amount by level as amount × (B + (level − K) × Production growth), truncated
        /// to an integer; level K + 3 yields amount × (B + 3 × growth).
        /// </summary>
        protected int Produce(EBattleResource resourceType0, Fixed amount0, int level0) {
            int produced = FixedMath.ToInt(amount0 * ((Fixed)Consts.Float(48844) + (Fixed)(level0 - Consts.Int(48848)) * Tuning.Sim.Buildings.LevelGrowth.Production));
            // Add's return value is what popups and coin tracking use, so they show what Add
            // reports rather than the scaled amount.
            int added = FixedMath.ToInt((Fixed)this.m_Battle.GameResourcesCurrent.Add(resourceType0, produced));
            if ((int)resourceType0 == Consts.Int(48852)) {
                this.m_Battle.AddProducedCoins((Fixed)added);
            }
            // Large batches of the zero resource check how many buildings are similarly productive
            // for a chaos achievement.
            if ((int)resourceType0 == 0 && produced >= Consts.Int(48856)) {
                int richBuildings = this.CountRichBuildings();
                if (richBuildings >= Consts.Int(48860)) {
                    Achievement richAchievement = this.m_Battle.Game.SharedState.Achievements.Get((EChaosAchievementType)Consts.Int(48864));
                    richAchievement.Value = richAchievement.Value + Consts.Int(48868);
                }
            }
            if (ResourceDisplay.ShouldShow(resourceType0, this.m_Battle.Game.SharedState.Side)) {
                PopupManager popups = this.m_Battle.Game.World.Registry.GetTextPopups();
                // The popup rises above the building by its height times TextHeight.
                FixedVector position = this.Building.Position + new FixedVector((Fixed)Consts.Int(48872), (Fixed)Consts.Int(48876), this.Building.Height * Tuning.Sim.Ui.TextHeight);
                popups.ShowResource(position, resourceType0, added);
            }
            return added;
        }

        protected void SpawnWarrior(EWarrior warrior0) {
            this.m_Units.Spawn(this.Building, warrior0, Consts.Int(48880) != 0);
            this.m_Units.OnSpawned(warrior0);
        }

        /// <summary>
        /// Adds rounded elapsed time as experience; an overflow carries the remainder into the next
        /// rank, for example 9 of 10 plus 3 leaves 2 after ranking up.
        /// </summary>
        protected void TrainGarrison(Fixed dt0) {
            foreach (GarrisonUnit unit in this.m_Garrison.Items) {
                unit.Experience = unit.Experience + FixedMath.RoundToInt(dt0);
                if (unit.Experience > unit.ExperienceNeeded) {
                    unit.Experience = unit.Experience - unit.ExperienceNeeded;
                    unit.Rank = unit.Rank + Consts.Int(48884);
                    // The requirement for the next rank is looked up for the new rank minus an
                    // offset.
                    unit.ExperienceNeeded = UnitTables.ExperienceForRank(unit.WarriorType, unit.Rank - Consts.Int(48888));
                    // A unit that reaches MaxRank leaves the garrison for the leaving queue,
                    // assigned to a building of a configured type; the loop stops there, so at
                    // most one unit leaves per call.
                    if (unit.Rank == Tuning.Sim.Units.MaxRank) {
                        this.m_Leaving.Push(unit);
                        this.m_Garrison.Items.Remove(unit);
                        Building destination = this.m_Battle.Game.World.Registry.FindBuildingOfType((ELevelObj)Consts.Int(48892));
                        unit.AssignedBuilding = destination;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Counts buildings of one configured side whose health is above a threshold.
        /// </summary>
        protected int CountLivingBuildings() {
            int count = Consts.Int(48896);
            LinkedList<Building> buildings = this.m_Game.World.Registry.BuildingsOfSide((ESide)Consts.Int(48900));
            foreach (Building building in buildings) {
                if (building.Health > (Fixed)Consts.Int(48904)) {
                    count += Consts.Int(48908);
                }
            }
            return count;
        }

        /// <summary>
        /// The building type offset picks the resource to produce; other types produce nothing
        /// here.
        /// </summary>
        protected void ProduceResources() {
            Fixed amount = this.OwnerGame.SharedState.ItemManager.GetProductionAmount(this.Building.Type);
            int buildingCount, livingCount;
            ELevelObj type = this.Building.Type;
            switch ((int)type - Consts.Int(48912)) {
                case 5:
                    this.Produce((EBattleResource)Consts.Int(48916), amount, this.Building.Addin.Level);
                    break;
                case 6:
                    // This type's amount grows with the total number of registered buildings,
                    // matching the formula CountRichBuildings uses.
                    buildingCount = this.m_Game.World.Registry.Buildings.Count;
                    this.Produce((EBattleResource)Consts.Int(48920), amount + (Fixed)buildingCount, this.Building.Addin.Level);
                    break;
                case 7:
                    this.Produce((EBattleResource)Consts.Int(48924), amount, this.Building.Addin.Level);
                    break;
                case 0:
                    this.Produce((EBattleResource)Consts.Int(48928), amount, this.Building.Addin.Level);
                    break;
                case 1:
                    this.Produce((EBattleResource)Consts.Int(48932), amount, this.Building.Addin.Level);
                    break;
                case 2:
                    // This type's amount grows with the number of living buildings on a configured
                    // side.
                    livingCount = this.CountLivingBuildings();
                    this.Produce((EBattleResource)Consts.Int(48936), amount + (Fixed)livingCount, this.Building.Addin.Level);
                    break;
            }
        }

        /// <summary>
        /// The rate is a fraction of MaxHealth per unit time, capped at MaxHealth: rate 0.02, dt
        /// 0.5 and MaxHealth 400 heal 4.
        /// </summary>
        protected void Heal(Fixed rate0, Fixed dt0) {
            this.Building.Health = FixedMath.Min(this.Building.Health + (dt0 * rate0) * this.Building.MaxHealth, this.Building.MaxHealth);
        }

        public void SetBarsAlpha(Fixed alpha0) {
            if (this.m_Bars != null) {
                this.m_Bars.SetAlpha(alpha0);
            }
        }

        /// <summary>
        /// Forgets the target only if it is this exact building, compared by reference.
        /// </summary>
        public void ClearTarget(Building building0) {
            if ((object)this.m_Target == (object)building0) {
                this.m_Target = null;
            }
        }

        /// <summary>
        /// Consumes the front garrison unit to damage it and produce resources; callers check the
        /// garrison is non-empty because Pop is dereferenced at once.
        /// </summary>
        protected void FightWithGarrison() {
            Fixed multiplier = Tuning.Sim.Buildings.Attack.ConsumeMultiplier;
            if ((int)this.m_Enchantment == Consts.Int(48940)) {
                multiplier = multiplier * this.OwnerGame.SharedState.ItemManager.GetEnchantmentValue((EEnchantment)Consts.Int(48944), Tuning.Sim.Buildings.Enchantments.OverworkMult);
            }
            GarrisonUnit unit = this.m_Garrison.Pop();
            // Damage is a random fraction between ConsumeDamageMin and ConsumeDamageMax of the
            // unit's max health, scaled by the multiplier and the building's level
            // DamageMultiplier, plus the unit's bonus damage.
            Fixed damage = FixedMath.Lerp(Tuning.Sim.Buildings.Attack.ConsumeDamageMin, Tuning.Sim.Buildings.Attack.ConsumeDamageMax, Tuning.Rng.Value(Strings.Get(37707))) * unit.MaxHealth * multiplier;
            damage = damage * this.Building.DamageMultiplier;
            Fixed bonus = unit.BonusDamage * multiplier;
            Fixed total = damage + bonus;
            total = (Fixed)(FixedMath.Floor(total) + (!(total - (Fixed)FixedMath.Floor(total) > Tuning.Rng.Value(Strings.Get(37780))) ? Consts.Float(48952) : Consts.Float(48948)));
            // Clamped to the unit's remaining health before subtraction.
            total = FixedMath.Min(total, unit.Health);
            unit.Health = unit.Health - total;
            Fixed heroBonus;
            // The hero bonus is added after the health subtraction, so it raises only the recorded
            // damage, not the unit's loss.
            if (unit.IsHero) {
                heroBonus = Tuning.Sim.Units.HeroDamageFactor * this.Building.MaxHealth * multiplier;
                total = total + heroBonus;
            }
            int totalDamageDone = FixedMath.ToInt(total);
            if (totalDamageDone > Consts.Int(48956)) {
                if (this.Building.Side == this.OwnerGame.SharedState.Side) {
                    this.OwnerGame.SharedState.DamageDoneByPlayerBuildings += totalDamageDone;
                }
                this.OwnerGame.RecordUnitDamage(unit.WarriorType, (Fixed)totalDamageDone);
            }
            // A surviving unit is pushed back, its health shown on the main bar, and a
            // sacrifice-yield batch is produced and added to an achievement.
            if (unit.Health > (Fixed)Consts.Float(48960)) {
                this.m_Garrison.Push(unit);
                this.m_Bars.Main.Progress = unit.Health / unit.MaxHealth;
                Fixed amount = this.m_Battle.ItemManager.GetProductionAmount((ELevelObj)Consts.Int(48964)) * Tuning.Sim.Buildings.Production.SacrificeYield;
                int produced = this.Produce((EBattleResource)Consts.Int(48968), amount, this.Building.Addin.Level);
                Achievement producedAchievement = this.m_Battle.Game.SharedState.Achievements.Get((EChaosAchievementType)Consts.Int(48972));
                producedAchievement.Value = producedAchievement.Value + produced;
            } else {
                // A dead unit counts as lost; non-hero units refund their cost scaled by a
                // rank-based factor.
                this.OwnerBattle.BattleStatistics.UnitsLost += Consts.Int(48976);
                if ((int)unit.WarriorType == Consts.Int(48980) && unit.Rank == Tuning.Sim.Units.MaxRank) {
                    Achievement lossAchievement = this.m_Battle.Game.SharedState.Achievements.Get((EChaosAchievementType)Consts.Int(48984));
                    lossAchievement.Value = lossAchievement.Value + Consts.Int(48988);
                }
                unit.BonusDamage = (Fixed)Consts.Int(48992);
                if (!unit.IsHero) {
                    int refund = FixedMath.ToInt((Fixed)this.m_Battle.ItemManager.GetWarriorCost(unit.WarriorType) * UnitTables.RefundFactor(unit.Rank));
                    if (refund != 0) {
                        this.m_Battle.GameResourcesCurrent.Add((EBattleResource)Consts.Int(48996), refund);
                        if (ResourceDisplay.ShouldShow((EBattleResource)Consts.Int(49000), this.m_Game.SharedState.Side)) {
                            PopupManager popups = this.m_Game.World.Registry.GetTextPopups();
                            FixedVector position = this.Building.Position;
                            popups.ShowResource(position, (EBattleResource)Consts.Int(49004), refund);
                        }
                    }
                }
                if (unit.Unit != null) {
                    this.m_Units.Release(unit.Unit);
                }
                this.m_Bars.Main.Hide();
                // Emptying the reload restarts the building's reload cycle after losing a garrison
                // unit.
                this.m_Reload.Value = Meter.Zero;
                this.m_Battle.OnGarrisonUnitLost(unit.Unit);
                // The lost unit's record is handed to the registry at the building's position.
                this.m_Game.World.Registry.PlaceUnit(this.Building.Position, unit, (PlacementHint)null);
            }
        }

        /// <summary>
        /// Restarts the indicator meter and turns the bar alert on; UpdateDamageIndicator clears it
        /// once the meter refills.
        /// </summary>
        protected void ShowDamageIndicator() {
            this.m_DamageIndicator.Value = Meter.Zero;
            if (this.m_Bars != null) {
                this.m_Bars.Main.Alert = Consts.Int(49008) != 0;
            }
        }

        protected void HideDamageIndicator() {
            this.m_DamageIndicator.Value = Meter.One;
            if (this.m_Bars != null) {
                this.m_Bars.Main.Alert = Consts.Int(49012) != 0;
            }
        }

        /// <summary>
        /// Advances this building by dt0 seconds: enchantment timing first, then the state-specific
        /// branch, then visuals in every state.
        /// </summary>
        public override void Tick(Fixed dt0) {
            Fixed duration, remaining, blink;
            if ((int)this.m_Enchantment != Consts.Int(49016)) {
                duration = this.OwnerGame.SharedState.ItemManager.GetEnchantmentDuration(this.m_Enchantment);
                this.m_EnchantmentTime.Drain(dt0, duration);
                if (this.m_EnchantmentTime.IsEmpty) {
                    this.CancelEnchantment();
                } else {
                    // Remaining seconds = duration × remaining fraction; within EnchantBlinkTime
                    // the bar blinks with remaining / EnchantBlinkTime, e.g. 1.5 of 3 seconds
                    // gives 0.5.
                    remaining = duration * this.m_EnchantmentTime.Value;
                    if (remaining <= Tuning.Sim.Ui.EnchantBlinkTime) {
                        blink = remaining / Tuning.Sim.Ui.EnchantBlinkTime;
                        if (this.m_Bars != null) {
                            this.m_Bars.Main.Blink(blink);
                        }
                    }
                }
            }
            switch ((int)this.m_State - Consts.Int(49020)) {
                case 0: {
                        // The growth curve parameter depends on RiseStart relative to BuildTime,
                        // so short builds reach their health differently.
                        Fixed growth = (Fixed)Consts.Float(49024) - Tuning.Sim.Buildings.Construction.RiseStart / this.BuildTime;
                        Fixed healthBefore = FixedMath.Smooth((Fixed)Consts.Int(49028), growth, this.m_BuildProgress.Value);
                        // Progress step = dt0 / BuildTime: BuildTime 20 and dt0 0.1 add 0.005.
                        Fixed step = dt0 / this.m_BuildTime;
                        if ((int)this.m_Enchantment == Consts.Int(49032)) {
                            step = step * this.OwnerGame.SharedState.ItemManager.GetEnchantmentValue((EEnchantment)Consts.Int(49036), Tuning.Sim.Buildings.Enchantments.BuildSpeedMult);
                        }
                        // This enchantment speeds building at the cost of burning health each
                        // tick.
                        if ((int)this.m_Enchantment == Consts.Int(49040)) {
                            step = step * this.OwnerGame.SharedState.ItemManager.GetEnchantmentValue((EEnchantment)Consts.Int(49044), Tuning.Sim.Buildings.Enchantments.BuildSpeedMultAlt);
                            this.ApplyBurn(dt0);
                        }
                        this.m_BuildProgress.Add(step);
                        Fixed healthAfter = FixedMath.Smooth((Fixed)Consts.Int(49048), growth, this.m_BuildProgress.Value);
                        this.RefreshBuilding(this.Building);
                        Fixed maxHealth = this.OwnerGame.SharedState.ItemManager.GetMaxHealth(this.Building.Type);
                        // Health is added in step with the curve between the fractions before and
                        // after this step, so damage taken during construction stays subtracted.
                        healthBefore = maxHealth * ((Fixed)Consts.Float(49052) - Tuning.Sim.Buildings.General.StartHealthFraction) * healthBefore;
                        healthAfter = maxHealth * ((Fixed)Consts.Float(49056) - Tuning.Sim.Buildings.General.StartHealthFraction) * healthAfter;
                        // On the first step the curve value equals this constant, so health starts
                        // from StartHealthFraction of max health.
                        if (healthBefore == (Fixed)Consts.Float(49060)) {
                            this.Building.Health = maxHealth * Tuning.Sim.Buildings.General.StartHealthFraction;
                        }
                        Building building = this.Building;
                        building.Health = building.Health + (healthAfter - healthBefore);
                        if (this.m_BuildProgress.IsFull) {
                            this.m_State = (ConstructionState)Consts.Int(49064);
                            // Completion sets the flag from a constant, which also determines
                            // whether the sound check below can still play.
                            this.m_CompletionSoundPlayed = Consts.Int(49068) != 0;
                            if (this.m_Battle.SelectingEnabled) {
                                this.m_Battle.UpdateSelection();
                            }
                        }
                        if (!this.m_CompletionSoundPlayed) {
                            Fixed timeLeft = this.BuildTime * this.m_BuildProgress.Complement;
                            // Plays once when fewer than RiseEnd seconds remain, the point where
                            // RefreshBuilding switches from rising to its squash phase.
                            if (timeLeft < Tuning.Sim.Buildings.Construction.RiseEnd) {
                                ESide side = this.m_Building.Side;
                                AudioClip clip = (int)side != Consts.Int(49072) ? this.m_Battle.m_sndChaosBuildingComplete : this.m_Battle.m_sndOrderBuildingComplete;
                                this.m_Game.SoundPlayer.PlayOneShot(clip);
                                this.m_CompletionSoundPlayed = Consts.Int(49076) != 0;
                            }
                        }
                        break;
                    }
                // Operating order matters: production and reload read health changes from earlier
                // this tick, and enchantment effects heal or burn afterwards.
                case 1:
                    this.UpdateDamageIndicator(dt0);
                    this.UpdateProduction(dt0);
                    this.UpdateReload(dt0);
                    this.ApplyEnchantmentEffects(dt0);
                    this.UpdateExtras(dt0);
                    break;
                case 2: {
                        // Cancellation drains progress over BuildTime × CancelTimeFactor; once
                        // empty the building is removed from the game.
                        Fixed cancelTime = this.m_BuildTime * Tuning.Sim.Buildings.General.CancelTimeFactor;
                        this.m_BuildProgress.Drain(dt0, cancelTime);
                        if (this.m_BuildProgress.IsEmpty) {
                            this.OwnerGame.RemoveBuilding(this.Building);
                            if (this.m_Bars != null) {
                                this.HideBars();
                            }
                        } else {
                            // As progress drains, the scale moves toward the cancel scale.
                            this.Building.ScaleX = FixedMath.Lerp((Fixed)Consts.Float(49080), Tuning.Sim.Buildings.General.CancelScaleX, (Fixed)Consts.Float(49084) - this.m_BuildProgress.Value);
                            this.Building.ScaleY = FixedMath.Lerp((Fixed)Consts.Float(49088), Tuning.Sim.Buildings.General.CancelScaleY, (Fixed)Consts.Float(49092) - this.m_BuildProgress.Value);
                        }
                        break;
                    }
            }
            this.UpdateVisuals(dt0);
        }

        /// <summary>
        /// Returns as soon as any living monster of a configured side has this building as its
        /// brain's target building.
        /// </summary>
        protected bool IsTargetedByMonster() {
            LinkedList<Monster> monsters = this.m_Battle.Game.World.Registry.MonstersOfSide((ESide)Consts.Int(49096));
            foreach (Monster monster in monsters) {
                if (monster.Health > (Fixed)Consts.Int(49100) && (object)monster.Brain.TargetBuilding == (object)this.Building) {
                    return Consts.Int(49104) != 0;
                }
            }
            return Consts.Int(49108) != 0;
        }

        protected void UpdateVisuals(Fixed dt0) {
            if ((int)this.m_State == Consts.Int(49112)) {
                Fixed cancelTime = this.m_BuildTime * Tuning.Sim.Buildings.General.CancelTimeFactor;
                Fixed timeLeft = this.m_BuildProgress.Complement * cancelTime;
                // timeLeft / cancelTime equals BuildProgress.Complement, so progress 0.3 gives
                // 0.7; the guard substitutes a constant when it reaches the whole time.
                Fixed fraction = !(timeLeft >= cancelTime) ? timeLeft / cancelTime : (Fixed)Consts.Float(49116);
                this.Building.BuildFraction = fraction;
            } else if (this.m_HitFlash > (Fixed)Consts.Float(49120)) {
                // The flash fades by dt0 / FlashFadeRate per tick, and the displayed value is
                // capped by a constant.
                this.m_HitFlash = FixedMath.Max((Fixed)Consts.Float(49124), this.m_HitFlash - dt0 / Tuning.Sim.Buildings.Effects.FlashFadeRate);
                this.Building.Flash = FixedMath.Min(this.m_HitFlash, (Fixed)Consts.Float(49128));
            } else {
                this.Building.Flash = (Fixed)Consts.Float(49132);
            }
        }

        protected void ApplyEnchantmentEffects(Fixed dt0) {
            if ((int)this.m_Enchantment == Consts.Int(49136)) {
                // Buildings of one configured type use a separate repair rate.
                Fixed repairKey = (int)this.Building.Type != Consts.Int(49140) ? Tuning.Sim.Buildings.Enchantments.RepairRate : Tuning.Sim.Buildings.Enchantments.RepairRateSpecial;
                Fixed repairRate = this.OwnerGame.SharedState.ItemManager.GetEnchantmentValue((EEnchantment)Consts.Int(49144), repairKey);
                this.Heal(repairRate, dt0);
            }
            if ((int)this.m_Enchantment == Consts.Int(49148)) {
                Fixed regenKey = (int)this.Building.Type != Consts.Int(49152) ? Tuning.Sim.Buildings.Enchantments.RegenRate : Tuning.Sim.Buildings.Enchantments.RegenRateSpecial;
                Fixed regenRate = this.OwnerGame.SharedState.ItemManager.GetEnchantmentValue((EEnchantment)Consts.Int(49156), regenKey);
                this.Heal(regenRate, dt0);
            }
            if ((int)this.m_Enchantment == Consts.Int(49160)) {
                this.ApplyBurn(dt0);
            }
        }

        /// <summary>
        /// Reload time = base × a factor interpolated from DamagedReloadFactor at zero health
        /// toward a constant at full, then enchantment multipliers.
        /// </summary>
        protected Fixed GetReloadTime() {
            Fixed damageFactor = !(this.Building.MaxHealth == (Fixed)Consts.Float(49176)) ? FixedMath.Lerp(Tuning.Sim.Buildings.Attack.DamagedReloadFactor, (Fixed)Consts.Float(49184), this.Building.Health / this.Building.MaxHealth) : (Fixed)Consts.Float(49180);
            Fixed reloadTime = this.m_ReloadTime * damageFactor;
            if ((int)this.m_Enchantment == Consts.Int(49188)) {
                // This enchantment multiplies by the tuning value directly rather than through the
                // item manager.
                reloadTime = reloadTime * Tuning.Sim.Buildings.Enchantments.OverworkMult;
            }
            if ((int)this.m_Enchantment == Consts.Int(49192)) {
                reloadTime = reloadTime * this.OwnerGame.SharedState.ItemManager.GetEnchantmentValue((EEnchantment)Consts.Int(49196), Tuning.Sim.Buildings.Enchantments.ReloadTimeMult);
            }
            return reloadTime;
        }

        protected void UpdateReload(Fixed dt0) {
            // Firing pauses under one configured enchantment and for buildings whose base reload
            // does not exceed the threshold.
            if (this.m_ReloadTime > (Fixed)Consts.Float(49200) && (int)this.Enchantment != Consts.Int(49204)) {
                Fixed reloadTime = this.GetReloadTime();
                this.m_Reload.Fill(dt0, reloadTime);
                if (this.m_Reload.IsFull) {
                    // Once loaded, target searches happen only when the retarget timer completes a
                    // RetargetInterval cycle.
                    if (this.m_RetargetTimer.Tick(dt0, Tuning.Sim.Buildings.Attack.RetargetInterval)) {
                        if (this.m_Target != null) {
                            this.m_Reload.Value = (Fixed)Consts.Float(49208);
                            this.m_RetargetTimer.Value = Meter.One;
                        }
                        this.m_Target = this.FireAtTarget(this.m_Target);
                        if (this.m_Target != null) {
                            this.m_Reload.Value = (Fixed)Consts.Float(49212);
                            this.m_RetargetTimer.Value = Meter.One;
                            this.m_Target = null;
                            // Burst type: m_BurstCount cycles through Level plus a constant
                            // values; while nonzero the short BurstReload applies, so a length of
                            // 3 counts 1, 2, 0, giving two short reloads then a normal one.
                            if ((int)this.Building.Type == Consts.Int(49216)) {
                                int burstLength = base.Level + Consts.Int(49220);
                                this.m_BurstCount = (this.m_BurstCount + Consts.Int(49224)) % burstLength;
                                this.m_ReloadTime = this.m_BurstCount != 0 ? Tuning.Sim.Buildings.Attack.BurstReload : this.OwnerGame.SharedState.ItemManager.GetReloadTime(this.Building.Type);
                            }
                        } else {
                            // A failed search restores the normal reload time and restarts the
                            // burst.
                            this.m_ReloadTime = this.OwnerGame.SharedState.ItemManager.GetReloadTime(this.Building.Type);
                            this.m_BurstCount = Consts.Int(49228);
                        }
                    }
                    if (this.m_Bars != null) {
                        this.m_Bars.Main.Reset();
                    }
                }
                if (!this.m_Reload.IsFull && this.m_Bars != null) {
                    Fixed timeLeft = ((Fixed)Consts.Float(49232) - this.m_Reload.Value) * this.m_ReloadTime;
                    // The bar shrinks over the last ReloadBarFadeTime seconds: 0.25 seconds left
                    // of a 0.5 second fade gives half size.
                    Fixed alpha = !(timeLeft <= Tuning.Sim.Ui.ReloadBarFadeTime) ? (Fixed)Consts.Float(49236) : timeLeft / Tuning.Sim.Ui.ReloadBarFadeTime;
                    this.m_Bars.Main.Show();
                    this.m_Bars.Main.Width = Tuning.Sim.Ui.ReloadBarWidth * alpha;
                    this.m_Bars.Main.Height = Tuning.Sim.Ui.ReloadBarHeight * alpha;
                    this.m_Bars.Main.Fill = this.m_Reload.Value;
                }
            }
        }

        /// <summary>
        /// Returns one constant for either of two configured types and another for all others.
        /// </summary>
        public bool IsSpecialType() {
            ELevelObj type = this.Building.Type;
            if ((int)type == Consts.Int(49240) || (int)type == Consts.Int(49244)) {
                return Consts.Int(49248) != 0;
            }
            return Consts.Int(49252) != 0;
        }

        protected void UpdateProduction(Fixed dt0) {
            // Auto-train keeps production running even when the computed production time does not
            // exceed the threshold.
            if (this.m_ProductionTime > (Fixed)Consts.Float(49276) || this.m_AutoTrain) {
                if ((int)this.Enchantment != Consts.Int(49280)) {
                    // Recomputed every tick, so health changes and enchantments affect the cycle
                    // immediately.
                    this.m_ProductionTime = this.GetProductionTime();
                    if (this.m_Production.Tick(dt0, this.m_ProductionTime)) {
                        if (this.m_AutoTrain) {
                            this.m_Game.World.Registry.SpawnUnitFrom(this.Building);
                            this.OnProduced(Consts.Int(49284) != 0);
                        } else if ((int)this.Building.Type == Consts.Int(49288) && this.m_Garrison.Items.Count > Consts.Int(49292)) {
                            this.FightWithGarrison();
                        } else {
                            this.ProduceResources();
                            this.OnProduced(Consts.Int(49296) != 0);
                        }
                    }
                    // Only the local player's buildings show production progress.
                    if (this.Building.Side == this.m_Game.SharedState.Side && this.m_ProductionTime > (Fixed)Consts.Float(49300) && this.m_Bars != null) {
                        this.m_Bars.Secondary.Show();
                        this.m_Bars.Secondary.Fill = this.m_Production.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Refills the indicator after a hit and clears the alert once it is full.
        /// </summary>
        protected void UpdateDamageIndicator(Fixed dt0) {
            if (!this.m_DamageIndicator.IsFull) {
                this.m_DamageIndicator.Fill(dt0, Tuning.Sim.Buildings.General.DamageIndicatorTime);
                if (this.m_DamageIndicator.IsFull) {
                    this.HideDamageIndicator();
                }
            }
        }

        private void ApplyBurn(Fixed dt0) {
            Fixed health = this.Building.Health;
            if (health > (Fixed)Consts.Float(49304)) {
                // Burn per tick = BurnDamage × MaxHealth × dt0: 0.01, 300 and 0.5 give 1.5.
                Fixed burn = Tuning.Sim.Buildings.Enchantments.BurnDamage * this.Building.MaxHealth * dt0;
                // A lethal burn goes through OnHit so rewards, sounds and destruction run;
                // non-lethal burns skip the flash and meter setback.
                if (burn >= health) {
                    Achievement burnAchievement = this.m_Battle.Game.SharedState.Achievements.Get((EChaosAchievementType)Consts.Int(49308));
                    burnAchievement.Value = burnAchievement.Value + Consts.Int(49312);
                    this.OnHit(this.Building.Position, burn);
                } else {
                    this.Building.Health = health - burn;
                }
            }
        }

        /// <summary>
        /// Pops from the garrison and pushes onto the leaving queue until the count drops to a
        /// configured value.
        /// </summary>
        public void MoveGarrisonToLeaving() {
            while (this.m_Garrison.Items.Count > Consts.Int(49316)) {
                GarrisonUnit unit = this.m_Garrison.Pop();
                this.m_Leaving.Push(unit);
            }
        }

        /// <summary>
        /// Recomputes the stats and construction shape of the given building from its own addin,
        /// not necessarily this one.
        /// </summary>
        public void RefreshBuilding(Building building0) {
            Meter progress = building0.Addin.BuildProgress;
            ELevelObj type = building0.Type;
            ESide side = building0.Side;
            Fixed zero = (Fixed)Consts.Float(49320);
            Fixed maxHealth = this.m_Game.SharedState.ItemManager.GetMaxHealth(type);
            // Level scaling applies only when both side and type are nonzero; MaxHealth and
            // DamageMultiplier grow geometrically with Level minus an offset.
            if ((int)side != 0 && (int)type != 0) {
                if (maxHealth == zero) {
                    UnityEngine.Debug.LogError((object)Strings.Get(37853));
                }
                building0.MaxHealth = maxHealth * FixedMath.Pow(Tuning.Sim.Buildings.LevelGrowth.Health, (Fixed)(building0.Addin.Level - Consts.Int(49324)));
                building0.DamageMultiplier = FixedMath.Pow(Tuning.Sim.Buildings.LevelGrowth.Damage, (Fixed)(building0.Addin.Level - Consts.Int(49328)));
            }
            BuildingAddin addin;
            Fixed buildTime, timeLeft, depth;
            Meter rise, squash, settle, wobble, bounce;
            Fixed sizeGrowth;
            // Type zero is shown as rubble at a fixed depth and look.
            if ((int)type == 0) {
                building0.Position = new FixedVector(building0.Position.X, building0.Position.Y, Tuning.Sim.Buildings.Rubble.Depth);
                building0.Appearance = Tuning.Sim.Buildings.Rubble.Look;
            } else {
                addin = building0.Addin;
                buildTime = addin.BuildTime;
                timeLeft = buildTime * progress.Complement;
                depth = (Fixed)Consts.Float(49332);
                // More than RiseEnd seconds left: the building rises from below ground; BuildTime
                // 10, RiseEnd 2 and 6 seconds left subtract 4 / 8 = 0.5 from the rise constant.
                if (timeLeft > Tuning.Sim.Buildings.Construction.RiseEnd) {
                    rise = new Meter((Fixed)Consts.Float(49336) - (timeLeft - Tuning.Sim.Buildings.Construction.RiseEnd) / (buildTime - Tuning.Sim.Buildings.Construction.RiseEnd));
                    depth = rise.Lerp(building0.Height * Tuning.Sim.Buildings.Construction.FinalScaleX * (Fixed)Consts.Float(49340), (Fixed)Consts.Float(49344));
                    building0.ScaleX = Tuning.Sim.Buildings.Construction.FinalScaleX;
                    building0.ScaleY = Tuning.Sim.Buildings.Construction.FinalScaleY;
                } else if (timeLeft > Tuning.Sim.Buildings.Construction.RiseStart) {
                    squash = new Meter((Fixed)Consts.Float(49348) - (timeLeft - Tuning.Sim.Buildings.Construction.RiseStart) / (Tuning.Sim.Buildings.Construction.RiseEnd - Tuning.Sim.Buildings.Construction.RiseStart));
                    depth = Tuning.Sim.Buildings.Construction.SquashAmount * FixedMath.Sin(squash.Value * FixedMath.Pi);
                    building0.ScaleX = squash.Lerp(Tuning.Sim.Buildings.Construction.FinalScaleX, (Fixed)Consts.Float(49352));
                    building0.ScaleY = squash.Lerp(Tuning.Sim.Buildings.Construction.FinalScaleY, (Fixed)Consts.Float(49356));
                } else {
                    settle = new Meter((Fixed)Consts.Float(49360) - timeLeft / Tuning.Sim.Buildings.Construction.RiseStart);
                    wobble = new Meter(((Fixed)Consts.Float(49364) - (settle.Complement * settle.Complement) * (Fixed)Consts.Float(49368)) - settle.Complement * (Fixed)Consts.Float(49372));
                    bounce = new Meter((settle.Complement * settle.Complement) * (Fixed)Consts.Float(49376) + (settle.Complement * settle.Complement * settle.Complement) * (Fixed)Consts.Float(49380));
                    building0.ScaleX = (Fixed)Consts.Float(49384) + (Tuning.Sim.Buildings.Construction.BounceAmount * FixedMath.Sin(FixedMath.Pi * ((Fixed)Consts.Int(49388) + wobble.Value * (Fixed)Consts.Int(49392)))) * bounce.Value;
                    building0.ScaleY = (Fixed)Consts.Float(49396);
                }
                // Level size growth multiplies whatever phase scale was chosen, and the depth is
                // written into the position's third axis.
                sizeGrowth = FixedMath.Pow(Tuning.Sim.Buildings.LevelGrowth.Size, (Fixed)(((ConstructionAddin)addin).Level - Consts.Int(49400)));
                building0.ScaleX = building0.ScaleX * sizeGrowth;
                building0.ScaleY = building0.ScaleY * sizeGrowth;
                building0.Position = new FixedVector(building0.Position.X, building0.Position.Y, depth);
            }
        }
    }
}
