/*
 * Builds an information panel with a version line, a pudding info text, a warning message and
 * three link buttons. The buttons are exposed as properties and added to RelatedButtons. The
 * constructor creates and styles each element, with colours chosen by the shared side, and sets
 * the hidden and visible panel positions. The C override calls the base and then places every
 * element from get_F() and the background sprite, so the layout is redone on each call.
 */
namespace ChaosCB
{
    public sealed class DampishSSQFC : BG
    {
        private readonly UB m_sprVersionNo;
        private readonly R m_spr3DPudding;
        private readonly WB m_txtWarningMsg;

        public ZD BtnWebsite {
            get { return m_btnWebsite; }
            private set { m_btnWebsite = value; }
        } private ZD m_btnWebsite;
        public ZD BtnSupport {
            get { return m_btnSupport; }
            private set { m_btnSupport = value; }
        } private ZD m_btnSupport;
        public ZD BtnPrivacyPolicy {
            get { return m_btnPrivacyPolicy; }
            private set { m_btnPrivacyPolicy = value; }
        } private ZD m_btnPrivacyPolicy;

        public DampishSSQFC(Stage stage, CommonElements commonStuff, FastTexture sprGrowingPuddingSpin, FastTexture sprBG, int firstEntityID)
            : base(stage, commonStuff,
                   ZP.C(ZP.D(XQ.C(13808)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(13812)), Stage.FixNoStretch),
                   stage.Game.SharedState.Texts.C(WQ.C(8649)), sprGrowingPuddingSpin, firstEntityID)
        {
            // create the string that holds the current version number
            m_sprVersionNo = new UB(get_F(), sprBG, commonStuff.FontMain);
            // The version line is a translated label, a separator and Global.Consts.Version.
            m_sprVersionNo.Text = get_F().Texts.C(WQ.C(7656)) + WQ.C(3239) + Global.Consts.Version;
            m_sprVersionNo.set_H(ZP.C(m_sprVersionNo.get_H(), ZP.D(XQ.csv(13816))));
            m_sprVersionNo.Position = new BQ(ZP.D(XQ.C(13820)), ZP.C(ZP.D(XQ.C(13824)), Stage.FixNoStretch));
            m_sprVersionNo.set_G(ZP.D(XQ.csv(13828)));

            m_sprVersionNo.set_E(firstEntityID + XQ.C(13832));
            // Every side other than ORDER takes the Chaos colours, here and in the other side
            // checks of this constructor.
            m_sprVersionNo.set_F((stage.Game.SharedState.Side != Global.Enums.ESharedSides.ORDER) ? Global.Consts.UI.FontColour.ChaosPanelTitleTextColour : Global.Consts.UI.FontColour.OrderPanelTitleTextColour);

            // create the text information in the panel
            m_spr3DPudding = new R(get_F(), commonStuff.FontSmall, ZP.D(XQ.csv(13840)), firstEntityID + XQ.C(13844), EHorizontalAlignment.CENTER);
            m_spr3DPudding.I(BQ.L(get_F(), new BQ(ZP.D(XQ.C(13852)), ZP.C(ZP.D(XQ.C(13856)), Stage.FixNoStretch))), new BQ(ZP.C(ZP.D(XQ.C(13860)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(13864)), Stage.FixNoStretch)), get_F().Texts.C(WQ.C(8676)));
            m_spr3DPudding.H((get_F().Side != Global.Enums.ESharedSides.ORDER) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMoney);
            m_spr3DPudding.set_J(ZP.D(XQ.csv(13872)));

            m_txtWarningMsg = stage.Game.World.Texts.C();
            m_txtWarningMsg.Font = commonStuff.FontSmall;
            m_txtWarningMsg.Text = stage.Game.SharedState.Texts.C(WQ.C(8725));
            m_txtWarningMsg.S();
            m_txtWarningMsg.set_E(firstEntityID + XQ.C(13876));
            m_txtWarningMsg.set_F((stage.Game.SharedState.Side != Global.Enums.ESharedSides.ORDER) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMoney);
            m_txtWarningMsg.set_G(ZP.D(XQ.csv(13884)));

            ////// Website button
            UB btnWebsite = new UB(get_F(), commonStuff.m_texBtnEmpty[XQ.C(13888)], commonStuff.FontSmall);
            btnWebsite.Text = get_F().Texts.C(WQ.C(8744));
            btnWebsite.FontScale = ZP.D(XQ.csv(13892));
            btnWebsite.Position = new BQ(ZP.D(XQ.C(13896)), ZP.C(ZP.D(XQ.C(13900)), Stage.FixY));
            btnWebsite.set_E(firstEntityID + XQ.C(13904));
            btnWebsite.set_C(ZP.D(XQ.csv(13908)));

            ////// Support button
            UB btnSupport = new UB(get_F(), commonStuff.m_texBtnEmpty[XQ.C(13912)], commonStuff.FontSmall);
            btnSupport.Text = get_F().Texts.C(WQ.C(8759));
            btnSupport.FontScale = ZP.D(XQ.csv(13916));
            btnSupport.Position = new BQ(ZP.D(XQ.C(13920)), ZP.C(ZP.D(XQ.C(13924)), Stage.FixY));
            btnSupport.set_E(firstEntityID + XQ.C(13928));
            btnSupport.set_C(ZP.D(XQ.csv(13932)));

            // our privacy policy button
            UB btnPrivacyPolicy = new UB(get_F(), commonStuff.m_texBtnEmpty[XQ.C(13936)], commonStuff.FontSmall);
            btnPrivacyPolicy.Text = get_F().Texts.C(WQ.C(8774));
            btnPrivacyPolicy.FontScale = ZP.D(XQ.csv(13940));
            btnPrivacyPolicy.Position = new BQ(ZP.D(XQ.C(13944)), ZP.C(ZP.D(XQ.C(13948)), Stage.FixY));
            btnPrivacyPolicy.set_E(firstEntityID + XQ.C(13952));
            btnPrivacyPolicy.set_C(ZP.D(XQ.csv(13956)));

            // installing the buttons
            BtnWebsite = AE.C(btnWebsite);
            BtnSupport = AE.C(btnSupport);
            BtnPrivacyPolicy = AE.C(btnPrivacyPolicy);

            RelatedButtons.C(BtnWebsite);
            RelatedButtons.C(BtnSupport);
            RelatedButtons.C(BtnPrivacyPolicy);

            // The hidden position depends on ScreenWidth and ScreenHeight; the visible one uses
            // Stage.FixY for its vertical part.
            HiddenPanelPos = new BQ(ZP.D(Stage.ScreenWidth / XQ.C(13960)), ZP.D(XQ.csw(13964) * Stage.ScreenHeight));
            VisiblePanelPos = new BQ(ZP.D(Stage.ScreenWidth / XQ.C(13972)), ZP.C(ZP.D(XQ.C(13976)), Stage.FixY));
        }

        public override void C(ZP a)
        {
            base.C(a);

            // version number
            m_sprVersionNo.set_D(BQ.L(get_F(), new BQ(ZP.D(XQ.C(13752)), ZP.E(ZP.D(ZP.D(SpritePanelBackground.get_I()), ZP.D(XQ.C(13756))), ZP.C(ZP.D(XQ.C(13760)), Stage.FixNoStretch)))));

            m_spr3DPudding.Position = BQ.L(get_F(), new BQ(ZP.D(XQ.C(13764)), ZP.C(ZP.D(XQ.C(13768)), Stage.FixNoStretch)));

            // our string with the warning message
            m_txtWarningMsg.set_D(BQ.L(get_F(), new BQ(ZP.D(XQ.C(13772)), ZP.F(ZP.D(SpritePanelBackground.get_I(), ZP.D(XQ.C(13776))), ZP.C(ZP.D(XQ.C(13780)), Stage.FixNoStretch)))));

            // Each button is moved with C and then has D called on it; the three buttons follow
            // the same order.
            BtnWebsite.C(BQ.L(get_F(), new BQ(ZP.C(ZP.D(XQ.C(13784)), Stage.FixNoStretch), ZP.D(SpritePanelBackground.get_I(), ZP.D(XQ.C(13788))))));
            BtnWebsite.D();

            BtnSupport.C(BQ.L(get_F(), new BQ(ZP.D(XQ.C(13792)), ZP.D(SpritePanelBackground.get_I(), ZP.D(XQ.C(13796))))));
            BtnSupport.D();

            BtnPrivacyPolicy.C(BQ.L(get_F(), new BQ(ZP.C(ZP.D(XQ.C(13800)), Stage.FixNoStretch), ZP.D(SpritePanelBackground.get_I(), ZP.D(XQ.C(13804))))));
            BtnPrivacyPolicy.D();
        }
    }
}
