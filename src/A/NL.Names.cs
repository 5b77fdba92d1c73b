namespace A
{
	/// <summary>
	/// The names the battle stage, the god, the targeting manager and the spawner use for the
	/// warrior soul's members; each forwards to the member of the other files.
	/// </summary>
	public sealed partial class NL
	{
		/// <summary>The run speed, as the god scales the walk animation by it.</summary>
		public ZP MoveSpeedMult
		{
			get { return this.RunSpeed; }
		}

		public W Target
		{
			get { return this.AttackTarget; }
		}

		public W Enemy
		{
			get { return this.AttackTarget; }
			set { this.AttackTarget = value; }
		}

		public void Refresh()
		{
			this.ApplyLevelStats();
		}

		public void K()
		{
			this.ApplyLevelStats();
		}

		public void Q()
		{
			this.ShowBars();
		}

		public void R()
		{
			this.HideBars();
		}

		public void Release()
		{
			this.StartDying();
		}

		public bool CanBeReanimated()
		{
			return this.CanStartDying();
		}

		public void Retarget()
		{
			this.FindNewTarget();
		}

		public void U()
		{
			this.ReturnHome();
		}

		public void MoveTo(LD waypoint)
		{
			this.PushWaypoint(waypoint);
		}

		public void E(CQ target, ZP dt)
		{
			this.TurnTowards(target, dt);
		}

		/// <summary>Puts the warrior at a point at once (no interpolation from the old place).</summary>
		public void E(UnityEngine.Vector3 position)
		{
			this.PlaceWarrior(position);
		}

		public void F(W target)
		{
			this.Attack(target);
		}

		public void V()
		{
			this.QueueReturnHome();
		}

		public void Restart()
		{
			this.QueueReturnHome();
		}

		public void O()
		{
			this.RetargetNearestEnemy();
		}

		public void Move()
		{
			this.RetargetNearestEnemy();
		}

		public void ForgetWarrior(BC warrior)
		{
			this.OnWarriorDied(warrior);
		}

		public void ForgetBuilding(V building)
		{
			this.OnBuildingDestroyed(building);
		}

		/// <summary>
		/// A hit from where the warrior stands, of the given strength: the battle deals the
		/// warriors of a fallen main building their own health.
		/// </summary>
		public void RememberPosition(CQ position, ZP damage)
		{
			this.D(position, damage);
		}

		public void Tick(ZP dt)
		{
			this.C(dt);
		}

		public void Animate(ZP dt)
		{
			this.UpdateBars(dt);
		}
	}
}
