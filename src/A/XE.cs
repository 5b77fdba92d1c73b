/*
 * Info dialog on YE that shows a caller-supplied icon beside one text. The constructor measures
 * the icon and the text and sums them with a fixed spacing into totalWidth. It places both
 * relative to the panel background so they sit as one group, then locks both to the background. It
 * starts at HiddenPanelPos and runs one base C pass at once.
 */
namespace A

{
    public sealed class XE : YE
    {
        private readonly TB iconSprite;
        private readonly WB infoLabel;

        public XE(Stage stage, CommonElements elements, FastTexture iconTexture, string title, string infoText, string confirmText, int depth) : base(stage, elements, ZP.C(ZP.D(XQ.C(12644)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(12648)), Stage.FixNoStretch), elements.m_texBtnEmpty[XQ.C(12652)], elements.m_texBtnX, depth, title, string.Empty, confirmText)
        {
            this.iconSprite = stage.Game.World.Sprites.C();
            this.iconSprite.Texture = iconTexture;
            this.iconSprite.P();
            this.iconSprite.set_E(depth + XQ.C(12656));
            this.iconSprite.set_G(ZP.D(XQ.csv(12660)));
            this.infoLabel = stage.Game.World.Texts.C();
            this.infoLabel.Font = elements.FontSmall;
            this.infoLabel.set_E(depth + XQ.C(12664));
            this.infoLabel.set_G(ZP.D(XQ.csv(12668)));
            this.infoLabel.set_F(Global.Consts.UI.FontColour.OrderMenuInfoTextColour);
            this.infoLabel.Text = infoText;
            this.infoLabel.S();
            // Icon and text widths are each multiplied by their entity's Scale, so the group width
            // matches what is drawn, not the unscaled size.
            ZP iconWidth = ZP.C(this.iconSprite.get_H(), this.iconSprite.Scale);
            ZP spacing = ZP.C(ZP.D(XQ.C(12672)), Stage.FixNoStretch);
            ZP textWidth = ZP.C(this.infoLabel.get_H(), this.infoLabel.Scale);
            ZP totalWidth = ZP.E(ZP.E(iconWidth, spacing), textWidth);
            // Both offsets are derived from totalWidth, so a longer infoText shifts the icon as
            // well as the label.
            this.iconSprite.set_D(BQ.L(SpritePanelBackground.get_D(), new BQ(ZP.D(ZP.F(iconWidth, totalWidth), ZP.D(XQ.C(12676))), ZP.C(ZP.D(XQ.C(12680)), Stage.FixY))));
            this.infoLabel.set_D(BQ.L(SpritePanelBackground.get_D(), new BQ(ZP.D(ZP.F(totalWidth, textWidth), ZP.D(XQ.C(12684))), ZP.C(ZP.D(XQ.C(12688)), Stage.FixY))));
            // Both entities are locked to the background, so the m_lockedEntitiesManager pass in
            // YE.C carries them along with the panel.
            m_lockedEntitiesManager.C(this.infoLabel, SpritePanelBackground);
            m_lockedEntitiesManager.C(this.iconSprite, SpritePanelBackground);
            this.HiddenPanelPos = new BQ(ZP.D(Stage.ScreenWidth / XQ.C(12692)), ZP.C(ZP.D(XQ.C(12696)), Stage.FixY));
            base.set_F(this.HiddenPanelPos);
            // This first C pass runs at the hidden position, so every child has a position before
            // the dialog is shown.
            base.C(ZP.D(XQ.csv(12700)));
            this.Fragile = XQ.C(12704) != 0;
        }
    }
}
