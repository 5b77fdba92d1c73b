/*
 * Holds three UI pieces. OneTimeOfferButton shows a button with a countdown while a one-time offer
 * is running, and on each Update fades and slides it horizontally. InfoRow draws a label at a
 * position plus a fixed offset, and ValueInfoRow adds an abstract Value for subclasses.
 * PlayerNameRow adds the player's name and an edit button; a click raises EditClicked, and each
 * UpdatePos refreshes the shown name.
 */
using System;

namespace ChaosCB
{
    #region OneTimeOfferButton
    public sealed class OneTimeOfferButton
    {
        private readonly SharedState m_sharedState;
        private readonly SI m_offerCondition;
        private readonly CG m_panelManager;
        private readonly OJ m_links;
        private readonly TB m_sprButton;
        private readonly TB m_sprTimerBg;
        private readonly WB m_txtTimer;
        private readonly YB m_countdown;
        private readonly QM m_fade;

        private ZD m_button;
        public ZD Button
        {
            get { return m_button; }
            private set { m_button = value; }
        }

        public OneTimeOfferButton(Stage stage, SI offerCondition, CG panelManager, UG buttons, VO font, FastTexture texButton, FastTexture texTimerBg, int firstEntityID)
        {
            m_sharedState = stage.Game.SharedState;
            m_offerCondition = offerCondition;
            m_panelManager = panelManager;
            m_links = new OJ();

            m_sprButton = stage.Game.World.Sprites.C();
            m_sprButton.Texture = texButton;
            m_sprButton.P();
            m_sprButton.set_E(firstEntityID + XQ.C(13584));
            m_sprButton.set_D(new BQ(ZP.C(ZP.D(XQ.C(13588)), Stage.FixX), ZP.C(ZP.D(XQ.C(13592)), Stage.FixNoStretch)));

            m_sprTimerBg = stage.Game.World.Sprites.C();
            m_sprTimerBg.Texture = texTimerBg;
            m_sprTimerBg.O();
            m_sprTimerBg.set_H(ZP.C(m_sprTimerBg.get_H(), ZP.D(XQ.csv(13596))));
            m_sprTimerBg.set_I(ZP.C(m_sprTimerBg.get_I(), ZP.D(XQ.csv(13600))));
            m_sprTimerBg.set_E(firstEntityID + XQ.C(13604));
            m_sprTimerBg.set_D(BQ.L(m_sprButton.get_D(), new BQ(ZP.C(ZP.D(XQ.C(13608)), Stage.FixX), ZP.C(ZP.D(XQ.C(13612)), Stage.FixNoStretch))));

            Button = AE.C(m_sprButton);
            buttons.C(Button);

            m_txtTimer = stage.Game.World.Texts.C();
            m_txtTimer.Font = font;
            m_txtTimer.set_F(stage.Game.SharedState.Side != Global.Enums.ESharedSides.ORDER ? Global.Consts.UI.FontColour.ChaosPanelTitleTextColour : Global.Consts.UI.FontColour.OrderPanelTitleTextColour);
            m_txtTimer.Text = string.Empty;
            m_txtTimer.S();
            m_txtTimer.set_E(firstEntityID + XQ.C(13620));
            m_txtTimer.set_G(ZP.D(XQ.csv(13624)));
            m_txtTimer.set_D(BQ.L(m_sprTimerBg.get_D(), new BQ(ZP.C(ZP.D(XQ.C(13628)), Stage.FixX), ZP.C(ZP.D(XQ.C(13632)), Stage.FixNoStretch))));

            m_links = new OJ();
            // The links chain m_txtTimer to m_sprTimerBg and m_sprTimerBg to m_sprButton. Update
            // calls m_links.D() after the button has moved.
            m_links.C(m_sprTimerBg, m_sprButton);
            m_links.C(m_txtTimer, m_sprTimerBg);

            m_countdown = new YB(m_txtTimer, YB.XB.D);
            m_fade = new QM();
        }

        private bool IsVisible
        {
            get
            {
                // Four checks come first: m_offerCondition, whether an offer is in progress,
                // whether it began on the current side, and whether no panel is open. Only when
                // all four pass does OneTimeOfferPurchaseInProgress decide the result.
                return (!m_offerCondition.C() || !m_sharedState.OneTimeOfferInProgress || m_sharedState.OneTimeOfferStartSide != m_sharedState.Side || m_panelManager.CurrentPanel != null
                    ? XQ.C(13564)
                    : ((m_sharedState.OneTimeOfferPurchaseInProgress ? 1 : 0) == XQ.C(13560) ? 1 : 0)) != 0;
            }
        }

        public void Update(ZP timeElapsed)
        {
            m_txtTimer.S();
            m_countdown.C(m_sharedState.OneTimeOfferRemainingTime, timeElapsed);
            // The fade moves toward IsVisible using ShowDuration or HideDuration.
            m_fade.C(IsVisible, timeElapsed, Global.Consts.Campaign.Buttons.ShowDuration, Global.Consts.Campaign.Buttons.HideDuration);
            // UpdateButtonPos reads m_fade.InvValue, so it must run after m_fade.C, and before
            // m_links.D() so the linked entities follow the new position.
            UpdateButtonPos();
            m_links.D();
        }

        private void UpdateButtonPos()
        {
            ZP startX = ZP.C(ZP.D(XQ.C(13568)), Stage.FixNoStretch);
            ZP endX = ZP.C(ZP.D(XQ.C(13572)), Stage.FixX);
            // Progress comes from a power of m_fade.InvValue, so the slide follows a curve instead
            // of moving at the fade's rate. Only x changes; the button keeps its current y.
            ZP progress = ZP.F(ZP.D(XQ.csv(13576)), EQ.Pow(m_fade.InvValue, ZP.D(XQ.csv(13580))));
            ZP posX = EQ.Lerp(startX, endX, progress);
            Button.C(new BQ(posX, Button.Entity.get_D().y));
        }
    }
    #endregion

    #region ValueInfoRow
    public abstract class ValueInfoRow : InfoRow
    {
        public abstract ZP Value
        {
            get;
        }

        protected ValueInfoRow(DC world, VO font, int entityID, BQ offset, string label)
            : base(world, font, entityID, offset, label)
        {
        }
    }
    #endregion

    #region InfoRow
    public abstract class InfoRow
    {
        private readonly WB m_txtLabel;
        /// <summary>
        /// This is protected so subclasses place their own elements from the same pos plus m_offset
        /// as the label.
        /// </summary>
        protected readonly BQ m_offset;

        protected InfoRow(DC world, VO font, int entityID, BQ offset, string label)
        {
            m_txtLabel = world.Texts.C();
            m_txtLabel.Font = font;
            m_txtLabel.Text = label;
            m_txtLabel.S();
            m_txtLabel.set_E(entityID + XQ.C(13684));
            m_txtLabel.set_G(ZP.D(XQ.csv(13688)));
            m_txtLabel.set_F(Global.Consts.UI.FontColour.OrderMoney);
            m_offset = offset;
        }

        public virtual void UpdatePos(BQ pos)
        {
            // The label's x offset includes a term built from its own width and scale.
            m_txtLabel.set_D(BQ.L(BQ.L(pos, m_offset), new BQ(ZP.E(ZP.C(ZP.D(XQ.C(13672)), Stage.FixNoStretch), ZP.C(ZP.D(m_txtLabel.get_H(), ZP.D(XQ.C(13676))), m_txtLabel.Scale)), ZP.C(ZP.D(XQ.C(13680)), Stage.FixNoStretch))));
        }
    }
    #endregion

    #region PlayerNameRow
    public sealed class PlayerNameRow : InfoRow
    {
        private readonly SharedState m_sharedState;
        private readonly WB m_txtPlayerName;
        private readonly UB m_sprButton;
        private readonly ZD m_btnEdit;

        public event EventHandler EditClicked;

        public PlayerNameRow(Game game, UG buttons, FastTexture texButton, VO font, int entityID, BQ offset)
            : base(game.World, font, entityID, offset, game.SharedState.Texts.C(WQ.C(7975)))
        {
            m_sharedState = game.SharedState;

            m_txtPlayerName = game.World.Texts.C();
            m_txtPlayerName.Font = font;
            m_txtPlayerName.set_F(game.SharedState.Side != Global.Enums.ESharedSides.ORDER ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMenuInfoTextColour);
            m_txtPlayerName.Text = game.SharedState.PlayerName;
            m_txtPlayerName.S();
            m_txtPlayerName.set_E(entityID);
            m_txtPlayerName.set_G(ZP.D(XQ.csv(13712)));

            m_sprButton = new UB(game.World, texButton, font);
            m_sprButton.Text = game.SharedState.Texts.C(WQ.C(8636));
            m_sprButton.FontScale = ZP.D(XQ.csv(13716));
            m_sprButton.Position = new BQ(ZP.D(XQ.C(13720)), ZP.C(ZP.D(XQ.C(13724)), Stage.FixY));
            m_sprButton.set_H(ZP.C(ZP.D(XQ.C(13728)), Stage.FixNoStretch));
            m_sprButton.set_I(ZP.C(ZP.D(XQ.C(13732)), Stage.FixNoStretch));
            m_sprButton.set_E(entityID);

            m_btnEdit = AE.C(m_sprButton);
            m_btnEdit.add_C(new EventHandler(OnEditClicked));
            buttons.C(m_btnEdit);
        }

        private void OnEditClicked(object sender, EventArgs e)
        {
            EM.C(EditClicked, this);
        }

        public override void UpdatePos(BQ pos)
        {
            // The base call places the label first. Then the button is placed, and the name is
            // placed from the button's new position, so the button must move before the name.
            base.UpdatePos(pos);

            m_sprButton.set_D(BQ.L(BQ.L(pos, m_offset), new BQ(ZP.F(ZP.C(Stage.FixNoStretch, ZP.D(XQ.C(13692))), m_sprButton.get_H()), ZP.D(XQ.C(13696)))));

            // The name is read again from SharedState on every call, so a changed player name
            // shows without rebuilding the row.
            m_txtPlayerName.Text = m_sharedState.PlayerName;
            m_txtPlayerName.S();
            m_txtPlayerName.set_D(BQ.L(m_sprButton.get_D(), new BQ(ZP.D(ZP.F(ZP.D(m_sprButton.get_H()), m_txtPlayerName.get_H()), ZP.D(XQ.C(13700))), ZP.C(ZP.D(XQ.C(13704)), Stage.FixNoStretch))));
        }
    }
    #endregion
}
