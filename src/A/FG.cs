/*
 * Builds a panel with three start buttons, a label for each, a server-status line and a wait-time
 * line, then keeps them placed and enabled on each update. The constructor takes every sprite and
 * text from the panel's own pools, gives each a depth relative to the panel depth, and pairs each
 * label with its button sprite in m_lockedEntitiesManager. Each call to C(time) runs the base
 * update first. When get_F() holds, it then reads the server info to enable or disable the buttons
 * and to set the status and wait-time lines. It then re-places the buttons and both info lines,
 * and last lets the locked-entity manager move the paired labels.
 */
namespace A {
    public sealed class FG : DG {
        private static int s_reserved;
        /// <summary>
        /// The three button sprites are kept as fields because SetStartButtonsEnabled swaps their
        /// textures after construction, while the ZD wrappers handle activity and placement.
        /// </summary>
        private readonly TB privateButtonSprite;
        private readonly TB publicButtonSprite;
        private readonly TB globalButtonSprite;
        private readonly WB privateLabel;
        private readonly WB publicLabel;
        private readonly WB globalLabel;
        private readonly WB serverStatusText;
        private readonly WB waitTimeText;
        /// <summary>
        /// Backing fields for the public button properties; each is assigned once, in the
        /// constructor, through the private setter.
        /// </summary>
        private ZD btnPrivateStart;
        private ZD btnPublicStart;
        private ZD btnGlobalStart;

        public FG(Stage stage, CommonElements common, SharedPanelsElements sharedPanels, int depth) : base(stage, common, sharedPanels, depth) {
            privateButtonSprite =
                this
                .get_F()
                .Sprites
                .C();
            privateButtonSprite.Texture = !get_F() ?
                    common.m_texBtnEmpty[XQ.C(18232)] :
                    m_panelCommonElements.m_texBtnEmptyDisabled[XQ.C(18228)];
            privateButtonSprite.P();
            TB privateSprite = privateButtonSprite;
            privateSprite.set_I(ZP.C(privateSprite.get_I(), ZP.D(XQ.csv(18236))));
            privateButtonSprite
                .set_E(depth +
                    XQ.C(18240));
            BtnPrivateStart =
                AE.C(privateButtonSprite);
        // Active compares get_F(), turned into 0 or 1, with a table constant, so the starting
        // state depends on the same condition that chose the texture.
        BtnPrivateStart.Active = (get_F() ? 1 : 0) == XQ.C(18244);
            StartGameplayButtons.C(BtnPrivateStart);
            // Same steps as the private button, with its own texture index, scale factor and depth
            // offset.
            publicButtonSprite =
                this
                .get_F()
                .Sprites
                .C();
            publicButtonSprite.Texture = !get_F() ?
                    common.m_texBtnEmpty[XQ.C(18252)] :
                    m_panelCommonElements.m_texBtnEmptyDisabled[XQ.C(18248)];
            publicButtonSprite.P();
            TB publicSprite = publicButtonSprite;
            publicSprite.set_I(ZP.C(publicSprite.get_I(), ZP.D(XQ.csv(18256))));
            publicButtonSprite
                .set_E(depth +
                    XQ.C(18260));
            BtnPublicStart =
                AE.C(publicButtonSprite);
        BtnPublicStart.Active = (get_F() ? 1 : 0) == XQ.C(18264);
            StartGameplayButtons.C(BtnPublicStart);
            // Same steps again for the global button, with its own texture index, scale factor and
            // depth offset.
            globalButtonSprite =
                this
                .get_F()
                .Sprites
                .C();
            globalButtonSprite.Texture = !get_F() ?
                    common.m_texBtnEmpty[XQ.C(18272)] :
                    m_panelCommonElements.m_texBtnEmptyDisabled[XQ.C(18268)];
            globalButtonSprite.P();
            TB globalSprite = globalButtonSprite;
            globalSprite.set_I(ZP.C(globalSprite.get_I(), ZP.D(XQ.csv(18276))));
            globalButtonSprite
                .set_E(depth +
                    XQ.C(18280));
            BtnGlobalStart =
                AE.C(globalButtonSprite);
        BtnGlobalStart.Active = (get_F() ? 1 : 0) == XQ.C(18284);
            StartGameplayButtons.C(BtnGlobalStart);
            // Each label takes a localized string from the Texts pool, the small font and a depth
            // above the panel. Its colour is the chaos title colour unless Side equals a table
            // constant, in which case it is the order title colour. S() is called after the text
            // is set and before set_G.
            privateLabel =
                this
                .get_F()
                .Texts
                .C();
            privateLabel.Font = common.FontSmall;
            privateLabel.Text = this
                    .get_F()
                    .Texts
                    .C(WQ.C(12053));
            privateLabel
                .set_E(depth + XQ.C(18288));
            privateLabel
                .set_F((int)this
                    .get_F()
                    .Side !=
                        XQ.C(18292) ?
                    Global.Consts.UI.FontColour.ChaosPanelTitleTextColour :
                    Global.Consts.UI.FontColour.OrderPanelTitleTextColour);
            privateLabel.S();
            privateLabel.set_G(ZP.D(XQ.csv(18296)));
            publicLabel =
                this
                .get_F()
                .Texts
                .C();
            publicLabel.Font = common.FontSmall;
            publicLabel.Text = this
                    .get_F()
                    .Texts
                    .C(WQ.C(12078));
            publicLabel
                .set_E(depth + XQ.C(18300));
            publicLabel
                .set_F((int)this
                    .get_F()
                    .Side !=
                        XQ.C(18304) ?
                    Global.Consts.UI.FontColour.ChaosPanelTitleTextColour :
                    Global.Consts.UI.FontColour.OrderPanelTitleTextColour);
            publicLabel.S();
            publicLabel.set_G(ZP.D(XQ.csv(18308)));
            globalLabel =
                this
                .get_F()
                .Texts
                .C();
            globalLabel.Font = common.FontSmall;
            globalLabel.Text = this
                    .get_F()
                    .Texts
                    .C(WQ.C(12097));
            globalLabel
                .set_E(depth + XQ.C(18312));
            globalLabel
                .set_F((int)this
                    .get_F()
                    .Side !=
                        XQ.C(18316) ?
                    Global.Consts.UI.FontColour.ChaosPanelTitleTextColour :
                    Global.Consts.UI.FontColour.OrderPanelTitleTextColour);
            globalLabel.S();
            globalLabel.set_G(ZP.D(XQ.csv(18320)));
            // The status text uses the info colour rather than the title colour. The C value set
            // here is only a starting value, which C(time) overwrites on every update while
            // get_F() holds.
            serverStatusText =
                this
                .get_F()
                .Texts
                .C();
            serverStatusText.Font = common.FontSmall;
            serverStatusText.Text = this
                    .get_F()
                    .Texts
                    .C(WQ.C(12118));
            serverStatusText
                .set_E(depth + XQ.C(18324));
            serverStatusText
                .set_F((int)this
                    .get_F()
                    .Side !=
                        XQ.C(18328) ?
                    Global.Consts.UI.FontColour.ChaosMenuInfoTextColour :
                    Global.Consts.UI.FontColour.OrderMenuInfoTextColour);
            serverStatusText.S();
            serverStatusText.set_G(ZP.D(XQ.csv(18332)));
            serverStatusText.set_C(ZP.D(XQ.csv(18336)));
            // The wait text gets no string here; ShowWaitTime fills it in later.
            waitTimeText =
                this
                .get_F()
                .Texts
                .C();
            waitTimeText.Font = common.FontSmall;
            waitTimeText
                .set_E(depth + XQ.C(18340));
            waitTimeText
                .set_F((int)this
                    .get_F()
                    .Side !=
                        XQ.C(18344) ?
                    Global.Consts.UI.FontColour.ChaosMenuInfoTextColour :
                    Global.Consts.UI.FontColour.OrderMenuInfoTextColour);
            waitTimeText.set_G(ZP.D(XQ.csv(18348)));
            waitTimeText.set_C(ZP.D(XQ.csw(18352)));
            // Each label starts at its button entity's position plus an offset scaled by
            // Stage.FixX and Stage.FixY. After that, the locked-entity pairing below keeps it in
            // place.
            privateLabel
                .set_D(BQ.L(BtnPrivateStart.Entity.get_D(),
                    new BQ(ZP.C(ZP.D(XQ.C(18360)), Stage.FixX),
                        ZP.C(ZP.D(XQ.C(18364)), Stage.FixY))));
            publicLabel
                .set_D(BQ.L(BtnPublicStart.Entity.get_D(),
                    new BQ(ZP.C(ZP.D(XQ.C(18368)), Stage.FixX),
                        ZP.C(ZP.D(XQ.C(18372)), Stage.FixY))));
            globalLabel
                .set_D(BQ.L(BtnGlobalStart.Entity.get_D(),
                    new BQ(ZP.C(ZP.D(XQ.C(18376)), Stage.FixX),
                        ZP.C(ZP.D(XQ.C(18380)), Stage.FixY))));
            // Each label is paired with its button sprite through m_lockedEntitiesManager. The pairs are later
            // processed by m_lockedEntitiesManager.D() at the end of each C(time) call.
            m_lockedEntitiesManager.C(privateLabel, privateButtonSprite);
            m_lockedEntitiesManager.C(publicLabel, publicButtonSprite);
            m_lockedEntitiesManager.C(globalLabel, globalButtonSprite);
            // Calls the C(ZP time) override below with a table value, so one full update runs and
            // places the buttons and info lines before the first regular update.
            C(ZP.D(XQ.csv(18384)));
        }
        public ZD BtnPrivateStart {
            get {
                return btnPrivateStart;
            }
            private set { btnPrivateStart = value; }
        }
        public ZD BtnPublicStart {
            get { return btnPublicStart; }
            private set { btnPublicStart = value; }
        }
        public ZD BtnGlobalStart {
            get { return btnGlobalStart; }
            private set { btnGlobalStart = value; }
        }
        /// <summary>
        /// Splits seconds into a whole count and a remainder using two table constants. It then
        /// fills the localized format string with those two numbers in that order, and calls S()
        /// after the text change, as the constructor does for the labels.
        /// </summary>
        private void ShowWaitTime(int seconds) {
            int minutes = seconds / XQ.C(18124);
            seconds -= (minutes * XQ.C(18128));
            string format = this
                .get_F()
                .Texts
                .C(WQ.C(12016));
            waitTimeText.Text = string.Format(format, minutes, seconds);
            waitTimeText.S();
        }
        /// <summary>
        /// Called on each update while get_F() holds. Each button's texture and its Active flag
        /// change together: the disabled texture goes with inactive and the normal texture with
        /// active.
        /// </summary>
        private void SetStartButtonsEnabled(bool enabled) {
            privateButtonSprite.Texture = !enabled ?
                    m_panelCommonElements.m_texBtnEmptyDisabled[XQ.C(18136)] :
                    m_panelCommonElements.m_texBtnEmpty[XQ.C(18132)];
        BtnPrivateStart.Active = enabled;
            publicButtonSprite.Texture = !enabled ?
                    m_panelCommonElements.m_texBtnEmptyDisabled[XQ.C(18144)] :
                    m_panelCommonElements.m_texBtnEmpty[XQ.C(18140)];
            BtnPublicStart.Active = enabled;
            globalButtonSprite.Texture = !enabled ?
                    m_panelCommonElements.m_texBtnEmptyDisabled[XQ.C(18152)] :
                    m_panelCommonElements.m_texBtnEmpty[XQ.C(18148)];
            BtnGlobalStart.Active = enabled;
        }
        /// <summary>
        /// Order matters here. base.C runs first. Each button entity is re-placed before its ZD
        /// wrapper takes the new position through C and D. The wait text is then placed from the
        /// button positions, and the status text copies that position. m_lockedEntitiesManager.D()
        /// runs last, so the labels follow this update's button positions.
        /// </summary>
        public override void C(ZP time) {
            base.C(time);
            if (this
                .get_F()) {
                // A null ServerInfo means no server data. The enabled flag comes from comparing
                // the null test, as 0 or 1, with a table constant. The status text's C value also
                // picks one of two constants on the same null test.
                ServerCommunication.ServerInfo serverState = m_game.MainServerCommunications
                    .GetServerInfo();
                bool enabled = (serverState == null ? 1 : 0) == XQ.C(18156);
                SetStartButtonsEnabled(enabled);
                bool noState = serverState == null;
                serverStatusText.set_C(ZP.D(!noState ?
                    XQ.C(18164) :
                    XQ.C(18160)));
                // The wait time starts at a table default. When server info exists, it takes
                // get_C() unless Side equals a table constant, in which case it takes get_D(). It
                // is shown only when it lies strictly between two table bounds; otherwise the wait
                // text's C value is set to a different constant and its old string is left as it
                // is.
                int waitTime = XQ.C(18168);
                if (serverState != null) {
                    waitTime = (int)this
                            .get_F()
                            .Side !=
                        XQ.C(18172) ?
                        serverState.get_C() :
                        serverState.get_D();
                }
                if (waitTime > XQ.C(18176) &&
                    waitTime < XQ.C(18180)) {
                    ShowWaitTime(waitTime);
                    waitTimeText.set_C(ZP.D(XQ.C(18184)));
                } else {
                    waitTimeText.set_C(ZP.D(XQ.C(18188)));
                }
            }
            // The buttons are re-placed on every update relative to get_F(), with offsets scaled
            // by Stage.FixNoStretch. For the public button only the Y offset is scaled; its X
            // offset is used as is.
            BtnPrivateStart
                .Entity.set_D(BQ.L(this.get_F(),
                    new BQ(ZP.C(ZP.D(XQ
                            .C(18192)),
                        Stage.FixNoStretch),
                        ZP.C(ZP.D(XQ.C(18196)),
                            Stage.FixNoStretch))));
            BtnPublicStart
                .Entity.set_D(BQ.L(this.get_F(),
                    new BQ(ZP.D(XQ.C(18200)),
                        ZP.C(ZP.D(XQ.C(18204)),
                            Stage.FixNoStretch))));
            BtnGlobalStart
                .Entity.set_D(BQ.L(this.get_F(),
                    new BQ(ZP.C(ZP.D(XQ
                            .C(18208)),
                        Stage.FixNoStretch),
                        ZP.C(ZP.D(XQ.C(18212)),
                            Stage.FixNoStretch))));
            // C gives each wrapper its entity's new position and D is called after it. This runs
            // for all three buttons on every update, even when get_F() is false.
            BtnPrivateStart.C(BtnPrivateStart.Entity.get_D());
            BtnPrivateStart.D();
            BtnPublicStart.C(BtnPublicStart.Entity.get_D());
            BtnPublicStart.D();
            BtnGlobalStart.C(BtnGlobalStart.Entity.get_D());
            BtnGlobalStart.D();
            // The wait text is centred horizontally on the midpoint between the public and global
            // buttons, offset by the panel's own centre x. Its Y comes from the background height.
            waitTimeText
                .set_D(BQ.L(this.get_F(),
                    new BQ(ZP.F(ZP.D(ZP.E(BtnPublicStart
                                    .Entity
                                    .get_D()
                                    .x,
                                BtnGlobalStart.Entity.get_D().x),
                            ZP.D(XQ.C(18216))),
                        this.get_F().CenterX),
                        ZP.F(ZP.C(SpritePanelBackground.get_I(), ZP.D(XQ.csv(18220))),
                            ZP.C(ZP.D(XQ.C(18224)),
                                Stage.FixNoStretch)))));
            // The status text is placed at the wait text's position from above, so both lines move
            // together when the buttons or the background change.
            serverStatusText.set_D(waitTimeText.get_D());
            m_lockedEntitiesManager.D();
        }
    }
}
