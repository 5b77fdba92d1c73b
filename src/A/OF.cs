/*
 * Panel with left and right buttons, a status text, and a right-button picture that depends on
 * side and map number. The constructor sets a screen area on the left button's entity from two
 * rectangles: one around that button and one spanning the mission bars from first to last. Each
 * frame C recentres those rectangles, swaps the right button's picture and text only when the
 * choice changes, and repositions the status text. The status text is rebuilt only in F, so a
 * change of difficulty appears only after F is called again.
 */
using UnityEngine;

namespace A
{
    public sealed class OF : XF
    {
        private readonly WB statusText_;
        private readonly LB buttonArea_;
        private readonly LB barsArea_;
        private readonly K firstBar_;
        private readonly K lastBar_;
        /// <summary>
        /// Holds the SharedState Texts object; F uses it for its two text lookups.
        /// </summary>
        private readonly WM mapParams_;
        /// <summary>
        /// Remembers the picture last applied to the right button, so UpdateMapPic only changes the
        /// texture and text when the chosen picture differs.
        /// </summary>
        private EMissionsPanelPic mapConfig_;
        public OF(Stage stage, MissionsPanelElements missionsPanelElements, CommonElements commonElements, FastTexture texture, int layerDepth)
            : base(stage, commonElements, missionsPanelElements.m_texMissionsPanelPics, texture, (XJ.WJ)XQ.C(14396), layerDepth)
        {
            BtnLeft = this.F((EMissionsPanelPic)XQ.C(14400), WQ.C(9175));
            BtnRight = this.F((EMissionsPanelPic)XQ.C(14404), WQ.C(9157));
            base.C(ZP.D(XQ.csv(14408)));
            mapParams_ = stage.Game.SharedState.Texts;
            firstBar_ = MissionBars.get_C()[XQ.C(14412)];
            // The last bar is indexed from StarCount less a constant, so the bars list has to hold
            // at least that many entries.
            lastBar_ = MissionBars.get_C()[Global.Consts.UI.EndGame.StarCount - XQ.C(14416)];
            buttonArea_ = new LB(BtnLeft.Entity.get_D(), BtnLeft.Entity.get_H(), BtnLeft.Entity.get_I());
            // Width comes from the panel background. Height is the distance between the first and
            // last bar Y values plus a scaled first-bar height.
            barsArea_ = new LB(SpritePanelBackground.get_D(), SpritePanelBackground.get_H(), ZP.E(ZP.F(lastBar_.get_D().y, firstBar_.get_D().y), ZP.C(firstBar_.get_I(), ZP.D(XQ.csv(14420)))));
            IB screenArea = new IB();
            screenArea.D.Add(buttonArea_);
            screenArea.D.Add(barsArea_);
            // Both rectangles go into one IB, which becomes the left button entity's screen area.
            BtnLeft.Entity.ScreenArea = screenArea;
            statusText_ = get_F().Texts.C();
            statusText_.Font = commonElements.FontSmall;
            statusText_.set_F((int)get_F().Side != XQ.C(14424) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMoney);
            statusText_.set_G(ZP.D(XQ.csv(14428)));
            statusText_.set_E(layerDepth + XQ.C(14432));
            this.F();
            HiddenPanelPos = new BQ(ZP.D(Stage.ScreenWidth * XQ.csv(14436)), ZP.C(ZP.D(XQ.C(14440)), Stage.FixY));
            VisiblePanelPos = new BQ(ZP.D(Stage.ScreenWidth / XQ.C(14444)), ZP.C(ZP.D(XQ.C(14448)), Stage.FixY));
        }

        public void F()
        {
            // The status is a label text, a separator string and the text found by using
            // LastDifficulty's ToString name as a key.
            string status = string.Concat(mapParams_.C(WQ.C(9142)), WQ.C(3239), mapParams_.C(get_F().LastDifficulty.ToString()));
            statusText_.Text = status;
            statusText_.S();
        }

        private void UpdateBarPosition()
        {
            buttonArea_.CenterPos = BtnLeft.Entity.get_D();
            // Only the centres move here; the sizes fixed in the constructor stay. X follows the
            // background, and Y combines the first and last bar heights with a factor.
            barsArea_.CenterPos = new BQ(SpritePanelBackground.get_D().x, ZP.C(ZP.E(firstBar_.get_D().y, lastBar_.get_D().y), ZP.D(XQ.csv(14368))));
        }

        private void UpdateMapPic()
        {
            // When Side equals the constant and MapNumber is zero, one picture is chosen; any
            // other side or map gets the other.
            EMissionsPanelPic sprite = (EMissionsPanelPic)((int)get_F().Side != XQ.C(14372) || get_F().MapNumber != 0 ? XQ.C(14380) : XQ.C(14376));
            if (sprite != mapConfig_)
            {
                mapConfig_ = sprite;
                I button = (I)(object)BtnRight.Entity;
                button.N(m_texPic[(int)mapConfig_]);
                string phrase = get_F().Texts.C((int)sprite != XQ.C(14384) ? WQ.C(9166) : WQ.C(9157));
                button.Text = phrase;
            }
        }

        /// <summary>
        /// Areas are updated before the picture, and the status text is placed last against get_F()
        /// with scaled offsets.
        /// </summary>
        public override void C(ZP elapsedTime)
        {
            base.C(elapsedTime);
            this.UpdateBarPosition();
            this.UpdateMapPic();
            statusText_.set_D(BQ.L(get_F(), new BQ(ZP.C(ZP.D(XQ.C(14388)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(14392)), Stage.FixNoStretch))));
        }
    }
}
