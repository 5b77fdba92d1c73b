using System.Collections.Generic;

namespace A
{
    /// <summary>
    /// The older strategist protocol that WC, VC and YC are written for: every think period the
    /// subclass picks, in C(), the item to buy (itemToBuy) and the level object it is bought at (targetLevelObj). The
    /// pick is then bought through the Strategist purchase step (price check, purchase, payment).
    /// </summary>
    public abstract class BD : Strategist
    {
        protected EMarketplaceItem itemToBuy = EMarketplaceItem.Unknown;
        protected V targetLevelObj;

        /// <summary>
        /// a: the battle; b: the opponent's strength; c: the time between two decisions.
        /// </summary>
        public void D(Battle a, ZP b, ZP c)
        {
            Init(a, c, ZP.D(0), false);
        }

        /// <summary>
        /// One turn of the opponent.
        /// </summary>
        public void D(ZP a)
        {
            Update(a);
        }

        /// <summary>
        /// Sets itemToBuy and targetLevelObj for this decision; targetLevelObj stays null when nothing is to be bought.
        /// </summary>
        protected abstract void C();

        /// <summary>
        /// Each decision offers exactly the one pick made by C(), so the purchase step always
        /// takes it; without a target level object nothing is offered.
        /// </summary>
        protected override void UpdateValidOptionsList()
        {
            C();
            m_allValidStrategicOptions = new List<StrategicOption>();
            FavoriteStrategicOption = null;
            if (targetLevelObj != null)
            {
                StrategicOption option = new StrategicOption(itemToBuy, m_battle.ItemManager.GetItemResourcePrice(itemToBuy));
                option.KeyModel = targetLevelObj;
                m_allValidStrategicOptions.Add(option);
            }
        }

        protected override FixedPoint RecalculateImportance(StrategicOption option)
        {
            option.Importance = (FixedPoint)1;
            return option.Importance;
        }
    }
}
