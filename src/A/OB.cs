/*
 * Describes a shop offer whose discount, expiry, item and currency are fixed at construction, with
 * IsShown the only field callers can change. C() chooses the currency picture. C(price) discounts
 * only Gold prices and D(price) discounts only Diamonds prices, and both return other prices
 * unchanged.
 */
using System;
namespace A
{
    public sealed class OB
    {
        private int percentDiscount;
        private DateTime timeValidUntil;
        private EMarketplaceItem marketplaceItem;
        private EShopOfferCurrency currency;
        private bool isShown;

        public OB (int percentDiscount, DateTime timeValidUntil, EMarketplaceItem marketplaceItem, EShopOfferCurrency currency)
        {
            PercentDiscount = percentDiscount;
            TimeValidUntil = timeValidUntil;
            MarketplaceItem = marketplaceItem;
            Currency = currency;
        }

        public int PercentDiscount {
            get { return percentDiscount; }

            private set { percentDiscount = value; }
        }

        public DateTime TimeValidUntil {
            get { return timeValidUntil; }

            private set { timeValidUntil = value; }
        }

        public EMarketplaceItem MarketplaceItem {
            get { return marketplaceItem; }

            private set { marketplaceItem = value; }
        }

        public EShopOfferCurrency Currency {
            get { return currency; }

            private set { currency = value; }
        }

        public bool IsShown {
            get { return isShown; }

            set { isShown = value; }
        }

        public ECurrencyPic C ()
        {
            // Any currency other than Gold maps to the diamond picture.
            return (Currency == EShopOfferCurrency.Gold) ? ECurrencyPic.GoldEnabled : ECurrencyPic.DiamondEnabled;
        }

        public int C (int price)
        {
            if (Currency == EShopOfferCurrency.Diamonds) {
                return price;
            }
            // PercentDiscount / 100f is float division, so a discount of 25 gives 0.75. Math.Max
            // keeps the result at 1 or more, so even a full discount still charges 1.
            var factor = ZP.D (1f - PercentDiscount / 100f);
            return Math.Max (EQ.RoundToInt (ZP.C (ZP.D (price), factor)), 1);
        }

        public int D (int price)
        {
            if (Currency == EShopOfferCurrency.Gold) {
                return price;
            }
            // Uses the same factor and floor of 1 as C(price), applied here only to Diamonds
            // prices.
            var factor = ZP.D (1f - PercentDiscount / 100f);
            return Math.Max (EQ.RoundToInt (ZP.C (ZP.D (price), factor)), 1);
        }
    }
}
