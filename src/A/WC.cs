/*
 * Buys according to an ordered list of FD tactics, building on BD. D(Battle, ZP) stores the battle
 * and passes to the inherited D(Battle, ZP, ZP) a value lerped from b and varied by a random draw,
 * and D(FD) appends tactics. C() asks each tactic in order, lets it write itemToBuy and
 * targetLevelObj by ref, and stops at the first item that differs from a fixed value.
 */
using System;
using System.Collections.Generic;

namespace A
{
    public sealed class WC : BD
    {
        protected List<FD> tactics = new List<FD>();

        public WC()
        {
        }

        public void D(Battle a, ZP b)
        {
            this.m_battle = a;

            ZP c = ZP.C(EQ.Lerp(ZP.D(XQ.csv(5612)), ZP.D(XQ.csv(5616)),
                    ZP.F(ZP.D(XQ.csv(5620)), ZP.C(ZP.F(ZP.D(XQ.csv(5624)), b), ZP.F(ZP.D(XQ.csv(5628)), b)))),
                ZP.D(UnityEngine.Random.Range(XQ.csv(5632), XQ.csv(5636))));

            this.D(a, b, c);
        }

        public void D(FD a)
        {
            this.tactics.Add(a);
        }

        protected override void C()
        {
            foreach (FD a in this.tactics) {
                if (a.C()) {

                    a.C(ref this.itemToBuy, ref this.targetLevelObj);

                    if ((int)this.itemToBuy != XQ.C(5640)) {
                        break;
                    }
                }
            }
        }
    }
}
