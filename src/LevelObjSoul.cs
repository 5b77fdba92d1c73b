/*
 * Simulates one building on the battlefield from placement to removal, stepped by Update with a
 * fixed-point time delta. The value in m_eLevelObjState picks each tick's work. StartBuilding or
 * RaiseFromUnderground start a rise driven by m_levelObjPhase. Normal runs the sell timer,
 * production or resurrection, firing, enchantment healing and warrior spawning, while Collapse,
 * usually reached from TakeDamage, sinks the model until it is handed to God for flattening. The
 * GUI object exists only between ShowGUI and HideGUI, so most methods check it for null, and
 * UpdateLevelObj turns the phases, level and health into the model's position, scale, maximum
 * health and damage multiplier.
 */
using System;
using System.Collections.Generic;
using static Global;
using UnityEngine;


/// <summary>
/// Game, Battle, God, SharedState, Level and ExperienceNow come from the ModelSoul base; this class
/// adds the building timers, warrior containers and phases.
/// </summary>
public class LevelObjSoul : ModelSoul
{
    // Timers
    private FixedPoint m_fReloadTime; // seconds
    /// <summary>
    /// Position inside the current burst, kept modulo the rapid-fire limit. It returns to 0 after
    /// the last shot of a burst and whenever a cycle finds no target, and 0 means the next reload
    /// is the full one.
    /// </summary>
    private int m_nRapidFireCount; // done rapid-fire so far


    // Damage strength
    public FixedPoint DamageStrength { get; set; }

    // GUI
    public LevelObjGUI GUI { get; set; }

    // Target
    public Model SelectedTargetModel { get; set; }

    // Phases
    private Phase m_aimingPhase = new Phase();
    /// <summary>
    /// Starts at MAX, and the constructor sets MAX again, so a finished building can aim at once
    /// without a first reload.
    /// </summary>
    private Phase m_reloadPhase = new Phase(Phase.MAX);

    public Phase AimingPhase { get { return m_aimingPhase; } set { m_aimingPhase = value; } }

    public Phase ReloadPhase { get { return m_reloadPhase; } set { m_reloadPhase = value; } }

    // Building spawning
    private FixedPoint m_fResourceProductionTime; // seconds, 0 - not producing resource
    /// <summary>
    /// Progress of the current production or resurrection cycle. Its length is cached in
    /// m_fResourceProductionTime, which is 0 for types that do not produce; that value is refreshed
    /// each Normal tick and in CheckForPossibilityToResurrect.
    /// </summary>
    private Phase m_resourceProductionPhase = new Phase();

    public Phase ResourceProductionPhase
    {
        get { return m_resourceProductionPhase; }
        set { m_resourceProductionPhase = value; }
    }

    /// <summary>
    /// The code here only tests this total for being above zero, to allow the short bounce at the
    /// start of every later production cycle.
    /// </summary>
    protected uint m_nResourcesProduced;

    /// <summary>
    /// Unknown until StartBuilding or RaiseFromUnderground runs; in that state Update only runs the
    /// enchantment timer and UpdateModel, since Unknown falls to the default case.
    /// </summary>
    protected ELevelObjState m_eLevelObjState;

    /// <summary>
    /// The phase climbs from MIN to MAX while Building or Raising and falls from MAX to MIN while
    /// Collapsing; UpdateLevelObj reads it to place and scale the model.
    /// </summary>
    public Phase LevelObjPhase { get { return m_levelObjPhase; } set { m_levelObjPhase = value; } }
    /// <summary>
    /// True while a Castle or MainCamp holds a reserved dead soul. It makes the production cycle
    /// last the resurrection time and end with a resurrection instead of produced resources.
    /// </summary>
    protected bool m_bResurrectWarriors;

    // Phases
    protected Phase m_levelObjPhase = new Phase();

    public ELevelObjState LevelObjState { get { return m_eLevelObjState; } set { m_eLevelObjState = value; } }

    // Building spawning
    public FixedPoint BuildTime { get; set; }

    // Model
    public LevelObjModel Model { get { return base.Model as LevelObjModel; } set { base.Model = value; } }

    // Enchantments
    protected EEnchantment m_eEnchantment = Global.EEnchantment.Unknown;
    /// <summary>
    /// Fraction of the enchantment's duration still left; ApplyEnchantment sets it to MAX and
    /// Update lowers it until MIN removes the enchantment.
    /// </summary>
    protected Phase m_enchantmentPhase = new Phase(Phase.MIN);
    /// <summary>
    /// At MAX the sell button may be used; DisableSellButton drops it to MIN and UpdateSellButton
    /// raises it back over NoSellAfterHitTime.
    /// </summary>
    private readonly Phase m_disabledSellButtonPhase = new Phase(Phase.MAX);

    /// <summary>
    /// Only one enchantment is active at a time; Unknown means none.
    /// </summary>
    public EEnchantment Enchantment { get { return m_eEnchantment; } }

    public Phase EnchantmentPhase { get { return m_enchantmentPhase; } }

    // Spawning warriors
    protected FixedPoint m_fTimeToSpawnWarrior = 0f;
    protected FixedPoint m_fTimeToHealWarrior = 0f;
    /// <summary>
    /// Warriors held inside the building, such as the prisoners of a SlavesCage or trainees below
    /// the level cap.
    /// </summary>
    protected WarriorsInBuildingContainer m_allWarriorsWaiting = new WarriorsInBuildingContainer();

    public WarriorsInBuildingContainer AllWarriorsWaiting
    {
        get { return m_allWarriorsWaiting; }
        set { m_allWarriorsWaiting = value; }
    }

    /// <summary>
    /// Warriors queued to leave the building; UpdateSpawnWarriors releases them one at a time at
    /// the SpawnDelay pace.
    /// </summary>
    protected WarriorsInBuildingContainer m_allWarriorsSpawning = new WarriorsInBuildingContainer();

    public WarriorsInBuildingContainer AllWarriorsSpawning
    {
        get { return m_allWarriorsSpawning; }
        set { m_allWarriorsSpawning = value; }
    }

    // Played Complete Sound
    public bool PlayedBuildingCompleteSound { get; set; }

    /// <summary>
    /// Only sets up phases, state and build time; StartBuilding or RaiseFromUnderground must still
    /// be called before Update advances anything.
    /// </summary>
    public LevelObjSoul(Game game, Battle battle, LevelObjModel model, God god)
    {
        Game = game;
        Battle = battle;
        Model = model;
        God = god;

        LevelObjPhase.Value = Phase.MIN;
        LevelObjState = ELevelObjState.Unknown;

        AimingPhase.Value = Phase.MIN;
        ReloadPhase.Value = Phase.MAX;

        // BuildTime is the divisor for every rise, jump and collapse step in Update and
        // UpdateLevelObj.
        BuildTime = Game.SharedState.ItemManager.GetConstructionTime(model.LevelObj);

        DamageStrength = 0f;
    }

    /// <summary>
    /// Resets the soul to a fresh level-1 construction: it clears experience, production count,
    /// target and resurrection flag, and reloads the base reload time.
    /// </summary>
    public void StartBuilding()
    {
        m_levelObjPhase.Value = Phase.MIN;
        m_eLevelObjState = ELevelObjState.Building;
        // A new Phase object replaces the aiming phase rather than only resetting its value, so a
        // Phase taken earlier from AimingPhase is no longer the one in use.
        m_aimingPhase = new Phase(Phase.MIN);
        m_resourceProductionPhase.Value = Phase.MIN;
        ExperienceNow = 0;
        Level = 1;
        m_nResourcesProduced = 0;
        m_fResourceProductionTime = GetEffectiveResourceProductionTime();
        m_fReloadTime = Game.SharedState.ItemManager.GetBuildingReloadTime(Model.LevelObj);
        SelectedTargetModel = null;
        m_bResurrectWarriors = false;
        PlayedBuildingCompleteSound = false;
        // Registers the model's current position with the grid of level objects.
        Game.World.LevelObjs.Grid.UpdateModelPosition(Model);
    }

    /// <summary>
    /// Like a build, but the Raising case in Update only advances the phase at
    /// fDeltaTime/BuildTime, with no health gain and no enchantment speed-up. UpdateLevelObj runs
    /// at once, so the model is placed for phase MIN before the first tick.
    /// </summary>
    public void RaiseFromUnderground()
    {
        m_levelObjPhase.Value = Phase.MIN;
        m_eLevelObjState = ELevelObjState.Raising;
        UpdateLevelObj();
    }

    /// <summary>
    /// Tells whether an enchantment fits this building; ApplyEnchantment does not call it and
    /// checks only the state. Side-bound enchantments depend on Model.Side, while Explosives
    /// depends only on the type, so a Chaos GuardTower is accepted too.
    /// </summary>
    public bool CanApplyEnchantment(EEnchantment eEnchantment)
    {
        if (m_eLevelObjState != ELevelObjState.Building &&
            m_eLevelObjState != ELevelObjState.Normal)
        {
            return false;
        }

        ELevelObj eLevelObjType = Model.LevelObj;

        // Type 0 is the empty building place handled separately in UpdateLevelObj; neither it nor
        // Unknown can be enchanted.
        if (eLevelObjType == ELevelObj.Unknown || eLevelObjType == 0)
        {
            return false;
        }

        switch (eEnchantment)
        {
            case EEnchantment.Armour:
            case EEnchantment.Repair:
            case EEnchantment.DoubleEffort:
                return Model.Side == ESide.Order;

            case EEnchantment.Explosives:
                return eLevelObjType == ELevelObj.GuardTower ||
                       eLevelObjType == ELevelObj.CannonTower ||
                       eLevelObjType == ELevelObj.Castle;

            case EEnchantment.PatchUp:
            case EEnchantment.Fear:
            case EEnchantment.Spikes:
            case EEnchantment.Overwork:
                return Model.Side == ESide.Chaos;

            default:
                return false;
        }
    }

    //Get Cannon Towers With Explosives Count
    protected int GetCannonTowersWithExplosivesCount()
    {
        // Counts every cannon tower in the world whose soul carries Explosives. ApplyEnchantment
        // stores the new enchantment before StartEffectOfEnchantment runs, so the tower being
        // enchanted is counted already: enchanting a fifth tower while four others have it gives
        // 5.
        int count = 0;

        WorldLevelObjManager worldLevelObjManager = Battle.Game.World.LevelObjs;
        foreach (var levelObj in worldLevelObjManager.List(ELevelObj.CannonTower))
        {
            if (levelObj.Soul.Enchantment == EEnchantment.Explosives)
            {
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// Runs only when the enchantment actually changes, never on a renewal of the same one.
    /// </summary>
    protected void StartEffectOfEnchantment(EEnchantment eEnchantment)
    {
        switch (eEnchantment)
        {
            case EEnchantment.Explosives:

                //Achievement System
                if (Model.LevelObj == ELevelObj.CannonTower &&
                    GetCannonTowersWithExplosivesCount() >= 5)
                {
                    // Progress rises only when a cannon tower switches to Explosives while five or
                    // more towers, itself included, carry it.
                    SharedState.Achievements.Find(EOrderAchievementType.UltimatePower)
                        .Progress += 1;
                }

                // Explosives changes this building's fire range and damage, so the battle's entity
                // selection is refreshed.
                Battle.UpdateEntitySelection();
                break;

            default:
                break;
        }

        //Achievement System
        if (Model.LevelObj == ELevelObj.MainCamp)
        {
            // This check sits outside the switch, so any enchantment that starts on a MainCamp,
            // whatever its kind, adds one.
            SharedState.Achievements.Find(EChaosAchievementType.Shaman)
                .Progress += 1;
        }
    }

    /// <summary>
    /// Called when an enchantment is replaced or removed. When Fear ends on a building that is a
    /// target type, warriors are checked again for attacking it, ignoring all enchantments.
    /// </summary>
    protected void EndEffectOfEnchantment(EEnchantment eEnchantment)
    {
        switch (eEnchantment)
        {
            case EEnchantment.Explosives:
                Battle.UpdateEntitySelection();
                break;

            case EEnchantment.Fear:
                if (Model.EffectiveTargetType != EEntityType.None)
                {
                    Battle.TargetingManager.CheckForWarriorsToAttackTargetedLevelObjIgnoringAllEnchantments(Model);
                }
                break;
        }
    }

    /// <summary>
    /// Only shows a floating text for the player's own side, and the level must already have been
    /// raised. Level 2 gets its own text; any other level gets the top-level text.
    /// </summary>
    public void LevelUp()
    {
        if (Game.SharedState.Side == Model.Side)
        {
            FlyingResourcesText flyingText = Game.World.FlyingResourcesTexts.Create();
            // The text starts at the model's position lifted by its height, so it appears above
            // the roof.
            FixedVector3 f3Position = Model.Position + new FixedVector3(0.0f, Model.Height, 0.0f);

            switch (Model.Soul.Level)
            {
                case 2:
                    flyingText.SetupPositveTextFlyUp(f3Position, this.SharedState.Texts.GetText("BuildingLevel2"));
                    break;
                default:
                    flyingText.SetupPositveTextFlyUp(f3Position, this.SharedState.Texts.GetText("BuildingTopLevel"));
                    break;
            }
        }
    }

    /// <summary>
    /// Only the Building and Normal states accept enchantments; others are ignored without notice.
    /// Applying the active enchantment again only refreshes its timer. A different one first ends
    /// the old effect, then starts the new one.
    /// </summary>
    public void ApplyEnchantment(EEnchantment eEnchantment)
    {
        if (m_eLevelObjState == ELevelObjState.Building ||
            m_eLevelObjState == ELevelObjState.Normal)
        {
            if (m_eEnchantment != eEnchantment)
            {
                if (m_eEnchantment != EEnchantment.Unknown)
                {
                    EndEffectOfEnchantment(m_eEnchantment);
                }

                m_eEnchantment = eEnchantment;

                StartEffectOfEnchantment(m_eEnchantment);
            }

            // Runs for new and repeated enchantments alike, giving the full duration again.
            m_enchantmentPhase.Value = Phase.MAX;

            // Creates the GUI if it was hidden, so the enchantment icon can appear.
            ShowGUI();
        }
    }

    /// <summary>
    /// Used on expiry and by Collapse. The phase returns to MAX so nothing stale is left, though
    /// ApplyEnchantment also sets MAX when the next enchantment comes.
    /// </summary>
    public void RemoveEnchantment()
    {
        if (m_eEnchantment != EEnchantment.Unknown)
        {
            EndEffectOfEnchantment(m_eEnchantment);
        }

        if (GUI != null)
        {
            GUI.LevelObjEnchantment.Hide();
        }

        m_eEnchantment = EEnchantment.Unknown;
        m_enchantmentPhase.Value = Phase.MAX;
    }

    /// <summary>
    /// Creates the GUI on first use and again after HideGUI. The health bar is always shown, and
    /// the enchantment icon only while an enchantment is active; other bars are shown by the update
    /// methods that need them.
    /// </summary>
    public void ShowGUI()
    {
        if (GUI == null)
        {
            GUI = new LevelObjGUI(Battle, Game.World, Model);
        }

        GUI.HealthBar.Show();

        if (m_eEnchantment != Global.EEnchantment.Unknown)
        {
            GUI.LevelObjEnchantment.Show();
        }
    }

    /// <summary>
    /// Hides every GUI element and drops the object, so later calls see null until ShowGUI builds a
    /// new one.
    /// </summary>
    public void HideGUI()
    {
        if (GUI != null)
        {
            GUI.HealthBar.Hide();
            GUI.LevelObjEnchantment.Hide();
            GUI.SellButton.Hide();
            GUI.ReloadBar.Hide();
            GUI.ProductionBar.Hide();
            GUI.SlaveInCage.Hide();
            GUI = null;
        }
    }

    /// <summary>
    /// Moves every waiting warrior into the spawning queue, then asks God for one later spawn per
    /// queued warrior, counting those already queued. With 2 waiting and 1 already spawning, 3
    /// spawns are requested. Nothing happens when no warrior is waiting.
    /// </summary>
    protected void ForceSpawnAllWarriorsNow()
    {
        bool bSpawnWaitingWarriorsNow = m_allWarriorsWaiting.List.Count > 0;
        if (bSpawnWaitingWarriorsNow)
        {
            StartSpawningAllWaitingWarriors();
            for (int i = 0; i < m_allWarriorsSpawning.List.Count; ++i)
            {
                God.SpawnRandomWarriorFromBuildingLater(Model);
            }
        }
    }

    /// <summary>
    /// Turns the building into a collapsing wreck. The enchantment's end effect runs first and the
    /// GUI is hidden. The phase is then set to MAX so the Collapsing case in Update can count it
    /// down to MIN.
    /// </summary>
    public void Collapse()
    {
        RemoveEnchantment(); 
        HideGUI(); 
        Model.Highlighting = LevelObjModel.EHighlighting.None; 
        m_levelObjPhase.Value = Phase.MAX; 
        m_eLevelObjState = ELevelObjState.Collapsing; 
        UpdateLevelObj();
        // The model leaves the selection and the list of selectables, and its node is cleared, so
        // it can no longer be picked.
        Battle.DeselectedIfSelected(Model);
        if (Model.SelectableNode != null)
        {
            Game.World.AllSelectables.Remove(Model.SelectableNode);
        }
        Model.SelectableNode = null;
        // Warriors inside, including cage prisoners, are sent out rather than left in the wreck.
        ForceSpawnAllWarriorsNow();
    }

    /// <summary>
    /// Applies one hit. It lowers health, slows reload and production, records statistics, then
    /// runs either the destruction path or the damage sound. Every call on a living building, even
    /// one that rounds to zero, disables the sell button and restarts the damage shake.
    /// </summary>
    public override void TakeDamage(FixedVector3 vAttackerPosition, FixedPoint fOriginalDamage)
    {
        if (Model.IsDead) // dead buildings don't take damage
        {
            return; // no change
        }

        //Disable Building Sell Button for some time
        DisableSellButton();

        FixedPoint fDamage = fOriginalDamage;
        FixedPoint fAllHealthNow = Model.HealthNow;
        // Armour scales the damage by the item manager's effect factor. The next line rounds
        // without bias: it keeps the integer part and adds 1 when the fractional part is above a
        // NetRandom draw. If the draw is uniform on [0,1), 7.3 becomes 8 about 30% of the time and
        // 7 otherwise.
        if (m_eEnchantment == EEnchantment.Armour)
        {
            fDamage *= Game.SharedState.ItemManager.GetEnchantmentEffect(EEnchantment.Armour, Global.Consts.Battle.Enchantments.Effect.Armour);
        }

        //unstochastic fractional chance to reudce damage
        fDamage = MathFixed.FloorToInt(fDamage) + ((fDamage - (FixedPoint)MathFixed.FloorToInt(fDamage)) > Global.NetRandom.GetValue("WarriorSoul(374).TakeDamage()") ? 1.0f : 0f); 
        // Clamped to the health left, so statistics and Battle.OnDamage count only health actually
        // lost: 12 damage on 5 health records 5.
        fDamage = MathFixed.Min(fDamage, fAllHealthNow);
        fAllHealthNow = MathFixed.Max(0.0f, fAllHealthNow - fDamage);
        Model.HealthNow = fAllHealthNow;
        Battle.OnDamage(fDamage);

        //Track damage received
        if (Model.Side == Game.SharedState.Side)
        {
            Battle.BattleStatistics.TotalPlayerBuildingDamageToday += fDamage;
        }

        // DamageStrength goes back to 1 on every hit; UpdateModel drains it over
        // DamageShakeDuration and uses it for damage shading and shake.
        DamageStrength = 1.0f;

        // the battle can get boring if the buildings fire at full rate 
        // without the damage even slowing them down
        FixedPoint fPenalerProgress = (Global.Consts.Battle.LevelObjs.ProductivityPenaltyDamageAdd + fDamage) /
                                            Model.HealthMax * Global.Consts.Battle.LevelObjs.ProductivityPenaltyMult;

        // The penalty above grows with the damage relative to maximum health, plus a fixed add so
        // even small hits count. It is passed to Decrement together with the effective reload or
        // production time, the same way Update passes a time step and a duration.
        FixedPoint fReloadTime = GetEffectiveReloadTime();
        // A zero time means the building does not fire or does not produce, so that phase is left
        // alone.
        if (fReloadTime > 0.0f)
        {
            m_reloadPhase.Decrement(fPenalerProgress, fReloadTime);
        }

        FixedPoint fResourceProductionTime = GetEffectiveResourceProductionTime();
        if (fResourceProductionTime > 0.0f)
        {
            m_resourceProductionPhase.Decrement(fPenalerProgress, fResourceProductionTime);
        }

        bool bOrder = Model.Side == ESide.Order;

        // Destroyed?
        if (Model.IsDead)
        {
            //Achievement System
            if (Model.Side != Game.SharedState.Side)
            {
                // Only the destruction of a building not on the player's side advances these two
                // achievements.
                SharedState.Achievements.Find(EChaosAchievementType.Demolisher)
                    .Progress += 1;
                SharedState.Achievements.Find(EChaosAchievementType.Demolisher1000)
                    .Progress += 1;
            }

            God.NotifyBuildingDestroyed(Model);

            //Generate Faith for Order
            Faith newFaith = Battle.ItemManager.GetLevelObjFaithOnDestruction(Model.LevelObj, Level);
            // Both Faith and ChaosFood are generated at the building's position on every
            // destruction; the item manager sets the amounts by type and level.
            Battle.OnBattleResourceGenerated(Model.Position, newFaith);

            //Generate Chaos Food for Chaos
            ChaosFood newChaosFood = Game.SharedState.ItemManager.GetLevelObjChaosFoodOnDestruction(Model.LevelObj, Level);
            Battle.OnBattleResourceGenerated(Model.Position, newChaosFood);

            // play explosion sound
            AudioClip clip = !bOrder ? Battle.m_sndChaosBuildingDestroyed : Battle.m_sndOrderBuildingDestroyed;
            Game.SoundPlayer.PlayOneShot(clip);

            // kill all prisoners
            if (Model.LevelObj == ELevelObj.SlavesCage)
            {
                // Prisoners are only taken off the trapped counters here; they stay in the waiting
                // list until Collapse moves them into the spawning queue.
                foreach (var warriorInBuild in AllWarriorsWaiting.List)
                {
                    //Player made underground prisoners escape, please update underground warriors count
                    ESide prisonerSide = ItemDataManager.GetWarriorSide(warriorInBuild.Warrior);
                    Battle.God.DecrementTrappedWarriorsCounters(warriorInBuild.Warrior, prisonerSide);
                }
            }

            // give'm alll xp
            Battle.Warriors.ShareExperienceForAllWarriorsOnDeath(Model);

            // play the collpase anim
            Collapse();
        }
        else // survived
        {
            // play the damage sound
            AudioClip clip = !bOrder
                                    ? Battle.m_sndChaosBuildingDamageList[
                                        UnityEngine.Random.Range(0, Battle.m_sndChaosBuildingDamageList.Length)]
                                    : Battle.m_sndOrderBuildingDamageList[
                                        UnityEngine.Random.Range(0, Battle.m_sndOrderBuildingDamageList.Length)];

            //Volume depends on OriginalDamage, but in a limited range
            FixedPoint fVolume;
            // Volume follows the damage before Armour and rounding. It is clamped to a range and
            // linear in between: with thresholds 10 and 50 and volumes 0.2 and 1.0, a hit of 30
            // gives 0.2 + 0.8*20/40 = 0.6. The damage clip is picked with UnityEngine.Random,
            // which affects only the sound.
            if (fOriginalDamage <= Consts.Audio.Volume.BuildingDamageForEffectsMin)
            {
                fVolume = Consts.Audio.Volume.BuildingDamageEffectsMin;
            }
            else if (fOriginalDamage >= Consts.Audio.Volume.BuildingDamageForEffectsMax)
            {
                fVolume = Consts.Audio.Volume.BuildingDamageEffectsMax;
            }
            else
            {
                fVolume = Consts.Audio.Volume.BuildingDamageEffectsMin +
                          (Consts.Audio.Volume.BuildingDamageEffectsMax -
                           Consts.Audio.Volume.BuildingDamageEffectsMin)
                          *
                          (fOriginalDamage - Consts.Audio.Volume.BuildingDamageForEffectsMin)
                          /
                          (Consts.Audio.Volume.BuildingDamageForEffectsMax -
                           Consts.Audio.Volume.BuildingDamageForEffectsMin);
            }
            // The clamped volume is then scaled by the player's master sound volume.
            fVolume *= SharedState.MasterSoundVolume;

            Battle.FrequentSoundsManager.Play(clip, fVolume);

            //Relod again when taking damage, while it is in this state
            if (Model.LevelObj == ELevelObj.SlavesCage && !m_reloadPhase.IsAtMax())
            {
                // A cage hit while its reload is not full starts that reload over; a full reload
                // phase is left as it is.
                m_reloadPhase.Value = Phase.MIN;
            }
        }
    }

    // resurrect stuff
    public static FixedPoint GetResurrectTime(LevelObjModel mainBuilding, WarriorInBuilding deadWarrior)
    {
        // The factor 1/(0.5 + 0.5*level) is 1 at building level 1, about 0.67 at level 2 and 0.5
        // at level 3, so higher main buildings resurrect faster. It multiplies the warrior's base
        // time and ResurrectTimeMult raised to its effective level minus one.
        FixedPoint fMainBuildingMult = (FixedPoint)(1.0f / (0.5f + 0.5f * mainBuilding.Soul.Level));
        FixedPoint fResurrectTime = ItemDataManager.GetWarriorResurrectTime(deadWarrior.Warrior);
        int nLevel = ItemDataManager.GetWarriorEffectiveLevel(deadWarrior.Level);

        FixedPoint fTime = fResurrectTime *
                           MathFixed.Pow(Global.Consts.Battle.Warriors.LevelUp.ResurrectTimeMult, (FixedPoint)(nLevel - 1)) *
                           fMainBuildingMult;
        return fTime;
    }

    /// <summary>
    /// Seconds per production or resurrection cycle. Types outside the two switch groups get 0,
    /// which UpdateResourceProduction treats as not producing. The base time is scaled by damage,
    /// from DamageSlowDownMax at zero health to 1 at full, so at half health it is halfway between
    /// them. It is then scaled by the DoubleEffort or Overwork time factor.
    /// </summary>
    protected FixedPoint GetEffectiveResourceProductionTime()
    {
        FixedPoint fResourceProductionTime = 0.0f;

        switch (Model.LevelObj)
        {
            case ELevelObj.Castle:
            case ELevelObj.MainCamp:
                // With a reserved soul, the cycle lasts as long as resurrecting that warrior;
                // otherwise it lasts as long as the building's normal production.
                fResourceProductionTime = m_bResurrectWarriors
                    ? GetResurrectTime(Model,
                                       Game.World.DeadWarriorSoulsManager.
                                           GetWarriorAboutToResurrect(Model))
                    : Game.SharedState.ItemManager.GetBuildingProductionSpeed(Model.LevelObj);
                break;

            case ELevelObj.Cottage:
            case ELevelObj.Temple:
            case ELevelObj.Slaughterhouse:
            case ELevelObj.SlavesCage:
                fResourceProductionTime = Game.SharedState.ItemManager.GetBuildingProductionSpeed(Model.LevelObj);
                break;
        }

        // A zero HealthMax uses a factor of 1 and avoids dividing by zero.
        FixedPoint fByDamageMult = Model.HealthMax == 0.0f
                                            ? 1.0f
                                            : MathFixed.Lerp(Global.Consts.Battle.LevelObjs.Production.DamageSlowDownMax,
                                                                    1.0f, Model.HealthNow/Model.HealthMax);

        //Rage Enchantments
        FixedPoint fRageTimeMult = 1.0f;
        switch (Model.Soul.Enchantment)
        {
            case EEnchantment.DoubleEffort:
                fRageTimeMult = Game.SharedState.ItemManager.GetEnchantmentEffect(
                    EEnchantment.DoubleEffort, Global.Consts.Battle.Enchantments.Effect.DoubleEffortTimeMult);
                break;

            case EEnchantment.Overwork:
                fRageTimeMult = Game.SharedState.ItemManager.GetEnchantmentEffect(
                    EEnchantment.Overwork, Global.Consts.Battle.Enchantments.Effect.OverworkEffortTimeMult);
                break;
        }

        FixedPoint fTime = fResourceProductionTime*fByDamageMult*
                           fRageTimeMult;
        return fTime;
    }

    /// <summary>
    /// Linear between the building's minimum and maximum damage: effectiveness 0 gives the minimum
    /// and 1 the maximum. With 10 and 20 and effectiveness 0.25, the result is 12.5.
    /// </summary>
    protected FixedPoint GetWeaponDamage(FixedPoint fEffectiveness)
    {
        FixedPoint fDamageMin = Battle.ItemManager.GetBuildingDamageMin(Model.LevelObj);
        FixedPoint fDamageMax = Battle.ItemManager.GetBuildingDamageMax(Model.LevelObj);

        FixedPoint fResult = fDamageMin + (fDamageMax - fDamageMin)*fEffectiveness;

        return fResult;
    }

    /// <summary>
    /// Base firing range, widened by the Explosives radius factor while that enchantment is active;
    /// FireAtEnemies uses it for every range check.
    /// </summary>
    public FixedPoint GetEffectiveFireRange()
    {
        FixedPoint fFireRange = Battle.ItemManager.GetBuildingFiringRange(Model.LevelObj);

        // enchantment
        if (Enchantment == EEnchantment.Explosives)
        {
            fFireRange *= Game.SharedState.ItemManager.GetEnchantmentEffect(
                EEnchantment.Explosives, Global.Consts.Battle.Enchantments.Effect.ExplosivesRadiusMult);
        }

        return fFireRange;
    }

    /// <summary>
    /// Picks a target and fires one projectile. TryFindBetterTarget may first replace the kept
    /// target. A building target is then kept as it is, while a warrior target is dropped if dead
    /// or out of range. Next, any enemy warrior in range is tried, and a building is searched only
    /// when no warrior is found.
    /// </summary>
    protected Model FireAtEnemies(Model selectedTargetModel)
    {
        ESide eMyTeam = Model.Side;
        ESide eEnemyTeam = eMyTeam == ESide.Order ? ESide.Chaos : ESide.Order;


        FixedPoint fFireRange = GetEffectiveFireRange();

        Battle.TargetingManager.TryFindBetterTarget(eEnemyTeam, fFireRange, eMyTeam, Model, ref selectedTargetModel);

        //Check whether currently targeting model is still valid one
        var selectedLevelObjModel = selectedTargetModel as LevelObjModel;
        var selectedWarriorModel = selectedTargetModel as WarriorModel;

        if (selectedLevelObjModel == null)
        {
            if (selectedWarriorModel != null)
            {
                FixedVector3 f3DronPositionDiff = selectedWarriorModel.Position - Model.Position;
                FixedPoint fDronDistance = f3DronPositionDiff.Magnitude();

                if (fDronDistance > fFireRange || selectedWarriorModel.IsDead)
                {
                    selectedWarriorModel = null;
                }
            }

            if (selectedWarriorModel == null)
            {
                // The warrior search uses the x and y of the position, since z is the height in
                // this code.
                selectedWarriorModel = God.World.Warriors.FindAnyWarriorWithinRange(
                    new FixedVector2(Model.Position.x, Model.Position.y), fFireRange, eEnemyTeam);
            }
        }


        if (selectedWarriorModel == null && selectedLevelObjModel == null)
        {
            //Check all levelObj inside area
            FixedVector2 vSearchPosition = (FixedVector2) Model.Position;
            // The building search takes no range, so the result is checked against the fire range
            // below with a full 3D distance.
            selectedLevelObjModel = God.World.LevelObjs.FindNearestBuilding(vSearchPosition, eEnemyTeam);

            if (selectedLevelObjModel != null)
            {
                FixedVector3 f3BuildingPositionDiff = selectedLevelObjModel.Position - Model.Position;
                FixedPoint fBuildingDistance = f3BuildingPositionDiff.Magnitude();

                if (fBuildingDistance > fFireRange)
                {
                    selectedLevelObjModel = null;
                }
            }
        }

        //Fire!
        if (selectedWarriorModel != null || selectedLevelObjModel != null)
        {
            FixedPoint newDamageMult = Model.DamageMult;

            //Get effectiveness
            FixedPoint fEffectiveness = Battle.GetHitStrengthMult(Model.Side);

            // DamageMult grows with the building level and is set in UpdateLevelObj; the battle's
            // hit strength for this side sets where the shot falls between minimum and maximum
            // damage.
            FixedPoint fNewDamage = GetWeaponDamage(fEffectiveness) * newDamageMult;

            //Effect of enchantment
            if (m_eEnchantment == EEnchantment.Explosives)
            {
                fNewDamage *= Game.SharedState.ItemManager.GetEnchantmentEffect(
                    EEnchantment.Explosives, Global.Consts.Battle.Enchantments.Effect.ExplosivesDamageMult);
            }

            //Poison tower
            FixedPoint fPoisonDamage = 0.0f;
            // Poison applies only to shots at a warrior. It grows with the same per-level factor,
            // so a level-3 PoisonTower deals PoisonPerDartDamage times that factor squared.
            if (selectedWarriorModel != null)
            {
                if (Model.LevelObj == ELevelObj.PoisonTower)
                {
                    fPoisonDamage = Consts.Battle.Warriors.PoisonPerDartDamage *
                                       MathFixed.Pow(Consts.Battle.LevelObjs.LevelUp.DamageMult, (FixedPoint)(Level - 1));
                }
                selectedTargetModel = selectedWarriorModel;
            }
            else //selectedWarriorModel == null
            {
                selectedTargetModel = selectedLevelObjModel;
            }

            //Cannon Tower
            FixedPoint fCannonTowerAdditionalDamage = 0.0f;
            // Splash is taken from the final hit damage, after Explosives, and grows linearly with
            // level: at level 2 it is twice the level-1 share.
            if (Model.LevelObj == ELevelObj.CannonTower)
            {
                fCannonTowerAdditionalDamage = fNewDamage * Consts.Battle.LevelObjs.Weapons.CannonBallSplashDamageMult * Model.Soul.Level;
            }

            // Damage, poison and splash travel with the projectile; nothing is taken from the
            // target here.
            Battle.ProjectilesManager.FireProjectile(Model, selectedTargetModel, fNewDamage, fPoisonDamage, fCannonTowerAdditionalDamage);

            //Fire Sound
            AudioClip clFireSound = GetBuildingFireSound();
            FixedPoint fSoundVolume = SharedState.MasterSoundVolume * Consts.Audio.Volume.BuildingFireEffects;
            Battle.FrequentSoundsManager.Play(clFireSound, fSoundVolume);
        }

        // When nothing was fired, the value returned is the one TryFindBetterTarget left in
        // selectedTargetModel.
        return selectedTargetModel;
    }

    //GetBuildingFireSound
    private AudioClip GetBuildingFireSound()
    {
        // Fire sound per building type; types not listed get null.
        switch (Model.LevelObj)
        {
            case ELevelObj.Castle:
            case ELevelObj.GuardTower:
                return Battle.m_sndGuardTowerFire;

            case ELevelObj.CannonTower:
                return Battle.m_sndCannonTowerFire;

            case ELevelObj.MainCamp:
            case ELevelObj.ScoutTower:
                return Battle.m_sndScoutTowerFire;

            case ELevelObj.PoisonTower:
                return Battle.m_sndPoisonTowerFire;

            default:
                return null;
        }
    }

    /// <summary>
    /// Adds an upgraded warrior of the given kind to this building and records its creation with
    /// God.
    /// </summary>
    protected void ProduceWarrior(EWarrior eWarrior)
    {
        // create the warrior, train him, send to battlefield
        God.AddWarriorToBuilding(Model, eWarrior, bUpgrade: true); //spawn upgraded warrior
        God.RegisterNewWarriorCreated(eWarrior);
    }

    /// <summary>
    /// Gives every waiting warrior rounded experience. A warrior whose experience goes above its
    /// maximum loses that maximum, gains one level and gets the next threshold, so 95 of 100 plus
    /// 10 leaves 5 at the next level. At most one level is gained per warrior per call.
    /// </summary>
    protected void TrainWarriorsInBuilding(FixedPoint fGiveXP)
    {
        foreach (var warrior in m_allWarriorsWaiting.List)
        {
            //Add experience
            warrior.ExperienceNow += MathFixed.RoundToInt(fGiveXP);

            //Train Warrior
            if (warrior.ExperienceNow > warrior.ExperienceMax)
            {
                warrior.ExperienceNow -= warrior.ExperienceMax;
                warrior.Level++;

                // The threshold for the new level is looked up with level minus one as the index.
                warrior.ExperienceMax = ItemDataManager.GetWarriorLevelUpExperience(warrior.Warrior, warrior.Level - 1);

                //Spawn Warrior
                if (warrior.Level == Global.Consts.Battle.Warriors.LevelCap)
                {
                    // A warrior reaching the level cap leaves the waiting list for the spawning
                    // queue, with the first Castle found as its home. The loop stops right after,
                    // so it does not go on enumerating a list it has just changed.
                    m_allWarriorsSpawning.Add(warrior);
                    m_allWarriorsWaiting.List.Remove(warrior);

                    LevelObjModel homeCastle = Battle.Game.World.LevelObjs.FindFirstLevelObj(ELevelObj.Castle);
                    warrior.Home = homeCastle;

                    break; //pretend there is only one max level warrior
                }
            }
        }
    }

    /// <summary>
    /// Counts living Order buildings; the Temple uses the count as its bonus.
    /// </summary>
    protected int GetOrderBuildingsCount()
    {
        int nBuildingsCount = 0;
        LinkedList<LevelObjModel> ally = Game.World.LevelObjs.List(ESide.Order);
        foreach (var op in ally)
        {
            if (op.IsAlive)
            {
                nBuildingsCount++;
            }
        }
        return nBuildingsCount;
    }

    /// <summary>
    /// Amount of one production cycle, built as a new object of the base quantity's runtime type,
    /// so the Add and SetUnsafeValue calls below act on it and not on the item manager's object.
    /// Activator.CreateInstance needs that type to have a public parameterless constructor.
    /// Slaughterhouses add one Rage per Order soul in the dead souls manager, and Temples one per
    /// living Order building.
    /// </summary>
    public BattleResource GetResourcesProducedAmount()
    {
        BattleResource bonus = Game.SharedState.ItemManager.GetBuildingProductionQuantity(Model.LevelObj);
        BattleResource fResult = Activator.CreateInstance(bonus.GetType()) as BattleResource;
        fResult.Add(bonus);

        // Bonus
        if (Model.LevelObj == ELevelObj.Slaughterhouse)
        {
            int nOrderWarriorDeadCount = Game.World.DeadWarriorSoulsManager.GetSoulsCount(ESide.Order);
            if (nOrderWarriorDeadCount > 0)
            {
                Rage bonusRage = new Rage();
                bonusRage.SetUnsafeValue(nOrderWarriorDeadCount);
                fResult.Add(bonusRage);
            }
        }

        if (Model.LevelObj == ELevelObj.Temple)
        {
            int nBuildingsCount = GetOrderBuildingsCount();
            if (nBuildingsCount > 0)
            {
                Rage bonusRage = new Rage();
                bonusRage.SetUnsafeValue(nBuildingsCount);
                fResult.Add(bonusRage);
            }
        }

        // The level factor is 1 + (Level - 1)*ProductionAdd, rounded to an integer: an amount of
        // 14 at level 3 with ProductionAdd 0.25 becomes 14*1.5 = 21.
        FixedPoint fLevelBonus = ((FixedPoint)fResult.GetSaferInt() *
                           ((FixedPoint)1.0f + (FixedPoint)(Level - 1) * Global.Consts.Battle.LevelObjs.LevelUp.ProductionAdd));
        int nLevelBonus = MathFixed.RoundToInt(fLevelBonus);
        fResult.SetUnsafeValue(nLevelBonus);

        return fResult;
    }

    protected void ProduceResource(BattleResource nAmount)
    {
        Battle.OnBattleResourceGenerated(Model.Position, nAmount);

        // For the code here, the total only needs to become non-zero, which enables the production
        // bounce in UpdateLevelObj.
        m_nResourcesProduced += (uint)nAmount.GetSaferInt();
    }

    protected void ProduceSomeResources()
    {
        BattleResource nResourceProduced = GetResourcesProducedAmount();
        ProduceResource(nResourceProduced);
    }

    /// <summary>
    /// Heals a fraction of maximum health per second, capped at the maximum: 0.02 per second over
    /// 0.5 seconds on 1000 maximum health adds 10.
    /// </summary>
    protected void RepairOverTime(FixedPoint fHealPerSecond, FixedPoint fDeltaTime)
    {
        Model.HealthNow = MathFixed.Min(Model.HealthNow + fDeltaTime * fHealPerSecond * Model.HealthMax, Model.HealthMax);
    }

    public void UpdateGUI(FixedPoint fDeltaTime)
    {
        if (GUI != null)
        {
            GUI.Update(fDeltaTime);
        }
    }

    /// <summary>
    /// The kept target survives from one aiming cycle to the next and is cleared after each shot;
    /// this clears it early when it is the given building, so it is not aimed at.
    /// </summary>
    public void MakeSureToNotUse(LevelObjModel levelObj)
    {
        if (SelectedTargetModel == levelObj)
        {
            SelectedTargetModel = null;
        }
    }

    /// <summary>
    /// Hurts one random prisoner once per production cycle of a SlavesCage. The delay constant,
    /// scaled by Overwork, multiplies the damage rather than timing anything, since the production
    /// cycle decides when this runs. A surviving prisoner goes back into the cage and yields Rage.
    /// A dead one yields statistics, achievements, ChaosFood and a dead soul, and the battle is
    /// told the trap may lure another enemy.
    /// </summary>
    protected void TrapTorture()
    {
        FixedPoint fReloadTime = Global.Consts.Battle.LevelObjs.Weapons.SlavesCageTortureDelay;
        if (m_eEnchantment == EEnchantment.Overwork)
        {
            fReloadTime *= Game.SharedState.ItemManager.GetEnchantmentEffect(
                    EEnchantment.Overwork, Global.Consts.Battle.Enchantments.Effect.OverworkReloadMult);
        }

        // The prisoner is taken out of the waiting list and is put back further down only if still
        // alive.
        WarriorInBuilding warrior = m_allWarriorsWaiting.TakeRandom();

        // A NetRandom-chosen share between the cage minimum and maximum, applied to the prisoner's
        // maximum health and scaled by the delay.
        FixedPoint fDamage = MathFixed.Lerp(Consts.Battle.LevelObjs.Weapons.Damage.SlavesCageMin,
                             Consts.Battle.LevelObjs.Weapons.Damage.SlavesCageMax,
                             Global.NetRandom.GetValue("LevelObjSoul(894).TrapTorture()"))*warrior.HealthMax*
                         fReloadTime;

        // The cage's level-based DamageMult scales the torture as it scales projectile damage.
        fDamage *= Model.DamageMult;

        //Add poison damage
        FixedPoint fPoisonDamage = warrior.PoisonDamage*fReloadTime;

        // Poison already on the prisoner adds its rate times the delay.
        FixedPoint fInflictedDamage = fDamage + fPoisonDamage;
        // Same unbiased rounding as in TakeDamage; the next line clamps to the prisoner's health,
        // so health never goes below zero.
        fInflictedDamage = MathFixed.FloorToInt(fInflictedDamage) +
                            (fInflictedDamage - (FixedPoint)MathFixed.FloorToInt(fInflictedDamage) > Global.NetRandom.GetValue("LevelObjSoul(899).TrapTorture()") ? 1.0f : 0); //unstochastic fractional chance to increase damage
        fInflictedDamage = MathFixed.Min(fInflictedDamage, warrior.HealthNow);
        warrior.HealthNow -= fInflictedDamage;

        //Summoned warriors suffer additional damage from torture
        if (warrior.Summoned)
        {
            // Summoned prisoners lose an extra share of maximum health, again clamped to what is
            // left, and it counts toward the reported damage.
            var fExtraDamage = MathFixed.Min(Global.Consts.Battle.Spells.Effect.DuplicateHeathLoss*warrior.HealthMax*
                                  fReloadTime, warrior.HealthNow);
            warrior.HealthNow -= fExtraDamage;
            fInflictedDamage += fExtraDamage;
        }

        // Only whole positive damage is reported, and player statistics count only a cage on the
        // player's side.
        int nInflictedDamage = MathFixed.RoundToInt(fInflictedDamage);
        if (nInflictedDamage > 0)
        {
            if (Model.Side == Game.SharedState.Side)
            {
                Game.SharedState.DamageDoneByPlayerBuildings += nInflictedDamage;
            }
            God.NotifyDamageDoneToWarrior(warrior.Warrior, nInflictedDamage);
        }

        if (warrior.IsAlive)
        {
            m_allWarriorsWaiting.Add(warrior);

            // The prisoner bar in the GUI shows the remaining health fraction.
            GUI.SlaveInCage.Health = warrior.HealthNow/warrior.HealthMax;

            //Production of resources
            BattleResource nResourceProduced = GetResourcesProducedAmount();
            FixedPoint fProductionMult = Consts.Battle.LevelObjs.Production.SlavesCageWithPrisonerMult;
            Rage newRage = new Rage();
            // Rage equals one normal production amount times the prisoner multiplier, rounded: a
            // production of 10 with a multiplier of 1.5 gives 15.
            newRage.SetUnsafeValue(MathFixed.RoundToInt(nResourceProduced.GetSaferInt() * fProductionMult));
            ProduceResource(newRage);

            //Achievement system
            SharedState.Achievements.Find(EChaosAchievementType.Inquisitor)
                .Progress += newRage.GetSaferInt();
        }
        else //if not alive
        {
            Battle.BattleStatistics.KilledInSlaveCage++;

            //Achievement system
            if (warrior.Warrior == EWarrior.Paladin &&
                warrior.Level == Global.Consts.Battle.Warriors.LevelCap)
            {
                SharedState.Achievements.Find(EChaosAchievementType.WastedTalent)
                          .Progress += 1;
            }

            // Poison is cleared on the dead warrior before it is handed to SpawnNewSoul below.
            warrior.PoisonDamage = 0;

            //Chaos Food
            if (!warrior.Summoned)
            {
                ChaosFood chaosFood = new ChaosFood();
                // ChaosFood equals the warrior's kill reward times the death-reward factor for its
                // level, rounded; summoned prisoners give none.
                chaosFood.SetUnsafeValue(
                    MathFixed.RoundToInt(Battle.ItemManager.GetWarriorChaosFoodOnKill(warrior.Warrior).GetSaferInt() *
                    ItemDataManager.GetWarriorDeathRewardMult(warrior.Level)));
                ProduceResource(chaosFood);
            }

            // Only warriors that have a home are registered as killed.
            if (warrior.Home != null)
            {
                God.RegisterWarriorKilled(warrior.Warrior);
            }

            GUI.SlaveInCage.Hide();
            // After a death, the reload phase starts over from MIN.
            m_reloadPhase.Value = Phase.MIN;
            Battle.NotifyWarriorDied(warrior.Warrior);
            Game.World.DeadWarriorSoulsManager.SpawnNewSoul(Model.Position, Model.Position, warrior, null);

            //Decrease counters for trapped warriors
            ESide warriorSide = ItemDataManager.GetWarriorSide(warrior.Warrior);
            Battle.God.DecrementTrappedWarriorsCounters(warrior.Warrior, warriorSide);
            // Runs after the trapped counters drop, so the notice sees the freed place.
            Battle.NotifyTrapMayLureAnotherEnemyWarrior(Model);

        }
    }

    /// <summary>
    /// Called by every TakeDamage; the no-sell timer restarts even if the button was already
    /// disabled.
    /// </summary>
    protected void DisableSellButton()
    {
        m_disabledSellButtonPhase.Value = Phase.MIN;
        
        if (GUI != null)
        {
            GUI.SellButton.Enabled = false;
        }
    }

    /// <summary>
    /// Called by UpdateSellButton once the timer reaches MAX.
    /// </summary>
    protected void EnableSellButton()
    {
        m_disabledSellButtonPhase.Value = Phase.MAX;

        if (GUI != null)
        {
            GUI.SellButton.Enabled = true;
        }
    }
    

    /// <summary>
    /// One simulation tick. The enchantment timer runs first in every state, then the state case,
    /// and UpdateModel last in every state, so shake and collapse shading follow any state change
    /// made in this tick.
    /// </summary>
    public override void Update(FixedPoint fDeltaTime)
    {
        //Enchantment
        if (m_eEnchantment != EEnchantment.Unknown)
        {
            FixedPoint fEnchantmentDuration = Game.SharedState.ItemManager.GetEnchantmentDuration(m_eEnchantment);
            // The phase drops by the time step over the full duration, so its value is the
            // fraction left; multiplied back by the duration, it gives the seconds left.
            m_enchantmentPhase.Decrement(fDeltaTime, fEnchantmentDuration);

            if (m_enchantmentPhase.IsAtMin())
            {
                RemoveEnchantment();
            }
            else
            {
                FixedPoint fEnchantmentTimeLeft = fEnchantmentDuration*m_enchantmentPhase.Value;

                // The icon fades linearly during the last FadeOutTime seconds: with a fade time of
                // 2 seconds and 0.5 left, alpha is 0.25.
                if (fEnchantmentTimeLeft < Consts.UI.Enchantment.FadeOutTime)
                {
                    FixedPoint fAlphaMult = fEnchantmentTimeLeft/Consts.UI.Enchantment.FadeOutTime;

                    if (GUI != null)
                    {
                        GUI.LevelObjEnchantment.SetTransparency(fAlphaMult);
                    }
                }
            }
        }

        //Phase Up
        switch (m_eLevelObjState)
        {
            case ELevelObjState.Raising: // after teleporting underground building
                // Raising advances only the phase, with no health gain and no enchantment
                // speed-up.
                FixedPoint fBuildDelta1 = fDeltaTime/BuildTime;
                m_levelObjPhase.Increment(fBuildDelta1);
                UpdateLevelObj();
                if (m_levelObjPhase.IsAtMax())
                {
                    m_eLevelObjState = ELevelObjState.Normal;
                }
                break;

            case ELevelObjState.Building: // building moving up to its planned height
                // The health gain is spread over the part of the build before the last JumpToTime
                // seconds. With BuildTime 10 and JumpToTime 2 this limit is 0.8, so raise progress
                // reaches 1 at phase 0.8.
                FixedPoint fInvertJumpToTime = 1.0f - Global.Consts.Battle.LevelObjs.Spawning.JumpToTime/BuildTime;
                // jump to point
                FixedPoint fOldRaiseProgress = MathFixed.InverseLerp(0, fInvertJumpToTime, m_levelObjPhase.Value);

                // move up
                FixedPoint fBuildDelta2 = fDeltaTime/BuildTime;
                if (m_eEnchantment == EEnchantment.DoubleEffort)
                {
                    fBuildDelta2 *= Game.SharedState.ItemManager.GetEnchantmentEffect(
                        EEnchantment.DoubleEffort, Global.Consts.Battle.Enchantments.Effect.DoubleEffortConstructionSpeedMult);
                }
                if (m_eEnchantment == EEnchantment.Overwork)
                {
                    fBuildDelta2 *= Game.SharedState.ItemManager.GetEnchantmentEffect(
                        EEnchantment.Overwork, Global.Consts.Battle.Enchantments.Effect.OverworkConstructionSpeedMult);
                    // Overwork speeds up the build but drains health every tick.
                    TakeDamageFromOverwork(fDeltaTime);
                }

                m_levelObjPhase.Increment(fBuildDelta2);
                FixedPoint fRaiseProgress = MathFixed.InverseLerp(0, fInvertJumpToTime, m_levelObjPhase.Value);

                // update model
                UpdateLevelObj();

                // get some more health when raised
                FixedPoint fMaxHealth = Game.SharedState.ItemManager.GetLevelObjHealth(Model.LevelObj);

                // Progress turns into health. The building starts at SpawnHealthMult of its
                // maximum and gains the rest in step with progress, so with a maximum of 1000 and
                // SpawnHealthMult 0.3 it starts at 300 and gains 700 over the rise.
                fOldRaiseProgress = fMaxHealth * (1.0f - Global.Consts.Battle.LevelObjs.SpawnHealthMult) * fOldRaiseProgress;
                fRaiseProgress = fMaxHealth * (1.0f - Global.Consts.Battle.LevelObjs.SpawnHealthMult) * fRaiseProgress;

                // At zero old progress, health is set to the starting share; after that only the
                // difference is added, so damage taken while building stays subtracted.
                if (fOldRaiseProgress == 0.0f)
                {
                    Model.HealthNow = fMaxHealth * Global.Consts.Battle.LevelObjs.SpawnHealthMult;
                }

                Model.HealthNow += fRaiseProgress - fOldRaiseProgress;

                // check for end of building
                if (m_levelObjPhase.IsAtMax())
                {
                    // Completion also sets the sound flag, so the check below plays nothing on the
                    // completing tick.
                    m_eLevelObjState = ELevelObjState.Normal;

                    PlayedBuildingCompleteSound = true;
                    if (Battle.SelectingEnabled)
                    {
                        // Select the selectables again; this SelectableNode has been replaced in UpdateModels()!
                        Battle.UpdateEntitySelection();
                    }
                }

                //Building complete sound
                if (!PlayedBuildingCompleteSound)
                {
                    // The sound plays once BuildTime times the phase's InvValue is at or below
                    // RaiseToTime, the same product and threshold UpdateLevelObj uses to choose
                    // the rise stage.
                    FixedPoint fCheckTime = BuildTime * m_levelObjPhase.InvValue;
                    if (fCheckTime <= Global.Consts.Battle.LevelObjs.Spawning.RaiseToTime)
                    {
                        ESide side = Model.Side;
                        AudioClip clip = side != ESide.Order
                                            ? Battle.m_sndChaosBuildingComplete
                                            : Battle.m_sndOrderBuildingComplete;
                        Game.SoundPlayer.PlayOneShot(clip);
                        PlayedBuildingCompleteSound = true;
                    }
                }
                break;

            case ELevelObjState.Normal: // built already
                {
                    // A finished building updates, in this order: the sell timer, production,
                    // firing, enchantment healing or drain, and warrior spawning.
                    UpdateSellButton(fDeltaTime);
                    UpdateResourceProduction(fDeltaTime);
                    UpdateFiringAtEnemies(fDeltaTime);
                    ApplyUpgradesEffect(fDeltaTime);
                    UpdateSpawnWarriors(fDeltaTime);
                    break;
                }
            case ELevelObjState.Collapsing: // collpasing the building
                {
                    // Collapse lasts BuildTime times CollapseMult. While the phase falls, the
                    // model is squashed toward the collapsed scales and sunk by its height: at
                    // phase 0.25 it sits three quarters of its height below ground. At MIN it is
                    // handed to God for flattening.
                    FixedPoint fCollapseTime = BuildTime * Global.Consts.Battle.LevelObjs.CollapseMult;
                    m_levelObjPhase.Decrement(fDeltaTime, fCollapseTime);
                    if (m_levelObjPhase.IsAtMin())
                    {
                        // remove the object
                        God.AddLevelObjForFlattening(Model);
                        if (GUI != null)
                        {
                            HideGUI();
                        }
                    }
                    else
                    {
                        Model.ScaleUp = MathFixed.Lerp(1.0f, Global.Consts.Battle.LevelObjs.CollapsedScaleUp,
                                                        1.0f - m_levelObjPhase.Value);
                        Model.ScaleSides = MathFixed.Lerp(1.0f, Global.Consts.Battle.LevelObjs.CollapsedScaleSides,
                                                          1.0f - m_levelObjPhase.Value);
                        Model.Position = new FixedVector3(Model.Position.x, Model.Position.y,
                                                          -Model.Height*(1.0f - m_levelObjPhase.Value));
                    }
                    break;
                }
            default:
                break;
        }

        // update model
        UpdateModel(fDeltaTime);
    }

    /// <summary>
    /// True when any living Order warrior has this building as its home; only the Order list is
    /// searched.
    /// </summary>
    protected bool HaveWarriorsReturningHome()
    {
        var fellows = Battle.Game.World.Warriors.List(ESide.Order);
        foreach (var fellow in fellows)
        {
            if (fellow.IsAlive)
            {
                if (fellow.Soul.Home == Model)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Sets shading and shake for this tick. While collapsing, shading is the collapse phase's
    /// InvValue capped at 1 and shake has the fixed death strength. Otherwise the damage strength
    /// fades to zero.
    /// </summary>
    protected void UpdateModel(FixedPoint fDeltaTime)
    {
        // shaking
        if (m_eLevelObjState == ELevelObjState.Collapsing)
        {
            FixedPoint fCollapseTime = BuildTime * Global.Consts.Battle.LevelObjs.CollapseMult;
            FixedPoint fValue = m_levelObjPhase.InvValue * fCollapseTime;
            FixedPoint fShading = fValue >= fCollapseTime ? 1.0f : fValue / fCollapseTime;

            Model.CollapseShadingStrength = fShading;
            Model.ShakeStrength = Global.Consts.Battle.LevelObjs.Damage.Shake.DeathShakeStrength;
        }
        else
            if (DamageStrength > 0.0f)
            {
                // Fades over DamageShakeDuration: with a duration of 0.5 seconds, each 0.1-second
                // tick removes 0.2.
                DamageStrength = MathFixed.Max(0.0f, DamageStrength - fDeltaTime / Global.Consts.Battle.LevelObjs.Damage.Shake.DamageShakeDuration);

                FixedPoint fShading = MathFixed.Min(DamageStrength, 1.0f);
                Model.DamageShadingStrength = fShading;

                FixedPoint fLifeLeft = Model.HealthNow / Model.HealthMax;

                // Shake is scaled by a lerp from the minimum at zero health to the maximum at full
                // health, so a healthier building shakes harder after the same hit.
                Model.ShakeStrength = fShading * MathFixed.Lerp(Global.Consts.Battle.LevelObjs.Damage.Shake.DamageShakeStrengthMin,
                                                          Global.Consts.Battle.LevelObjs.Damage.Shake.DamageShakeStrengthMax,
                                                          fLifeLeft);
            }
            else
            {
                Model.DamageShadingStrength = 0.0f;
                Model.ShakeStrength = 0.0f;
            }
    }

    /// <summary>
    /// Per-tick enchantment effects on a finished building: Repair and PatchUp heal, with their own
    /// rates for Castle and MainCamp, and Overwork drains health.
    /// </summary>
    protected void ApplyUpgradesEffect(FixedPoint fDeltaTime)
    {
        //Apply repair
        if (m_eEnchantment == EEnchantment.Repair)
        {
            FixedPoint fEnchantmentEffectType =
                (Model.LevelObj == ELevelObj.Castle ? Global.Consts.Battle.Enchantments.Effect.RepairCastle :
                                         Global.Consts.Battle.Enchantments.Effect.RepairNormal);

            FixedPoint fRepairEffectivness = Game.SharedState.ItemManager.GetEnchantmentEffect(
                EEnchantment.Repair, fEnchantmentEffectType);

            RepairOverTime(fRepairEffectivness, fDeltaTime);
        }

        //Apply patch up
        if (m_eEnchantment == EEnchantment.PatchUp)
        {
            FixedPoint fEnchantmentEffectType =
                (Model.LevelObj == ELevelObj.MainCamp ? Global.Consts.Battle.Enchantments.Effect.PatchUpMainCamp :
                                     Global.Consts.Battle.Enchantments.Effect.PatchUpNormal);

            FixedPoint fRepairEffectivness = Game.SharedState.ItemManager.GetEnchantmentEffect(
                EEnchantment.PatchUp, fEnchantmentEffectType);

            RepairOverTime(fRepairEffectivness, fDeltaTime);
        }

        //Apply damage from overwork
        if (m_eEnchantment == EEnchantment.Overwork)
        {
            TakeDamageFromOverwork(fDeltaTime);
        }
    }

    /// <summary>
    /// Releases one queued warrior each time the timer reaches zero, then pushes the timer back by
    /// SpawnDelay. The timer starts at 0, so the first warrior leaves on the first tick the queue
    /// is non-empty and the battle allows spawning. With SpawnDelay 1 and 0.25-second ticks, the
    /// next ones leave every fourth tick. The timer keeps its value when the queue empties.
    /// </summary>
    protected void UpdateSpawnWarriors(FixedPoint fDeltaTime)
    {
        bool bShouldSpawnWarriorsNow = m_allWarriorsSpawning.List.Count > 0 && Battle.ShouldSpawnWarriors(Model.Side);

        if (bShouldSpawnWarriorsNow)
        {
            m_fTimeToSpawnWarrior += fDeltaTime;

            bool bShouldSpawnWarriorNow = m_fTimeToSpawnWarrior >= 0.0f;

            if (bShouldSpawnWarriorNow)
            {
                God.SpawnRandomWarriorFromBuildingLater(Model);
                m_fTimeToSpawnWarrior -= Consts.Battle.Warriors.SpawnDelay;
            }
        }

    }

    /// <summary>
    /// Effective seconds between shots. The base reload time is scaled by damage, from
    /// DamageSlowDownReloadMax at zero health to 1 at full health. It is then scaled by Overwork or
    /// DoubleEffort, and finally by the battle's combat effectiveness for this side at this level.
    /// </summary>
    protected FixedPoint GetEffectiveReloadTime()
    {
        //Fit damage by building health
        FixedPoint fByDamageMult = Model.HealthMax == 0.0f
                                            ? 1.0f
                                            : MathFixed.Lerp(Global.Consts.Battle.LevelObjs.Weapons.DamageSlowDownReloadMax,
                                                                    1.0f, Model.HealthNow / Model.HealthMax);

        FixedPoint fTime = m_fReloadTime * fByDamageMult;

        //Overwork
        if (m_eEnchantment == EEnchantment.Overwork)
        {
            // Only one of the two factors can apply, since one enchantment is active at a time.
            fTime *= Global.Consts.Battle.Enchantments.Effect.OverworkReloadMult;
        }
        else
        {
            if (m_eEnchantment == EEnchantment.DoubleEffort)
            {
                fTime *= Game.SharedState.ItemManager.GetEnchantmentEffect(
                    EEnchantment.DoubleEffort, Global.Consts.Battle.Enchantments.Effect.DoubleEffortReloadMult);
            }
        }

        //Rush and Slumber effect
        FixedPoint fLevel = new FixedPoint(Level, false) / new FixedPoint(Global.Consts.Battle.LevelObjs.LevelUp.LevelCap, false);
        // The level is passed as a fraction of the building level cap, so level 2 of 3 gives about
        // 0.67.
        FixedPoint fEffectiveness = Battle.GetCombatEffectiveness(Model.Side, fLevel, false);

        // Effectiveness 0 gives the worst daytime factor and 1 the best.
        FixedPoint fTimeMult = MathFixed.Lerp(Global.Consts.Battle.LevelObjs.Weapons.WorstDaytimeReloadMult, Global.Consts.Battle.LevelObjs.Weapons.BestDaytimeReloadMult, fEffectiveness);
        fTime *= fTimeMult;

        FixedPoint fResult = fTime;

        return fResult;
    }

    /// <summary>
    /// Reloads, then aims in cycles of AimingTimeMax once loaded, and tries a shot at the end of
    /// each cycle. Nothing happens while the base reload time is zero or less or while PatchUp is
    /// active. A cycle that starts without a kept target and finds none leaves the reload full, so
    /// aiming simply repeats.
    /// </summary>
    protected void UpdateFiringAtEnemies(FixedPoint fDeltaTime)
    {
        // someone there? Not if won->wait mode
        if (m_fReloadTime > 0.0f && Enchantment != EEnchantment.PatchUp)
        {
            FixedPoint fReloadTime = GetEffectiveReloadTime();

            // reload
            m_reloadPhase.Increment(fDeltaTime, fReloadTime);
            if (m_reloadPhase.IsAtMax()) // ready to fire
            {
                // A shot is tried only when IncrementCycled returns true.
                if (m_aimingPhase.IncrementCycled(fDeltaTime, Consts.Battle.LevelObjs.Weapons.AimingTimeMax))
                {
                    // big guns aim better when timeout occurs - not during all time spent aimaing
                    if (SelectedTargetModel != null)
                    {
                        // With a kept target, the phases are reset before firing as well as after
                        // the shot.
                        m_reloadPhase.Value = 0.0f;
                        m_aimingPhase.Value = Phase.MAX;
                    }

                    // closest warrior or random warrior or nearest building
                    SelectedTargetModel = FireAtEnemies(SelectedTargetModel);
                
                    if (SelectedTargetModel != null)
                    {
                        m_reloadPhase.Value = 0.0f;
                        m_aimingPhase.Value = Phase.MAX;
                        SelectedTargetModel = null;

                        // Burst length is 1 for most types, the building level for Castle,
                        // GuardTower, MainCamp and ScoutTower, and one more for PoisonTower. With
                        // a limit of 3 the counter goes 1, 2, 0, so two short RapidReload waits
                        // are followed by a full reload; with 1 every reload is full. The limit
                        // must be at least 1 for the modulo below, which the Level of 1 set by
                        // StartBuilding keeps.
                        int nRapidFireLimit = 1;
                        switch (Model.LevelObj)
                        {
                            case ELevelObj.Castle:
                            case ELevelObj.GuardTower:
                            case ELevelObj.MainCamp:
                            case ELevelObj.ScoutTower:
                                nRapidFireLimit = Level;
                                break;

                            case ELevelObj.PoisonTower:
                                nRapidFireLimit = Level + 1;
                                break;

                            default:
                                break;
                        }

                        m_nRapidFireCount = (m_nRapidFireCount + 1) % nRapidFireLimit;
                        m_fReloadTime = m_nRapidFireCount != 0
                                            ? Consts.Battle.LevelObjs.Weapons.ReloadTime.RapidReload
                                            : Game.SharedState.ItemManager.GetBuildingReloadTime(
                                                Model.LevelObj);
                    }
                    else
                    {
                        // With no shot, the full reload time comes back and the burst starts over.
                        m_fReloadTime = Game.SharedState.ItemManager.GetBuildingReloadTime(Model.LevelObj);
                        m_nRapidFireCount = 0;
                    }
                }

                // GUI is set only after ShowGUI has run.
                if (GUI != null)
                {
                    // The reload bar is hidden while the weapon is loaded.
                    GUI.ReloadBar.Hide();
                }
            }

            if (!m_reloadPhase.IsAtMax() && GUI != null)
            {
                // Seconds left use the base reload time, not the effective one. The bar fades over
                // the last FadeOutTime seconds: with a fade time of 1 and 0.4 seconds left, both
                // alphas are multiplied by 0.4.
                FixedPoint fRealReloadTimeLeft = (1.0f - m_reloadPhase.Value) * m_fReloadTime;

                FixedPoint fAlpha = fRealReloadTimeLeft >=
                                    Consts.UI.ReloadWeaponsBar.FadeOutTime
                             ? 1.0f
                             : fRealReloadTimeLeft/
                               Consts.UI.ReloadWeaponsBar.FadeOutTime;
                GUI.ReloadBar.Show();

                GUI.ReloadBar.FrontAlpha = Consts.UI.ReloadWeaponsBar.FrontAlpha*fAlpha;
                GUI.ReloadBar.BackAlpha = Consts.UI.ReloadWeaponsBar.BackAlpha*fAlpha;

                GUI.ReloadBar.Progress = m_reloadPhase.Value;
            }
        }
    }

    /// <summary>
    /// Only a Castle or MainCamp can resurrect dead warriors.
    /// </summary>
    public bool IsAbleToResurrect()
    {
        switch (Model.LevelObj)
        {
            case ELevelObj.Castle:
            case ELevelObj.MainCamp:
                return true;

            default:
                return false;
        }
    }

    /// <summary>
    /// Decides whether the next cycle resurrects: a Castle or MainCamp that reserves a dead soul
    /// switches to resurrection, and the cycle length is recomputed either way. Without
    /// bForceCheck, it runs only while the cycle length is 0. The production bar takes the side's
    /// resurrect colour, goes back to the default colour for main buildings, or is hidden for other
    /// types.
    /// </summary>
    public void CheckForPossibilityToResurrect(bool bForceCheck)
    {
        if (m_fResourceProductionTime == 0.0f || bForceCheck)
        {
            m_bResurrectWarriors = IsAbleToResurrect() &&
                                   Game.World.DeadWarriorSoulsManager.ReserveSoulForResurrect(Model);

            m_fResourceProductionTime = GetEffectiveResourceProductionTime();

            if (GUI != null)
            {
                if (m_bResurrectWarriors)
                {
                    GUI.ProductionBar.Colour = Model.Side != ESide.Order
                                                   ? Consts.UI.ResourceProductionBar.ChaosResurrectColour
                                                   : Consts.UI.ResourceProductionBar.OrderResurrectColour;
                }
                else if (Model.LevelObj == ELevelObj.Castle || Model.LevelObj == ELevelObj.MainCamp) 
                {
                    GUI.ProductionBar.Colour = Consts.UI.ResourceProductionBar.DefaultColour;
                }
                else
                {
                    GUI.ProductionBar.Hide();
                }
            }
        }
    }

    /// <summary>
    /// Runs production or resurrection cycles for a finished building, and PatchUp pauses it
    /// entirely. The cycle length is recomputed every tick, since health and enchantments change
    /// it. At the end of a cycle, a reserved soul is resurrected, a cage with prisoners tortures
    /// one, and any other building, an empty cage included, produces resources. Resurrection and
    /// production then check again for a soul to reserve.
    /// </summary>
    protected void UpdateResourceProduction(FixedPoint fDeltaTime)
    {
        if (m_fResourceProductionTime > 0.0f || m_bResurrectWarriors)
        {
            // normal update 
            if (Enchantment != EEnchantment.PatchUp)
            {
                // speed change may happen
                m_fResourceProductionTime = GetEffectiveResourceProductionTime();

                if (m_resourceProductionPhase.IncrementCycled(fDeltaTime, m_fResourceProductionTime))
                {
                    if (m_bResurrectWarriors)
                    {
                        Game.World.DeadWarriorSoulsManager.ResurrectReservedSoul(Model);
                        CheckForPossibilityToResurrect(true);
                    }
                    else if (Model.LevelObj == ELevelObj.SlavesCage && m_allWarriorsWaiting.List.Count > 0)
                    {
                        TrapTorture();
                    }
                    else
                    {
                        ProduceSomeResources();
                        CheckForPossibilityToResurrect(true);
                    }
                }

                // Only the player's own producing buildings show the production bar.
                if (Model.Side == Game.SharedState.Side && m_fResourceProductionTime > 0.0f && GUI != null)
                {
                    GUI.ProductionBar.Show();
                    GUI.ProductionBar.Progress = m_resourceProductionPhase.Value;
                }

                // Called every tick so the production bounce in UpdateLevelObj follows the phase.
                UpdateLevelObj();
            }
        }
    }

    /// <summary>
    /// Counts the no-sell time after a hit back up and enables the button when it ends.
    /// </summary>
    protected void UpdateSellButton(FixedPoint fDeltaTime)
    {
        //Enchantment
        if (!m_disabledSellButtonPhase.IsAtMax())
        {
            m_disabledSellButtonPhase.Increment(fDeltaTime, Global.Consts.Battle.LevelObjs.NoSellAfterHitTime);

            if (m_disabledSellButtonPhase.IsAtMax())
            {
                EnableSellButton();
            }
        }
    }

    /// <summary>
    /// Drains a fraction of maximum health per second, so 0.01 of 500 over 0.1 seconds is 0.5. A
    /// drain that would kill goes through TakeDamage, so death, rewards and collapse run as usual.
    /// A smaller drain lowers health directly, with no sound, shake, statistics or sell-button
    /// lock.
    /// </summary>
    private void TakeDamageFromOverwork(FixedPoint fDeltaTime)
    {
        //Apply damage
        FixedPoint fNewDamage = 0;

        FixedPoint fHealthNow = Model.HealthNow;

        if (fHealthNow > 0.0f)
        {
            fNewDamage = Global.Consts.Battle.Enchantments.Effect.OverworkDamageMult  * Model.HealthMax * fDeltaTime;

            if (fNewDamage >= fHealthNow)
            {
                SharedState.Achievements.Find(EChaosAchievementType.DeadTired)
                                        .Progress += 1;
                TakeDamage(Model.Position, fNewDamage);
            }
            else
            {
                Model.HealthNow = fHealthNow - fNewDamage;
            }
        }
    }

    /// <summary>
    /// Moves every waiting warrior, in random order, into the spawning queue.
    /// </summary>
    public void StartSpawningAllWaitingWarriors()
    {
        while (m_allWarriorsWaiting.List.Count > 0)
        {
            WarriorInBuilding warrior = m_allWarriorsWaiting.TakeRandom();
            m_allWarriorsSpawning.Add(warrior);
        }
    }

    /// <summary>
    /// Applies phase, level and health to the model. For real buildings, maximum health and the
    /// damage multiplier are recomputed from the level on every call: a HealthMaxMult of 1.2 at
    /// level 3 gives 1.44 times the base health. An empty building place rises from below ground,
    /// while a building goes through a rise, jump, bounce or idle stage by its build progress and
    /// is then scaled by level.
    /// </summary>
    public void UpdateLevelObj()
    {
        Phase fPhase = Model.Soul.LevelObjPhase;
        ELevelObj eLevelObj = Model.LevelObj;
        ESide eSide = Model.Side;

        FixedPoint buildingMaxHealth = -1.0f;

        FixedPoint fMaxHealth = Game.SharedState.ItemManager.GetLevelObjHealth(eLevelObj);

        if (eSide != 0 && eLevelObj != 0)
        {
            // The item manager's -1 marks a missing health entry; it is logged as an error.
            if (fMaxHealth == buildingMaxHealth)
            {
                UnityEngine.Debug.LogError("MaxHealth must be set for important buildings.");
            }

            Model.HealthMax = fMaxHealth * MathFixed.Pow(Global.Consts.Battle.LevelObjs.LevelUp.HealthMaxMult,
                                                         (FixedPoint)(Model.Soul.Level - 1));

            Model.DamageMult = MathFixed.Pow(Global.Consts.Battle.LevelObjs.LevelUp.DamageMult,
                                 (FixedPoint)(Model.Soul.Level - 1));
        }

        if (eLevelObj == 0) // BuildingPlace
        {
            // underground placed building 
            FixedPoint fStartZ = -Model.Height; // under terrain
            FixedPoint fStopZ = Global.Consts.Battle.OtherObjects.BuildingPlace.PosZ; // on ground level

            // Eased rise: with an InvValue of 0.5, the blend factor is 1 - 0.25 = 0.75.
            Phase tPhase = new Phase(1.0f - fPhase.InvValue*fPhase.InvValue);
            FixedPoint fZ = tPhase.BlendFromTo(fStartZ, fStopZ);
            Model.Position = new FixedVector3(Model.Position.x, Model.Position.y, fZ);
            Model.Scale = Global.Consts.Battle.OtherObjects.BuildingPlace.Scale;
        }
        else // level object
        {
            LevelObjSoul lrs = Model.Soul;
            FixedPoint fBuildTime = lrs.BuildTime;
            // The branches below compare this value against RaiseToTime, JumpToTime and 0, from
            // the largest threshold down.
            FixedPoint fBuildProgressTime = fBuildTime*fPhase.InvValue; // seconds since spawning

            FixedPoint fZ = 0.0f;

            if (fBuildProgressTime > Global.Consts.Battle.LevelObjs.Spawning.RaiseToTime)
            {
                // Rise stage: the model moves from RaiseScaleUpMult times its height below ground
                // up to ground level, stretched by the raise scales.
                Phase phase = new Phase(1.0f - (fBuildProgressTime - Global.Consts.Battle.LevelObjs.Spawning.RaiseToTime)/
                                        (fBuildTime - Global.Consts.Battle.LevelObjs.Spawning.RaiseToTime));

                // moves up
                fZ = phase.BlendFromTo(Model.Height*Global.Consts.Battle.LevelObjs.Spawning.RaiseScaleUpMult*(-1.0f),
                                           0.0f);

                // scales up
                Model.ScaleUp = Global.Consts.Battle.LevelObjs.Spawning.RaiseScaleUpMult;
                Model.ScaleSides = Global.Consts.Battle.LevelObjs.Spawning.RaiseScaleSidesMult;
            }
            else if (fBuildProgressTime > Global.Consts.Battle.LevelObjs.Spawning.JumpToTime)
            {
                Phase tPhase = new Phase(1.0f - (fBuildProgressTime - Global.Consts.Battle.LevelObjs.Spawning.JumpToTime)/
                                                (Global.Consts.Battle.LevelObjs.Spawning.RaiseToTime -
                                                 Global.Consts.Battle.LevelObjs.Spawning.JumpToTime));

                // Jump stage: height follows a half sine, 0 at both ends and JumpHeight in the
                // middle, while the scales blend back toward 1.
                fZ = Global.Consts.Battle.LevelObjs.Spawning.JumpHeight * MathFixed.Sin(tPhase.Value * MathFixed.PI);

                Model.ScaleUp = tPhase.BlendFromTo(Global.Consts.Battle.LevelObjs.Spawning.RaiseScaleUpMult, 1.0f);
                Model.ScaleSides = tPhase.BlendFromTo(Global.Consts.Battle.LevelObjs.Spawning.RaiseScaleSidesMult, 1.0f);
            }
            else if (fBuildProgressTime > 0)
            {
                // Bounce stage: the vertical scale wobbles around 1 by up to BounceMax. The sine
                // sweeps five half turns, while the weight tPhase2, built from InvValue as 0.45x²
                // + 0.55x³, is 0 at x = 0 and 1 at x = 1.
                Phase tPhase = new Phase(1.0f - fBuildProgressTime/
                                                Global.Consts.Battle.LevelObjs.Spawning.JumpToTime);
                Phase tPhase1 = new Phase(1.0f - tPhase.InvValue*tPhase.InvValue*0.7f - tPhase.InvValue*0.3f);
                Phase tPhase2 = new Phase(tPhase.InvValue*tPhase.InvValue*0.45f +
                                          tPhase.InvValue*tPhase.InvValue*tPhase.InvValue*0.55f);

                Model.ScaleUp = 1.0f + Global.Consts.Battle.LevelObjs.Spawning.BounceMax*
                                MathFixed.Sin(MathFixed.PI*(1 + tPhase1.Value*5))*tPhase2.Value;
                Model.ScaleSides = 1.0f;
            }
            else if (m_fResourceProductionTime > 0 && Model.Side == Game.SharedState.Side &&
                     GUI != null && GUI.ProductionBar.IsVisible())
            {
                // resource creation  effect
                Model.ScaleUp = 1.0f;
                Model.ScaleSides = 1.0f;

                FixedPoint fNewScaleUp = 0;
                // Idle stage with the production effect, only for the player's own producing
                // building with a visible bar; this value is the seconds already spent in the
                // current cycle.
                FixedPoint fProductionTime = m_fResourceProductionTime*m_resourceProductionPhase.Value;

                FixedPoint fAlphaMult = Game.World.ActiveCamera.GUIAlphaMult;

                // max amplitude
                FixedPoint fBounceMax = Global.Consts.Battle.LevelObjs.Production.VisualBounceMaxBase +
                                        Global.Consts.Battle.LevelObjs.Production.VisualBounceMaxHeightMult*
                                        Model.Height;

                // short bounce at begin
                if (m_nResourcesProduced > 0 &&
                    fProductionTime < Global.Consts.Battle.LevelObjs.Production.VisualBounceTime)
                {
                    // A short bounce plays during the first VisualBounceTime seconds of each
                    // cycle, once at least one cycle has produced.
                    Phase tPhase = new Phase(fProductionTime/
                                             Global.Consts.Battle.LevelObjs.Production.VisualBounceTime);
                    Phase tPhase1 = new Phase(1.0f - tPhase.InvValue*tPhase.InvValue*0.7f - tPhase.InvValue*0.3f);
                    Phase tPhase2 = new Phase(tPhase.InvValue*tPhase.InvValue*0.45f +
                                              tPhase.InvValue*tPhase.InvValue*tPhase.InvValue*0.55f);

                    fNewScaleUp += fBounceMax * MathFixed.Sin(MathFixed.PI * (tPhase1.Value * 5)) * tPhase2.Value;
                }

                // medium bounce during whole production time
                Phase fPhaseLinear = new Phase(fProductionTime/m_fResourceProductionTime);
                // Across the cycle, the vertical scale blends linearly between 0 and -fBounceMax
                // by the cycle's progress.
                fNewScaleUp += fPhaseLinear.BlendFromTo(0, -fBounceMax);

                // The effect fades with the camera's GUI alpha and vanishes while the model shakes
                // at full strength.
                Model.ScaleUp += fNewScaleUp*fAlphaMult*
                                 (1 - Model.ShakeStrength); // no resource jump anim if damaged
            }
            else
            {
                Model.ScaleUp = 1.0f;
                Model.ScaleSides = 1.0f;
            }

            // scale according to level
            FixedPoint fScaleMult = MathFixed.Pow(Global.Consts.Battle.LevelObjs.LevelUp.ScaleMult,
                                                  (FixedPoint)(lrs.Level - 1));
            // Every stage is scaled by ScaleMult raised to the level minus one; the height is
            // written after this for all stages, staying 0 for the bounce and idle stages.
            Model.ScaleUp *= fScaleMult;
            Model.ScaleSides *= fScaleMult;

            // update building placement
            Model.Position = new FixedVector3(Model.Position.x, Model.Position.y, fZ);
        }
    }
}
