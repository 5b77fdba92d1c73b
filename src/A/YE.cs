/*
 * Base confirm dialog for AF, XE and ZE. It adds a message block, a confirm button made from a
 * sprite, and a text label drawn on that button to the BG panel. Each C pass runs the BG update,
 * resets the message to the panel position and moves the confirm button relative to the panel and
 * background. It then services m_lockedEntitiesManager so locked entities follow their anchors.
 * Subclasses that offset Message must do so after calling base.C.
 */
namespace A

{
    using UnityEngine;

    public class YE : BG
    {
        private readonly TB confirmSprite;
        private WB textConfirm;
        private R message;
        private ZD btnConfirm;

        public YE(Stage a, CommonElements b, ZP g, ZP r, FastTexture t, FastTexture w, int x, string y, string z, string @as) : base(a, b, g, r, y, w, x)
        {
            // The message area is derived from the panel size g and r with fixed amounts.
            BQ messageArea = new BQ(ZP.F(g, ZP.C(ZP.D(XQ.C(12716)), Stage.FixNoStretch)), ZP.F(r, ZP.C(ZP.D(XQ.C(12720)), Stage.FixNoStretch)));
            BQ messagePosition = BQ.L(base.get_F(), new BQ(ZP.C(ZP.D(XQ.C(12724)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(12728)), Stage.FixNoStretch)));
            this.Message = new R(base.get_F(), b.FontSmall, ZP.D(XQ.csv(12732)), x + XQ.C(12736), (EHorizontalAlignment)XQ.C(12740));
            this.Message.I(messagePosition, messageArea, z);
            this.Message.H(Global.Consts.UI.FontColour.OrderMenuInfoTextColour);
            this.Message.set_J(ZP.D(XQ.csv(12744)));
            this.confirmSprite = base.get_F().Sprites.C();
            this.confirmSprite.Texture = t;
            this.confirmSprite.P();
            this.confirmSprite.set_E(x + XQ.C(12748));
            this.confirmSprite.set_C(ZP.D(XQ.csv(12752)));
            this.BtnConfirm = AE.C(this.confirmSprite);
            this.RelatedButtons.C(this.BtnConfirm);
            this.TextConfirm = base.get_F().Texts.C();
            this.TextConfirm.Font = b.FontMain;
            this.TextConfirm.set_E(x + XQ.C(12756));
            this.TextConfirm.set_G(ZP.D(XQ.csv(12760)));
            // The confirm text takes the Order title colour when the Side's int value equals the
            // constant, and the Chaos title colour otherwise.
            this.TextConfirm.set_F(((int) a.Game.SharedState.Side) != XQ.C(12764) ? Global.Consts.UI.FontColour.ChaosPanelTitleTextColour : Global.Consts.UI.FontColour.OrderPanelTitleTextColour);
            this.TextConfirm.Text = @as;
            this.TextConfirm.S();
            this.TextConfirm.set_D(BQ.L(this.BtnConfirm.Entity.get_D(), new BQ(ZP.C(ZP.D(XQ.C(12768)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(12772)), Stage.FixNoStretch))));
            this.TextConfirm.set_C(ZP.D(XQ.C(12776)));
            // The confirm label is locked to the confirm sprite, so it follows whenever
            // UpdateLayout moves the button.
            m_lockedEntitiesManager.C(this.TextConfirm, this.confirmSprite);
        }

        public WB TextConfirm
        {
            get
            {
                return this.textConfirm;
            }
            private set
            {
                this.textConfirm = value;
            }
        }

        public R Message
        {
            get
            {
                return this.message;
            }
            private set
            {
                this.message = value;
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

        private void UpdateLayout()
        {
            // Message goes back to the bare panel position every pass; any subclass offset must be
            // reapplied afterwards.
            this.Message.Position = base.get_F();
            // The button's vertical offset comes from the background's get_I, so it tracks the
            // panel size as well as its position.
            this.BtnConfirm.C(BQ.L(base.get_F(), new BQ(ZP.C(ZP.D(XQ.C(12708)), Stage.FixNoStretch), ZP.D(this.SpritePanelBackground.get_I(), ZP.D(XQ.C(12712))))));
            this.BtnConfirm.D();
        }

        public override void C(ZP a)
        {
            base.C(a);
            this.UpdateLayout();
            // This runs after UpdateLayout, so the manager sees the confirm button's new position
            // for this pass.
            m_lockedEntitiesManager.D();
        }
    }
}
