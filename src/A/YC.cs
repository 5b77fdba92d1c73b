/*
 * Buys a marketplace item drawn at random against priorities, and targets a building of the side
 * that item's warrior belongs to. D(Battle, ZP) stores the battle and marketplace and passes a
 * lerped, randomly varied value to the inherited D(Battle, ZP, ZP). D(EMarketplaceItem, ZP)
 * appends items and folds each priority into totalPriority. C() draws an item, maps it to a
 * warrior side and then to a building type, and targets the first level object of that type.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace A
{
    public sealed class YC : BD
    {
        protected Marketplace marketplace;
        protected List<YC.WeightedItem> items = new List<YC.WeightedItem>();
        protected ZP totalPriority = ZP.D(XQ.csv(5680));

        public YC()
        {
        }

        public void D(Battle a, ZP b)
        {
            this.m_battle = a;
            this.marketplace = a.GUI.C;

            ZP c = ZP.C(EQ.Lerp(ZP.D(XQ.csv(5644)), ZP.D(XQ.csv(5648)), b),
                ZP.D(UnityEngine.Random.Range(XQ.csv(5652), XQ.csv(5656))));

            this.D(a, b, c);
        }

        public void D(EMarketplaceItem a, ZP b)
        {
            YC.WeightedItem item = new YC.WeightedItem();
            item.Item = a;
            item.Priority = b;
            this.items.Add(item);
            // Duplicate items are allowed, and each call folds its priority in again.
            this.totalPriority = ZP.E(this.totalPriority, b);
        }

        protected override void C()
        {
            // Weighted draw over the items. If the list is empty, itemToBuy keeps its previous value.
            ZP a = ZP.D(UnityEngine.Random.Range(XQ.csv(5660), this.totalPriority.ToFloat()));
            foreach (YC.WeightedItem b in this.items) {

                this.itemToBuy = b.Item;
                a = ZP.F(a, b.Priority);
                if (ZP.E(a, ZP.D(XQ.csv(5664)))) {
                    break;
                }
            }

            // This lookup runs even after an empty draw, so the warrior type then comes from
            // whatever item was set before.
            EWarrior c = Marketplace.GetWarriorType(this.itemToBuy);
            ESide d = FJ.GetWarriorSide(c);

            ELevelObj e = (ELevelObj)(((int)d != XQ.C(5668)) ?
                XQ.C(5676) :
                XQ.C(5672));

            this.targetLevelObj = this.m_battle.Game.World.LevelObjs.FirstOfType(e);
        }

        protected sealed class WeightedItem
        {
            public EMarketplaceItem Item;
            public ZP Priority;
        }
    }
}
