/*
 * Builds the campaign map's settings tab in one constructor. It creates the music and sound
 * options, a notifications check box, an extra option, a banner sprite, Facebook and Twitter
 * connect buttons with icons and gold and diamond reward labels, a notice text and three link
 * buttons. Each control sits at depth + 2 and each icon or label at depth + 3, with offsets scaled
 * by Stage.FixNoStretch. Clickable buttons are registered with RelatedButtons, and the social
 * buttons are brought up to date at the end.
 */
using UnityEngine;

namespace A
{
	public sealed partial class TabSetting
	{
		/// <summary>The notifications option (a check box).</summary>
		readonly GF agi;

		Game Game
		{
			get { return m_game; }
		}

		/// <summary>
		/// The settings tab of the campaign map: music and sound volumes, notifications, the extra
		/// option, the Facebook and Twitter connect buttons with their login rewards, a notice, the
		/// banner and the privacy, terms and about links. Elements sit at offsets from the panel's
		/// centre (Update places them); depths: background +1, controls +2, icons and labels +3.
		/// </summary>
		public TabSetting(CampaignMap campaignMap, CommonElements commonElements, int depth)
			: base(campaignMap, commonElements, (ZP)600 * Stage.FixNoStretch, (ZP)360 * Stage.FixNoStretch, campaignMap.Game.SharedState.Texts.GetText("Settings"), commonElements.m_texBtnX, depth)
		{
			WM texts = SharedState.Texts;
			VO font = commonElements.FontSmall;
			// Every offset below is multiplied by this unit, so (-150, -100) lands at (-150 ×
			// unit, -100 × unit) on any screen.
			ZP unit = Stage.FixNoStretch;

			_music = CreateOption(campaignMap, font, depth + 2, new BQ(-150 * unit, -100 * unit), texts.GetText("Music"), SharedState.MasterMusicVolume);
			_sound = CreateOption(campaignMap, font, depth + 2, new BQ(-150 * unit, -50 * unit), texts.GetText("Sound"), SharedState.MasterSoundVolume);
			// The check box starts at 1 when notifications are enabled and at 0 otherwise. It
			// receives RelatedButtons so the group can handle its input.
			agi = new GF(World, font, depth + 2, new BQ(-150 * unit, 0), texts.GetText("Notifications"), SharedState.NotificationsEnabled ? (ZP)1 : (ZP)0, RelatedButtons, campaignMap.m_texOptionsCheckbox, campaignMap.m_texOptionsCheck);
			agi.Toggled += OnNotificationsToggled;
			_extraOption = CreateExtraOption(commonElements.m_texBtnEmpty[(int)EButton.ColourRedActive], font, depth + 2, new BQ(150 * unit, -100 * unit));

			_banner = World.Sprites.C();
			_banner.N = commonElements.m_texTitleBackground;
			_banner.P();
			_banner.E = depth + 2;

			// The connect buttons get empty labels because the icon faces made below carry the
			// connect texts.
			BtnConnectFacebook = CreateLinkButton(commonElements, depth + 2, string.Empty);
			BtnConnectTwitter = CreateLinkButton(commonElements, depth + 2, string.Empty);
			_iconFacebook = new UB(World, commonElements.m_texBtnFacebookLogin, font);
			_iconFacebook.Text = texts.GetText("ConnectFacebook");
			_iconFacebook.set_E(depth + 3);
			_iconTwitter = new UB(World, commonElements.m_texBtnTwitterLogin, font);
			_iconTwitter.Text = texts.GetText("ConnectTwitter");
			_iconTwitter.set_E(depth + 3);

			// The Order side gets the Order colour, and every other side gets the Chaos colour.
			// The reward labels and the notice all share this colour.
			Color colour = SharedState.Side == ESide.Order ? Global.Consts.UI.FontColour.OrderMenuInfoTextColour : Global.Consts.UI.FontColour.ChaosMenuInfoTextColour;
			// This overload takes the colour before the amount and forwards a scale of 1. The
			// amount comes from the social bonus constants.
			_txtFacebookReward = new WD(World, commonElements.m_texCurrency[(int)ECurrency.Gold], font, colour, Global.Consts.SocialBonuses.FacebookLoginGold, depth + 3);
			_txtFacebookRewardAmount = new WD(World, commonElements.m_texCurrency[(int)ECurrency.Diamonds], font, colour, Global.Consts.SocialBonuses.FacebookLoginDiamonds, depth + 3);
			_txtTwitterReward = new WD(World, commonElements.m_texCurrency[(int)ECurrency.Gold], font, colour, Global.Consts.SocialBonuses.TwitterLoginGold, depth + 3);
			_txtTwitterRewardAmount = new WD(World, commonElements.m_texCurrency[(int)ECurrency.Diamonds], font, colour, Global.Consts.SocialBonuses.TwitterLoginDiamonds, depth + 3);
			_labelOffsetY = 30 * unit;

			_txtNotice = World.Texts.C();
			_txtNotice.Font = font;
			_txtNotice.Depth = depth + 3;
			_txtNotice.Colour = colour;
			_txtNotice.Value = texts.GetText("SocialNotice");
			// Resized after the value is set, so the size matches the notice text.
			_txtNotice.ResizeToFitTextFixNoStretch();

			BtnPrivacyPolicy = CreateLinkButton(commonElements, depth + 2, texts.GetText("PrivacyPolicy"));
			BtnTermsOfService = CreateLinkButton(commonElements, depth + 2, texts.GetText("TermsOfService"));
			BtnAbout = CreateLinkButton(commonElements, depth + 2, texts.GetText("About"));

			// Called last, once every social element above exists.
			UpdateSocialButtons();
		}

		/// <summary>A button on the empty button background, with its label.</summary>
		ZD CreateLinkButton(CommonElements commonElements, int depth, string label)
		{
			UB face = new UB(World, commonElements.m_texBtnEmpty, commonElements.FontSmall);
			face.Text = label;
			face.set_E(depth);
			// ZD keeps the face's current position and scale as its base, so a later face scale
			// does not become the base.
			ZD button = AE.C(face);
			// Adds the button to the group; a button left out of the group is never pressed or
			// clicked.
			RelatedButtons.C(button);
			return button;
		}
	}
}
