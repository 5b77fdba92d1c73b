/*
 * Adds three start buttons (normal, better, best) to the powerup panel. It also adds their labels,
 * two currency icons with price labels, and three resource bonus displays. The constructor creates
 * and textures each element according to IsTutorialRestricted and Side, adds each button to
 * StartGameplayButtons, and places labels and icons relative to the current button positions. It
 * then registers those labels and icons with m_lockedEntitiesManager against their button sprites.
 * Each C call runs the base update, sets the buttons' enabled look, and recomputes button and
 * bonus positions from base.get_F(). It finishes with m_lockedEntitiesManager.D, after every
 * position is set.
 */
using UnityEngine;

namespace A
{
    public sealed class EG : DG
    {
        private readonly TB normalStartSprite;
        private readonly TB betterStartSprite;
        private readonly TB bestStartSprite;
        private readonly TB betterCurrencySprite;
        private readonly TB bestCurrencySprite;
        private readonly WB normalStartLabel;
        private readonly WB betterStartLabel;
        private readonly WB bestStartLabel;
        private readonly WB betterPriceLabel;
        private readonly WB bestPriceLabel;
        /// <summary>
        /// Unlike the labels, these bonus displays are not locked to sprites; C sets their
        /// CenterPos on every call.
        /// </summary>
        private readonly WD betterFaithOrRageBonus;
        private readonly WD betterFoodBonus;
        private readonly WD bestFoodBonus;
        private readonly WB bestBonusLabel;
        /// <summary>
        /// Assigned once in the constructor through the private setters.
        /// </summary>
        private ZD btnNormalStart;
        private ZD btnBetterStart;
        private ZD btnBestStart;

        public EG(
            Stage stage,
            CommonElements commonElements,
            SharedPanelsElements sharedPanelsElements,
            int position)
            : base(stage, commonElements, sharedPanelsElements, position)
        {
            // isOrder selects textures, colours, bonus values and offsets below; any Side other
            // than XQ.C(17872) gets the Chaos choice.
            bool isOrder = (int) base.get_F().Side == XQ.C(17872);
            this.normalStartSprite = base.get_F().Sprites.C();
            // This first texture follows IsTutorialRestricted, but C replaces it on every call
            // through SetStartButtonsEnabled.
            this.normalStartSprite.Texture = !this.IsTutorialRestricted ? commonElements.m_texBtnEmpty[XQ.C(17880)] : this.uiElements.m_texBtnEmptyDisabled[XQ.C(17876)];
            this.normalStartSprite.P();
            // set_I receives ZP.C of its own current value and a constant, so the result depends
            // on the value right after P.
            this.normalStartSprite.set_I(ZP.C(this.normalStartSprite.get_I(), ZP.D(XQ.csv(17884))));
            this.normalStartSprite.set_E(position + XQ.C(17888));
            this.BtnNormalStart = AE.C(normalStartSprite);
            // Active is true only when IsTutorialRestricted, as 0 or 1, equals XQ.C(17892); C
            // recomputes it on every call.
            this.BtnNormalStart.Active = (this.IsTutorialRestricted ? 1 : 0) == XQ.C(17892);
            // Being in StartGameplayButtons puts this button under the group's Active flag from F
            // and the C call from OnButtonGroupEvent.
            this.StartGameplayButtons.C(this.BtnNormalStart);
            this.betterStartSprite = base.get_F().Sprites.C();
            this.betterStartSprite.Texture = !this.IsTutorialRestricted ? commonElements.m_texBtnEmpty[XQ.C(17900)] : this.uiElements.m_texBtnEmptyDisabled[XQ.C(17896)];
            this.betterStartSprite.P();
            this.betterStartSprite.set_I(ZP.C(this.betterStartSprite.get_I(), ZP.D(XQ.csv(17904))));
            this.betterStartSprite.set_E(position + XQ.C(17908));
            this.BtnBetterStart = AE.C(betterStartSprite);
            this.BtnBetterStart.Active = (this.IsTutorialRestricted ? 1 : 0) == XQ.C(17912);
            this.StartGameplayButtons.C(this.BtnBetterStart);
            this.bestStartSprite = base.get_F().Sprites.C();
            this.bestStartSprite.Texture = !this.IsTutorialRestricted ? commonElements.m_texBtnEmpty[XQ.C(17920)] : this.uiElements.m_texBtnEmptyDisabled[XQ.C(17916)];
            this.bestStartSprite.P();
            this.bestStartSprite.set_I(ZP.C(this.bestStartSprite.get_I(), ZP.D(XQ.csv(17924))));
            this.bestStartSprite.set_E(position + XQ.C(17928));
            this.BtnBestStart = AE.C(bestStartSprite);
            this.BtnBestStart.Active = (this.IsTutorialRestricted ? 1 : 0) == XQ.C(17932);
            this.StartGameplayButtons.C(this.BtnBestStart);
            this.betterCurrencySprite = base.get_F().Sprites.C();
            // The currency icon index switches with IsTutorialRestricted, in the same way the
            // button textures switch between enabled and disabled.
            this.betterCurrencySprite.Texture = this.uiElements.m_texCurrency[!this.IsTutorialRestricted ? XQ.C(17940) : XQ.C(17936)];
            this.betterCurrencySprite.P();
            this.betterCurrencySprite.set_G(ZP.D(XQ.csv(17944)));
            this.betterCurrencySprite.set_E(position + XQ.C(17948));
            this.bestCurrencySprite = base.get_F().Sprites.C();
            this.bestCurrencySprite.Texture = this.uiElements.m_texCurrency[!this.IsTutorialRestricted ? XQ.C(17956) : XQ.C(17952)];
            this.bestCurrencySprite.P();
            this.bestCurrencySprite.set_G(ZP.D(XQ.csv(17960)));
            this.bestCurrencySprite.set_E(position + XQ.C(17964));
            // The three start labels share one text key and font; they differ only in offset, side
            // colour and the set_G constant.
            this.normalStartLabel = base.get_F().Texts.C();
            this.normalStartLabel.Font = commonElements.FontSmall;
            this.normalStartLabel.Text = base.get_F().Texts.C(WQ.C(9166));
            this.normalStartLabel.set_E(position + XQ.C(17968));
            this.normalStartLabel.set_F(!isOrder ? Global.Consts.UI.FontColour.ChaosPanelTitleTextColour : Global.Consts.UI.FontColour.OrderPanelTitleTextColour);
            this.normalStartLabel.S();
            this.normalStartLabel.set_G(ZP.D(XQ.csv(17972)));
            this.betterStartLabel = base.get_F().Texts.C();
            this.betterStartLabel.Font = commonElements.FontSmall;
            this.betterStartLabel.Text = base.get_F().Texts.C(WQ.C(9166));
            this.betterStartLabel.set_E(position + XQ.C(17976));
            this.betterStartLabel.set_F(!isOrder ? Global.Consts.UI.FontColour.ChaosPanelTitleTextColour : Global.Consts.UI.FontColour.OrderPanelTitleTextColour);
            this.betterStartLabel.S();
            this.betterStartLabel.set_G(ZP.D(XQ.csv(17980)));
            this.bestStartLabel = base.get_F().Texts.C();
            this.bestStartLabel.Font = commonElements.FontSmall;
            this.bestStartLabel.Text = base.get_F().Texts.C(WQ.C(9166));
            this.bestStartLabel.set_E(position + XQ.C(17984));
            this.bestStartLabel.set_F(!isOrder ? Global.Consts.UI.FontColour.ChaosPanelTitleTextColour : Global.Consts.UI.FontColour.OrderPanelTitleTextColour);
            this.bestStartLabel.S();
            this.bestStartLabel.set_G(ZP.D(XQ.csv(17988)));
            this.betterPriceLabel = base.get_F().Texts.C();
            this.betterPriceLabel.Font = commonElements.FontSmall;
            // The price text is built once from Global.Consts, so a later change to PriceDiamonds
            // is not shown.
            this.betterPriceLabel.Text = Global.Consts.Battle.StartBonuses.Better.PriceDiamonds.ToString();
            this.betterPriceLabel.set_E(position + XQ.C(17992));
            this.betterPriceLabel.S();
            // Both price labels use OrderDiamondsCurrency for either side.
            this.betterPriceLabel.set_F(Global.Consts.UI.FontColour.OrderDiamondsCurrency);
            this.betterPriceLabel.set_G(ZP.D(XQ.csv(17996)));
            this.bestPriceLabel = base.get_F().Texts.C();
            this.bestPriceLabel.Font = commonElements.FontSmall;
            this.bestPriceLabel.Text = Global.Consts.Battle.StartBonuses.Best.PriceDiamonds.ToString();
            this.bestPriceLabel.set_E(position + XQ.C(18000));
            this.bestPriceLabel.S();
            this.bestPriceLabel.set_F(Global.Consts.UI.FontColour.OrderDiamondsCurrency);
            this.bestPriceLabel.set_G(ZP.D(XQ.csv(18004)));
            // fastTexture1 goes with the faith or rage bonus, and fastTexture2 is shared by both
            // food bonuses.
            FastTexture fastTexture1 = !isOrder ? sharedPanelsElements.m_texBattleResourcesPics[XQ.C(18012)] : sharedPanelsElements.m_texBattleResourcesPics[XQ.C(18008)];
            FastTexture fastTexture2 = !isOrder ? sharedPanelsElements.m_texBattleResourcesPics[XQ.C(18020)] : sharedPanelsElements.m_texBattleResourcesPics[XQ.C(18016)];
            int betterRageOrFaith = !isOrder ? Global.Consts.Battle.StartBonuses.Better.Rage : Global.Consts.Battle.StartBonuses.Better.Faith;
            int betterChaosOrOrderFood = !isOrder ? Global.Consts.Battle.StartBonuses.Better.ChaosFood : Global.Consts.Battle.StartBonuses.Better.OrderFood;
            int bestChaosOrOrderFood = !isOrder ? Global.Consts.Battle.StartBonuses.Best.ChaosFood : Global.Consts.Battle.StartBonuses.Best.OrderFood;
            Color color = !isOrder ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMenuInfoTextColour;
            this.betterFaithOrRageBonus = new WD(base.get_F(), fastTexture1, commonElements.FontSmall, color, betterRageOrFaith, position + XQ.C(18024));
            this.betterFoodBonus = new WD(base.get_F(), fastTexture2, commonElements.FontSmall, color, betterChaosOrOrderFood, position + XQ.C(18028));
            this.bestFoodBonus = new WD(base.get_F(), fastTexture2, commonElements.FontSmall, color, bestChaosOrOrderFood, position + XQ.C(18032));
            this.bestBonusLabel = base.get_F().Texts.C();
            this.bestBonusLabel.Font = commonElements.FontSmall;
            // The text is WQ.C(3434) followed by the side-specific localized text.
            this.bestBonusLabel.Text = WQ.C(3434) + (!isOrder ? base.get_F().Texts.C(WQ.C(12009)) : base.get_F().Texts.C(WQ.C(11996)));
            this.bestBonusLabel.S();
            this.bestBonusLabel.set_E(position + XQ.C(18036));
            this.bestBonusLabel.set_G(ZP.D(XQ.csv(18040)));
            this.bestBonusLabel.set_F(!isOrder ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMenuInfoTextColour);
            // All three start labels use this one vertical offset.
            ZP labelOffsetY = !isOrder ? ZP.C(ZP.D(XQ.C(18048)), Stage.FixNoStretch) : ZP.C(ZP.D(XQ.C(18044)), Stage.FixNoStretch);
            // Labels are placed relative to the button positions at this moment. C later moves the
            // buttons but not these labels. Instead, m_lockedEntitiesManager ties each label to its sprite.
            this.normalStartLabel.set_D(BQ.L(this.BtnNormalStart.Entity.get_D(), new BQ(ZP.C(ZP.D(XQ.C(18052)), Stage.FixNoStretch), labelOffsetY)));
            this.betterStartLabel.set_D(BQ.L(this.BtnBetterStart.Entity.get_D(), new BQ(ZP.C(ZP.D(XQ.C(18056)), Stage.FixNoStretch), labelOffsetY)));
            // The icon's x offset depends on the better label's get_H and Scale, so the label's
            // text and scale must be set before this line.
            this.betterCurrencySprite.set_D(BQ.L(this.BtnBetterStart.Entity.get_D(), new BQ(ZP.E(ZP.C(ZP.D(XQ.C(18060)), Stage.FixNoStretch), ZP.D(ZP.C(this.betterStartLabel.get_H(), this.betterStartLabel.Scale), ZP.D(XQ.C(18064)))), ZP.C(ZP.D(XQ.C(18068)), Stage.FixNoStretch))));
            // The price label is placed from the currency icon, so the icon must be positioned
            // first.
            this.betterPriceLabel.set_D(BQ.L(this.betterCurrencySprite.get_D(), !isOrder ? new BQ(ZP.C(ZP.D(XQ.C(18080)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(18084)), Stage.FixNoStretch)) : new BQ(ZP.C(ZP.D(XQ.C(18072)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(18076)), Stage.FixNoStretch))));
            this.bestStartLabel.set_D(BQ.L(this.BtnBestStart.Entity.get_D(), new BQ(ZP.C(ZP.D(XQ.C(18088)), Stage.FixNoStretch), labelOffsetY)));
            this.bestCurrencySprite.set_D(BQ.L(this.BtnBestStart.Entity.get_D(), new BQ(ZP.E(ZP.C(ZP.D(XQ.C(18092)), Stage.FixNoStretch), ZP.D(ZP.C(this.bestStartLabel.get_H(), this.bestStartLabel.Scale), ZP.D(XQ.C(18096)))), ZP.C(ZP.D(XQ.C(18100)), Stage.FixNoStretch))));
            this.bestPriceLabel.set_D(BQ.L(this.bestCurrencySprite.get_D(), !isOrder ? new BQ(ZP.C(ZP.D(XQ.C(18112)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(18116)), Stage.FixNoStretch)) : new BQ(ZP.C(ZP.D(XQ.C(18104)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(18108)), Stage.FixNoStretch))));
            // Each label and icon is attached to its button sprite, so it follows that sprite when
            // m_lockedEntitiesManager.D runs at the end of C.
            this.m_lockedEntitiesManager.C(normalStartLabel, normalStartSprite);
            this.m_lockedEntitiesManager.C(betterStartLabel, betterStartSprite);
            this.m_lockedEntitiesManager.C(betterCurrencySprite, betterStartSprite);
            this.m_lockedEntitiesManager.C(betterPriceLabel, betterStartSprite);
            this.m_lockedEntitiesManager.C(bestStartLabel, bestStartSprite);
            this.m_lockedEntitiesManager.C(bestCurrencySprite, bestStartSprite);
            this.m_lockedEntitiesManager.C(bestPriceLabel, bestStartSprite);
            // A single update with a fixed deltaTime places every button, label and bonus before
            // the first frame; through base.C it also advances every DK by that value.
            this.C(ZP.D(XQ.csv(18120)));
        }

        public ZD BtnNormalStart
        {
            get => this.btnNormalStart;
            private set => this.btnNormalStart = value;
        }

        public ZD BtnBetterStart
        {
            get => this.btnBetterStart;
            private set => this.btnBetterStart = value;
        }

        public ZD BtnBestStart
        {
            get => this.btnBestStart;
            private set => this.btnBestStart = value;
        }

        /// <summary>
        /// Texture, Active flag and currency icon change together, so each button's look always
        /// matches whether it can be pressed.
        /// </summary>
        private void SetStartButtonsEnabled(bool showBtnEnabled)
        {
            this.normalStartSprite.Texture = !showBtnEnabled ? this.uiElements.m_texBtnEmptyDisabled[XQ.C(17776)] : this.uiElements.m_texBtnEmpty[XQ.C(17772)];
            this.BtnNormalStart.Active = showBtnEnabled;
            this.betterStartSprite.Texture = !showBtnEnabled ? this.uiElements.m_texBtnEmptyDisabled[XQ.C(17784)] : this.uiElements.m_texBtnEmpty[XQ.C(17780)];
            this.BtnBetterStart.Active = showBtnEnabled;
            this.bestStartSprite.Texture = !showBtnEnabled ? this.uiElements.m_texBtnEmptyDisabled[XQ.C(17792)] : this.uiElements.m_texBtnEmpty[XQ.C(17788)];
            this.BtnBestStart.Active = showBtnEnabled;
            this.betterCurrencySprite.Texture = this.uiElements.m_texCurrency[!showBtnEnabled ? XQ.C(17800) : XQ.C(17796)];
            this.bestCurrencySprite.Texture = this.uiElements.m_texCurrency[!showBtnEnabled ? XQ.C(17808) : XQ.C(17804)];
        }

        public override void C(ZP deltaTime)
        {
            base.C(deltaTime);
            // In a restricted tutorial, the start buttons stay disabled until the tutorial powerup
            // is selected; otherwise they get the fixed value XQ.C(17812) != 0.
            if (this.IsTutorialRestricted)
                this.SetStartButtonsEnabled(this.IsTutorialPowerupSelected());
            else
                this.SetStartButtonsEnabled(XQ.C(17812) != 0);
            // On every call, each button is placed at base.get_F() plus its own fixed offset.
            this.BtnNormalStart.Entity.set_D(BQ.L(base.get_F(), new BQ(ZP.C(ZP.D(XQ.C(17816)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(17820)), Stage.FixNoStretch))));
            this.BtnBetterStart.Entity.set_D(BQ.L(base.get_F(), new BQ(ZP.C(ZP.D(XQ.C(17824)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(17828)), Stage.FixNoStretch))));
            this.BtnBestStart.Entity.set_D(BQ.L(base.get_F(), new BQ(ZP.C(ZP.D(XQ.C(17832)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(17836)), Stage.FixNoStretch))));
            // These offsets are measured from the button positions just set, so these lines must
            // follow the button updates.
            this.betterFaithOrRageBonus.CenterPos = BQ.L(this.BtnBetterStart.Entity.get_D(), new BQ(ZP.C(ZP.D(XQ.C(17840)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(17844)), Stage.FixNoStretch)));
            this.betterFoodBonus.CenterPos = BQ.L(this.BtnBetterStart.Entity.get_D(), new BQ(ZP.C(ZP.D(XQ.C(17848)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(17852)), Stage.FixNoStretch)));
            this.bestFoodBonus.CenterPos = BQ.L(this.BtnBestStart.Entity.get_D(), new BQ(ZP.C(ZP.D(XQ.C(17856)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(17860)), Stage.FixNoStretch)));
            this.bestBonusLabel.set_D(BQ.L(this.BtnBestStart.Entity.get_D(), new BQ(ZP.C(ZP.D(XQ.C(17864)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(17868)), Stage.FixNoStretch))));
            // Each button receives its new Entity position through C before D runs.
            this.BtnNormalStart.C(this.BtnNormalStart.Entity.get_D());
            this.BtnNormalStart.D();
            this.BtnBetterStart.C(this.BtnBetterStart.Entity.get_D());
            this.BtnBetterStart.D();
            this.BtnBestStart.C(this.BtnBestStart.Entity.get_D());
            this.BtnBestStart.D();
            this.m_lockedEntitiesManager.D();
        }
    }
}
