/*
 * Creates ZI items and links each into the owner's list A through B, unlinking it in C.
 */
using System.Collections.Generic;
namespace A
{
	public sealed class GB : FB<ZI>
	{
		public GB(YI owner, int size) : base(size)
		{
			this.owner = owner;
		}
		public override ZI A()
		{
			ZI instance = new ZI();
			return instance;
		}
		public override void B(ZI item)
		{
			((XI)item).C = this.owner.A.AddLast(item);
		}
		public override void C(ZI item)
		{
			// Removes by the entry B saved, then clears it.
			this.owner.A.Remove(((XI)item).C);
			((XI)item).C = null;
		}
	}
}
