/*
 * Builds and runs a slide-in panel that offers bonuses for connecting Facebook and Twitter. It
 * holds two connect buttons, a "connected" badge for each, a bonus widget pair beside each button,
 * and info texts with icons. The constructor creates every element and reads the starting
 * connection state, then calls RefreshConnectionState. That method toggles the buttons and widgets
 * and picks the static anchor offsets used for the buttons. Each frame, C places every element
 * relative to the panel's position using those anchors and m_shieldWidth. Once CloseAfterDelay has
 * been called, C also counts time and presses the close button when the delay runs out.
 */
namespace A
{
    using System;
    using static Global;
    using UnityEngine;

    public sealed class WF : BG
    {
        /// <summary>
        /// Holds only the two connect buttons. Its event handler is attached in the constructor,
        /// and E() updates its Active flag.
        /// </summary>
        private readonly UG m_buttonGroup;
        private readonly UB ConnectedFacebookButton, ConnectedTwitterButton;
        private readonly TB PicBackground;
        private readonly TB DiamondIcon, ShieldIcon, SmileIcon;
        private readonly WB GoldText, DiamondText, ShieldText;
        private readonly WB ExtraFacebookText, TooltipInfo;
        /// <summary>
        /// One widget per currency per service, built from the SocialBonuses amounts.
        /// RefreshConnectionState shows or hides each pair, and C anchors each pair to its connect
        /// button.
        /// </summary>
        private readonly WD FacebookDiamonds, FacebookGold, TwitterDiamonds, TwitterGold;

        /// <summary>
        /// Counts time only while m_close is true. C resets both fields once LoginPanelCloseTime is
        /// reached.
        /// </summary>
        private ZP m_timePassed;
        private bool m_close;

        /// <summary>
        /// Static anchor offsets for the connect buttons. The static constructor sets the
        /// not-connected values and RefreshConnectionState replaces them. Because they are static,
        /// every WF instance places its buttons from the most recent refresh on any instance.
        /// </summary>
        private static BQ m_facebookPanelicon;
        private static BQ m_twitterPanelicon;

        /// <summary>
        /// Offset added to every bonus widget's anchor in C. The constructor sets it by side, and
        /// it is static like the anchors above.
        /// </summary>
        private static ZP m_panelIconPos;
        /// <summary>
        /// Extra shift added to the pic, icon and gold text offsets in C. It keeps its default
        /// value unless the constructor's shield text check resets the background's H value.
        /// </summary>
        private readonly ZP m_shieldWidth;

        private ZD m_btnConnectFacebook;
        private ZD m_btnConnectTwitter;
        private bool m_connectedToTwitter;
        private bool m_connectedToFacebook;
        private ZD m_clickedMissionsPanelButton;

        /// <summary>
        /// These starting anchors equal the not-connected branch of RefreshConnectionState, so C
        /// has positions even before the first refresh.
        /// </summary>
        static WF() { m_facebookPanelicon = new BQ(ZP.C(ZP.D(110), Stage.FixNoStretch), ZP.C(ZP.D(-100), Stage.FixNoStretch)); m_twitterPanelicon = new BQ(ZP.C(ZP.D(-146), Stage.FixNoStretch), ZP.C(ZP.D(-54), Stage.FixNoStretch)); }

        public WF(Stage p_stage, CommonElements p_commonElements, LoginPanelElements p_loginPanelElements, int p_depth)
            : base(p_stage, p_commonElements, ZP.C(ZP.D(890), Stage.FixNoStretch), ZP.C(ZP.D(295), Stage.FixNoStretch), p_stage.Game.SharedState.Texts.C(WQ.Promote),
                    p_commonElements.m_texBtnX, p_depth)
        {
            // The side is read once here. It chooses the text colours and m_panelIconPos, so later
            // side changes do not restyle an existing panel.
            ESide side = F().Side;

            // The group is created before the buttons so each connect button can be added to it as
            // it is built. Its C is passed to p_stage.add_G.
            this.m_buttonGroup = new UG(m_game.Stylus, m_game.SoundPlayer);
            m_buttonGroup.add_C(new System.EventHandler(OnButtonGroupEvent));
            p_stage.add_G(m_buttonGroup.C);

            UB l_btnConnectFacebook = new UB(F(), new FastTexture[] { p_loginPanelElements.m_texLoginFacebook }, p_commonElements.FontMain);
            l_btnConnectFacebook.Text = F().Texts.C(WQ.SwitchOn);
            l_btnConnectFacebook.FontScale = ZP.D(16);
            l_btnConnectFacebook.Position = new BQ(ZP.C(ZP.D(-72), Stage.FixNoStretch), ZP.D(7));
            l_btnConnectFacebook.set_E(p_depth + 5);
            // The UB is wrapped by AE.C and the wrapper is kept in the property.
            // RefreshConnectionState and C work on this wrapper through E, Active and Entity.
            this.BtnConnectFacebook = AE.C(l_btnConnectFacebook);
            m_buttonGroup.C(this.BtnConnectFacebook);
            UB l_btnConnectTwitter = new UB(F(), new FastTexture[] { p_loginPanelElements.m_texLoginTwitter }, p_commonElements.FontMain);
            l_btnConnectTwitter.Text = F().Texts.C(WQ.SwitchOn);
            l_btnConnectTwitter.FontScale = ZP.D(16);
            l_btnConnectTwitter.Position = new BQ(ZP.C(ZP.D(-177), Stage.FixNoStretch), ZP.D(-57));
            l_btnConnectTwitter.set_E(p_depth + 5);
            this.BtnConnectTwitter = AE.C(l_btnConnectTwitter);
            m_buttonGroup.C(this.BtnConnectTwitter);
            // The badges are not added to the button group. C places each badge on its connect
            // button's position, and RefreshConnectionState switches its set_C value between 6 and
            // 0.
            this.ConnectedFacebookButton = new UB(F(), new FastTexture[] { p_loginPanelElements.m_texConnectedFacebook }, p_commonElements.FontSmall);
            this.ConnectedFacebookButton.Text = F().Texts.C(WQ.Connected);
            this.ConnectedFacebookButton.FontScale = ZP.D(14);
            this.ConnectedFacebookButton.Position = new BQ(ZP.C(ZP.D(-43), Stage.FixNoStretch), ZP.C(ZP.D(-11), Stage.FixNoStretch));
            this.ConnectedFacebookButton.set_F(Consts.UI.FontColour.FacebookColour);
            this.ConnectedFacebookButton.set_E(p_depth + 6);
            this.ConnectedFacebookButton.set_C(ZP.D(6));
            this.ConnectedTwitterButton = new UB(F(), new FastTexture[] { p_loginPanelElements.m_texConnectedTwitter }, p_commonElements.FontSmall);
            this.ConnectedTwitterButton.Text = F().Texts.C(WQ.Connected);
            this.ConnectedTwitterButton.FontScale = ZP.D(14);
            this.ConnectedTwitterButton.Position = new BQ(ZP.C(ZP.D(-148), Stage.FixNoStretch), ZP.C(ZP.D(-11), Stage.FixNoStretch));
            this.ConnectedTwitterButton.set_F(Consts.UI.FontColour.TwitterColour);
            this.ConnectedTwitterButton.set_E(p_depth + 6);
            this.ConnectedTwitterButton.set_C(ZP.D(6));
            this.PicBackground = F().Sprites.C();
            this.PicBackground.Texture = p_loginPanelElements.m_texPic;
            this.PicBackground.P();
            this.PicBackground.set_E(p_depth + 6);
            this.GoldText = F().Texts.C();
            this.GoldText.Font = p_commonElements.FontSmall;
            this.GoldText.Text = p_stage.Game.SharedState.Texts.C(WQ.LoginPanelGold);
            this.GoldText.S();
            this.GoldText.set_E(p_depth + 9);
            this.GoldText.set_G(ZP.D(0));
            // This colour test checks for Chaos, while DiamondText, ShieldText and the two info
            // texts below check for Order.
            this.GoldText.set_F(side == ESide.Chaos ? Consts.UI.FontColour.ChaosMenuInfoTextColour : Consts.UI.FontColour.OrderMoney);
            this.DiamondIcon = F().Sprites.C();
            this.DiamondIcon.Texture = p_loginPanelElements.m_texDiamond;
            this.DiamondIcon.P();
            this.DiamondIcon.set_E(p_depth + 9);
            this.DiamondText = F().Texts.C();
            this.DiamondText.Font = p_commonElements.FontSmall;
            this.DiamondText.Text = p_stage.Game.SharedState.Texts.C(WQ.LoginPanelDiamonds);
            this.DiamondText.S();
            this.DiamondText.set_E(p_depth + 9);
            this.DiamondText.set_G(ZP.D(0));
            this.DiamondText.set_F(side == ESide.Order ? Consts.UI.FontColour.ChaosMenuInfoTextColour : Consts.UI.FontColour.OrderMoney);
            this.ShieldIcon = F().Sprites.C();
            this.ShieldIcon.Texture = p_loginPanelElements.m_texShield;
            this.ShieldIcon.P();
            this.ShieldIcon.set_E(p_depth + 9);
            this.ShieldText = F().Texts.C();
            this.ShieldText.Font = p_commonElements.FontSmall;
            this.ShieldText.Text = p_stage.Game.SharedState.Texts.C(WQ.LoginPanelShield);
            this.ShieldText.S();
            this.ShieldText.set_E(p_depth + 9);
            this.ShieldText.set_G(ZP.D(14));
            this.ShieldText.set_F(side == ESide.Order ? Consts.UI.FontColour.ChaosMenuInfoTextColour : Consts.UI.FontColour.OrderMoney);

            // When ZP.H returns true for the scaled shield text H offset by -72 FixX units against
            // the background's current H, the background's H is reset to the scaled text H plus 20
            // FixX units. In that case m_shieldWidth is derived from the old and new values.
            // Otherwise the background and m_shieldWidth stay as they are.
            if (ZP.H(ZP.E(ZP.C(ZP.D(-72), Stage.FixX), ZP.C(this.ShieldText.get_H(), this.ShieldText.Scale)), SpritePanelBackground.get_H()))
            {
                // The old H value is saved into m_shieldWidth before set_H replaces it, because
                // the line after set_H needs both values.
                m_shieldWidth = SpritePanelBackground.get_H();
                SpritePanelBackground.set_H(ZP.E(ZP.C(this.ShieldText.get_H(), this.ShieldText.Scale), ZP.C(ZP.D(20), Stage.FixX)));
                m_shieldWidth = ZP.D(ZP.F(m_shieldWidth, SpritePanelBackground.get_H()), ZP.D(12));
            }

            this.SmileIcon = F().Sprites.C();
            this.SmileIcon.Texture = p_loginPanelElements.m_texSmile;
            this.SmileIcon.P();
            this.SmileIcon.set_E(p_depth + 9);
            this.ExtraFacebookText = F().Texts.C();
            this.ExtraFacebookText.Font = p_commonElements.FontSmall;
            this.ExtraFacebookText.Text = p_stage.Game.SharedState.Texts.C(WQ.LoginPanelExtraFacebook);
            this.ExtraFacebookText.S();
            this.ExtraFacebookText.set_E(p_depth + 9);
            this.ExtraFacebookText.set_G(ZP.D(0));
            this.ExtraFacebookText.set_F(side == ESide.Order ? Consts.UI.FontColour.ChaosMenuInfoTextColour : Consts.UI.FontColour.OrderMoney);
            this.TooltipInfo = F().Texts.C();
            this.TooltipInfo.Font = p_commonElements.FontSmall;
            this.TooltipInfo.Text = p_stage.Game.SharedState.Texts.C(WQ.LoginPanelInfo);
            this.TooltipInfo.S();
            this.TooltipInfo.set_E(p_depth + 9);
            this.TooltipInfo.set_G(ZP.D(0));
            this.TooltipInfo.set_F(side == ESide.Order ? Consts.UI.FontColour.ChaosMenuInfoTextColour : Consts.UI.FontColour.OrderMoney);

           // The bonus amounts are read only once, here. Nothing in this class updates the four
           // widgets' amounts afterwards.
           var diamondsFacebook = Consts.SocialBonuses.FacebookLoginDiamonds;
            var goldFacebook = Consts.SocialBonuses.FacebookLoginGold;
            var diamondsTwitter = Consts.SocialBonuses.TwitterLoginDiamonds;
            var goldTwitter = Consts.SocialBonuses.TwitterLoginGold;

            // All four widgets share this colour. Unlike the texts above, the non-Order case uses
            // OrderMenuInfoTextColour.
            var textColour = side == ESide.Order ? Consts.UI.FontColour.ChaosMenuInfoTextColour : Consts.UI.FontColour.OrderMenuInfoTextColour;

            // m_texCurrency is indexed by the ECurrency value cast to int, so the array's order
            // must follow that enum.
            this.FacebookDiamonds = new WD(this.F(), p_commonElements.m_texCurrency[(int)ECurrency.Diamonds], p_commonElements.FontSmall,
                textColour, diamondsFacebook, p_depth + 10);
            this.FacebookGold = new WD(this.F(), p_commonElements.m_texCurrency[(int)ECurrency.Gold], p_commonElements.FontSmall,
                textColour, goldFacebook, p_depth + 10);
            this.TwitterDiamonds = new WD(this.F(), p_commonElements.m_texCurrency[(int)ECurrency.Diamonds], p_commonElements.FontSmall,
                textColour, diamondsTwitter, p_depth + 10);
            this.TwitterGold = new WD(this.F(), p_commonElements.m_texCurrency[(int)ECurrency.Gold], p_commonElements.FontSmall,
                textColour, goldTwitter, p_depth + 10);
            this.FacebookDiamonds.IconScale = Consts.SocialBonuses.IconsScale;
            this.FacebookGold.IconScale = Consts.SocialBonuses.IconsScale;
            this.TwitterDiamonds.IconScale = Consts.SocialBonuses.IconsScale;
            this.TwitterGold.IconScale = Consts.SocialBonuses.IconsScale;

            // A hidden X of 1.5 screen widths lies beyond the screen width. The visible X is half
            // the screen width.
            this.HiddenPanelPos = new BQ(ZP.D(Stage.ScreenWidth * 1.5f), ZP.C(ZP.D(0), Stage.FixY));
            this.VisiblePanelPos = new BQ(ZP.D(Stage.ScreenWidth / 2), ZP.C(ZP.D(0), Stage.FixY));
            m_panelIconPos = side == ESide.Chaos ? ZP.C(ZP.D(-17), Stage.FixY) : ZP.C(ZP.D(40), Stage.FixY);
            
            // The state is queried only on Android or iPhone builds running outside the editor.
            // Every other case starts disconnected, so RefreshConnectionState below activates both
            // connect buttons.
            if (Platform.IsUnityAndroid || Platform.IsUnityIPhone) {
                 if (Platform.IsUnityEditor) {
                 ConnectedToFacebook = (this.ConnectedToFacebook = false);
                 ConnectedToTwitter = (this.ConnectedToTwitter = false);
                 } else {
                 ConnectedToFacebook = (this.ConnectedToFacebook = m_game.MainServerCommunications.HasPublishPermission());
                 ConnectedToTwitter = (this.ConnectedToTwitter = m_game.TwitterWrapper.C());

                 }
               
            } else {
                ConnectedToFacebook = (this.ConnectedToFacebook = false);
                ConnectedToTwitter = (this.ConnectedToTwitter = false);                    
            }
            // This must run after both flags are set and after every button, badge and widget
            // exists, because it touches all of them.
            this.RefreshConnectionState();

        }

        public ZD BtnConnectFacebook {
            get {
                return this.m_btnConnectFacebook;
            }
            private set {
                this.m_btnConnectFacebook = value;
            }
        }

        public ZD BtnConnectTwitter {
            get {
                return this.m_btnConnectTwitter;
            }
            private set {
                this.m_btnConnectTwitter = value;
            }
        }

        /// <summary>
        /// These are plain flags: setting one does not update the UI. Callers must then call
        /// RefreshConnectionState or UpdateConnectionButtons.
        /// </summary>
        public bool ConnectedToTwitter {
            get {
                return this.m_connectedToTwitter;
            }
            set {
                this.m_connectedToTwitter = value;
            }
        }

        public bool ConnectedToFacebook {
            get {
                return this.m_connectedToFacebook;
            }
            set {
                this.m_connectedToFacebook = value;
            }
        }

        public ZD ClickedMissionsPanelButton {
            get {
                return this.m_clickedMissionsPanelButton;
            }
            set {
                this.m_clickedMissionsPanelButton = value;
            }
        }

        /// <summary>
        /// Any event raised by the button group is answered by calling the group's own C method.
        /// </summary>
        private void OnButtonGroupEvent(object p_sender, System.EventArgs p_parameter)
        {
            m_buttonGroup.C();
        }

        /// <summary>
        /// Keeps the button group's Active flag equal to F(), so the connect buttons react only
        /// while F() returns true.
        /// </summary>
        protected override void E()
        {
            this.m_buttonGroup.Active = this.F();
        }

        /// <summary>RefreshConnectionState under the names BattleGUI (UpdateConnectionButtons) and EndGame (G) use.</summary>
        public void UpdateConnectionButtons() { RefreshConnectionState(); }

        /// <summary>Starts the close timer: the panel closes itself LoginPanelCloseTime later (after a login).</summary>
        public void CloseAfterDelay() { this.m_close = true; }

        /// <summary>
        /// Rebuilds the connection UI from the two flags and the shared rewarded flags. A service's
        /// bonus pair is visible when that service is connected or its login reward was already
        /// given. Example: Twitter not connected but TwitterLoginRewarded true gives a visible
        /// Twitter pair and an active button with E(58). The badge gets set_C(0), and the button
        /// keeps the not-connected anchor.
        /// </summary>
        public void RefreshConnectionState()
        {
            var isFacebookLoginRewarded = ConnectedToFacebook || (this.F().FacebookLoginRewarded ? 1 : 0) == 1;
            var isTwitterLoginRewarded = ConnectedToTwitter || (this.F().TwitterLoginRewarded ? 1 : 0) == 1;

            // Connected gives E(0), badge set_C(6) and an inactive button. Disconnected gives
            // E(74), set_C(0) and an active button.
            this.BtnConnectFacebook.E(ZP.D(this.ConnectedToFacebook ? 0 : 74));
            this.ConnectedFacebookButton.set_C(ZP.D(this.ConnectedToFacebook ? 6 : 0));
            this.BtnConnectFacebook.Active = !this.ConnectedToFacebook;
            this.FacebookDiamonds.Visible = isFacebookLoginRewarded;
            this.FacebookGold.Visible = isFacebookLoginRewarded;

            this.BtnConnectTwitter.E(ZP.D(this.ConnectedToTwitter ? 0 : 58));
            this.ConnectedTwitterButton.set_C(ZP.D(this.ConnectedToTwitter ? 6 : 0));
            this.TwitterDiamonds.Visible = isTwitterLoginRewarded;
            this.TwitterGold.Visible = isTwitterLoginRewarded;
            this.BtnConnectTwitter.Active = !this.ConnectedToTwitter;

            // The anchors follow the connection state. C reads them every frame, so a refresh
            // moves the buttons on the next update.
            m_facebookPanelicon = this.ConnectedToFacebook ? new BQ(ZP.C(ZP.D(-167), Stage.FixNoStretch), ZP.C(ZP.D(-78), Stage.FixNoStretch)) :
            new BQ(ZP.C(ZP.D(110), Stage.FixNoStretch), ZP.C(ZP.D(-100), Stage.FixNoStretch));
            m_twitterPanelicon = this.ConnectedToTwitter ? new BQ(ZP.C(ZP.D(31), Stage.FixNoStretch), ZP.C(ZP.D(34), Stage.FixNoStretch)) :
            new BQ(ZP.C(ZP.D(-146), Stage.FixNoStretch), ZP.C(ZP.D(-54), Stage.FixNoStretch));
        }

        /// <summary>
        /// Runs base.C first, then places each element. Order matters here: icons are placed before
        /// the texts that read their get_D(), and buttons are placed before the badges and bonus
        /// widgets that copy or offset from them.
        /// </summary>
        public override void C(ZP p_deltaTime)
        {
            base.C(p_deltaTime);

            // Offsets for the pic and the three icons include m_shieldWidth, so they move together
            // when the constructor reset the background.
            this.PicBackground.set_D(BQ.L(this.F(), new BQ(ZP.E(ZP.C(ZP.D(65), Stage.FixNoStretch), m_shieldWidth), ZP.C(ZP.D(-22), Stage.FixNoStretch))));

            // Each text's offset uses its own scaled get_H() value, so changing the text changes
            // where it lands.
            this.GoldText.set_D(BQ.L(this.F(), new BQ(ZP.E(ZP.E(ZP.C(ZP.D(-47), Stage.FixNoStretch), ZP.D(ZP.C(this.GoldText.get_H(), this.GoldText.Scale), ZP.D(16))), m_shieldWidth), ZP.C(ZP.D(-56), Stage.FixNoStretch))));
            this.DiamondIcon.set_D(BQ.L(this.F(), new BQ(ZP.E(ZP.C(ZP.D(20), Stage.FixNoStretch), m_shieldWidth), ZP.C(ZP.D(18), Stage.FixNoStretch))));
            // Uses DiamondIcon.get_D(), which was set on the previous line this frame.
            this.DiamondText.set_D(BQ.L(DiamondIcon.get_D(), new BQ(ZP.E(ZP.C(ZP.D(-20), Stage.FixNoStretch), ZP.D(ZP.C(this.DiamondText.get_H(), this.DiamondText.Scale), ZP.D(16))), ZP.C(ZP.D(-56), Stage.FixNoStretch))));
            this.ShieldIcon.set_D(BQ.L(this.F(), new BQ(ZP.E(ZP.C(ZP.D(88), Stage.FixNoStretch), m_shieldWidth), ZP.C(ZP.D(18), Stage.FixNoStretch))));
            this.ShieldText.set_D(BQ.L(ShieldIcon.get_D(), new BQ( ZP.E(ZP.C(ZP.D(7), Stage.FixNoStretch), ZP.D(ZP.C(this.ShieldText.get_H(), this.ShieldText.Scale), ZP.D(16))), ZP.C(ZP.D(-56), Stage.FixNoStretch))));

            this.SmileIcon.set_D(BQ.L(this.F(), new BQ(ZP.E(ZP.C(ZP.D(-18), Stage.FixNoStretch), m_shieldWidth), ZP.C(ZP.D(18), Stage.FixNoStretch))));
            this.ExtraFacebookText.set_D(BQ.L(SmileIcon.get_D(), new BQ(ZP.E(ZP.C(ZP.D(6), Stage.FixNoStretch), ZP.D(ZP.C(this.ExtraFacebookText.get_H(), this.ExtraFacebookText.Scale), ZP.D(12))), ZP.C(ZP.D(-7), Stage.FixNoStretch))));
            this.TooltipInfo.set_D(BQ.L(this.F(), new BQ( ZP.C(ZP.D(-99), Stage.FixNoStretch), ZP.C(ZP.D(109), Stage.FixNoStretch))));

            // Each badge copies its connect button's entity position, so button and badge always
            // share a place.
            this.BtnConnectFacebook.Entity.set_D(BQ.L(this.F(), WF.m_facebookPanelicon));
            this.ConnectedFacebookButton.set_D(this.BtnConnectFacebook.Entity.get_D());
            this.BtnConnectTwitter.Entity.set_D(BQ.L(this.F(), WF.m_twitterPanelicon));
            this.ConnectedTwitterButton.set_D(this.BtnConnectTwitter.Entity.get_D());

            // Each widget is offset from its own connect button by a fixed first value plus the
            // shared m_panelIconPos.
            this.FacebookDiamonds.CenterPos = BQ.L(BtnConnectFacebook.Entity.get_D(), new BQ(ZP.C(ZP.D(30), Stage.FixNoStretch), m_panelIconPos));
            this.FacebookGold.CenterPos = BQ.L(BtnConnectFacebook.Entity.get_D(), new BQ(ZP.C(ZP.D(-15), Stage.FixNoStretch), m_panelIconPos));
            this.TwitterDiamonds.CenterPos = BQ.L(BtnConnectTwitter.Entity.get_D(), new BQ(ZP.C(ZP.D(46), Stage.FixNoStretch), m_panelIconPos));
            this.TwitterGold.CenterPos = BQ.L(BtnConnectTwitter.Entity.get_D(), new BQ(ZP.C(ZP.D(1), Stage.FixNoStretch), m_panelIconPos));

            // The time only advances after CloseAfterDelay has set m_close.
            if (this.m_close)
            {
                this.m_timePassed = ZP.E(this.m_timePassed, p_deltaTime);
            }

            // When ZP.F returns true for the time against LoginPanelCloseTime, the close button's
            // C runs. The timer then resets, so one CloseAfterDelay call leads to one close.
            if (ZP.F(this.m_timePassed, Consts.SocialBonuses.LoginPanelCloseTime))
            {
                this.BtnClose.C();
                this.m_close = (0 == 1);
                this.m_timePassed = ZP.D(0);
            }
        }
    }
}
