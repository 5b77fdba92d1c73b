/*
 * Builds and runs a bar that slides in and out with a gold and a diamond counter, each made of a
 * package sprite, an icon, an animated number and a plus button with two sparkle sprites. The
 * constructor creates every sprite, both QE counters and a UG button group holding the two plus
 * buttons, then calls D once so everything has a position before the first frame. Each frame F
 * runs D (slide and layout), then C (feeds the current SharedState amounts to the counters), then
 * E (button state and sparkles), and last the two button pulses. The shown flag, written by set_E
 * or Visible, drives both the slide and buttons.Active.
 */
using System;
using UnityEngine;

namespace A
{
	/*
		Ui Renderer for displaying current user currency, gold and diamonds
	*/
	public sealed class RE
	{
		/// <summary>
		/// Each counter owns one text sprite; D is meant to run every frame and both advances the
		/// animation and redraws the text.
		/// </summary>
		public sealed class QE
		{
			/*
				Display of player's currency, with a fancy animation when value changes
			*/
			private readonly string suffix;
			/// <summary>
			/// fromValue and toValue start equal to the constructor value, so C() shows that value
			/// without any animation until a different target arrives.
			/// </summary>
			private int fromValue;
			private int toValue;
			/// <summary>
			/// Constructed at QM.MAX, the opposite end from the QM.MIN it is reset to when the
			/// target changes.
			/// </summary>
			private readonly QM changeAnimation;
			private readonly ESide side;
			private readonly WB text;
			/// <summary>
			/// Set by the owning RE every frame; it only takes effect on the next D call.
			/// </summary>
			private BQ position;

			/*
				Constructor
			*/
			public QE(DC world, VO font, int depth, BQ position, int value, Color colour, string suffix, ESide side)
			{
				this.side = side;
				text = world.Texts.C();
				text.Font = font;
				text.set_E(depth + XQ.C(12364));
				text.set_F(colour);
				text.set_G(ZP.D(XQ.csv(12368)));
				fromValue = value;
				toValue = value;
				changeAnimation = new QM(QM.MAX);
				this.suffix = suffix;
				Position = position;
				// Draws the text once with the starting value as target, so the counter is visible
				// before the first update and no change animation starts.
				D(ZP.D(XQ.csv(12372)), value);
			}

			public BQ Position
			{
				get
				{
					return position;
				}
				set
				{
					position = value;
				}
			}

			public int C()
			{
				// The exponent depends on whether the value rises or falls, so gains and losses
				// can follow different curves; the same direction test picks the duration in C(ZP,
				// int).
				float progress = XQ.csv(12336) - Mathf.Pow(changeAnimation.InvValue.ToFloat(), (toValue <= fromValue ? XQ.csv(12344) : XQ.csv(12340)));
				// Mathf.Lerp clamps progress to 0..1, so the shown number never passes either end;
				// e.g. from 100 to 200 at progress 0.5 it shows 150.
				int shown = Mathf.RoundToInt(Mathf.Lerp(fromValue, toValue, progress));
				return shown;
			}

			/*
				Change of currency
			*/
			protected void C(ZP elapsed, int target)
			{
				// Only a new target restarts the animation, and it starts from the previous target
				// rather than the number shown at that moment.
				if (target != toValue)
				{
					fromValue = toValue;
					toValue = target;
					changeAnimation.C = QM.MIN;
				}
				// Increment runs even when nothing changed, so a running animation keeps advancing
				// toward its end.
				ZP duration = ((toValue <= fromValue) ? Global.Consts.Campaign.CurrencyBox.ValueChangeDownAnimationDuration : Global.Consts.Campaign.CurrencyBox.ValueChangeUpAnimationDuration);
				changeAnimation.Increment(elapsed, duration);
			}

			/*
				Called every frame
			*/
			public void D(ZP elapsed, int target)
			{
				// Runs before the text is built so C() reads this frame's animation state.
				C(elapsed, target);

				// Set the Text
				text.Text = Global.Helper.GetSeparatedNumbers(this.C().ToString() + suffix);

				// Rebuild string
				text.S();

				// Position, vertical offset depends on the side
				ZP offsetY = ((int)side != XQ.C(12348) ? ZP.C(ZP.D(XQ.C(12356)), Stage.FixNoStretch) : ZP.D(XQ.C(12352)));
				// The x coordinate uses get_H() of the freshly rebuilt text times text.Scale,
				// which is why S() must run first; y adds the side-dependent offset to Position.y.
				text.set_D(new BQ(ZP.F(Position.x, ZP.C(ZP.D(text.get_H(), ZP.D(XQ.C(12360))), text.Scale)), ZP.E(Position.y, offsetY)));
			}
		}

		private readonly Game game;

		private readonly Battle battle;

		private readonly UG buttons;

		/// <summary>
		/// Phases of the two plus-button pulses, advanced cyclically in C(ZD, ZP, QM, ZP, ZP)
		/// whether or not a pulse is drawn.
		/// </summary>
		private readonly QM goldPlusPulse;

		private readonly QM diamondPlusPulse;

		protected bool pulseEnabled;

		private readonly RE.QE goldValue;

		private readonly RE.QE diamondValue;

		private readonly TB barBackground;

		private readonly TB goldPackage;

		private readonly TB goldIcon;

		private readonly TB diamondPackage;

		private readonly TB diamondIcon;

		private readonly TB diamondPlus;

		private readonly TB goldPlus;

		private readonly SharedPanelsElements panelsElements;

		/// <summary>
		/// Picks the alternate plus textures in the constructor, is cleared by C(), and decides
		/// whether sparkles animate when the battle has no intro.
		/// </summary>
		private bool highlighted;

		/// <summary>
		/// Advanced toward shown in D with the separate show and hide durations; its InvValue
		/// drives the slide.
		/// </summary>
		private readonly QM showAnimation;

		private QM diamondSparkleTimer1;

		private QM goldSparkleTimer1;

		private QM diamondSparkleTimer2;

		private QM goldSparkleTimer2;

		private readonly TB diamondSparkle1;

		private readonly TB diamondSparkle2;

		private readonly TB goldSparkle1;

		private readonly TB goldSparkle2;

		/// <summary>
		/// Requested visibility; D eases the bar toward it instead of moving it at once.
		/// </summary>
		private bool shown;

		private ZP showDuration;

		private ZP hideDuration;

		/// <summary>
		/// Recomputed every frame in D; every part except the icons is offset from it, and the
		/// icons are offset from their package.
		/// </summary>
		private BQ panelPosition;

		private ZD goldPlusButton;

		private ZD diamondPlusButton;

		public ZD BtnGoldPlus
		{
			get
			{
				return goldPlusButton;
			}
			private set
			{
				goldPlusButton = value;
			}
		}

		public ZD BtnDiamondPlus
		{
			get
			{
				return diamondPlusButton;
			}
			private set
			{
				diamondPlusButton = value;
			}
		}

		/*
			Constructor
		*/
		public RE(Battle battle, CommonElements commonElements, SharedPanelsElements panels, bool highlight, int depth)
		{
			goldPlusPulse = new QM();
			diamondPlusPulse = new QM();
			pulseEnabled = XQ.C(12168) != 0;
			showAnimation = new QM();
			// Both first timers start at a random value, so the gold and diamond sparkles do not
			// flash in step.
			diamondSparkleTimer1 = new QM(ZP.D(UnityEngine.Random.Range(XQ.csv(12172), XQ.csv(12176)))); // Random start of the sparkle timer
			goldSparkleTimer1 = new QM(ZP.D(UnityEngine.Random.Range(XQ.csv(12180), XQ.csv(12184)))); // Random start of the sparkle timer
			diamondSparkleTimer2 = new QM();
			goldSparkleTimer2 = new QM();
			showDuration = Global.Consts.Campaign.Panel.ShowDurationNormal;
			hideDuration = Global.Consts.Campaign.Panel.HideDuration;
			// Both second timers take goldSparkleTimer1.C plus their own constant, so each second
			// sparkle runs at an offset from that timer.
			diamondSparkleTimer2 = new QM(ZP.E(goldSparkleTimer1.C, ZP.D(XQ.csv(12188))));
			goldSparkleTimer2 = new QM(ZP.E(goldSparkleTimer1.C, ZP.D(XQ.csv(12192))));
			game = battle.Game;
			this.battle = battle;
			panelsElements = panels;
			highlighted = highlight;
			buttons = new UG(battle.Game.Stylus, battle.Game.SoundPlayer);
			// The group's event is routed to C(object, EventArgs), which calls back into
			// buttons.C().
			buttons.add_C(new EventHandler(C));
			// The group's C method is handed to the battle through add_G.
			battle.add_G(buttons.C);

			// GOLD
			barBackground = battle.Game.World.Sprites.C();
			barBackground.Texture = panelsElements.m_texCurrencyBarPics[XQ.C(12196)];
			barBackground.set_E(depth);
			// The background spans the full screen width; its height is scaled by
			// Stage.FixNoStretch.
			barBackground.set_H(ZP.D(Stage.ScreenWidth));
			barBackground.set_I(ZP.C(ZP.D(XQ.C(12200)), Stage.FixNoStretch));

			goldPackage = battle.Game.World.Sprites.C();
			goldPackage.Texture = panelsElements.m_texCurrencyBarPics[XQ.C(12204)];
			goldPackage.P();
			goldPackage.set_E(depth + XQ.C(12208));

			goldIcon = battle.Game.World.Sprites.C();
			goldIcon.Texture = commonElements.m_texCurrency[XQ.C(12212)];
			goldIcon.P();
			goldIcon.set_E(depth + XQ.C(12216));
			TB tb = goldIcon;
			tb.set_G(ZP.C(tb.Scale, ZP.D(XQ.csv(12220))));

			// The position passed here is overwritten every frame by D; the starting amount comes
			// from PlayerGold so the first frame shows the real value.
			goldValue = new RE.QE(battle.Game.World, commonElements.FontMain, depth + XQ.C(12224), new BQ(ZP.C(ZP.D(XQ.C(12228)), Stage.FixX), ZP.C(ZP.D(XQ.C(12232)), Stage.FixNoStretch)), game.SharedState.PlayerGold.GetSaferInt(), Global.Consts.UI.FontColour.OrderGoldCurrency, string.Empty, battle.Game.SharedState.Side);
			this.goldPlus = battle.Game.World.Sprites.C();
			this.goldPlus.Texture = panelsElements.m_texCurrencyBarPics[!highlighted ? XQ.C(12240) : XQ.C(12236)];
			this.goldPlus.P();
			this.goldPlus.set_E(depth + XQ.C(12244));
			this.goldPlus.set_C(ZP.D(XQ.csv(12248)));
			this.BtnGoldPlus = AE.C(this.goldPlus);
			// The touch area is built from the package's position and size times the sensitivity
			// multipliers, not from the plus sprite, and D rebuilds it every frame because the
			// package moves.
			this.BtnGoldPlus.Entity.ScreenArea = new LB(goldPackage.get_D(), ZP.C(goldPackage.get_H(), Global.Consts.Campaign.CurrencyBox.SensitivityAreaWidthMult), ZP.C(goldPackage.get_I(), Global.Consts.Campaign.CurrencyBox.SensitivityAreaHeightMult));
			// Once in the group, the button follows the group's Active flag, which set_C, set_E, E
			// and the pulse check all use.
			buttons.C(BtnGoldPlus);

			// DIAMONDS
			diamondPackage = battle.Game.World.Sprites.C();
			diamondPackage.Texture = panelsElements.m_texCurrencyBarPics[XQ.C(12252)];
			diamondPackage.P();
			diamondPackage.set_E(depth + XQ.C(12256));

			diamondIcon = battle.Game.World.Sprites.C();
			diamondIcon.Texture = commonElements.m_texCurrency[XQ.C(12260)];
			diamondIcon.P();
			diamondIcon.set_E(depth + XQ.C(12264));
			TB tb2 = diamondIcon;
			tb2.set_G(ZP.C(tb2.Scale, ZP.D(XQ.csv(12268))));

			diamondValue = new RE.QE(battle.Game.World, commonElements.FontMain, depth + XQ.C(12272), new BQ(ZP.C(ZP.D(XQ.C(12276)), Stage.FixX), ZP.C(ZP.D(XQ.C(12280)), Stage.FixNoStretch)), game.SharedState.PlayerDiamonds.GetSaferInt(), Global.Consts.UI.FontColour.OrderDiamondsCurrency, string.Empty, battle.Game.SharedState.Side);
			this.diamondPlus = battle.Game.World.Sprites.C();
			this.diamondPlus.Texture = panelsElements.m_texCurrencyBarPics[!highlighted ? XQ.C(12288) : XQ.C(12284)];
			this.diamondPlus.P();
			this.diamondPlus.set_E(depth + XQ.C(12292));
			this.diamondPlus.set_C(ZP.D(XQ.csv(12296)));
			this.BtnDiamondPlus = AE.C(this.diamondPlus);
			this.BtnDiamondPlus.Entity.ScreenArea = new LB(diamondPackage.get_D(), ZP.C(diamondPackage.get_H(), Global.Consts.Campaign.CurrencyBox.SensitivityAreaWidthMult), ZP.C(diamondPackage.get_I(), Global.Consts.Campaign.CurrencyBox.SensitivityAreaHeightMult));
			buttons.C(BtnDiamondPlus);

			// Sparkles over the gold plus button
			this.goldSparkle1 = battle.Game.World.Sprites.C();
			this.goldSparkle1.Texture = panelsElements.m_texCurrencyBarPics[XQ.C(12300)];
			this.goldSparkle1.P();
			this.goldSparkle1.set_E(depth + XQ.C(12304));

			this.goldSparkle2 = battle.Game.World.Sprites.C();
			this.goldSparkle2.Texture = panelsElements.m_texCurrencyBarPics[XQ.C(12308)];
			this.goldSparkle2.P();
			this.goldSparkle2.set_E(depth + XQ.C(12312));

			// Sparkles over the diamond plus button
			this.diamondSparkle1 = battle.Game.World.Sprites.C();
			this.diamondSparkle1.Texture = panelsElements.m_texCurrencyBarPics[XQ.C(12316)];
			this.diamondSparkle1.P();
			this.diamondSparkle1.set_E(depth + XQ.C(12320));

			this.diamondSparkle2 = battle.Game.World.Sprites.C();
			this.diamondSparkle2.Texture = panelsElements.m_texCurrencyBarPics[XQ.C(12324)];
			this.diamondSparkle2.P();
			this.diamondSparkle2.set_E(depth + XQ.C(12328));

			// Lays out every sprite once, so nothing shows at a default position before the first
			// update.
			D(ZP.D(XQ.C(12332))); // initial layout
		}

		/// <summary>E (shown) under the descriptive name InGamePurchasePanel uses.</summary>
		public bool Visible
		{
			// Returns shown rather than buttons.Active, since E rewrites Active every frame on its
			// own.
			get { return shown; }
			set { set_E(value); }
		}

		/// <summary>F: the whole per-frame update.</summary>
		public void Update(ZP elapsed)
		{
			F(elapsed);
		}

		/// <summary>C(): drops the triple-offer highlight.</summary>
		public void DisableTrippleOffers()
		{
			// Has an effect only while highlighted is still set; see C().
			C();
		}

		/// <summary>
		/// get_C and set_C touch only buttons.Active, so input can be switched without changing
		/// shown.
		/// </summary>
		public bool get_C()
		{
			return this.buttons.Active;
		}

		public void set_C(bool a)
		{
			this.buttons.Active = a;
		}

		/// <summary>
		/// Writes both flags, but E overwrites buttons.Active on the next update.
		/// </summary>
		public void set_E(bool a)
		{
			this.shown = a;
			this.buttons.Active = a;
		}

		protected void C(object sender, EventArgs e)
		{
			this.buttons.C();
		}

		/// <summary>
		/// The counters receive the live amounts each frame and restart their animation only when
		/// an amount differs from their current target.
		/// </summary>
		protected void C(ZP elapsed)
		{
			this.goldValue.D(elapsed, this.game.SharedState.PlayerGold.GetSaferInt());
			this.diamondValue.D(elapsed, this.game.SharedState.PlayerDiamonds.GetSaferInt());
		}

		protected void C(ZD button, ZP elapsed, QM pulse, ZP period, ZP maxScale)
		{
			// The phase advances even while the pulse is not drawn, so it resumes mid-cycle
			// instead of from the start.
			pulse.IncrementCycled(elapsed, period);
			// When the buttons are inactive or pulsing is disabled, the scale stays at whatever it
			// was last set to.
			if (this.buttons.Active && this.pulseEnabled)
			{
				ZP wave = EQ.Pow(EQ.Sin(ZP.C(pulse.C, EQ.PI)), ZP.D(XQ.C(11968)));
				button.C((ZD.EStableState)XQ.C(11972)).Scale = EQ.Lerp(ZP.D(XQ.C(11976)), maxScale, wave); // pulse the button scale
			}
		}

		public void C()
		{
			// The early return makes this a one-shot: after highlighted is cleared below, later
			// calls do nothing.
			if (!highlighted)
			{
				return;
			}
			highlighted = XQ.C(11980) != 0;
			// The plus sprites switch to fixed textures and get O() called, replacing the
			// highlight textures chosen in the constructor.
			this.goldPlus.Texture = this.panelsElements.m_texCurrencyBarPics[XQ.C(11984)];
			this.goldPlus.O();
			this.diamondPlus.Texture = this.panelsElements.m_texCurrencyBarPics[XQ.C(11988)];
			this.diamondPlus.O();
		}

		protected void C(ref QM timer, TB sprite, ZP elapsed)
		{
			// Each time Tick reports true, the sparkle gets a new random rotation.
			if (timer.Tick(elapsed))
			{
				sprite.Rotation = ZP.D(UnityEngine.Random.Range(XQ.csv(11992), XQ.csv(11996)));
			}
			// Alpha follows timer.InvValue and scale follows timer.C offset by a constant, so both
			// move with the same timer.
			sprite.set_C(timer.InvValue);
			sprite.set_G(ZP.E(ZP.D(XQ.C(12000)), timer.C));
		}

		public void C(ZP elapsed, bool animate)
		{
			if (animate)
			{
				this.C(ref goldSparkleTimer1, this.goldSparkle1, elapsed);
				this.C(ref goldSparkleTimer2, this.goldSparkle2, elapsed);
				this.C(ref diamondSparkleTimer1, this.diamondSparkle1, elapsed);
				this.C(ref diamondSparkleTimer2, this.diamondSparkle2, elapsed);
			}
			else
			{
				// Without animation the timers are not advanced and the alphas are set to
				// constants; animation resumes from where the timers stopped.
				this.diamondSparkle1.set_C(ZP.D(XQ.csv(12004)));
				this.diamondSparkle2.set_C(ZP.D(XQ.csv(12008)));
				this.goldSparkle1.set_C(ZP.D(XQ.csv(12012)));
				this.goldSparkle2.set_C(ZP.D(XQ.csv(12016)));
			}
		}

		public void D(ZP elapsed)
		{
			// Runs first in F, so the counters and touch areas below use this frame's slide
			// position.
			this.showAnimation.C(this.shown, elapsed, this.showDuration, this.hideDuration);
			ZP slide = ZP.F(ZP.D(XQ.csv(12020)), EQ.Pow(this.showAnimation.InvValue, ZP.D(XQ.csv(12024))));
			BQ firstPos = new BQ(ZP.C(ZP.D(XQ.C(12028)), Stage.FixX), ZP.C(ZP.D(XQ.C(12032)), Stage.FixNoStretch));
			BQ secondPos = new BQ(ZP.C(ZP.D(XQ.C(12036)), Stage.FixX), ZP.C(ZP.D(XQ.C(12040)), Stage.FixNoStretch));
			// panelPosition moves between two fixed points by slide; every other part follows it.
			this.panelPosition = BQ.Lerp(firstPos, secondPos, slide);
			this.barBackground.set_D(BQ.L(this.panelPosition, new BQ(ZP.D(XQ.C(12044)), ZP.C(ZP.D(XQ.C(12048)), Stage.FixNoStretch))));
			this.goldPackage.set_D(BQ.L(this.panelPosition, new BQ(ZP.C(ZP.D(XQ.C(12052)), Stage.FixX), ZP.C(ZP.D(XQ.C(12056)), Stage.FixNoStretch))));
			// The icon's x depends on its own scaled width and the package width, and reads
			// goldPackage.get_D(), so the package must be placed on the line before.
			this.goldIcon.set_D(BQ.L(this.goldPackage.get_D(), new BQ(ZP.E(ZP.C(ZP.F(ZP.C(ZP.C(this.goldIcon.get_H(), this.goldIcon.Scale), ZP.D(XQ.csv(12060))), this.goldPackage.get_H()), ZP.D(XQ.csv(12064))), ZP.C(ZP.D(XQ.C(12068)), Stage.FixX)), ZP.C(ZP.D(XQ.C(12072)), Stage.FixNoStretch))));
			this.goldPlus.set_D(BQ.L(this.panelPosition, new BQ(ZP.C(ZP.D(XQ.C(12076)), Stage.FixX), ZP.C(ZP.D(XQ.C(12080)), Stage.FixNoStretch))));
			this.diamondPackage.set_D(BQ.L(this.panelPosition, new BQ(ZP.C(ZP.D(XQ.C(12084)), Stage.FixX), ZP.C(ZP.D(XQ.C(12088)), Stage.FixNoStretch))));
			this.diamondIcon.set_D(BQ.L(this.diamondPackage.get_D(), new BQ(ZP.E(ZP.C(ZP.F(ZP.C(ZP.C(this.diamondIcon.get_H(), this.diamondIcon.Scale), ZP.D(XQ.csv(12092))), this.diamondPackage.get_H()), ZP.D(XQ.csv(12096))), ZP.C(ZP.D(XQ.C(12100)), Stage.FixX)), ZP.C(ZP.D(XQ.C(12104)), Stage.FixNoStretch))));
			this.diamondPlus.set_D(BQ.L(this.panelPosition, new BQ(ZP.C(ZP.D(XQ.C(12108)), Stage.FixX), ZP.C(ZP.D(XQ.C(12112)), Stage.FixNoStretch))));
			// The sparkles copy the plus buttons' positions, so they must be set after the plus
			// sprites.
			this.goldSparkle1.set_D(this.goldPlus.get_D());
			this.goldSparkle2.set_D(this.goldPlus.get_D());
			this.diamondSparkle1.set_D(this.diamondPlus.get_D());
			this.diamondSparkle2.set_D(this.diamondPlus.get_D());
			// These Position values are used by the counter update that F runs right after D.
			this.goldValue.Position = BQ.L(this.panelPosition, new BQ(ZP.C(ZP.D(XQ.C(12116)), Stage.FixX), ZP.C(ZP.D(XQ.C(12120)), Stage.FixNoStretch)));
			this.diamondValue.Position = BQ.L(this.panelPosition, new BQ(ZP.C(ZP.D(XQ.C(12124)), Stage.FixX), ZP.C(ZP.D(XQ.C(12128)), Stage.FixNoStretch)));

			// Rebuilt every frame because the packages move with the slide.
			this.BtnGoldPlus.Entity.ScreenArea = new LB(goldPackage.get_D(), ZP.C(goldPackage.get_H(), Global.Consts.Campaign.CurrencyBox.SensitivityAreaWidthMult), ZP.C(goldPackage.get_I(), Global.Consts.Campaign.CurrencyBox.SensitivityAreaHeightMult));
			this.BtnDiamondPlus.Entity.ScreenArea = new LB(diamondPackage.get_D(), ZP.C(diamondPackage.get_H(), Global.Consts.Campaign.CurrencyBox.SensitivityAreaWidthMult), ZP.C(diamondPackage.get_I(), Global.Consts.Campaign.CurrencyBox.SensitivityAreaHeightMult));
		}

		public void E(ZP elapsed)
		{
			// With a battle intro, button activity and sparkle animation come from constants;
			// otherwise sparkles animate only while highlighted.
			if (this.battle.HasBattleIntro)
			{
				// Because this runs every frame, it replaces whatever set_E or set_C last wrote to
				// buttons.Active.
				this.set_C(XQ.C(12132) != 0);
				this.BtnDiamondPlus.E(ZP.D(XQ.C(12136)));
				this.BtnGoldPlus.E(ZP.D(XQ.C(12140)));
				this.C(elapsed, XQ.C(12144) != 0);
			}
			else
			{
				this.set_C(XQ.C(12148) != 0);
				this.BtnDiamondPlus.E(ZP.D(XQ.C(12152)));
				this.BtnGoldPlus.E(ZP.D(XQ.C(12156)));
				this.C(elapsed, this.highlighted);
			}
		}

		public void F(ZP elapsed)
		{
			this.D(elapsed);
			this.C(elapsed);
			this.E(elapsed);
			// The pulses run last, after E has set buttons.Active for this frame, which gates the
			// scale change.
			this.C(this.BtnGoldPlus, elapsed, this.goldPlusPulse, ZP.D(XQ.csv(12160)), Global.Consts.Campaign.CurrencyBox.Buttons.MaxScale.Default);
			this.C(this.BtnDiamondPlus, elapsed, this.diamondPlusPulse, ZP.D(XQ.csv(12164)), Global.Consts.Campaign.CurrencyBox.Buttons.MaxScale.Default);
		}
	}
}
