/*
 * Supplies TB items for EB: C creates one bound to world, E calls O on one.
 */
namespace A
{
	public sealed class BB: EB<TB>
	{
		private readonly DC world;

		public BB(DC world, int capacity): base(capacity)
		{
			this.world = world;
		}

		public override TB C()
		{
			TB item = new TB();
			item.set_N(world);
			return item;
		}

		public override void E(TB item)
		{
			item.O();
		}
	}
}
