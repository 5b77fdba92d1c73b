/*
 * Shows a one-time offer panel with a timer box, the offer picture, a message and a price button.
 * Pressing the button raises OfferBought and starts an in-app purchase. The success and failure
 * handlers registered on m_game.InAppPurchases then update the shared offer flags. The price shown
 * is the last stored price, or one built from the constants when none is stored, and SetPrice
 * saves it back.
 */
namespace A
{
    using System;
    using static Global;
    using UnityEngine;

    public sealed class YF : BG
    {
        private readonly TB BtnPicBack;
        private readonly WB TxtBtnTimer;
        private readonly YB TxtBtnTimerControl;
        private readonly TB BtnPic;
        private readonly R m_offerInfo;
        private readonly UB m_btnGet;
        private readonly ZD m_btnGetButton;
        private readonly QM m_uniqueOffer;

        public event System.EventHandler OfferBought;

        public YF(Stage p_stage, CommonElements p_commonElements, SharedPanelsElements p_sharedPanelsElements, FastTexture p_offerPic, int p_depth)
			: base(p_stage, p_commonElements, ZP.C(ZP.D(924), Stage.FixNoStretch), ZP.C(ZP.D(594), Stage.FixNoStretch),
			p_stage.Game.SharedState.Texts.C(WQ.SpecialOfferScreenTitle), p_commonElements.m_texBtnX, p_depth)
        {
            this.BtnPicBack = p_stage.Game.World.Sprites.C();
            this.BtnPicBack.Texture = p_sharedPanelsElements.m_texSpecialOfferTimerBox;
            this.BtnPicBack.P();
            this.BtnPicBack.set_H(ZP.C(this.BtnPicBack.get_H(), ZP.D(28)));
            this.BtnPicBack.set_I(ZP.C(this.BtnPicBack.get_I(), ZP.D(-240)));
            this.BtnPicBack.set_E((p_depth + 3));
            this.TxtBtnTimer = p_stage.Game.World.Texts.C();
            this.TxtBtnTimer.Font = p_commonElements.FontMain;
            this.TxtBtnTimer.set_F((p_stage.Game.SharedState.Side == ESide.Chaos ? Consts.UI.FontColour.ChaosPanelTitleTextColour : Consts.UI.FontColour.OrderPanelTitleTextColour));
            this.TxtBtnTimer.Text = string.Empty;
            this.TxtBtnTimer.S();
            this.TxtBtnTimer.set_E((p_depth + 4));
            this.TxtBtnTimer.set_G(ZP.D(-21));
            this.TxtBtnTimerControl = new YB(this.TxtBtnTimer, YB.XB.D);
            this.BtnPic = p_stage.Game.World.Sprites.C();
            this.BtnPic.Texture = p_offerPic;
            this.BtnPic.P();
            this.BtnPic.set_E((p_depth + 4));
            // The message position is derived from the background's H value, so the base
            // constructor must have created SpritePanelBackground first.
            BQ l_infoPos = new BQ(ZP.C(SpritePanelBackground.get_H(), ZP.D(-10)), ZP.C(ZP.D(0), Stage.FixNoStretch));
            this.m_offerInfo = new R(p_stage.Game.World, p_commonElements.FontSmall, Consts.UI.Helper.Scale.OrderDescFinal, p_depth + 4, EHorizontalAlignment.Middle);
            this.m_offerInfo.set_J(ZP.D(1));
            this.m_offerInfo.I(BQ.D(Vector2.zero), l_infoPos, WQ.SpecialOfferMessage);
            this.m_offerInfo.H(Consts.UI.FontColour.OrderMenuInfoTextColour);
            this.m_offerInfo.K(ZP.D(6));
            this.m_btnGet = new UB(p_stage.Game.World, p_commonElements.m_texBtnEmpty[0], p_commonElements.FontMain);
            this.m_btnGet.Position = new BQ(ZP.D(87), ZP.C(ZP.D(-176), Stage.FixNoStretch));
            this.m_btnGet.FontScale = ZP.D(28);
            this.m_btnGet.set_F((p_stage.Game.SharedState.Side == ESide.Chaos ? Consts.UI.FontColour.ChaosRealMoney : Consts.UI.FontColour.OrderRealMoney));
            this.m_btnGet.set_E((p_depth + 4));
            this.m_btnGet.set_C(ZP.D(6));

            // A non-empty stored price takes priority. Otherwise the constant price and the
            // currency sign are joined into the text.
            string nextCoinPrice = string.IsNullOrEmpty(F().OneTimeOfferLastPrice) ? (Consts.OneTimeOffers.PriceUSD.C(WQ.C(11841)) + WQ.CurrencySign) : F().OneTimeOfferLastPrice;
            this.SetPrice(nextCoinPrice);
            this.m_btnGetButton = AE.C(m_btnGet);
            this.m_btnGetButton.add_C(new System.EventHandler(this.OnBtnGetClicked));
            this.RelatedButtons.C(this.m_btnGetButton);
            this.m_uniqueOffer = new QM();
            // Registered during construction, so purchase results reach this panel from the moment
            // it exists.
            m_game.InAppPurchases.add_G(new System.EventHandler(this.OnPurchaseSucceeded));
            m_game.InAppPurchases.add_H(new System.EventHandler(this.OnPurchaseFailed));
            // Hidden at -650 FixX units, while the visible position is half the screen width.
            this.HiddenPanelPos = new BQ(ZP.C(ZP.D(-650), Stage.FixX), ZP.C(ZP.D(0), Stage.FixY));
            this.VisiblePanelPos = new BQ(ZP.D(Stage.ScreenWidth / 2), ZP.C(ZP.D(0), Stage.FixY));
        }

        public ZD BtnGet {
            get {
                return this.m_btnGetButton;
            }
        }

        /// <summary>
        /// On success, the in-progress flag is cleared and the ended, rewards and updates flags on
        /// F() are set. On failure, only the in-progress flag is cleared.
        /// </summary>
        private void OnPurchaseSucceeded(object p_sender, System.EventArgs p_parameter)
        {
            this.F().OneTimeOfferPurchaseInProgress = (0 == 1);
            this.F().OneTimeOfferEnded = (1 == 1);
            this.F().CheckForRewards = (1 == 1);
            this.F().CheckForUpdates = (1 == 1);
        }

        private void OnPurchaseFailed(object p_sender, System.EventArgs p_parameter)
        {
            this.F().OneTimeOfferPurchaseInProgress = (0 == 1);
        }

        private void OnBtnGetClicked(object p_sender, System.EventArgs p_parameter)
        {
            this.Purchase(Consts.OneTimeOffers.PriceUSD, Consts.OneTimeOffers.RewardDiamonds);
        }

        /// <summary>
        /// In the editor, the failure handler runs and OfferBought is raised. Separately, whenever
        /// NO.C(m_game) returns false, OfferBought is raised and InAppPurchases.G is called with
        /// the price and the diamond reward.
        /// </summary>
        private void Purchase(ZP p_coinsAmmount, int p_coins)
        {
            if (Application.isEditor)
            {
                this.OnPurchaseFailed(this, System.EventArgs.Empty);
                EM.C(OfferBought, this);
            }
            if (!NO.C(m_game))
            {
                EM.C(OfferBought, this);
                m_game.InAppPurchases.G(p_coinsAmmount, p_coins);
            }
        }

        /// <summary>
        /// A null or empty price leaves both the button text and the stored price unchanged.
        /// Otherwise both are set to the same value.
        /// </summary>
        private void SetPrice(string p_nextCoinPrice)
        {
            if (!string.IsNullOrEmpty(p_nextCoinPrice))
            {
                this.m_btnGet.Text = p_nextCoinPrice;
                F().OneTimeOfferLastPrice = p_nextCoinPrice;
            }
        }
    }
}
