/*
 * Builds and runs the menu's top bar of star, gold and diamond counters. The constructor creates
 * every sprite, counter and button from the shared currency-bar textures. It registers the buttons
 * with RelatedButtons, hooks that group into the stage's update event, and then lays out the gold
 * and diamond plus buttons through Pseudo_UpdateMonoStuffWhenToggledVisible. Each frame the owner
 * calls Update, which feeds the current SharedState totals into the three CurrencyElement
 * counters, animates the sparkles while powerActive holds, and pulses the plus and upgrades
 * buttons. DisablePower clears powerActive, swaps the plus textures and lays the plus buttons out
 * again.
 */
using System;
using UnityEngine;

namespace A
{
	public sealed class CurrencyPanel
	{
		protected Game game;

		protected QM extraAnimator;

		protected QM goldPlusAnimator;

		protected QM diamondPlusAnimator;

		protected QM pickaxeAnimator;

		protected TB spriteBackground;

		/// <summary>
		/// Drives the shine over the upgrades button; Update also reads its CurrentScale to set the
		/// scale of the button itself.
		/// </summary>
		protected IE upgradesScaler;

		protected TB spriteDecoration1;

		protected TB spriteDecoration2;

		protected TB spriteDecoration3;

		private TB spriteStarPlus;

		private TB spriteDiamondPlus;

		private TB spriteGoldPlus;

		/// <summary>
		/// Set from the trippleOffers constructor argument, and only DisablePower changes it
		/// afterwards. It picks the plus buttons' vertical offset in
		/// Pseudo_UpdateMonoStuffWhenToggledVisible and decides whether AnimateAvatarPower runs the
		/// sparkles.
		/// </summary>
		protected bool powerActive;

		protected SharedPanelsElements sharedElements;

		/// <summary>
		/// Each sparkle sprite has the animator of the same number. Sparkles 1 and 2 are placed on
		/// the gold plus button, and 3 and 4 on the diamond one.
		/// </summary>
		protected QM powerAnimator1;

		protected QM powerAnimator3;

		protected QM powerAnimator2;

		protected QM powerAnimator4;

		protected TB powerSprite1;

		protected TB powerSprite2;

		protected TB powerSprite3;

		protected TB powerSprite4;

		/// <summary>
		/// Holds every button of the panel. The stage updates it through UpdateEvent, and its D
		/// flag is what Visible reads and writes.
		/// </summary>
		public UG RelatedButtons { get; protected set; }

		public bool Visible
		{
			get
			{
				return this.RelatedButtons.D;
			}
			set
			{
				this.RelatedButtons.D = value;
			}
		}

		/// <summary>Visible under the letter EndGame sets.</summary>
		public bool C
		{
			get { return this.Visible; }
			set { this.Visible = value; }
		}

		/// <summary>
		/// Together with Visible, gates whether AnimateButton writes a new scale; the pulse cycle
		/// itself advances either way.
		/// </summary>
		public bool MonoEnabled { get; set; }

		public CurrencyElement CurrencyGold { get; protected set; }

		public CurrencyElement CurrencyDiamonds { get; protected set; }

		public CurrencyElement CurrencyStars { get; protected set; }

		public TB SpriteGoldBar { get; protected set; }

		public TB SpriteDiamondBar { get; protected set; }

		public TB SpriteStarBar { get; protected set; }

		public bool BtnAvatarPlusEnabled { get; set; }

		public ZD BtnUpgrades { get; protected set; }

		public ZD BtnGoldPlus { get; protected set; }

		public ZD BtnDiamondPlus { get; protected set; }

		public ZD BtnAvatarPlus { get; set; }

		public ZD BtnGameInsight { get; protected set; }

		/// <summary>Whether the upgrades (shop) button invites a tap; cleared while the shop is open.</summary>
		public bool AnimateUpgradesButton { get; set; }

		/// <summary>
		/// The menu's currency bar: star, gold and diamond counters on bars across the top, a plus
		/// button on the gold and diamond bars (the triple-offer look while tripple offers run), the
		/// upgrades (shop) button with its shine, and the game-insight button. Depths: bars at the
		/// given depth, icons and counters above them.
		/// </summary>
		public CurrencyPanel(Stage stage, CommonElements commonElements, SharedPanelsElements sharedElements, bool trippleOffers, int depth)
		{
			this.game = stage.Game;
			this.sharedElements = sharedElements;
			// Triple offers switch on both the sparkles and the offer offset of the plus buttons;
			// DisablePower ends both.
			this.powerActive = trippleOffers;
			FastTexture[] pics = sharedElements.m_texCurrencyBarPics;
			DC world = this.game.World;

			this.RelatedButtons = new UG(this.game.Stylus, this.game.SoundPlayer);
			// Any click in the group reaches RelatedButtons.C() through this handler.
			this.RelatedButtons.OnClickEvent += this.UpdateMonoStuffWhenToggledVisible;
			// From here on the button group is updated on every stage update, independent of this
			// panel's own Update.
			stage.UpdateEvent += this.RelatedButtons.Update;

			this.extraAnimator = new QM();
			this.goldPlusAnimator = new QM();
			this.diamondPlusAnimator = new QM();
			this.pickaxeAnimator = new QM();
			this.powerAnimator1 = new QM();
			this.powerAnimator2 = new QM();
			this.powerAnimator3 = new QM();
			this.powerAnimator4 = new QM();

			// Shared vertical position of the three bars, the upgrades button and the game-insight
			// button.
			ZP barY = ZP.C(ZP.D(30), Stage.FixY);
			this.spriteBackground = CreateSprite(world, pics[(int)ECurrencyBarPic.Gradient], depth);
			this.spriteBackground.T();

			// The bars sit at 22%, 47% and 72% of the screen width, and their positions also
			// anchor the icons, counters and plus buttons, so moving a bar moves all of these with
			// it.
			this.SpriteStarBar = CreateSprite(world, pics[(int)ECurrencyBarPic.EmptyBar], depth + 1);
			this.SpriteStarBar.D = new BQ(ZP.D(Stage.ScreenWidth * 0.22f), barY);
			this.SpriteGoldBar = CreateSprite(world, pics[(int)ECurrencyBarPic.EmptyBar], depth + 1);
			this.SpriteGoldBar.D = new BQ(ZP.D(Stage.ScreenWidth * 0.47f), barY);
			this.SpriteDiamondBar = CreateSprite(world, pics[(int)ECurrencyBarPic.EmptyBar], depth + 1);
			this.SpriteDiamondBar.D = new BQ(ZP.D(Stage.ScreenWidth * 0.72f), barY);

			// The icons sit at the left end of their bars.
			this.spriteDecoration1 = CreateIcon(world, pics[(int)ECurrencyBarPic.Star], this.SpriteStarBar, depth + 2);
			this.spriteDecoration2 = CreateIcon(world, commonElements.m_texCurrency[(int)ECurrency.Gold], this.SpriteGoldBar, depth + 2);
			this.spriteDecoration3 = CreateIcon(world, commonElements.m_texCurrency[(int)ECurrency.Diamonds], this.SpriteDiamondBar, depth + 2);

			ESide side = this.game.SharedState.Side;
			// The Order side gets OrderMoney for its counters; any other side gets
			// ChaosMenuInfoTextColour.
			Color colour = side == ESide.Order ? Global.Consts.UI.FontColour.OrderMoney : Global.Consts.UI.FontColour.ChaosMenuInfoTextColour;
			// Each counter starts at the current total with no suffix and is positioned from its
			// bar's position.
			this.CurrencyStars = new CurrencyElement(world, commonElements.FontSmall, depth + 2, this.SpriteStarBar.D, this.game.SharedState.PlayerStars.GetSaferInt(), colour, string.Empty);
			this.CurrencyGold = new CurrencyElement(world, commonElements.FontSmall, depth + 2, this.SpriteGoldBar.D, this.game.SharedState.PlayerGold.GetSaferInt(), colour, string.Empty);
			this.CurrencyDiamonds = new CurrencyElement(world, commonElements.FontSmall, depth + 2, this.SpriteDiamondBar.D, this.game.SharedState.PlayerDiamonds.GetSaferInt(), colour, string.Empty);

			// Only the gold and diamond plus buttons take the triple-offer texture; the star's
			// plus button below always uses BtnPlus.
			FastTexture plusTexture = pics[(int)(trippleOffers ? ECurrencyBarPic.Btn3x : ECurrencyBarPic.BtnPlus)];
			this.spriteGoldPlus = CreateSprite(world, plusTexture, depth + 3);
			// The gold and diamond buttons get no position here;
			// Pseudo_UpdateMonoStuffWhenToggledVisible sets it at the end of the constructor.
			this.BtnGoldPlus = AE.C(spriteGoldPlus);
			this.RelatedButtons.Add(this.BtnGoldPlus);
			this.spriteDiamondPlus = CreateSprite(world, plusTexture, depth + 3);
			this.BtnDiamondPlus = AE.C(spriteDiamondPlus);
			this.RelatedButtons.Add(this.BtnDiamondPlus);
			this.spriteStarPlus = CreateSprite(world, pics[(int)ECurrencyBarPic.BtnPlus], depth + 3);
			// Placed from the star bar's position and half its width, the same term CreateIcon
			// uses, but joined with BQ.L where CreateIcon uses BQ.K.
			this.spriteStarPlus.D = BQ.L(this.SpriteStarBar.D, new BQ(ZP.C(this.SpriteStarBar.H, ZP.D(0.5f)), ZP.D(0)));
			this.BtnAvatarPlus = AE.C(spriteStarPlus);
			this.BtnAvatarPlus.C(this.spriteStarPlus.D);
			this.RelatedButtons.Add(this.BtnAvatarPlus);

			// The triple-offer sparkles circle the two plus buttons while the offers run.
			this.powerSprite1 = CreateSprite(world, pics[(int)ECurrencyBarPic.Btn3xSparkle], depth + 4);
			this.powerSprite2 = CreateSprite(world, pics[(int)ECurrencyBarPic.Btn3xSparkle], depth + 4);
			this.powerSprite3 = CreateSprite(world, pics[(int)ECurrencyBarPic.Btn3xSparkle], depth + 4);
			this.powerSprite4 = CreateSprite(world, pics[(int)ECurrencyBarPic.Btn3xSparkle], depth + 4);

			TB upgradesSprite = CreateSprite(world, pics[(int)ECurrencyBarPic.BtnShop1], depth + 3);
			upgradesSprite.D = new BQ(ZP.D(Stage.ScreenWidth * 0.92f), barY);
			this.BtnUpgrades = AE.C(upgradesSprite);
			this.BtnUpgrades.C(upgradesSprite.D);
			this.RelatedButtons.Add(this.BtnUpgrades);
			// The shine sits one depth above the upgrades button.
			this.upgradesScaler = new IE(world, pics[(int)ECurrencyBarPic.BtnGradient], depth + 4);
			this.AnimateUpgradesButton = true;

			TB insightSprite = CreateSprite(world, pics[(int)ECurrencyBarPic.BtnGI], depth + 3);
			insightSprite.D = new BQ(ZP.D(Stage.ScreenWidth * 0.06f), barY);
			this.BtnGameInsight = AE.C(insightSprite);
			this.BtnGameInsight.C(insightSprite.D);
			this.RelatedButtons.Add(this.BtnGameInsight);

			// Must run before the four lines below: they copy the plus buttons' positions, which
			// are only set inside this call.
			this.Pseudo_UpdateMonoStuffWhenToggledVisible();
			this.powerSprite1.D = this.spriteGoldPlus.D;
			this.powerSprite2.D = this.spriteGoldPlus.D;
			this.powerSprite3.D = this.spriteDiamondPlus.D;
			this.powerSprite4.D = this.spriteDiamondPlus.D;
		}

		/// <summary>
		/// Every sprite of the panel comes from world.Sprites. Each one gets its texture before P()
		/// is called and gets its depth last.
		/// </summary>
		private static TB CreateSprite(DC world, FastTexture texture, int depth)
		{
			TB sprite = world.Sprites.C();
			sprite.N = texture;
			sprite.P();
			sprite.E = depth;
			return sprite;
		}

		private static TB CreateIcon(DC world, FastTexture texture, TB bar, int depth)
		{
			TB icon = CreateSprite(world, texture, depth);
			// The offset from the bar's position is half the bar's width horizontally and zero
			// vertically.
			icon.D = BQ.K(bar.D, new BQ(ZP.C(bar.H, ZP.D(0.5f)), ZP.D(0)));
			return icon;
		}

		/// <summary>The triple offers are over: the plus buttons lose their offer look.</summary>
		public void DisableTrippleOffers()
		{
			this.DisablePower();
		}

		/// <summary>
		/// Runs on every click in RelatedButtons and does nothing but call the group's C().
		/// </summary>
		protected void UpdateMonoStuffWhenToggledVisible(object sender, EventArgs e)
		{
			this.RelatedButtons.C();
		}

		/// <summary>
		/// Lays out the gold and diamond plus buttons and their tap areas. It reads powerActive and
		/// the side, so DisablePower runs it again after changing powerActive.
		/// </summary>
		protected void Pseudo_UpdateMonoStuffWhenToggledVisible()
		{
			bool flag = (int)this.game.SharedState.Side == XQ.C(11360);
			// A set flag or inactive power gives the XQ.C(11368) offset. Only a side without the
			// flag and with power on gives XQ.C(11364).
			ZP offsetY = ZP.C(ZP.D((flag || !this.powerActive) ? XQ.C(11368) : XQ.C(11364)), Stage.FixNoStretch);
			// The sprite is moved first; the button is then given the same position and D() is
			// called on it.
			this.spriteGoldPlus.D = BQ.L(this.SpriteGoldBar.D, new BQ(ZP.C(ZP.D(XQ.C(11372)), Stage.FixX), offsetY));
			this.BtnGoldPlus.C(this.spriteGoldPlus.D);
			this.BtnGoldPlus.D();
			// The button's ScreenArea is centred on the whole gold bar and sized from the bar's
			// width and height times the SensitivityArea multipliers, so it follows the bar rather
			// than the small plus sprite.
			this.BtnGoldPlus.Entity.ScreenArea = new LB(this.SpriteGoldBar.D, ZP.C(this.SpriteGoldBar.H, Global.Consts.Campaign.CurrencyBox.SensitivityAreaWidthMult), ZP.C(this.SpriteGoldBar.I, Global.Consts.Campaign.CurrencyBox.SensitivityAreaHeightMult));
			this.spriteDiamondPlus.D = BQ.L(this.SpriteDiamondBar.D, new BQ(ZP.C(ZP.D(XQ.C(11376)), Stage.FixX), offsetY));
			this.BtnDiamondPlus.C(this.spriteDiamondPlus.D);
			this.BtnDiamondPlus.D();
			this.BtnDiamondPlus.Entity.ScreenArea = new LB(this.SpriteDiamondBar.D, ZP.C(this.SpriteDiamondBar.H, Global.Consts.Campaign.CurrencyBox.SensitivityAreaWidthMult), ZP.C(this.SpriteDiamondBar.I, Global.Consts.Campaign.CurrencyBox.SensitivityAreaHeightMult));
		}

		/// <summary>
		/// Pushes the live totals into the counters every frame; a counter restarts its count only
		/// when its total differs from its last target.
		/// </summary>
		protected void UpdateElements(ZP elapsed)
		{
			this.CurrencyGold.Update(elapsed, this.game.SharedState.PlayerGold.GetSaferInt());
			this.CurrencyDiamonds.Update(elapsed, this.game.SharedState.PlayerDiamonds.GetSaferInt());
			this.CurrencyStars.Update(elapsed, this.game.SharedState.PlayerStars.GetSaferInt());
		}

		/// <summary>
		/// The animator cycles over animDuration on every call, even while hidden, so the pulse
		/// keeps its phase. Only while the group is visible and MonoEnabled is set is the scale
		/// rewritten, as EQ.Lerp from a base value to maximumScale, weighted by EQ.Pow of EQ.Sin of
		/// the phase times EQ.PI.
		/// </summary>
		protected void AnimateButton(ZD btn, ZP elapsed, QM animator, ZP animDuration, ZP maximumScale)
		{
			animator.IncrementCycled(elapsed, animDuration);
			if (this.RelatedButtons.D && this.MonoEnabled)
			{
				ZP b = EQ.Pow(EQ.Sin(ZP.C(animator.C, EQ.PI)), ZP.D(XQ.C(11380)));
				btn.C((ZD.EStableState)XQ.C(11384)).E = EQ.Lerp(ZP.D(XQ.C(11388)), maximumScale, b);
			}
		}

		protected void AnimatePickaxe(ZP elapsed)
		{
			this.pickaxeAnimator.IncrementCycled(elapsed, ZP.D(XQ.csv(11392)));
		}

		public void DisablePower()
		{
			// Returns early once the power is off, so repeated calls neither swap the textures
			// again nor repeat the layout.
			if (!this.powerActive)
			{
				return;
			}
			this.powerActive = XQ.C(11396) != 0;
			// The texture goes into N and O() follows, in the same way for both plus sprites.
			this.spriteGoldPlus.N = this.sharedElements.m_texCurrencyBarPics[XQ.C(11400)];
			this.spriteGoldPlus.O();
			this.spriteDiamondPlus.N = this.sharedElements.m_texCurrencyBarPics[XQ.C(11404)];
			this.spriteDiamondPlus.O();
			// Run again because the plus buttons' vertical offset depends on powerActive.
			this.Pseudo_UpdateMonoStuffWhenToggledVisible();
		}

		/// <summary>
		/// ref makes the call work on the field itself, so the state Tick changes stays in the
		/// panel's field. Each time Tick returns true, J gets a fresh float from
		/// UnityEngine.Random.Range between two XQ values. Between ticks, C follows InvValue and G
		/// is rebuilt from animator.C.
		/// </summary>
		protected void AnimatePowerSprite(ref QM animator, TB sprite, ZP elapsed)
		{
			if (animator.Tick(elapsed))
			{
				sprite.J = ZP.D(UnityEngine.Random.Range(XQ.csv(11408), XQ.csv(11412)));
			}
			sprite.C = animator.InvValue;
			sprite.G = ZP.E(ZP.D(XQ.C(11416)), animator.C);
		}

		/// <summary>
		/// While power is active, each sparkle runs on its own animator. Afterwards all four are
		/// given a fixed C value on every frame.
		/// </summary>
		public void AnimateAvatarPower(ZP elapsed)
		{
			if (this.powerActive)
			{
				this.AnimatePowerSprite(ref this.powerAnimator3, this.powerSprite3, elapsed);
				this.AnimatePowerSprite(ref this.powerAnimator4, this.powerSprite4, elapsed);
				this.AnimatePowerSprite(ref this.powerAnimator1, this.powerSprite1, elapsed);
				this.AnimatePowerSprite(ref this.powerAnimator2, this.powerSprite2, elapsed);
			}
			else
			{
				this.powerSprite1.C = ZP.D(XQ.csv(11420));
				this.powerSprite2.C = ZP.D(XQ.csv(11424));
				this.powerSprite3.C = ZP.D(XQ.csv(11428));
				this.powerSprite4.C = ZP.D(XQ.csv(11432));
			}
		}

		/// <summary>
		/// Counters update first, then sparkles, then the gold and diamond pulses, then the
		/// upgrades button. The star's plus button and the game-insight button get no animation
		/// here.
		/// </summary>
		public void Update(ZP elapsed)
		{
			this.UpdateElements(elapsed);
			this.AnimateAvatarPower(elapsed);
			this.AnimateButton(this.BtnGoldPlus, elapsed, this.goldPlusAnimator, ZP.D(XQ.csv(11436)), Global.Consts.Campaign.CurrencyBox.Buttons.MaxScale.Default);
			this.AnimateButton(this.BtnDiamondPlus, elapsed, this.diamondPlusAnimator, ZP.D(XQ.csv(11440)), Global.Consts.Campaign.CurrencyBox.Buttons.MaxScale.Default);
			// The scaler is first advanced with the real elapsed time and a zero position, and its
			// CurrentScale then sets the upgrades button's scale between a base value and
			// MaxScale.Upgrades. A second Update with an XQ time places the shine at the button
			// entity, with a size built from the entity's H and G.
			this.upgradesScaler.Update(elapsed, BQ.D(Vector2.zero), ZP.D(XQ.csv(11444)));
			this.BtnUpgrades.C((ZD.EStableState)XQ.C(11448)).E = EQ.Lerp(ZP.D(XQ.csv(11452)), Global.Consts.Campaign.CurrencyBox.Buttons.MaxScale.Upgrades, this.upgradesScaler.CurrentScale);
			this.upgradesScaler.Update(ZP.D(XQ.csv(11456)), this.BtnUpgrades.Entity.D, ZP.D(ZP.C(this.BtnUpgrades.Entity.H, this.BtnUpgrades.Entity.G), ZP.D(XQ.C(11460))));
		}

		/// <summary>
		/// Counts a displayed number from fromValue to toValue as its animator runs, with separate
		/// curves and durations for rising and falling totals.
		/// </summary>
		public sealed class CurrencyElement
		{
			protected string suffix;

			protected int fromValue;

			protected int toValue;

			protected QM animator;

			protected BQ position;

			protected WB text;

			public CurrencyElement(DC world, VO font, int layer, BQ position, int value, Color colour, string suffix)
			{
				this.text = world.Texts.C();
				this.text.N = font;
				this.text.E = layer + XQ.C(11820);
				this.text.F = colour;
				this.text.G = ZP.D(XQ.csv(11824));
				this.fromValue = value;
				this.toValue = value;
				// Starting with fromValue equal to toValue means Mathf.Lerp returns that value
				// whatever t is, so the first display is exactly the given value.
				this.animator = new QM(QM.MAX);
				this.suffix = suffix;
				this.position = position;
				// Lays the text out at once, so the counter is filled and positioned before any
				// frame runs.
				this.Update(ZP.D(XQ.csv(11828)), value);
			}

			public WB TextEntity
			{
				get
				{
					return this.text;
				}
				set
				{
					this.text = value;
				}
			}

			public int DisplayedValue()
			{
				// t is an XQ value minus InvValue raised to an exponent picked by direction: a
				// fall or no change (toValue not above fromValue) uses one exponent and a rise the
				// other.
				float t = XQ.csv(11796) - Mathf.Pow(this.animator.InvValue.ToFloat(), (this.toValue <= this.fromValue) ? XQ.csv(11804) : XQ.csv(11800));
				// Mathf.Lerp clamps t to 0..1, and RoundToInt rounds a half to even. From 100 to
				// 200, t of 0.5 shows 150, while t of 0.125 gives 112.5, which shows 112.
				int result = Mathf.RoundToInt(Mathf.Lerp(this.fromValue, this.toValue, t));
				return result;
			}

			public bool CheckAnimation()
			{
				return (this.animator.D() ? 1 : 0) == XQ.C(11808);
			}

			/// <summary>
			/// A new total restarts the count from the previous target, not from the number on
			/// screen. For example, a count from 100 to 200 that is showing 150 and then receives
			/// 300 sets fromValue to 200, so counting starts again from 200. A repeated total only
			/// advances the animator.
			/// </summary>
			protected void SetTarget(ZP elapsed, int value)
			{
				if (value != this.toValue)
				{
					this.fromValue = this.toValue;
					this.toValue = value;
					this.animator.C = QM.MIN;
				}
				// The duration is picked by direction, and the animator advances on every call.
				ZP duration = (this.toValue <= this.fromValue) ? Global.Consts.Campaign.CurrencyBox.ValueChangeDownAnimationDuration : Global.Consts.Campaign.CurrencyBox.ValueChangeUpAnimationDuration;
				this.animator.Increment(elapsed, duration);
			}

			/// <summary>Update under its letter (EndGame passes a whole animation's time to show the value at once).</summary>
			public void D(ZP elapsed, int value)
			{
				this.Update(elapsed, value);
			}

			public void Update(ZP elapsed, int value)
			{
				this.SetTarget(elapsed, value);
				// The text is rebuilt on every call from DisplayedValue and the suffix, formatted
				// by Global.Helper.GetSeparatedNumbers.
				this.text.N = Global.Helper.GetSeparatedNumbers(this.DisplayedValue().ToString() + this.suffix);
				// S() comes before positioning because the x below uses text.H and text.G, which
				// the new string may change.
				this.text.S();
				this.text.D = new BQ(ZP.F(this.position.x, ZP.C(ZP.D(this.text.H, ZP.D(XQ.C(11812))), this.text.G)), ZP.E(this.position.y, ZP.D(XQ.C(11816))));
			}
		}
	}
}
