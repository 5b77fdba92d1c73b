namespace App.Battle2
{
	using UnityEngine;

	/// <summary>
	/// The names the other versions use for the entity's game object (K) and position (N, Pos).
	/// </summary>
	public abstract partial class WorldObject
	{
		public virtual GameObject K
		{
			get { return this.GameObject; }
			set { this.GameObject = value; }
		}

		public Position3 N
		{
			get { return this.Position; }
			set { this.Position = value; }
		}

		public Position3 Pos
		{
			get { return this.Position; }
			set { this.Position = value; }
		}
	}
}
