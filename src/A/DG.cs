using System;
using System.Collections.Generic;
using UnityEngine;

namespace A
{
    public class DG : BG
    {
        /// <summary>
        /// Kept from the constructor so EG can read button, disabled-button and currency textures
        /// after construction.
        /// </summary>
        protected readonly CommonElements uiElements;
        private UG powerupButtons;
        private UG startGameplayButtons;
        private FastTexture[] texPowerupPics;
        private FastTexture[] texPowerupsPanelPics;
        /// <summary>
        /// One DK per slot, in the order of the item array chosen in the constructor; an entry's
        /// list index equals the index passed to its DK.
        /// </summary>
        private List<DK> powerups;

        public UG PowerupButtons
        {
            get => this.powerupButtons;
            private set => this.powerupButtons = value;
        }

        public UG StartGameplayButtons
        {
            get => this.startGameplayButtons;
            private set => this.startGameplayButtons = value;
        }

        public FastTexture[] TexPowerupPics
        {
            get => this.texPowerupPics;
            private set => this.texPowerupPics = value;
        }

        public FastTexture[] TexPowerupsPanelPics
        {
            get => this.texPowerupsPanelPics;
            private set => this.texPowerupsPanelPics = value;
        }

        public List<DK> Powerups
        {
            get => this.powerups;
            private set => this.powerups = value;
        }

        /// <summary>
        /// The game type is only consulted when both Side and MapNumber match their fixed values;
        /// any other side or map returns the fixed constant XQ.C(17512) != 0.
        /// </summary>
        protected bool IsTutorialRestricted
        {
            get
            {
                if ((int) base.get_F().Side != XQ.C(17496) || base.get_F().MapNumber != XQ.C(17500))
                    return XQ.C(17512) != 0;
                return ((int) base.get_F().GameType == XQ.C(17504) ? 1 : 0) == XQ.C(17508);
            }
        }

        /// <summary>
        /// Both button groups exist and have their C registered on the stage through add_G before
        /// any DK is built, and each DK receives this panel.
        /// </summary>
        protected DG(
            Stage stage,
            CommonElements commonElements,
            SharedPanelsElements sharedPanelsElements,
            int position)
            : base(stage, commonElements, ZP.C(ZP.D(XQ.C(17588)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(17592)), Stage.FixNoStretch), stage.Game.SharedState.Texts.C(WQ.C(11963)), commonElements.m_texBtnX, position)
        {
            this.uiElements = commonElements;
            this.StartGameplayButtons = new UG(this.m_game.Stylus, this.m_game.SoundPlayer);
            // Both groups use OnButtonGroupEvent, so an event from either group calls C on both.
            this.StartGameplayButtons.add_C(new EventHandler(this.OnButtonGroupEvent));
            stage.add_G(this.StartGameplayButtons.C);
            this.PowerupButtons = new UG(this.m_game.Stylus, this.m_game.SoundPlayer);
            this.PowerupButtons.add_C(new EventHandler(this.OnButtonGroupEvent));
            stage.add_G(this.PowerupButtons.C);
            this.TexPowerupPics = sharedPanelsElements.m_texPowerupPics;
            this.TexPowerupsPanelPics = sharedPanelsElements.m_texPowerupsPanelPics;
            this.Powerups = new List<DK>();
            EMarketplaceItem[] emarketplaceItemArray;
            // Side picks the item order: the item at array index N becomes Powerups[N] for both
            // sides.
            if ((int) base.get_F().Side == XQ.C(17596))
            {
                emarketplaceItemArray = new EMarketplaceItem[XQ.C(17600)];
                emarketplaceItemArray[XQ.C(17604)] = (EMarketplaceItem) XQ.C(17608);
                emarketplaceItemArray[XQ.C(17612)] = (EMarketplaceItem) XQ.C(17616);
                emarketplaceItemArray[XQ.C(17620)] = (EMarketplaceItem) XQ.C(17624);
                emarketplaceItemArray[XQ.C(17628)] = (EMarketplaceItem) XQ.C(17632);
                emarketplaceItemArray[XQ.C(17636)] = (EMarketplaceItem) XQ.C(17640);
                emarketplaceItemArray[XQ.C(17644)] = (EMarketplaceItem) XQ.C(17648);
                emarketplaceItemArray[XQ.C(17652)] = (EMarketplaceItem) XQ.C(17656);
                emarketplaceItemArray[XQ.C(17660)] = (EMarketplaceItem) XQ.C(17664);
            }
            else
            {
                emarketplaceItemArray = new EMarketplaceItem[XQ.C(17668)];
                emarketplaceItemArray[XQ.C(17672)] = (EMarketplaceItem) XQ.C(17676);
                emarketplaceItemArray[XQ.C(17680)] = (EMarketplaceItem) XQ.C(17684);
                emarketplaceItemArray[XQ.C(17688)] = (EMarketplaceItem) XQ.C(17692);
                emarketplaceItemArray[XQ.C(17696)] = (EMarketplaceItem) XQ.C(17700);
                emarketplaceItemArray[XQ.C(17704)] = (EMarketplaceItem) XQ.C(17708);
                emarketplaceItemArray[XQ.C(17712)] = (EMarketplaceItem) XQ.C(17716);
                emarketplaceItemArray[XQ.C(17720)] = (EMarketplaceItem) XQ.C(17724);
                emarketplaceItemArray[XQ.C(17728)] = (EMarketplaceItem) XQ.C(17732);
            }
            EMarketplaceItem[] numArray = emarketplaceItemArray;
            for (int index = XQ.C(17736); index < Global.Consts.Campaign.MaxPowerups; index += XQ.C(17752))
            {
                EMarketplaceItem emarketItem = numArray[index];
                // The cast goes through object, so an item data object that is not a PK throws
                // InvalidCastException here.
                PK itemWithState = (PK) (object) base.get_F().ItemManager.GetItemData(emarketItem);
                int primaryValue = itemWithState.get_F();
                int secondaryValue = itemWithState.get_E();
                int state1 = itemWithState.get_G();
                int state2 = state1;
                // Available items get two fixed states; otherwise both states start as the item's
                // get_G value.
                if (base.get_F().ItemManager.GetItemData(emarketItem).Available)
                {
                    state1 = XQ.C(17740);
                    state2 = XQ.C(17744);
                }
                // The elapsed time is capped at ZP.MaxValue, so a timestamp far in the past cannot push
                // a huge seconds value into the DK.
                TimeSpan timeSpan = DateTime.Now - itemWithState.get_E();
                ZP timePassed = !(timeSpan.TotalSeconds > ZP.MaxValue.ToDouble()) ? ZP.D(timeSpan.TotalSeconds) : ZP.MaxValue;
                // Every entry uses the same fixed offset from the panel's position argument.
                DK dk = new DK(this.m_game, this.uiElements, this, emarketItem, index, state1, primaryValue, state2, secondaryValue, timePassed, position + XQ.C(17748));
                this.Powerups.Add(dk);
            }
            // The hidden x is a multiple of ScreenWidth and the visible x is ScreenWidth divided
            // by a constant; each y goes through Stage.FixY.
            this.HiddenPanelPos = new BQ(ZP.D(Stage.ScreenWidth * XQ.csv(17756)), ZP.C(ZP.D(XQ.C(17760)), Stage.FixY));
            this.VisiblePanelPos = new BQ(ZP.D(Stage.ScreenWidth / XQ.C(17764)), ZP.C(ZP.D(XQ.C(17768)), Stage.FixY));
        }

        /// <summary>
        /// E calls this, so the start buttons' Active flag is refreshed whenever E runs.
        /// </summary>
        public void F()
        {
            this.StartGameplayButtons.Active = base.get_F();
        }

        /// <summary>The G names SharedPanels calls (F(), F(item), G(), I()).</summary>
        public void UpdateStartButtonsAvailability() { F(); }

        /// <summary>
        /// Same result as F(item): a fixed constant outside a restricted tutorial, otherwise true
        /// only for item XQ.C(17516).
        /// </summary>
        public bool IsSpellFree(EMarketplaceItem item) { return F(item); }

        public void ReturnAllSoldSpells() { G(); }

        public void UpdatePowerupTimers() { I(); }

        public bool F(EMarketplaceItem buttonEMarketplaceItem) => !this.IsTutorialRestricted ? XQ.C(17520) != 0 : (int) buttonEMarketplaceItem == XQ.C(17516);

        public void G()
        {
            // The refund runs first, while SharedState still records the selected spells;
            // ResetPowerupSelection then clears only the DK flags.
            DG.F(base.get_F());
            this.ResetPowerupSelection();
        }

        /// <summary>
        /// Each selected spell whose gold cost is above XQ.C(17524) passes that amount to
        /// PlayerGold.E, Game.Wrappers.OB and GoldSpentOnPowerups.F. Cheaper entries are skipped,
        /// but all entries are removed by the Clear, so a second call processes nothing.
        /// </summary>
        public static void F(SharedState sharedState)
        {
            foreach (KeyValuePair<EMarketplaceItem, Gold> keyValuePair in sharedState.SelectedSpellsWithCostsInGold)
            {
                int amount = keyValuePair.Value.ToInt();
                if (amount > XQ.C(17524))
                {
                    sharedState.PlayerGold.E(amount);
                    Game.Wrappers.OB(amount, XQ.C(17528) != 0);
                    sharedState.GoldSpentOnPowerups.F(amount);
                }
            }
            // Clearing inside the foreach would modify the collection during enumeration, which
            // standard .NET collections reject with an exception.
            sharedState.SelectedSpellsWithCostsInGold.Clear();
        }

        private void ResetPowerupSelection()
        {
            for (int index = XQ.C(17532); index < Global.Consts.Campaign.MaxPowerups; index += XQ.C(17544))
            {
                this.Powerups[index].IsSelected = XQ.C(17536) != 0;
                this.Powerups[index].Sold = XQ.C(17540) != 0;
            }
        }

        /// <summary>
        /// Entries whose StarsRequired is not zero are skipped. For an item F reports as free, both
        /// values become fixed constants instead of the item's get_F and get_E. A selected, unsold
        /// entry with either value nonzero has IsSelected set to a constant. Its elapsed time is
        /// capped as in the constructor, then all three values go to the DK's C.
        /// </summary>
        public void I()
        {
            for (int index = XQ.C(17548); index < Global.Consts.Campaign.MaxPowerups; index += XQ.C(17564))
            {
                if (this.Powerups[index].StarsRequired == 0)
                {
                    bool buttonBought = this.F(this.Powerups[index].EMarketItem);
                    PK emarketItemWithState = (PK) (object) base.get_F().ItemManager.GetItemData(this.Powerups[index].EMarketItem);
                    int primaryValue = !buttonBought ? emarketItemWithState.get_F() : XQ.C(17552);
                    int secondaryValue = !buttonBought ? emarketItemWithState.get_E() : XQ.C(17556);
                    if (this.Powerups[index].IsSelected)
                    {
                        if (!this.Powerups[index].Sold && (primaryValue != 0 || secondaryValue != 0))
                            this.Powerups[index].IsSelected = XQ.C(17560) != 0;
                    }
                    TimeSpan timeSpan = DateTime.Now - emarketItemWithState.get_E();
                    ZP timePassed = !(timeSpan.TotalSeconds > ZP.MaxValue.ToDouble()) ? ZP.D(timeSpan.TotalSeconds) : ZP.MaxValue;
                    this.Powerups[index].C(primaryValue, secondaryValue, timePassed);
                }
            }
        }

        private void OnButtonGroupEvent(object sender, EventArgs e)
        {
            // Both groups are updated whichever one raised the event.
            this.StartGameplayButtons.C();
            this.PowerupButtons.C();
        }

        /// <summary>
        /// RefreshAvailablePowerups runs last, after both Active flags are set, and calls F only on
        /// entries whose item is Available.
        /// </summary>
        protected override void E()
        {
            this.PowerupButtons.Active = base.get_F();
            this.F();
            this.RefreshAvailablePowerups();
        }

        private void RefreshAvailablePowerups()
        {
            foreach (DK powerup in this.Powerups)
            {
                if (base.get_F().ItemManager.GetItemData(powerup.EMarketItem).Available)
                    powerup.F();
            }
        }

        /// <summary>
        /// EG uses this in a restricted tutorial: the start buttons enable only when an entry
        /// holding item XQ.C(17568) is selected.
        /// </summary>
        public bool IsTutorialPowerupSelected()
        {
            foreach (DK powerup in this.Powerups)
            {
                if ((int) powerup.EMarketItem == XQ.C(17568) && powerup.IsSelected)
                    return XQ.C(17572) != 0;
            }
            return XQ.C(17576) != 0;
        }

        /// <summary>
        /// The base update runs first, then each entry receives base.get_F() and the same
        /// deltaTime.
        /// </summary>
        public override void C(ZP deltaTime)
        {
            base.C(deltaTime);
            for (int index = XQ.C(17580); index < Global.Consts.Campaign.MaxPowerups; index += XQ.C(17584))
                this.Powerups[index].C(base.get_F(), deltaTime);
        }
    }
}
