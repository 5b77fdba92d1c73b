namespace A
{
	/// <summary>
	/// The soul's fixed step (H), run by C once per update delay, and the damage it takes (D).
	/// </summary>
	public sealed partial class NL
	{
		/// <summary>
		/// One step of delay seconds. Poison hurts in ticks of ApplyEffectDelay. Then, by state:
		/// walking moves toward the waypoint (following a warrior target), fighting swings at the
		/// target and strikes at the swing's hit phases, dying runs the death and the descent into
		/// the grave, and a dead body grows colder.
		/// </summary>
		private void H(ZP delay)
		{
			if (this.PoisonDamage > ZP.Zero && Warrior.IsAlive)
			{
				this.PoisonAccumulationTime = this.PoisonAccumulationTime + delay;
				if (this.PoisonAccumulationTime >= Global.Consts.Battle.Spells.ApplyEffectDelay)
				{
					ZP poison = this.PoisonDamage * this.PoisonAccumulationTime;
					this.PoisonAccumulationTime = ZP.Zero;
					this.D(Warrior.Position, poison);
				}
			}
			switch (this.State)
			{
				case EWarriorState.Moving:
					this.StepMoving(delay);
					break;
				case EWarriorState.Attacking:
					this.StepAttacking(delay);
					break;
				case EWarriorState.Dying:
					this.StepDying(delay);
					break;
				case EWarriorState.Dead:
					this.GettingColderPhase.Increment(delay, Global.Consts.Battle.Warriors.DyingDuration);
					break;
			}
		}

		/// <summary>
		/// Walks at RunSpeed toward the waypoint, or toward the target's current place when the
		/// waypoint is an attack point, pushed and blocked by the others; the waypoint counts as
		/// reached within its reach distance. Nearer enemies are looked for every
		/// WarriorLookAtTargetUpdateDelay.
		/// </summary>
		private void StepMoving(ZP delay)
		{
			if (this.Waypoint == null || this.m_waypointProgress >= ZP.One)
			{
				this.PopWaypoint();
				return;
			}
			this.ApplyPush(delay);
			BQ goal = this.Waypoint.Position;
			PC attackPoint = this.Waypoint as PC;
			if (attackPoint != null)
			{
				if (this.m_reserveTimer.IncrementCycled(delay, Global.Consts.Battle.Physics.WarriorLookAtTargetUpdateDelay))
				{
					this.RetargetNearestEnemy();
					if (this.Waypoint != attackPoint)
					{
						return;
					}
				}
				if (attackPoint.Target.Model != null && attackPoint.Target.Model.IsAlive)
				{
					goal = (BQ)attackPoint.Target.Model.Position;
				}
			}
			BQ position = (BQ)Warrior.Position;
			BQ move = goal - position;
			ZP length = move.G();
			ZP maxMove = delay * this.RunSpeed;
			if (maxMove < length)
			{
				move = move * (maxMove / length);
			}
			this.ComputeDesiredPosition(move, true, true);
			this.UpdateHeading(move, ZP.One);
			ZP remaining = EQ.Max(ZP.Zero, (goal - (BQ)Warrior.Position).G() - this.Waypoint.ReachDistance);
			this.m_waypointProgress = this.m_waypointLength > ZP.Zero ? ZP.One - remaining / this.m_waypointLength : ZP.One;
			if (remaining == ZP.Zero)
			{
				this.m_waypointProgress = ZP.One;
			}
		}

		/// <summary>
		/// A swing lasts the attack duration MakeHit set; it strikes at the hit phase (and at the
		/// second one, for two-hit attacks). When it ends, the warrior swings again while the
		/// target stands in reach, follows it when it moved off, or looks for a new one.
		/// </summary>
		private void StepAttacking(ZP delay)
		{
			this.ApplyPush(delay);
			if (this.m_attackTarget == null || !this.m_attackTarget.IsAlive)
			{
				this.FindNewTarget();
				return;
			}
			if (this.AttackPhase.C == ZP.Zero)
			{
				this.StartAttack();
				this.MakeHit();
			}
			this.AttackPhase.Increment(delay, this.m_hitDamageMax);
			ZP elapsed = this.AttackPhase.C * this.m_hitDamageMax;
			if (this.HitCount == 0 && elapsed >= this.m_hitDamageStandard)
			{
				this.Hit();
			}
			if (this.HitCount == 1 && this.m_hitDivisor > 1 && elapsed >= this.m_damagePerSec)
			{
				this.Hit();
			}
			if (this.AttackPhase.D())
			{
				this.m_hitsSinceTargetCheck += 1;
				W target = this.m_attackTarget;
				if (target == null || !target.IsAlive)
				{
					this.FindNewTarget();
				}
				else if (!this.IsInHitRange(target))
				{
					this.Attack(target);
					this.QueueReturnHome();
				}
				else
				{
					this.AttackPhase.C = QM.MIN;
					this.RetargetNearestEnemy();
				}
			}
		}

		/// <summary>
		/// The dying phase runs for DyingDuration while the body grows colder; once the soul is
		/// released (CanDescendToGrave) the body sinks by its height over the descent. At the end
		/// the warrior is dead and handed to the god to be removed.
		/// </summary>
		private void StepDying(ZP delay)
		{
			this.ApplyPush(delay);
			this.DyingPhase.Increment(delay, Global.Consts.Battle.Warriors.DyingDuration);
			this.GettingColderPhase.Increment(delay, Global.Consts.Battle.Warriors.DyingDuration);
			if (this.CanDescendToGrave)
			{
				ZP left = this.DyingPhase.InvValue * Global.Consts.Battle.Warriors.DyingDuration;
				if (left < Global.Consts.Battle.Warriors.DescentToGraveDuration)
				{
					CQ position = Warrior.Position;
					position.z = -this.Warrior.Height * (ZP.One - left / Global.Consts.Battle.Warriors.DescentToGraveDuration);
                    Warrior.Position = position;
				}
			}
			if (this.DyingPhase.D())
			{
				this.State = EWarriorState.Dead;
				this.God.E(this.Warrior);
			}
		}

		/// <summary>
		/// Damage from a hit at attackerPosition. It is scaled by the side's take-damage factor,
		/// rounded to whole points and capped at the health left; the god counts it. A hit from
		/// elsewhere pushes the warrior away. A killing hit ends the spells, sends the soul home
		/// (for a warrior with a home), pays the other side its reward, and starts the dying.
		/// Dead warriors take no damage.
		/// </summary>
		public override void D(CQ attackerPosition, ZP damage)
		{
			ZP health = this.Warrior.HealthNow;
			if (health <= ZP.Zero)
			{
				return;
			}
			BQ direction = (BQ)Warrior.Position - (BQ)attackerPosition;
			bool sameSpot = direction == BQ.G;
			ZP ratio = this.Battle.GetCombatEffectiveness(Warrior.Side, this.Warrior.Summoned);
			damage = damage * this.GetTakeDamageTimeMult(ratio);
			damage = (ZP)EQ.RoundToInt(damage);
			damage = EQ.Min(damage, health);
			health = health - damage;
			this.Warrior.HealthNow = health;
			int shown = EQ.RoundToInt(damage);
			if (shown > 0)
			{
				this.God.C(this.Warrior.WarriorType, damage);
			}
			bool killed = health <= ZP.Zero;
			if (!sameSpot)
			{
				this.PushForce = this.PushForce + direction.Normalized * this.GetPushImpulse(killed, damage);
			}
			if (killed)
			{
				this.Die();
				return;
			}
			this.ApplyRunSpeed();
			this.God.C(this.Warrior);
			if (!sameSpot)
			{
				this.PlayHitSound();
			}
		}

		private void Die()
		{
			this.HideBars();
			this.SpellsManager.D();
			this.AttackTarget = null;
			this.State = EWarriorState.Dying;
			this.DyingPhase.C = QM.MIN;
			this.GettingColderPhase.C = QM.MIN;
			ESide side = Warrior.Side;
			EWarrior kind = this.Warrior.WarriorType;
			if (this.Home != null)
			{
				CL data = this.Battle.ItemManager.GetWarriorData(this.Warrior);
				this.Game.World.DeadWarriorSoulsManager.C(Warrior.Position, data, this);
				this.God.UnregisterOwned(kind);
			}
			if (!this.Warrior.Summoned)
			{
				ZP rewardMult = FJ.GetWarriorDeathRewardMult(this.Level);
				if (side == ESide.Chaos)
				{
					this.Battle.GameResourcesCurrent.Change(EBattleResource.OrderFood, EQ.RoundToInt((ZP)this.Battle.ItemManager.D(kind, this.Level) * rewardMult));
					if (this.Battle.CanOrderUseFaith)
					{
						this.Battle.GameResourcesCurrent.Change(EBattleResource.Faith, EQ.RoundToInt((ZP)this.Battle.ItemManager.GetFaithOnKill(kind) * rewardMult));
					}
				}
				else
				{
					this.Battle.GameResourcesCurrent.Change(EBattleResource.ChaosFood, EQ.RoundToInt((ZP)this.Battle.ItemManager.GetChaosFoodOnKill(kind) * rewardMult));
				}
			}
			this.Battle.OnWarriorKilled(this.Warrior);
			this.PlayDeathSound();
		}
	}
}
