/*
 * Base for battle entities. Each construction takes a UniqueID from a static counter. The class
 * holds targeting list nodes, health, side and attacker count. Assigning K caches a material from
 * its renderers, and Colour writes to that cached material.
 */
using System.Collections.Generic;

using UnityEngine;

namespace A
{
	public partial class W: L
	{
		/// <summary>
		/// Shared by every W instance. Setting NextUniqueId changes the IDs handed out by later
		/// constructions.
		/// </summary>
		private static int nextUniqueId = XQ.C(2012);
		private Material material;
		private Color colour = Color.white;
		private bool targetable = XQ.C(2004) != 0;
		private ESide side;

		public static int NextUniqueId
		{
			get
			{
				return nextUniqueId;
			}
			set
			{
				nextUniqueId = value;
			}
		}

		public int UniqueID
		{
			get;
			private set;
		}

		public override GameObject K
		{
			get
			{
				return base.K;
			}
			set
			{
				base.K = value;
				RefreshMaterial();
			}
		}

		/// <summary>
		/// If K has a MeshRenderer on itself, its material replaces the one from a child
		/// SkinnedMeshRenderer. If neither renderer exists, the previous material stays.
		/// </summary>
		public void RefreshMaterial()
		{
			if (K == null)
				return;
			SkinnedMeshRenderer skinnedRenderer = K.GetComponentInChildren<SkinnedMeshRenderer>();
			if (skinnedRenderer != null)
				material = skinnedRenderer.material;
			MeshRenderer meshRenderer = K.GetComponent<MeshRenderer>();
			if (meshRenderer != null)
				material = meshRenderer.material;
		}

		public Color Colour
		{
			get
			{
				return colour;
			}
			// Writes happen only when ColoursAreDifferent reports a change. The cached material
			// must already exist, which needs K to have been set with a renderer.
			set
			{
				if (Global.Helper.ColoursAreDifferent(colour, value))
				{
					colour = value;
					material.color = value;
					material.SetColor(WQ.C(6424), value);
				}
			}
		}

		public LinkedListNode<WK.TargetMarker> VisualTargetingNode
		{
			get;
			set;
		}

		public LinkedListNode<W> EffectiveTargetingNode
		{
			get;
			set;
		}

		public bool HasTargetingNode
		{
			get
			{
				return (EffectiveTargetingNode == null ? 1 : 0) == XQ.C(1972);
			}
		}

		public ETargetType EffectiveTargetType
		{
			get;
			set;
		}

		public ETargetType VisualTargetType
		{
			get;
			set;
		}

		public virtual bool IsUnderAttack
		{
			get
			{
				return WarriorsAttackingCount > XQ.C(1976);
			}
		}

		/// <summary>
		/// Regular and Auto weights come from global constants. Every other target type gets a
		/// constant.
		/// </summary>
		public virtual ZP TargetSelectionWeight
		{
			get
			{
				switch (EffectiveTargetType)
				{
				case ETargetType.Regular:
					return Global.Consts.Battle.Targeting.RegularTargetSelectionWeight;
				case ETargetType.Auto:
					return Global.Consts.Battle.Targeting.AutoTargetSelectionWeight;
				default:
					return ZP.D(XQ.C(1988));
				}
			}
		}

		public bool Targetable
		{
			get
			{
				return targetable;
			}
			set
			{
				targetable = value;
			}
		}

		public ZP Radius
		{
			get;
			set;
		}

		public ESide Side
		{
			get
			{
				return side;
			}
			set
			{
				side = value;
			}
		}

		public bool IsAlive
		{
			get
			{
				return ZP.H(HealthNow, ZP.D(XQ.C(1992)));
			}
		}

		/// <summary>
		/// Derived only from IsAlive, so the two cannot disagree.
		/// </summary>
		public bool IsDead
		{
			get
			{
				return (IsAlive ? 1 : 0) == XQ.C(1996);
			}
		}

		public ZP HealthNow
		{
			get;
			set;
		}

		public ZP HealthMax
		{
			get;
			set;
		}

		public ZP Height
		{
			get;
			set;
		}

		public ZP DamageMult
		{
			get;
			set;
		}

		public HL BoundingShape
		{
			get;
			set;
		}

		public LinkedListNode<W> SelectableNode
		{
			get;
			set;
		}

		public int WarriorsAttackingCount
		{
			get;
			set;
		}

		public bool HasNoAttackers
		{
			get
			{
				return WarriorsAttackingCount == XQ.C(2000);
			}
		}

		public App.Battle2.EntityPool<W>.MK InGridData
		{
			get;
			set;
		}

		/// <summary>
		/// Takes the current counter value as this entity's ID, then advances the shared counter.
		/// </summary>
		public W()
		{
			int id = nextUniqueId;
			nextUniqueId = id + XQ.C(2008);
			this.UniqueID = id;
		}
	}
}
