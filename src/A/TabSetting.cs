/*
 * Settings tab panel holding the music and sound volume controls, an optional extra option, a
 * notice text, a banner, two social connect buttons with reward labels, and policy, terms and
 * about links. UpdateSocialButtons sets those buttons' state, reward labels and the shared static
 * layout offsets from the two connection flags and the shared reward flags; Update then moves
 * every element relative to the panel position each frame. Update also pushes the volume values
 * into SharedState and the players, so they follow the controls continuously.
 */
#region Using Statements
using System;
#endregion

namespace A
{
	#region TabSetting
	public sealed partial class TabSetting : Panel
	{
		#region Fields
		// Layout offsets
		static BQ _facebookButtonOffset;
		/// <summary>
		/// Static, so every TabSetting instance shares the offsets last written by
		/// UpdateSocialButtons; Update reads them, so UpdateSocialButtons must run before the first
		/// Update.
		/// </summary>
		static BQ _twitterButtonOffset;
		static ZP _labelOffsetY;

		// UI elements
		readonly HF _music;
		readonly HF _sound;
		/// <summary>
		/// Null under the build define checked in CreateExtraOption; Update checks for null before
		/// moving it.
		/// </summary>
		readonly IF _extraOption;
		readonly TB _banner;
		readonly UB _iconFacebook;
		readonly UB _iconTwitter;
		readonly WB _txtNotice;
		readonly WD _txtFacebookReward;
		readonly WD _txtFacebookRewardAmount;
		readonly WD _txtTwitterReward;
		readonly WD _txtTwitterRewardAmount;

		// Clickable buttons
		public event EventHandler ExtraOptionClicked;

		public ZD BtnPrivacyPolicy { get; private set; }

		public ZD BtnTermsOfService { get; private set; }

		public ZD BtnConnectFacebook { get; private set; }

		public ZD BtnConnectTwitter { get; private set; }

		public ZD BtnAbout { get; private set; }

		public bool ConnectedToTwitter { get; set; }

		public bool ConnectedToFacebook { get; set; }
		#endregion

		#region Methods

		HF CreateOption(CampaignMap campaignMap, VO layout, int index, BQ offset, string label, ZP scale)
		{
			HF option;
			// The build define picks GF, which uses the campaign map's checkbox textures and joins
			// RelatedButtons, or KF, which takes only the game.
			if (Global.Defines.IsBattleTowers1)
			{
				option = new GF(World, layout, index, offset, label, scale, RelatedButtons, campaignMap.m_texOptionsCheckbox, campaignMap.m_texOptionsCheck);
			}
			else
			{
				option = new KF(Game, layout, index, offset, label, scale);
			}
			return option;
		}

		IF CreateExtraOption(FastTexture texture, VO layout, int index, BQ offset)
		{
			if (Global.Defines.IsBattleTowers1)
				return null;

			JF option = new JF(Game, RelatedButtons, texture, layout, index, offset);
			// The option's click is re-raised as this panel's ExtraOptionClicked, with this panel
			// as sender.
			option.add_E(OnExtraOptionClicked);
			return option;
		}

		void OnExtraOptionClicked(object sender, EventArgs e)
		{
			EM.C(ExtraOptionClicked, this);
		}

		protected override void DoVisibilityChanged()
		{
			// Added to the base Visible setter's own set_D on the group, so the tab's buttons also
			// toggle Active with visibility.
			RelatedButtons.Active = Visible;
		}

		void OnNotificationsToggled(object sender, EventArgs e)
		{
			// The stored flag is read from the toggle control, and the two branches call different
			// SharedState methods for on and off.
			SharedState.NotificationsEnabled = agi.E;
			if (SharedState.NotificationsEnabled)
			{
				SharedState.L();
				SharedState.WB(XQ.C(16792) != 0);
			}
			else
			{
				SharedState.M();
				SharedState.WB(XQ.C(16796) != 0);
			}
		}

		public void UpdateSocialButtons()
		{
			// A reward label shows while connected, or while the reward has not yet been given; it
			// hides only when disconnected and already rewarded.
			bool facebookGot = (ConnectedToFacebook ? true : (SharedState.FacebookLoginRewarded == false));
			bool twitterGot = (ConnectedToTwitter ? true : (SharedState.TwitterLoginRewarded == false));

			BtnConnectFacebook.E(ZP.D(ConnectedToFacebook ? XQ.C(16816) : XQ.C(16820)));
			BtnConnectFacebook.Active = ConnectedToFacebook;
			_iconFacebook.set_C(ZP.D(ConnectedToFacebook ? XQ.C(16828) : XQ.C(16832)));
			_txtFacebookReward.Visible = facebookGot;
			_txtFacebookRewardAmount.Visible = facebookGot;

			BtnConnectTwitter.E(ZP.D(ConnectedToTwitter ? XQ.C(16836) : XQ.C(16840)));
			BtnConnectTwitter.Active = ConnectedToTwitter;
			_iconTwitter.set_C(ZP.D(ConnectedToTwitter ? XQ.C(16848) : XQ.C(16852)));
			_txtTwitterReward.Visible = twitterGot;
			_txtTwitterRewardAmount.Visible = twitterGot;

			// Button offsets depend on the connection state
			if (ConnectedToFacebook)
				_facebookButtonOffset = new BQ(ZP.C(ZP.D(XQ.C(16856)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(16860)), Stage.FixNoStretch));
			else
				_facebookButtonOffset = new BQ(ZP.C(ZP.D(XQ.C(16864)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(16868)), Stage.FixNoStretch));

			if (ConnectedToTwitter)
				_twitterButtonOffset = new BQ(ZP.C(ZP.D(XQ.C(16872)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(16876)), Stage.FixNoStretch));
			else
				_twitterButtonOffset = new BQ(ZP.C(ZP.D(XQ.C(16880)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(16884)), Stage.FixNoStretch));
		}

		public override void Update(ZP elapsed)
		{
			base.Update(elapsed);

			// Adjust position of all internal UI elements to match panel
			BQ hiddenOffset = Visible ? BQ.zero : new BQ(ZP.D(XQ.C(16888) * Stage.ScreenWidth), ZP.D(XQ.C(16892)));
			BQ origin = BQ.L(Position, hiddenOffset);

			bool bothConnected = ConnectedToFacebook && ConnectedToTwitter;
			_txtNotice.set_C(ZP.D(bothConnected ? XQ.C(16896) : XQ.C(16900)));
			_txtNotice.set_D(BQ.L(origin, new BQ(ZP.C(ZP.D(XQ.C(16904)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(16908)), Stage.FixNoStretch))));

			// The icons copy the buttons' positions after the buttons are moved, and the reward
			// labels are then placed from those same positions.
			BtnConnectFacebook.Entity.set_D(BQ.L(origin, _facebookButtonOffset));
			BtnConnectTwitter.Entity.set_D(BQ.L(origin, _twitterButtonOffset));
			_iconFacebook.set_D(BtnConnectFacebook.Entity.get_D());
			_iconTwitter.set_D(BtnConnectTwitter.Entity.get_D());

			BQ facebookPos = BtnConnectFacebook.Entity.get_D();
			BQ twitterPos = BtnConnectTwitter.Entity.get_D();
			_txtFacebookReward.CenterPos = BQ.L(facebookPos, new BQ(ZP.C(ZP.D(XQ.C(16912)), Stage.FixNoStretch), _labelOffsetY));
			_txtFacebookRewardAmount.CenterPos = BQ.L(facebookPos, new BQ(ZP.C(ZP.D(XQ.C(16916)), Stage.FixNoStretch), _labelOffsetY));
			_txtTwitterReward.CenterPos = BQ.L(twitterPos, new BQ(ZP.C(ZP.D(XQ.C(16920)), Stage.FixNoStretch), _labelOffsetY));
			_txtTwitterRewardAmount.CenterPos = BQ.L(twitterPos, new BQ(ZP.C(ZP.D(XQ.C(16924)), Stage.FixNoStretch), _labelOffsetY));

			BQ bannerOffset;
			if (Visible)
				bannerOffset = new BQ(ZP.C(ZP.D(XQ.C(16928)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(16932)), Stage.FixNoStretch));
			else
				bannerOffset = new BQ(ZP.C(ZP.D(XQ.C(16936)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(16940)), Stage.FixNoStretch));
			// The banner uses Position directly, not origin, with its own visible and hidden
			// offsets.
			_banner.set_D(BQ.L(Position, bannerOffset));

			// Links at the bottom of the panel
			ZP linkX = ZP.C(ZP.D(XQ.C(16944)), Stage.FixNoStretch);
			ZP linkY = Visible ? ZP.C(ZP.D(XQ.C(16948)), Stage.FixNoStretch) : ZP.C(ZP.D(XQ.C(16952)), Stage.FixNoStretch);
			BtnPrivacyPolicy.C(BQ.L(origin, new BQ(ZP.D(linkX), linkY)));
			BtnPrivacyPolicy.D();
			BtnTermsOfService.C(BQ.L(origin, new BQ(linkX, linkY)));
			BtnTermsOfService.D();

			ZP aboutX = ZP.D(Visible ? XQ.C(16956) * Stage.ScreenWidth : XQ.C(16960));
			BtnAbout.C(BQ.L(Position, new BQ(aboutX, ZP.D(SpritePanelBackground.get_I(), ZP.D(XQ.C(16964))))));
			BtnAbout.D();

			agi.D(Position);
			_music.D(Position);
			_sound.D(Position);
			if (_extraOption != null)
			{
				_extraOption.D(Position);
			}
			// Effects are refreshed after all inner elements have moved.
			Effects.D();

			// Set values
			_ApplyVolumes();
		}

		/// <summary>
		/// Copies the control values into SharedState and into both players' float volumes.
		/// </summary>
		void _ApplyVolumes()
		{
			SharedState.MasterMusicVolume = _music.C;
			Game.MusicPlayer.volume = _music.C.ToFloat();
			SharedState.MasterSoundVolume = _sound.C;
			Game.SoundPlayer.volume = _sound.C.ToFloat();
		}
		#endregion
	}
	#endregion
}
