/*
 * Pools WB items for the EB base, giving each new one the DC and calling O on each release.
 */
namespace A
{
    public sealed partial class FB : EB<WB>
    {
        readonly DC dc;
        public FB (DC dc, int capacity) : base (capacity)
        {
            this.dc = dc;
        }

        public override WB C ()
        {
            var item = new WB ();
            item.N = dc;
            return item;
        }

        public override void E (WB item)
        {
            item.O ();
        }
    }
}
