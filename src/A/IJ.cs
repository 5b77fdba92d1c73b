/*
 * Runs one placed building through a battle: construction, incoming damage and destruction, a
 * single active enchantment, resource production, warrior training and tower fire. The per-frame
 * A(float) switches on state. In Building it advances build progress and health and plays a
 * completion sound. In Shown it ticks the damage indicator, production, attack and enchantment
 * effects in that order. In Removed it shrinks the model until the object is handed to C.C. Damage
 * enters through B(Vector3, float), which ends in Demolish when health runs out. UpdateAttack,
 * UpdateProduction and ProcessTraining use indicator directly, so ShowIndicator must have created
 * it before they run.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace A
{
	public sealed partial class IJ : JJ
	{
		/// <summary>
		/// Set to a constant on every hit in B and decayed toward YV.cex(41701) by UpdateFlash,
		/// which writes it to LevelObject.D.
		/// </summary>
		private float hitFlash;
		private TE indicator;
		/// <summary>
		/// Passed to FireAt as the preferred victim. UpdateAttack clears it after each shot, and
		/// ForgetTarget clears it when it matches the given building.
		/// </summary>
		private Z target;
		/// <summary>
		/// Second gate on firing: even when shotTimer is ready, UpdateAttack shoots only when
		/// attackCooldown.cle(elapsed, PS.OS.RP.NN.MN.A) returns true.
		/// </summary>
		private QS attackCooldown;
		/// <summary>
		/// Read from the item manager for the object's type in Init. It is reloaded whenever FireAt
		/// finds nothing. UpdateAttack does nothing unless it exceeds YV.cex(41777).
		/// </summary>
		private float fireRate;
		private QS shotTimer;
		private QS productionTimer;
		private QS damageIndicatorTimer;
		/// <summary>
		/// Cached result of GetProductionPeriod; UpdateProduction recomputes it on every pass
		/// before using it as the timer period.
		/// </summary>
		private float productionRate;
		private QS buildProgress;
		/// <summary>
		/// Selects the branch taken in A(float); Enchant and CanEnchant act in only two of its
		/// values.
		/// </summary>
		private TT state;
		private float buildTime;
		private Color tint;
		/// <summary>
		/// At most one enchantment is held. Enchant replaces it and fires the removed and applied
		/// hooks around the swap.
		/// </summary>
		private EEnchantment enchantment;
		private QS enchantmentTimer;
		/// <summary>
		/// When set, the keep and base types take their production period from GetTrainingValue,
		/// and UpdateProduction spawns units instead of producing resources.
		/// </summary>
		private bool spawnsUnits;
		/// <summary>
		/// Entries move from trainingQueue to trainedQueue in AdvanceTraining and
		/// FlushTrainingQueue. ReleaseAllWarriors drains both queues.
		/// </summary>
		private CJ trainingQueue;
		private CJ trainedQueue;
		private bool completionSoundPlayed;
		private int counter;
		private QS spareTimer;
		private Battle battle;
		private Z levelObject;
		private Game game;
		/// <summary>
		/// Collection that receives trainees and released warriors through E, chw, A and chu.
		/// </summary>
		private QG warriors;

		/// <summary>
		/// Stores the game, battle, level object and warrior collection, then seeds timers, state
		/// and hit flash. BuildTime is looked up by g.B, so g must not be null.
		/// </summary>
		public IJ (Game a, Battle b, W g, QG r)
		{
			this.attackCooldown = new QS ();
			this.shotTimer = new QS (YV.cex (41993));
			this.productionTimer = new QS (YV.cex (41997));
			this.damageIndicatorTimer = new QS (YV.cex (42001));
			this.buildProgress = new QS ();
			this.tint = Color.white;
			this.enchantment = (EEnchantment)YV.A (42005);
			this.enchantmentTimer = new QS (YV.cex (42009));
			this.trainingQueue = new CJ ();
			this.trainedQueue = new CJ ();
			this.spareTimer = new QS ();
			this.game = a;
			this.battle = b;
			this.levelObject = g;
			this.warriors = r;
			this.BuildProgress.A = YV.cex (42013);
			this.State = (TT)YV.A (42017);
			this.AttackCooldown.A = PS.SJ.A;
			this.ShotTimer.A = YV.cex (42021);
			// Build duration comes from the shared item manager keyed by the object's type. It
			// divides the elapsed time in A(float) and scales several timings in UpdateAppearance.
			this.BuildTime = this.game.SharedState.ItemManager.H (g.B);
			this.HitFlash = YV.cex (42025);
		}

		public float HitFlash {
			get {
				return this.hitFlash;
			}
			set {
				this.hitFlash = value;
			}
		}

		public TE Indicator {
			get {
				return this.indicator;
			}
			set {
				this.indicator = value;
			}
		}

		public Z Target {
			get {
				return this.target;
			}
			set {
				this.target = value;
			}
		}

		public QS AttackCooldown {
			get {
				return this.attackCooldown;
			}
			set {
				this.attackCooldown = value;
			}
		}

		public QS ShotTimer {
			get {
				return this.shotTimer;
			}
			set {
				this.shotTimer = value;
			}
		}

		public QS ProductionTimer {
			get {
				return this.productionTimer;
			}
			set {
				this.productionTimer = value;
			}
		}

		public QS BuildProgress {
			get {
				return this.buildProgress;
			}
			set {
				this.buildProgress = value;
			}
		}

		public TT State {
			get {
				return this.state;
			}
			set {
				this.state = value;
			}
		}

		public float BuildTime {
			get {
				return this.buildTime;
			}
			set {
				this.buildTime = value;
			}
		}

		/// <summary>
		/// The field is typed Z, but only W values are assigned to it here (the constructor
		/// argument and this setter), so the as-cast returns the stored object.
		/// </summary>
		public W LevelObject {
			get {
				return this.levelObject as W;
			}
			set {
				this.levelObject = value;
			}
		}

		/// <summary>
		/// There is no setter, so every change goes through Enchant or ClearEnchantment and the
		/// applied and removed hooks always fire.
		/// </summary>
		public EEnchantment Enchantment {
			get {
				return this.enchantment;
			}
		}

		public QS EnchantmentTimer {
			get {
				return this.enchantmentTimer;
			}
		}

		public CJ TrainingQueue {
			get {
				return this.trainingQueue;
			}
			set {
				this.trainingQueue = value;
			}
		}

		public CJ TrainedQueue {
			get {
				return this.trainedQueue;
			}
			set {
				this.trainedQueue = value;
			}
		}

		public bool CompletionSoundPlayed {
			get {
				return this.completionSoundPlayed;
			}
			set {
				this.completionSoundPlayed = value;
			}
		}

		/// <summary>
		/// Resets the building for a fresh placement: progress, state, timers and target are
		/// rewound, the production period and fire rate are reread for the current type, and the
		/// level object is registered through game.World.A.A. GetProductionPeriod runs before
		/// spawnsUnits is reset below, so it sees the flag's previous value. UpdateProduction
		/// recomputes the period on its first pass anyway.
		/// </summary>
		public void Init ()
		{
			this.buildProgress.A = YV.cex (41049);
			this.state = (TT)YV.A (41053);
			this.attackCooldown = new QS (PS.SJ.A);
			this.productionTimer.A = YV.cex (41057);
			base.C = YV.A (41061);
			this.E = YV.A (41065);
			this.productionRate = this.GetProductionPeriod ();
			this.fireRate = ((KJ)this).C.SharedState.ItemManager.D (this.LevelObject.B);
			this.target = null;
			this.counter = YV.A (41069);
			this.spawnsUnits = YV.A (41073) != 0;
			this.completionSoundPlayed = YV.A (41077) != 0;
			this.game.World.A.A.A (this.LevelObject);
		}

		/// <summary>
		/// Checks in order: state first, then object type, then a per-enchantment rule. Armour,
		/// Repair and DoubleEffort test the owner side against one constant. PatchUp, Fear, Spikes
		/// and Overwork test it against another. Explosives depends on the type alone. Any other
		/// enchantment gets the default constant.
		/// </summary>
		public bool CanEnchant (EEnchantment a)
		{
			if (this.state != (TT)YV.A (41081) && this.state != (TT)YV.A (41085)) {
				return YV.A (41089) != 0;
			}
			ELevelObj type = this.LevelObject.B;
			if (type == (ELevelObj)YV.A (41093) || type == ELevelObj.None) {
				return YV.A (41097) != 0;
			}

			switch (a) {
			case EEnchantment.Armour:
			case EEnchantment.Repair:
			case EEnchantment.DoubleEffort:
				return ((Z)this.LevelObject).B == (ESide)YV.A (41101);
			case EEnchantment.Explosives:
				// For the first two types the answer is a fixed constant; any other type qualifies
				// only if it equals the third type constant.
				return (type == (ELevelObj)YV.A (41105) || type == (ELevelObj)YV.A (41109)) ? YV.A (41117) != 0 : type == (ELevelObj)YV.A (41113);
			case EEnchantment.PatchUp:
			case EEnchantment.Fear:
			case EEnchantment.Spikes:
			case EEnchantment.Overwork:
				return ((Z)this.LevelObject).B == (ESide)YV.A (41121);
			default:
				return YV.A (41125) != 0;
			}
		}

		/// <summary>
		/// Only the enchantment matching YV.A(41129) has a side effect. It adds to
		/// BattleStatistics.P when the type also matches, and then always calls battle.V().
		/// </summary>
		protected void OnEnchantmentApplied (EEnchantment a)
		{
			if (a == (EEnchantment)YV.A (41129)) {
				if (this.LevelObject.B == (ELevelObj)YV.A (41133)) {
					this.battle.BattleStatistics.P += YV.A (41137);
				}
				this.battle.V ();
			}
		}

		/// <summary>
		/// Mirrors OnEnchantmentApplied: only the YV.A(41141) enchantment calls battle.V() on
		/// removal.
		/// </summary>
		protected void OnEnchantmentRemoved (EEnchantment a)
		{
			if (a == (EEnchantment)YV.A (41141)) {
				this.battle.V ();
			}
		}

		/// <summary>
		/// Shown only for objects on the local player's side. The text is placed above the object
		/// at height LevelObject.E, and one of two text keys is chosen depending on whether the
		/// level equals YV.A(41153).
		/// </summary>
		public void ShowLevelText ()
		{
			if (this.game.SharedState.Side == ((Z)this.LevelObject).B) {
				N floatingText = this.game.World.A.cff ();
				Vector3 position = ((M)this.LevelObject).B + new Vector3 (YV.cex (41145), this.LevelObject.E, YV.cex (41149));
				string text = string.Empty;
				int level = ((JJ)this.LevelObject.B).E;
				if (level == YV.A (41153)) {
					text = this.battle.Game.SharedState.Texts.A (XV.A (25664));
				} else {
					text = this.battle.Game.SharedState.Texts.A (XV.A (25693));
				}
				floatingText.A (position, text);
			}
		}

		/// <summary>
		/// Ignored outside the two accepted states. Reapplying the same enchantment skips both
		/// hooks but still resets the timer and refreshes the indicator. Switching fires the
		/// removal hook for the old value, unless it equals the YV.A(41165) sentinel, before the
		/// applied hook for the new one.
		/// </summary>
		public void Enchant (EEnchantment a)
		{
			if (this.state == (TT)YV.A (41157) || this.state == (TT)YV.A (41161)) {
				if (this.enchantment != a) {
					if (this.enchantment != (EEnchantment)YV.A (41165)) {
						this.OnEnchantmentRemoved (this.enchantment);
					}
					this.enchantment = a;
					this.OnEnchantmentApplied (this.enchantment);
				}
				this.enchantmentTimer.A = YV.cex (41169);
				this.ShowIndicator ();
			}
		}

		/// <summary>
		/// Fires the removal hook before the field is reset, so the hook still sees the old value.
		/// Works whether or not an indicator exists.
		/// </summary>
		public void ClearEnchantment ()
		{
			if (this.enchantment != (EEnchantment)YV.A (41173)) {
				this.OnEnchantmentRemoved (this.enchantment);
			}
			if (this.indicator != null) {
				this.indicator.B.B ();
			}
			this.enchantment = (EEnchantment)YV.A (41177);
			this.enchantmentTimer.A = YV.cex (41181);
		}

		/// <summary>
		/// Creates the indicator lazily on first use. Every call runs cjq, and cin is added only
		/// while an enchantment other than the sentinel is active.
		/// </summary>
		public void ShowIndicator ()
		{
			if (this.indicator == null) {
				this.indicator = new TE (((JJ)this).C, ((KJ)this).C.World, ((JJ)this).C);
			}
			this.indicator.B.cjq ();
			if (this.enchantment != (EEnchantment)YV.A (41185)) {
				this.indicator.B.cin ();
			}
		}

		/// <summary>
		/// Clears the field after releasing the indicator, so the next ShowIndicator builds a new
		/// one.
		/// </summary>
		public void HideIndicator ()
		{
			if (this.indicator != null) {
				this.indicator.B.D ();
				this.indicator.B.B ();
				this.indicator.B.A ();
				this.indicator.B.D ();
				this.indicator.C.D ();
				this.indicator.B.B ();
				this.indicator = null;
			}
		}

		/// <summary>
		/// Does nothing when trainingQueue is empty. Otherwise it moves all pending entries to
		/// trainedQueue. It then calls warriors.E with the building once per trained entry,
		/// counting entries that were already trained before this call.
		/// </summary>
		protected void ReleaseTrainees ()
		{
			if (this.TrainingQueue.A.Count > YV.A (41189)) {
				this.FlushTrainingQueue ();
				for (int i = YV.A (41193); i < this.TrainedQueue.A.Count; i += YV.A (41197)) {
					this.warriors.E (this.LevelObject);
				}
			}
		}

		/// <summary>
		/// Order matters. ClearEnchantment runs before HideIndicator because it uses the indicator
		/// only while the field is non-null. UpdateAppearance runs after the type and state are
		/// reset, so health and scale follow the new values. Trainees are released last.
		/// </summary>
		public void Demolish ()
		{
			this.ClearEnchantment ();
			this.HideIndicator ();
			this.LevelObject.B = (W.U)YV.A (41201);
			this.buildProgress.A = YV.cex (41205);
			this.state = (TT)YV.A (41209);
			this.UpdateAppearance (this.LevelObject);
			this.battle.N (this.LevelObject);
			if (((Z)this.LevelObject).C != null) {
				this.game.World.A.Remove (((Z)this.LevelObject).C);
			}
			this.LevelObject.C = null;
			this.ReleaseTrainees ();
		}

		public void ReleaseAllWarriors ()
		{
			// Calls A() on each queue until it returns null, passing every entry's A to
			// warriors.chw. The trained queue is emptied before the training queue.
			for (BJ entry = this.TrainedQueue.A (); entry != null; entry = this.TrainedQueue.A ()) {
				this.warriors.chw (entry.A);
			}
			for (BJ entry = this.TrainingQueue.A (); entry != null; entry = this.TrainingQueue.A ()) {
				this.warriors.chw (entry.A);
			}
		}

		/// <summary>
		/// Applies a hit of size b. A hit on an object whose health already equals YV.cex(41213) is
		/// ignored. Otherwise the damage is rounded, capped at the remaining health and recorded.
		/// The hit pushes the shot and production timers, and the code then branches into death
		/// handling or a damage sound.
		/// </summary>
		public override void B (Vector3 a, float b)
		{
			float damage = b;
			float health = ((Z)this.LevelObject).C;
			if (health == YV.cex (41213)) {
				return;
			}
			this.ShowDamageIndicator ();
			if (this.enchantment == EEnchantment.Armour) {
				damage *= ((KJ)this).C.SharedState.ItemManager.A ((EEnchantment)YV.A (41217), PS.OS.RP.AP.ZO.A);
			}
			// Rounds by comparing the fractional part with PS.SJ.A. For example, 7.3 becomes 7
			// plus YV.cex(41221) when 0.3 exceeds PS.SJ.A, otherwise 7 plus YV.cex(41225).
			damage = Mathf.Floor (damage) + ((damage - Mathf.Floor (damage) > PS.SJ.A) ? YV.cex (41221) : YV.cex (41225));
			// Capping at current health keeps overkill out of the recorded damage. With health 5
			// and damage 8, damage becomes 5 and health becomes the larger of YV.cex(41229) and 0.
			damage = Mathf.Min (damage, health);
			health = Mathf.Max (YV.cex (41229), health - damage);
			((Z)this.LevelObject).C = health;
			int roundedDamage = Mathf.RoundToInt (damage);
			if (roundedDamage > YV.A (41233)) {
				this.battle.E (roundedDamage);
			}
			this.hitFlash = YV.cex (41237);
			// The boost grows with the damage relative to maximum health. With NN.N 2, damage 8,
			// maximum health 100 and NN.O 0.5, boost is 10/100*0.5 = 0.05. It is fed to clf on
			// each timer whose period passes its threshold.
			float boost = (PS.OS.RP.NN.N + damage) / ((Z)this.LevelObject).D * PS.OS.RP.NN.O;
			float shotPeriod = this.GetShotPeriod ();
			if (shotPeriod > YV.cex (41241)) {
				this.shotTimer.clf (boost, shotPeriod);
			}
			float productionPeriod = this.GetProductionPeriod ();
			if (productionPeriod > YV.cex (41245)) {
				this.productionTimer.clf (boost, productionPeriod);
			}
			bool isOrder = ((Z)this.LevelObject).B == (ESide)YV.A (41249);
			// Death branch. Rewards are looked up by LevelObject.B and level before Demolish
			// resets the type; called later, the lookups would see the replaced value. Two battle
			// events are recorded only when the destroyed object is not on the local side.
			if (health == YV.cex (41253)) {
				if (((Z)this.LevelObject).B != ((KJ)this).C.SharedState.Side) {
					this.battle.E ((PU)YV.A (41257), YV.A (41261));
					this.battle.E ((PU)YV.A (41265), YV.A (41269));
				}
				((KJ)this).C.B (this.LevelObject);
				int firstReward = this.battle.ItemManager.A (this.LevelObject.B, base.E);
				if (firstReward != 0) {
					((KJ)this).C.A (firstReward);
					if (BG.A ((EBattleResource)YV.A (41273), this.game.SharedState.Side)) {
						N floatingText = this.game.World.A.cff ();
						Vector3 position = ((M)this.LevelObject).B;
						floatingText.A (position, (EBattleResource)YV.A (41277), firstReward);
					}
				}
				int secondReward = ((KJ)this).C.SharedState.ItemManager.B (this.LevelObject.B, base.E);
				if (secondReward != 0) {
					this.battle.GameResourcesCurrent.che ((EBattleResource)YV.A (41281), secondReward);
					if (BG.A ((EBattleResource)YV.A (41285), this.game.SharedState.Side)) {
						N floatingText = this.game.World.A.cff ();
						Vector3 position = ((M)this.LevelObject).B;
						floatingText.A (position, (EBattleResource)YV.A (41289), secondReward);
					}
				}
				if (isOrder) {
					this.game.SoundPlayer.PlayOneShot (this.battle.m_sndOrderBuildingDestroyed);
				} else {
					this.game.SoundPlayer.PlayOneShot (this.battle.m_sndChaosBuildingDestroyed);
				}
				this.Demolish ();
			} else {
				// Survival branch. The damage clip is indexed by PS.SJ.B over the list length.
				// Volume uses the raw hit b, not the capped damage.
				AudioClip audioClip = null;
				if (isOrder) {
					audioClip = this.battle.m_sndOrderBuildingDamageList [PS.SJ.B (YV.A (41293), this.battle.m_sndOrderBuildingDamageList.Length)];
				} else {
					audioClip = this.battle.m_sndChaosBuildingDamageList [PS.SJ.B (YV.A (41297), this.battle.m_sndChaosBuildingDamageList.Length)];
				}
				float volume = YV.cex (41301);
				// Linear interpolation from F to G as b goes from H to I, clamped outside that
				// range. With H 10, I 30, F 0.2, G 1 and b 20, volume is 0.2 + 0.8*10/20 = 0.6.
				if (b <= PS.OS.AQ.ZP.H) {
					volume = PS.OS.AQ.ZP.F;
				} else if (b >= PS.OS.AQ.ZP.I) {
					volume = PS.OS.AQ.ZP.G;
				} else {
					volume = PS.OS.AQ.ZP.F + (PS.OS.AQ.ZP.G - PS.OS.AQ.ZP.F) * (b - PS.OS.AQ.ZP.H) / (PS.OS.AQ.ZP.I - PS.OS.AQ.ZP.H);
				}
				volume *= (!this.battle.Game.SharedState.SoundEnabled) ? YV.cex (41305) : PS.OS.bnd;
				this.battle.FrequentSoundsManager.A (audioClip, volume);
				// For one type only, a hit while shotTimer.B() is false sets the shot timer to a
				// fixed value.
				if (this.LevelObject.B == (ELevelObj)YV.A (41309) && !this.shotTimer.B ()) {
					this.shotTimer.A = YV.cex (41313);
				}
			}
		}

		/// <summary>
		/// Static. The result is the entry's base value YG.A(b.A), multiplied by PO.SN.I once per
		/// entry level above YV.A(41329), times a factor that shrinks as the building level E
		/// grows. One level above the offset gives base*I*factor.
		/// </summary>
		public static float GetTrainingValue (W a, BJ b)
		{
			float factor = YV.cex (41317) / (YV.cex (41321) + YV.cex (41325) * ((JJ)a.B).E);
			float baseValue = YG.A (b.A);
			int level = YG.B (b.C);
			float result = baseValue * Mathf.Pow (PS.OS.RP.PO.SN.I, (float)(level - YV.A (41329))) * factor;
			return result;
		}

		/// <summary>
		/// Types not listed in either switch case keep the YV.cex(41333) default period. The result
		/// is period times a health factor times an enchantment factor, so damage and enchantments
		/// take effect the next time UpdateProduction recomputes it.
		/// </summary>
		protected float GetProductionPeriod ()
		{
			float period = YV.cex (41333);
			switch (this.LevelObject.B) {
			case ELevelObj.OrderKeep:
			case ELevelObj.OrderBase:
				period = ((!this.spawnsUnits) ? ((KJ)this).C.SharedState.ItemManager.C (this.LevelObject.B) : IJ.GetTrainingValue (this.LevelObject, this.game.World.A.cfd (this.LevelObject)));
				break;
			case ELevelObj.OrderTrainingGround:
			case ELevelObj.OrderBlacksmith:
			case ELevelObj.OrderHealStation:
			case ELevelObj.OrderCannonTower:
				period = ((KJ)this).C.SharedState.ItemManager.C (this.LevelObject.B);
				break;
			}
			// The factor is interpolated from HN.B toward YV.cex(41349) by the health fraction; at
			// 50 of 100 health it is their midpoint. The maximum-health check avoids dividing by
			// that constant.
			float healthFactor = (((Z)this.LevelObject).D != YV.cex (41341)) ? Mathf.Lerp (PS.OS.RP.NN.HN.B, YV.cex (41349), ((Z)this.LevelObject).C / ((Z)this.LevelObject).D) : YV.cex (41345);
			float enchantmentFactor = YV.cex (41353);
			switch (this.LevelObject.B.Enchantment) {
			case EEnchantment.Armour:
				enchantmentFactor = ((KJ)this).C.SharedState.ItemManager.A (EEnchantment.Armour, PS.OS.RP.AP.ZO.G);
				break;
			case EEnchantment.Repair:
				enchantmentFactor = ((KJ)this).C.SharedState.ItemManager.A (EEnchantment.Repair, PS.OS.RP.AP.ZO.O);
				break;
			}
			float result = period * healthFactor * enchantmentFactor;
			return result;
		}

		/// <summary>
		/// Linear interpolation between the type's minimum and maximum damage by a, which is not
		/// clamped. With min 10, max 30 and a 0.25 the result is 15.
		/// </summary>
		protected float GetDamage (float a)
		{
			float minDamage = this.battle.ItemManager.E (this.LevelObject.B);
			float maxDamage = this.battle.ItemManager.F (this.LevelObject.B);
			float result = minDamage + (maxDamage - minDamage) * a;
			return result;
		}

		/// <summary>
		/// Picks a victim within range, preferring a building found among the candidates and then
		/// the passed-in target. It then falls back to warrior and building queries around the
		/// building. If anything is found it launches a projectile and plays a fire sound. When
		/// nothing is found the argument a is returned unchanged.
		/// </summary>
		protected Z FireAt (Z a)
		{
			ESide side = ((Z)this.LevelObject).B;
			ESide enemySide = (side != (ESide)YV.A (41373)) ? (ESide)YV.A (41381) : (ESide)YV.A (41377);
			// The candidate list is chosen by the enemy side computed just above.
			LinkedList<Z> candidates = (enemySide != (ESide)YV.A (41385)) ? this.battle.TargetingManager.bee : this.battle.TargetingManager.bed;
			float range = this.battle.ItemManager.G (this.LevelObject.B);
			if (this.Enchantment == (EEnchantment)YV.A (41389)) {
				range *= ((KJ)this).C.SharedState.ItemManager.A ((EEnchantment)YV.A (41393), PS.OS.RP.AP.ZO.E);
			}
			XB warrior = a as XB;
			W building = a as W;
			// The nth in-range enemy candidate replaces the current pick when PS.SJ.B over seen
			// matches YV.A(41409). This is the pattern for keeping one item from a stream of
			// unknown length.
			int seen = YV.A (41397);
			foreach (Z candidate in candidates) {
				if ((((M)candidate).B - ((M)this.LevelObject).B).sqrMagnitude <= range * range && candidate.B != side) {
					seen += YV.A (41401);
					bool pick = (PS.SJ.B (YV.A (41405), seen) == YV.A (41409));
					if (pick) {
						if (candidate is W) {
							building = (candidate as W);
							warrior = null;
						} else {
							warrior = (candidate as XB);
							building = null;
						}
					}
				}
			}
			// The warrior is checked again for distance and health only when no building was
			// picked. If it fails, warriors.A.A.A is queried with the position, range and enemy
			// side.
			if (building == null) {
				if (warrior != null) {
					float distance = (((M)warrior).B - ((M)this.LevelObject).B).magnitude;
					if (distance > range || ((Z)warrior).C <= YV.cex (41413)) {
						warrior = null;
					}
				}
				if (warrior == null) {
					warrior = this.warriors.A.A.A (new Vector2 (((M)this.LevelObject).B.x, ((M)this.LevelObject).B.y), range, enemySide);
				}
			}
			// Last resort: a building query from the position, discarded if it is farther than
			// range.
			if (warrior == null && building == null) {
				Vector3 position = ((M)this.LevelObject).B;
				Vector2 origin = new Vector2 (position.x, ((M)this.LevelObject).B.y);
				building = this.warriors.A.A.B (origin, enemySide);
				if (building != null) {
					if ((((M)building).B - ((M)this.LevelObject).B).magnitude > range) {
						building = null;
					}
				}
			}
			// Damage is GetDamage at the battle's cmw value for this side, times the level
			// multiplier F, and times the enchantment factor if one applies. Splash is non-default
			// only when a warrior is hit by one tower type, and it grows by SM.C per level above
			// YV.A(41437).
			if (warrior != null || building != null) {
				float multiplier = this.LevelObject.F;
				float difficulty = this.battle.cmw (((Z)this.LevelObject).B);
				float damage = this.GetDamage (difficulty) * multiplier;
				if (this.enchantment == (EEnchantment)YV.A (41421)) {
					damage *= ((KJ)this).C.SharedState.ItemManager.A ((EEnchantment)YV.A (41425), PS.OS.RP.AP.ZO.D);
				}
				float splash = YV.cex (41429);
				if (warrior != null) {
					if (this.LevelObject.B == (ELevelObj)YV.A (41433)) {
						splash = PS.OS.RP.PO.L * Mathf.Pow (PS.OS.RP.NN.SM.C, (float)(base.E - YV.A (41437)));
					}
					a = warrior;
				} else {
					a = building;
				}
				this.battle.ProjectilesManager.A (this.LevelObject, a, damage, splash);
				AudioClip clip = null;
				// Types without a case leave clip null, which is still passed to
				// FrequentSoundsManager.
				switch (this.LevelObject.B) {
				case ELevelObj.OrderGuardTower:
				case ELevelObj.OrderPikeTower:
					clip = this.battle.m_sndGuardTowerFire;
					break;
				case ELevelObj.OrderCannonTower:
					clip = this.battle.m_sndCannonTowerFire;
					break;
				case ELevelObj.OrderScoutTower:
				case ELevelObj.ChaosScoutTower:
					clip = this.battle.m_sndScoutTowerFire;
					break;
				case ELevelObj.ChaosPoisonTower:
					clip = this.battle.m_sndPoisonTowerFire;
					break;
				}
				float volume = ((!this.battle.Game.SharedState.SoundEnabled) ? YV.cex (41445) : PS.OS.bnd) * PS.OS.AQ.ZP.J;
				this.battle.FrequentSoundsManager.A (clip, volume);
			}
			return a;
		}

		/// <summary>
		/// Amount is b*(YV.cex(41449) + (g - YV.A(41453))*SM.D), rounded. Each level g above the
		/// offset adds SM.D*b. The amount actually credited, as returned by che, drives the
		/// statistics, the floating text and the return value.
		/// </summary>
		protected int CollectResource (EBattleResource a, float b, int g)
		{
			int amount = Mathf.RoundToInt (b * (YV.cex (41449) + (float)(g - YV.A (41453)) * PS.OS.RP.NN.SM.D));
			int gained = Mathf.RoundToInt ((float)this.battle.GameResourcesCurrent.che (a, amount));
			if (a == (EBattleResource)YV.A (41457)) {
				this.battle.J ((float)gained);
			}
			// Increments the inherited counter C once per collection, whatever the amount.
			base.C = ((JJ)this).C + YV.A (41461);
			if (BG.A (a, this.battle.Game.SharedState.Side)) {
				N floatingText = this.battle.Game.World.A.cff ();
				Vector3 position = ((M)this.LevelObject).B + new Vector3 (YV.cex (41465), YV.cex (41469), this.LevelObject.E * PS.OS.MS.KS.A);
				floatingText.A (position, a, gained);
			}
			return gained;
		}

		/// <summary>
		/// Creates the warrior at the building, then reports the warrior type to warriors.chu.
		/// </summary>
		protected void TrainWarrior (EWarrior a)
		{
			this.warriors.A (this.LevelObject, a, YV.A (41473) != 0);
			this.warriors.chu (a);
		}

		/// <summary>
		/// Adds the rounded elapsed time to each pending entry; a of 2.6 adds 3. When progress
		/// passes B, the surplus carries over, C rises and B is recomputed by YG.cih. An entry
		/// reaching PO.boy moves to trainedQueue. The loop then breaks, so enumeration does not
		/// continue over the changed collection, and at most one entry finishes per call.
		/// </summary>
		protected void AdvanceTraining (float a)
		{
			foreach (BJ entry in this.trainingQueue.A) {
				entry.A = entry.A + Mathf.RoundToInt (a);
				if (entry.A > entry.B) {
					entry.A = entry.A - entry.B;
					entry.C = entry.C + YV.A (41477);
					entry.B = YG.cih (entry.A, entry.C - YV.A (41481));
					if (entry.C == PS.OS.RP.PO.boy) {
						this.trainedQueue.A (entry);
						this.trainingQueue.A.Remove (entry);
						W spawned = this.battle.Game.World.A.cfp ((ELevelObj)YV.A (41485));
						entry.A = spawned;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Each listed type credits its resource with the item manager's base amount and the level
		/// bonus from CollectResource. Other types produce nothing.
		/// </summary>
		protected void Produce ()
		{
			float amount = ((KJ)this).C.SharedState.ItemManager.B (this.LevelObject.B);
			switch (this.LevelObject.B) {
			case ELevelObj.ChaosPikeWall:
				this.CollectResource ((EBattleResource)YV.A (41493), amount, ((JJ)this.LevelObject.B).E);
				break;
			case ELevelObj.ChaosTaxCollectionPost:
				this.CollectResource ((EBattleResource)YV.A (41497), amount, ((JJ)this.LevelObject.B).E);
				break;
			case ELevelObj.ChaosGeneratorVoid:
				this.CollectResource ((EBattleResource)YV.A (41501), amount, ((JJ)this.LevelObject.B).E);
				break;
			case ELevelObj.OrderWell:
				this.CollectResource ((EBattleResource)YV.A (41505), amount, ((JJ)this.LevelObject.B).E);
				break;
			case ELevelObj.OrderShrub:
				this.CollectResource ((EBattleResource)YV.A (41509), amount, ((JJ)this.LevelObject.B).E);
				break;
			case ELevelObj.OrderMill:
				this.CollectResource ((EBattleResource)YV.A (41513), amount, ((JJ)this.LevelObject.B).E);
				break;
			}
		}

		/// <summary>
		/// Progresses the repair of this building.
		/// </summary>
		protected void Repair (float a, float b)
		{
			((Z)this.LevelObject).C = Mathf.Min (((Z)this.LevelObject).C + b * a * ((Z)this.LevelObject).D, ((Z)this.LevelObject).D);
		}

		/// <summary>
		/// Safe to call before the indicator exists; the update is skipped then.
		/// </summary>
		public void UpdateIndicator (float a)
		{
			if (this.indicator != null) {
				this.indicator.A (a);
			}
		}

		/// <summary>
		/// Compares by reference, so only the exact building held as target is forgotten.
		/// </summary>
		public void ForgetTarget (W a)
		{
			if (this.target == a) {
				this.target = null;
			}
		}

		/// <summary>
		/// Takes the head of trainingQueue and applies one work step to it. The step is scaled by
		/// the training factor, the building's multiplier F and an optional enchantment, then
		/// rounded the same way as damage in B and capped at what the entry still needs. An
		/// unfinished entry is put back and pays a small resource bonus. A finished entry pays
		/// coins, releases its warrior and notifies the battle and world. The caller must ensure
		/// the queue is non-empty and the indicator exists.
		/// </summary>
		protected void ProcessTraining ()
		{
			float factor = PS.OS.RP.NN.MN.B;
			if (this.enchantment == (EEnchantment)YV.A (41517)) {
				factor *= ((KJ)this).C.SharedState.ItemManager.A ((EEnchantment)YV.A (41521), PS.OS.RP.AP.ZO.P);
			}
			BJ entry = this.trainingQueue.A ();
			float work = Mathf.Lerp (PS.OS.RP.NN.MN.IN.M, PS.OS.RP.NN.MN.IN.N, PS.SJ.A) * entry.B * factor;
			work *= this.LevelObject.F;
			float bonus = entry.C * factor;
			float total = work + bonus;
			total = Mathf.Floor (total) + ((total - Mathf.Floor (total) > PS.SJ.A) ? YV.cex (41525) : YV.cex (41529));
			total = Mathf.Min (total, entry.A);
			entry.A = entry.A - total;
			if (entry.A) {
				float extra = PS.OS.RP.GP.FP.J * ((Z)this.LevelObject).D * factor;
				total += extra;
			}
			int rounded = Mathf.RoundToInt (total);
			if (rounded > YV.A (41533)) {
				if (((Z)this.LevelObject).B == ((KJ)this).C.SharedState.Side) {
					((KJ)this).C.SharedState.DamageDoneByPlayerBuildings += rounded;
				}
				((KJ)this).C.A (entry.A, (float)rounded);
			}
			// The entry is re-enqueued at the back and the indicator shows its completed fraction.
			if (entry.A > YV.cex (41537)) {
				this.trainingQueue.A (entry);
				this.indicator.B.A = entry.A / entry.B;
				float amount = this.battle.ItemManager.B ((ELevelObj)YV.A (41541)) * PS.OS.RP.NN.HN.GN.boq;
				int gained = this.CollectResource ((EBattleResource)YV.A (41545), amount, ((JJ)this.LevelObject.B).E);
				this.battle.E ((PU)YV.A (41549), gained);
			} else {
				((JJ)this).C.BattleStatistics.N += YV.A (41553);
				if ((int)entry.A == YV.A (41557) && entry.C == PS.OS.RP.PO.boy) {
					this.battle.E ((PU)YV.A (41561));
				}
				entry.C = YV.cex (41565);
				int coins = Mathf.RoundToInt (this.battle.ItemManager.cif (entry.A) * YG.A (entry.C));
				if (coins != 0) {
					this.battle.GameResourcesCurrent.che ((EBattleResource)YV.A (41569), coins);
					if (BG.A ((EBattleResource)YV.A (41573), this.game.SharedState.Side)) {
						N floatingText = this.game.World.A.cff ();
						Vector3 position = ((M)this.LevelObject).B;
						floatingText.A (position, (EBattleResource)YV.A (41577), coins);
					}
				}
				if (entry.A != null) {
					this.warriors.chw (entry.A);
				}
				this.indicator.B.B ();
				this.shotTimer.A = YV.cex (41581);
				this.battle.cmx (entry.A);
				this.game.World.A.A (((M)this.LevelObject).B, entry, null);
			}
		}

		/// <summary>
		/// Shows damage indicator around this building.
		/// </summary>
		protected void ShowDamageIndicator ()
		{
			this.damageIndicatorTimer.A = YV.cex (41585);
			if (this.indicator != null) {
				this.indicator.B.A = YV.A (41589) != 0;
			}
		}

		/// <summary>
		/// Called by UpdateDamageIndicator once the timer finishes. It resets the timer and clears
		/// the indicator's damage flag.
		/// </summary>
		protected void HideDamageIndicator ()
		{
			this.damageIndicatorTimer.A = YV.cex (41593);
			if (this.indicator != null) {
				this.indicator.B.A = YV.A (41597) != 0;
			}
		}

		/// <summary>
		/// Per-frame update with elapsed time a. The enchantment timer runs first in every state,
		/// then the state branch, and UpdateFlash last.
		/// </summary>
		public override void A (float a)
		{
			if (this.enchantment != (EEnchantment)YV.A (41601)) {
				float duration = ((KJ)this).C.SharedState.ItemManager.A (this.enchantment);
				this.enchantmentTimer.clf (a, duration);
				if (this.enchantmentTimer.clb ()) {
					this.ClearEnchantment ();
				} else {
					// Remaining seconds equal duration times the timer value; with duration 20 and
					// timer 0.1 that is 2 seconds. Below MS.PR.A the indicator gets the fraction
					// left; with PR.A 4, 2 seconds gives 0.5.
					float remaining = duration * this.enchantmentTimer.A;
					if (remaining < PS.OS.MS.PR.A) {
						float fraction = remaining / PS.OS.MS.PR.A;
						if (this.indicator != null) {
							this.indicator.B.A (fraction);
						}
					}
				}
			}
			switch (this.state) {
			case TT.Building:
			{
				float previous = this.buildProgress.A;
				// Progress per frame is elapsed time over build time. One enchantment speeds it
				// up, and Overwork both speeds it and wears health through Overwork(a).
				float step = a / this.buildTime;
				if (this.enchantment == (EEnchantment)YV.A (41609)) {
					step *= ((KJ)this).C.SharedState.ItemManager.A ((EEnchantment)YV.A (41613), PS.OS.RP.AP.ZO.F);
				}
				if (this.enchantment == (EEnchantment)YV.A (41617)) {
					step *= ((KJ)this).C.SharedState.ItemManager.A ((EEnchantment)YV.A (41621), PS.OS.RP.AP.ZO.Q);
					this.Overwork (a);
				}
				this.buildProgress.A (step);
				// Health follows progress only up to the point where TM.D seconds of building
				// remain. With progress moving from 0.4 to 0.5, both below that threshold, gain is
				// 0.1 divided by the threshold.
				float threshold = YV.cex (41625) - PS.OS.RP.NN.TM.D / this.BuildTime;
				float gain = Mathf.Clamp01 (Mathf.Min (this.buildProgress.A, threshold) - previous) / threshold;
				this.UpdateAppearance (this.LevelObject);
				float maxHealth = ((KJ)this).C.SharedState.ItemManager.A (this.LevelObject.B);
				// On the first frame health starts at NN.A of maximum. The remaining share is then
				// added in proportion to gain, so the object reaches full health at the threshold.
				if (previous == YV.cex (41629)) {
					((Z)this.LevelObject).C = maxHealth * PS.OS.RP.NN.A;
				}
				if (gain > YV.cex (41633)) {
					float remainder = maxHealth * (YV.cex (41637) - PS.OS.RP.NN.A);
					((Z)this.LevelObject).C += remainder * gain;
				}
				// Finishing switches state and sets the sound flag, and selection is refreshed
				// through battle.V() only when selecting is enabled.
				if (this.buildProgress.B ()) {
					this.state = (TT)YV.A (41641);
					this.completionSoundPlayed = YV.A (41645) != 0;
					if (this.battle.SelectingEnabled) {
						this.battle.V ();
					}
				}
				// Plays the side's completion clip once, when the remaining build time drops to
				// TM.C seconds or less.
				if (!this.completionSoundPlayed) {
					float remainingTime = this.BuildTime * this.buildProgress.B;
					if (remainingTime <= PS.OS.RP.NN.TM.C) {
						ESide side = this.levelObject.B;
						AudioClip clip = (side != (ESide)YV.A (41649)) ? this.battle.m_sndChaosBuildingComplete : this.battle.m_sndOrderBuildingComplete;
						this.game.SoundPlayer.PlayOneShot (clip);
						this.completionSoundPlayed = YV.A (41653) != 0;
					}
				}
				break;
			}
			// The order is fixed: damage indicator, production, attack, enchantment effects, then
			// the inherited I(a).
			case TT.Shown:
				this.UpdateDamageIndicator (a);
				this.UpdateProduction (a);
				this.UpdateAttack (a);
				this.UpdateEnchantmentEffects (a);
				this.I (a);
				break;
			case TT.Removed:
			{
				// Removal runs over buildTime*NN.C seconds. When it ends, the object is passed to
				// C.C and the indicator is dropped. Until then both scale values are interpolated
				// by the remaining progress.
				float duration = this.buildTime * PS.OS.RP.NN.C;
				this.buildProgress.clf (a, duration);
				if (this.buildProgress.clb ()) {
					((KJ)this).C.C (this.LevelObject);
					if (this.indicator != null) {
						this.HideIndicator ();
					}
				} else {
					((M)this.LevelObject).C = Mathf.Lerp (YV.cex (41657), PS.OS.RP.NN.D, YV.cex (41661) - this.buildProgress.A);
					((M)this.LevelObject).D = Mathf.Lerp (YV.cex (41665), PS.OS.RP.NN.E, YV.cex (41669) - this.buildProgress.A);
				}
				break;
			}
			}
			this.UpdateFlash (a);
		}

		/// <summary>
		/// Scans the warriors of one side and returns on the first living one whose B.D is this
		/// very level object.
		/// </summary>
		protected bool IsTargetedByWarrior ()
		{
			LinkedList<XB> candidates = this.battle.Game.World.A.A ((ESide)YV.A (41673));
			foreach (XB current in candidates) {
				if (((Z)current).C > YV.cex (41677) && object.ReferenceEquals (current.B.D, this.LevelObject)) {
					return YV.A (41681) != 0;
				}
			}
			return YV.A (41685) != 0;
		}

		/// <summary>
		/// In one state LevelObject.C gets the removal progress ratio. Otherwise hitFlash decays by
		/// a/UM.A per frame and is written, capped, to LevelObject.D. With hitFlash 1, a 0.1 and
		/// UM.A 0.5 it drops to 0.8.
		/// </summary>
		protected void UpdateFlash (float a)
		{
			if (this.state == (TT)YV.A (41689)) {
				float duration = this.buildTime * PS.OS.RP.NN.C;
				float elapsed = this.buildProgress.B * duration;
				float progress = (elapsed >= duration) ? YV.cex (41693) : (elapsed / duration);
				this.LevelObject.C = progress;
			} else if (this.hitFlash > YV.cex (41697)) {
				this.hitFlash = Mathf.Max (YV.cex (41701), this.hitFlash - a / PS.OS.RP.NN.VM.UM.A);
				this.LevelObject.D = Mathf.Min (this.hitFlash, YV.cex (41705));
			} else {
				this.LevelObject.D = YV.cex (41709);
			}
		}

		/// <summary>
		/// Two enchantments heal through Repair(rate, a), with the rate chosen by whether the type
		/// matches one constant. A third wears health through Overwork. Repair adds elapsed time
		/// times rate times maximum health, capped at maximum: rate 0.02 over 0.5 seconds at 200
		/// maximum adds 2.
		/// </summary>
		protected void UpdateEnchantmentEffects (float a)
		{
			if (this.enchantment == (EEnchantment)YV.A (41713)) {
				float key = (this.LevelObject.B != (ELevelObj)YV.A (41717)) ? PS.OS.RP.AP.ZO.B : PS.OS.RP.AP.ZO.C;
				float rate = ((KJ)this).C.SharedState.ItemManager.A ((EEnchantment)YV.A (41721), key);
				this.Repair (rate, a);
			}
			if (this.enchantment == (EEnchantment)YV.A (41725)) {
				float key = (this.LevelObject.B != (ELevelObj)YV.A (41729)) ? PS.OS.RP.AP.ZO.I : PS.OS.RP.AP.ZO.J;
				float rate = ((KJ)this).C.SharedState.ItemManager.A ((EEnchantment)YV.A (41733), key);
				this.Repair (rate, a);
			}
			if (this.enchantment == (EEnchantment)YV.A (41737)) {
				this.Overwork (a);
			}
		}

		/// <summary>
		/// The period is fireRate times a health factor interpolated from MN.C toward YV.cex(41761)
		/// by the health fraction. One enchantment multiplies by ZO.P directly, and another by an
		/// item-manager factor.
		/// </summary>
		protected float GetShotPeriod ()
		{
			float healthFactor = (((Z)this.LevelObject).D != YV.cex (41753)) ? Mathf.Lerp (PS.OS.RP.NN.MN.C, YV.cex (41761), ((Z)this.LevelObject).C / ((Z)this.LevelObject).D) : YV.cex (41757);
			float period = this.fireRate * healthFactor;
			if (this.enchantment == (EEnchantment)YV.A (41765)) {
				period *= PS.OS.RP.AP.ZO.P;
			}
			if (this.enchantment == (EEnchantment)YV.A (41769)) {
				period *= ((KJ)this).C.SharedState.ItemManager.A ((EEnchantment)YV.A (41773), PS.OS.RP.AP.ZO.H);
			}
			return period;
		}

		/// <summary>
		/// Skipped when fireRate is not above its threshold or while one enchantment is active.
		/// When the shot timer is ready and the cooldown allows it, the building fires. A hit
		/// resets both timers and clears the target. A miss reloads fireRate from the item manager.
		/// While not ready, the indicator shows the charge.
		/// </summary>
		protected void UpdateAttack (float a)
		{
			if (this.fireRate > YV.cex (41777) && this.Enchantment != (EEnchantment)YV.A (41781)) {
				float period = this.GetShotPeriod ();
				this.shotTimer.C (a, period);
				if (this.shotTimer.B ()) {
					if (this.attackCooldown.cle (a, PS.OS.RP.NN.MN.A)) {
						if (this.target != null) {
							this.shotTimer.A = YV.cex (41785);
							this.attackCooldown.A = YV.cex (41789);
						}
						this.target = this.FireAt (this.target);
						if (this.target != null) {
							this.shotTimer.A = YV.cex (41793);
							this.attackCooldown.A = YV.cex (41797);
							this.target = null;
						} else {
							this.fireRate = ((KJ)this).C.SharedState.ItemManager.D (this.LevelObject.B);
						}
					}
					this.indicator.B.D ();
				}
				if (!this.shotTimer.B ()) {
					// Charge is the elapsed share of the timer times fireRate. Scale grows
					// linearly until charge reaches KR.C and then stays at YV.cex(41805); with
					// KR.C 0.5 and charge 0.25 scale is 0.5.
					float charge = (YV.cex (41801) - this.shotTimer.A) * this.fireRate;
					float scale = (charge < PS.OS.MS.KR.C) ? (charge / PS.OS.MS.KR.C) : YV.cex (41805);
					this.indicator.B.cjq ();
					this.indicator.B.F = PS.OS.MS.KR.A * scale;
					this.indicator.B.E = PS.OS.MS.KR.B * scale;
					this.indicator.B.G = this.shotTimer.A;
				}
			}
		}

		/// <summary>
		/// Returns the YV.A(41817) result when the type matches either of the two constants, and
		/// the YV.A(41821) result otherwise.
		/// </summary>
		public bool IsScoutTower ()
		{
			ELevelObj type = this.LevelObject.B;
			if (type == (ELevelObj)YV.A (41809) || type == (ELevelObj)YV.A (41813)) {
				return YV.A (41817) != 0;
			}
			return YV.A (41821) != 0;
		}

		/// <summary>
		/// Runs when a production period exists or the building spawns units, unless one
		/// enchantment blocks it. The period is recomputed before the timer check, so health and
		/// enchantment changes apply immediately. On each tick it spawns units, processes one
		/// training step for one type with a non-empty queue, or produces resources.
		/// </summary>
		protected void UpdateProduction (float a)
		{
			if (this.productionRate > YV.cex (41845) || this.spawnsUnits) {
				if (this.Enchantment != (EEnchantment)YV.A (41849)) {
					this.productionRate = this.GetProductionPeriod ();
					if (this.productionTimer.cle (a, this.productionRate)) {
						if (this.spawnsUnits) {
							this.game.World.A.B (this.LevelObject);
							this.D (YV.A (41853) != 0);
						} else if (this.LevelObject.B == (ELevelObj)YV.A (41857) && this.trainingQueue.A.Count > YV.A (41861)) {
							this.ProcessTraining ();
						} else {
							this.Produce ();
							this.D (YV.A (41865) != 0);
						}
					}
					// The production progress display is updated only for the local side and only
					// when the period passes its threshold.
					if (((Z)this.LevelObject).B == this.game.SharedState.Side && this.productionRate > YV.cex (41869)) {
						this.indicator.C.cjq ();
						this.indicator.C.G = this.productionTimer.A;
					}
				}
			}
		}

		/// <summary>
		/// Runs only while the timer is unfinished. It advances the timer over NN.G seconds and
		/// hides the indicator on the frame it finishes, so the hide happens once per hit.
		/// </summary>
		protected void UpdateDamageIndicator (float a)
		{
			if (!this.damageIndicatorTimer.B ()) {
				this.damageIndicatorTimer.C (a, PS.OS.RP.NN.G);
				if (this.damageIndicatorTimer.B ()) {
					this.HideDamageIndicator ();
				}
			}
		}

		/// <summary>
		/// Wear is ZO.N times maximum health times elapsed time; with 0.01, 300 and 0.5 it is 1.5.
		/// Wear that would reach current health is routed through B so death handling runs. Smaller
		/// wear is subtracted directly, with no hit effects.
		/// </summary>
		private void Overwork (float a)
		{
			float health = ((Z)this.LevelObject).C;
			if (health > YV.cex (41873)) {
				float wear = PS.OS.RP.AP.ZO.N * ((Z)this.LevelObject).D * a;
				if (wear >= health) {
					this.battle.E ((PU)YV.A (41877));
					this.B (((M)this.LevelObject).B, wear);
				} else {
					((Z)this.LevelObject).C = health - wear;
				}
			}
		}

		/// <summary>
		/// Moves entries one by one from the head of trainingQueue to trainedQueue until the
		/// training queue is empty.
		/// </summary>
		public void FlushTrainingQueue ()
		{
			while (this.trainingQueue.A.Count > YV.A (41881)) {
				BJ entry = this.trainingQueue.A ();
				this.trainedQueue.A (entry);
			}
		}

		/// <summary>
		/// Recomputes maximum health and the damage multiplier F from type, side and level. Objects
		/// not on the local side use a second pair of multipliers. Each level above the offset
		/// multiplies health by SM.boo and F by SM.C. It then sets height and scale from elapsed
		/// build time, for the building held by a rather than for this instance.
		/// </summary>
		public void UpdateAppearance (W a)
		{
			QS progress = a.B.BuildProgress;
			ELevelObj type = a.B;
			ESide side = ((Z)a).B;
			float baseHealth = this.game.SharedState.ItemManager.A (type);
			if (side != ESide.Unknown && type != ELevelObj.None) {
				if (baseHealth == YV.cex (41885)) {
					Debug.LogError (XV.A (25726));
				}
				float healthMultiplier = YV.cex (41889);
				float damageMultiplier = YV.cex (41893);
				if (side != this.game.SharedState.Side) {
					healthMultiplier = YV.cex (41897);
					damageMultiplier = YV.cex (41901);
				}
				((Z)a).D = baseHealth * healthMultiplier * Mathf.Pow (PS.OS.RP.NN.SM.boo, (float)(((JJ)a.B).E - YV.A (41905)));
				a.F = damageMultiplier * Mathf.Pow (PS.OS.RP.NN.SM.C, (float)(((JJ)a.B).E - YV.A (41909)));
			}
			// An object of type None gets a fixed depth and the fixed LM.A value instead of build
			// animation.
			if (type == ELevelObj.None) {
				((M)a).B = new Vector3 (((M)a).B.x, ((M)a).B.y, PS.OS.RP.QM.LM.B);
				((M)a).B = PS.OS.RP.QM.LM.A;
			} else {
				IJ building = a.B;
				float totalTime = building.BuildTime;
				float elapsed = totalTime * progress.B;
				float height = YV.cex (41913);
				// Three phases by elapsed build time: a wobbling start before TM.D seconds, a
				// sine-shaped rise between TM.D and TM.C, and settling after TM.C. With TM.D 1,
				// TM.C 3 and 2 seconds elapsed, the rise phase uses YV.cex(41929) - 0.5.
				if (elapsed > PS.OS.RP.NN.TM.C) {
					QS settle = new QS (YV.cex (41917) - (elapsed - PS.OS.RP.NN.TM.C) / (totalTime - PS.OS.RP.NN.TM.C));
					height = settle.clh (a.E * PS.OS.RP.NN.TM.A * YV.cex (41921), YV.cex (41925));
					((M)a).C = PS.OS.RP.NN.TM.A;
					((M)a).D = PS.OS.RP.NN.TM.B;
				} else if (elapsed > PS.OS.RP.NN.TM.D) {
					QS grow = new QS (YV.cex (41929) - (elapsed - PS.OS.RP.NN.TM.D) / (PS.OS.RP.NN.TM.C - PS.OS.RP.NN.TM.D));
					height = PS.OS.RP.NN.TM.E * Mathf.Sin (grow.A * YV.cex (41933));
					((M)a).C = grow.clh (PS.OS.RP.NN.TM.A, YV.cex (41937));
					((M)a).D = grow.clh (PS.OS.RP.NN.TM.B, YV.cex (41941));
				} else {
					QS start = new QS (YV.cex (41945) - elapsed / PS.OS.RP.NN.TM.D);
					QS wobble = new QS (YV.cex (41949) - start.B * start.B * YV.cex (41953) - start.B * YV.cex (41957));
					QS amplitude = new QS (start.B * start.B * YV.cex (41961) + start.B * start.B * start.B * YV.cex (41965));
					((M)a).C = YV.cex (41969) + PS.OS.RP.NN.TM.F * Mathf.Sin (YV.cex (41973) * (YV.cex (41977) + wobble.A * YV.cex (41981))) * amplitude.A;
					((M)a).D = YV.cex (41985);
				}
				// Scale grows by SM.B per level above YV.A(41989) and is applied to both scale
				// values after the phase logic.
				float levelScale = Mathf.Pow (PS.OS.RP.NN.SM.B, (float)(((JJ)building).E - YV.A (41989)));
				((M)a).C *= levelScale;
				((M)a).D *= levelScale;
				((M)a).B = new Vector3 (((M)a).B.x, ((M)a).B.y, height);
			}
		}
	}
}
