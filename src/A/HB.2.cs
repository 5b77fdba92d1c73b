/*
 * Creates VI items, links each into the owner's list A on B and unlinks it on C.
 */
namespace A
{
	public sealed class HB : FB<VI>
	{
		public HB(YI owner, int size) : base(size)
		{
			this.owner = owner;
		}
		public override VI A()
		{
			VI instance = new VI();
			return instance;
		}
		public override void B(VI item)
		{
			((XI)item).C = this.owner.A.AddLast(item);
			// Each add also resets the item's C, D.A and E from KV.
			item.C = (Z)null;
			item.C = KV.A(2276);
			item.D.A = KV.bxo(2280);
			item.E = KV.A(2284);
		}
		public override void C(VI item)
		{
			this.owner.A.Remove(((XI)item).C);
			((XI)item).C = null;
		}
	}
}
