/*
 * Pools inactive copies of a prefab: each copy keeps the prefab's name and the given DC, is
 * switched on when the EB base hands it out and switched off again when it is returned.
 */
using UnityEngine;
namespace A
{
    public sealed class DB : EB<W>
    {
        readonly DC dc;
        readonly GameObject prefab;
        public DB (DC dc, GameObject prefab, int capacity) : base (capacity)
        {
            this.dc = dc;
            this.prefab = prefab;
        }

        public override W C ()
        {
            var item = new W ();
            item.N = dc;
            item.K = UnityEngine.Object.Instantiate (prefab) as GameObject;
            item.K.name = prefab.name;
            item.K.active = false;
            return item;
        }

        public override void D (W item)
        {
            item.K.active = true;
        }

        public override void E (W item)
        {
            item.K.active = false;
        }
    }
}
