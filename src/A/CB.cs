/*
 * Pools M items that all share the same battle, DC, update list and depth value. It builds them in
 * C and lends and takes them back through the EB base's free list. Returned items have their own
 * Free called before they go back to the pool.
 */
using System.Collections.Generic;
namespace A
{
    public sealed class CB : EB<M>
    {
        readonly global::Battle battle;
        readonly DC dc;
        readonly System.Collections.Generic.List<object> objects;
        readonly int value;
        public CB (global::Battle battle, DC dc, System.Collections.Generic.List<object> objects, int capacity, int value) : base (capacity)
        {
            this.battle = battle;
            this.dc = dc;
            this.objects = objects;
            this.value = value;
        }

        public override M C ()
        {
            var item = new M ();
            item.Battle = battle;
            item.Gui = dc;
            item.Updates = objects;
            item.Depth = value;
            return item;
        }

        public override void D (M item)
        {
        }

        public override void E (M item)
        {
            item.Free ();
        }

        public M Allocate () { return F (); }

        public void Free (M item) { G (item); }

        /// <summary>
        /// Fills the free list up to the capacity given to the constructor, creating items with C.
        /// </summary>
        public void Update () { AllocateMax (); }
    }
}
