/*
 * Builds a menu panel with an info text, five buttons and a column of radio-style mode entries,
 * and keeps them positioned against the panel every frame. The constructor creates every element,
 * wraps each button with AE.C into a public Btn* handle, registers all five handles as related
 * buttons and sets the hidden and visible panel positions. F and G, reached through
 * SetupForJoinedParty and SetupForCreatedParty, choose which handles are placed and move the
 * entries sideways. C runs the base update and then repositions the info text, the buttons and,
 * last, the entries, which hang below the info text.
 */
using System.Collections.Generic;

namespace A
{
    public sealed class NF : BG
    {
        private readonly WB infoText_;
        private readonly UB createPartyButton_;
        private readonly UB joinPartyButton_;
        private readonly UB practiceButton_;
        private readonly UB multiplayerButton_;
        private readonly UB leaveButton_;
        /// <summary>
        /// The position in this list decides an entry's row in UpdateRadioButtonsPos. The index
        /// stored in each entry is only used for its formatted label.
        /// </summary>
        private readonly List<NF.ModeEntry> list_;
        public NF(Stage stage, CommonElements commonElements, int layerDepth)
            : base(stage, commonElements, ZP.C(ZP.D(XQ.C(14200)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(14204)), Stage.FixNoStretch), stage.Game.SharedState.Texts.C(WQ.C(7504)), commonElements.m_texBtnX, layerDepth)
        {
            infoText_ = get_F().Texts.C();
            infoText_.Font = commonElements.FontSmall;
            // When Side equals the constant, the Order info colour is used; every other side gets
            // the Chaos colour.
            infoText_.set_F((int)stage.Game.SharedState.Side != XQ.C(14208) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMenuInfoTextColour);
            infoText_.set_E(layerDepth + XQ.C(14212));
            infoText_.Text = get_F().Texts.C(WQ.C(8929));
            infoText_.S();
            // Each button gets its texture slot, text key, font scale, the side value that selects
            // the Order colour, and a layer offset from layerDepth.
            createPartyButton_ = CreateButton(commonElements, XQ.C(14216), WQ.C(8940), ZP.D(XQ.csv(14220)), XQ.C(14224), layerDepth + XQ.C(14228));
            joinPartyButton_ = CreateButton(commonElements, XQ.C(14232), WQ.C(8963), ZP.D(XQ.csv(14236)), XQ.C(14240), layerDepth + XQ.C(14244));
            practiceButton_ = CreateButton(commonElements, XQ.C(14248), WQ.C(8982), ZP.D(XQ.csv(14252)), XQ.C(14256), layerDepth + XQ.C(14260));
            multiplayerButton_ = CreateButton(commonElements, XQ.C(14264), WQ.C(7743), ZP.D(XQ.csv(14268)), XQ.C(14272), layerDepth + XQ.C(14276));
            leaveButton_ = CreateButton(commonElements, XQ.C(14280), WQ.C(8999), ZP.D(XQ.csv(14284)), XQ.C(14288), layerDepth + XQ.C(14292));
            list_ = new List<NF.ModeEntry>();
            // The entries are appended in this order, so the first call becomes row zero.
            AddEntry(commonElements, WQ.C(9010), XQ.C(14296), layerDepth + XQ.C(14300));
            AddEntry(commonElements, WQ.C(9035), XQ.C(14304), layerDepth + XQ.C(14308));
            AddEntry(commonElements, WQ.C(9060), XQ.C(14312), layerDepth + XQ.C(14316));
            AddEntry(commonElements, WQ.C(9085), XQ.C(14320), layerDepth + XQ.C(14324));
            AddEntry(commonElements, WQ.C(9108), XQ.C(14328), layerDepth + XQ.C(14332));
            // This gives every entry a shared starting X. F and G later replace it with their own
            // value.
            SetEntriesX(ZP.D(XQ.C(14336)));
            // Placement and Active go through these AE wrappers. C positions the underlying UB
            // fields directly.
            BtnCreateParty = AE.C(createPartyButton_);
            BtnJoinParty = AE.C(joinPartyButton_);
            BtnPractice = AE.C(practiceButton_);
            BtnMultiplayer = AE.C(multiplayerButton_);
            BtnLeave = AE.C(leaveButton_);
            // Only the leave handle is placed at construction; the others wait for F or G.
            PlaceButton(BtnLeave);
            RelatedButtons.C(BtnCreateParty);
            RelatedButtons.C(BtnJoinParty);
            RelatedButtons.C(BtnPractice);
            RelatedButtons.C(BtnMultiplayer);
            RelatedButtons.C(BtnLeave);
            // The hidden X scales the screen width by a factor and the visible X divides it. Both
            // Y values go through Stage.FixY.
            HiddenPanelPos = new BQ(ZP.D(Stage.ScreenWidth * XQ.csv(14340)), ZP.C(ZP.D(XQ.C(14344)), Stage.FixY));
            VisiblePanelPos = new BQ(ZP.D(Stage.ScreenWidth / XQ.C(14348)), ZP.C(ZP.D(XQ.C(14352)), Stage.FixY));
        }

        public ZD BtnCreateParty { get; private set; }
        public ZD BtnJoinParty { get; private set; }
        public ZD BtnPractice { get; private set; }
        public ZD BtnMultiplayer { get; private set; }
        public ZD BtnLeave { get; private set; }

        /// <summary>
        /// The empty-button texture is picked from m_texBtnEmpty by textureIndex. The button text
        /// is looked up through Texts by textKey. The smallWidth argument becomes FontScale, not a
        /// width.
        /// </summary>
        private UB CreateButton(CommonElements commonElements, int textureIndex, string textKey, ZP smallWidth, int orderSide, int layer)
        {
            UB button = new UB(get_F(), commonElements.m_texBtnEmpty[textureIndex], commonElements.FontMain);
            button.Text = get_F().Texts.C(textKey);
            button.FontScale = smallWidth;
            // As with the info text, a Side equal to orderSide gets the Order title colour and any
            // other side gets Chaos.
            button.set_F((int)get_F().Side != orderSide ? Global.Consts.UI.FontColour.ChaosPanelTitleTextColour : Global.Consts.UI.FontColour.OrderPanelTitleTextColour);
            button.set_E(layer);
            return button;
        }
        /// <summary>
        /// Each entry gets the game, the text and its index, and owns its own NE radio button.
        /// </summary>
        private void AddEntry(CommonElements commonElements, string text, int index, int layerDepth)
        {
            list_.Add(new NF.ModeEntry(m_game, commonElements, text, index, layerDepth));
        }
        /// <summary>
        /// Every entry receives the same X1, which ModeEntry forwards to its radio button's set_C.
        /// </summary>
        private void SetEntriesX(ZP x)
        {
            foreach (NF.ModeEntry element in list_)
            {
                element.X1 = x;
            }
        }
        /// <summary>The layouts under the names SharedPanels uses after a party is created (G) or joined (F).</summary>
        public void SetupForCreatedParty() { G(); }

        public void SetupForJoinedParty() { F(); }

        /// <summary>
        /// Only create and join are placed here, and the entries get this layout's X. Practice,
        /// multiplayer and leave keep whatever placement they last had.
        /// </summary>
        public void F()
        {
            PlaceButton(BtnCreateParty);
            PlaceButton(BtnJoinParty);
            SetEntriesX(ZP.D(XQ.C(14108)));
        }
        public void G()
        {
            PlaceButton(BtnCreateParty);
            PlaceButton(BtnJoinParty);
            PlaceButton(BtnPractice);
            PlaceButton(BtnMultiplayer);
            // Leave is set aside with its own constants and then passed to AE.F, unlike the four
            // buttons placed above it.
            PlaceButtonAside(BtnLeave);
            AE.F(BtnLeave);
            SetEntriesX(ZP.D(XQ.C(14112)));
        }
        /// <summary>
        /// The same E value and the same Active flag, taken from a constant compared with zero, are
        /// applied to any button placed here.
        /// </summary>
        private void PlaceButton(ZD button)
        {
            button.E(ZP.D(XQ.C(14116)));
            button.Active = XQ.C(14120) != 0;
        }
        /// <summary>
        /// This has the same shape as PlaceButton but with separate constants, so a button set
        /// aside can differ in both E and Active.
        /// </summary>
        private void PlaceButtonAside(ZD button)
        {
            button.E(ZP.D(XQ.C(14124)));
            button.Active = XQ.C(14128) != 0;
        }
        /// <summary>
        /// base.C runs first. Each element is then set with BQ.L from get_F() plus a fixed offset.
        /// The practice, multiplayer and leave offsets also use SpritePanelBackground.get_I(), so
        /// they follow the background's size.
        /// </summary>
        public override void C(ZP elapsedTime)
        {
            base.C(elapsedTime);
            infoText_.set_D(BQ.L(get_F(), new BQ(ZP.D(XQ.C(14132)), ZP.E(ZP.D(ZP.D(SpritePanelBackground.get_I()), ZP.D(XQ.C(14136))), ZP.C(ZP.D(XQ.C(14140)), Stage.FixNoStretch)))));
            createPartyButton_.set_D(BQ.L(get_F(), new BQ(ZP.C(ZP.D(XQ.C(14144)), Stage.FixNoStretch), ZP.D(XQ.C(14148)))));
            joinPartyButton_.set_D(BQ.L(get_F(), new BQ(ZP.C(ZP.D(XQ.C(14152)), Stage.FixNoStretch), ZP.D(XQ.C(14156)))));
            practiceButton_.set_D(BQ.L(get_F(), new BQ(ZP.C(ZP.D(XQ.C(14160)), Stage.FixNoStretch), ZP.D(SpritePanelBackground.get_I(), ZP.D(XQ.C(14164))))));
            multiplayerButton_.set_D(BQ.L(get_F(), new BQ(ZP.C(ZP.D(XQ.C(14168)), Stage.FixNoStretch), ZP.D(SpritePanelBackground.get_I(), ZP.D(XQ.C(14172))))));
            leaveButton_.set_D(BQ.L(get_F(), new BQ(ZP.D(XQ.C(14176)), ZP.D(SpritePanelBackground.get_I(), ZP.D(XQ.C(14180))))));
            // This runs last because the rows are measured from the info text position set a few
            // lines above in this call.
            this.UpdateRadioButtonsPos();
        }
        /// <summary>
        /// top is the info text's Y combined with a scaled offset. Each row's Y adds the row number
        /// scaled by rowGap, and X is the panel's CenterX. For example, the entry in list position
        /// 2 sits at top plus ZP.C(2, rowGap).
        /// </summary>
        private void UpdateRadioButtonsPos()
        {
            ZP rowGap = ZP.C(ZP.D(XQ.C(14184)), Stage.FixNoStretch);
            BQ infoTextPos = infoText_.get_D();
            ZP top = ZP.E(infoTextPos.y, ZP.C(ZP.D(XQ.C(14188)), Stage.FixNoStretch));
            for (int i = XQ.C(14192); i < list_.Count; i += XQ.C(14196))
            {
                BQ rowPosition = new BQ(get_F().CenterX, ZP.E(top, ZP.C(ZP.D(i), rowGap)));
                list_[i].Update(rowPosition);
            }
        }

        /// <summary>
        /// Pairs one NE radio button with its label text and index. The NE starts at BQ.zero
        /// because Update passes the real position every frame.
        /// </summary>
        private sealed class ModeEntry
        {
            private readonly string text_;
            private readonly int index_;
            private readonly NE radioButton_;
            public ModeEntry(Game game, CommonElements commonElements, string text, int index, int layerDepth)
            {
                text_ = text;
                index_ = index;
                BQ relativePanelPos = BQ.zero;
                radioButton_ = new NE(game, commonElements, relativePanelPos, ZP.C(ZP.D(XQ.C(14356)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(14360)), Stage.FixNoStretch), ZP.D(XQ.csv(14364)), layerDepth);
            }
            /// <summary>
            /// X1 has no storage of its own; it reads and writes the radio button's C value.
            /// </summary>
            public ZP X1
            {
                get
                {
                    return radioButton_.get_C();
                }
                set
                {
                    radioButton_.set_C(value);
                }
            }
            /// <summary>
            /// The label is rebuilt on every call by formatting index_ through WM.C. The position,
            /// text and formatted label are then handed to NE.C.
            /// </summary>
            public void Update(BQ panelPos)
            {
                string format = WM.C(WQ.C(9129), index_);
                radioButton_.C(panelPos, text_, format);
            }
        }
    }
}
