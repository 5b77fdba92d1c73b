/*
 * Player-name dialog built on YE. The constructor measures an input box from the small font,
 * places a label beside the panel and locks the label to the background. Each C pass rebuilds the
 * box's screen rect from the panel position, refreshes the confirm button and offsets the message.
 * Text entry goes through Unity IMGUI in H, which reads and writes TempPlayerName on the object
 * base.get_F() returns. IsPlayerNameLengthValid reads that same string to decide whether
 * confirming is allowed. H has to run from an OnGUI callback, while C runs as part of the panel
 * update.
 */
namespace A

{
    using UnityEngine;

    public sealed class AF : YE
    {
        private readonly CommonElements commonElements;
        private readonly WB playerNameLabel;
        /// <summary>
        /// Screen rect for the IMGUI text field. Its width and height are fixed in the constructor;
        /// after that only its x and y are rewritten.
        /// </summary>
        private Rect rectPlayerName;

        /// <summary>
        /// The title and confirm label are localized texts, and the message text is left empty.
        /// </summary>
        public AF(Stage a, CommonElements b, int g) : base(a, b, ZP.C(ZP.D(XQ.C(12960)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(12964)), Stage.FixNoStretch), b.m_texBtnEmpty[XQ.C(12968)], b.m_texBtnX, g, a.Game.SharedState.Texts.C(WQ.C(7942)), string.Empty, a.Game.SharedState.Texts.C(WQ.C(7894)))
        {
            this.commonElements = b;
            this.HiddenPanelPos = new BQ(ZP.D(Stage.ScreenWidth * XQ.csv(12972)), ZP.D(Stage.ScreenHeight * XQ.csv(12976)));
            this.VisiblePanelPos = new BQ(ZP.D(Stage.ScreenWidth * XQ.csv(12980)), ZP.D(Stage.ScreenHeight * XQ.csv(12984)));
            this.playerNameLabel = a.Game.World.Texts.C();
            this.playerNameLabel.Font = b.FontSmall;
            this.playerNameLabel.Text = a.Game.SharedState.Texts.C(WQ.C(7975)) + WQ.C(7916);
            this.playerNameLabel.S();
            this.playerNameLabel.set_E(g + XQ.C(12988));
            this.playerNameLabel.set_F(Global.Consts.UI.FontColour.OrderMenuInfoTextColour);
            ZP fieldWidth;
            ZP fieldHeight;
            // The box size comes from measuring a string of one repeated character in the small
            // font, not from the name actually typed.
            b.FontSmall.C(out fieldWidth, out fieldHeight, new string((char) XQ.C(12992), XQ.C(12996)));
            fieldWidth = ZP.C(fieldWidth, Stage.FixNoStretch);
            fieldHeight = ZP.C(fieldHeight, Stage.FixNoStretch);
            // The x and y given here are replaced at once by UpdatePlayerNameRect; only the
            // measured width and height carry over.
            this.RectPlayerName = new Rect(XQ.csv(13000), XQ.csv(13004), fieldWidth.ToFloat(), fieldHeight.ToFloat());
            this.UpdatePlayerNameRect();
            this.playerNameLabel.set_D(BQ.L(base.get_F(), new BQ(ZP.C(ZP.D(fieldWidth), ZP.D(XQ.csv(13008))), ZP.C(ZP.D(XQ.C(13012)), Stage.FixNoStretch))));
            // Locking the label to the panel background lets the m_lockedEntitiesManager pass in
            // YE.C keep the label with the panel.
            m_lockedEntitiesManager.C(this.playerNameLabel, this.SpritePanelBackground);
        }

        public Rect RectPlayerName
        {
            get
            {
                return this.rectPlayerName;
            }
            private set
            {
                this.rectPlayerName = value;
            }
        }

        /// <summary>
        /// Rebuilds the rect from the panel position. The x comes from centerX, the rect width and
        /// the label's get_H, and the y comes from CenterY, the rect height and a fixed offset.
        /// Width and height are copied unchanged.
        /// </summary>
        private void UpdatePlayerNameRect()
        {
            float rectX;
            float rectY;
            BQ panelPosition = base.get_F();
            ZP centerX = panelPosition.x;
            Rect rectPlayerName = this.RectPlayerName;
            ZP left = ZP.E(ZP.F(centerX, ZP.D(rectPlayerName.width * XQ.csv(12896))), ZP.C(this.playerNameLabel.get_H(), ZP.D(XQ.csv(12900))));
            rectX = left.ToFloat();
            ZP top = ZP.F(ZP.F(base.get_F().CenterY, ZP.D(this.RectPlayerName.height * XQ.csv(12904))), ZP.C(ZP.D(XQ.C(12908)), Stage.FixNoStretch));
            rectY = top.ToFloat();
            this.RectPlayerName = new Rect(rectX, rectY, this.RectPlayerName.width, this.RectPlayerName.height);
        }

        /// <summary>IsPlayerNameLengthValid() and H() under the names SharedPanels uses.</summary>
        public bool IsPlayerNameValid() { return IsPlayerNameLengthValid(); }

        public void OnGUI() { H(); }

        public bool IsPlayerNameLengthValid()
        {
            string playerName = base.get_F().TempPlayerName;
            // Names shorter than the first bound get a fixed result. Any other name is judged by
            // whether its length exceeds the second bound.
            if (XQ.C(12912) > playerName.Length)
            {
                return XQ.C(12924) != 0;
            }
            return (playerName.Length > XQ.C(12916) ? 1 : 0) == XQ.C(12920);
        }

        private void UpdateConfirmButton()
        {
            // Texture and Active come from the same flag, so the disabled-looking texture and an
            // inactive button always go together.
            bool flag = this.IsPlayerNameLengthValid();
            ((TB) this.BtnConfirm.Entity).Texture = !flag ? this.commonElements.m_texBtnEmptyDisabled[XQ.C(12932)] : this.commonElements.m_texBtnEmpty[XQ.C(12928)];
            this.BtnConfirm.Active = flag;
        }

        public override void C(ZP a)
        {
            base.C(a);
            // The rect is rebuilt every pass because the IMGUI field is drawn outside the entity
            // system and follows the panel only through this rect.
            this.UpdatePlayerNameRect();
            this.UpdateConfirmButton();
            // base.C has already run YE.UpdateLayout, which resets Message.Position to the panel
            // position. The offset added here is therefore applied afresh each pass rather than
            // piling up.
            R message = base.Message;
            message.Position = BQ.L(message.Position, new BQ(ZP.D(XQ.C(12936)), ZP.C(ZP.D(XQ.C(12940)), Stage.FixNoStretch)));
        }

        public void H()
        {
            // GUI.skin.textField is the current skin's own style object, so these settings stay on
            // it for any later IMGUI text field drawn with that skin.
            GUIStyle textField = GUI.skin.textField;
            textField.alignment = (TextAnchor) XQ.C(12944);
            textField.fontSize = XQ.C(12948);
            textField.fontStyle = (FontStyle) XQ.C(12952);
            // GUI.TextField returns the edited string, and storing it back in TempPlayerName is
            // what keeps typed characters. The fourth argument caps the length.
            base.get_F().TempPlayerName = GUI.TextField(this.RectPlayerName, base.get_F().TempPlayerName, XQ.C(12956), textField);
        }
    }
}
