/*
 * Defines a battle-map element placed at a given position. C and E are rebuilt on every read from
 * the campaign battle map's width and height, each combined with Zoom and then with two constant
 * terms. D and F are fixed. Zoom starts from a constant and can be changed at any time.
 */
using UnityEngine;

namespace A {
    public sealed class BI : SH
    {
        private ZP zoom;

        public BI(BQ position)
        {
            this.Zoom = ZP.D(XQ.C(28692));
            this.G(BQ.G, position);
        }

        protected override ZP C => ZP.E(
            ZP.E(
                ZP.D(ZP.C(
                    Global.Consts.Campaign.BattleMap.Width,
                    this.Zoom
                )),
                ZP.D(XQ.C(28668))
            ),
            ZP.D(XQ.C(28672))
        );

        protected override ZP D => ZP.D(XQ.C(28676));

        protected override ZP E => ZP.E(
            ZP.E(
                ZP.D(ZP.C(
                    Global.Consts.Campaign.BattleMap.Height,
                    this.Zoom
                )),
                ZP.D(XQ.C(28680))
            ),
            ZP.D(XQ.C(28684))
        );

        protected override ZP F => ZP.D(XQ.C(28688));

        public ZP Zoom {
            get { return this.zoom; }
            set { this.zoom = value; }
        }
    }
}
