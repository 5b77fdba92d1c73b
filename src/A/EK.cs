/*
 * Each instance moves one unit and runs its combat cycle. A(RX) advances the unit in fixed-length
 * steps and blends the body's position and heading between step endpoints. Step dispatches on the
 * ZU state: ZU.B walks toward currentWaypoint, ZU.C repeats attack cycles, and ZU.E plays out
 * death and loot. Movement orders come from two queues, detours and waypoints, through F(ID),
 * E(ID), Interrupt, Detour and NextWaypoint. Target selection (T, N) and the stat recalculations
 * (J, cvi, I) feed back into those orders. The constructor must call F() and then J() after Body
 * is set, because both read the body and the factor fields.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A
{
    /// <summary>
    /// Derives from CK; base.get_C/set_C hold experience, get_D the threshold for the next level,
    /// and get_E the current level.
    /// </summary>
    public sealed class EK : CK
    {
        // Fields
        private ID currentWaypoint;
        /// <summary>
        /// Start of the current leg: the waypoint just finished, or a new ID at the body's position
        /// when none exists. Its distance to currentWaypoint sets waypointDistance.
        /// </summary>
        private ID previousWaypoint;
        /// <summary>
        /// Leg progress for ZU.B. Step rebuilds it from remainingDistance and waypointDistance on
        /// every walking step and calls NextWaypoint once it passes the check against a constant.
        /// </summary>
        private RX remainingPath;
        /// <summary>
        /// Length of the current leg, measured when the leg starts in F(ID) or NextWaypoint. Step
        /// only uses it in the remainingPath calculation when it passes a check.
        /// </summary>
        private RX waypointDistance;
        private RX moveSpeed;
        /// <summary>
        /// Main route. E(ID) appends to it and F(ID) clears it. NextWaypoint takes from it only
        /// when detours is empty.
        /// </summary>
        private Queue<ID> waypoints;
        /// <summary>
        /// Temporary legs that NextWaypoint serves before any entry in waypoints.
        /// </summary>
        private Queue<ID> detours;
        private W target;
        /// <summary>
        /// True while currentWaypoint came from detours. Interrupt and Detour use it to decide
        /// whether to push the current waypoint back onto waypoints or just queue another detour.
        /// </summary>
        private bool followingDetour;
        private YF experienceBar;
        /// <summary>
        /// Both timers advance only in the ZU.E branch of Step (fadeTimer also in ZU.F). E() and
        /// the loot drop move deathTimer forward or clamp it directly.
        /// </summary>
        private ST deathTimer;
        private ST fadeTimer;
        /// <summary>
        /// Fires periodically while walking on an MC order, re-running the enemy search N. The
        /// interval depends on whether the order's object is a BK.
        /// </summary>
        private ST retargetTimer;
        /// <summary>
        /// Drives UpdateTurning, which can turn the body toward the target several times in one
        /// frame.
        /// </summary>
        private ST turnTimer;
        /// <summary>
        /// Displacement handed to this unit by other bodies in AvoidObstacle. Each Step in ZU.B,
        /// ZU.C and ZU.E moves a damped share of it and subtracts that share.
        /// </summary>
        private TX pushVelocity;
        private ST attackTimer;
        private RX attackSpeedBonus;
        private RX attackSpeedScale;
        private RX scaleFactor;
        private RX maxHealthFactor;
        private RX damageFactor;
        private RX bonusFactor;
        private RX attackDuration;
        private RX firstHitTime;
        private RX secondHitTime;
        /// <summary>
        /// Strike increments this once per call, even when nothing is hit. ZU.C compares it with 0
        /// and with a constant so that each hit time fires once per attack cycle.
        /// </summary>
        private int hitsDealt;
        private BU attackKind;
        private int baseDamage;
        /// <summary>
        /// When set, ShouldRetreat returns early without checking health, and AddExperience can be
        /// skipped depending on a spell value.
        /// </summary>
        private bool forcedRetreat;
        private int deathAnimationIndex;
        private bool heavyAttack;
        /// <summary>
        /// Read by cvi as a move-speed penalty and by UpdateEffects for the burn visual. Each burn
        /// tick in Step reduces it.
        /// </summary>
        private RX burnAmount;
        private ST burnFlickerTimer;
        /// <summary>
        /// Time accumulated toward the next burn tick. Step subtracts PP.O per tick, so any
        /// leftover carries over into the next period.
        /// </summary>
        private RX burnTickTimer;
        private int kills;
        private bool carriesLoot;
        /// <summary>
        /// Body position at the last stuck check. ZU.B compares it with the current position every
        /// PP.DB.
        /// </summary>
        private UX stuckCheckPosition;
        private ST stuckCheckTimer;
        /// <summary>
        /// Consecutive stuck checks without enough movement. N also reads it, so the same counter
        /// decides when a kept target may be dropped.
        /// </summary>
        private int stuckCount;
        /// <summary>
        /// Building the unit failed to reach. T passes it to bom.E, and ZU.C drops a building
        /// target equal to it.
        /// </summary>
        private V avoidedBuilding;
        /// <summary>
        /// Body that last damaged this unit, set by HitWarrior and SplashDamage. ZU.C prefers it
        /// over the current target once an attack cycle ends.
        /// </summary>
        private YB provoker;
        private ST statRefreshTimer;
        private bool recentlyDamaged;
        /// <summary>
        /// Selects the Step branch. Many checks compare its int value with constants rather than
        /// with named members.
        /// </summary>
        private ZU state;
        private bool vanishing;
        /// <summary>
        /// Makes the first A(RX) call seed both step endpoints and headings from the body, so the
        /// first blend starts at the body's real pose.
        /// </summary>
        private bool firstUpdate;
        /// <summary>
        /// Start and end of the current step. A(RX) sets the body's position between them using the
        /// step timer's fraction.
        /// </summary>
        private UX stepFrom;
        private UX stepTo;
        /// <summary>
        /// Headings matching stepFrom and stepTo. They are blended like the positions, except in
        /// the state that A(RX) excludes.
        /// </summary>
        private RX headingFrom;
        private RX headingTo;
        /// <summary>
        /// Length of the step in progress. Step receives this as its time argument, not the frame's
        /// deltaTime.
        /// </summary>
        private RX stepInterval;
        /// <summary>
        /// Interval used by the next step. RequestStepInterval combines requests into it, and A(RX)
        /// restores the PP.PO.OO.C default after PP.PO.OO.D.
        /// </summary>
        private RX nextStepInterval;
        /// <summary>
        /// Fraction of the current step that has elapsed. It is both the loop's countdown and the
        /// blend factor in A(RX).
        /// </summary>
        private ST stepTimer;
        private ST stepIntervalResetTimer;
        private Color tint;
        private V retreatBuilding;
        /// <summary>
        /// Active spell effects. Damage, speed, size and targeting code all query them by ESpell,
        /// and Step ticks them.
        /// </summary>
        private LJ spells;

        // Constructors
        public EK(Game game, Battle battle, YB body, FH formation)
        {
            // All fields get starting values before the base members and Body are set, so F() and
            // J() at the end see initialized timers and factors.
            this.remainingPath = RX.B(HY.cpa(51068));
            this.waypointDistance = RX.B(HY.cpa(51072));
            this.moveSpeed = RX.B(HY.cpa(51076));
            this.waypoints = new Queue<ID>();
            this.detours = new Queue<ID>();
            this.deathTimer = new ST();
            this.fadeTimer = new ST();
            this.retargetTimer = new ST();
            this.turnTimer = new ST();
            this.pushVelocity = TX.get_E();
            this.attackTimer = new ST();
            this.attackSpeedBonus = RX.B(HY.cpa(51080));
            this.attackSpeedScale = RX.B(HY.cpa(51084));
            this.scaleFactor = RX.B(HY.cpa(51088));
            this.maxHealthFactor = RX.B(HY.cpa(51092));
            this.damageFactor = RX.B(HY.cpa(51096));
            this.bonusFactor = RX.B(RT.QT.QQ.PP.bvh);
            this.baseDamage = HY.A(51100);
            this.deathAnimationIndex = HY.A(51104);
            this.burnAmount = RX.B(HY.A(51108));
            this.burnFlickerTimer = new ST();
            this.burnTickTimer = RX.B(HY.cpa(51112));
            this.carriesLoot = HY.A(51116) != 0;
            this.stuckCheckPosition = UX.A(Vector3.zero);
            this.stuckCheckTimer = new ST();
            this.statRefreshTimer = new ST();
            this.recentlyDamaged = HY.A(51120) != 0;
            this.firstUpdate = HY.A(51124) != 0;
            this.stepFrom = UX.A(Vector3.zero);
            this.stepTo = UX.A(Vector3.zero);
            this.stepInterval = RT.QT.QQ.PP.PO.OO.C;
            this.nextStepInterval = RT.QT.QQ.PP.PO.OO.C;
            this.stepTimer = new ST(ST.bwv);
            this.stepIntervalResetTimer = new ST(ST.bwu);
            this.tint = Color.white;
            this.spells = new LJ(this);
            // Body must be assigned before F() and J(), because both read it through casts to L
            // and W.
            this.boq = game;
            base.set_C(battle);
            this.Body = body;
            this.set_C(formation);
            // F() resets the per-life state. J() then derives level-based stats, speed, size and
            // texture from the current level and spells.
            this.F();
            this.J();
        }

        // Properties
        public ST DeathTimer
        {
            get { return this.deathTimer; }
        }

        public ST FadeTimer
        {
            get { return this.fadeTimer; }
        }

        public TX PushVelocity
        {
            get { return this.pushVelocity; }
            set { this.pushVelocity = value; }
        }

        public ST AttackTimer
        {
            get { return this.attackTimer; }
            set { this.attackTimer = value; }
        }

        public RX AttackSpeedBonus
        {
            get { return this.attackSpeedBonus; }
            set { this.attackSpeedBonus = value; }
        }

        public RX AttackSpeedScale
        {
            get { return this.attackSpeedScale; }
        }

        public RX ScaleFactor
        {
            get { return this.scaleFactor; }
            set { this.scaleFactor = value; }
        }

        public RX MaxHealthFactor
        {
            get { return this.maxHealthFactor; }
            set { this.maxHealthFactor = value; }
        }

        public RX DamageFactor
        {
            get { return this.damageFactor; }
            set { this.damageFactor = value; }
        }

        public RX BonusFactor
        {
            get { return this.bonusFactor; }
            set { this.bonusFactor = value; }
        }

        public int HitsDealt
        {
            get { return this.hitsDealt; }
            set { this.hitsDealt = value; }
        }

        public bool ForcedRetreat
        {
            get { return this.forcedRetreat; }
            set { this.forcedRetreat = value; }
        }

        public RX BurnAmount
        {
            get { return this.burnAmount; }
            set { this.burnAmount = value; }
        }

        public RX BurnTickTimer
        {
            get { return this.burnTickTimer; }
            set { this.burnTickTimer = value; }
        }

        public int Kills
        {
            get { return this.kills; }
            set { this.kills = value; }
        }

        public bool CarriesLoot
        {
            get { return this.carriesLoot; }
            set { this.carriesLoot = value; }
        }

        public V AvoidedBuilding
        {
            get { return this.avoidedBuilding; }
            set { this.avoidedBuilding = value; }
        }

        public YB Provoker
        {
            get { return this.provoker; }
            set
            {
                this.provoker = value;
                // Setting a non-null provoker while the state matches the constant and the target
                // differs redirects the unit at once through AttackWarrior. Setting null or the
                // current target only stores the value.
                if (this.provoker != null && (int)this.state == HY.A(49444) && (object)this.target != (object)this.provoker)
                {
                    this.AttackWarrior(this.provoker);
                }
            }
        }

        public YB Body
        {
            // The body is kept in the base field bon. Reading returns null if bon holds an object
            // that is not a YB.
            get { return this.bon as YB; }
            set { this.bon = value; }
        }

        public bool RecentlyDamaged
        {
            get { return this.recentlyDamaged; }
            set { this.recentlyDamaged = value; }
        }

        public ID CurrentWaypoint
        {
            get { return this.currentWaypoint; }
        }

        public ZU State
        {
            get { return this.state; }
            set { this.state = value; }
        }

        public W Target
        {
            get { return this.target; }
            set
            {
                // Keeps a counter on the targeted object through get_L/set_L: the old target's
                // value goes down and the new target's goes up, each by a constant. Changing
                // target only through this setter keeps that counter consistent.
                if (this.target != null)
                {
                    W previous = this.target;
                    previous.set_L(previous.get_L() - HY.A(49448));
                }
                // Assigning the same object again still decrements and re-increments, so the
                // counter ends where it started only when both constants are equal.
                this.target = value;
                if (this.target != null)
                {
                    W current = this.target;
                    current.set_L(current.get_L() + HY.A(49456));
                }
            }
        }

        public bool Vanishing
        {
            get { return this.vanishing; }
        }

        public RX MoveSpeed
        {
            get { return this.moveSpeed; }
            set { this.moveSpeed = value; }
        }

        public V RetreatBuilding
        {
            get { return this.retreatBuilding; }
            set { this.retreatBuilding = value; }
        }

        public LJ Spells
        {
            get { return this.spells; }
        }

        // Methods
        protected void RequestStepInterval(RX interval)
        {
            // WX.B merges the request with the pending interval, so several requests before the
            // next step combine rather than the last one winning.
            this.nextStepInterval = WX.B(this.nextStepInterval, interval);
            // Resetting the timer also restarts the period after which A(RX) restores the default
            // interval.
            this.stepTimer.set_A(ST.bwu);
        }

        protected void SnapHeading()
        {
            // Aligns the end of the step blend with where the body is now, so A(RX) does not blend
            // toward a pose that a new order has replaced. Used right after R() orders a retreat.
            this.stepTo = ((L)this.Body).get_J();
            this.headingTo = this.Body.get_H();
            this.stepTimer.set_A(ST.bwv);
        }

        protected void ResetStuckCheck()
        {
            // Restarts both the stuck timer and the reference position, so movement before the new
            // order is not counted against it.
            this.stuckCheckTimer.set_A(ST.bwu);
            this.stuckCheckPosition = ((L)this.Body).get_J();
            this.stuckCount = HY.A(49460);
        }

        public void E()
        {
            // Uses the same PP.G and PP.D values that the ZU.E branch of Step compares deathTime
            // against, and refreshes the battle GUI just as Step does when it starts vanishing.
            this.vanishing = HY.A(49472) != 0;
            this.deathTimer.set_A(WX.A(this.deathTimer.get_A(), RX.D(RX.B(HY.cpa(49476)), RX.B(RT.QT.QQ.PP.G, RT.QT.QQ.PP.D))));
            this.bom.BattleGUI.get_A().ctr();
        }

        public void C(ESpell spellType)
        {
            // The spell is built with the world object and this unit as owner. LJ.A then takes it
            // into the collection that Step ticks every step.
            Spell spell = new Spell(this.boq.World.get_A(), this, spellType);
            this.spells.A(spell);
        }

        public void F()
        {
            // Resets the per-life state. The constructor calls it before J(), so J and the stat
            // methods read the reset burn, attack speed and scale values.
            this.BurnAmount = RX.B(HY.A(49480));
            this.BurnTickTimer = RX.B(HY.cpa(49484));
            this.State = (ZU)HY.A(49488);
            this.AttackTimer.set_A(ST.bwu);
            this.DeathTimer.set_A(ST.bwu);
            this.FadeTimer.set_A(ST.bwu);
            this.PushVelocity = TX.B(Vector2.zero);
            this.HitsDealt = HY.A(49492);
            this.ForcedRetreat = HY.A(49496) != 0;
            this.CarriesLoot = HY.A(49500) != 0;
            this.vanishing = HY.A(49504) != 0;
            this.attackSpeedBonus = RX.B(HY.cpa(49508));
            // Goes through the Provoker setter, which only stores the value when it is null.
            this.Provoker = null;
            this.firstUpdate = HY.A(49512) != 0;
            this.scaleFactor = RX.B(HY.cpa(49516));
        }

        protected void Interrupt(ID detour)
        {
            // Pending detours are always discarded first, so an interrupt replaces earlier detours
            // instead of queueing behind them.
            this.detours.Clear();
            if (this.currentWaypoint == null)
            {
                return;
            }
            // While already on a detour, the current detour stays active and the new one is served
            // by the next NextWaypoint call.
            if (this.followingDetour)
            {
                this.detours.Enqueue(detour);
                return;
            }
            // Puts the current waypoint back at the front of the main route. If the loop drains
            // both entries of waypoints [w1, w2] while the current waypoint is c, the queue
            // becomes [c, w1, w2].
            List<ID> pending = new List<ID>(this.waypoints.Count + HY.A(49520));
            pending.Add(this.currentWaypoint);
            // Moves entries from the front until the count falls to the constant. The Clear below
            // drops any entries the loop left behind.
            while (this.waypoints.Count > HY.A(49524))
            {
                pending.Add(this.waypoints.Dequeue());
            }
            this.waypoints.Clear();
            foreach (ID waypoint in pending)
            {
                this.waypoints.Enqueue(waypoint);
            }
            // The detour is queued before currentWaypoint is cleared, so NextWaypoint, which
            // checks detours before waypoints, starts on it.
            this.detours.Enqueue(detour);
            this.currentWaypoint = null;
            this.NextWaypoint();
        }

        protected void Detour(ID detour)
        {
            // Unlike Interrupt, existing detours are kept and the new one joins the end. With no
            // current waypoint nothing is queued at all.
            if (this.currentWaypoint != null && !this.followingDetour)
            {
                List<ID> pending = new List<ID>(this.waypoints.Count + HY.A(49528));
                pending.Add(this.currentWaypoint);
                while (this.waypoints.Count > HY.A(49532))
                {
                    pending.Add(this.waypoints.Dequeue());
                }
                this.waypoints.Clear();
                foreach (ID waypoint in pending)
                {
                    this.waypoints.Enqueue(waypoint);
                }
                this.detours.Enqueue(detour);
                this.currentWaypoint = null;
                this.NextWaypoint();
            }
            else if (this.currentWaypoint != null)
            {
                // Already on a detour: the new one waits its turn and the current leg continues.
                this.detours.Enqueue(detour);
            }
        }

        public void E(ID waypoint)
        {
            // An idle unit starts on the waypoint at once through F(ID), which also empties both
            // queues. Otherwise the waypoint is appended to the route.
            if (this.currentWaypoint == null)
            {
                this.F(waypoint);
            }
            else
            {
                this.waypoints.Enqueue(waypoint);
            }
        }

        protected void AttackBuilding(V building)
        {
            // Order range is the building's get_J plus this body's get_J combined with PP.T. I(),
            // R(), S() and NextWaypoint rebuild ranges with the same formula, so change them
            // together.
            RX range = RX.C(((W)building).get_J(), RX.A(((W)this.Body).get_J(), RT.QT.QQ.PP.T));
            // F(ID) clears both queues, so an attack order replaces the whole route. T and N call
            // S() afterwards to append the retreat leg again.
            this.F(new MC(building.get_J(), TX.B(((L)building).get_J()), range));
        }

        protected void AttackWarrior(YB warrior)
        {
            RX range = RX.C(((W)warrior).get_J(), RX.A(((W)this.Body).get_J(), RT.QT.QQ.PP.T));
            this.F(new MC(warrior.get_J(), TX.B(((L)warrior).get_J()), range));
        }

        public void F(ID waypoint)
        {
            // Starting a new order always empties both queues, including pending detours.
            this.waypoints.Clear();
            this.detours.Clear();
            TX leg;
            switch (this.state)
            {
                // From ZU.A the state changes only when TX.A passes for the waypoint and the
                // body's position. Otherwise the waypoint is stored and remainingPath set without
                // leaving ZU.A.
                case ZU.A:
                    // When the check passes, the leg starts at the body's current position, and
                    // waypointDistance is the leg length less the waypoint's own value, passed
                    // through WX.A with a constant.
                    if (TX.A(waypoint.get_A(), TX.B(((L)this.Body).get_J())))
                    {
                        this.state = (ZU)HY.A(49536);
                        this.remainingPath = RX.B(HY.cpa(49540));
                        this.previousWaypoint = new ID(TX.B(((L)this.Body).get_J()), RX.B(HY.cpa(49544)));
                        this.currentWaypoint = waypoint;
                        leg = TX.I(this.previousWaypoint.get_A(), this.currentWaypoint.get_A());
                        this.waypointDistance = WX.A(RX.B(HY.cpa(49548)), RX.D(leg.E(), this.currentWaypoint.get_A()));
                    }
                    else
                    {
                        this.remainingPath = RX.B(HY.cpa(49552));
                        this.currentWaypoint = waypoint;
                    }
                    break;
                // From ZU.B or ZU.C the new leg always starts at the body's position. In any other
                // state the switch does nothing, so currentWaypoint keeps its old value while
                // Target below is still updated.
                case ZU.B:
                case ZU.C:
                    this.state = (ZU)HY.A(49556);
                    this.remainingPath = RX.B(HY.cpa(49560));
                    this.previousWaypoint = new ID(TX.B(((L)this.Body).get_J()), RX.B(HY.cpa(49564)));
                    this.currentWaypoint = waypoint;
                    leg = TX.I(this.previousWaypoint.get_A(), this.currentWaypoint.get_A());
                    this.waypointDistance = WX.A(RX.B(HY.cpa(49568)), RX.D(leg.E(), this.currentWaypoint.get_A()));
                    break;
            }
            // Waypoints whose kind matches the constant must be MC instances, since the result of
            // the as-cast is dereferenced to pick the target.
            if (waypoint != null && (int)waypoint.get_A() == HY.A(49572))
            {
                this.Target = (waypoint as MC).get_A().get_C();
            }
            else
            {
                this.Target = null;
            }
            // Changes the animation only when bon.get_K() passes the check against a constant.
            if (RX.F(this.bon.get_K(), RX.B(HY.cpa(49576))))
            {
                this.bon.get_I().animation.CrossFade(GY.A(23856));
            }
        }

        protected bool AvoidObstacle(ref TX position, W obstacle)
        {
            // minDistance is the sum of both get_J values. The two per-axis checks exit early,
            // before any squared distance is computed, when either axis difference alone passes
            // minDistance.
            RX ownRadius = this.bon.get_J();
            RX minDistance = RX.C(ownRadius, obstacle.get_J());
            RX distanceX = WX.G(RX.D(position.cka, ((L)obstacle).get_J().ckd));
            // Only the first two position components matter here. The third is left to Move, which
            // keeps the body's own.
            if (RX.F(distanceX, minDistance))
            {
                return HY.A(49580) != 0;
            }
            RX distanceY = WX.G(RX.D(position.ckb, ((L)obstacle).get_J().cke));
            if (RX.F(distanceY, minDistance))
            {
                return HY.A(49584) != 0;
            }
            UX obstaclePosition = ((L)obstacle).get_J();
            TX center = new TX(obstaclePosition.ckd, ((L)obstacle).get_J().cke);
            // Obstacles whose get_K flag is false end the check here. ResolveCollisions sets that
            // flag on the moving body itself for the duration of the query.
            if (!obstacle.get_K())
            {
                return HY.A(49588) != 0;
            }
            // offset points from the obstacle's center to the proposed position and drives both
            // the push-out direction and the share pushed onto the other body.
            TX offset = TX.I(position, center);
            RX distanceSquared = offset.F();
            // When the proposed position lies on the obstacle's center, offset gives no direction,
            // so the position is moved minDistance along the second component instead.
            if (RX.A(distanceSquared, RX.B(HY.cpa(49592))))
            {
                position = new TX(center.cka, RX.C(center.ckb, minDistance));
                return HY.A(49596) != 0;
            }
            // Overlap test against minDistance combined with itself. pushedOut places the position
            // at minDistance from the center along offset.
            if (RX.E(distanceSquared, RX.A(minDistance, minDistance)))
            {
                RX distance = WX.A(distanceSquared);
                TX pushedOut = TX.J(center, TX.H(offset, RX.B(minDistance, distance)));
                // Between two bodies the correction is split by weight: share comes from the other
                // body's weight against the sum of both. WX.D maps share between two constants to
                // choose how far this unit's position moves toward pushedOut.
                if (obstacle is YB)
                {
                    YB otherBody = obstacle as YB;
                    EK other = otherBody.get_J();
                    RX otherWeight = otherBody.get_J();
                    RX ownWeight = this.Body.get_J();
                    RX share = RX.B(otherWeight, RX.C(ownWeight, otherWeight));
                    RX blend = WX.D(RX.B(HY.cpa(49600)), RX.B(HY.cpa(49604)), share);
                    position = TX.A(position, pushedOut, blend);
                    // The other unit only takes the rest of the correction as pushVelocity when
                    // its state matches one of three constants. Its own Step then applies it over
                    // the following steps through the damping code.
                    if ((int)other.State == HY.A(49608) || (int)other.State == HY.A(49612) || (int)other.State == HY.A(49616))
                    {
                        other.pushVelocity = TX.J(other.pushVelocity, TX.H(TX.H(offset, RX.B(RX.A(share, RX.D(distance, minDistance)), distance)), RX.B(HY.cpa(49620))));
                    }
                }
                else
                {
                    // Buildings do not move, so the whole correction goes to this unit.
                    position = pushedOut;
                }
                return HY.A(49624) != 0;
            }
            return HY.A(49628) != 0;
        }

        protected void SteerAround(ref TX position, TX blocked, TX direction, TX goal, RX ownRadius, TX obstacle, RX obstacleRadius)
        {
            // If comparing goal-to-obstacle with goal-to-blocked passes, the pushed-out position
            // is kept and no arc is taken.
            TX goalToObstacle = TX.I(goal, obstacle);
            if (RX.D(goalToObstacle.F(), TX.I(goal, blocked).F()))
            {
                position = blocked;
                return;
            }
            // clearance is both radii plus a margin. Later the arc is sized from a multiple of it,
            // which is why the margin affects the angle.
            RX clearance = RX.C(RX.C(ownRadius, obstacleRadius), RX.B(HY.cpa(49632)));
            RX speed = direction.E();
            RX covered = TX.I(blocked, position).E();
            RX remaining = RX.D(speed, covered);
            TX offset = TX.I(obstacle, position);
            // normal swaps offset's components, and the side of direction relative to it picks
            // which way around the obstacle the body turns.
            TX normal = new TX(offset.ckb, RX.B(offset.cka));
            RX side = TX.D(direction, normal);
            bool turnLeft = RX.D(side, RX.B(HY.cpa(49636)));
            RX circumference = RX.A(clearance, RX.B(HY.cpa(49640)));
            // The angle grows with the travel still left this step relative to circumference. Its
            // sign constant comes from turnLeft, so a blocked body keeps its speed by moving along
            // the obstacle instead of stopping.
            RX angle = RX.A(RX.A(RX.B(remaining, circumference), RX.B(HY.A(49644))), RX.B(!turnLeft ? HY.cpa(49652) : HY.cpa(49648)));
            TX arm = TX.I(blocked, obstacle);
            // Rotates arm, blocked relative to the obstacle, about an axis built from three
            // constants. Only the first two components are carried back into the result.
            Quaternion rotation = Quaternion.AngleAxis(angle.czj(), new Vector3(HY.cpa(49656), HY.cpa(49660), HY.cpa(49664)));
            UX rotated = UX.A(rotation * new Vector3(arm.cka.czj(), arm.ckb.czj(), HY.cpa(49668)));
            TX result = TX.J(obstacle, TX.B(rotated));
            position = result;
        }

        protected void ResolveCollisions<TObstacle>(HJ<TObstacle> obstacles, ref TX position, ref int hits, ref W lastObstacle) where TObstacle : W
        {
            // Overrides the body's own get_K flag for the query and restores it afterward.
            // AvoidObstacle checks that flag on each obstacle, so this decides how the body is
            // handled if the query returns it.
            bool wasSolid = ((W)this.Body).get_K();
            ((W)this.Body).set_K(HY.A(49672) != 0);
            // Each obstacle sees the position as already corrected by the obstacles before it.
            // hits counts the corrections and lastObstacle keeps the last one.
            foreach (W obstacle in obstacles.A(((L)this.Body).get_J()))
            {
                if (this.AvoidObstacle(ref position, obstacle))
                {
                    hits = hits + HY.A(49676);
                    lastObstacle = obstacle;
                }
            }
            ((W)this.Body).set_K(wasSolid);
        }

        protected void Move(TX delta, bool avoidWarriors, bool avoidBuildings)
        {
            // The delta is applied first and collisions are then corrected against warriors and
            // buildings, in that order, depending on the two flags.
            int hits = HY.A(49680);
            W obstacle = null;
            TX start = TX.B(((L)this.Body).get_J());
            TX position = TX.J(start, delta);
            if (avoidWarriors)
            {
                // Both calls take their obstacle sets from bor. The type argument selects YB or V
                // through the generic HJ instance.
                this.ResolveCollisions<YB>(this.bor.get_A().get_A().get_A(), ref position, ref hits, ref obstacle);
            }
            if (avoidBuildings)
            {
                this.ResolveCollisions<V>(this.bor.get_A().get_A().get_A(), ref position, ref hits, ref obstacle);
            }
            // Only when hits equals the constant does the body steer around lastObstacle instead
            // of keeping the pushed-out position. That branch reads currentWaypoint, so it needs a
            // waypoint to be set.
            if (hits == HY.A(49684))
            {
                TX blocked = position;
                position = start;
                TX obstacleCenter = TX.B(((L)obstacle).get_J());
                RX obstacleRadius = obstacle.get_J();
                // blocked is the corrected end point and position restarts at start, so
                // SteerAround measures the distance still to travel from the step's origin.
                this.SteerAround(ref position, blocked, delta, this.currentWaypoint.get_A(), ((W)this.Body).get_J(), obstacleCenter, obstacleRadius);
            }
            ((L)this.Body).set_J(new UX(position.cka, position.ckb, ((L)this.Body).get_J().ckf));
        }

        protected void TurnTowards(TX direction, RX rate)
        {
            // Skips turning when neither direction component passes its check, so a near-zero
            // vector cannot yield an arbitrary heading.
            if (RX.B(direction.cka, RX.B(HY.A(49688))) || RX.B(direction.ckb, RX.B(HY.A(49692))))
            {
                // Heading comes from RT.OK.cvt of the direction, then combined with two constants
                // to bring it into the units that Body.get_H uses.
                RX heading = RX.A(RX.C(RT.OK.cvt(direction), RX.B(HY.cpa(49696))), RX.B(HY.cpa(49700)));
                RX turn = RX.D(heading, this.Body.get_H());
                // The two branches bring turn back into the range set by constant limits before it
                // is scaled, so the body turns toward the side those limits allow.
                if (RX.E(turn, RX.B(HY.cpa(49704))))
                {
                    turn = RX.C(turn, RX.B(HY.cpa(49708)));
                }
                else if (RX.F(turn, RX.B(HY.cpa(49712))))
                {
                    turn = RX.D(turn, RX.B(HY.cpa(49716)));
                }
                YB body = this.Body;
                // Only the fraction rate of the remaining turn is applied, so repeated calls close
                // in on the heading over several steps.
                body.set_H(RX.C(body.get_H(), RX.A(turn, rate)));
            }
        }

        public void F(V building)
        {
            // A target that is this building is cleared in the state matching the constant. In any
            // other state T() picks a new target and route.
            if ((object)this.Target == (object)building)
            {
                if ((int)this.State == HY.A(49720))
                {
                    this.Target = null;
                }
                else
                {
                    this.T();
                }
            }
            // If the building was the retreat point, the unit stops retreating, drops any loot it
            // carries through DK.get_C().csm, and replans if it was walking to that building's
            // position.
            if ((object)this.RetreatBuilding == (object)building)
            {
                this.RetreatBuilding = null;
                this.ForcedRetreat = HY.A(49724) != 0;
                if (this.CarriesLoot)
                {
                    ((DK)this).get_C().csm(this.Body.get_J());
                }
                // Matches the waypoint to the building by its first two position components,
                // because the ID that R() and S() build holds only those.
                if (this.currentWaypoint != null)
                {
                    TX destination = this.currentWaypoint.get_A();
                    if (RX.A(destination.cka, ((L)building).get_J().ckd) && RX.A(this.currentWaypoint.get_A().ckb, ((L)building).get_J().cke))
                    {
                        this.T();
                    }
                }
            }
        }

        public void F(YB warrior)
        {
            // Only warrior targets are compared. A building target makes targetWarrior null and
            // ends the method after the provoker check.
            EK targetWarrior = !(this.Target is YB) ? null : (this.Target as YB).get_J();
            if ((object)this.Provoker == (object)warrior)
            {
                this.Provoker = null;
            }
            if (targetWarrior == null)
            {
                return;
            }
            // The target's EK is compared with warrior.get_J(), so the match is on the owning unit
            // rather than on the body object.
            if ((object)targetWarrior == (object)warrior.get_J())
            {
                if ((int)this.State == HY.A(49728))
                {
                    this.Target = null;
                }
                else
                {
                    this.T();
                }
            }
        }

        public void C(UX point, RX rate)
        {
            // Only the first two position components build the direction, so the point's third
            // component has no effect on turning.
            TX direction = new TX(RX.D(point.ckd, ((L)this.Body).get_J().ckd), RX.D(point.cke, ((L)this.Body).get_J().cke));
            this.TurnTowards(direction, rate);
        }

        protected void StartAttack()
        {
            // Each attack cycle starts with no hits dealt, which re-arms both hit checks in ZU.C.
            this.hitsDealt = HY.A(49732);
            // A heavy attack is picked when the spell value passes or when the RT.NK.A result
            // passes against KP.A. Otherwise attackKind depends on a second RT.NK.A check against
            // QB.
            if (RX.F(this.Spells.A((ESpell)HY.A(49736)), RX.B(HY.A(49740))) || RX.C(RT.NK.A(GY.A(37946)), RT.QT.QQ.PP.KP.A))
            {
                this.heavyAttack = HY.A(49744) != 0;
                this.attackKind = (BU)HY.A(49748);
            }
            else
            {
                this.heavyAttack = HY.A(49752) != 0;
                this.attackKind = (BU)(!RX.C(RT.NK.A(GY.A(38019)), RT.QT.QQ.PP.QB) ? HY.A(49760) : HY.A(49756));
            }
            // attackSpeedScale combines a WX.D of the health ratio between KP.D and KP.C, a WX.D
            // of the bom.cyq level value between HB and IB, and attackSpeedBonus.
            RX healthBonus = WX.D(RT.QT.QQ.PP.KP.D, RT.QT.QQ.PP.KP.C, RX.B(((W)this.Body).get_K(), ((W)this.Body).get_L()));
            RX levelValue = this.bom.cyq(((W)this.Body).get_J(), this.Body.get_J());
            RX levelBonus = WX.D(RT.QT.QQ.PP.HB, RT.QT.QQ.PP.IB, levelValue);
            this.attackSpeedScale = RX.A(RX.A(healthBonus, levelBonus), this.attackSpeedBonus);
            // Base damage and the second hit time depend on attackKind, so attackKind must be
            // chosen before these calls.
            this.baseDamage = this.bom.ItemManager.ctb(this.Body.get_J(), this.attackKind);
            this.secondHitTime = RX.B(this.bom.ItemManager.C(this.Body.get_J(), this.attackKind), this.attackSpeedScale);
            string animationName;
            // Heavy attacks use ItemManager.G and H, which take no attackKind. Both durations and
            // the first hit time are scaled by attackSpeedScale.
            if (this.heavyAttack)
            {
                this.attackDuration = RX.B(this.bom.ItemManager.G(this.Body.get_J()), this.attackSpeedScale);
                this.firstHitTime = RX.B(this.bom.ItemManager.H(this.Body.get_J()), this.attackSpeedScale);
                animationName = GY.A(23917);
            }
            else
            {
                this.attackDuration = RX.B(this.bom.ItemManager.A(this.Body.get_J(), this.attackKind), this.attackSpeedScale);
                this.firstHitTime = RX.B(this.bom.ItemManager.B(this.Body.get_J(), this.attackKind), this.attackSpeedScale);
                animationName = (int)this.attackKind != 0 ? GY.A(23890) : GY.A(23863);
            }
            // Rewind before Play restarts the clip even when the same animation is already playing
            // from the last cycle.
            this.bon.get_I().animation.Rewind();
            this.bon.get_I().animation.Play(animationName);
            ((DK)this).get_C().A(this.Body);
        }

        protected RX DistanceTo(W other)
        {
            // With no object, the fallback built from RX.cjv is returned instead of a distance. N
            // feeds that value into its search radius, where WX.B with PP.W bounds it.
            RX distance = RX.B(RX.cjv, RX.B(HY.A(49764)));
            if (other != null)
            {
                distance = TX.I(TX.B(((L)other).get_J()), TX.B(((L)this.Body).get_J())).E();
            }
            return distance;
        }

        protected RX GapToTarget()
        {
            // Surface gap: center distance less both get_J values and a constant, with the same
            // RX.cjv fallback when there is no target.
            RX gap = RX.B(RX.cjv, RX.B(HY.A(49768)));
            if (this.target != null)
            {
                gap = RX.D(RX.D(RX.D(TX.I(TX.B(((L)this.target).get_J()), TX.B(((L)this.Body).get_J())).E(), ((W)this.Body).get_J()), this.target.get_J()), RX.B(HY.cpa(49772)));
            }
            return gap;
        }

        protected bool ShouldRetreat()
        {
            // A forced retreat overrides the health test entirely.
            if (this.forcedRetreat)
            {
                return HY.A(49776) != 0;
            }
            // Compares the ratio of the body's get_K to get_L with the per-side threshold from
            // bom.cyu.
            RX healthRatio = RX.B(((W)this.Body).get_K(), ((W)this.Body).get_L());
            RX threshold = this.bom.cyu(((W)this.Body).get_J());
            return RX.C(healthRatio, threshold);
        }

        public void cvi()
        {
            // cvi rebuilds MoveSpeed from the item base speed and six modifiers. Because Step
            // calls cvi when burning falls below its threshold, the burn modifier here also sets
            // when speed recovers.
            RX healthBonus = WX.D(RT.QT.QQ.PP.CB, RX.B(HY.cpa(49780)), RX.B(((W)this.Body).get_K(), ((W)this.Body).get_L()));
            RX spellBonus = this.spells.A((ESpell)HY.A(49784));
            RX levelValue = this.bom.cyq(((W)this.Body).get_J(), this.Body.get_J());
            RX levelBonus = WX.D(RT.QT.QQ.PP.FB, RT.QT.QQ.PP.GB, levelValue);
            // The rank term uses base.get_E less a constant with SO.F, so it changes only when the
            // level changes.
            RX rankBonus = WX.C(RT.QT.QQ.PP.SO.F, RX.B(base.get_E() - HY.A(49788)));
            // The burn term passes burnAmount over PP.L through WX.czv and limits it with PP.Q
            // before WX.D maps it to a penalty.
            RX burnValue = WX.C(WX.czv(RX.B(this.BurnAmount, RT.QT.QQ.PP.L)), RT.QT.QQ.PP.Q);
            RX burnPenalty = WX.D(RX.B(HY.cpa(49792)), RT.QT.QQ.PP.N, burnValue);
            // Aura bonuses do not stack: the second check applies only when the first fails, and
            // the third overwrites either when it passes.
            RX auraBonus = RX.B(HY.cpa(49796));
            if (RX.F(this.Spells.A((ESpell)HY.A(49800)), RX.B(HY.A(49804))))
            {
                auraBonus = RT.QT.QQ.GQ.FQ.H;
            }
            else if (RX.F(this.Spells.A((ESpell)HY.A(49808)), RX.B(HY.A(49812))))
            {
                auraBonus = RT.QT.QQ.GQ.FQ.M;
            }
            if (RX.F(this.Spells.A((ESpell)HY.A(49816)), RX.B(HY.A(49820))))
            {
                auraBonus = RT.QT.QQ.GQ.FQ.S;
            }
            // The components are combined in a fixed order, and spellBonus is added last with
            // RX.C.
            this.MoveSpeed = RX.C(RX.A(RX.A(RX.A(RX.A(RX.A(this.bom.ItemManager.D(this.Body.get_J()), healthBonus), burnPenalty), rankBonus), levelBonus), auraBonus), spellBonus);
        }

        public void I()
        {
            // level is the NH.B mapping of base.get_E and is not used below. The size terms use
            // base.get_E minus a constant through WX.C with SO.E.
            int level = NH.B(base.get_E());
            RX sizeBonus = RX.B(HY.cpa(49824));
            RX radiusBonus = RX.B(HY.cpa(49828));
            RX levelValue = this.bom.cyq(((W)this.Body).get_J(), this.Body.get_J());
            // growth applies scaleFactor to a WX.D of LB and MB by the level value, limited with
            // NB.
            RX growth = RX.A(WX.D(RT.QT.QQ.PP.LB, RT.QT.QQ.PP.MB, WX.C(levelValue, RT.QT.QQ.PP.NB)), this.scaleFactor);
            if (RX.F(this.Spells.A((ESpell)HY.A(49832)), RX.B(HY.A(49836))))
            {
                sizeBonus = RT.QT.QQ.GQ.FQ.D;
                radiusBonus = RT.QT.QQ.GQ.FQ.G;
            }
            else if (RX.F(this.Spells.A((ESpell)HY.A(49840)), RX.B(HY.A(49844))))
            {
                sizeBonus = RT.QT.QQ.GQ.FQ.O;
                radiusBonus = RT.QT.QQ.GQ.FQ.R;
            }
            // Body.set_E must come first: the radius and the W get_J that follow are both derived
            // from Body.get_E.
            this.Body.set_E(RX.A(RX.A(RX.A(NH.K(this.Body.get_J()), WX.C(RT.QT.QQ.PP.SO.E, RX.B(level - HY.A(49848)))), sizeBonus), growth));
            this.Body.set_J(RX.A(RX.A(NH.F(this.Body.get_J()), this.Body.get_E()), radiusBonus));
            ((W)this.Body).set_J(RX.A(NH.J(this.Body.get_J()), this.Body.get_E()));
            // Order ranges include this body's get_J, so after resizing, the current target's or
            // retreat building's range is rebuilt with the formula AttackBuilding and R() use.
            if (this.CurrentWaypoint != null)
            {
                if (this.Target != null)
                {
                    // A target order needs no position check, because any non-null Target came
                    // from the current MC order.
                    this.CurrentWaypoint.set_A(RX.C(this.Target.get_J(), RX.A(((W)this.Body).get_J(), RT.QT.QQ.PP.T)));
                }
                else if (this.RetreatBuilding != null)
                {
                    // A retreat leg is recognized by matching the building's first two position
                    // components, as in F(V).
                    TX destination = this.CurrentWaypoint.get_A();
                    if (RX.A(destination.cka, ((L)this.RetreatBuilding).get_J().ckd) && RX.A(this.CurrentWaypoint.get_A().ckb, ((L)this.RetreatBuilding).get_J().cke))
                    {
                        this.CurrentWaypoint.set_A(RX.C(((W)this.RetreatBuilding).get_J(), RX.A(((W)this.Body).get_J(), RT.QT.QQ.PP.T)));
                    }
                }
            }
        }

        public void J()
        {
            // Spell bonuses: the first two checks exclude each other, and the third adds to
            // whichever result they left.
            int level = NH.B(base.get_E());
            RX damageBonus = RX.B(HY.cpa(49852));
            RX speedBonus = RX.B(HY.cpa(49856));
            if (RX.F(this.Spells.A((ESpell)HY.A(49860)), RX.B(HY.A(49864))))
            {
                damageBonus = RT.QT.QQ.GQ.FQ.E;
                speedBonus = RT.QT.QQ.GQ.FQ.I;
            }
            else if (RX.F(this.Spells.A((ESpell)HY.A(49868)), RX.B(HY.A(49872))))
            {
                damageBonus = RT.QT.QQ.GQ.FQ.K;
                speedBonus = RT.QT.QQ.GQ.FQ.N;
            }
            if (RX.F(this.Spells.A((ESpell)HY.A(49876)), RX.B(HY.A(49880))))
            {
                damageBonus = RX.A(damageBonus, RT.QT.QQ.GQ.FQ.P);
                speedBonus = RX.A(speedBonus, RT.QT.QQ.GQ.FQ.T);
            }
            // Sets the experience threshold for the next level that AddExperience compares
            // against, from NH.csx with the level less a constant.
            base.set_D(NH.csx(this.Body.get_J(), level - HY.A(49884)));
            ((W)this.Body).set_L(RX.A(((DK)this).get_C().SharedState.ItemManager.A(this.Body.get_J(), level - HY.A(49888)), this.maxHealthFactor));
            ((W)this.Body).set_M(RX.A(RX.A(WX.C(RT.QT.QQ.PP.SO.A, RX.B(level - HY.A(49892))), damageBonus), this.damageFactor));
            // AttackSpeedBonus set here feeds into attackSpeedScale at the next StartAttack.
            this.AttackSpeedBonus = RX.A(WX.C(RT.QT.QQ.PP.SO.B, RX.B(level - HY.A(49896))), speedBonus);
            this.cvi();
            this.I();
            ((DK)this).get_C().A(this.Body);
            // Passes the raw base.get_E, not the NH.B level, so the texture index follows the
            // unit's own level.
            this.C(this.Body, base.get_E());
        }

        public void C(YB warrior, int level)
        {
            // texture keeps this value for unlisted EWarrior kinds, and the check at the end then
            // skips changing the skin.
            GU texture = (GU)HY.A(49900);
            // The index is the level less a constant. A level outside a kind's table throws
            // IndexOutOfRangeException from the array access.
            int index = level - HY.A(49904);
            switch (warrior.get_J())
            {
                case EWarrior.Mercenary:
                    {
                        GU[] textures = new GU[HY.A(49908)];
                        textures[HY.A(49912)] = (GU)HY.A(49916);
                        textures[HY.A(49920)] = (GU)HY.A(49924);
                        textures[HY.A(49928)] = (GU)HY.A(49932);
                        texture = textures[index];
                        break;
                    }
                case EWarrior.Knight:
                    {
                        GU[] textures = new GU[HY.A(49936)];
                        textures[HY.A(49940)] = (GU)HY.A(49944);
                        textures[HY.A(49948)] = (GU)HY.A(49952);
                        textures[HY.A(49956)] = (GU)HY.A(49960);
                        textures[HY.A(49964)] = (GU)HY.A(49968);
                        texture = textures[index];
                        break;
                    }
                case EWarrior.Paladin:
                    {
                        GU[] textures = new GU[HY.A(49972)];
                        textures[HY.A(49976)] = (GU)HY.A(49980);
                        textures[HY.A(49984)] = (GU)HY.A(49988);
                        textures[HY.A(49992)] = (GU)HY.A(49996);
                        textures[HY.A(50000)] = (GU)HY.A(50004);
                        texture = textures[index];
                        break;
                    }
                case EWarrior.Goblin:
                    {
                        GU[] textures = new GU[HY.A(50008)];
                        textures[HY.A(50012)] = (GU)HY.A(50016);
                        textures[HY.A(50020)] = (GU)HY.A(50024);
                        textures[HY.A(50028)] = (GU)HY.A(50032);
                        textures[HY.A(50036)] = (GU)HY.A(50040);
                        texture = textures[index];
                        break;
                    }
                case EWarrior.Orc:
                    {
                        GU[] textures = new GU[HY.A(50044)];
                        textures[HY.A(50048)] = (GU)HY.A(50052);
                        textures[HY.A(50056)] = (GU)HY.A(50060);
                        textures[HY.A(50064)] = (GU)HY.A(50068);
                        textures[HY.A(50072)] = (GU)HY.A(50076);
                        texture = textures[index];
                        break;
                    }
                case EWarrior.Mutant:
                    {
                        GU[] textures = new GU[HY.A(50080)];
                        textures[HY.A(50084)] = (GU)HY.A(50088);
                        textures[HY.A(50092)] = (GU)HY.A(50096);
                        textures[HY.A(50100)] = (GU)HY.A(50104);
                        textures[HY.A(50108)] = (GU)HY.A(50112);
                        texture = textures[index];
                        break;
                    }
            }
            // Textures equal to the constant are not applied. Any other value indexes
            // bom.m_texAllWarriorTextures.
            if ((int)texture != HY.A(50116))
            {
                Texture2D skin = this.bom.m_texAllWarriorTextures[(int)texture];
                warrior.J(skin);
            }
        }

        protected void LevelUp()
        {
            // The level rises first, so J() computes the new threshold, maximum health and damage
            // for the new level.
            base.set_E(base.get_E() + HY.A(50120));
            // Health before the change, used to report the exact gain to the side statistics.
            RX previousHealth = ((W)this.Body).get_K();
            this.J();
            // Current health rises by the difference between ItemManager.A at the two level
            // offsets, so leveling heals by that difference rather than refilling health.
            RX healthGain = RX.D(((DK)this).get_C().SharedState.ItemManager.A(this.Body.get_J(), base.get_E() - HY.A(50124)), ((DK)this).get_C().SharedState.ItemManager.A(this.Body.get_J(), base.get_E() - HY.A(50128)));
            YB body = this.Body;
            ((W)body).set_K(RX.C(((W)body).get_K(), healthGain));
            RX gained = RX.D(((W)this.Body).get_K(), previousHealth);
            // Each level-up adds the health gained to the side's statistics through bor.A by side.
            FH.EH sideStatistics = this.bor.A(((W)this.Body).get_J());
            sideStatistics.B = RX.C(sideStatistics.B, gained);
            // Achievements, the tutorial counter and the floating message apply only to the
            // player's own side.
            if (((W)this.Body).get_J() == ((DK)this).get_C().SharedState.Side)
            {
                Achievement orderAchievement = this.bom.Game.SharedState.Achievements.A((EOrderAchievementType)HY.A(50132));
                orderAchievement.set_B(orderAchievement.get_B() + HY.A(50136));
                Achievement chaosAchievement = this.bom.Game.SharedState.Achievements.A((EChaosAchievementType)HY.A(50140));
                chaosAchievement.set_B(chaosAchievement.get_B() + HY.A(50144));
                // Reaching the maximum level bvf also counts toward battle statistics and, when
                // bom.E() holds, the tutorial counter.
                if (base.get_E() == RT.QT.QQ.PP.bvf)
                {
                    ((CK)this).get_C().BattleStatistics.A += HY.A(50148);
                    if (this.bom.E())
                    {
                        this.bom.LeveledWarriorsForTutorial += HY.A(50152);
                        if (this.bom.LeveledWarriorsForTutorial >= HY.A(50156))
                        {
                            this.bom.LeveledWarriorSoul = this;
                        }
                    }
                }
                // The message text depends on the new rank from the body's CK get_E. Only the last
                // branch can also advance an achievement, for one body kind.
                string message = string.Empty;
                int rank = ((CK)this.Body.get_J()).get_E();
                if (rank == HY.A(50160))
                {
                    message = this.bom.Game.SharedState.Texts.A(GY.A(38092));
                }
                else if (rank == HY.A(50164))
                {
                    message = this.bom.Game.SharedState.Texts.A(GY.A(38119));
                }
                else
                {
                    message = this.bom.Game.SharedState.Texts.A(GY.A(38146));
                    if ((int)this.Body.get_J() == HY.A(50168))
                    {
                        Achievement rankAchievement = this.bom.Game.SharedState.Achievements.A((EChaosAchievementType)HY.A(50172));
                        rankAchievement.set_B(rankAchievement.get_B() + HY.A(50176));
                    }
                }
                this.ShowFloatingText(message);
            }
        }

        protected void ShowFloatingText(string text)
        {
            M textLayer = this.boq.World.get_A().cpg();
            // Text appears above the body: the vertical offset includes Body.get_G, and the other
            // two offsets are constants.
            UX position = UX.S(((L)this.Body).get_J(), new UX(RX.B(HY.A(50180)), this.Body.get_G(), RX.B(HY.A(50184))));
            textLayer.A(position, text);
        }

        protected void AddExperience(int amount)
        {
            // No experience is gained at the maximum level, or during a forced retreat when the
            // spell value passes.
            if ((this.ForcedRetreat && RX.A(this.spells.A((ESpell)HY.A(50188)), RX.B(HY.A(50192)))) || base.get_E() == RT.QT.QQ.PP.bvf)
            {
                return;
            }
            // Several level-ups can happen in one call. With a threshold of 100 and 250 added at
            // 0, the loop subtracts 100 and levels up, then tests the remaining 150 against the
            // threshold that J() has just set.
            base.set_C(((CK)this).get_C() + amount);
            // The level bound stops the loop even when experience still exceeds the threshold at
            // the maximum level.
            while (((CK)this).get_C() >= base.get_D() && base.get_E() < RT.QT.QQ.PP.bvf)
            {
                base.set_C(((CK)this).get_C() - base.get_D());
                this.LevelUp();
            }
            // At the maximum level, leftover experience is replaced with a constant.
            if (base.get_E() == RT.QT.QQ.PP.bvf)
            {
                base.set_C(HY.A(50196));
            }
        }

        protected string DescribeTarget()
        {
            if (this.target != null)
            {
                UX position = ((L)this.target).get_J();
                // The string joins two position components of the target with literal parts.
                // Without a target a fixed text is returned.
                object[] parts = new object[HY.A(50200)];
                parts[HY.A(50204)] = GY.A(38177);
                parts[HY.A(50208)] = position.ckd;
                parts[HY.A(50212)] = GY.A(23047);
                parts[HY.A(50216)] = position.cke;
                parts[HY.A(50220)] = GY.A(11171);
                return string.Concat(parts);
            }
            return GY.A(38202);
        }

        protected void TriggerOnHitSpell()
        {
            // Called after every hit in HitBuilding and HitWarrior. It calls cun on the spells
            // only when the value for the checked ESpell passes.
            if (RX.F(this.Spells.A((ESpell)HY.A(50224)), RX.B(HY.A(50228))))
            {
                this.Spells.cun((ESpell)HY.A(50232));
            }
        }

        protected RX SplashDamage(EK excluded, RX damage)
        {
            // total adds the full damage argument once per warrior hit, not any reduced amount.
            RX total = RX.B(HY.cpa(50236));
            // The radius starts from this body's get_J combined with PP.S. Each warrior's own
            // get_J widens it for that warrior.
            RX splashRadius = RX.A(((W)this.Body).get_J(), RT.QT.QQ.PP.S);
            foreach (YB warrior in this.boq.World.get_A().A((ESide)HY.A(50240)))
            {
                // Skips warriors whose get_K fails the check against a constant, and the excluded
                // unit, so the primary target of HitWarrior is not hit twice.
                if (RX.F(((W)warrior).get_K(), RX.B(HY.cpa(50244))) && (object)warrior.get_J() != (object)excluded)
                {
                    // Compares the squared distance with the widened radius combined with itself,
                    // which avoids a square root per warrior.
                    if (RX.E(UX.R(((L)warrior).get_J(), ((L)this.Body).get_J()).F(), RX.A(RX.C(splashRadius, ((W)warrior).get_J()), RX.C(splashRadius, ((W)warrior).get_J()))))
                    {
                        // Each splashed unit records this body as Provoker, so its setter can
                        // redirect it at this unit immediately.
                        warrior.get_J().B(((L)this.Body).get_J(), damage);
                        warrior.get_J().Provoker = this.Body;
                        warrior.get_J().RecentlyDamaged = HY.A(50248) != 0;
                        if (RX.C(((W)warrior).get_K(), RX.B(HY.cpa(50252))))
                        {
                            this.kills += HY.A(50256);
                        }
                        // Kills are counted by checking health right after the damage, so only
                        // hits that take health past the check count.
                        total = RX.C(total, damage);
                    }
                }
            }
            return total;
        }

        public void C(Vector3 position)
        {
            ((L)this.Body).set_J(UX.A(position));
            // Setting both endpoints stops A(RX) from blending the body back from its old place
            // after the move.
            this.stepFrom = UX.A(position);
            this.stepTo = UX.A(position);
        }

        public override void A(RX deltaTime)
        {
            // Runs once after F() sets firstUpdate, seeding the blend from the body's actual pose.
            if (this.firstUpdate)
            {
                this.stepFrom = ((L)this.Body).get_J();
                this.stepTo = ((L)this.Body).get_J();
                this.headingFrom = WX.D(this.Body.get_H(), RX.B(HY.A(50260)));
                this.headingTo = this.headingFrom;
                this.stepTimer.set_A(ST.bwv);
                this.firstUpdate = HY.A(50264) != 0;
            }
            // Time left until the current step ends, from the fraction still to go and the step
            // length.
            RX untilNextStep = RX.A(this.stepTimer.get_B(), this.stepInterval);
            bool stepped = HY.A(50268) != 0;
            RX remaining = deltaTime;
            // Runs Step once for each step boundary inside the frame. Each Step gets the fixed
            // stepInterval, so the result does not depend on frame timing.
            while (RX.C(untilNextStep, remaining))
            {
                this.stepTimer.set_A(ST.bwu);
                this.stepFrom = this.stepTo;
                this.headingFrom = this.headingTo;
                this.stepInterval = this.nextStepInterval;
                // Step moves the body from stepTo. Afterward the new position becomes the end
                // point of the next blend.
                this.Step(this.stepInterval);
                this.stepTo = ((L)this.Body).get_J();
                remaining = RX.D(remaining, untilNextStep);
                // headingTo is read after Step, so turns made inside Step are blended over the
                // following step.
                this.headingTo = WX.D(this.Body.get_H(), RX.B(HY.A(50272)));
                untilNextStep = RX.A(this.stepTimer.get_B(), this.stepInterval);
                ((L)this.Body).set_J(UX.H(UX.S(this.stepTo, this.stepFrom), RX.B(HY.cpa(50276))));
                // After each step, the body is placed from both endpoints and World...A(Body) is
                // called, so the world's copy is refreshed every step.
                this.boq.World.get_A().get_A().A(this.Body);
                stepped = HY.A(50280) != 0;
            }
            // Carries the leftover frame time into the next step's fraction.
            this.stepTimer.C(remaining, this.stepInterval);
            // A shorter interval requested by RequestStepInterval lasts only PP.PO.OO.D before the
            // default comes back.
            if (RX.E(this.nextStepInterval, RT.QT.QQ.PP.PO.OO.C) && this.stepIntervalResetTimer.cwe(deltaTime, RT.QT.QQ.PP.PO.OO.D))
            {
                this.nextStepInterval = RT.QT.QQ.PP.PO.OO.C;
                this.stepIntervalResetTimer.set_A(ST.bwu);
            }
            ((L)this.Body).set_J(UX.A(this.stepFrom, this.stepTo, this.stepTimer.get_A()));
            // Heading is not blended in the state matching the constant, so code in that state can
            // set it directly.
            if ((int)this.state != HY.A(50284))
            {
                this.Body.set_H(WX.I(this.headingFrom, this.headingTo, this.stepTimer.get_A()));
            }
            // Step already calls UpdateEffects. This call covers frames with no step, so the
            // effects run at least once per frame.
            if (!stepped)
            {
                this.UpdateEffects(deltaTime);
            }
        }

        protected void RefreshStats(RX deltaTime)
        {
            // cwc decides how often speed, size and the DK refresh are recomputed, so spell
            // changes show up without a level-up.
            if (this.statRefreshTimer.cwc(deltaTime))
            {
                this.cvi();
                this.I();
                ((DK)this).get_C().A(this.Body);
            }
        }

        protected void Strike()
        {
            // Hits the current target when InReach passes, as a building's BK or a warrior's EK.
            // Otherwise it hits the nearest enemy if that one is in reach.
            if (this.InReach(this.target))
            {
                V building = this.target as V;
                if (building != null)
                {
                    BK structure = building.get_J();
                    if (structure != null)
                    {
                        this.HitBuilding(structure);
                    }
                }
                YB warrior = this.target as YB;
                if (warrior != null)
                {
                    EK enemy = warrior.get_J();
                    if (enemy != null)
                    {
                        this.HitWarrior(enemy);
                    }
                }
            }
            else
            {
                // The enemy side comes from NH.A of this body's side, and the world's lookup by
                // position picks the nearest body on it.
                ESide enemySide = NH.A(((W)this.Body).get_J());
                YB nearest = this.boq.World.get_A().A(TX.B(((L)this.Body).get_J()), enemySide);
                if (nearest != null && this.InReach(nearest))
                {
                    this.HitWarrior(nearest.get_J());
                }
            }
            // The count advances on every call, including misses, so the second hit of a cycle
            // still fires after a missed first hit.
            this.hitsDealt += HY.A(50288);
        }

        protected void Step(RX deltaTime)
        {
            // Damage over time while the body's flag is set. It scales with maximum health and the
            // step length, and also marks the unit as recently damaged.
            if (this.Body.get_J())
            {
                RX poisonDamage = RX.A(RX.A(RT.QT.QQ.GQ.FQ.J, ((W)this.Body).get_L()), deltaTime);
                this.recentlyDamaged = HY.A(50292) != 0;
                this.B(((L)this.Body).get_J(), poisonDamage);
            }
            // ZU.A does nothing here. Burn, effects and spells below still run for every state.
            switch (this.state)
            {
                // ZU.A is idle.
                case ZU.A:
                    break;
                case ZU.B:
                    {
                        // Once leg progress passes the check, the next leg starts, and the stuck
                        // check and avoided building reset so they apply to the new leg.
                        if (RX.D(this.remainingPath, RX.B(HY.cpa(50296))))
                        {
                            this.NextWaypoint();
                            this.stuckCheckTimer.set_A(ST.bwu);
                            this.stuckCheckPosition = ((L)this.Body).get_J();
                            this.avoidedBuilding = null;
                            break;
                        }
                        // A waypointDistance that fails this check sets remainingPath to a
                        // constant and does no movement this step.
                        if (RX.C(this.waypointDistance, RX.B(HY.A(50300))))
                        {
                            this.remainingPath = RX.B(HY.cpa(50304));
                            break;
                        }
                        // Waypoints of this kind are tested for retreat on every step. R() then
                        // replaces the route with a leg to the retreat building.
                        if ((int)this.currentWaypoint.get_A() == HY.A(50308) && this.ShouldRetreat())
                        {
                            this.R();
                            this.SnapHeading();
                            this.ResetStuckCheck();
                            break;
                        }
                        // Every PP.DB the unit must have moved at least MoveSpeed × PP.DB × PP.EB.
                        // Otherwise stuckCount rises.
                        if (this.stuckCheckTimer.cwe(deltaTime, RT.QT.QQ.PP.DB))
                        {
                            UX movedSinceCheck = UX.R(this.stuckCheckPosition, ((L)this.Body).get_J());
                            RX movedDistance = movedSinceCheck.E();
                            RX expectedDistance = RX.A(RX.A(this.MoveSpeed, RT.QT.QQ.PP.DB), RT.QT.QQ.PP.EB);
                            if (RX.E(movedDistance, expectedDistance))
                            {
                                this.stuckCount += HY.A(50312);
                                // The number of failed checks allowed depends on ShouldRetreat. N
                                // reads the same counter.
                                int stuckLimit = !this.ShouldRetreat() ? HY.A(50320) : HY.A(50316);
                                if (this.stuckCount >= stuckLimit)
                                {
                                    // When stuck on a building order, that building is remembered
                                    // so T and ZU.C avoid it while the next target is chosen.
                                    MC blockedOrder = this.currentWaypoint as MC;
                                    if (blockedOrder != null && blockedOrder.get_A() != null)
                                    {
                                        BK blockedStructure = blockedOrder.get_A() as BK;
                                        this.avoidedBuilding = blockedStructure != null ? blockedStructure.get_C() : null;
                                    }
                                    this.T();
                                }
                            }
                            else
                            {
                                this.stuckCheckPosition = ((L)this.Body).get_J();
                                this.stuckCount = HY.A(50324);
                            }
                        }
                        // destination starts at the waypoint's position and follows the order's
                        // object when it has a get_C body.
                        TX destination = this.currentWaypoint.get_A();
                        MC order = this.currentWaypoint as MC;
                        if (order != null)
                        {
                            // Orders on BK objects and orders on other objects rescan for enemies
                            // at different rates, QO.A and QO.B.
                            RX retargetInterval = !(order.get_A() is BK) ? RT.QT.QQ.PP.QO.B : RT.QT.QQ.PP.QO.A;
                            if (this.retargetTimer.cwe(deltaTime, retargetInterval))
                            {
                                this.N();
                            }
                            if (order.get_A() != null)
                            {
                                EK enemy = order.get_A() as EK;
                                // When chasing an enemy unit that has its own waypoint, the unit
                                // replans through T() if the check between the two squared
                                // distances passes.
                                if (enemy != null && enemy.CurrentWaypoint != null && (int)enemy.CurrentWaypoint.get_A() != HY.A(50328))
                                {
                                    TX enemyToGoal = TX.I(((ID)order).get_A(), enemy.CurrentWaypoint.get_A());
                                    RX enemyDistanceSquared = enemyToGoal.F();
                                    RX ownDistanceSquared = TX.I(enemy.CurrentWaypoint.get_A(), TX.B(((L)this.Body).get_J())).F();
                                    if (RX.E(enemyDistanceSquared, ownDistanceSquared))
                                    {
                                        this.T();
                                    }
                                }
                                // Following the object's current position keeps the unit on a
                                // moving target without rebuilding the order.
                                if (order.get_A().get_C() != null)
                                {
                                    destination = TX.B(((L)order.get_A().get_C()).get_J());
                                }
                            }
                        }
                        TX toDestination = TX.I(destination, TX.B(((L)this.Body).get_J()));
                        RX distance = toDestination.E();
                        // slowdown stays at the constant unless this body kind approaches an
                        // order. Then a WX.D of OP.B based on approach against brakeZone reduces
                        // it inside the brake zone.
                        RX slowdown = RX.B(HY.A(50332));
                        if ((int)this.Body.get_J() == HY.A(50336) && order != null)
                        {
                            RX approach = WX.A(RX.B(HY.A(50340)), RX.D(distance, ((ID)order).get_A()));
                            RX brakeZone = RX.A(RT.QT.QQ.PP.OP.A, this.MoveSpeed);
                            if (RX.E(approach, brakeZone))
                            {
                                slowdown = WX.D(RX.B(HY.A(50344)), RT.QT.QQ.PP.OP.B, RX.D(RX.B(HY.A(50348)), RX.B(RX.B(RX.A(approach, approach), brakeZone), brakeZone)));
                            }
                        }
                        // One step's travel comes from the step time, moveSpeed and slowdown.
                        RX stepLength = RX.A(RX.A(deltaTime, this.moveSpeed), slowdown);
                        // If the step is longer than the remaining distance, toDestination is
                        // scaled down to the step length so the unit goes no further than that.
                        if (RX.E(stepLength, distance))
                        {
                            toDestination = TX.H(toDestination, RX.B(stepLength, distance));
                        }
                        // damping is WX.B of a constant and PP.K × deltaTime. The share of
                        // pushVelocity moved this step is subtracted, so pushes fade over several
                        // steps.
                        RX damping = WX.B(RX.B(HY.cpa(50352)), RX.A(RT.QT.QQ.PP.K, deltaTime));
                        TX push = TX.H(this.pushVelocity, damping);
                        this.pushVelocity = TX.I(this.pushVelocity, push);
                        UX before = ((L)this.Body).get_J();
                        TX movement = TX.J(toDestination, push);
                        // Movement includes the push, and Move may turn it into an arc around an
                        // obstacle, so the facing below uses the body's actual motion rather than
                        // the intended one.
                        this.Move(movement, HY.A(50356) != 0, HY.A(50360) != 0);
                        UX moved = UX.R(((L)this.Body).get_J(), before);
                        TX remainingOffset = TX.I(destination, TX.B(((L)this.Body).get_J()));
                        RX remainingDistance = WX.A(RX.B(HY.cpa(50364)), RX.D(remainingOffset.E(), this.currentWaypoint.get_A()));
                        // waypointDistance enters the result only when it passes the check.
                        // Otherwise remainingPath becomes a fixed constant.
                        this.remainingPath = !RX.F(this.waypointDistance, RX.B(HY.A(50368))) ? RX.B(HY.cpa(50376)) : RX.D(RX.B(HY.cpa(50372)), RX.B(remainingDistance, this.waypointDistance));
                        // Close to the goal, a step interval of PP.PO.OO.B is requested so arrival
                        // is handled with that interval.
                        if (RX.C(remainingDistance, RT.QT.QQ.PP.PO.S))
                        {
                            this.RequestStepInterval(RT.QT.QQ.PP.PO.OO.B);
                        }
                        // Facing mixes the unit direction of actual motion, scaled by how much of
                        // the intended movement happened, with the unit direction to the goal
                        // scaled by a constant. A blocked unit therefore turns mostly toward its
                        // goal.
                        TX toGoal = TX.I(destination, TX.B(((L)this.Body).get_J()));
                        toGoal.czn();
                        TX facing = TX.B(moved);
                        RX movedLength = moved.E();
                        facing.czn();
                        facing = TX.H(facing, RX.B(movedLength, movement.E()));
                        facing = TX.J(facing, TX.H(toGoal, RX.B(HY.cpa(50380))));
                        // The turn rate grows with movedLength, limited through WX.B, so a unit
                        // standing still turns at the base rate.
                        RX turnRate = RX.A(RX.B(HY.cpa(50384)), WX.B(RX.B(HY.cpa(50388)), RX.A(movedLength, RX.B(HY.A(50392)))));
                        this.TurnTowards(facing, turnRate);
                        break;
                    }
                case ZU.C:
                    {
                        // Pushes are damped the same way as when walking, so crowds can shove an
                        // attacking unit.
                        RX damping = WX.B(RX.B(HY.cpa(50396)), RX.A(RT.QT.QQ.PP.K, deltaTime));
                        TX push = TX.H(this.pushVelocity, damping);
                        this.pushVelocity = TX.I(this.pushVelocity, push);
                        this.Move(push, HY.A(50400) != 0, HY.A(50404) != 0);
                        // cwb starts a new cycle. StartAttack picks the attack kind and all timing
                        // for the cycle before the timer advances.
                        if (this.attackTimer.cwb())
                        {
                            this.StartAttack();
                        }
                        this.attackTimer.C(deltaTime, this.attackDuration);
                        // Each hit time fires once, because Strike raises hitsDealt and the checks
                        // require exactly 0 and then the constant.
                        if (this.hitsDealt == 0 && RX.D(this.attackTimer.get_A(), this.firstHitTime))
                        {
                            this.Strike();
                        }
                        // The second hit time comes from ItemManager.C for attackKind, scaled by
                        // attackSpeedScale.
                        if (this.hitsDealt == HY.A(50408) && RX.D(this.attackTimer.get_A(), this.secondHitTime))
                        {
                            this.Strike();
                        }
                        // The next action is chosen only at the end of a cycle, in this order:
                        // retreat, provoker, drop target, building, unit.
                        if (this.attackTimer.B())
                        {
                            BK structure = !(this.target is V) ? null : (this.target as V).get_J();
                            EK enemy = !(this.target is YB) ? null : (this.target as YB).get_J();
                            // Retreating wins over everything else, even with a living target in
                            // reach.
                            if (this.ShouldRetreat())
                            {
                                this.R();
                                this.SnapHeading();
                                this.ResetStuckCheck();
                            }
                            else if (this.Provoker != null)
                            {
                                this.AttackWarrior(this.Provoker);
                            }
                            else if (this.target == null || (RX.A(this.Spells.A((ESpell)HY.A(50412)), RX.B(HY.A(50416))) && this.bom.TargetingManager.cur(NH.A(((W)this.Body).get_J())) && !this.target.get_J()))
                            {
                                // With no target, or with the spell value and TargetingManager.cur
                                // both passing while the target's flag is clear, a new target is
                                // chosen.
                                this.T();
                            }
                            else if (structure != null)
                            {
                                // The limit for continuing to attack the building depends on its
                                // get_C kind. The RT.NK.A result passing that limit, or the
                                // building being avoidedBuilding, drops it.
                                RX reachLimit = (int)structure.get_C() != HY.A(50420) ? this.bom.ItemManager.I(this.Body.get_J()) : RX.B(HY.A(50424));
                                // An avoided building is dropped here even when it is in reach.
                                if (RX.C(RT.NK.A(GY.A(38211)), reachLimit) || (object)structure.get_C() == (object)this.avoidedBuilding)
                                {
                                    this.T();
                                }
                                else
                                {
                                    this.attackTimer.set_A(ST.bwu);
                                    RX reach = RX.C(RX.A(((W)this.Body).get_J(), RT.QT.QQ.PP.T), ((W)structure.get_C()).get_J());
                                    // The reach test uses PP.T, the order range formula, while
                                    // Strike's InReach uses PP.R.
                                    bool inReach = RX.C(this.DistanceTo(this.target), reach);
                                    // Out of reach, the unit orders a new approach to the same
                                    // building and appends the retreat leg behind it.
                                    if (!inReach)
                                    {
                                        this.G(structure.get_C());
                                        this.S();
                                    }
                                    // N runs after every continued attack and can switch to a
                                    // closer enemy unit.
                                    this.N();
                                }
                            }
                            else if (enemy != null)
                            {
                                this.attackTimer.set_A(ST.bwu);
                                RX reach = RX.C(RX.A(((W)this.Body).get_J(), RT.QT.QQ.PP.T), ((W)enemy.Body).get_J());
                                bool inReach = RX.C(this.DistanceTo(this.target), reach);
                                if (!inReach)
                                {
                                    this.AttackWarrior(enemy.Body);
                                    this.S();
                                }
                                this.N();
                            }
                            else
                            {
                                this.T();
                            }
                            // Every end of a cycle asks for the step interval PP.PO.OO.B.
                            this.RequestStepInterval(RT.QT.QQ.PP.PO.OO.B);
                        }
                        break;
                    }
                case ZU.E:
                    {
                        RX damping = WX.B(RX.B(HY.cpa(50428)), RX.A(RT.QT.QQ.PP.K, deltaTime));
                        TX push = TX.H(this.pushVelocity, damping);
                        this.pushVelocity = TX.I(this.pushVelocity, push);
                        this.Move(push, HY.A(50432) != 0, HY.A(50436) != 0);
                        // The fade and death timers run on the step time, with periods PP.C and
                        // PP.D.
                        this.fadeTimer.C(deltaTime, RT.QT.QQ.PP.C);
                        this.deathTimer.C(deltaTime, RT.QT.QQ.PP.D);
                        // When the death timer completes, the state changes to a constant and
                        // bor.C removes the body.
                        if (this.deathTimer.B())
                        {
                            this.state = (ZU)HY.A(50440);
                            this.bor.C(this.Body);
                        }
                        // deathTime is elapsed time from the timer fraction and PP.D. The loot and
                        // vanish checks compare it with spans built from PP.D, PP.E and PP.G.
                        RX deathTime = RX.A(this.deathTimer.get_B(), RT.QT.QQ.PP.D);
                        // Loot drops once per death, because CarriesLoot is cleared at the end of
                        // this block.
                        if (this.CarriesLoot && RX.E(deathTime, RX.D(RT.QT.QQ.PP.D, RT.QT.QQ.PP.E)))
                        {
                            string animationName = string.Concat(GY.A(38272), this.deathAnimationIndex);
                            UJ loot = ((CK)this).get_C().ItemManager.A(this.Body);
                            loot.set_C(RX.B(HY.A(50444)));
                            UX dropPosition = ((L)this.Body).get_J();
                            this.bon.get_I().animation.Play(animationName);
                            this.bon.get_I().animation.Sample();
                            // The death animation is played and sampled at once so the bone
                            // positions are current. A bone chosen by constant index gives the
                            // drop position, and RT.PK.A then adjusts it.
                            Transform[] bones = this.bon.get_I().GetComponentsInChildren<Transform>();
                            if (bones != null)
                            {
                                // The drop point starts from that bone's world position instead of
                                // the body's position.
                                dropPosition = UX.A(bones[HY.A(50448)].position);
                                RT.PK.A(ref dropPosition);
                            }
                            F droppedItem = this.boq.World.get_A().A(dropPosition, loot, this);
                            if (droppedItem != null)
                            {
                                // The chest type used for the throw distance depends on the body's
                                // side. BK.C gives the distance when that chest exists.
                                ELevelObj chestType = (ELevelObj)((int)((W)this.Body).get_J() != HY.A(50452) ? HY.A(50460) : HY.A(50456));
                                RX throwDistance = RX.B(HY.cpa(50464));
                                V chest = this.boq.World.get_A().cpr(chestType);
                                if (chest != null)
                                {
                                    throwDistance = BK.C(chest, loot);
                                }
                                RX flightTime = RX.C(droppedItem.get_B(), throwDistance);
                                // Moves the death timer back by the item's flight time relative to
                                // PP.D, so the corpse stays until the item has landed.
                                this.deathTimer.set_A(WX.A(this.deathTimer.get_A(), RX.D(RX.B(HY.cpa(50468)), RX.B(flightTime, RT.QT.QQ.PP.D))));
                            }
                            // Clearing the flag stops a second drop in later steps.
                            this.CarriesLoot = HY.A(50472) != 0;
                        }
                        // With a retreat building and no vanishing, the death timer is clamped to
                        // the vanish point, so the corpse stays until E() starts the vanish.
                        if (this.Vanishing || this.RetreatBuilding == null)
                        {
                            if (RX.E(deathTime, RT.QT.QQ.PP.G))
                            {
                                if (!this.Vanishing)
                                {
                                    this.vanishing = HY.A(50476) != 0;
                                    this.bom.BattleGUI.get_A().ctr();
                                }
                                // depth is built from PP.H and the time past PP.G, and only the
                                // third position component changes.
                                RX depth = RX.A(RX.B(RT.QT.QQ.PP.H), RX.D(RX.B(HY.cpa(50480)), RX.B(deathTime, RT.QT.QQ.PP.G)));
                                ((L)this.Body).set_J(new UX(((L)this.Body).get_J().ckd, ((L)this.Body).get_J().cke, depth));
                            }
                        }
                        else
                        {
                            // WX.B against the point built from PP.G over PP.D holds the timer at
                            // the vanish threshold that the other branch checks.
                            this.deathTimer.set_A(WX.B(this.deathTimer.get_A(), RX.D(RX.B(HY.cpa(50484)), RX.B(RT.QT.QQ.PP.G, RT.QT.QQ.PP.D))));
                        }
                        break;
                    }
                case ZU.F:
                    // ZU.F only advances the fade.
                    this.fadeTimer.C(deltaTime, RT.QT.QQ.PP.C);
                    break;
            }
            // Burning continues outside the two excluded states, with damage based on maximum
            // health per PP.O period.
            if (RX.F(this.burnAmount, RX.B(HY.A(50488))) && (int)this.state != HY.A(50492) && (int)this.state != HY.A(50496))
            {
                this.burnTickTimer = RX.C(this.burnTickTimer, deltaTime);
                // Subtracting PP.O instead of resetting to zero keeps the tick rhythm when a step
                // overshoots a tick.
                if (RX.D(this.burnTickTimer, RT.QT.QQ.PP.O))
                {
                    // Units not on the player's side credit burn damage to
                    // DamageDoneByPlayerBuildings.
                    RX burnDamage = RX.A(this.burnAmount, ((W)this.Body).get_L());
                    if (((W)this.Body).get_J() != this.bom.Game.SharedState.Side)
                    {
                        this.bom.Game.SharedState.DamageDoneByPlayerBuildings += burnDamage.czj();
                    }
                    this.B(((L)this.bon).get_J(), burnDamage);
                    this.recentlyDamaged = HY.A(50500) != 0;
                    // burnAmount drops by WX.B of PP.M and its current value after each tick.
                    this.burnTickTimer = RX.D(this.burnTickTimer, RT.QT.QQ.PP.O);
                    this.burnAmount = RX.D(this.burnAmount, WX.B(RT.QT.QQ.PP.M, this.burnAmount));
                    // Once the burn fails the check against a constant, speed is recomputed
                    // without the burn penalty and bor.A is told about the body.
                    if (RX.A(this.burnAmount, RX.B(HY.cpa(50504))))
                    {
                        this.cvi();
                        this.bor.A(this.Body);
                    }
                }
            }
            // Effects and spells run at the end of every step, after the state branch has changed
            // health or state.
            this.UpdateEffects(deltaTime);
            this.spells.A(deltaTime);
        }

        protected void HitBuilding(BK structure)
        {
            // Damage starts from RollDamage combined with baseDamage. The heavy-attack factor and
            // body-kind factors come next, OP.E only against some building kinds.
            RX damage = RX.B(this.RollDamage(), RX.B(this.baseDamage));
            if (this.heavyAttack)
            {
                damage = RX.A(damage, RT.QT.QQ.PP.KP.B);
            }
            if ((int)this.Body.get_J() == HY.A(50508) || (int)this.Body.get_J() == HY.A(50512))
            {
                damage = RX.A(damage, RT.QT.QQ.PP.OP.D);
            }
            if ((int)this.Body.get_J() == HY.A(50516) || (int)this.Body.get_J() == HY.A(50520))
            {
                if ((int)structure.get_C().get_J() == HY.A(50524) || (int)structure.get_C().get_J() == HY.A(50528))
                {
                    damage = RX.A(damage, RT.QT.QQ.PP.OP.E);
                }
            }
            (this.currentWaypoint as MC).get_A().B(((L)this.Body).get_J(), damage);
            // The damage goes to the object of the current MC order, not to the structure
            // argument, so currentWaypoint must be an MC whenever this runs.
            RX totalDamage = damage;
            EEnchantment enchantment = structure.get_C();
            // totalDamage is the experience and statistics figure. Enchantments change it with
            // ItemManager factors, but the damage already dealt stays the same.
            if ((int)enchantment == 0)
            {
                totalDamage = RX.A(totalDamage, ((DK)this).get_C().SharedState.ItemManager.A((EEnchantment)HY.A(50536), RT.QT.QQ.AQ.ZP.A));
            }
            else if ((int)enchantment == HY.A(50532))
            {
                // This enchantment drains: drained is applied to this unit through B, and an
                // achievement advances when this unit's health then fails the check.
                RX drained = RX.A(totalDamage, ((DK)this).get_C().SharedState.ItemManager.A((EEnchantment)HY.A(50540), RT.QT.QQ.AQ.ZP.L));
                this.recentlyDamaged = HY.A(50544) != 0;
                this.B(((L)this.target).get_J(), drained);
                if (RX.C(((W)this.Body).get_K(), RX.B(HY.A(50548))))
                {
                    Achievement achievement = this.bom.Game.SharedState.Achievements.A((EChaosAchievementType)HY.A(50552));
                    achievement.set_B(achievement.get_B() + HY.A(50556));
                }
                totalDamage = RX.A(totalDamage, RT.QT.QQ.AQ.ZP.M);
            }
            // Splash applies only to heavy attacks by two body kinds. Its total is added for
            // statistics and experience.
            RX splashDamage = RX.B(HY.A(50560));
            if ((int)this.Body.get_J() == HY.A(50564) || (int)this.Body.get_J() == HY.A(50568))
            {
                if (this.heavyAttack)
                {
                    RX splash = RX.A(damage, RT.QT.QQ.PP.OP.C);
                    splashDamage = this.SplashDamage(null, splash);
                }
            }
            // The player's own warriors record the building damage plus splash as player damage.
            if (((W)this.Body).get_J() == ((DK)this).get_C().SharedState.Side)
            {
                ((DK)this).get_C().SharedState.DamageDoneByPlayerWarriors += RX.C(totalDamage, splashDamage).czj();
            }
            // Experience is the damage total scaled by damageFactor and converted by WX.C, so a
            // higher factor also raises experience per hit.
            this.AddExperience(WX.C(RX.B(RX.C(totalDamage, splashDamage), this.damageFactor)));
            this.TriggerOnHitSpell();
            // When the building kind, an empty list, the state of structure.get_C and both health
            // checks all pass, the structure is handed to bor.cso with this body and the unit
            // leaves play.
            if ((int)structure.get_C().get_J() == HY.A(50572) && structure.get_C().get_A().Count == 0 && (int)structure.get_C() == HY.A(50576) && RX.F(this.target.get_K(), RX.B(HY.A(50580))) && RX.F(((W)this.Body).get_K(), RX.B(HY.A(50584))))
            {
                structure.get_C().get_B().ctf();
                structure.get_C().get_B().set_A(RX.B(((W)this.Body).get_K(), ((W)this.Body).get_L()));
                this.Target = null;
                this.bor.cso(structure.get_C(), this.Body);
                if ((int)this.boq.SharedState.Side == HY.A(50588))
                {
                    this.bom.BattleStatistics.Q += HY.A(50592);
                    if (this.bom.BattleStatistics.Q >= HY.A(50596))
                    {
                        Achievement achievement = this.bom.Game.SharedState.Achievements.A((EChaosAchievementType)HY.A(50600));
                        achievement.set_B(achievement.get_B() + HY.A(50604));
                    }
                }
                // It leaves with the same state change, spells.B() and bor.C sequence that
                // NextWaypoint uses at the retreat building.
                this.state = (ZU)HY.A(50608);
                this.spells.B();
                this.bor.C(this.Body);
            }
        }

        protected bool InReach(W other)
        {
            // A null target never counts as in reach. Strike then falls back to the nearest enemy.
            if (other == null)
            {
                return HY.A(50612) != 0;
            }
            // Reach uses PP.R and the other object's get_J, so it can differ from the PP.T range
            // that orders are built with.
            RX reach = RX.C(RX.A(((W)this.Body).get_J(), RT.QT.QQ.PP.R), other.get_J());
            bool inReach = RX.C(this.DistanceTo(other), reach);
            return inReach;
        }

        protected void HitWarrior(EK enemy)
        {
            // Damage is recorded for the player's statistics before splash is added. The
            // experience below includes splash.
            RX damage = RX.B(this.RollDamage(), RX.B(this.baseDamage));
            if (this.heavyAttack)
            {
                damage = RX.A(damage, RT.QT.QQ.PP.KP.B);
            }
            if (((W)this.Body).get_J() == ((DK)this).get_C().SharedState.Side)
            {
                ((DK)this).get_C().SharedState.DamageDoneByPlayerWarriors += damage.czj();
            }
            // Enemies are marked as recently damaged only when this body's kind is neither 0 nor
            // the constant.
            if ((int)this.Body.get_J() != 0 && (int)this.Body.get_J() != HY.A(50620))
            {
                enemy.RecentlyDamaged = HY.A(50624) != 0;
            }
            // The Provoker setter can redirect the enemy at this unit at once.
            enemy.B(((L)this.Body).get_J(), damage);
            enemy.Provoker = this.Body;
            if (RX.C(((W)enemy.Body).get_K(), RX.B(HY.A(50628))))
            {
                this.kills += HY.A(50632);
            }
            // Splash spares the primary target by passing it as excluded, so it is not damaged
            // twice.
            if ((int)this.Body.get_J() == HY.A(50636) || (int)this.Body.get_J() == HY.A(50640))
            {
                if (this.heavyAttack)
                {
                    RX splash = RX.A(damage, RT.QT.QQ.PP.OP.C);
                    damage = RX.C(damage, this.SplashDamage(enemy, splash));
                }
            }
            // The on-hit spell fires once per hit, whether or not splash happened.
            this.AddExperience(WX.C(RX.B(damage, this.damageFactor)));
            this.TriggerOnHitSpell();
        }

        protected void UpdateEffects(RX deltaTime)
        {
            // The burn visual comes from burnAmount through WX.czv. The flicker runs only while
            // that value passes the check.
            this.Body.set_M(WX.czv(this.burnAmount));
            if (RX.F(this.Body.get_M(), RX.B(HY.cpa(50644))))
            {
                this.burnFlickerTimer.cwe(deltaTime, RT.QT.QQ.PP.P);
                this.Body.set_L(WX.E(RX.A(this.burnFlickerTimer.get_A(), WX.ckk)));
            }
            // States are offset by a constant: case 0 turns toward the target, and cases 2 and 3
            // update the body's get_K from get_A while health fails the check.
            switch ((int)this.state - HY.A(50648))
            {
                case 0:
                    this.UpdateTurning(deltaTime);
                    break;
                case 2:
                case 3:
                    if (RX.C(((W)this.Body).get_K(), RX.B(HY.cpa(50652))))
                    {
                        this.Body.set_K(this.Body.get_A());
                    }
                    break;
            }
            // Stat refresh runs through here, so it happens once per step and on frames without a
            // step.
            this.RefreshStats(deltaTime);
        }

        protected void UpdateTurning(RX deltaTime)
        {
            if (this.target == null)
            {
                return;
            }
            // The timer returns how many turn ticks have passed. Each tick turns by a fixed rate,
            // so slow frames catch up instead of skipping turns.
            int ticks = this.turnTimer.A(deltaTime, RT.QT.QQ.LN.E);
            // Counts down by one constant while comparing with another.
            while (ticks > HY.A(50664))
            {
                ticks -= HY.A(50660);
                this.C(((L)this.target).get_J(), RX.B(HY.cpa(50656)));
            }
        }

        public void P(RX deltaTime)
        {
            if (this.experienceBar != null)
            {
                // The bar's fill is experience over the next-level threshold, both converted with
                // RX.B.
                this.experienceBar.get_B().set_G(RX.B(RX.B(((CK)this).get_C()), RX.B(base.get_D())));
                this.experienceBar.A(deltaTime);
            }
        }

        public void N()
        {
            TX ownPosition = TX.B(((L)this.Body).get_J());
            ESide enemySide = NH.A(((W)this.Body).get_J());
            // The search radius starts from the distance to the current target plus PP.Z, bounded
            // through WX.B with PP.W. With no target, DistanceTo's fallback goes through the same
            // bound.
            RX searchRadius = WX.B(RX.C(this.DistanceTo(this.target), RT.QT.QQ.PP.Z), RT.QT.QQ.PP.W);
            // Whether the current target is kept depends on this spell and on the target's get_J
            // flag, both checked below.
            bool keepsTarget = RX.F(this.Spells.A((ESpell)HY.A(50668)), RX.B(HY.cpa(50672)));
            if (this.target != null)
            {
                // A target that is kept, or is the provoker, is only given up after enough stuck
                // checks. The radius then widens to the full distance between the two bodies plus
                // both radii.
                if ((!keepsTarget && this.target.get_J()) || (object)this.target == (object)this.Provoker)
                {
                    // Retreating and non-retreating units use different stuck limits, as in Step.
                    int limit = !this.ShouldRetreat() ? HY.A(50680) : HY.A(50676);
                    if (this.stuckCount < limit)
                    {
                        return;
                    }
                    this.stuckCount = HY.A(50684);
                    searchRadius = RX.C(RX.C(this.target.get_J(), ((W)this.Body).get_J()), UX.R(((L)this.target).get_J(), ((L)this.Body).get_J()).E());
                }
            }
            RX searchRadiusSquared = RX.A(searchRadius, searchRadius);
            RX bestScore = searchRadiusSquared;
            YB best = null;
            // acceptAny makes the first reachable enemy win regardless of score. After that, only
            // smaller gaps replace it.
            bool acceptAny = HY.A(50688) != 0;
            foreach (YB warrior in this.boq.World.get_A().A(enemySide))
            {
                // Candidates must pass the health check, have their get_K flag set, and have get_L
                // below bvg.
                if (RX.F(((W)warrior).get_K(), RX.B(HY.A(50692))) && warrior.get_K() && ((W)warrior).get_L() < RT.QT.QQ.PP.bvg)
                {
                    ID order = warrior.get_J().CurrentWaypoint;
                    if (order != null)
                    {
                        bool reachable = HY.A(50696) != 0;
                        // For orders of this kind the enemy counts only inside the search radius.
                        // Otherwise it counts when the check between its distance to its goal and
                        // this unit's distance to that goal passes.
                        if ((int)order.get_A() == HY.A(50700))
                        {
                            UX offset = UX.R(((L)warrior).get_J(), ((L)this.Body).get_J());
                            RX distanceSquared = offset.F();
                            if (RX.E(distanceSquared, searchRadiusSquared))
                            {
                                reachable = HY.A(50704) != 0;
                            }
                        }
                        else
                        {
                            // The two squared distances are measured to the enemy's own order
                            // goal, not to this unit.
                            RX warriorToGoal = TX.I(TX.B(((L)warrior).get_J()), order.get_A()).F();
                            RX selfToGoal = TX.I(ownPosition, order.get_A()).F();
                            if (RX.F(warriorToGoal, selfToGoal))
                            {
                                reachable = HY.A(50708) != 0;
                            }
                        }
                        if (reachable)
                        {
                            RX gap = RX.D(RX.D(UX.R(((L)warrior).get_J(), ((L)this.Body).get_J()).E(), ((W)warrior).get_J()), ((W)this.Body).get_J());
                            // The score is the gap between surfaces: center distance minus both
                            // get_J values.
                            if (RX.E(gap, bestScore) || acceptAny)
                            {
                                bestScore = gap;
                                best = warrior;
                                // After the first pick, this branch only replaces the best on a
                                // smaller gap.
                                acceptAny = HY.A(50712) != 0;
                            }
                        }
                        else if (acceptAny && (int)order.get_A() == HY.A(50716) && warrior.get_J().Target is V)
                        {
                            // While nothing reachable is found yet, enemies targeting buildings
                            // are scored by their own distance to their goal.
                            RX gap = TX.I(order.get_A(), TX.B(((L)warrior).get_J())).E();
                            if (RX.E(gap, bestScore))
                            {
                                bestScore = gap;
                                best = warrior;
                            }
                        }
                    }
                }
            }
            // A pick replaces the route with an attack order and appends the retreat leg.
            if (best != null)
            {
                this.AttackWarrior(best);
                this.S();
            }
        }

        private void NextWaypoint()
        {
            // Arriving on an attack order switches to the attack state with the attack timer
            // reset, without taking anything from the queues.
            if (this.currentWaypoint != null && (int)this.currentWaypoint.get_A() == HY.A(50720) && (int)this.state != HY.A(50724))
            {
                this.attackTimer.set_A(ST.bwu);
                this.state = (ZU)HY.A(50728);
                this.RequestStepInterval(RT.QT.QQ.PP.PO.OO.B);
            }
            else if (this.detours.Count > HY.A(50732))
            {
                // Detours come first. The previous leg end, or the body's position when none
                // exists, becomes the start of the new leg.
                this.followingDetour = HY.A(50736) != 0;
                this.state = (ZU)HY.A(50740);
                this.remainingPath = RX.B(HY.cpa(50744));
                if (this.currentWaypoint != null)
                {
                    this.previousWaypoint = this.currentWaypoint;
                }
                else
                {
                    this.previousWaypoint = new ID(TX.B(((L)this.Body).get_J()), RX.B(HY.cpa(50748)));
                }
                // Here waypointDistance is the leg length less the waypoint's value with no WX.A
                // bound, unlike in F(ID).
                this.currentWaypoint = this.detours.Dequeue();
                TX leg = TX.I(this.previousWaypoint.get_A(), this.currentWaypoint.get_A());
                this.waypointDistance = RX.D(leg.E(), this.currentWaypoint.get_A());
            }
            else if (this.waypoints.Count > HY.A(50752))
            {
                // The main route continues once no detours are left, and followingDetour is set
                // from a constant.
                this.followingDetour = HY.A(50756) != 0;
                this.state = (ZU)HY.A(50760);
                this.remainingPath = RX.B(HY.cpa(50764));
                if (this.currentWaypoint != null)
                {
                    this.previousWaypoint = this.currentWaypoint;
                }
                else
                {
                    this.previousWaypoint = new ID(TX.B(((L)this.Body).get_J()), RX.B(HY.cpa(50768)));
                }
                this.currentWaypoint = this.waypoints.Dequeue();
                TX leg = TX.I(this.previousWaypoint.get_A(), this.currentWaypoint.get_A());
                this.waypointDistance = RX.D(leg.E(), this.currentWaypoint.get_A());
            }
            else
            {
                // The route is finished. previousWaypoint keeps the last leg and currentWaypoint
                // becomes null.
                this.followingDetour = HY.A(50772) != 0;
                this.previousWaypoint = this.CurrentWaypoint;
                this.currentWaypoint = null;
                // Within range of the retreat building, computed as in R(), the unit leaves play.
                // Otherwise T() plans a new target and route.
                if (this.RetreatBuilding != null && RX.E(UX.R(((L)this.RetreatBuilding).get_J(), ((L)this.Body).get_J()).E(), RX.C(((W)this.RetreatBuilding).get_J(), RX.A(((W)this.Body).get_J(), RT.QT.QQ.PP.T))))
                {
                    this.state = (ZU)HY.A(50776);
                    this.spells.B();
                    this.bor.C(this.Body);
                }
                else
                {
                    // T can leave the unit with a fresh route through D, S and N, or only a leg to
                    // the retreat building through R.
                    this.T();
                }
            }
            // Target and animation follow the new leg only when bon.get_K() passes. Attack orders
            // take their target from the MC order's get_C.
            if (RX.F(this.bon.get_K(), RX.B(HY.cpa(50780))))
            {
                if (this.CurrentWaypoint != null && (int)this.CurrentWaypoint.get_A() == HY.A(50784))
                {
                    this.Target = (this.CurrentWaypoint as MC).get_A().get_C();
                    this.bon.get_I().animation.CrossFade(GY.A(23856));
                }
                else
                {
                    this.Target = null;
                    this.bon.get_I().animation.CrossFade(GY.A(23938));
                }
            }
        }

        protected RX RollDamage()
        {
            // The roll from bom.cyt places the result between the ItemManager minimum and maximum.
            // The body's get_M is applied last.
            RX roll = this.bom.cyt(((W)this.Body).get_J());
            RX minDamage = ((DK)this).get_C().SharedState.ItemManager.B(this.Body.get_J());
            RX maxDamage = ((DK)this).get_C().SharedState.ItemManager.C(this.Body.get_J());
            // Both HitBuilding and HitWarrior start from this value, so changes to it shift every
            // hit.
            RX damage = RX.A(RX.C(minDamage, RX.A(RX.D(maxDamage, minDamage), roll)), ((W)this.Body).get_M());
            return damage;
        }

        public void P()
        {
            if (this.experienceBar == null)
            {
                // The bar is created once and reused by later calls. Q() releases it.
                this.experienceBar = new YF(this.bom, ((DK)this).get_C().World, ((CK)this).get_C());
            }
            // cui is called twice here, and Q() calls D twice, so the two calls should stay
            // paired.
            this.experienceBar.get_B().cui();
            this.experienceBar.get_B().cui();
            this.experienceBar.A(RX.B(HY.cpa(50788)));
        }

        public void Q()
        {
            if (this.experienceBar != null)
            {
                this.experienceBar.get_B().D();
                this.experienceBar.get_B().D();
                this.experienceBar = null;
            }
        }

        protected RX ComputeFalloff(bool heavy, RX value)
        {
            // The base factor is PP.I, or PP.J for heavy. It is then combined with value relative
            // to the body's get_J.
            RX factor = RT.QT.QQ.PP.I;
            if (heavy)
            {
                factor = RT.QT.QQ.PP.J;
            }
            // When the result passes the check against a constant, it goes through WX.A.
            factor = RX.A(factor, RX.B(value, this.Body.get_J()));
            if (RX.F(factor, RX.B(HY.cpa(50792))))
            {
                factor = WX.A(factor);
            }
            return factor;
        }

        protected RX LerpTurnRate(RX amount)
        {
            RX rate = WX.D(RT.QT.QQ.PP.JB, RT.QT.QQ.PP.KB, amount);
            return rate;
        }

        public bool cvj()
        {
            // Fails the health check, has the body flag set or is vanishing: the result is a
            // constant. Otherwise it depends on whether the state matches a constant.
            if (!RX.C(((W)this.Body).get_K(), RX.B(HY.cpa(50796))) || this.Body.get_J() || this.vanishing)
            {
                return HY.A(50808) != 0;
            }
            // The state test becomes 1 or 0 and is compared with a constant, so the constant
            // decides which outcome is true.
            return ((int)this.state == HY.A(50800) ? 1 : 0) == HY.A(50804);
        }

        public void R()
        {
            if (this.RetreatBuilding == null)
            {
                return;
            }
            // The radius uses the same formula as the attack orders, so the unit stops at the
            // building's edge rather than its center.
            RX radius = RX.C(((W)this.RetreatBuilding).get_J(), RX.A(((W)this.Body).get_J(), RT.QT.QQ.PP.T));
            UX position = ((L)this.RetreatBuilding).get_J();
            TX destination = new TX(position.ckd, ((L)this.RetreatBuilding).get_J().cke);
            // F(ID) replaces the whole route with the retreat leg, unlike S(), which only appends
            // it.
            this.F(new ID(destination, radius));
        }

        public void S()
        {
            if (this.RetreatBuilding == null)
            {
                return;
            }
            // Same destination and radius as R(). I() and F(V) recognize this leg by its position.
            RX radius = RX.C(((W)this.RetreatBuilding).get_J(), RX.A(((W)this.Body).get_J(), RT.QT.QQ.PP.T));
            UX position = ((L)this.RetreatBuilding).get_J();
            TX destination = new TX(position.ckd, ((L)this.RetreatBuilding).get_J().cke);
            // E(ID) starts the leg at once if the unit is idle and otherwise adds it after the
            // current orders.
            this.E(new ID(destination, radius));
        }

        public void D(W newTarget)
        {
            if (newTarget is V)
            {
                // Buildings get a building order. Every other object is cast to YB, so a non-YB
                // reaches AttackWarrior as null and is dereferenced there.
                this.G(newTarget as V);
            }
            else
            {
                this.G(newTarget as YB);
            }
        }

        public void G(V building)
        {
            this.AttackBuilding(building);
        }

        public void G(YB warrior)
        {
            this.AttackWarrior(warrior);
        }

        public void T()
        {
            // The spell value decides whether bom.E avoids targets that involve combat.
            bool avoidCombat = RX.A(this.Spells.A((ESpell)HY.A(51060)), RX.B(HY.A(51064)));
            // The next target comes from the unit's position and side with the remembered
            // avoidedBuilding, so a building that blocked the unit is not picked again.
            W next = this.bom.E(((L)this.Body).get_J(), ((W)this.Body).get_J(), this.avoidedBuilding, avoidCombat);
            if (next == null)
            {
                // With nothing to attack, the unit heads straight to its retreat building, or
                // keeps its route if there is none.
                this.R();
                return;
            }
            // Attack order, retreat leg, then N, in that order: N may replace the attack order
            // with a closer enemy, and it also appends the retreat leg.
            this.D(next);
            this.S();
            this.N();
        }
    }
}
