/*
 * Mirrors AF, with a password in place of a player name. The constructor sizes the input rect by
 * measuring a fixed text in the small font, places a label and locks it to the background. Each C
 * pass rebuilds the rect from the panel position, refreshes the confirm button from
 * IsPasswordLengthValid and offsets the message. The only state shared between the IMGUI drawing
 * and the panel update is PrivatePassword on the object base.get_F() returns. H writes it and the
 * validity check reads it, so the button reflects the text stored by the most recent H call.
 */
namespace A

{
    using UnityEngine;

    /// <summary>
    /// Password dialog. Confirming is only possible while the entered password passes IsPasswordLengthValid. Input is
    /// drawn through Unity IMGUI in H, which must be called from OnGUI.
    /// </summary>
    public sealed class ZE : YE
    {
        private readonly CommonElements commonElements;
        private readonly WB passwordLabel;
        /// <summary>
        /// Screen rect of the password field. Its size is fixed in the constructor, and
        /// UpdatePasswordRect rewrites only its position.
        /// </summary>
        private Rect rectPassword;

        /// <summary>
        /// Unlike AF, the title is a fixed text and the message comes from a localized key.
        /// </summary>
        public ZE(Stage a, CommonElements b, int g) : base(a, b, ZP.C(ZP.D(XQ.C(12848)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(12852)), Stage.FixNoStretch), b.m_texBtnEmpty[XQ.C(12856)], b.m_texBtnX, g, WQ.C(3239), a.Game.SharedState.Texts.C(WQ.C(7849)), a.Game.SharedState.Texts.C(WQ.C(7894)))
        {
            this.commonElements = b;
            this.HiddenPanelPos = new BQ(ZP.D(Stage.ScreenWidth * XQ.csv(12860)), ZP.D(Stage.ScreenHeight * XQ.csv(12864)));
            this.VisiblePanelPos = new BQ(ZP.D(Stage.ScreenWidth * XQ.csv(12868)), ZP.D(Stage.ScreenHeight * XQ.csv(12872)));
            this.passwordLabel = a.Game.World.Texts.C();
            this.passwordLabel.Font = b.FontSmall;
            this.passwordLabel.Text = a.Game.SharedState.Texts.C(WQ.C(7899)) + WQ.C(7916);
            this.passwordLabel.S();
            this.passwordLabel.set_E(g + XQ.C(12876));
            this.passwordLabel.set_F(Global.Consts.UI.FontColour.OrderMenuInfoTextColour);
            ZP fieldWidth;
            ZP fieldHeight;
            // The box size comes from measuring a fixed text, not the password, so its width does
            // not change as characters are typed.
            b.FontSmall.C(out fieldWidth, out fieldHeight, WQ.C(7921));
            fieldWidth = ZP.C(fieldWidth, Stage.FixNoStretch);
            fieldHeight = ZP.C(fieldHeight, Stage.FixNoStretch);
            // The x and y given here are replaced at once by UpdatePasswordRect; only the measured
            // width and height carry over.
            this.RectPassword = new Rect(XQ.csv(12880), XQ.csv(12884), fieldWidth.ToFloat(), fieldHeight.ToFloat());
            this.UpdatePasswordRect();
            this.passwordLabel.set_D(BQ.L(base.get_F(), new BQ(ZP.C(ZP.D(fieldWidth), ZP.D(XQ.csv(12888))), ZP.C(ZP.D(XQ.C(12892)), Stage.FixNoStretch))));
            m_lockedEntitiesManager.C(passwordLabel, SpritePanelBackground);
        }

        public Rect RectPassword
        {
            get
            {
                return this.rectPassword;
            }
            private set
            {
                this.rectPassword = value;
            }
        }

        /// <summary>
        /// The x comes from the panel's x, the rect width and the label's get_H, and the y from
        /// CenterY, the rect height and a fixed offset. Width and height are kept.
        /// </summary>
        private void UpdatePasswordRect()
        {
            float rectX;
            float rectY;
            BQ panelPosition = base.get_F();
            ZP centerX = panelPosition.x;
            Rect rectPassword = this.RectPassword;
            ZP left = ZP.E(ZP.F(centerX, ZP.D(rectPassword.width * XQ.csv(12780))), ZP.C(this.passwordLabel.get_H(), ZP.D(XQ.csv(12784))));
            rectX = left.ToFloat();
            ZP top = ZP.F(ZP.F(base.get_F().CenterY, ZP.D(this.RectPassword.height * XQ.csv(12788))), ZP.C(ZP.D(XQ.C(12792)), Stage.FixNoStretch));
            rectY = top.ToFloat();
            this.RectPassword = new Rect(rectX, rectY, this.RectPassword.width, this.RectPassword.height);
        }

        /// <summary>IsPasswordLengthValid() and H() under the names SharedPanels uses.</summary>
        public bool IsPasswordValid() { return IsPasswordLengthValid(); }

        public void OnGUI() { H(); }

        public bool IsPasswordLengthValid()
        {
            string password = base.get_F().PrivatePassword;
            // Passwords shorter than the first bound get a fixed result. Any other password is
            // judged by whether its length exceeds the second bound.
            if (XQ.C(12796) > password.Length)
            {
                return XQ.C(12808) != 0;
            }
            return (password.Length > XQ.C(12800) ? 1 : 0) == XQ.C(12804);
        }

        private void UpdateConfirmButton()
        {
            bool flag = this.IsPasswordLengthValid();
            ((TB) this.BtnConfirm.Entity).Texture = !flag ? this.commonElements.m_texBtnEmptyDisabled[XQ.C(12816)] : this.commonElements.m_texBtnEmpty[XQ.C(12812)];
            this.BtnConfirm.Active = flag;
        }

        public override void C(ZP a)
        {
            base.C(a);
            // The rect is rebuilt every pass because the IMGUI field follows the panel only
            // through this rect.
            this.UpdatePasswordRect();
            this.UpdateConfirmButton();
            // YE.UpdateLayout inside base.C has just reset Message.Position, so this offset is
            // applied once per pass rather than accumulating.
            R message = base.Message;
            message.Position = BQ.L(message.Position, new BQ(ZP.D(XQ.C(12820)), ZP.C(ZP.D(XQ.C(12824)), Stage.FixNoStretch)));
        }

        public void H()
        {
            // This is the current skin's shared textField style, so these settings remain on it
            // for later IMGUI text fields that use the skin.
            GUIStyle textField = GUI.skin.textField;
            textField.alignment = (TextAnchor) XQ.C(12828);
            textField.fontSize = XQ.C(12832);
            textField.fontStyle = (FontStyle) XQ.C(12836);
            // GUI.PasswordField draws each character as the given mask character and caps the
            // length at the fourth argument. Its returned string has to be stored back, or the
            // typed input is lost.
            base.get_F().PrivatePassword = GUI.PasswordField(this.RectPassword, base.get_F().PrivatePassword, (char) XQ.C(12840), XQ.C(12844), textField);
        }
    }
}
