namespace A
{
	/// <summary>
	/// The names the battle stage and the level-object manager use for this level object's members.
	/// </summary>
	public sealed partial class V
	{
		public ELevelObj ID
		{
			get { return LevelObjType; }
			set { LevelObjType = value; }
		}

		public ELevelObj LevelObj
		{
			get { return LevelObjType; }
			set { LevelObjType = value; }
		}

		/// <summary>The centre of the object on the ground, as the dead souls aim at it.</summary>
		public CQ Center
		{
			get { return Position; }
		}

		public ELevelObj Type
		{
			get { return LevelObjType; }
		}

		/// <summary>The level-object type, as the projectile code names it.</summary>
		public new ELevelObj N
		{
			get { return LevelObjType; }
			set { LevelObjType = value; }
		}

		/// <summary>The effect state, as the battle's god names it.</summary>
		public EEffectState Phase
		{
			get { return EffectState; }
			set { EffectState = value; }
		}

		public JC.NodeTriple Nodes
		{
			get { return GridCell; }
			set { GridCell = value; }
		}

		public bool IsActive
		{
			get { return IsEnabled; }
			set { IsEnabled = value; }
		}

		public bool EffectiveTargeted
		{
			get { return IsTargeted; }
		}

		public bool IsEditorObject
		{
			get;
			set;
		}

		public ZP HealthRatio
		{
			get;
			set;
		}

		/// <summary>Lane balance weight in 0..1, set by the level-object manager.</summary>
		public ZP BalanceWeight
		{
			get;
			set;
		}

		/// <summary>Offset of the idle animation, set once for one side's placed buildings.</summary>
		public ZP IdlePhase
		{
			get;
			set;
		}

		/// <summary>Extra height kept when a level object is replaced by another.</summary>
		public ZP HeightOffset
		{
			get;
			set;
		}
	}
}
