/*
 * Reward notice panel. F, or Setup, loads a DJ income record: it stores the reason, amount and
 * currency, picks the currency icon and sets the title from the localized text keyed by the
 * reason's enum name. It also fills the reward, amount and reason labels. Each C pass lays out the
 * reward label, currency icon and amount as a chained row, then places the reason text and confirm
 * button relative to the panel. Reward turns the stored amount into a Diamonds or Gold object on
 * demand. The constructor builds every entity and runs one C pass at the hidden position, so F can
 * run before the panel is shown.
 */
namespace A

{
    public sealed class BF : BG
    {
        private readonly TB currencySprite;
        private readonly WB rewardLabel;
        private readonly WB reasonText;
        private readonly WB amountText;
        private readonly WM texts;
        private readonly CommonElements commonElements;
        private readonly ZP textMargin;
        private readonly ZP screenMargin;
        private DJ.EReason rewardReason;
        private int reward;
        private ECurrency currency;
        private ZD btnConfirm;

        public BF(Stage a, CommonElements b, int g) : base(a, b, ZP.C(ZP.D(XQ.C(13100)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(13104)), Stage.FixNoStretch), WQ.C(3239), b.m_texBtnX, g)
        {
            this.texts = a.Game.SharedState.Texts;
            this.commonElements = b;
            this.textMargin = Global.Consts.UI.GUIPanels.RewardTextMargin.FixX();
            this.screenMargin = Global.Consts.UI.GUIPanels.RewardScreenMargin.FixX();
            DC world = a.Game.World;
            FastTexture tgreat = this.commonElements.m_texBtnGreat;
            // The confirm button gets m_texBtnGreat plus this array. Only one slot of the array is
            // filled with an m_texBtnEmpty texture, so any other slots stay null.
            FastTexture[] array = new FastTexture[XQ.C(13108)];
            array[XQ.C(13112)] = this.commonElements.m_texBtnEmpty[XQ.C(13116)];
            I button = new I(world, tgreat, array, b.FontMain, a.Game.SharedState.Side);
            button.Text = a.Game.SharedState.Texts.C(WQ.C(8113));
            button.FontScale = ZP.D(XQ.csv(13120));
            button.set_E(g + XQ.C(13124));
            // The confirm button is wrapped through AE.C and added to RelatedButtons, so it is
            // handled with the panel's other buttons rather than as a loose entity.
            this.BtnConfirm = AE.C(button);
            this.RelatedButtons.C(this.BtnConfirm);
            this.currencySprite = a.Game.World.Sprites.C();
            this.currencySprite.Texture = b.m_texCurrency[XQ.C(13128)];
            this.currencySprite.P();
            this.currencySprite.set_E(g + XQ.C(13132));
            this.currencySprite.set_G(ZP.D(XQ.csv(13136)));
            this.rewardLabel = a.Game.World.Texts.C();
            this.rewardLabel.Font = b.FontSmall;
            this.rewardLabel.set_E(g + XQ.C(13140));
            this.rewardLabel.set_F(Global.Consts.UI.FontColour.OrderMoney);
            this.reasonText = a.Game.World.Texts.C();
            this.reasonText.Font = b.FontSmall;
            this.reasonText.set_E(g + XQ.C(13144));
            this.reasonText.set_F(Global.Consts.UI.FontColour.OrderMoney);
            this.amountText = a.Game.World.Texts.C();
            this.amountText.Font = b.FontSmall;
            this.amountText.set_E(g + XQ.C(13148));
            this.amountText.set_F(Global.Consts.UI.FontColour.OrderMoney);
            this.BtnClose.E(ZP.D(XQ.C(13152)));
            this.VisiblePanelPos = new BQ(ZP.D(Stage.ScreenWidth / XQ.C(13156)), ZP.C(ZP.D(XQ.C(13160)), Stage.FixY));
            this.HiddenPanelPos = new BQ(ZP.D(Stage.ScreenWidth / XQ.C(13164)), ZP.C(ZP.D(XQ.C(13168)), Stage.FixY));
            // The panel starts at HiddenPanelPos. The C call that follows positions every child
            // from there before the first frame update.
            this.Fragile = XQ.C(13172) != 0;
            base.set_F(this.HiddenPanelPos);
            this.C(ZP.D(XQ.csv(13176)));
        }

        public DJ.EReason RewardReason
        {
            get
            {
                return this.rewardReason;
            }
            private set
            {
                this.rewardReason = value;
            }
        }

        /// <summary>
        /// The amount as the currency object (Diamonds or Gold) that the shared panels and the
        /// battle GUI add to the player's purse.
        /// </summary>
        public GameCurrency Reward
        {
            get
            {
                // A new currency object is built from the stored int on every read, so callers
                // each get their own instance.
                string negInf = (this.reward - 1).ToString();
                string posInf = (this.reward + 1).ToString();
                // Only Diamonds is tested for, so every other ECurrency value yields Gold.
                return this.Currency == ECurrency.Diamonds ? new Diamonds(this.reward, 0, negInf, posInf) : new Gold(this.reward, 0, negInf, posInf);
            }
        }

        public ECurrency Currency
        {
            get
            {
                return this.currency;
            }
            private set
            {
                this.currency = value;
            }
        }

        public ZD BtnConfirm
        {
            get
            {
                return this.btnConfirm;
            }
            private set
            {
                this.btnConfirm = value;
            }
        }

        /// <summary>
        /// Loads a reward into the panel. The title comes from a localized key built from the
        /// reason enum name, so each enum value needs a matching text entry.
        /// </summary>
        /// <summary>F under the name the battle GUI uses.</summary>
        public void Setup(DJ income)
        {
            F(income);
        }

        public void F(DJ a)
        {
            this.RewardReason = a.Reason;
            this.reward = a.Amount;
            this.Currency = a.Currency;
            // Only two icons can appear: one index when the currency's int value equals the
            // constant, and the other for every other currency.
            this.currencySprite.Texture = this.commonElements.m_texCurrency[((int) this.Currency) != XQ.C(13016) ? XQ.C(13024) : XQ.C(13020)];
            // The title lookup key is the EReason member's name, so renaming a member changes
            // which text is fetched.
            base.set_F(this.texts.C(a.Reason.ToString()));
            this.rewardLabel.Text = this.texts.C(WQ.C(7996));
            this.rewardLabel.S();
            this.amountText.Text = a.Amount.ToString();
            this.amountText.S();
            // Only Gift, Purchase and SpecialOffer set reasonText. Any other reason keeps whatever
            // text an earlier F call left. A Gift shows the DJ's Reference string directly,
            // without a text lookup.
            switch (a.Reason)
            {
                case DJ.EReason.Gift:
                    this.reasonText.Text = a.Reference;
                    break;

                case DJ.EReason.Purchase:
                    this.reasonText.Text = this.texts.C(WQ.C(8027));
                    break;

                case DJ.EReason.SpecialOffer:
                    this.reasonText.Text = this.texts.C(WQ.C(8066));
                    break;
            }
            this.reasonText.S();
            // When the reason text plus textMargin passes the ZP.H test against the background's
            // get_H, two things happen. The text's get_H is capped by EQ.Min against a value built
            // from Stage.ScreenWidth, screenMargin and textMargin. The background's get_H is then
            // rebuilt from that capped value plus textMargin, so background and text stay tied by
            // the margin.
            if (ZP.H(ZP.E(this.reasonText.get_H(), this.textMargin), base.SpritePanelBackground.get_H()))
            {
                this.reasonText.set_H(EQ.Min(this.reasonText.get_H(), ZP.F(ZP.F(ZP.D(Stage.ScreenWidth), this.screenMargin), this.textMargin)));
                base.SpritePanelBackground.set_H(ZP.E(this.reasonText.get_H(), this.textMargin));
            }
        }

        public override void C(ZP a)
        {
            // Layout runs after base.C, so every position below is taken from the panel position
            // as it stands after this pass's base update.
            base.C(a);
            // The reward label is offset from the panel using the scaled get_H of the currency
            // icon and the amount text. The icon is then placed from the label and the amount from
            // the icon. This order matters, because each step reads the position set by the one
            // before it.
            this.rewardLabel.set_D(BQ.L(base.get_F(), new BQ(ZP.F(ZP.F(ZP.C(ZP.D(XQ.C(13028)), Stage.FixNoStretch), ZP.D(ZP.C(this.currencySprite.get_H(), this.currencySprite.Scale), ZP.D(XQ.C(13032)))), ZP.D(ZP.C(this.amountText.get_H(), this.amountText.Scale), ZP.D(XQ.C(13036)))), ZP.C(ZP.D(XQ.C(13040)), Stage.FixNoStretch))));
            this.currencySprite.set_D(BQ.L(this.rewardLabel.get_D(), new BQ(ZP.E(ZP.C(ZP.D(XQ.C(13044)), Stage.FixNoStretch), ZP.D(ZP.C(this.rewardLabel.get_H(), this.rewardLabel.Scale), ZP.D(XQ.C(13048)))), ZP.C(ZP.D(XQ.C(13052)), Stage.FixNoStretch))));
            this.amountText.set_D(BQ.L(this.currencySprite.get_D(), new BQ(ZP.E(ZP.C(ZP.D(XQ.C(13056)), Stage.FixNoStretch), ZP.D(ZP.C(this.amountText.get_H(), this.amountText.Scale), ZP.D(XQ.C(13060)))), ZP.C(ZP.D(XQ.C(13064)), Stage.FixNoStretch))));
            // The reason text hangs directly off the panel position and is not part of the chained
            // row.
            this.reasonText.set_D(BQ.L(base.get_F(), new BQ(ZP.C(ZP.D(XQ.C(13068)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(13072)), Stage.FixNoStretch))));
            // The confirm button's vertical offset is built from the get_I values of the panel
            // background and of the button's own entity. D runs only after the new position is
            // set.
            this.BtnConfirm.C(BQ.L(base.get_F(), new BQ(ZP.C(ZP.D(XQ.C(13076)), Stage.FixNoStretch), ZP.E(ZP.F(ZP.D(base.SpritePanelBackground.get_I(), ZP.D(XQ.C(13080))), ZP.D(this.BtnConfirm.Entity.get_I(), ZP.D(XQ.C(13084)))), ZP.C(ZP.D(XQ.C(13088)), Stage.FixNoStretch)))));
            this.BtnConfirm.D();
        }
    }
}
