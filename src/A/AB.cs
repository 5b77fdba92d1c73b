/*
 * Supplies MB items for EB: C creates one bound to world, E calls O on one.
 */
namespace A
{
	public sealed class AB: EB<MB>
	{
		private readonly DC world;

		public AB(DC world, int capacity): base(capacity)
		{
			this.world = world;
		}

		public override MB C()
		{
			MB item = new MB();
			item.set_N(world);
			return item;
		}

		public override void E(MB item)
		{
			item.O();
		}
	}
}
