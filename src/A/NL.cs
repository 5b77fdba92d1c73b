/*
 * Runs one battle warrior's behaviour: C runs H once for each elapsed m_updateDelay and, between
 * those steps, interpolates the shown position and heading between the last two results. Movement
 * is held as a current Waypoint plus two queues, m_lostPath for detours and m_waypoints for the
 * plan. PushWaypoint, EnqueueWaypoint, InsertWaypoint and PopWaypoint rewrite these, and a PC
 * waypoint also sets AttackTarget through SwitchDirection. MakeHit picks the attack type and its
 * timings, then Hit routes to HitBuilding or HitWarrior, which work out the damage, pass it to the
 * target and award experience; level-ups re-derive health, damage, speed, scale and texture
 * through ApplyLevelStats. CanReachTarget, ReachTarget and ComputeDesiredPosition move the warrior
 * out of overlaps and hand push forces to other warriors, while OnBuildingDestroyed and
 * OnWarriorDied drop stale references and call FindNewTarget.
 */
using System.Collections.Generic;

namespace A
{
	public sealed partial class NL : LL
	{
		/// <summary>
		/// Start of the current leg: PushWaypoint and PopWaypoint set it and measure
		/// m_waypointLength from its position to Waypoint's position.
		/// </summary>
		private LD m_previousWaypoint;
		private ZP m_waypointProgress = (ZP)XQ.csv(52444);
		private ZP m_waypointLength = (ZP)XQ.csv(52448);
		private ZP m_runSpeed = (ZP)XQ.csv(52452);
		/// <summary>
		/// Planned route. EnqueueWaypoint appends to it, and PopWaypoint takes from it only when
		/// the m_lostPath branch was not chosen.
		/// </summary>
		private readonly Queue<LD> m_waypoints = new Queue<LD>();
		/// <summary>
		/// Detour waypoints. InsertWaypoint and EnqueueWaypointAndInsert add to it, PushWaypoint
		/// and InsertWaypoint clear it, and PopWaypoint checks it before m_waypoints.
		/// </summary>
		private readonly Queue<LD> m_lostPath = new Queue<LD>();
		private QM m_reserveTimer = new QM();
		private QM m_lookAtTimer = new QM();
		private QM m_poisonBlinkTimer = new QM();
		private QM m_attackTimer = new QM();
		private QM m_statsRefreshTimer = new QM();
		private W m_attackTarget;
		/// <summary>
		/// Set on every PopWaypoint branch. While it holds, InsertWaypoint and
		/// EnqueueWaypointAndInsert only queue the new waypoint in m_lostPath and do not rebuild
		/// m_waypoints or switch the current waypoint.
		/// </summary>
		private bool m_waypointsQueueIsReadOnly;
		private FH m_bars;
		/// <summary>
		/// This and the next two fields are filled by MakeHit from ItemManager durations and hit
		/// phases, each divided by AttackSpeedMultEffective.
		/// </summary>
		private ZP m_hitDamageMax;
		private ZP m_hitDamageStandard;
		private ZP m_damagePerSec;
		private CQ m_attackStartPosition;
		private bool m_notifyGodOnHomeLost;
		/// <summary>
		/// Reset by StartAttack and RetargetNearestEnemy. RetargetNearestEnemy compares it against
		/// a required hit count before it reconsiders a target it would otherwise keep.
		/// </summary>
		private int m_hitsSinceTargetCheck;
		private bool m_firstUpdate = XQ.C(52456) != 0;
		/// <summary>
		/// Interpolation endpoints used by C: m_fromPosition holds the previous logic step's result
		/// and m_toPosition the latest one. The headings below work the same way.
		/// </summary>
		private CQ m_fromPosition;
		private CQ m_toPosition;
		private ZP m_fromHeading;
		private ZP m_toHeading;
		/// <summary>
		/// Delay in force for the running step. C copies m_lastUpdateDelay into it at the start of
		/// each step, so a new request takes effect one step later.
		/// </summary>
		private ZP m_updateDelay = Global.Consts.Battle.Warriors.Souls.UpdateDelay.Default;
		/// <summary>
		/// Requested delay. SetLastUpdateDelay can only lower it, and C restores Default once
		/// m_backToDefaultTimer completes a BackToDefault cycle.
		/// </summary>
		private ZP m_lastUpdateDelay = Global.Consts.Battle.Warriors.Souls.UpdateDelay.Default;
		private QM m_updateTimer = new QM(QM.MAX);
		private QM m_backToDefaultTimer = new QM();
		private EAttackType m_attackType;
		/// <summary>
		/// Set by MakeHit from GetWarriorAttackCount for the chosen attack type. HitBuilding and
		/// HitWarrior divide base damage by it, so a hit applies damage for the attack MakeHit last
		/// set up.
		/// </summary>
		private int m_hitDivisor = XQ.C(52460);
		private int m_reserveCounter = XQ.C(52464);
		private bool m_isRareHit;
		private BC m_lastAttacker;

		/// <summary>
		/// Order matters here: the custom multipliers and SpellsManager must exist before
		/// ApplyLevelStats runs, because it queries spells, reads CustomHealthMult and
		/// CustomDamageMult, and through ApplyWarriorScale reads CustomScaleMult.
		/// </summary>
		public NL(Game game, Battle battle, BC warrior, XI god)
		{
			this.Game = game;
			this.Battle = battle;
			this.Warrior = warrior;
			this.God = god;
			this.HitOnlyByWeaklings = XQ.C(52468) != 0;
			this.State = (EWarriorState)XQ.C(52472);
			
			this.HealAtHome = (ZP)Global.Consts.Battle.Warriors.AllWarriorsHealHP;
			this.CustomDamageMult = (ZP)XQ.csv(52476);
			this.AnimationSpeedMult = (ZP)XQ.csv(52480);
			this.CustomHealthMult = (ZP)XQ.csv(52484);
			this.CustomScaleMult = (ZP)XQ.csv(52488);
			this.AttackSpeedMultEffective = (ZP)XQ.csv(52492);
			this.AttackSpeedMult = (ZP)XQ.csv(52496);
			
			this.AttackPhase = new QM();
			this.DyingPhase = new QM();
			this.GettingColderPhase = new QM();
			
			this.SpellsManager = new RK(this);
			// State and m_firstUpdate are assigned a second time here, and these later values are
			// the ones that stay.
			this.State = (EWarriorState)XQ.C(52500);
			this.m_firstUpdate = XQ.C(52504) != 0;
			this.ApplyLevelStats();
		}
		
		public QM DyingPhase
		{
			get;
			protected set;
		}
		
		public QM GettingColderPhase
		{
			get;
			protected set;
		}
		
		public BQ PushForce
		{
			get;
			set;
		}
		
		public QM AttackPhase
		{
			get;
			set;
		}
		
		public ZP AttackSpeedMult
		{
			get;
			set;
		}
		
		public ZP AttackSpeedMultEffective
		{
			get;
			protected set;
		}
		
		public ZP CustomScaleMult
		{
			get;
			set;
		}
		
		public ZP CustomHealthMult
		{
			get;
			set;
		}
		
		public ZP CustomDamageMult
		{
			get;
			set;
		}
		
		public ZP AnimationSpeedMult
		{
			get;
			set;
		}
		
		public ZP HealAtHome
		{
			get;
			set;
		}
		
		public int HitCount
		{
			get;
			set;
		}
		
		public bool CanDescendToGrave
		{
			get;
			private set;
		}
		
		public bool ForceAttack
		{
			get;
			set;
		}
		
		public ZP PoisonDamage
		{
			get;
			set;
		}
		
		public ZP PoisonAccumulationTime
		{
			get;
			set;
		}
		
		public int KillCount
		{
			get;
			set;
		}
		
		public V BadBuilding
		{
			get;
			set;
		}
		
		public BC LastAttacker
		{
			get
			{
				return this.m_lastAttacker;
			}
			
			set
			{
				this.m_lastAttacker = value;
				// A new non-null attacker starts a chase only when State matches the looked-up
				// state and the attacker is not already the AttackTarget; setting null only clears
				// the field.
				if (this.m_lastAttacker != null && (int)this.State == XQ.C(50940) && this.m_attackTarget != this.m_lastAttacker) {
					this.PushEnterAttackWaypoint(this.m_lastAttacker);
				}
			}
		}
		
		public BC Warrior
		{
			get
			{
				// Model is cast with as, so this is null when Model holds something other than a
				// BC.
				return this.Model as BC;
			}
			
			set
			{
				this.Model = value;
			}
		}
		
		public bool HitOnlyByWeaklings
		{
			get;
			set;
		}
		
		public LD Waypoint
		{
			get;
			private set;
		}
		
		public EWarriorState State
		{
			get;
			set;
		}

		/// <summary>
		/// Warriors can have <see langword="null"/> attack target.
		/// </summary>
		public W AttackTarget
		{
			get
			{
				return this.m_attackTarget;
			}
			
			set
			{
				// The old target's WarriorsAttackingCount is lowered before replacing it and the
				// new one's is raised after, so the counts track how many souls aim at each
				// entity. RetargetNearestEnemy skips enemies whose count reaches
				// MaxWarriorsAttackOneWarrior.
				if (this.m_attackTarget != null) {
					this.m_attackTarget.WarriorsAttackingCount -= XQ.C(50944);
				}
				this.m_attackTarget = value;
				// Choosing BadBuilding as the target clears that mark, so TargetingManager no
				// longer gets it in FindNewTarget.
				if (this.BadBuilding == value) {
					this.BadBuilding = null;
				}
				if (this.m_attackTarget != null) {
					this.m_attackTarget.WarriorsAttackingCount += XQ.C(50952);
				}
			}
		}
		
		public ZP RunSpeed
		{
			get
			{
				return this.m_runSpeed;
			}
			
			set
			{
				this.m_runSpeed = value;
			}
		}
		
		public V Home
		{
			get;
			set;
		}
		
		public RK SpellsManager
		{
			get;
			private set;
		}
		
		protected void SetLastUpdateDelay(ZP delay)
		{
			// Keeps the smaller of the pending and requested delays, so the shortest request wins
			// until C resets it. It also sets the update timer's C to QM.MIN.
			this.m_lastUpdateDelay = EQ.Min(this.m_lastUpdateDelay, delay);
			this.m_updateTimer.C = QM.MIN;
		}
		
		protected void CaptureLastValue()
		{
			// Makes the current pose the interpolation end point and sets the update timer's C to
			// QM.MAX.
			this.m_toPosition = Warrior.Position;
			this.m_toHeading = this.Warrior.Rotation;
			this.m_updateTimer.C = QM.MAX;
		}
		
		protected void StartAttack()
		{
			// Records where the attack began and resets the hit counter that RetargetNearestEnemy
			// checks.
			this.m_attackTimer.C = QM.MIN;
			this.m_attackStartPosition = Warrior.Position;
			this.m_hitsSinceTargetCheck = XQ.C(50956);
		}
		
		public void StartDying()
		{
			this.CanDescendToGrave = XQ.C(50968) != 0;
			// EQ.Max keeps DyingPhase from moving backwards. The floor is a lookup value minus the
			// share of DescentToGraveDuration in DyingDuration; for example, with 1 as that value,
			// durations 2 and 8 give 0.75.
			this.DyingPhase.C = EQ.Max(this.DyingPhase.C, (ZP)XQ.csv(50972) - Global.Consts.Battle.Warriors.DescentToGraveDuration / Global.Consts.Battle.Warriors.DyingDuration);
			this.Battle.GUI.C.RefreshInfo();
		}
		
		public void ApplySpell(ESpell spellType)
		{
			Spell sp = new Spell(this.Game.World.SpellGlowManager, this, spellType);
			this.SpellsManager.C(sp);
		}
		
		protected void InsertWaypoint(LD waypoint)
		{
			// Always clears earlier detours first. When there is no current Waypoint nothing else
			// happens and the new waypoint is dropped.
			this.m_lostPath.Clear();
			if(this.Waypoint != null) {
				if(!this.m_waypointsQueueIsReadOnly) {
					// Re-queues the current waypoint ahead of the rest of the plan. Dequeue and
					// Enqueue keep the order, so the queue ends up as current followed by the old
					// remainder.
					var all = new List<LD>(this.m_waypoints.Count + XQ.C(50976));
					all.Add(this.Waypoint);//Add current.
					while(this.m_waypoints.Count > XQ.C(50980)) {//Get rest.
						all.Add(this.m_waypoints.Dequeue());
					}
					this.m_waypoints.Clear();
					foreach(var wp in all) {//Insert first.
						this.m_waypoints.Enqueue(wp);
					}
					// With Waypoint set to null, PopWaypoint builds the next leg from the
					// warrior's own position, checks m_lostPath before m_waypoints and takes the
					// detour ahead of the re-queued current waypoint.
					this.m_lostPath.Enqueue(waypoint);
					this.Waypoint = null;//Force to switch waypoint.
					this.PopWaypoint();
				}
				else {
					// A read-only plan is left untouched, and the detour waits in m_lostPath for a
					// later PopWaypoint.
					this.m_lostPath.Enqueue(waypoint);
				}
			}
		}
		
		protected void EnqueueWaypointAndInsert(LD waypoint)
		{
			// Same as InsertWaypoint except m_lostPath is not cleared first, so detours pile up in
			// arrival order. With no current Waypoint the call does nothing.
			if(this.Waypoint != null && !this.m_waypointsQueueIsReadOnly) {
				var all = new List<LD>(this.m_waypoints.Count + XQ.C(50984));
				all.Add(this.Waypoint);//Add current.
				while(this.m_waypoints.Count > XQ.C(50988)) {//Get rest.
					all.Add(this.m_waypoints.Dequeue());
				}
				this.m_waypoints.Clear();
				foreach(var wp in all) {//Insert first.
					this.m_waypoints.Enqueue(wp);
				}
				this.m_lostPath.Enqueue(waypoint);
				this.Waypoint = null;//Force to switch waypoint.
				this.PopWaypoint();
			}
			else if(this.Waypoint != null) {
				this.m_lostPath.Enqueue(waypoint);
			}
		}
		
		public void EnqueueWaypoint(LD waypoint)
		{
			// With nothing in progress, PushWaypoint starts the leg at once, which also clears
			// both queues. Otherwise the waypoint waits at the end of the plan.
			if(this.Waypoint == null) {
				this.PushWaypoint(waypoint);
			}
			else {
				this.m_waypoints.Enqueue(waypoint);
			}
		}
		
		protected void PushEnterAttackWaypoint(V building)
		{
			// Reach distance is the target radius plus this warrior's radius scaled by
			// CloseToTargetDistanceMult; for example, radius 2, own radius 0.5 and mult 1.5 give
			// 2.75. The PC waypoint carries the target's soul for SwitchDirection.
			ZP reachDistance = building.Radius + this.Warrior.Radius * Global.Consts.Battle.Warriors.CloseToTargetDistanceMult;
			this.PushWaypoint(new PC(building.Soul, (BQ)building.Position, reachDistance));
		}
		
		protected void PushEnterAttackWaypoint(BC warrior)
		{
			ZP reachDistance = warrior.Radius + this.Warrior.Radius * Global.Consts.Battle.Warriors.CloseToTargetDistanceMult;
			this.PushWaypoint(new PC(warrior.Soul, (BQ)warrior.Position, reachDistance));
		}
		
		public void PushWaypoint(LD waypoint)
		{
			// Replaces the whole plan: both queues are emptied whatever the state.
			this.m_waypoints.Clear();
			this.m_lostPath.Clear();
			BQ path;
			switch(this.State) {
				case EWarriorState.Home:
					// From Home, a waypoint at exactly the warrior's position gets a full leg
					// setup. Any other position only sets progress and Waypoint, leaving State,
					// m_previousWaypoint and m_waypointLength as they were.
					if(waypoint.Position == (BQ)Warrior.Position) {
						this.State = (EWarriorState)XQ.C(50992);
						this.m_waypointProgress = (ZP)XQ.csv(50996);
						this.m_previousWaypoint = new LD((BQ)Warrior.Position, (ZP)XQ.csv(51000));
						this.Waypoint = waypoint;
						path = this.m_previousWaypoint.Position - this.Waypoint.Position;
						// EQ.Max with a looked-up floor keeps the leg length from dropping below
						// it when ReachDistance exceeds path.G().
						this.m_waypointLength = EQ.Max((ZP)XQ.csv(51004), path.G() - this.Waypoint.ReachDistance);
					}
					else {
						this.m_waypointProgress = (ZP)XQ.csv(51008);
						this.Waypoint = waypoint;
					}
					break;
			
				case EWarriorState.Moving:
				case EWarriorState.Attacking:
					// Moving and Attacking always restart a leg from the current position. States
					// not listed in the switch keep their Waypoint, though the queues have already
					// been cleared.
					this.State = (EWarriorState)XQ.C(51012);
					this.m_waypointProgress = (ZP)XQ.csv(51016);
					this.m_previousWaypoint = new LD((BQ)Warrior.Position, (ZP)XQ.csv(51020));
					this.Waypoint = waypoint;
					path = this.m_previousWaypoint.Position - this.Waypoint.Position;
					this.m_waypointLength = EQ.Max((ZP)XQ.csv(51024), path.G() - this.Waypoint.ReachDistance);
					break;
			}
			// Runs for every state, so AttackTarget follows the pushed waypoint even when the
			// switch left Waypoint unchanged. The animation changes only while the model is alive.
			this.SwitchDirection(waypoint);
			if(this.Model.IsAlive) {
				this.Model.get_K().animation.CrossFade(WQ.C(30394));
			}
		}
		
		private void SwitchDirection(LD waypoint)
		{
			var attackPointMaybe = waypoint as PC;
			// Only a PC waypoint names a target; any other waypoint, or null, clears AttackTarget
			// through its setter so the attacker counts stay right.
			this.AttackTarget = attackPointMaybe == null ? null : attackPointMaybe.Target.Model;
		}
		
		protected bool CanReachTarget(ref BQ position, W target)
		{
			// Resolves an overlap between the proposed position and one target, moving position
			// through ref. dst is the sum of both radii, the closest the two centres may come.
			ZP radius = this.Model.Radius;
			ZP dst = radius + target.Radius;
			ZP deltaX = EQ.Abs(position.x - target.Position.x);
			// Cheap per-axis rejection: if either axis alone is farther apart than dst, the
			// centres cannot overlap, so the squared distance is never computed.
			if (deltaX > dst) {
				return XQ.C(51028) != 0;
			}
			
			ZP deltaY = EQ.Abs(position.y - target.Position.y);
			if (deltaY > dst) {
				return XQ.C(51032) != 0;
			}
			
			CQ t = target.Position;
			var barrier = new BQ(t.x, target.Position.y);
			// The collision flag is checked only after the box test. A target with collisions off
			// leaves position as it was.
			if (!target.CollisionEnabled) {
				return XQ.C(51036) != 0;
			}
			BQ delta = position - barrier;
			ZP barrierDistanceSqr = delta.SqrMagnitude();
			// Handles a squared distance equal to the looked-up value without dividing by the
			// distance, by placing position dst away from the barrier along y.
			if (barrierDistanceSqr == (ZP)XQ.csv(51040)) {
				position = new BQ(barrier.x, barrier.y + dst);
				return XQ.C(51044) != 0;
			}
			// Compares squared values to skip a square root when there is no overlap. For example,
			// dst 1 and distance 0.5 with delta (0.5, 0) give newPosition barrier + (1, 0),
			// exactly dst out along the same line.
			if (barrierDistanceSqr < dst * dst) {
				ZP barrierDistance = EQ.Sqrt(barrierDistanceSqr);
				BQ newPosition = barrier + delta * (dst / barrierDistance);
				BC targetWarrior = target as BC;
				if (targetWarrior != null) {
					NL targetSoul = targetWarrior.Soul;
					ZP targetMass = targetWarrior.Mass;
					ZP ownMass = this.Warrior.Mass;
					// Share of the pair's mass held by the target; for example, own mass 1 and
					// target mass 3 give 0.75. The blend toward newPosition is then a lerp between
					// two looked-up values by that share.
					ZP massRatio = targetMass / (ownMass + targetMass);
					ZP blend = EQ.Lerp((ZP)XQ.csv(51048), (ZP)XQ.csv(51052), massRatio);
					position = BQ.Lerp(position, newPosition, blend);
					
					//Warriors may push each other.
					if ((int)targetSoul.State == XQ.C(51056) || (int)targetSoul.State == XQ.C(51060) || (int)targetSoul.State == XQ.C(51064)) {
						// While overlapping, barrierDistance − dst is negative, so before the
						// looked-up factor this term points against delta, from this warrior
						// toward the target. It is added to whatever PushForce the target has
						// already collected.
						targetSoul.PushForce = targetSoul.PushForce + delta * (massRatio * (barrierDistance - dst) / barrierDistance) * (ZP)XQ.csv(51068);
					}
				}
				else {
					// Buildings take no push and the warrior is moved the full way out of the
					// overlap.
					position = newPosition;
				}
				return XQ.C(51072) != 0;
			}
			return XQ.C(51076) != 0;
		}
		
		protected void ReachTarget(ref BQ position, BQ barrier, BQ desired, BQ waypointPosition, ZP radius, BQ targetPosition, ZP targetRadius)
		{
			// When the waypoint is at least as far from the target's centre as from the pushed-out
			// barrier, the barrier is accepted as the position. Otherwise the warrior slides
			// around the target.
			BQ waypointFromTarget = waypointPosition - targetPosition;
			if (waypointFromTarget.SqrMagnitude() >= (waypointPosition - barrier).SqrMagnitude()) {
				position = barrier;
				return;
			}
			
			// range is both radii plus a looked-up margin, and step scales range by another
			// lookup; lostLength, the desired offset's G() less the pushback's G(), divided by
			// step sets the size of the turn.
			ZP range = radius + targetRadius + (ZP)XQ.csv(51080);
			ZP desiredLength = desired.G();
			ZP pushedLength = (barrier - position).G();
			ZP lostLength = desiredLength - pushedLength;
			BQ toTarget = targetPosition - position;
			// side is toTarget turned a quarter turn. The sign of desired·side picks the turn
			// direction, so the slide goes around the side the warrior was already heading toward.
			var side = new BQ(toTarget.y, -toTarget.x);
			ZP dot = BQ.Dot(desired, side);
			bool clockwise = dot >= (ZP)XQ.csv(51084);
			ZP step = range * (ZP)XQ.csv(51088);
			ZP appliedRotationAngle = lostLength / step * (ZP)XQ.C(51092) * (ZP)(!clockwise ? XQ.csv(51100) : XQ.csv(51096));
			
			BQ fromTarget = barrier - targetPosition;
			// The barrier's offset from the target is rotated by a Unity quaternion about a
			// looked-up axis. Adding it back to targetPosition keeps the warrior at the barrier's
			// distance from the target's centre.
			UnityEngine.Quaternion angleRot = UnityEngine.Quaternion.AngleAxis(appliedRotationAngle.ToFloat(), new UnityEngine.Vector3(XQ.csv(51104), XQ.csv(51108), XQ.csv(51112)));
			CQ rotated = (CQ)(angleRot * new UnityEngine.Vector3(fromTarget.x.ToFloat(), fromTarget.y.ToFloat(), XQ.csv(51116)));
			BQ res = targetPosition + (BQ)rotated;
			position = res;
		}
		
		protected void GetAttackTarget<A>(App.Battle2.EntityPool<A> warriors, ref BQ warriorPos, ref int closestOnes, ref W closestWarrior) where A : W
		{
			// Own collision is switched off for the scan and restored afterwards, so the warrior
			// never collides with itself when it appears in the pool query.
			bool b = Warrior.CollisionEnabled;
            Warrior.CollisionEnabled = XQ.C(51120) != 0;//No collisions with self.
			foreach (A warrior in warriors.C(Warrior.Position))
			{
				// warriorPos is passed by ref, so each later candidate is tested against the
				// position already pushed by earlier ones. closestWarrior ends as the last entity
				// that overlapped.
				if (this.CanReachTarget(ref warriorPos, warrior)) {
					closestOnes = closestOnes + XQ.C(51124);
					closestWarrior = warrior;
				}
			}
            Warrior.CollisionEnabled = b;
		}
		
		protected void ComputeDesiredPosition(BQ offset, bool gettingFromAllWarriors, bool gettingFromAllBuildings)
		{
			// Applies offset from the current position, resolves collisions against the chosen
			// pools, and writes the result back.
			int closestOnes = XQ.C(51128);
			W closestWarrior = null;
			BQ currentPosition = (BQ)Warrior.Position;
			BQ computedPosition = currentPosition + offset;
			if (gettingFromAllWarriors) {
				this.GetAttackTarget<BC>(this.God.World.Warriors.Pool, ref computedPosition, ref closestOnes, ref closestWarrior);
			}
			if (gettingFromAllBuildings) {
				this.GetAttackTarget<V>(this.God.World.LevelObjs.Pool, ref computedPosition, ref closestOnes, ref closestWarrior);
			}

			// When the overlap count equals the looked-up value, the resolved position becomes the
			// barrier and ReachTarget slides around closestWarrior from the current position. This
			// path reads Waypoint.Position, so it needs a non-null Waypoint.
			if (closestOnes == XQ.C(51132)) {
				var barrier = computedPosition;
				computedPosition = currentPosition;
				BQ target = (BQ)closestWarrior.Position;
				ZP targetRadius = closestWarrior.Radius;
				this.ReachTarget(ref computedPosition, barrier, offset, this.Waypoint.Position, this.Warrior.Radius, target, targetRadius);
			}
            // Only x and y come from the computed position; z keeps the warrior's current value.
            Warrior.Position = new CQ(computedPosition.x, computedPosition.y, Warrior.Position.z);
		}
		
		protected void UpdateHeading(BQ direction, ZP dt)
		{
			// A direction equal to the looked-up components on both axes gives no heading and
			// leaves Rotation unchanged.
			if (direction.x != (ZP)XQ.C(51136) || direction.y != (ZP)XQ.C(51140)) {
				ZP heading = (Global.Math.CalcHeading(direction) + (ZP)XQ.csv(51144)) * (ZP)XQ.csv(51148);
				ZP delta = heading - this.Warrior.Rotation;
				// Folds the difference back inside the looked-up bounds by one looked-up period,
				// so the turn goes toward the target heading from the nearer side.
				if (delta < (ZP)XQ.csv(51152)) {
					delta = delta + (ZP)XQ.csv(51156);
				}
				else if (delta > (ZP)XQ.csv(51160)) {
					delta = delta - (ZP)XQ.csv(51164);
				}
				BC warrior = this.Warrior;
				// Each call covers only dt times the remaining difference; for example, delta 90
				// and dt 0.1 turn 9, so heading approaches the target step by step.
				warrior.Rotation = warrior.Rotation + delta * dt;
			}
		}
		
		public void OnBuildingDestroyed(V building)
		{
			// If the destroyed building was the target, a soul in the looked-up state only drops
			// it and any other soul looks for a new target.
			if (this.AttackTarget == building) {
				if ((int)this.State == XQ.C(51168)) {
					this.AttackTarget = null;
				}
				else {
					this.FindNewTarget();
				}
			}
			// Losing home also sets ForceAttack, which makes CanHit pass and blocks experience
			// while a particular spell query sits at its looked-up value in AddExperience.
			if (this.Home == building) {
				this.Home = null;
				this.ForceAttack = XQ.C(51172) != 0;
				if (this.m_notifyGodOnHomeLost) {
					this.God.UnregisterOwned(this.Warrior.WarriorType);
				}
				// Waypoint may be null here, for example while resting at home.
				if (this.Waypoint != null && this.Waypoint.Position.x == building.Position.x) {
					if (this.Waypoint.Position.y == building.Position.y) {
						this.FindNewTarget();
					}
				}
			}
		}
		
		public void OnWarriorDied(BC warrior)
		{
			// Only warrior targets are checked; a building target gives null here and the method
			// returns after handling LastAttacker.
			NL targetSoul = !(this.AttackTarget is BC) ? null : (this.AttackTarget as BC).Soul;
			if (this.LastAttacker == warrior) {
				// Clearing goes through the LastAttacker setter, which pushes no waypoint for
				// null.
				this.LastAttacker = null;
			}
			if (targetSoul == null) {
				return;
			}
			if (targetSoul == warrior.Soul) {
				if ((int)this.State == XQ.C(51176)) {
					this.AttackTarget = null;
				}
				else {
					this.FindNewTarget();
				}
			}
		}
		
		public void TurnTowards(CQ target, ZP dt)
		{
			// Uses only x and y of both points, so height differences never affect the heading.
			var direction = new BQ(target.x - Warrior.Position.x, target.y - Warrior.Position.y);
			this.UpdateHeading(direction, dt);
		}
		
		protected void MakeHit()
		{
			// Sets up one attack. The attack is rare when a spell query exceeds its threshold or
			// the NetRandom roll is within RareHitProbability; otherwise a second roll against
			// AttackType2Chance picks between two attack types.
			this.HitCount = XQ.C(51180);
			if (this.SpellsManager.C((ESpell)XQ.C(51184)) > (ZP)XQ.C(51188) ||
			    Global.NetRandom.GetValue(WQ.C(35928)) <= Global.Consts.Battle.Warriors.Weapons.RareHitProbability) {
				this.m_isRareHit = XQ.C(51192) != 0;
				this.m_attackType = (EAttackType)XQ.C(51196);
			}
			else {
				this.m_isRareHit = XQ.C(51200) != 0;
				this.m_attackType = (EAttackType)(!(Global.NetRandom.GetValue(WQ.C(36001)) <= Global.Consts.Battle.Warriors.AttackType2Chance) ? XQ.C(51208) : XQ.C(51204));
			}
			// Health share lerps the speed; for example, worst 0.5, best 1 and 60 % health give
			// 0.8. This is then multiplied by the army-size factor and AttackSpeedMult.
			ZP attackSpeedMultByHealth = EQ.Lerp(Global.Consts.Battle.Warriors.Weapons.AttackSpeedMultHealthWorst, Global.Consts.Battle.Warriors.Weapons.AttackSpeedMultHealthBest, this.Warrior.HealthNow / this.Warrior.HealthMax);
			ZP warriorsCountRatio = this.Battle.GetCombatEffectiveness(Warrior.Side, this.Warrior.Summoned);
			ZP attackSpeedMultByWarriorsCount = EQ.Lerp(Global.Consts.Battle.Warriors.AttackSpeedWorstTimeMult, Global.Consts.Battle.Warriors.AttackSpeedBestTimeMult, warriorsCountRatio);
			this.AttackSpeedMultEffective = attackSpeedMultByHealth * attackSpeedMultByWarriorsCount * this.AttackSpeedMult;
			this.m_hitDivisor = this.Battle.ItemManager.GetWarriorAttackCount(this.Warrior.WarriorType, this.m_attackType);
			// Timings are divided by AttackSpeedMultEffective, so faster attacks shorten them; for
			// example, a duration of 1 at speed 1.25 becomes 0.8.
			this.m_damagePerSec = this.Battle.ItemManager.GetWarriorSecondHitAtPhase(this.Warrior.WarriorType, this.m_attackType) / this.AttackSpeedMultEffective;
			string animAttack;
			if (this.m_isRareHit) {
				this.m_hitDamageMax = this.Battle.ItemManager.GetWarriorRareAttackDuration(this.Warrior.WarriorType) / this.AttackSpeedMultEffective;
				this.m_hitDamageStandard = this.Battle.ItemManager.GetWarriorRareHitAtPhase(this.Warrior.WarriorType) / this.AttackSpeedMultEffective;
				animAttack = WQ.C(30464);
			}
			else {
				this.m_hitDamageMax = this.Battle.ItemManager.GetWarriorNormalAttackDuration(this.Warrior.WarriorType, this.m_attackType) / this.AttackSpeedMultEffective;
				this.m_hitDamageStandard = this.Battle.ItemManager.GetWarriorNormalHitAtPhase(this.Warrior.WarriorType, this.m_attackType) / this.AttackSpeedMultEffective;
				animAttack = this.m_attackType != default(EAttackType) ? WQ.C(30437) : WQ.C(30410);
			}

			// Rewind before Play restarts the clip even when the same attack animation was already
			// playing.
			this.Model.get_K().animation.Rewind();
			this.Model.get_K().animation.Play(animAttack);
			
			this.God.C(this.Warrior);
		}
		
		/// <summary>
		/// The result with a null target is ZP.MaxValue divided by a constant, so a missing target
		/// compares as very far away.
		/// </summary>
		protected ZP GetCurrentWarriorsAimDistance(W target)
		{
			ZP retDist = ZP.MaxValue / (ZP)XQ.C(51212);
			if (target != null) {
				retDist = ((BQ)target.Position - (BQ)Warrior.Position).G();
			}
			return retDist;
		}
		
		protected ZP GetCurrentWarriorsAimDistance()
		{
			ZP retDist = ZP.MaxValue / (ZP)XQ.C(51216);
			if (this.m_attackTarget != null) {
				// Unlike the overload above, this measures from the centres' G() less both radii
				// and a looked-up margin, and it always uses m_attackTarget.
				retDist = ((BQ)m_attackTarget.Position - (BQ)Warrior.Position).G() - this.Warrior.Radius - this.m_attackTarget.Radius - (ZP)XQ.csv(51220);
			}
			return retDist;
		}
		
		protected bool CanHit()
		{
			// ForceAttack skips the health check. Otherwise the health share must not exceed the
			// side's GetSpawnTimerMult; for example, 30 of 100 health (0.3) passes against 0.5.
			if (this.ForceAttack) {
				return XQ.C(51224) != 0;
			}
			ZP health = this.Warrior.HealthNow / this.Warrior.HealthMax;
			ZP threshold = this.Battle.GetSpawnTimerMult(Warrior.Side);
			return health <= threshold;
		}
		
		public void ApplyRunSpeed()
		{
			// Wounded warriors are slower: the health share lerps from WoundedRunSpeedSlowest
			// toward a looked-up value.
			ZP runSpeedMultByHealth = EQ.Lerp(Global.Consts.Battle.Warriors.WoundedRunSpeedSlowest, (ZP)XQ.csv(51228), this.Warrior.HealthNow / this.Warrior.HealthMax);
			ZP runSpeedAddBySpell = this.SpellsManager.C((ESpell)XQ.C(51232));
			ZP warriorsCountRatio = this.Battle.GetCombatEffectiveness(Warrior.Side, this.Warrior.Summoned);
			ZP runSpeedMult = EQ.Lerp(Global.Consts.Battle.Warriors.RunSpeedWorstTimeMult, Global.Consts.Battle.Warriors.RunSpeedBestTimeMult, warriorsCountRatio);
			ZP runSpeedMultPerLevel = EQ.Pow(Global.Consts.Battle.Warriors.LevelUp.RunSpeedMult, (ZP)(this.Level - XQ.C(51236)));
			
			//Throwing darts slows army.
			ZP slowdownStrength = EQ.Pow(EQ.Clamp01(this.PoisonDamage / Global.Consts.Battle.Warriors.PoisonPerDartDamage), Global.Consts.Battle.Warriors.PoisonSlowDownStrengthPow);
			// Poison strength is PoisonDamage over PoisonPerDartDamage, clamped to 0..1 and raised
			// to PoisonSlowDownStrengthPow; for example, 5 of 10 with power 2 gives 0.25, which
			// then lerps toward PoisonRunSpeedMult.
			ZP slowdownRatio = EQ.Lerp((ZP)XQ.csv(51240), Global.Consts.Battle.Warriors.PoisonRunSpeedMult, slowdownStrength);

			ZP spellRunSpeedMult = (ZP)XQ.csv(51244);
			// Might takes precedence over Berserker because of the else-if.
			if (this.SpellsManager.C((ESpell)XQ.C(51248)) > (ZP)XQ.C(51252)) {
				spellRunSpeedMult = Global.Consts.Battle.Spells.Effect.MightRunSpeedMult;
			}
			else if (this.SpellsManager.C((ESpell)XQ.C(51256)) > (ZP)XQ.C(51260)) {
				spellRunSpeedMult = Global.Consts.Battle.Spells.Effect.BerserkerRunSpeedMult;
			}
			
			// Checked last and assigned outright, so StoneSkin replaces a Might or Berserker
			// run-speed multiplier rather than combining with it.
			if (this.SpellsManager.C((ESpell)XQ.C(51264)) > (ZP)XQ.C(51268)) {
				spellRunSpeedMult = Global.Consts.Battle.Spells.Effect.StoneSkinRunSpeedMult;
			}
			
			// The spell's additive bonus is added after all multipliers, so health, poison, level
			// and army size do not scale it.
			this.RunSpeed = this.Battle.ItemManager.GetWarriorSpeed(this.Warrior.WarriorType) * runSpeedMultByHealth * slowdownRatio * runSpeedMultPerLevel * runSpeedMult * spellRunSpeedMult + runSpeedAddBySpell;
		}
		
		public void ApplyWarriorScale()
		{
			int level = FJ.GetWarriorEffectiveLevel(this.Level);
			ZP scaleMult = (ZP)XQ.csv(51272);
			ZP massMult = (ZP)XQ.csv(51276);
			ZP warriorsCountRatio = this.Battle.GetCombatEffectiveness(Warrior.Side, this.Warrior.Summoned);
			// The army-size ratio is raised to ScaleLeftPow before lerping, and CustomScaleMult is
			// folded into this factor.
			ZP sizeMultByFactionWarriorsCount = EQ.Lerp(Global.Consts.Battle.Warriors.ScaleWorstTimeMult, Global.Consts.Battle.Warriors.ScaleBestTimeMult, EQ.Pow(warriorsCountRatio, Global.Consts.Battle.Warriors.ScaleLeftPow)) * this.CustomScaleMult;
			// Here Might wins over StoneSkin, the reverse of ApplyRunSpeed where StoneSkin
			// overrides.
			if (this.SpellsManager.C((ESpell)XQ.C(51280)) > (ZP)XQ.C(51284)) {
				scaleMult = Global.Consts.Battle.Spells.Effect.MightScaleMult;
				massMult = Global.Consts.Battle.Spells.Effect.MightMassMult;
			}
			else if (this.SpellsManager.C((ESpell)XQ.C(51288)) > (ZP)XQ.C(51292)) {
				scaleMult = Global.Consts.Battle.Spells.Effect.StoneSkinScaleMult;
				massMult = Global.Consts.Battle.Spells.Effect.StoneSkinMassMult;
			}

			// Scale is set first because Mass and Radius below are derived from it.
			this.Warrior.Scale = FJ.GetWarriorScale(this.Warrior.WarriorType) * EQ.Pow(Global.Consts.Battle.Warriors.LevelUp.ScaleMult, (ZP)(level - XQ.C(51296))) * scaleMult * sizeMultByFactionWarriorsCount;
			this.Warrior.Mass = FJ.GetWarriorMass(this.Warrior.WarriorType) * this.Warrior.Scale * massMult;
			this.Warrior.Radius = FJ.GetWarriorDefaultRadius(this.Warrior.WarriorType) * this.Warrior.Scale;
			// The radius may have changed, so the current waypoint's reach distance is rebuilt
			// with the same formula used when attack or home waypoints are created. The home case
			// matches only an exact x and y equality.
			if (this.Waypoint != null) {
				if (this.AttackTarget != null) {
					this.Waypoint.ReachDistance = this.AttackTarget.Radius + this.Warrior.Radius * Global.Consts.Battle.Warriors.CloseToTargetDistanceMult;
				}
				else if (this.Home != null) {
					BQ pos = this.Waypoint.Position;
					if (pos.x == Home.Position.x) {
						if (this.Waypoint.Position.y == Home.Position.y) {
							this.Waypoint.ReachDistance = this.Home.Radius + this.Warrior.Radius * Global.Consts.Battle.Warriors.CloseToTargetDistanceMult;
						}
					}
				}
			}
		}
		
		public void ApplyLevelStats()
		{
			// Might and Berserker exclude each other, while StoneSkin multiplies on top of either
			// one or of the looked-up base.
			int level = FJ.GetWarriorEffectiveLevel(this.Level);
			ZP damageMult = (ZP)XQ.csv(51300);
			ZP attackSpeedMult = (ZP)XQ.csv(51304);
			if (this.SpellsManager.C((ESpell)XQ.C(51308)) > (ZP)XQ.C(51312)) {
				damageMult = Global.Consts.Battle.Spells.Effect.MightDamageDealtMult;
				attackSpeedMult = Global.Consts.Battle.Spells.Effect.MightAttackSpeedMult;
			}
			else if (this.SpellsManager.C((ESpell)XQ.C(51316)) > (ZP)XQ.C(51320)) {
				damageMult = Global.Consts.Battle.Spells.Effect.BerserkerDamageDealtMult;
				attackSpeedMult = Global.Consts.Battle.Spells.Effect.BerserkerAttackSpeedMult;
			}

			if (this.SpellsManager.C((ESpell)XQ.C(51324)) > (ZP)XQ.C(51328)) {
				damageMult = damageMult * Global.Consts.Battle.Spells.Effect.StoneSkinDamageDealtMult;
				attackSpeedMult = attackSpeedMult * Global.Consts.Battle.Spells.Effect.StoneSkinAttackSpeedMult;
			}
			
			this.ExperienceMax = FJ.GetWarriorLevelUpExperience(this.Warrior.WarriorType, level - XQ.C(51332));
			// Only HealthMax changes here; HealthNow is left as it is, and LevelUp adds the gain
			// separately.
			this.Warrior.HealthMax = this.Game.SharedState.ItemManager.GetWarriorHealth(this.Warrior.WarriorType, level - XQ.C(51336)) * this.CustomHealthMult;
			this.Warrior.DamageMult = EQ.Pow(Global.Consts.Battle.Warriors.LevelUp.DamageMult, (ZP)(level - XQ.C(51340))) * damageMult * this.CustomDamageMult;
			this.AttackSpeedMult = EQ.Pow(Global.Consts.Battle.Warriors.LevelUp.AttackSpeedMult, (ZP)(level - XQ.C(51344))) * attackSpeedMult;
			
			// Run speed and scale depend on Level and spells, so they are recomputed after the
			// stats above.
			this.ApplyRunSpeed();
			this.ApplyWarriorScale();
			
			this.God.C(this.Warrior);
			// Colors use the raw Level, while the stats above use the effective level from FJ.
			this.ApplyWarriorColors(this.Warrior, this.Level);
		}
		
		public void ApplyWarriorColors(BC warrior, int level)
		{
			// texture starts at a looked-up value, and types missing from the switch keep it.
			EWarriorTexture texture = (EWarriorTexture)XQ.C(51348);
			int levelIndex = level - XQ.C(51352);
			switch (warrior.WarriorType)
			{
				case EWarrior.Mercenary: {
					var textures = new EWarriorTexture[XQ.C(51356)];
					textures[XQ.C(51360)] = (EWarriorTexture)XQ.C(51364);
					textures[XQ.C(51368)] = (EWarriorTexture)XQ.C(51372);
					textures[XQ.C(51376)] = (EWarriorTexture)XQ.C(51380);
					// levelIndex must fall within the table; an index outside it throws
					// IndexOutOfRangeException.
					texture = textures[levelIndex];
					break;
				}
				
				case EWarrior.Knight: {
					var textures = new EWarriorTexture[XQ.C(51384)];
					textures[XQ.C(51388)] = (EWarriorTexture)XQ.C(51392);
					textures[XQ.C(51396)] = (EWarriorTexture)XQ.C(51400);
					textures[XQ.C(51404)] = (EWarriorTexture)XQ.C(51408);
					textures[XQ.C(51412)] = (EWarriorTexture)XQ.C(51416);
					texture = textures[levelIndex];
					break;
				}
				
				case EWarrior.Paladin: {
					var textures = new EWarriorTexture[XQ.C(51420)];
					textures[XQ.C(51424)] = (EWarriorTexture)XQ.C(51428);
					textures[XQ.C(51432)] = (EWarriorTexture)XQ.C(51436);
					textures[XQ.C(51440)] = (EWarriorTexture)XQ.C(51444);
					textures[XQ.C(51448)] = (EWarriorTexture)XQ.C(51452);
					texture = textures[levelIndex];
					break;
				}
				
				case EWarrior.Goblin: {
					var textures = new EWarriorTexture[XQ.C(51456)];
					textures[XQ.C(51460)] = (EWarriorTexture)XQ.C(51464);
					textures[XQ.C(51468)] = (EWarriorTexture)XQ.C(51472);
					textures[XQ.C(51476)] = (EWarriorTexture)XQ.C(51480);
					textures[XQ.C(51484)] = (EWarriorTexture)XQ.C(51488);
					texture = textures[levelIndex];
					break;
				}
				
				case EWarrior.Orc: {
					var textures = new EWarriorTexture[XQ.C(51492)];
					textures[XQ.C(51496)] = (EWarriorTexture)XQ.C(51500);
					textures[XQ.C(51504)] = (EWarriorTexture)XQ.C(51508);
					textures[XQ.C(51512)] = (EWarriorTexture)XQ.C(51516);
					textures[XQ.C(51520)] = (EWarriorTexture)XQ.C(51524);
					texture = textures[levelIndex];
					break;
				}
				
				case EWarrior.Mutant: {
					var textures = new EWarriorTexture[XQ.C(51528)];
					textures[XQ.C(51532)] = (EWarriorTexture)XQ.C(51536);
					textures[XQ.C(51540)] = (EWarriorTexture)XQ.C(51544);
					textures[XQ.C(51548)] = (EWarriorTexture)XQ.C(51552);
					textures[XQ.C(51556)] = (EWarriorTexture)XQ.C(51560);
					texture = textures[levelIndex];
					break;
				}
			}
			
			// A texture is applied only when it differs from the looked-up value.
			if ((int)texture != XQ.C(51564)) {
				UnityEngine.Texture2D tx = this.Battle.m_texAllWarriorTextures[(int)texture];
				warrior.N(tx);
			}
		}
		
		protected void LevelUp()
		{
			// Level is raised first so ApplyLevelStats computes stats for the new level.
			this.Level += XQ.C(51568);
			ZP healthBefore = this.Warrior.HealthNow;
			this.ApplyLevelStats();
			// The added health is the difference between GetWarriorHealth at two level offsets. It
			// is unaffected by CustomHealthMult, which does scale HealthMax.
			ZP warriorStrengthUpgrade = this.Game.SharedState.ItemManager.GetWarriorHealth(this.Warrior.WarriorType, this.Level - XQ.C(51572)) - this.Game.SharedState.ItemManager.GetWarriorHealth(this.Warrior.WarriorType, this.Level - XQ.C(51576));
			BC warrior = this.Warrior;
			warrior.HealthNow = warrior.HealthNow + warriorStrengthUpgrade;
			// The gain is measured from HealthNow after assignment rather than taken from
			// warriorStrengthUpgrade, so the side totals get whatever the property actually holds.
			ZP healthGain = this.Warrior.HealthNow - healthBefore;
			
			XI.SideTotals godWarData = this.God.C(Warrior.Side);
			godWarData.D = godWarData.D + healthGain;
			
			// Achievements, statistics and the floating text apply only to warriors on the local
			// player's side.
			if (Warrior.Side == this.Game.SharedState.Side) {
				Achievement orderAchievement = base.get_E().Achievements.C((EOrderAchievementType)XQ.C(51580));
				orderAchievement.Progress = orderAchievement.Progress + XQ.C(51584);
				Achievement chaosAchievement = base.get_E().Achievements.C((EChaosAchievementType)XQ.C(51588));
				chaosAchievement.Progress = chaosAchievement.Progress + XQ.C(51592);
				
				// Reaching LevelCap counts in BattleStatistics. When Battle.G() holds it also
				// counts toward LeveledWarriorsForTutorial, and once that reaches its looked-up
				// threshold this soul is stored as LeveledWarriorSoul.
				if (this.Level == Global.Consts.Battle.Warriors.LevelCap) {
					this.Battle.BattleStatistics.C += XQ.C(51596);
					if (this.Battle.G()) {
						this.Battle.LeveledWarriorsForTutorial += XQ.C(51600);
						if (this.Battle.LeveledWarriorsForTutorial >= XQ.C(51604)) {
							this.Battle.LeveledWarriorSoul = this;
						}
					}
				}
			
				string msg;
				int soulLevel = this.Warrior.Soul.Level;
				// The message depends on the level reached; the final branch can also advance an
				// achievement for one looked-up warrior type.
				if (soulLevel == XQ.C(51608)) {
					msg = base.get_E().Texts.C(WQ.C(36074));
				}
				else if (soulLevel == XQ.C(51612)) {
					msg = base.get_E().Texts.C(WQ.C(36101));
				}
				else {
					msg = base.get_E().Texts.C(WQ.C(36128));
					if ((int)this.Warrior.WarriorType == XQ.C(51616)) {
						Achievement maxLevelAchievement = base.get_E().Achievements.C((EChaosAchievementType)XQ.C(51620));
						maxLevelAchievement.Progress = maxLevelAchievement.Progress + XQ.C(51624);
					}
				}
				this.ShowFloatingText(msg);
			}
		}
		
		protected void ShowFloatingText(string msg)
		{
			M floatingTextInstance = this.Game.World.FlyingResourcesTexts.Allocate();
			// The text is placed at the warrior's position, with Height in the middle component
			// and looked-up values in the other two.
			CQ pos = Warrior.Position + new CQ((ZP)XQ.C(51628), this.Warrior.Height, (ZP)XQ.C(51632));
			floatingTextInstance.Create(pos, msg);
		}
		
		protected void AddExperience(int experience)
		{
			// No experience is gained at LevelCap, or under ForceAttack while the spell query
			// equals its looked-up value.
			if ((this.ForceAttack && this.SpellsManager.C((ESpell)XQ.C(51636)) == (ZP)XQ.C(51640)) ||
			    this.Level == Global.Consts.Battle.Warriors.LevelCap) {
				return;
			}
			this.ExperienceNow += experience;
			// Surplus carries over and may cover several levels in one call; for example, Max 100,
			// Now 90 and +150 give 240, then 140 after one LevelUp, checked against the new
			// ExperienceMax that ApplyLevelStats set.
			while (this.ExperienceNow >= this.ExperienceMax && this.Level < Global.Consts.Battle.Warriors.LevelCap) {
				this.ExperienceNow -= this.ExperienceMax;
				this.LevelUp();
			}
			// At the cap any surplus is discarded by resetting ExperienceNow to a looked-up value.
			if (this.Level == Global.Consts.Battle.Warriors.LevelCap) {
				this.ExperienceNow = XQ.C(51644);
			}
		}

		protected string GetTargetText()
		{
			// Builds the text from looked-up fragments around the target's x and y, or returns a
			// fixed looked-up text when there is no target.
			if(this.m_attackTarget != null) {
				CQ pos = m_attackTarget.Position;
				var parts = new object[XQ.C(51648)];
				parts[XQ.C(51652)] = WQ.C(36159);
				parts[XQ.C(51656)] = pos.x;
				parts[XQ.C(51660)] = WQ.C(29624);
				parts[XQ.C(51664)] = pos.y;
				parts[XQ.C(51668)] = WQ.C(7159);
				return string.Concat(parts);
			}
			return WQ.C(36184);
		}

		protected void ConsumeHitSpell()
		{
			// Runs after every landed hit, so the spell checked here ends after a single hit.
			if (this.SpellsManager.C((ESpell)XQ.C(51672)) > (ZP)XQ.C(51676)) {
				this.SpellsManager.EndSpell((ESpell)XQ.C(51680));
			}
		}

		protected ZP DealSplashDamage(NL excluded, ZP damage)
		{
			ZP damageSum = (ZP)XQ.csv(51684);
			// Splash reach is this warrior's radius times MaxSplashDamageDistanceMult, widened by
			// each victim's radius.
			ZP dist = this.Warrior.Radius * Global.Consts.Battle.Warriors.MaxSplashDamageDistanceMult;
			foreach (BC targetWarrior in this.Game.World.Warriors.C((ESide)XQ.C(51688)))
			{
				if(targetWarrior.IsAlive && targetWarrior.Soul != excluded) {
					// Squared distances avoid a square root; the test uses full 3D positions, not
					// only x and y.
					if((targetWarrior.Position - Warrior.Position).SqrMagnitude() < (dist + targetWarrior.Radius) * (dist + targetWarrior.Radius)) {
						targetWarrior.Soul.D(Warrior.Position, damage);
						targetWarrior.Soul.LastAttacker = this.Warrior;
						targetWarrior.Soul.HitOnlyByWeaklings = XQ.C(51692) != 0;
						if(targetWarrior.IsDead) {
							this.KillCount += XQ.C(51696);
						}
						// Adds the nominal damage once per victim; for example, three victims at
						// 10 give 30, whatever each victim's D actually did.
						damageSum = damageSum + damage;
					}
				}
			}
			return damageSum;
		}

		public void PlaceWarrior(UnityEngine.Vector3 position)
		{
            Warrior.Position = (CQ)position;
			// Setting both interpolation endpoints keeps C from sliding the warrior back from its
			// old pose on the next frame.
			this.m_fromPosition = (CQ)position;
			this.m_toPosition = (CQ)position;
		}

		public override void C(ZP dt)
		{
			// On the first frame both endpoints and headings start at the current pose, so nothing
			// is interpolated from default values.
			if (this.m_firstUpdate) {
				this.m_fromPosition = Warrior.Position;
				this.m_toPosition = Warrior.Position;
				this.m_fromHeading = EQ.Repeat(this.Warrior.Rotation, (ZP)XQ.C(51700));
				this.m_toHeading = this.m_fromHeading;
				this.m_updateTimer.C = QM.MAX;
				this.m_firstUpdate = XQ.C(51704) != 0;
			}
			
			// InvValue of the update timer times m_updateDelay is the time left before the next
			// logic step.
			ZP timeToNextUpdate = this.m_updateTimer.InvValue * this.m_updateDelay;
			bool updated = XQ.C(51708) != 0;
			ZP timesLeft = dt;
			// A long frame can run several steps; each one uses up its share of timesLeft, and the
			// remainder advances the timer afterwards.
			while (timeToNextUpdate <= timesLeft) {
				this.m_updateTimer.C = QM.MIN;
				this.m_fromPosition = this.m_toPosition;
				this.m_fromHeading = this.m_toHeading;
				this.m_updateDelay = this.m_lastUpdateDelay;
				// H runs from the pose set at the end of the previous pass, and the position it
				// leaves is captured as the new m_toPosition.
				this.H(this.m_updateDelay);
				this.m_toPosition = Warrior.Position;
				timesLeft = timesLeft - timeToNextUpdate;
				this.m_toHeading = EQ.Repeat(this.Warrior.Rotation, (ZP)XQ.C(51712));
				timeToNextUpdate = this.m_updateTimer.InvValue * this.m_updateDelay;
                // The position is set to (to + from) scaled by a lookup and registered in the
                // warrior pool before the interpolation below overwrites it for display.
                Warrior.Position = (this.m_toPosition + this.m_fromPosition) * (ZP)XQ.csv(51716);
				this.Game.World.Warriors.Pool.C(this.Warrior);
				updated = XQ.C(51720) != 0;
			}
			//Advance
			this.m_updateTimer.Increment(timesLeft, this.m_updateDelay);
			// A shortened delay lasts only until m_backToDefaultTimer completes a BackToDefault
			// cycle, after which Default comes back.
			if (this.m_lastUpdateDelay < Global.Consts.Battle.Warriors.Souls.UpdateDelay.Default && this.m_backToDefaultTimer.IncrementCycled(dt, Global.Consts.Battle.Warriors.Souls.UpdateDelay.BackToDefault)) {
				this.m_lastUpdateDelay = Global.Consts.Battle.Warriors.Souls.UpdateDelay.Default;
				this.m_backToDefaultTimer.C = QM.MIN;
			}
            //Lerp
            Warrior.Position = CQ.Lerp(this.m_fromPosition, this.m_toPosition, this.m_updateTimer.C);
			// Heading is interpolated in every state except the looked-up one, which keeps the
			// rotation it already has.
			if ((int)this.State != XQ.C(51724)) {
				this.Warrior.Rotation = EQ.LerpAngle(this.m_fromHeading, this.m_toHeading, this.m_updateTimer.C);
			}
			// Per-step work such as poison blink, look-at and stats refresh runs only on frames
			// where a logic step happened, and receives the whole frame's dt.
			if (updated) {
				this.UpdateAfterMove(dt);
			}
		}

		protected void RefreshStatsTimer(ZP dt)
		{
			// Run speed and scale depend on health, poison, spells and army size, which change
			// during combat, so they are refreshed periodically rather than only on level-up.
			if (this.m_statsRefreshTimer.Tick(dt)) {
				this.ApplyRunSpeed();
				this.ApplyWarriorScale();
				this.God.C(this.Warrior);
			}
		}

		protected void Hit()
		{
			// A target in range is hit as a building or a warrior, depending on which cast
			// succeeds and whether it has a soul.
			if (this.IsInHitRange(this.m_attackTarget)) {
				V building = this.m_attackTarget as V;
				if (building != null) {
					KL buildingSoul = building.Soul;
					if (buildingSoul != null) {
						this.HitBuilding(buildingSoul);
					}
				}
				BC warrior = this.m_attackTarget as BC;
				if (warrior != null) {
					NL warriorSoul = warrior.Soul;
					if (warriorSoul != null) {
						this.HitWarrior(warriorSoul);
					}
				}
			}
			else {
				// When the target is out of reach, the nearest enemy warrior is hit instead if it
				// is within range.
				ESide enemySide = FJ.GetEnemySide(Warrior.Side);
				BC nearest = this.Game.World.Warriors.C((BQ)Warrior.Position, enemySide);
				if (nearest != null && this.IsInHitRange(nearest)) {
					this.HitWarrior(nearest.Soul);
				}
			}
			// HitCount grows on every call, whether or not anything was hit.
			this.HitCount += XQ.C(51728);
		}

		private void ApplyPush(ZP dt)
		{
			// Uses up a fraction of PushForce per call, capped by a looked-up value; for example,
			// mult 5 and dt 0.1 give 0.5, so if under the cap half of PushForce moves the warrior
			// now and half remains.
			ZP damping = EQ.Min((ZP)XQ.csv(51936), Global.Consts.Battle.Warriors.PushForceEffectMult * dt);
			BQ push = this.PushForce * damping;
			this.PushForce = this.PushForce - push;
			this.ComputeDesiredPosition(push, XQ.C(51940) != 0, XQ.C(51944) != 0);
		}

		protected void HitBuilding(KL building)
		{
			// Base damage is split over m_hitDivisor hits, then scaled for rare hits and for the
			// warrior types checked below.
			ZP damage = this.GetBaseDamage() / (ZP)this.m_hitDivisor;
			if (this.m_isRareHit) {
				damage = damage * Global.Consts.Battle.Warriors.Weapons.RareHitDamageMult;
			}
			if ((int)this.Warrior.WarriorType == XQ.C(51948) || (int)this.Warrior.WarriorType == XQ.C(51952)) {
				damage = damage * Global.Consts.Battle.Warriors.Specials.PaladinsExtraDamageToBuildingsMult;
			}
			if ((int)this.Warrior.WarriorType == XQ.C(51956) || (int)this.Warrior.WarriorType == XQ.C(51960)) {
				if ((int)building.Model.LevelObjType == XQ.C(51964) || (int)building.Model.LevelObjType == XQ.C(51968)) {
					damage = damage * Global.Consts.Battle.Warriors.Specials.SuperWarriorsAttackMainBuildingDamageMult;
				}
			}
			((PC)this.Waypoint).Target.D(Warrior.Position, damage);
			
			// From here damageDealt only feeds statistics and experience; the target above was
			// already given the unreduced damage. The cast above requires the current Waypoint to
			// be a PC.
			ZP damageDealt = damage;
			EEnchantment enchantment = building.Enchantment;
			// The default enchantment still scales the counted damage, by the Armour effect of a
			// looked-up enchantment.
			if (enchantment == default(EEnchantment)) {
				damageDealt = damageDealt * this.Game.SharedState.ItemManager.GetEnchantmentEffect((EEnchantment)XQ.C(51976), Global.Consts.Battle.Enchantments.Effect.Armour);
			}
			else if ((int)enchantment == XQ.C(51972)) {
				// Spikes send a share of the damage back to this warrior and shrink the counted
				// building damage by SpikesDamageToBuildingMult.
				ZP spikesDamage = damageDealt * this.Game.SharedState.ItemManager.GetEnchantmentEffect((EEnchantment)XQ.C(51980), Global.Consts.Battle.Enchantments.Effect.SpikesDamageToWarriorsMult);
				this.HitOnlyByWeaklings = XQ.C(51984) != 0;
				this.D(m_attackTarget.Position, spikesDamage);
				if (Warrior.IsDead) {
					Achievement spikesAchievement = base.get_E().Achievements.C((EChaosAchievementType)XQ.C(51988));
					spikesAchievement.Progress = spikesAchievement.Progress + XQ.C(51992);
				}
				damageDealt = damageDealt * Global.Consts.Battle.Enchantments.Effect.SpikesDamageToBuildingMult;
			}
			
			// Only rare hits of the two looked-up types splash; the splash total joins the counted
			// damage and experience.
			ZP splashDamage = (ZP)XQ.C(51996);
			if ((int)this.Warrior.WarriorType == XQ.C(52000) || (int)this.Warrior.WarriorType == XQ.C(52004)) {
				if (this.m_isRareHit) {
					ZP splash = damage * Global.Consts.Battle.Warriors.Specials.MutantsSplashDamageMult;
					splashDamage = this.DealSplashDamage(null, splash);
				}
			}
			if (Warrior.Side == this.Game.SharedState.Side) {
				this.Game.SharedState.DamageDoneByPlayerWarriors += (damageDealt + splashDamage).ToFloat();
			}
			// Dividing by CustomDamageMult keeps a custom damage boost from inflating experience.
			this.AddExperience(EQ.RoundToInt((damageDealt + splashDamage) / this.CustomDamageMult));
			this.ConsumeHitSpell();
			
			// When a normal building of the looked-up type has an empty cage and both sides are
			// alive, the warrior is stationed there: its target is dropped, its spells are cleared
			// and State is set.
			if (building.State == ELevelObjState.Normal && building.SlavesCage.Warriors.Count == 0 && (int)building.Model.LevelObjType == XQ.C(52008) && this.m_attackTarget.IsAlive && Warrior.IsAlive) {
				building.GUI.SlaveInCage.Show();
				building.GUI.SlaveInCage.Health = this.Warrior.HealthNow / this.Warrior.HealthMax;
				this.AttackTarget = null;
				this.God.StationWarrior(building.Model, this.Warrior);
				if ((int)this.Game.SharedState.Side == XQ.C(52012)) {
					this.Battle.BattleStatistics.S += XQ.C(52016);
					if (this.Battle.BattleStatistics.S >= XQ.C(52020)) {
						Achievement rescueAchievement = base.get_E().Achievements.C((EChaosAchievementType)XQ.C(52024));
						rescueAchievement.Progress = rescueAchievement.Progress + XQ.C(52028);
					}
				}
				this.State = (EWarriorState)XQ.C(52032);
				this.SpellsManager.D();
				this.God.E(this.Warrior);
			}
		}

		protected bool IsInHitRange(W target)
		{
			if (target == null) {
				return XQ.C(52036) != 0;
			}
			// Range is own radius times MaxHitDistanceMult plus the target's radius, compared with
			// the centre-based aim distance; for example, 0.5 × 2 + 1 gives 2.
			ZP hitRange = this.Warrior.Radius * Global.Consts.Battle.Warriors.MaxHitDistanceMult + target.Radius;
			bool inRange = this.GetCurrentWarriorsAimDistance(target) <= hitRange;
			return inRange;
		}

		protected void HitWarrior(NL target)
		{
			// Player damage statistics use the damage before splash, while experience below
			// includes splash.
			ZP damage = this.GetBaseDamage() / (ZP)this.m_hitDivisor;
			if (this.m_isRareHit) {
				damage = damage * Global.Consts.Battle.Warriors.Weapons.RareHitDamageMult;
			}
			if (Warrior.Side == this.Game.SharedState.Side) {
				this.Game.SharedState.DamageDoneByPlayerWarriors += damage.ToFloat();
			}
			// Warrior types other than the default and one looked-up type mark the target through
			// HitOnlyByWeaklings.
			if (this.Warrior.WarriorType != default(EWarrior) && (int)this.Warrior.WarriorType != XQ.C(52040)) {
				target.HitOnlyByWeaklings = XQ.C(52044) != 0;
			}
			target.D(Warrior.Position, damage);
			// Set after damage, so the target's LastAttacker setter can make it chase this
			// warrior.
			target.LastAttacker = this.Warrior;
			if (target.Warrior.IsDead) {
				this.KillCount += XQ.C(52048);
			}
			if ((int)this.Warrior.WarriorType == XQ.C(52052) || (int)this.Warrior.WarriorType == XQ.C(52056)) {
				if (this.m_isRareHit) {
					ZP splash = damage * Global.Consts.Battle.Warriors.Specials.MutantsSplashDamageMult;
					// The primary target is excluded from its own splash, and the splash total is
					// added only for the experience calculation.
					damage = damage + this.DealSplashDamage(target, splash);
				}
			}
			this.AddExperience(EQ.RoundToInt(damage / this.CustomDamageMult));
			this.ConsumeHitSpell();
		}

		protected void UpdateAfterMove(ZP dt)
		{
			// Poison is clamped to 0..1. Above a looked-up level the blink timer cycles and
			// PoisonPulse follows sin(C·π).
			this.Warrior.Poison = EQ.Clamp01(this.PoisonDamage);
			if (this.Warrior.Poison > (ZP)XQ.csv(52060)) {
				this.m_poisonBlinkTimer.IncrementCycled(dt, Global.Consts.Battle.Warriors.PoisonedBlinkingDuration);
				this.Warrior.PoisonPulse = EQ.Sin(this.m_poisonBlinkTimer.C * EQ.PI);
			}
			// Cases are State offsets from a looked-up base: offset 0 turns toward the target, and
			// offsets 2 and 3 darken dead warriors by GettingColderPhase.
			switch ((int)this.State - XQ.C(52064)) {
				case 0:
					this.UpdateLookAtTarget(dt);
					break;
				case 2:
				case 3:
					if (Warrior.IsDead) {
						this.Warrior.BlackOut = this.GettingColderPhase.C;
					}
					break;
			}
			this.RefreshStatsTimer(dt);
		}

		protected void UpdateLookAtTarget(ZP dt)
		{
			if (this.m_attackTarget == null) {
				return;
			}
			// The look-at timer's C result counts down in looked-up decrements; each pass turns
			// with a looked-up fixed step instead of dt, so turning keeps to
			// WarriorLookAtTargetUpdateDelay.
			int updates = this.m_lookAtTimer.C(dt, Global.Consts.Battle.Physics.WarriorLookAtTargetUpdateDelay);
			while (updates > XQ.C(52076)) {
				updates -= XQ.C(52072);
				this.TurnTowards(m_attackTarget.Position, (ZP)XQ.csv(52068));
			}
		}

		public void UpdateBars(ZP dt)
		{
			if (this.m_bars != null) {
				// Progress is the ExperienceNow over ExperienceMax share.
				this.m_bars.ExperienceBar.Progress = (ZP)this.ExperienceNow / (ZP)this.ExperienceMax;
				this.m_bars.C(dt);
			}
		}

		public void RetargetNearestEnemy()
		{
			BQ position = (BQ)Warrior.Position;
			ESide enemySide = FJ.GetEnemySide(Warrior.Side);
			// With no target the aim distance is huge, so EnemyWarriorSightRangeNormal sets the
			// range; otherwise the range is capped at the current target's distance plus
			// EnemyWarriorSightRangeAdd.
			ZP sightRange = EQ.Min(this.GetCurrentWarriorsAimDistance(this.m_attackTarget) + Global.Consts.Battle.Warriors.EnemyWarriorSightRangeAdd, Global.Consts.Battle.Warriors.EnemyWarriorSightRangeNormal);
			bool spellActive = this.SpellsManager.C((ESpell)XQ.C(52080)) > (ZP)XQ.csv(52084);
			if (this.m_attackTarget != null) {
				// A target already targeted (while the spell is inactive) or that is the last
				// attacker is reconsidered only after enough hits, and the count needed depends on
				// CanHit.
				if ((!spellActive && this.m_attackTarget.IsTargeted) || this.m_attackTarget == this.LastAttacker) {
					int hitsNeeded = !this.CanHit() ? XQ.C(52092) : XQ.C(52088);
					if (this.m_hitsSinceTargetCheck < hitsNeeded) {
						return;
					}
					this.m_hitsSinceTargetCheck = XQ.C(52096);
					// After the check, only enemies no farther than the current target, counted
					// with both radii, can replace it.
					sightRange = this.m_attackTarget.Radius + this.Warrior.Radius + (m_attackTarget.Position - Warrior.Position).G();
				}
			}
			ZP sightRangeSqr = sightRange * sightRange;
			ZP bestDistance = sightRange;
			BC best = null;
			foreach (BC enemy in this.Game.World.Warriors.C(enemySide)) {
				// Enemies that are dead, inactive, already attacked by MaxWarriorsAttackOneWarrior
				// or without a waypoint are skipped.
				if (enemy.IsAlive && enemy.IsActive && enemy.WarriorsAttackingCount < Global.Consts.Battle.Warriors.MaxWarriorsAttackOneWarrior) {
					LD enemyWaypoint = enemy.Soul.Waypoint;
					if (enemyWaypoint != null) {
						bool approaching = XQ.C(52100) != 0;
						// For the looked-up waypoint type an enemy only needs to be within sight;
						// for others it counts as approaching when it is farther from its own
						// waypoint than this warrior is.
						if ((int)enemyWaypoint.Type == XQ.C(52104)) {
							ZP distanceSqr = (enemy.Position - Warrior.Position).SqrMagnitude();
							if (distanceSqr < sightRangeSqr) {
								approaching = XQ.C(52108) != 0;
							}
						}
						else {
							ZP enemyToWaypoint = ((BQ)enemy.Position - enemyWaypoint.Position).SqrMagnitude();
							ZP selfToWaypoint = (position - enemyWaypoint.Position).SqrMagnitude();
							if (enemyToWaypoint > selfToWaypoint) {
								approaching = XQ.C(52112) != 0;
							}
						}
						if (approaching) {
							ZP distance = (enemy.Position - Warrior.Position).G() - enemy.Radius - this.Warrior.Radius;
							// Strict less-than keeps the first of equally distant enemies, and the
							// starting bestDistance equal to sightRange keeps out anything beyond
							// it.
							if (distance < bestDistance) {
								bestDistance = distance;
								best = enemy;
							}
						}
					}
				}
			}
			// After the chase, QueueReturnHome appends a trip home to the new plan.
			if (best != null) {
				this.PushEnterAttackWaypoint(best);
				this.QueueReturnHome();
			}
		}

		private void PopWaypoint()
		{
			// When the current waypoint is of the looked-up type and State differs from the
			// looked-up one, the soul switches to attacking in place: AttackPhase restarts and a
			// shorter Attack update delay is requested.
			if (this.Waypoint != null && (int)this.Waypoint.Type == XQ.C(52116) && (int)this.State != XQ.C(52120)) {
				this.AttackPhase.C = QM.MIN;
				this.State = (EWarriorState)XQ.C(52124);
				this.SetLastUpdateDelay(Global.Consts.Battle.Warriors.Souls.UpdateDelay.Attack);
			}
			else if (this.m_lostPath.Count > XQ.C(52128)) {
				this.m_waypointsQueueIsReadOnly = XQ.C(52132) != 0;
				this.State = (EWarriorState)XQ.C(52136);
				this.m_waypointProgress = (ZP)XQ.csv(52140);
				this.m_previousWaypoint = this.Waypoint ?? new LD((BQ)Warrior.Position, (ZP)XQ.csv(52144));
				this.Waypoint = this.m_lostPath.Dequeue();
				BQ path = this.m_previousWaypoint.Position - this.Waypoint.Position;
				this.m_waypointLength = path.G() - this.Waypoint.ReachDistance;
			}
			else if (this.m_waypoints.Count > XQ.C(52148)) {
				this.m_waypointsQueueIsReadOnly = XQ.C(52152) != 0;
				this.State = (EWarriorState)XQ.C(52156);
				this.m_waypointProgress = (ZP)XQ.csv(52160);
				this.m_previousWaypoint = this.Waypoint ?? new LD((BQ)Warrior.Position, (ZP)XQ.csv(52164));
				this.Waypoint = this.m_waypoints.Dequeue();
				BQ path = this.m_previousWaypoint.Position - this.Waypoint.Position;
				this.m_waypointLength = path.G() - this.Waypoint.ReachDistance;
			}
			else {
				// With nothing left, a soul near home, counted with the same reach formula, is set
				// to the looked-up state and its spells are cleared; elsewhere it looks for a new
				// target.
				this.m_waypointsQueueIsReadOnly = XQ.C(52168) != 0;
				this.m_previousWaypoint = this.Waypoint;
				this.Waypoint = null;
				if (this.Home != null && (Home.Position - Warrior.Position).G() < this.Home.Radius + this.Warrior.Radius * Global.Consts.Battle.Warriors.CloseToTargetDistanceMult) {
					this.State = (EWarriorState)XQ.C(52172);
					this.SpellsManager.D();
					this.God.E(this.Warrior);
				}
				else {
					this.FindNewTarget();
				}
			}
			// SwitchDirection and the animation update run only for living models, so a dead
			// warrior keeps its AttackTarget here.
			if (this.Model.IsAlive) {
				this.SwitchDirection(this.Waypoint);
				this.Model.get_K().animation.CrossFade(this.Waypoint == null ? WQ.C(30401) : WQ.C(30394));
			}
		}

		protected ZP GetBaseDamage()
		{
			ZP damageFactor = this.Battle.GetDifficultyForSide(Warrior.Side);
			ZP damageMin = this.Game.SharedState.ItemManager.GetWarriorDamageMin(this.Warrior.WarriorType);
			ZP damageMax = this.Game.SharedState.ItemManager.GetWarriorDamageMax(this.Warrior.WarriorType);
			// Difficulty places the damage between min and max; for example, 10 and 20 with factor
			// 0.5 give 15, times DamageMult.
			ZP damage = (damageMin + (damageMax - damageMin) * damageFactor) * this.Warrior.DamageMult;
			return damage;
		}

		public void ShowBars()
		{
			// Bars are created lazily on first show and reused after that.
			if (this.m_bars == null) {
				this.m_bars = new FH(this.Battle, this.Game.World, this.Model);
			}
			this.m_bars.HealthBar.Show();
			this.m_bars.ExperienceBar.Show();
			this.m_bars.C((ZP)XQ.csv(52176));
		}

		public void HideBars()
		{
			if (this.m_bars != null) {
				this.m_bars.ExperienceBar.F();
				this.m_bars.HealthBar.F();
				// Dropping the reference means the next ShowBars builds fresh bars.
				this.m_bars = null;
			}
		}

		protected ZP GetPushImpulse(bool onDeath, ZP force)
		{
			// Impulse grows with force and shrinks with Mass. Above a looked-up threshold it is
			// square-rooted to damp big values; for example, 16 becomes 4.
			ZP impulse = !onDeath ? Global.Consts.Battle.Warriors.NormalPushImpulseMult : Global.Consts.Battle.Warriors.OnDeathPushImpulseMult;
			impulse = impulse * (force / this.Warrior.Mass);
			if (impulse > (ZP)XQ.csv(52180)) {
				impulse = EQ.Sqrt(impulse);
			}
			return impulse;
		}

		protected ZP GetTakeDamageTimeMult(ZP ratio)
		{
			// ratio lerps between TakeDamageWorstTimeMult and TakeDamageBestTimeMult.
			ZP timeMult = EQ.Lerp(Global.Consts.Battle.Warriors.TakeDamageWorstTimeMult, Global.Consts.Battle.Warriors.TakeDamageBestTimeMult, ratio);
			return timeMult;
		}

		public bool CanStartDying()
		{
			// Living, summoned or already-descending warriors return the looked-up result early;
			// otherwise the result depends on State.
			if (!Warrior.IsDead || this.Warrior.Summoned || this.CanDescendToGrave) {
				return XQ.C(52192) != 0;
			}
			return ((int)this.State == XQ.C(52184) ? 1 : 0) == XQ.C(52188);
		}

		private void PlayDeathSound()
		{
			int variant;
			if ((int)Warrior.Side == XQ.C(52392)) {
				// NetRandom draws the variant. Only 0 and one looked-up value play a clip, and any
				// other variant plays nothing.
				variant = Global.NetRandom.Range(XQ.C(52396), XQ.C(52400), WQ.C(36380));
				if (variant == 0) {
					this.Game.SoundPlayer.PlayOneShot(this.Battle.m_sndOrderDeath1);
				}
				else if (variant == XQ.C(52404)) {
					this.Game.SoundPlayer.PlayOneShot(this.Battle.m_sndOrderDeath2);
				}
			}
			else {
				variant = Global.NetRandom.Range(XQ.C(52408), XQ.C(52412), WQ.C(36441));
				if (variant == 0) {
					this.Game.SoundPlayer.PlayOneShot(this.Battle.m_sndChaosDeath1);
				}
				else if (variant == XQ.C(52416)) {
					this.Game.SoundPlayer.PlayOneShot(this.Battle.m_sndChaosDeath2);
				}
			}
		}

		private void PlayHitSound()
		{
			UnityEngine.AudioClip clip = this.GetHitSound();
			ZP volume = this.GetHitVolume();
			// Per-type volume is scaled by the master volume before FrequentSoundsManager gets the
			// clip.
			volume = volume * base.get_E().MasterSoundVolume;
			this.Battle.FrequentSoundsManager.C(clip, volume);
		}

		private UnityEngine.AudioClip GetHitSound()
		{
			// Picks a random clip from the side's list with UnityEngine.Random, whose int Range
			// excludes the upper bound, rather than Global.NetRandom.
			return (int)Warrior.Side != XQ.C(52420)
				? this.Battle.m_sndChaosWarriorHitSoundsList[UnityEngine.Random.Range(XQ.C(52428), this.Battle.m_sndChaosWarriorHitSoundsList.Length)]
				: this.Battle.m_sndOrderWarriorHitSoundsList[UnityEngine.Random.Range(XQ.C(52424), this.Battle.m_sndOrderWarriorHitSoundsList.Length)];
		}

		private ZP GetHitVolume()
		{
			// Volume tiers pair one Order and one Chaos type each; any other type gets a looked-up
			// value.
			switch (this.Warrior.WarriorType) {
				case EWarrior.Mercenary:
				case EWarrior.Goblin:
					return Global.Consts.Audio.Volume.WarriorHitEffectsWeak;
				case EWarrior.Knight:
				case EWarrior.Orc:
					return Global.Consts.Audio.Volume.WarriorHitEffectsMedium;
				case EWarrior.Paladin:
				case EWarrior.Mutant:
					return Global.Consts.Audio.Volume.WarriorHitEffectsLaud;
				default:
					return (ZP)XQ.csv(52432);
			}
		}

		public void ReturnHome()
		{
			if (this.Home == null) {
				return;
			}
			// Replaces the current plan with a trip home, reached within Home's radius plus the
			// scaled own radius. Nothing happens without a Home.
			ZP reachDistance = this.Home.Radius + this.Warrior.Radius * Global.Consts.Battle.Warriors.CloseToTargetDistanceMult;
			CQ homePosition = Home.Position;
			var position = new BQ(homePosition.x, Home.Position.y);
			this.PushWaypoint(new LD(position, reachDistance));
		}

		public void QueueReturnHome()
		{
			if (this.Home == null) {
				return;
			}
			ZP reachDistance = this.Home.Radius + this.Warrior.Radius * Global.Consts.Battle.Warriors.CloseToTargetDistanceMult;
			CQ homePosition = Home.Position;
			var position = new BQ(homePosition.x, Home.Position.y);
			// Like ReturnHome but appended through EnqueueWaypoint, so the trip home runs after
			// the current plan.
			this.EnqueueWaypoint(new LD(position, reachDistance));
		}

		public void Attack(W target)
		{
			// Anything that is not a V is cast with as to BC, so target must be a non-null V or BC
			// for the overload to find a radius.
			if (target is V) {
				this.Attack(target as V);
			}
			else {
				this.Attack(target as BC);
			}
		}

		public void Attack(V building)
		{
			this.PushEnterAttackWaypoint(building);
		}

		public void Attack(BC warrior)
		{
			this.PushEnterAttackWaypoint(warrior);
		}

		public void FindNewTarget()
		{
			// TargetingManager gets BadBuilding and whether a spell is inactive. Without a result
			// the soul heads home.
			bool spellInactive = this.SpellsManager.C((ESpell)XQ.C(52436)) == (ZP)XQ.C(52440);
			W target = this.Battle.TargetingManager.C(Warrior.Position, Warrior.Side, this.BadBuilding, spellInactive);
			if (target == null) {
				this.ReturnHome();
				return;
			}
			// After attacking, a trip home is queued, then RetargetNearestEnemy may replace the
			// attack with a nearer approaching enemy.
			this.Attack(target);
			this.QueueReturnHome();
			this.RetargetNearestEnemy();
		}
	}
}
