/*
 * Abstract base for a missions panel. The constructor stores the pic textures, the empty-button
 * textures and the main font, builds the mission bars through the overridable CreateMissionBars,
 * and sets the hidden position. Subclasses make their left and right buttons with CreateButton (or
 * its alias F) and assign BtnLeft and BtnRight. C uses both of these every frame. GetPanelTitle
 * picks a localized title from the side and map number, and RefreshTitle applies it and reloads
 * the missions.
 */
namespace A
{
    using static Global;
    using UnityEngine;

    public abstract class XF : BG
    {
        /// <summary>
        /// Indexed by EMissionsPanelPic in CreateButton, so it needs an entry for every enum value
        /// passed there.
        /// </summary>
        protected readonly FastTexture[] m_texPic;
        private readonly FastTexture[] m_texButton;
        private readonly VO FontMain;

        private ZD m_btnLeft;
        private ZD m_btnRight;

        private XJ m_missionBars;

        protected XF(Stage p_stage, CommonElements p_commonElements, FastTexture[] p_texPics, FastTexture p_texBackground,
            XJ.WJ p_enumComparison, int p_depth)
            : base(p_stage, p_commonElements, ZP.C(ZP.D(1004), Stage.FixNoStretch), ZP.C(ZP.D(594), Stage.FixNoStretch), WQ.MissionOnScreenTitle, p_texBackground, p_depth)
        {
            this.m_texPic = p_texPics;
            this.m_texButton = p_commonElements.m_texBtnEmpty;
            this.FontMain = p_commonElements.FontMain;

            // This runs in XF's constructor, before any subclass constructor body, so an override
            // must not depend on fields the subclass sets itself.
            this.MissionBars = CreateMissionBars(m_game, p_texPics, p_commonElements.FontSmall, p_enumComparison, p_depth + 10);

            this.HiddenPanelPos = new BQ(ZP.D(Stage.ScreenWidth * 1.5f), ZP.C(ZP.D(0), Stage.FixY));
        }

        public ZD BtnLeft {
            get {
                return this.m_btnLeft;
            }
            protected set {
                this.m_btnLeft = value;
            }
        }

        public ZD BtnRight {
            get {
                return this.m_btnRight;
            }
            protected set {
                this.m_btnRight = value;
            }
        }

        public XJ MissionBars {
            get {
                return this.m_missionBars;
            }
            private set {
                this.m_missionBars = value;
            }
        }

        /// <summary>
        /// Override point for subclasses that need a different XJ. The default passes every
        /// argument straight through.
        /// </summary>
        protected virtual XJ CreateMissionBars(Game p_game, FastTexture[] p_texPics, VO p_font, XJ.WJ p_enumComparison, int p_depth)
        {
           return new XJ(p_game, p_texPics, p_font, p_enumComparison, p_depth);
        }

        protected ZD CreateButton(EMissionsPanelPic p_missionsPanelPic, string p_text)
        {
            FastTexture m_pic = this.m_texPic[(int)p_missionsPanelPic];
            I l_button = new I(this.F(), m_pic, this.m_texButton, this.FontMain, this.F().Side);
            l_button.set_E((SpritePanelBackground.Depth + 7));
            l_button.Text = this.F().Texts.C(p_text);
            l_button.FontScale = ZP.D(10);
            ZD l_button2 = AE.C(l_button);
            RelatedButtons.C(l_button2);
            return l_button2;
        }

        /// <summary>
        /// Alias that only forwards to CreateButton.
        /// </summary>
        protected ZD F(EMissionsPanelPic p_missionsPanelPic, string p_text)
        {
            return this.CreateButton(p_missionsPanelPic, p_text);
        }

        /// <summary>
        /// Any side other than Chaos gets the Order titles.
        /// </summary>
        public string GetPanelTitle()
        {
            WM l_texts = this.F().Texts;
            if (this.F().Side != ESide.Chaos)
            {
                return this.GetOrderPanelTitle(l_texts);
            }
            else
            {
                return this.GetChaosPanelTitle(l_texts);
            }
        }

        private string GetOrderPanelTitle(WM l_texts)
        {
            // Map numbers 0 to 19 select twenty title keys; for example, MapNumber 4 gives
            // OrderFivePanel. Any other number returns an empty string, which RefreshTitle would
            // then set as the title.
            switch (this.F().MapNumber)
            {
            case 0:
                return l_texts.C(WQ.OrderOnePanel);
            case 1:
                return l_texts.C(WQ.OrderTwoPanel);
            case 2:
                return l_texts.C(WQ.OrderThreePanel);
            case 3:
                return l_texts.C(WQ.OrderFourPanel);
            case 4:
                return l_texts.C(WQ.OrderFivePanel);
            case 5:
                return l_texts.C(WQ.OrderSixPanel);
            case 6:
                return l_texts.C(WQ.OrderSevenPanel);
            case 7:
                return l_texts.C(WQ.OrderEightPanel);
            case 8:
                return l_texts.C(WQ.OrderNinePanel);
            case 9:
                return l_texts.C(WQ.OrderTenPanel);
            case 10:
                return l_texts.C(WQ.OrderElevenPanel);
            case 11:
                return l_texts.C(WQ.OrderTwelvePanel);
            case 12:
                return l_texts.C(WQ.OrderThirteenPanel);
            case 13:
                return l_texts.C(WQ.OrderFourteenPanel);
            case 14:
                return l_texts.C(WQ.OrderFifteenPanel);
            case 15:
                return l_texts.C(WQ.OrderSixteenPanel);
            case 16:
                return l_texts.C(WQ.OrderSeventeenPanel);
            case 17:
                return l_texts.C(WQ.OrderEighteenPanel);
            case 18:
                return l_texts.C(WQ.OrderNineteenPanel);
            case 19:
                return l_texts.C(WQ.OrderTwentyPanel);
            }
            return string.Empty;
        }

        private string GetChaosPanelTitle(WM l_texts)
        {
            // Same mapping as the Order switch: 0 to 19 select the Chaos keys, and anything else
            // returns an empty string.
            switch (this.F().MapNumber)
            {
            case 0:
                return l_texts.C(WQ.ChaosOnePanel);
            case 1:
                return l_texts.C(WQ.ChaosTwoPanel);
            case 2:
                return l_texts.C(WQ.ChaosThreePanel);
            case 3:
                return l_texts.C(WQ.ChaosFourPanel);
            case 4:
                return l_texts.C(WQ.ChaosFivePanel);
            case 5:
                return l_texts.C(WQ.ChaosSixPanel);
            case 6:
                return l_texts.C(WQ.ChaosSevenPanel);
            case 7:
                return l_texts.C(WQ.ChaosEightPanel);
            case 8:
                return l_texts.C(WQ.ChaosNinePanel);
            case 9:
                return l_texts.C(WQ.ChaosTenPanel);
            case 10:
                return l_texts.C(WQ.ChaosElevenPanel);
            case 11:
                return l_texts.C(WQ.ChaosTwelvePanel);
            case 12:
                return l_texts.C(WQ.ChaosThirteenPanel);
            case 13:
                return l_texts.C(WQ.ChaosFourteenPanel);
            case 14:
                return l_texts.C(WQ.ChaosFifteenPanel);
            case 15:
                return l_texts.C(WQ.ChaosSixteenPanel);
            case 16:
                return l_texts.C(WQ.ChaosSeventeenPanel);
            case 17:
                return l_texts.C(WQ.ChaosEighteenPanel);
            case 18:
                return l_texts.C(WQ.ChaosNineteenPanel);
            case 19:
                return l_texts.C(WQ.ChaosTwentyPanel);
            }
            return string.Empty;
        }

        /// <summary>
        /// The title is computed only here, so call this after the side or map number changes. It
        /// also reloads the mission bars.
        /// </summary>
        public void RefreshTitle()
        {
            this.set_F(this.GetPanelTitle());
            this.MissionBars.ReloadMissions();
        }

        /// <summary>
        /// MissionBars is null-checked, but BtnLeft and BtnRight are not, so a subclass must assign
        /// both before the first update.
        /// </summary>
        public override void C(ZP p_deltaTime)
        {
            base.C(p_deltaTime);

            if (this.MissionBars != null)
            {
                this.MissionBars.C(p_deltaTime, this.F());
            }

            // The buttons sit at fixed first offsets of -480 and 445 from F(). The second offset
            // combines the background's get_I() and the button's own get_I(), so changing either
            // one moves the button. D() is called right after each placement.
            this.BtnLeft.C(BQ.L(this.F(), new BQ(ZP.C(ZP.D(-480), Stage.FixNoStretch), ZP.E(ZP.F(ZP.C(SpritePanelBackground.get_I(), ZP.D(-36)), ZP.C(this.BtnLeft.Entity.get_I(), ZP.D(-29))), ZP.C(ZP.D(0), Stage.FixNoStretch)))));
            this.BtnLeft.D();
            this.BtnRight.C(BQ.L(this.F(), new BQ(ZP.C(ZP.D(445), Stage.FixNoStretch), ZP.E(ZP.F(ZP.C(SpritePanelBackground.get_I(), ZP.D(-36)), ZP.C(this.BtnRight.Entity.get_I(), ZP.D(-29))), ZP.C(ZP.D(0), Stage.FixNoStretch)))));
            this.BtnRight.D();
        }
    }
}
