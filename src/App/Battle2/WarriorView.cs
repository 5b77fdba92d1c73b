namespace App.Battle2
{
	using UnityEngine;

	/// <summary>
	/// The rest of the warrior model: its soul, its world, the names the spawner and the souls use
	/// for its kind, side and list nodes, and the flags the battle sets on it.
	/// </summary>
	public sealed partial class WarriorView
	{
		private WarriorSoul soul;

		public UnitNodes ListNodes
		{
			get { return this.Nodes; }
			set { this.Nodes = value; }
		}

		public World2 World
		{
			get { return this.Engine; }
			set { this.Engine = value; }
		}

		public EWarrior Warrior
		{
			get { return this.WarriorType; }
			set { this.WarriorType = value; }
		}

		public EWarrior Race
		{
			get { return this.WarriorType; }
			set { this.WarriorType = value; }
		}

		public ESide Team
		{
			get { return this.Side; }
			set { this.Side = value; }
		}

		public bool Available
		{
			get { return this.IsActive; }
		}

		public bool IsPoisoned
		{
			get;
			set;
		}

		/// <summary>Set on the copies a duplicate spell throws out of its caster.</summary>
		public bool Jumping
		{
			get;
			set;
		}

		/// <summary>Set on warriors a reanimate spell raises from the dead.</summary>
		public bool Rising
		{
			get;
			set;
		}

		/// <summary>The souls set the body texture for a level through this name.</summary>
		public void N(Texture2D texture)
		{
			this.SetBaseTexture(texture);
		}

		public void N(Material material)
		{
			this.SetMaterial(material);
		}
	}
}
