using UnityEngine;

namespace A
{
	/// <summary>
	/// The names the other versions use for this model's members (Unit and Target in the battle
	/// stage, Model in the older souls); each forwards to the member above.
	/// </summary>
	public partial class W
	{
		private bool collisionEnabled = true;

		/// <summary>Side, as the projectile and targeting code name it.</summary>
		public new ESide N
		{
			get { return Side; }
			set { Side = value; }
		}

		public bool Alive
		{
			get { return IsAlive; }
		}

		public bool Presentable
		{
			get { return IsAlive; }
		}

		public bool IsAgressive
		{
			get { return IsAlive; }
		}

		public bool IsTargeted
		{
			get { return HasTargetingNode; }
		}

		public bool IsVisible
		{
			get { return Targetable; }
			set { Targetable = value; }
		}

		/// <summary>Set on models that leave the battle without a death (summoned copies).</summary>
		public bool IsDestroyed
		{
			get;
			set;
		}

		/// <summary>Off while a warrior scans for blockers, so it never blocks itself.</summary>
		public bool CollisionEnabled
		{
			get { return collisionEnabled; }
			set { collisionEnabled = value; }
		}

		public ZP Score
		{
			get { return TargetSelectionWeight; }
		}

		public Color Color
		{
			get { return Colour; }
			set { Colour = value; }
		}

		public Color Col
		{
			get { return Colour; }
			set { Colour = value; }
		}

		public Color Tint
		{
			get { return Colour; }
			set { Colour = value; }
		}

		public Color TintColor
		{
			get { return Colour; }
			set { Colour = value; }
		}

		public ZP Rot
		{
			get { return Rotation; }
			set { Rotation = value; }
		}

		/// <summary>A newly set game object gets its material read, as K does.</summary>
		public override GameObject GameObject
		{
			get { return base.GameObject; }
			set
			{
				base.GameObject = value;
				RefreshMaterial();
			}
		}
	}
}
