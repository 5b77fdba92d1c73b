/*
 * Runs one unit's battle behaviour for the Warrior it wraps. A(deltaTime) advances the simulation
 * in fixed-length Step calls and blends Warrior's position and angle between the last two step
 * results. Step branches on State (bkp): it walks toward the current destination biy, runs the
 * attack cycle through StartAttack and DealHit, or advances DeathTimer and DecayTimer, and it also
 * applies burning and periodic stat refreshes. Destinations come from PickNextTarget,
 * AcquireTarget, GoTo, the SetPath helpers and ReturnToBuilding, and all of them end in
 * SetDestination or in the queues bjd and bje, which NextDestination drains with bje first.
 * Incoming damage arrives through B(source, damage), which applies defence and knockback and, at
 * the health floor, the death rewards and sounds.
 */
using System;
using System.Collections.Generic;
using PS;
using UnityEngine;
using PO = PS.OS.RP.PO;
using FP = PS.OS.RP.GP.FP;
using ZO = PS.OS.RP.AP.ZO;
using ZP = PS.OS.AQ.ZP;

namespace A
{
	public sealed partial class LJ : JJ
	{
		/// <summary>
		/// Every field gets its starting value before ResetState and UpdateStats run. UpdateStats
		/// reads Spells (blc), Warrior and the factor fields bjr and bjs, and UpdateDimensions
		/// reads CurrentDestination and Target, so Warrior must be assigned before those two calls.
		/// </summary>
		public LJ(Game game, Battle battle, XB warrior, QG owner)
		{
			bjc = YV.cex(43617);
			bjd = new Queue<HD>();
			bje = new Queue<HD>();
			bji = new QS();
			bjj = new QS();
			bjk = new QS();
			bjl = new QS();
			bjm = Vector2.zero;
			bjn = new QS();
			bjo = YV.cex(43621);
			bjp = YV.cex(43625);
			bjq = YV.cex(43629);
			bjr = YV.cex(43633);
			bjs = YV.cex(43637);
			bjt = PO.OB;
			bjz = YV.A(43641);
			bkb = YV.A(43645);
			bke = new QS();
			bkh = YV.A(43649) != 0;
			bki = Vector3.zero;
			bkj = new QS();
			bkn = new QS();
			bko = YV.A(43653) != 0;
			bkr = YV.A(43657) != 0;
			bks = Vector3.zero;
			bkt = Vector3.zero;
			// bkw is the step length used by the step being simulated, and bkx is the length
			// requested for the next one. LimitInterpolationStep can only lower bkx, and A
			// restores it to PO.PN.ON.C once bkz has run for PO.PN.ON.D.
			bkw = PO.PN.ON.C;
			bkx = PO.PN.ON.C;
			// bky holds the blend between the last two simulated positions; its A is the Lerp
			// factor in A. bkz times how long a lowered bkx stays in force.
			bky = new QS(YV.cex(43661));
			bkz = new QS(YV.cex(43665));
			bla = Color.white;
			blc = new RI(this);
			biv = game;
			base.C = battle;
			Warrior = warrior;
			base.C = owner;
			ResetState();
			UpdateStats();
		}
		
		public QS DeathTimer
		{
			get
			{
				return bji;
			}
		}
		
		public QS DecayTimer
		{
			get
			{
				return bjj;
			}
		}

		public Vector2 Knockback
		{
			get
			{
				return bjm;
			}
			set
			{
				bjm = value;
			}
		}
		
		public QS AttackTimer
		{
			get
			{
				return bjn;
			}
			set
			{
				bjn = value;
			}
		}
		
		public float AttackSpeedFactor
		{
			get
			{
				return bjo;
			}
			set
			{
				bjo = value;
			}
		}

		public float AttackSpeed
		{
			get
			{
				return bjp;
			}
		}

		public float MoveSpeedFactor
		{
			get
			{
				return bjq;
			}
			set
			{
				bjq = value;
			}
		}

		public float HealthFactor
		{
			get
			{
				return bjr;
			}
			set
			{
				bjr = value;
			}
		}

		public float DamageFactor
		{
			get
			{
				return bjs;
			}
			set
			{
				bjs = value;
			}
		}

		public float BonusFactor
		{
			get
			{
				return bjt;
			}
			set
			{
				bjt = value;
			}
		}
		
		public int AttackHitCount
		{
			get
			{
				return bjx;
			}
			set
			{
				bjx = value;
			}
		}

		public bool IsHomeless
		{
			get
			{
				return bka;
			}
			set
			{
				bka = value;
			}
		}
		
		public float BurnAmount
		{
			get
			{
				return bkd;
			}
			set
			{
				bkd = value;
			}
		}

		public float BurnTickTimer
		{
			get
			{
				return bkf;
			}
			set
			{
				bkf = value;
			}
		}
		
		public int Kills
		{
			get
			{
				return bkg;
			}
			set
			{
				bkg = value;
			}
		}
		
		public bool CanDropItem
		{
			get
			{
				return bkh;
			}
			set
			{
				bkh = value;
			}
		}
		
		public W IgnoredBuilding
		{
			get
			{
				return bkl;
			}
			set
			{
				bkl = value;
			}
		}

		public XB ForcedTarget
		{
			get
			{
				return bkm;
			}
			set
			{
				bkm = value;
				// A new forced target re-paths at once only when State equals the value from
				// YV.A(42033) and the unit is not already targeting it. In other states it is
				// picked up when the attack cycle in Step ends and calls
				// SetPathToWarrior(ForcedTarget). Setting null never re-paths, because of the null
				// check.
				if (bkm != null && bkp == (WT)YV.A(42033) && (object)bjf != (object)bkm)
				{
					SetPathToWarrior(bkm);
				}
			}
		}
		
		public XB Warrior
		{
			get
			{
				return bis as XB;
			}
			set
			{
				bis = value;
			}
		}

		public bool SpecialHit
		{
			get
			{
				return bko;
			}
			set
			{
				bko = value;
			}
		}

		public HD CurrentDestination
		{
			get
			{
				return biy;
			}
		}

		public WT State
		{
			get
			{
				return bkp;
			}
			set
			{
				bkp = value;
			}
		}
		
		public Z Target
		{
			get
			{
				return bjf;
			}
			set
			{
				// Each change adjusts the B field of the object being dropped and of the one being
				// taken. Other methods assign Target rather than bjf so that the adjustment is
				// applied on every change.
				if (bjf != null)
				{
					bjf.B -= YV.A(42037);
				}
				bjf = value;
				if (bjf != null)
				{
					bjf.B += YV.A(42045);
				}
			}
		}
		
		public bool IsFading
		{
			get
			{
				return bkq;
			}
		}
		
		protected void LimitInterpolationStep(float step)
		{
			// Because of Mathf.Min, repeated calls keep the smallest requested step: calls with
			// 0.05 and then 0.1 leave 0.05. bky.A is reset so the blend starts over, and the
			// lowered value takes effect when A copies bkx into bkw before the next Step.
			bkx = Mathf.Min(bkx, step);
			bky.A = YV.cex(42049);
		}

		/// <summary>
		/// Copies the current position and angle into the end points of the blend in A. After a
		/// jump such as a hit or a re-route, the unit is therefore not drawn back toward a stale
		/// position.
		/// </summary>
		protected void SnapInterpolation()
		{
			bkt = ((M)Warrior).B;
			bkv = ((M)Warrior).E;
			bky.A = YV.cex(42053);
		}
		
		/// <summary>
		/// Restarts the stuck check used by Step's movement branch. The timer bkj starts over, bki
		/// becomes the reference position and the counter bkk of slow intervals is reset.
		/// </summary>
		protected void ResetStuckCheck()
		{
			bkj.A = YV.cex(42057);
			bki = ((M)Warrior).B;
			bkk = YV.A(42061);
		}
		
		/// <summary>
		/// Sets bkq so IsFading reports true, and moves DeathTimer forward with Mathf.Max so it
		/// never goes back. Step's WT.E branch caps the same timer with Mathf.Min while the unit is
		/// not fading and still has an AssignedBuilding.
		/// </summary>
		public void StartFading()
		{
			bkq = YV.A(42073) != 0;
			bji.A = Mathf.Max(bji.A, YV.cex(42077) - PO.G / PO.D);
			bir.BattleGUI.A.E();
		}

		public float MoveSpeed
		{
			get
			{
				return bjc;
			}
			set
			{
				bjc = value;
			}
		}

		public W AssignedBuilding
		{
			get
			{
				return blb;
			}
			set
			{
				blb = value;
			}
		}

		public RI Spells
		{
			get
			{
				return blc;
			}
		}
        
		/// <summary>
		/// Each call builds a new Spell bound to this object and to the world's A, then hands it to
		/// blc through A.
		/// </summary>
		public void AddSpell(ESpell type)
		{
			Spell spell = new Spell(biv.World.A, this, type);
			blc.A(spell);
		}

		/// <summary>
		/// Restores the per-life state: burn, State, the three timers, knockback, hit count, the
		/// home and drop flags, fading, and the attack and size factors.
		/// </summary>
		public void ResetState()
		{
			BurnAmount = YV.cex(42081);
			BurnTickTimer = YV.cex(42085);
			State = (WT)YV.A(42089);
			AttackTimer.A = YV.cex(42093);
			DeathTimer.A = YV.cex(42097);
			DecayTimer.A = YV.cex(42101);
			Knockback = Vector2.zero;
			AttackHitCount = YV.A(42105);
			IsHomeless = YV.A(42109) != 0;
			CanDropItem = YV.A(42113) != 0;
			bkq = YV.A(42117) != 0;
			bjo = YV.cex(42121);
			// With null, the ForcedTarget setter does not re-path, so clearing it here has no side
			// effect on the route.
			ForcedTarget = null;
			// bkr is checked first in A. When it is set, A copies the current position and angle
			// into both blend ends before stepping, then clears it.
			bkr = YV.A(42125) != 0;
			bjq = YV.cex(42129);
		}

		/// <summary>
		/// Detours to destination and then resumes the current plan. bje is emptied first so that
		/// the detour is the only priority entry.
		/// </summary>
		protected void InterruptWithDestination(HD destination)
		{
			bje.Clear();
			// When a leg is active and bjg is not set, biy is put back into bjd ahead of the
			// entries dequeued from it, and the detour goes into bje. NextDestination is then
			// called with biy cleared. Because it takes from bje before bjd, the detour runs first
			// and the interrupted leg is walked again afterwards.
			if (biy != null && !bjg)
			{
				List<HD> saved = new List<HD>(bjd.Count + YV.A(42133));
				saved.Add(biy);
				while (bjd.Count > YV.A(42137))
				{
					saved.Add(bjd.Dequeue());
				}
				bjd.Clear();
				foreach (HD item in saved)
				{
					bjd.Enqueue(item);
				}
				bje.Enqueue(destination);
				biy = null;
				NextDestination();
			}
			else
			if (biy != null)
			{
				// With bjg set, the current leg is kept and the detour waits in bje until that leg
				// ends. When biy is null, neither branch runs and the destination is not stored.
				bje.Enqueue(destination);
			}
		}

		/// <summary>
		/// Follows the same steps as InterruptWithDestination except that bje is not cleared.
		/// Priority entries already waiting stay ahead of this one in first-in, first-out order.
		/// </summary>
		protected void InsertDestination(HD destination)
		{
			if (biy != null && !bjg)
			{
				List<HD> saved = new List<HD>(bjd.Count + YV.A(42141));
				saved.Add(biy);
				while (bjd.Count > YV.A(42145))
				{
					saved.Add(bjd.Dequeue());
				}
				bjd.Clear();
				foreach (HD item in saved)
				{
					bjd.Enqueue(item);
				}
				bje.Enqueue(destination);
				biy = null;
				NextDestination();
			}
			else
			if (biy != null)
			{
				bje.Enqueue(destination);
			}
		}

		/// <summary>
		/// With no active leg, SetDestination starts this destination at once and clears both
		/// queues. Otherwise it is appended to bjd, which NextDestination reads only after bje is
		/// empty.
		/// </summary>
		protected void QueueDestination(HD destination)
		{
			if (biy == null)
			{
				SetDestination(destination);
			}
			else
			{
				bjd.Enqueue(destination);
			}
		}
	
		/// <summary>
		/// The arrival radius is the target's B plus this unit's B scaled by PO.T. UpdateDimensions
		/// rebuilds CurrentDestination.A with the same sum when sizes change, so the arrival
		/// distance keeps matching.
		/// </summary>
		protected void SetPathToBuilding(W building)
		{
			float radius = ((Z)building).B + ((Z)Warrior).B * PO.T;
			SetDestination(new LC(building.B, ((M)building).B, radius));
		}
		
		protected void SetPathToWarrior(XB warrior)
		{
			float radius = ((Z)warrior).B + ((Z)Warrior).B * PO.T;
			SetDestination(new LC(warrior.B, ((M)warrior).B, radius));
		}

		/// <summary>
		/// Replaces the whole plan. Both queues are cleared before the new destination is applied,
		/// so anything queued earlier is dropped.
		/// </summary>
		protected void SetDestination(HD destination)
		{
			bjd.Clear();
			bje.Clear();
			switch (bkp)
			{
				case WT.A:
				// If the unit already stands exactly on the destination point, only biy and bja
				// are set and State does not change, so no walking leg starts.
				if (destination.A != new Vector2(((M)Warrior).B.x, ((M)Warrior).B.y))
				{
					bkp = (WT)YV.A(42149);
					bja = YV.cex(42153);
					biz = new HD(new Vector2(((M)Warrior).B.x, ((M)Warrior).B.y), YV.cex(42157));
					biy = destination;
					Vector2 path = biz.A - biy.A;
					// bjb is the leg length from the start biz to the destination, minus its
					// radius, floored by Mathf.Max. Step's movement branch divides the remaining
					// distance by bjb to update bja. For example, a leg 10 long with radius 2
					// gives bjb 8, so 4 left means half the leg remains.
					bjb = Mathf.Max(YV.cex(42161), path.magnitude - biy.A);
				}
				else
				{
					bja = YV.cex(42165);
					biy = destination;
				}
				break;
				// In these two states a new leg always starts from the current position, even when
				// the unit is already at the destination. In any other State biy is left
				// unchanged, and only Target and the animation below are updated.
				case WT.B:
				case WT.C:
				bkp = (WT)YV.A(42169);
				bja = YV.cex(42173);
				biz = new HD(new Vector2(((M)Warrior).B.x, ((M)Warrior).B.y), YV.cex(42177));
				biy = destination;
				Vector2 newPath = biz.A - biy.A;
				bjb = Mathf.Max(YV.cex(42181), newPath.magnitude - biy.A);
				break;
			}
			// Target follows the destination. When the destination's A, as an int, matches the
			// value from YV.A(42185), the destination is an LC and Target becomes the object it
			// wraps; otherwise Target is cleared through the setter.
			if (destination != null && (int)destination.A == YV.A(42185))
			{
				Target = (destination as LC).A.C;
			}
			else
			{
				Target = null;
			}
			if (bis.C > YV.cex(42189))
			{
				bis.A.animation.CrossFade(XV.A(13031));
			}
		}

		/// <summary>
		/// Turns a blocked move into a slide along the obstacle's rim. result enters as the start
		/// of the move and wanted as the point the collision pass left. freeLength, the part of
		/// offset that was not achieved, is treated as arc length and converted to an angle around
		/// center, and the side of the obstacle the offset points past sets the direction.
		/// </summary>
		protected void SlideAround(ref Vector2 result, Vector2 wanted, Vector2 offset, Vector2 goal, float ownRadius, Vector2 center, float radius)
		{
			Vector2 centerToGoal = goal - center;
			// If the goal is at least as far from the obstacle's center as from the resolved
			// point, the resolved point is accepted unchanged and no rotation happens.
			if (centerToGoal.sqrMagnitude >= (goal - wanted).sqrMagnitude)
			{
				result = wanted;
				return;
			}
			float distance = ownRadius + radius + YV.cex(42233);
			float offsetLength = offset.magnitude;
			// For example, an offset of length 1.0 whose resolved end lies 0.4 from the start
			// leaves a freeLength of 0.6 to spend as arc.
			float blockedLength = (wanted - result).magnitude;
			float freeLength = offsetLength - blockedLength;
			Vector2 toCenter = center - result;
			Vector2 side = new Vector2(toCenter.y, -toCenter.x);
			float sideDot = Vector2.Dot(offset, side);
			// The sign of the dot product between offset and the perpendicular of the
			// start-to-center vector picks the rotation direction. The unit therefore slides
			// around the side it was already heading toward.
			bool clockwise = (!(sideDot >= YV.cex(42237)) ? 1 : 0) == YV.A(42241);
			float circle = distance * YV.cex(42245);
			// Dividing the arc length by circle gives a fraction of a full circle, which the
			// constant turns into an angle. A larger combined radius in distance therefore yields
			// a smaller angle for the same freeLength.
			float angle = freeLength / circle * YV.cex(42249) * (!clockwise ? YV.cex(42257) : YV.cex(42253));
			Vector2 fromCenter = wanted - center;
			Quaternion rotation = Quaternion.AngleAxis(angle, new Vector3(YV.cex(42261), YV.cex(42265), YV.cex(42269)));
			Vector3 rotated = rotation * new Vector3(fromCenter.x, fromCenter.y, YV.cex(42273));
			Vector2 slid = new Vector2(center.x + rotated.x, center.y + rotated.y);
			result = slid;
		}

		/// <summary>
		/// Tests Warrior against every object the grid returns near its current position and counts
		/// each one that C reports; obstacle ends as the last such object. Warrior's C flag is
		/// overridden for the query and restored afterwards, so its value outside this method is
		/// unchanged. position is passed to C by reference and may come back altered.
		/// </summary>
		protected void ResolveCollisions<T>(NI<T> grid, ref Vector2 position, ref int hits, ref Z obstacle) where T : Z
		{
			bool wasSolid = ((Z)Warrior).C;
			((Z)Warrior).C = YV.A(42277) != 0;
			foreach (Z other in grid.A(((M)Warrior).B))
			{
				if (C(ref position, other))
				{
					hits = hits + YV.A(42281);
					obstacle = other;
				}
			}
			((Z)Warrior).C = wasSolid;
		}

		/// <summary>
		/// Moves Warrior by offset in the ground plane and keeps its z. The end point goes through
		/// each enabled collision pass. When the hit count equals the value from YV.A(42289), the
		/// move is redone as a slide around that obstacle toward biy's point.
		/// </summary>
		protected void MoveBy(Vector2 offset, bool avoidWarriors, bool avoidBuildings)
		{
			int hits = YV.A(42285);
			Z obstacle = null;
			Vector3 current = ((M)Warrior).B;
			Vector2 start = new Vector2(current.x, ((M)Warrior).B.y);
			Vector2 end = start + offset;
			if (avoidWarriors)
			{
				ResolveCollisions<XB>(biw.A.A.A, ref end, ref hits, ref obstacle);
			}
			if (avoidBuildings)
			{
				ResolveCollisions<W>(biw.A.A.A, ref end, ref hits, ref obstacle);
			}
			if (hits == YV.A(42289))
			{
				Vector2 wanted = end;
				end = start;
				Vector3 obstaclePosition = ((M)obstacle).B;
				Vector2 center = new Vector2(obstaclePosition.x, ((M)obstacle).B.y);
				float radius = obstacle.B;
				SlideAround(ref end, wanted, offset, biy.A, ((Z)Warrior).B, center, radius);
			}
			((M)Warrior).B = new Vector3(end.x, end.y, ((M)Warrior).B.z);
		}

		/// <summary>
		/// Rotates the Warrior's angle E by the fraction amount of the way toward direction; a zero
		/// vector leaves the angle as it is. The difference is wrapped by a single add or subtract
		/// when it falls outside the bounds, then scaled: a difference of 40 with amount 0.25 turns
		/// the unit by 10.
		/// </summary>
		protected void TurnTowardsDirection(Vector2 direction, float amount)
		{
			if (direction.x != YV.cex(42293) || direction.y != YV.cex(42297))
			{
				float angle = (TJ.cku(direction) + YV.cex(42301)) * YV.cex(42305);
				float delta = angle - ((M)Warrior).E;
				if (delta < YV.cex(42309))
				{
					delta += YV.cex(42313);
				}
				else
				if (delta > YV.cex(42317))
				{
					delta -= YV.cex(42321);
				}
				XB warrior = Warrior;
				((M)warrior).E = ((M)warrior).E + delta * amount;
			}
		}

		public void OnBuildingRemoved(W building)
		{
			// When the removed building is the current target, the code either just clears Target
			// or picks a new target, depending on State compared with the value from YV.A(42325).
			if (Target == building)
			{
				if (State == (WT)YV.A(42325))
				{
					Target = null;
				}
				else
				{
					PickNextTarget();
				}
			}
			// The unit loses its home: AssignedBuilding is cleared and IsHomeless is set from YV.
			// While CanDropItem holds, C.chw is called with Warrior.B.
			if (AssignedBuilding == building)
			{
				AssignedBuilding = null;
				IsHomeless = YV.A(42329) != 0;
				if (CanDropItem)
				{
					((KJ)this).C.chw(Warrior.B);
				}
				// biy is null while the unit rests at home. An exact match with the building's
				// position means the unit was walking home, so it gets a new target instead.
				if (biy != null && biy.A.x == ((M)building).B.x)
				{
					if (biy.A.y == ((M)building).B.y)
					{
						PickNextTarget();
					}
				}
			}
		}

		public void OnWarriorRemoved(XB warrior)
		{
			// The comparison goes through the LJ reached via XB.B. ForcedTarget is cleared first,
			// even when the current target is something else.
			LJ targetSoul = Target as XB == null ? null : (Target as XB).B;
			if (ForcedTarget == warrior)
			{
				ForcedTarget = null;
			}
			if (targetSoul == null)
			{
				return;
			}
			if (targetSoul == warrior.B)
			{
				if (State == (WT)YV.A(42333))
				{
					Target = null;
				}
				else
				{
					PickNextTarget();
				}
			}
		}

		public void TurnTowardsPoint(Vector3 point, float amount)
		{
			Vector2 direction = new Vector2(point.x - ((M)Warrior).B.x, point.y - ((M)Warrior).B.y);
			TurnTowardsDirection(direction, amount);
		}

		/// <summary>
		/// Begins one attack cycle: resets the hit counter bjx, chooses the attack kind bjy and the
		/// bkc flag, then derives the timings from items. The bkc variant is used when the spell
		/// count from Spells.A exceeds the threshold or SJ.A is at most PO.KO.A. Otherwise SJ.A
		/// compared with PO.RB chooses bjy.
		/// </summary>
		protected void StartAttack()
		{
			bjx = YV.A(42337);
			if (Spells.A((ESpell)YV.A(42341)) > YV.cex(42345) || SJ.A <= PO.KO.A)
			{
				bkc = YV.A(42349) != 0;
				bjy = (ZS)YV.A(42353);
			}
			else
			{
				bkc = YV.A(42357) != 0;
				bjy = (ZS)(!(SJ.A <= PO.RB) ? YV.A(42365) : YV.A(42361));
			}
			float healthFactor = Mathf.Lerp(PO.KO.D, PO.KO.C, ((Z)Warrior).C / ((Z)Warrior).D);
			float balance = bir.cms(((Z)Warrior).B, Warrior.B);
			float balanceFactor = Mathf.Lerp(PO.HB, PO.IB, balance);
			// bjp combines health, balance and AttackSpeedFactor (bjo), and every timing below is
			// divided by it. A bjp of 2 halves them, so an item time of 1.2 becomes 0.6. bjz is a
			// divisor that HitBuilding and HitWarrior apply to rolled damage.
			bjp = healthFactor * balanceFactor * bjo;
			bjz = bir.ItemManager.cil(Warrior.B, bjy);
			bjw = bir.ItemManager.C(Warrior.B, bjy) / bjp;
			string animation;
			if (bkc)
			{
				bju = bir.ItemManager.G(Warrior.B) / bjp;
				bjv = bir.ItemManager.H(Warrior.B) / bjp;
				animation = XV.A(13092);
			}
			else
			{
				bju = bir.ItemManager.A(Warrior.B, bjy) / bjp;
				bjv = bir.ItemManager.B(Warrior.B, bjy) / bjp;
				animation = bjy != 0 ? XV.A(13065) : XV.A(13038);
			}
			// Calling Rewind before Play restarts the clip even when the same animation is already
			// running, so it stays aligned with the new timer.
			bis.A.animation.Rewind();
			bis.A.animation.Play(animation);
			((KJ)this).C.A(Warrior);
		}

		/// <summary>
		/// Returns the centre-to-centre distance in the ground plane, or the constant from YV when
		/// there is no target. AcquireTarget adds PO.Z to this value to bound its search.
		/// </summary>
		protected float DistanceToTarget()
		{
			float distance = YV.cex(42369);
			if (bjf != null)
			{
				Vector3 position = ((M)Warrior).B;
				distance = (new Vector2(position.x, ((M)Warrior).B.y) - new Vector2(((M)bjf).B.x, ((M)bjf).B.y)).magnitude;
			}
			return distance;
		}

		/// <summary>
		/// Returns the edge-to-edge gap: the centre distance minus both radii and a margin from YV.
		/// </summary>
		protected float GapToTarget()
		{
			float gap = YV.cex(42373);
			if (bjf != null)
			{
				Vector3 position = ((M)Warrior).B;
				gap = (new Vector2(position.x, ((M)Warrior).B.y) - new Vector2(((M)bjf).B.x, ((M)bjf).B.y)).magnitude - ((Z)Warrior).B - bjf.B - YV.cex(42377);
			}
			return gap;
		}

		/// <summary>
		/// A homeless unit returns the fixed value from YV. Otherwise the health ratio is compared
		/// with the side-specific threshold from bir.G; for example, 30 health of 100 gives 0.3.
		/// </summary>
		protected bool ShouldRetreat()
		{
			if (bka)
			{
				return YV.A(42381) != 0;
			}
			float healthRatio = ((Z)Warrior).C / ((Z)Warrior).D;
			float threshold = bir.G(((Z)Warrior).B);
			return (!(healthRatio <= threshold) ? 1 : 0) == YV.A(42385);
		}

		/// <summary>
		/// Move speed is the item base speed multiplied by factors for health, burning, level,
		/// balance and spells. spellBonus is added after the product, so those factors do not scale
		/// it.
		/// </summary>
		public void UpdateMoveSpeed()
		{
			float healthFactor = Mathf.Lerp(PO.CB, YV.cex(42389), ((Z)Warrior).C / ((Z)Warrior).D);
			float spellBonus = blc.A((ESpell)YV.A(42393));
			float balance = bir.cms(((Z)Warrior).B, Warrior.B);
			float balanceFactor = Mathf.Lerp(PO.FB, PO.GB, balance);
			// levelFactor applies PO.SN.G once per level above the offset. With a hypothetical
			// base of 1.1, two levels above the offset give 1.21.
			float levelFactor = Mathf.Pow(PO.SN.G, (float)(base.E - YV.A(42397)));
			// Burn is BurnAmount as a fraction of PO.L, clamped to 0..1 and shaped by the power
			// PO.Q. The result sets the lerp point toward PO.N.
			float burn = Mathf.Pow(Mathf.Clamp01(BurnAmount / PO.L), PO.Q);
			float burnFactor = Mathf.Lerp(YV.cex(42401), PO.N, burn);
			float spellFactor = YV.cex(42405);
			if (Spells.A((ESpell)YV.A(42409)) > YV.cex(42413))
			{
				spellFactor = FP.H;
			}
			else
			if (Spells.A((ESpell)YV.A(42417)) > YV.cex(42421))
			{
				spellFactor = FP.M;
			}
			// This check is not chained to the two above, so when it holds, FP.S replaces
			// whichever factor they chose.
			if (Spells.A((ESpell)YV.A(42425)) > YV.cex(42429))
			{
				spellFactor = FP.S;
			}
			MoveSpeed = bir.ItemManager.D(Warrior.B) * healthFactor * burnFactor * levelFactor * balanceFactor * spellFactor + spellBonus;
		}

		/// <summary>
		/// Recomputes size from level, balance, MoveSpeedFactor (bjq) and spells. The three writes
		/// must stay in order, because the second and third each multiply by the first. The third
		/// is the Z-cast B that the reach, gap and arrival checks use as this unit's radius.
		/// </summary>
		public void UpdateDimensions()
		{
			int levelIndex = YG.B(base.E);
			float scaleFactor = YV.cex(42433);
			float radiusFactor = YV.cex(42437);
			float balance = bir.cms(((Z)Warrior).B, Warrior.B);
			float balanceFactor = Mathf.Lerp(PO.LB, PO.MB, Mathf.Pow(balance, PO.NB)) * bjq;
			if (Spells.A((ESpell)YV.A(42441)) > YV.cex(42445))
			{
				scaleFactor = FP.D;
				radiusFactor = FP.G;
			}
			else
			if (Spells.A((ESpell)YV.A(42449)) > YV.cex(42453))
			{
				scaleFactor = FP.O;
				radiusFactor = FP.R;
			}
			((M)Warrior).B = YG.L(Warrior.B) * Mathf.Pow(PO.SN.F, (float)(levelIndex - YV.A(42457))) * scaleFactor * balanceFactor;
			Warrior.B = YG.F(Warrior.B) * ((M)Warrior).B * radiusFactor;
			((Z)Warrior).B = YG.K(Warrior.B) * ((M)Warrior).B;
			// The active leg's radius is rebuilt from the new size. For a target it uses the same
			// sum the SetPath helpers use. For the assigned building it does so only when the
			// destination point is exactly the building's position, which is where
			// ReturnToBuilding places it.
			if (CurrentDestination != null)
			{
				if (Target != null)
				{
					CurrentDestination.A = Target.B + ((Z)Warrior).B * PO.T;
				}
				else
				if (AssignedBuilding != null)
				{
					Vector2 destination = CurrentDestination.A;
					if (destination.x == ((M)AssignedBuilding).B.x)
					{
						if (CurrentDestination.A.y == ((M)AssignedBuilding).B.y)
						{
							CurrentDestination.A = ((Z)AssignedBuilding).B + ((Z)Warrior).B * PO.T;
						}
					}
				}
			}
		}

		/// <summary>
		/// Recomputes stats for the current level. base.D becomes the experience threshold that
		/// AddExperience and the experience bar use, and Warrior's D the denominator of every
		/// health ratio. F becomes the damage multiplier and AttackSpeedFactor the bjo read by
		/// StartAttack; move speed, size and the level texture follow.
		/// </summary>
		public void UpdateStats()
		{
			int levelIndex = YG.B(base.E);
			float damageBonus = YV.cex(42461);
			float attackSpeedBonus = YV.cex(42465);
			if (Spells.A((ESpell)YV.A(42469)) > YV.cex(42473))
			{
				damageBonus = FP.E;
				attackSpeedBonus = FP.I;
			}
			else
			if (Spells.A((ESpell)YV.A(42477)) > YV.cex(42481))
			{
				damageBonus = FP.K;
				attackSpeedBonus = FP.N;
			}
			// Unlike the first pair, this spell multiplies onto whichever bonus was already
			// chosen, so it stacks with either one.
			if (Spells.A((ESpell)YV.A(42485)) > YV.cex(42489))
			{
				damageBonus = damageBonus * FP.P;
				attackSpeedBonus = attackSpeedBonus * FP.T;
			}
			base.D = YG.cih(Warrior.B, levelIndex - YV.A(42493));
			((Z)Warrior).D = ((KJ)this).C.SharedState.ItemManager.A(Warrior.B, levelIndex - YV.A(42497)) * bjr;
			((Z)Warrior).F = Mathf.Pow(PO.SN.A, (float)(levelIndex - YV.A(42501))) * damageBonus * bjs;
			AttackSpeedFactor = Mathf.Pow(PO.SN.B, (float)(levelIndex - YV.A(42505))) * attackSpeedBonus;
			UpdateMoveSpeed();
			UpdateDimensions();
			((KJ)this).C.A(Warrior);
			ApplyLevelTexture(Warrior, base.E);
		}

		/// <summary>
		/// level minus the offset indexes a per-type table, and it must be a valid index or C#
		/// throws IndexOutOfRangeException. Types without a case keep the starting value. When the
		/// final value equals the one from YV.A(42725), the texture is left unchanged.
		/// </summary>
		public void ApplyLevelTexture(XB warrior, int level)
		{
			ET texture = (ET)YV.A(42509);
			int index = level - YV.A(42513);
			switch (warrior.B)
			{
				case EWarrior.Mercenary:
				ET[] mercenaryTextures = new ET[YV.A(42517)];
				mercenaryTextures[YV.A(42521)] = (ET)YV.A(42525);
				mercenaryTextures[YV.A(42529)] = (ET)YV.A(42533);
				mercenaryTextures[YV.A(42537)] = (ET)YV.A(42541);
				texture = mercenaryTextures[index];
				break;
				case EWarrior.Knight:
				ET[] knightTextures = new ET[YV.A(42545)];
				knightTextures[YV.A(42549)] = (ET)YV.A(42553);
				knightTextures[YV.A(42557)] = (ET)YV.A(42561);
				knightTextures[YV.A(42565)] = (ET)YV.A(42569);
				knightTextures[YV.A(42573)] = (ET)YV.A(42577);
				texture = knightTextures[index];
				break;
				case EWarrior.Paladin:
				ET[] paladinTextures = new ET[YV.A(42581)];
				paladinTextures[YV.A(42585)] = (ET)YV.A(42589);
				paladinTextures[YV.A(42593)] = (ET)YV.A(42597);
				paladinTextures[YV.A(42601)] = (ET)YV.A(42605);
				paladinTextures[YV.A(42609)] = (ET)YV.A(42613);
				texture = paladinTextures[index];
				break;
				case EWarrior.Goblin:
				ET[] goblinTextures = new ET[YV.A(42617)];
				goblinTextures[YV.A(42621)] = (ET)YV.A(42625);
				goblinTextures[YV.A(42629)] = (ET)YV.A(42633);
				goblinTextures[YV.A(42637)] = (ET)YV.A(42641);
				goblinTextures[YV.A(42645)] = (ET)YV.A(42649);
				texture = goblinTextures[index];
				break;
				case EWarrior.Orc:
				ET[] orcTextures = new ET[YV.A(42653)];
				orcTextures[YV.A(42657)] = (ET)YV.A(42661);
				orcTextures[YV.A(42665)] = (ET)YV.A(42669);
				orcTextures[YV.A(42673)] = (ET)YV.A(42677);
				orcTextures[YV.A(42681)] = (ET)YV.A(42685);
				texture = orcTextures[index];
				break;
				case EWarrior.Mutant:
				ET[] mutantTextures = new ET[YV.A(42689)];
				mutantTextures[YV.A(42693)] = (ET)YV.A(42697);
				mutantTextures[YV.A(42701)] = (ET)YV.A(42705);
				mutantTextures[YV.A(42709)] = (ET)YV.A(42713);
				mutantTextures[YV.A(42717)] = (ET)YV.A(42721);
				texture = mutantTextures[index];
				break;
			}
			if ((int)texture != YV.A(42725))
			{
				Texture2D image = bir.m_texAllWarriorTextures[(int)texture];
				warrior.B(image);
			}
		}

		/// <summary>
		/// Raises the level and keeps the health ratio across the new maximum. At 50 of 100 before
		/// and a new maximum of 120, health becomes 60, and the gained 10 is added to the side
		/// total returned by biw.A.
		/// </summary>
		protected void LevelUp()
		{
			base.E = base.E + YV.A(42729);
			float oldHealth = ((Z)Warrior).C;
			float healthRatio = ((Z)Warrior).C / ((Z)Warrior).D;
			UpdateStats();
			((Z)Warrior).C = ((Z)Warrior).D * healthRatio;
			float gained = ((Z)Warrior).C - oldHealth;
			biw.A(((Z)Warrior).B).B += gained;
			if (((Z)Warrior).B == ((KJ)this).C.SharedState.Side)
			{
				bir.E((PU)YV.A(42733), YV.A(42737));
				// Reaching PO.boy, the level at which AddExperience stops, is counted in
				// BattleStatistics. When bir.E() holds, it also feeds the tutorial counter, which
				// records this unit once the counter reaches its threshold.
				if (base.E == PO.boy)
				{
					((JJ)this).C.BattleStatistics.A += YV.A(42741);
					if (bir.E())
					{
						bir.LeveledWarriorsForTutorial += YV.A(42745);
						if (bir.LeveledWarriorsForTutorial >= YV.A(42749))
						{
							bir.LeveledWarriorSoul = this;
						}
					}
				}
				bir.E((PU)YV.A(42753), YV.A(42757));
				// A floating label is placed above the unit at height E, with text chosen by the
				// level read back through Warrior.B.
				N labels = biv.World.A.cff();
				Vector3 labelPosition = ((M)Warrior).B + new Vector3(YV.cex(42761), ((Z)Warrior).E, YV.cex(42765));
				string text = string.Empty;
				int level = ((JJ)Warrior.B).E;
				if (level == YV.A(42769))
				{
					text = bir.Game.SharedState.Texts.A(XV.A(25819));
				}
				else
				if (level == YV.A(42773))
				{
					text = bir.Game.SharedState.Texts.A(XV.A(25846));
				}
				else
				{
					text = bir.Game.SharedState.Texts.A(XV.A(25873));
				}
				labels.A(labelPosition, text);
			}
		}

		/// <summary>
		/// No experience is gained at PO.boy, or while the unit is homeless without the spell
		/// counted by blc.A.
		/// </summary>
		protected void AddExperience(int amount)
		{
			if ((IsHomeless && blc.A((ESpell)YV.A(42777)) == YV.cex(42781)) || base.E == PO.boy)
			{
				return;
			}
			base.C = base.C + amount;
			// The loop allows several levels from one gain, and LevelUp refreshes base.D through
			// UpdateStats before the next test. At 90 of 100, a gain of 150 makes 240; one level
			// leaves 140, and another follows only if 140 still reaches the new threshold.
			while (base.C >= base.D && base.E < PO.boy)
			{
				base.C = base.C - base.D;
				LevelUp();
			}
			// At the level cap, any leftover experience is overwritten with the value from YV.
			if (base.E == PO.boy)
			{
				base.C = YV.A(42785);
			}
		}

		/// <summary>
		/// Builds a text from the target's x and y between fixed fragments, or returns a fixed text
		/// when there is no target.
		/// </summary>
		protected string DescribeTarget()
		{
			if (bjf != null)
			{
				Vector3 position = ((M)bjf).B;
				object[] parts = new object[YV.A(42789)];
				parts[YV.A(42793)] = XV.A(25904);
				parts[YV.A(42797)] = position.x;
				parts[YV.A(42801)] = XV.A(12277);
				parts[YV.A(42805)] = position.y;
				parts[YV.A(42809)] = XV.A(25929);
				return string.Concat(parts);
			}
			return XV.A(25932);
		}

		protected void ConsumeSpellOnHit()
		{
			if (Spells.A((ESpell)YV.A(42813)) > YV.cex(42817))
			{
				Spells.cjt((ESpell)YV.A(42821));
			}
		}

		/// <summary>
		/// Damages every other live unit of the side from YV that is within reach, except excluded,
		/// and returns the total. Reach is this unit's radius times PO.S plus the other unit's
		/// radius, compared as squares in 3D; three units in range at damage 5 return 15. Each
		/// victim is forced to target this Warrior and marked SpecialHit, and kills are counted in
		/// bkg.
		/// </summary>
		protected float SplashDamage(LJ excluded, float damage)
		{
			float total = YV.cex(42825);
			float range = ((Z)Warrior).B * PO.S;
			// The enumerator is disposed in finally, as a foreach loop would do.
			LinkedList<XB>.Enumerator enumerator = biv.World.A.A((ESide)YV.A(42829)).GetEnumerator();

			try
			{
				while (enumerator.MoveNext())
				{
					XB other = enumerator.Current;
					if (((Z)other).C > YV.cex(42833) && other.B != excluded)
					{
						if ((((M)other).B - ((M)Warrior).B).sqrMagnitude < (range + ((Z)other).B) * (range + ((Z)other).B))
						{
							other.B.B(((M)Warrior).B, damage);
							other.B.ForcedTarget = Warrior;
							other.B.SpecialHit = YV.A(42837) != 0;
							if (((Z)other).C <= YV.cex(42841))
							{
								bkg += YV.A(42845);
							}
							total += damage;
						}
					}
				}
			}
			finally
			{
				((IDisposable)enumerator).Dispose();
			}
			return total;
		}

		/// <summary>
		/// Setting both blend ends to the position keeps A from interpolating from the old place.
		/// </summary>
		public void Teleport(Vector3 position)
		{
			((M)Warrior).B = position;
			bks = position;
			bkt = position;
		}

		/// <summary>
		/// Uses a fixed-step loop: the simulation advances in steps of bky.B times bkw, and
		/// leftover time only advances the blend. With a step of 0.02 and a deltaTime of 0.05, Step
		/// runs twice and 0.01 goes to bky.C, which places the unit partway between the last two
		/// step results.
		/// </summary>
		public override void A(float deltaTime)
		{
			if (bkr)
			{
				bks = ((M)Warrior).B;
				bkt = ((M)Warrior).B;
				bku = Mathf.Repeat(((M)Warrior).E, YV.cex(42849));
				bkv = bku;
				bky.A = YV.cex(42853);
				bkr = YV.A(42857) != 0;
			}
			float step = bky.B * bkw;
			bool stepped = YV.A(42861) != 0;
			float remaining = deltaTime;
			// In each pass the old end becomes the start, any lowered bkx takes effect and Step
			// runs. The new end position and the wrapped angle are then recorded.
			while (step <= remaining)
			{
				bky.A = YV.cex(42865);
				bks = bkt;
				bku = bkv;
				bkw = bkx;
				Step(bkw);
				bkt = ((M)Warrior).B;
				remaining -= step;
				bkv = Mathf.Repeat(((M)Warrior).E, YV.cex(42869));
				step = bky.B * bkw;
				((M)Warrior).B = (bkt + bks) * YV.cex(42873);
				// Before the grid update, the position is set from both blend ends scaled by a
				// constant. The spatial index therefore receives a position derived from the step
				// results.
				biv.World.A.A.A(Warrior);
				stepped = YV.A(42877) != 0;
			}
			bky.C(remaining, bkw);
			// A lowered bkx is held for PO.PN.ON.D of bkz time, then reset to PO.PN.ON.C.
			if (bkx < PO.PN.ON.C && bkz.cle(deltaTime, PO.PN.ON.D))
			{
				bkx = PO.PN.ON.C;
				bkz.A = YV.cex(42881);
			}
			((M)Warrior).B = Vector3.Lerp(bks, bkt, bky.A);
			if (bkp != (WT)YV.A(42885))
			{
				((M)Warrior).E = Mathf.LerpAngle(bku, bkv, bky.A);
			}
			// Step calls UpdateEffects itself, so it runs here only on frames where no Step
			// happened. This keeps the visuals and the periodic refresh going on those frames.
			if (!stepped)
			{
				UpdateEffects(deltaTime);
			}
		}

		/// <summary>
		/// Each time the bkn interval elapses, move speed and size are recomputed and C.A is called
		/// with Warrior. This picks up changes to health, balance and spells between full
		/// UpdateStats calls.
		/// </summary>
		protected void RefreshStatsPeriodically(float deltaTime)
		{
			if (bkn.clc(deltaTime))
			{
				UpdateMoveSpeed();
				UpdateDimensions();
				((KJ)this).C.A(Warrior);
			}
		}

		/// <summary>
		/// Routes the hit by the runtime type of bjf. The counter bjx increases even when neither
		/// cast succeeds, and Step compares bjx to schedule the hits of a cycle.
		/// </summary>
		protected void DealHit()
		{
			W building = bjf as W;
			if (building != null)
			{
				IJ buildingSoul = building.B;
				if (buildingSoul != null)
				{
					HitBuilding(buildingSoul);
				}
			}
			XB warrior = bjf as XB;
			if (warrior != null)
			{
				LJ soul = warrior.B;
				if (soul != null)
				{
					HitWarrior(soul);
				}
			}
			bjx = bjx + YV.A(42889);
		}

		protected void Step(float deltaTime)
		{
			// While Warrior's B flag holds, the unit loses FP.J of its maximum health per unit of
			// step time. A hypothetical 0.1 on 200 over 0.02 is 0.4, applied through B like any
			// other hit, with bko set.
			if (Warrior.B)
			{
				float selfDamage = FP.J * ((Z)Warrior).D * deltaTime;
				bko = YV.A(42893) != 0;
				B(((M)Warrior).B, selfDamage);
			}
			switch (bkp)
			{
				case WT.A:
				break;
				case WT.B:
				// bja is the progress along the leg. Once it reaches the value from YV, the next
				// destination is taken, the stuck check restarts from the current position and the
				// ignored building is forgotten.
				if (bja >= YV.cex(42897))
				{
					NextDestination();
					bkj.A = YV.cex(42901);
					bki = ((M)Warrior).B;
					bkl = null;
				}
				else
				if (bjb <= YV.cex(42905))
				{
					// A leg whose length bjb is at or below the bound sets bja directly, and the
					// first test sees that on the next step.
					bja = YV.cex(42909);
				}
				else
				if ((int)biy.A == YV.A(42913) && ShouldRetreat())
				{
					// Heading for a destination of this kind while ShouldRetreat holds sends the
					// unit home. The blend is snapped and the stuck check is reset for the new
					// leg.
					ReturnToBuilding();
					SnapInterpolation();
					ResetStuckCheck();
				}
				else
				{
					// Every PO.DB, the distance moved since bki is compared with MoveSpeed × PO.DB
					// × PO.EB. With hypothetical values of 2, 1 and 0.5, moving less than 1 unit
					// counts as a slow interval. Enough slow intervals in a row make the unit give
					// up the destination; how many depends on ShouldRetreat.
					if (bkj.cle(deltaTime, PO.DB))
					{
						Vector3 moved = bki - ((M)Warrior).B;
						float movedDistance = moved.magnitude;
						float expectedDistance = MoveSpeed * PO.DB * PO.EB;
						if (movedDistance < expectedDistance)
						{
							bkk = bkk + YV.A(42917);
							int stuckLimit = !ShouldRetreat() ? YV.A(42925) : YV.A(42921);
							if (bkk >= stuckLimit)
							{
								// The building the unit got stuck on is stored in bkl.
								// PickNextTarget passes bkl to bir.E, and the attack branch checks
								// it.
								LC stuckDestination = biy as LC;
								if (stuckDestination != null && stuckDestination.A != null)
								{
									IJ stuckBuilding = stuckDestination.A as IJ;
									bkl = stuckBuilding != null ? stuckBuilding.C : null;
								}
								PickNextTarget();
							}
						}
						else
						{
							bki = ((M)Warrior).B;
							bkk = YV.A(42929);
						}
					}
					Vector2 goal = biy.A;
					LC destination = biy as LC;
					if (destination != null)
					{
						// The AcquireTarget search interval depends on whether the destination
						// wraps an IJ.
						float searchInterval = !(destination.A is IJ) ? PO.QN.B : PO.QN.A;
						if (bjk.cle(deltaTime, searchInterval))
						{
							AcquireTarget();
						}
						if (destination.A != null)
						{
							LJ enemy = destination.A as LJ;
							// When the chased unit's own goal is closer to this unit's destination
							// point than this unit is, a new target is picked instead of
							// following.
							if (enemy != null && enemy.CurrentDestination != null && (int)enemy.CurrentDestination.A != YV.A(42933))
							{
								Vector2 enemyOffset = ((HD)destination).A - enemy.CurrentDestination.A;
								float enemyDistance = enemyOffset.sqrMagnitude;
								float ownDistance = (enemy.CurrentDestination.A - new Vector2(((M)Warrior).B.x, ((M)Warrior).B.y)).sqrMagnitude;
								if (enemyDistance < ownDistance)
								{
									PickNextTarget();
								}
							}
							// The goal tracks the wrapped object's live position rather than the
							// point stored when the leg began.
							if (destination.A.C != null)
							{
								Vector3 targetPosition = ((M)destination.A.C).B;
								goal = new Vector2(targetPosition.x, ((M)destination.A.C).B.y);
							}
						}
					}
					Vector2 move = goal - new Vector2(((M)Warrior).B.x, ((M)Warrior).B.y);
					float moveLength = move.magnitude;
					// The move is capped at deltaTime × MoveSpeed. A goal 3 away, at speed 2 with
					// a step of 0.5, allows 1 unit of movement and scales move by 1/3.
					float maxMove = deltaTime * bjc;
					if (maxMove < moveLength)
					{
						move *= maxMove / moveLength;
					}
					// Each step consumes a share of the knockback: PO.K × deltaTime, capped by a
					// constant. The rest stays in bjm, so a push fades over several steps.
					float knockbackShare = Mathf.Min(YV.cex(42937), PO.K * deltaTime);
					Vector2 knockback = bjm * knockbackShare;
					bjm -= knockback;
					Vector3 before = ((M)Warrior).B;
					Vector2 wanted = move + knockback;
					MoveBy(wanted, YV.A(42941) != 0, YV.A(42945) != 0);
					Vector3 actual = ((M)Warrior).B - before;
					Vector2 toGoal = goal - new Vector2(((M)Warrior).B.x, ((M)Warrior).B.y);
					float remainingDistance = Mathf.Max(YV.cex(42949), toGoal.magnitude - biy.A);
					// Progress is recomputed from the distance left after the move, so pushes and
					// slides count. Near the goal, the interpolation step is shortened.
					bja = YV.cex(42953) - remainingDistance / bjb;
					if (remainingDistance <= PO.PN.Q)
					{
						LimitInterpolationStep(PO.PN.ON.B);
					}
					Vector2 goalDirection = goal - new Vector2(((M)Warrior).B.x, ((M)Warrior).B.y);
					goalDirection.Normalize();
					Vector2 facing = new Vector2(actual.x, actual.y);
					facing.Normalize();
					// Facing blends the actual movement, weighted by how much of the wanted move
					// happened, with the goal direction. The turn amount grows with the distance
					// actually moved, up to a cap, so a blocked unit barely turns.
					facing *= actual.magnitude / wanted.magnitude;
					facing += goalDirection * YV.cex(42957);
					float turn = YV.cex(42961) * Mathf.Min(YV.cex(42965), actual.magnitude * YV.cex(42969));
					TurnTowardsDirection(facing, turn);
				}
				break;
				case WT.C:
				// In the attack branch, knockback still moves the unit. bjn.clb() starts a cycle
				// and the timer runs with duration bju. DealHit fires when bjn.A passes bjv for
				// the first hit and bjw when bjx matches the second-hit count.
				float attackKnockbackShare = Mathf.Min(YV.cex(42973), PO.K * deltaTime);
				Vector2 attackKnockback = bjm * attackKnockbackShare;
				bjm -= attackKnockback;
				MoveBy(attackKnockback, YV.A(42977) != 0, YV.A(42981) != 0);
				if (bjn.clb())
				{
					StartAttack();
				}
				bjn.C(deltaTime, bju);
				if (bjx == 0 && bjn.A >= bjv)
				{
					DealHit();
				}
				if (bjx == YV.A(42985) && bjn.A >= bjw)
				{
					DealHit();
				}
				// When the cycle ends, the next action is chosen in this order: retreat home,
				// chase ForcedTarget, then pick a new target if the current one is gone or fails
				// the targeting check. Otherwise the unit stays on the building or unit and, if it
				// is out of reach, walks back into reach with a return home queued behind that
				// leg.
				if (bjn.B())
				{
					IJ targetBuilding = bjf as W == null ? null : (bjf as W).B;
					LJ targetWarrior = bjf as XB == null ? null : (bjf as XB).B;
					if (ShouldRetreat())
					{
						ReturnToBuilding();
						SnapInterpolation();
						ResetStuckCheck();
					}
					else
					if (ForcedTarget != null)
					{
						SetPathToWarrior(ForcedTarget);
					}
					else
					if (bjf == null || (Spells.A((ESpell)YV.A(42989)) == YV.cex(42993) && bir.TargetingManager.cjx(YG.A(((Z)Warrior).B)) && !bjf.B))
					{
						PickNextTarget();
					}
					else
					if (targetBuilding != null)
					{
						// The chance to leave a building depends on the building's C and comes
						// from the item manager. The ignored building bkl is always left.
						float ignoreChance = (int)targetBuilding.C != YV.A(42997) ? bir.ItemManager.I(Warrior.B) : bir.ItemManager.J(Warrior.B);
						if (SJ.A <= ignoreChance || targetBuilding.C == bkl)
						{
							PickNextTarget();
						}
						else
						{
							bjn.A = YV.cex(43001);
							float buildingReach = ((Z)Warrior).B * PO.T + ((Z)targetBuilding.C).B;
							bool buildingInReach = (!(DistanceToTarget() <= buildingReach) ? 1 : 0) == YV.A(43005);
							if (!buildingInReach)
							{
								GoTo(targetBuilding.C);
								QueueReturnToBuilding();
							}
							AcquireTarget();
						}
					}
					else
					if (targetWarrior != null)
					{
						bjn.A = YV.cex(43009);
						float warriorReach = ((Z)Warrior).B * PO.T + ((Z)targetWarrior.Warrior).B;
						bool warriorInReach = (!(DistanceToTarget() <= warriorReach) ? 1 : 0) == YV.A(43013);
						if (!warriorInReach)
						{
							SetPathToWarrior(targetWarrior.Warrior);
							QueueReturnToBuilding();
						}
						AcquireTarget();
					}
					else
					{
						PickNextTarget();
					}
					LimitInterpolationStep(PO.PN.ON.B);
				}
				break;
				case WT.E:
				float dyingKnockbackShare = Mathf.Min(YV.cex(43017), PO.K * deltaTime);
				Vector2 dyingKnockback = bjm * dyingKnockbackShare;
				bjm -= dyingKnockback;
				MoveBy(dyingKnockback, YV.A(43021) != 0, YV.A(43025) != 0);
				// Both timers run every step: DecayTimer with duration PO.C and DeathTimer with
				// PO.D. When DeathTimer finishes, State changes and biw.C is called with Warrior.
				bjj.C(deltaTime, PO.C);
				bji.C(deltaTime, PO.D);
				if (bji.B())
				{
					bkp = (WT)YV.A(43029);
					biw.C(Warrior);
				}
				// deathTime is the DeathTimer's B scaled by PO.D, and the drop and sink checks
				// below compare against it.
				float deathTime = bji.B * PO.D;
				// One drop attempt is made once deathTime falls below PO.D − PO.E and the current
				// animation has finished. CanDropItem is cleared afterwards even if no drop was
				// created, so the attempt is not repeated.
				if (CanDropItem && deathTime < PO.D - PO.E && !bis.A.animation.isPlaying)
				{
					BJ item = ((JJ)this).C.ItemManager.A(Warrior);
					item.C = YV.cex(43033);
					Vector3 dropPosition = ((M)Warrior).B;
					SkinnedMeshRenderer skin = ((Z)Warrior).A.GetComponentInChildren<SkinnedMeshRenderer>();
					if (skin != null)
					{
						// The drop starts from a bone of the skinned mesh, adjusted by UJ.A, when
						// the model has one, and otherwise from the unit's position.
						dropPosition = skin.bones[YV.A(43037)].position;
						UJ.A(ref dropPosition);
					}
					H drop = biv.World.A.A(dropPosition, item, this);
					if (drop != null)
					{
						ELevelObj collector = (ELevelObj)((int)((Z)Warrior).B != YV.A(43041) ? YV.A(43049) : YV.A(43045));
						float extraTime = YV.cex(43053);
						W collectorBuilding = biv.World.A.cfp(collector);
						if (collectorBuilding != null)
						{
							extraTime = IJ.C(collectorBuilding, item);
						}
						float flightTime = drop.B + extraTime;
						// DeathTimer is pushed forward with Max by the drop's flight time plus the
						// extra time from the collector building looked up for this side. This
						// leaves room on the timer for the drop's flight.
						bji.A = Mathf.Max(bji.A, YV.cex(43057) - flightTime / PO.D);
						bis.A.animation.Play(XV.A(25941) + bkb);
					}
					CanDropItem = YV.A(43061) != 0;
				}
				if (IsFading || AssignedBuilding == null)
				{
					if (deathTime < PO.G)
					{
						if (!IsFading)
						{
							bkq = YV.A(43065) != 0;
							bir.BattleGUI.A.E();
						}
						// While sinking, z goes below zero by PO.H times a term that grows as
						// deathTime shrinks toward zero.
						float sink = -PO.H * (YV.cex(43069) - deathTime / PO.G);
						((M)Warrior).B = new Vector3(((M)Warrior).B.x, ((M)Warrior).B.y, sink);
					}
				}
				else
				{
					// A unit that is not fading and still has a home is held at the cap, so
					// sinking waits until StartFading is called or AssignedBuilding is lost.
					bji.A = Mathf.Min(bji.A, YV.cex(43073) - PO.G / PO.D);
				}
				break;
				case WT.F:
				bjj.C(deltaTime, PO.C);
				break;
			}
			// Burning ticks every PO.O except in two States, and damage per tick is bkd times
			// maximum health. PO.O is subtracted instead of resetting the timer, so any overflow
			// carries into the next tick.
			if (bkd > YV.cex(43077) && bkp != (WT)YV.A(43081) && bkp != (WT)YV.A(43085))
			{
				bkf = bkf + deltaTime;
				if (bkf >= PO.O)
				{
					float burnDamage = bkd * ((Z)Warrior).D;
					if (((Z)Warrior).B != bir.Game.SharedState.Side)
					{
						bir.Game.SharedState.DamageDoneByPlayerBuildings = bir.Game.SharedState.DamageDoneByPlayerBuildings + burnDamage;
					}
					B(((M)bis).B, burnDamage);
					bko = YV.A(43089) != 0;
					bkf = bkf - PO.O;
					// bkd drops by at most PO.M per tick and never below zero: 0.25 with a
					// hypothetical 0.1 goes to 0.15, then 0.05, then 0. When it reaches the value
					// from YV, move speed is recomputed and biw.A is called with Warrior.
					bkd -= Mathf.Min(PO.M, bkd);
					if (bkd == YV.cex(43093))
					{
						UpdateMoveSpeed();
						biw.A(Warrior);
					}
				}
			}
			UpdateEffects(deltaTime);
			blc.A(deltaTime);
		}
        
		protected void HitBuilding(IJ building)
		{
			// Reach is this unit's radius times PO.R plus the target's radius. Out of reach,
			// nothing happens.
			float reach = ((Z)Warrior).B * PO.R + bjf.B;
			bool inReach = (!(DistanceToTarget() <= reach) ? 1 : 0) == YV.A(43097);
			if (inReach)
			{
				// Rolled damage is divided by bjz and multiplied by the bkc and type modifiers. It
				// is then applied to the object wrapped by the current destination.
				float damage = RollDamage() / bjz;
				if (bkc)
				{
					damage *= PO.KO.B;
				}
				if ((int)Warrior.B == YV.A(43101) || (int)Warrior.B == YV.A(43105))
				{
					damage *= PO.OO.E;
				}
				if ((int)Warrior.B == YV.A(43109) || (int)Warrior.B == YV.A(43113))
				{
					if ((int)building.C.B == YV.A(43117) || (int)building.C.B == YV.A(43121))
					{
						damage *= PO.OO.F;
					}
				}
				if (((KJ)this).C.SharedState.Side == Target.B)
				{
					bir.BattleStatistics.anr += damage;
				}
				(biy as LC).A.B(((M)Warrior).B, damage);
				// dealt is the amount credited for statistics and experience. It is adjusted by
				// enchantments and, for one kind of C, reduced after part of it is reflected back
				// onto this unit through B; for a unit target, the defence factor from balance is
				// applied instead.
				float dealt = damage;
				IJ targetBuilding = (biy as LC).A as IJ;
				if (targetBuilding != null)
				{
					if ((int)targetBuilding.C == 0)
					{
						dealt *= ((KJ)this).C.SharedState.ItemManager.A((EEnchantment)YV.A(43125), ZO.A);
					}
					if ((int)building.C == YV.A(43129))
					{
						float reflected = dealt * ((KJ)this).C.SharedState.ItemManager.A((EEnchantment)YV.A(43133), ZO.L);
						bko = YV.A(43137) != 0;
						B(((M)bjf).B, reflected);
						dealt *= ZO.M;
					}
				}
				else
				{
					LJ targetWarrior = (biy as LC).A as LJ;
					ESide ownSide = YG.A(((Z)Warrior).B);
					float balance = bir.cms(ownSide, targetWarrior.Warrior.B);
					float defense = DefenseFactor(balance);
					dealt = dealt * defense;
				}
				float splash = YV.cex(43141);
				if ((int)Warrior.B == YV.A(43145) || (int)Warrior.B == YV.A(43149))
				{
					if (bkc)
					{
						float splashDamage = damage * PO.OO.B;
						splash = SplashDamage(null, splashDamage);
					}
				}
				if (((Z)Warrior).B == ((KJ)this).C.SharedState.Side)
				{
					((KJ)this).C.SharedState.DamageDoneByPlayerWarriors = ((KJ)this).C.SharedState.DamageDoneByPlayerWarriors + dealt + splash;
				}
				// Experience is damage divided by DamageFactor (bjs), so damage bonuses do not
				// inflate it: 30 dealt with bjs 1.5 gives 20.
				AddExperience(Mathf.RoundToInt((dealt + splash) / bjs));
				ConsumeSpellOnHit();
				// When all these conditions hold, the building's B takes this unit's health ratio
				// after cip(), and biw.chy links the building and Warrior. The unit then ends the
				// way NextDestination ends a route: State is set, spells are cleared and biw.C is
				// called.
				if ((int)building.C.B == YV.A(43153) && building.C.A.Count == 0 && (int)building.C == YV.A(43157) && bjf.C > YV.cex(43161) && ((Z)Warrior).C > YV.cex(43165))
				{
					building.C.B.cip();
					building.C.B.A = ((Z)Warrior).C / ((Z)Warrior).D;
					Target = null;
					biw.chy(building.C, Warrior);
					if ((int)biv.SharedState.Side == YV.A(43169))
					{
						bir.BattleStatistics.R += YV.A(43173);
						bir.E((PU)YV.A(43177), YV.A(43181));
					}
					bkp = (WT)YV.A(43185);
					blc.B();
					biw.C(Warrior);
					return;
				}
			}
		}

		protected void HitWarrior(LJ enemy)
		{
			float reach = ((Z)Warrior).B * PO.R + bjf.B;
			bool inReach = (!(DistanceToTarget() <= reach) ? 1 : 0) == YV.A(43189);
			// Out of reach, damage stays at the YV value, yet the splash and experience steps
			// below still run with it.
			float damage = YV.cex(43193);
			if (inReach)
			{
				damage = RollDamage() / bjz;
				if (bkc)
				{
					damage *= PO.KO.B;
				}
				if ((int)Warrior.B == YV.A(43197))
				{
					damage *= PO.OO.A;
				}
				if (((Z)Warrior).B == ((KJ)this).C.SharedState.Side)
				{
					((KJ)this).C.SharedState.DamageDoneByPlayerWarriors += damage;
				}
				if ((int)Warrior.B != 0 && (int)Warrior.B != YV.A(43201))
				{
					enemy.SpecialHit = YV.A(43205) != 0;
				}
				enemy.B(((M)Warrior).B, damage);
				enemy.ForcedTarget = Warrior;
				if (((Z)enemy.Warrior).C <= YV.cex(43209))
				{
					bkg += YV.A(43213);
				}
			}
			// For these types, a bkc hit also splashes to other units, excluding enemy. The splash
			// total is added before experience is computed.
			if ((int)Warrior.B == YV.A(43217) || (int)Warrior.B == YV.A(43221))
			{
				if (bkc)
				{
					float splashDamage = damage * PO.OO.B;
					damage += SplashDamage(enemy, splashDamage);
				}
			}
			AddExperience(Mathf.RoundToInt(damage / bjs));
			ConsumeSpellOnHit();
		}

		protected void UpdateEffects(float deltaTime)
		{
			// Burn intensity is shown through Warrior.E, clamped to 0..1. While it is positive, D
			// pulses with a sine of bke's progress, which loops every PO.P.
			Warrior.E = Mathf.Clamp01(bkd);
			if (Warrior.E > YV.cex(43225))
			{
				bke.cle(deltaTime, PO.P);
				Warrior.D = Mathf.Sin(bke.A * YV.cex(43229));
			}
			// State is offset by a constant to choose the case. Case 0 keeps the unit facing its
			// target; cases 2 and 3 set Warrior.C from Warrior.A once health is at the bound.
			switch ((int)bkp - YV.A(43233))
			{
				case 0:
				FaceTarget(deltaTime);
				break;
				case 2:
				case 3:
				if (((Z)Warrior).C <= YV.cex(43237))
				{
					Warrior.C = Warrior.A;
				}
				break;
			}
			RefreshStatsPeriodically(deltaTime);
		}

		protected void FaceTarget(float deltaTime)
		{
			if (bjf == null)
			{
				return;
			}
			// bjl.A returns how many KM.E intervals have elapsed, and the loop calls
			// TurnTowardsPoint once per count. The turn rate therefore does not depend on frame
			// length.
			int turns = bjl.A(deltaTime, PS.OS.RP.KM.E);
			int previous = turns;
			turns = previous - YV.A(43245);
			while (previous > YV.A(43249))
			{
				TurnTowardsPoint(((M)bjf).B, YV.cex(43241));
				previous = turns;
				turns = previous - YV.A(43245);
			}
		}

		public void UpdateExperienceBar(float deltaTime)
		{
			if (bjh != null)
			{
				// The bar's fill is current experience over the experience required.
				bjh.B.G = (float)base.C / (float)base.D;
				bjh.A(deltaTime);
			}
		}

		public void AcquireTarget()
		{
			Vector2 position;
			{
				Vector3 ownPosition = ((M)Warrior).B;
				position = new Vector2(ownPosition.x, ((M)Warrior).B.y);
			}
			ESide enemySide = YG.A(((Z)Warrior).B);
			// The search range is the current target distance plus PO.Z, capped at PO.W.
			float searchRange = Mathf.Min(DistanceToTarget() + PO.Z, PO.W);
			bool focused = Spells.A((ESpell)YV.A(43253)) > YV.cex(43257);
			if (bjf != null)
			{
				// A kept target is one with its B flag set and no focus spell, or the
				// ForcedTarget. It is only abandoned once the stuck counter bkk reaches a limit
				// that depends on ShouldRetreat, and then the range widens to the centre distance
				// plus both radii.
				if ((!focused && bjf.B) || bjf == ForcedTarget)
				{
					int limit = !ShouldRetreat() ? YV.A(43265) : YV.A(43261);
					if (bkk < limit)
					{
						return;
					}
					bkk = YV.A(43269);
					searchRange = bjf.B + ((Z)Warrior).B + (((M)bjf).B - ((M)Warrior).B).magnitude;
				}
			}
			float maxSqr = searchRange * searchRange;
			float best = maxSqr;
			XB bestWarrior = null;
			bool anyCandidate = YV.A(43273) != 0;
			LinkedList<XB>.Enumerator enumerator;
			enumerator = biv.World.A.A(enemySide).GetEnumerator();
			
			try
			{
				while (enumerator.MoveNext())
				{
					XB other = enumerator.Current;
					// Only units that pass the health, C flag and PO.boz checks and have a current
					// destination are considered.
					if (((Z)other).C > YV.cex(43277) && other.C && ((Z)other).B < PO.boz)
					{
						HD otherDestination = other.B.CurrentDestination;
						if (otherDestination != null)
						{
							bool candidate = YV.A(43281) != 0;
							if ((int)otherDestination.A == YV.A(43285))
							{
								Vector3 offset = ((M)other).B - ((M)Warrior).B;
								float distanceSqr = offset.sqrMagnitude;
								if (distanceSqr < maxSqr)
								{
									candidate = YV.A(43289) != 0;
								}
							}
							else
							{
								Vector3 otherPosition = ((M)other).B;
								float otherX = otherPosition.x;
								Vector3 otherPositionAgain = ((M)other).B;
								Vector2 otherToGoal = new Vector2(otherX, otherPositionAgain.y) - otherDestination.A;
								float otherDistance = otherToGoal.sqrMagnitude;
								Vector2 selfToGoal = position - otherDestination.A;
								float ownDistance = selfToGoal.sqrMagnitude;
								if (otherDistance > ownDistance)
								{
									candidate = YV.A(43293) != 0;
								}
							}
							// Candidates are ranked by edge-to-edge gap. Failing that, a unit
							// heading for a W target can still be chosen by its remaining distance
							// to its goal.
							if (candidate)
							{
								Vector3 between = ((M)other).B - ((M)Warrior).B;
								float gap = between.magnitude - ((Z)other).B - ((Z)Warrior).B;
								if (gap < best || anyCandidate)
								{
									best = gap;
									bestWarrior = other;
									anyCandidate = YV.A(43297) != 0;
								}
							}
							else
							if (anyCandidate && (int)otherDestination.A == YV.A(43301) && other.B.Target is W)
							{
								float distanceToGoal = (otherDestination.A - new Vector2(((M)other).B.x, ((M)other).B.y)).magnitude;
								if (distanceToGoal < best)
								{
									best = distanceToGoal;
									bestWarrior = other;
								}
							}
						}
					}
				}
			}
			finally
			{
				((IDisposable)enumerator).Dispose();
			}
			// The chosen unit becomes the new destination, with a return home queued behind it.
			if (bestWarrior != null)
			{
				SetPathToWarrior(bestWarrior);
				QueueReturnToBuilding();
			}
		}

		private void NextDestination()
		{
			// Arriving at a destination of the attack kind starts the attack cycle with a fresh
			// timer instead of taking another leg, unless State already has that value.
			if (biy != null && (int)biy.A == YV.A(43305) && bkp != (WT)YV.A(43309))
			{
				bjn.A = YV.cex(43313);
				bkp = (WT)YV.A(43317);
				LimitInterpolationStep(PO.PN.ON.B);
			}
			else
			{
				Vector2 priorityPath;
				Vector2 queuedPath;
				// bje is always drained before bjd. bjg records which queue supplied the leg, and
				// InterruptWithDestination and InsertDestination read it. The previous destination
				// becomes the new leg's start, biz.
				if (bje.Count > YV.A(43321))
				{
					bjg = YV.A(43325) != 0;
					bkp = (WT)YV.A(43329);
					bja = YV.cex(43333);
					if (biy != null)
					{
						biz = biy;
					}
					else
					{
						biz = new HD(new Vector2(((M)Warrior).B.x, ((M)Warrior).B.y), YV.cex(43337));
					}
					biy = bje.Dequeue();
					priorityPath = biz.A - biy.A;
					bjb = priorityPath.magnitude - biy.A;
				}
				else
				if (bjd.Count > YV.A(43341))
				{
					bjg = YV.A(43345) != 0;
					bkp = (WT)YV.A(43349);
					bja = YV.cex(43353);
					if (biy != null)
					{
						biz = biy;
					}
					else
					{
						biz = new HD(new Vector2(((M)Warrior).B.x, ((M)Warrior).B.y), YV.cex(43357));
					}
					biy = bjd.Dequeue();
					queuedPath = biz.A - biy.A;
					bjb = queuedPath.magnitude - biy.A;
				}
				else
				{
					// With both queues empty the route is over: biy is cleared, State is set,
					// spells are cleared and biw.C is called.
					bjg = YV.A(43361) != 0;
					biz = CurrentDestination;
					biy = null;
					bkp = (WT)YV.A(43365);
					blc.B();
					biw.C(Warrior);
				}
			}
			// Target and animation follow the new leg only while bis.C is above the bound.
			if (bis.C > YV.cex(43369))
			{
				if (CurrentDestination != null && (int)CurrentDestination.A == YV.A(43373))
				{
					Target = (CurrentDestination as LC).A.C;
					bis.A.animation.CrossFade(XV.A(13031));
				}
				else
				{
					Target = null;
					bis.A.animation.CrossFade(XV.A(13113));
				}
			}
		}

		protected float RollDamage()
		{
			float roll = bir.cmw(((Z)Warrior).B);
			float minDamage = ((KJ)this).C.SharedState.ItemManager.B(Warrior.B);
			float maxDamage = ((KJ)this).C.SharedState.ItemManager.C(Warrior.B);
			// Damage lies between the item minimum and maximum according to the roll, then scales
			// by F. A minimum of 10, a maximum of 20 and a roll of 0.3 give 13 before F.
			float damage = (minDamage + (maxDamage - minDamage) * roll) * ((Z)Warrior).F;
			return damage;
		}

		public void ShowExperienceBar()
		{
			if (bjh == null)
			{
				// The bar is created on first use and kept until HideExperienceBar drops it.
				bjh = new PF(bir, ((KJ)this).C.World, ((JJ)this).C);
			}
			bjh.B.cjq();
			bjh.B.cjq();
			bjh.A(YV.cex(43377));
		}

		public void HideExperienceBar()
		{
			if (bjh != null)
			{
				bjh.B.D();
				bjh.B.D();
				bjh = null;
			}
		}

		protected float KnockbackStrength(bool killed, float damage)
		{
			float strength = PO.I;
			if (killed)
			{
				strength = PO.J;
			}
			strength *= damage / Warrior.B;
			// Strength grows with damage relative to Warrior.B. Above the bound it is
			// square-rooted, so a strength of 9 becomes 3.
			if (strength > YV.cex(43381))
			{
				strength = Mathf.Sqrt(strength);
			}
			return strength;
		}

		protected float DefenseFactor(float balance)
		{
			// Mathf.Lerp clamps balance to 0..1: 0 gives PO.JB, 1 gives PO.KB and 0.5 gives the
			// midpoint.
			float factor = Mathf.Lerp(PO.JB, PO.KB, balance);
			return factor;
		}

		public bool CanReceiveOrders()
		{
			// Units above the health bound, units whose B flag is set without E, and fading units
			// get the fixed result. All others answer according to State.
			if (!(((Z)Warrior).C <= YV.cex(43385)) || (Warrior.B && !Warrior.E) || bkq)
			{
				return YV.A(43397) != 0;
			}
			return ((bkp == (WT)YV.A(43389) ? 1 : 0) == YV.A(43393));
		}

		public override void B(Vector3 source, float damage)
		{
			Vector2 direction;
			{
				Vector3 ownPosition = ((M)Warrior).B;
				direction = new Vector2(ownPosition.x - source.x, ((M)Warrior).B.y - source.y);
			}
			// sameSpot marks a hit from the unit's own position by comparing both components with
			// constants. Such hits give no knockback and no hit sound.
			bool sameSpot = direction.x != YV.cex(43401) ? YV.A(43409) != 0 : direction.y == YV.cex(43405);
			float health = ((Z)Warrior).C;
			// Hits on a unit at or below the health floor are ignored, so a unit dies only once.
			if (health <= YV.cex(43413))
			{
				return;
			}
			float balance = bir.cms(((Z)Warrior).B, Warrior.B);
			float defense = YV.cex(43417);
			if (Spells.A((ESpell)YV.A(43421)) > YV.cex(43425))
			{
				defense = FP.F;
			}
			else
			if (Spells.A((ESpell)YV.A(43429)) > YV.cex(43433))
			{
				defense = FP.L;
			}
			if (Spells.A((ESpell)YV.A(43437)) > YV.cex(43441))
			{
				defense *= FP.Q;
			}
			// Defence combines balance and spells the way UpdateStats combines bonuses: one of the
			// first two spells, multiplied by the third.
			float factor = DefenseFactor(balance) * defense;
			damage *= factor;
			if ((int)Warrior.B == YV.A(43445) && SJ.A <= PO.OO.C)
			{
				damage *= PO.OO.D;
			}
			// Fractional damage becomes a whole number: its fractional part is compared with SJ.A
			// to choose which constant is added to the floor. The result is then capped at
			// remaining health, so overkill is not counted.
			damage = Mathf.Floor(damage) + (!(damage - Mathf.Floor(damage) > SJ.A) ? YV.cex(43453) : YV.cex(43449));
			damage = Mathf.Min(damage, health);
			health = Mathf.Max(YV.cex(43457), health - damage);
			((Z)Warrior).C = health;
			int shownDamage = Mathf.RoundToInt(damage);
			if (shownDamage > YV.A(43461))
			{
				((KJ)this).C.A(Warrior.B, shownDamage);
			}
			bool killed = health == YV.cex(43465);
			// Any off-centre hit shortens the step and snaps the blend. Knockback is added only
			// when Warrior.F is not set, along the normalised direction from the source to the
			// unit.
			if (!sameSpot)
			{
				if (!Warrior.F)
				{
					direction.Normalize();
					bjm += direction * KnockbackStrength(killed, damage);
				}
				LimitInterpolationStep(PO.PN.ON.A);
				SnapInterpolation();
			}
			// On death the code runs events and statistics, removes the experience bar and spells,
			// and clears targeting entries. It then resets State and Target before the rewards,
			// labels, sound and final notifications.
			if (killed)
			{
				if ((int)Warrior.B == YV.A(43469) && bko)
				{
					bir.E((PU)YV.A(43473));
				}
				if ((int)Warrior.B == YV.A(43477) && bko)
				{
					bir.E((PU)YV.A(43481));
				}
				if (((Z)Warrior).B != ((KJ)this).C.SharedState.Side)
				{
					bir.E((PU)YV.A(43485), YV.A(43489));
				}
				if (bkd > YV.cex(43493))
				{
					bir.BattleStatistics.T += YV.A(43497);
				}
				HideExperienceBar();
				blc.B();
				if (((Z)Warrior).B)
				{
					bir.TargetingManager.A((Z)Warrior, YV.A(43501) != 0);
					bir.TargetingManager.A((Z)Warrior, ((Z)Warrior).B, YV.A(43505) != 0);
				}
				Warrior.B = (XB.VB)YV.A(43509);
				if (!Warrior.F)
				{
					TurnTowardsPoint(source, YV.cex(43513));
					bkb = !(SJ.A <= PO.QB) ? YV.A(43521) : YV.A(43517);
					bis.A.animation.Play(XV.A(25966) + bkb);
				}
				bis.C = YV.A(43525) != 0;
				bkp = (WT)YV.A(43529);
				Target = null;
				// Faith and gold go to the owner only when Warrior.B is not set, and faith also
				// needs bir.CanOrderUseFaith. Amounts are item values times YG.A of the level, and
				// labels appear only where BG.A allows.
				if (!Warrior.B)
				{
					if (bir.CanOrderUseFaith)
					{
						int faith = Mathf.RoundToInt(bir.ItemManager.cii(Warrior.B) * YG.A(base.E));
						if (faith != 0)
						{
							((KJ)this).C.A(faith);
							if (BG.A((EBattleResource)YV.A(43533), biv.SharedState.Side))
							{
								N faithLabels = biv.World.A.cff();
								Vector3 faithPosition = ((M)Warrior).B;
								faithLabels.A(faithPosition, (EBattleResource)YV.A(43537), faith);
							}
						}
					}
					int gold = Mathf.RoundToInt(bir.ItemManager.B(Warrior.B, base.E) * YG.A(base.E));
					if (gold != 0)
					{
						((KJ)this).C.B(gold);
						if (BG.A((EBattleResource)YV.A(43541), biv.SharedState.Side))
						{
							N goldLabels = biv.World.A.cff();
							Vector3 goldPosition = ((M)Warrior).B;
							goldLabels.A(goldPosition, (EBattleResource)YV.A(43545), gold);
						}
					}
				}
				int resource;
				{
					resource = Mathf.RoundToInt(bir.ItemManager.cif(Warrior.B) * YG.A(base.E));
				}
				if (resource != 0)
				{
					bir.GameResourcesCurrent.che((EBattleResource)YV.A(43549), resource);
					if (BG.A((EBattleResource)YV.A(43553), biv.SharedState.Side))
					{
						N resourceLabels = biv.World.A.cff();
						Vector3 resourcePosition = ((M)Warrior).B;
						resourceLabels.A(resourcePosition, (EBattleResource)YV.A(43557), resource);
					}
				}
				if (!Warrior.F)
				{
					if ((int)((Z)Warrior).B == YV.A(43561))
					{
						int orderVariant = SJ.B(YV.A(43565), YV.A(43569));
						if (orderVariant == 0)
						{
							biv.SoundPlayer.PlayOneShot(bir.m_sndOrderDeath1);
						}
						else
						if (orderVariant == YV.A(43573))
						{
							biv.SoundPlayer.PlayOneShot(bir.m_sndOrderDeath2);
						}
					}
					else
					{
						int chaosVariant = SJ.B(YV.A(43577), YV.A(43581));
						if (chaosVariant == 0)
						{
							biv.SoundPlayer.PlayOneShot(bir.m_sndChaosDeath1);
						}
						else
						if (chaosVariant == YV.A(43585))
						{
							biv.SoundPlayer.PlayOneShot(bir.m_sndChaosDeath2);
						}
					}
				}
				
				// bir.L is called for every death, and biw.chw only for units that still have a
				// home.
				bir.L(Warrior);
				if (!IsHomeless)
				{
					biw.chw(Warrior.B);
				}
				bir.BattleGUI.A.E();
				return;
			}
			// A surviving unit updates its speed at once, because health is an input to
			// UpdateMoveSpeed.
			UpdateMoveSpeed();
			((KJ)this).C.A(Warrior);
			if (!sameSpot && !Warrior.F)
			{
				AudioClip hitSound = null;
				float volume = YV.cex(43589);
				if ((int)((Z)Warrior).B == YV.A(43593))
				{
					hitSound = bir.m_sndOrderWarriorHitSoundsList[SJ.B(YV.A(43597), bir.m_sndOrderWarriorHitSoundsList.Length)];
				}
				else
				{
					hitSound = bir.m_sndChaosWarriorHitSoundsList[SJ.B(YV.A(43601), bir.m_sndChaosWarriorHitSoundsList.Length)];
				}
				switch (Warrior.B)
				{
					case EWarrior.Mercenary:
					case EWarrior.Goblin:
					volume = ZP.C;
					break;

					case EWarrior.Knight:
					case EWarrior.Orc:
					volume = ZP.D;
					break;

					case EWarrior.Paladin:
					case EWarrior.Mutant:
					volume = ZP.E;
					break;
				}
				// Volume is chosen by type and then multiplied by PS.OS.bnd when sound is enabled,
				// or by the YV constant otherwise.
				volume *= !bir.Game.SharedState.SoundEnabled ? YV.cex(43605) : PS.OS.bnd;
				bir.FrequentSoundsManager.A(hitSound, volume);
			}
		}

		/// <summary>
		/// Replaces the plan with a plain HD at the building's exact position. UpdateDimensions and
		/// OnBuildingRemoved recognise the home leg by that exact match. Without an
		/// AssignedBuilding, nothing changes.
		/// </summary>
		public void ReturnToBuilding()
		{
			if (AssignedBuilding == null)
			{
				return;
			}
			float radius = ((Z)AssignedBuilding).B + ((Z)Warrior).B * PO.T;
			Vector2 destination;
			{
				Vector3 buildingPosition = ((M)AssignedBuilding).B;
				destination = new Vector2(buildingPosition.x, ((M)AssignedBuilding).B.y);
			}
			SetDestination(new HD(destination, radius));
		}

		/// <summary>
		/// Uses the same destination as ReturnToBuilding but appends it after the current leg
		/// instead of replacing the plan.
		/// </summary>
		public void QueueReturnToBuilding()
		{
			if (AssignedBuilding == null)
			{
				return;
			}
			float radius = ((Z)AssignedBuilding).B + ((Z)Warrior).B * PO.T;
			Vector2 destination;
			{
				Vector3 buildingPosition = ((M)AssignedBuilding).B;
				destination = new Vector2(buildingPosition.x, ((M)AssignedBuilding).B.y);
			}
			QueueDestination(new HD(destination, radius));
		}

		/// <summary>
		/// Anything that is not a W goes to the XB overload through as.
		/// </summary>
		public void GoTo(Z target)
		{
			if (target is W)
			{
				GoTo(target as W);
			}
			else
			{
				GoTo(target as XB);
			}
		}

		public void GoTo(W building)
		{
			SetPathToBuilding(building);
		}

		public void GoTo(XB warrior)
		{
			SetPathToWarrior(warrior);
		}

		/// <summary>
		/// bir.E picks the next target from the position, the side, the ignored building bkl and
		/// whether the spell is inactive; with no target, the unit heads home. Otherwise the unit
		/// walks there with a return home queued, and AcquireTarget may then swap in a nearby enemy
		/// unit.
		/// </summary>
		public void PickNextTarget()
		{
			bool spellInactive = Spells.A((ESpell)YV.A(43609)) == YV.cex(43613);
			Z next = bir.E(((M)Warrior).B, ((Z)Warrior).B, bkl, spellInactive);
			if (next == null)
			{
				ReturnToBuilding();
				return;
			}
			GoTo(next);
			QueueReturnToBuilding();
			AcquireTarget();
		}

	}
}
