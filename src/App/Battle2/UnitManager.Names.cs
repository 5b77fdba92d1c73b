using System.Collections.Generic;

namespace App.Battle2
{
	/// <summary>
	/// The names the battle stage, the god and the souls use for the warrior lists' members.
	/// </summary>
	public sealed partial class UnitManager
	{
		public sealed partial class UnitNodes
		{
			/// <summary>The side-list node, as the battle stage names it.</summary>
			public LinkedListNode<WarriorView> BySide
			{
				get { return this.SideNode; }
				set { this.SideNode = value; }
			}
		}

		public LinkedList<WarriorView> All
		{
			get { return this.AllWarriors; }
		}

		public LinkedList<WarriorView> List(ESide side)
		{
			return this.GetUnitsBySide(side);
		}

		public LinkedList<WarriorView> C(ESide side)
		{
			return this.GetUnitsBySide(side);
		}

		public bool HaveEnemyWarriorsInOurTerritory(ESide side)
		{
			return this.HasUnitOnSide(side);
		}

		public void E(WarriorView unit)
		{
			this.Despawn(unit);
		}

		public WarriorView C(PanelPosition position, ESide side)
		{
			return this.FindNearest(position, side);
		}

		/// <summary>The warriors of one kind (the tutorial's list by kind).</summary>
		public LinkedList<WarriorView> C(EWarrior kind)
		{
			return this.GetUnitsByKind(kind);
		}

		/// <summary>The warrior of one kind nearest to a ground point.</summary>
		public WarriorView C(PanelPosition position, EWarrior kind)
		{
			return this.FindNearestOfKind(position, kind);
		}

		public WarriorView C(PanelPosition center, Measure radius, ESide side)
		{
			return this.PickRandomInArea(center, radius, side);
		}
	}
}
