/*
 * Builds an abstract panel that shows a mission reward: a background picture, a text line, a gold
 * reward and a diamonds reward, plus left and right buttons. The constructor creates every element
 * once. C(dtTime) then places them again each frame. The background is placed from the panel
 * position, and the text and both rewards are offset from the background, so the background must
 * be placed first. Whether the diamonds reward shows is decided once, from the diamonds reward
 * value read at construction.
 */
using UnityEngine;

namespace Com.Game.Module.Campaign
{
	public abstract class RF : XF
	{

		private readonly TB BackPic;

		private readonly WB TextText;

		private TE goldReward;

		private TE diamondsReward;

		protected RF(EndGame game, MissionsPanelElements settingsElements, CommonElements elements, FastTexture texBlur, int layer) : base(game, elements, settingsElements.m_texMissionsPanelPics, texBlur, (XJ.WJ)XQ.C(14644), layer + XQ.C(14648))
		{
			// One flag picks the picture id and the text id for both buttons, so the left and
			// right buttons always come from the same set.
			bool flag = (int)get_F().LastGame == XQ.C(14652);
			BtnLeft = F((EMissionsPanelPic)(!flag ? XQ.C(14660) : XQ.C(14656)), (!flag) ? WQ.C(9260) : WQ.C(9247));
			BtnRight = F((EMissionsPanelPic)(!flag ? XQ.C(14668) : XQ.C(14664)), (!flag) ? WQ.C(9284) : WQ.C(9275));
			BackPic = get_F().Sprites.C();
			BackPic.Texture = settingsElements.m_texMissionsPanelPics[XQ.C(14672)];
			BackPic.P();
			// The background size is derived from SpritePanelBackground's current size, so it
			// scales with the panel. It is not a fixed value.
			BackPic.set_H(ZP.C(SpritePanelBackground.get_H(), ZP.D(XQ.csv(14676))));
			BackPic.set_E(layer + XQ.C(14680));
			TextText = get_F().Texts.C();
			TextText.Font = elements.FontSmall;
			TextText.set_E(layer + XQ.C(14684));
			TextText.Text = get_F().Texts.C(WQ.C(7517));
			TextText.S();
			ZP vector = ZP.C(ZP.D(XQ.C(14688)), Stage.FixNoStretch);
			// The measured text size goes through EQ.Min with a limit scaled by
			// Stage.FixNoStretch. This keeps the text from growing past that limit whatever its
			// length.
			TextText.set_H(EQ.Min(TextText.get_H(), vector));
			TextText.set_G(Global.Consts.Campaign.MissionsPanel.RewardFontScale);
			TextText.set_F(Global.Consts.UI.FontColour.OrderGoldCurrency);
			GoldReward = new TE(get_F(), elements.m_texCurrency[XQ.C(14692)], elements.FontSmall, XQ.C(14696), Global.Consts.UI.FontColour.OrderGoldCurrency, Global.Consts.Campaign.MissionsPanel.RewardFontScale, layer + XQ.C(14700));
			DiamondsReward = new TE(get_F(), elements.m_texCurrency[XQ.C(14704)], elements.FontSmall, XQ.C(14708), Global.Consts.UI.FontColour.OrderDiamondsCurrency, Global.Consts.Campaign.MissionsPanel.RewardFontScale, layer + XQ.C(14712));
			// Visibility is set only here, and C never changes it. A later change to
			// RewardDiamonds shows up only when a new instance is built.
			DiamondsReward.Visible = get_F().RewardDiamonds.GetSaferInt() > XQ.C(14716);
			VisiblePanelPos = new BQ(ZP.D(Stage.ScreenWidth / XQ.C(14720)), ZP.C(ZP.D(XQ.C(14724)), Stage.FixY));
		}

		public TE GoldReward
		{
			get
			{
				return goldReward;
			}
			private set
			{
				goldReward = value;
			}
		}

		public TE DiamondsReward
		{
			get
			{
				return diamondsReward;
			}
			private set
			{
				diamondsReward = value;
			}
		}

		public override void C(ZP dtTime)
		{
			base.C(dtTime);
			// Positions are rebuilt every frame, so the elements follow the panel as it moves. The
			// background is set first because the three lines after it read BackPic.get_D().
			BackPic.set_D(BQ.L(get_F(), new BQ(ZP.C(ZP.D(XQ.C(14612)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(14616)), Stage.FixNoStretch))));
			TextText.set_D(BQ.L(BackPic.get_D(), new BQ(ZP.C(ZP.D(XQ.C(14620)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(14624)), Stage.FixNoStretch))));
			GoldReward.CenterPos = BQ.L(BackPic.get_D(), new BQ(ZP.C(ZP.D(XQ.C(14628)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(14632)), Stage.FixNoStretch)));
			DiamondsReward.CenterPos = BQ.L(BackPic.get_D(), new BQ(ZP.C(ZP.D(XQ.C(14636)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(14640)), Stage.FixNoStretch)));
		}
	}
}
