using System.Collections.Generic;

namespace A
{
    /// <summary>
    /// One group of the opponent's plan (WC) under the older protocol: the measurements that
    /// invalidate it, its options, and a weighted pick of one option with its target level object.
    /// </summary>
    public sealed class FD : SubStrategy
    {
        /// <summary>
        /// The measurement kind, with the values of SubStrategy.EMeasurementType.
        /// </summary>
        public enum CD
        {
        }

        /// <summary>
        /// The side is taken from the first option's item, as the group only holds items of the
        /// side it plays.
        /// </summary>
        public FD(Battle a) : base(a, ESide.Unknown)
        {
        }

        public void C(FD.CD a, int b)
        {
            InvalidIf((EMeasurementType)a, b);
        }

        public void C(EStrategicOption a, EMarketplaceItem b, List<ZP> c)
        {
            if (AllOptionsList.Count == 0)
            {
                m_eSide = Marketplace.GetMarketplaceItemSide(b);
            }
            AddOption(a, b, c);
        }

        public bool C()
        {
            return IsValid();
        }

        /// <summary>
        /// Rescores every option and picks one at random, weighted by importance. With no importance
        /// at all the item is Unknown and the target null.
        /// </summary>
        public void C(ref EMarketplaceItem a, ref V b)
        {
            a = EMarketplaceItem.Unknown;
            b = null;

            FixedPoint total = (FixedPoint)0;
            foreach (Strategist.StrategicOption option in AllOptionsList)
            {
                total += RecalculateImportance(option);
            }
            if (total <= (FixedPoint)0)
            {
                return;
            }

            FixedPoint decision = total * (FixedPoint)UnityEngine.Random.value;
            foreach (Strategist.StrategicOption option in AllOptionsList)
            {
                a = option.MarketplaceItem;
                b = option.KeyModel as V;
                decision -= option.Importance;
                if (decision <= (FixedPoint)0)
                {
                    break;
                }
            }
        }
    }
}
