/*
 * Shows a helper message in a box whose alpha and scale ramp in and out. SetInfos plays the appear
 * sound, sets the text and position, sizes the box from the message and marks it visible, and Hide
 * clears Visible. Update, driven by the caller's elapsed time, moves animator up while Visible and
 * down otherwise. AnimateSpecialTalkBox then turns animator.C into alpha and scale for the
 * background sprite and Message.
 */
using UnityEngine;

namespace A
{
	public sealed partial class HelperTalkBox
	{
		public HelperTalkBox(Stage world, FastTexture texture, AudioClip soundAppear, VO font, int layer)
		{
			this.animator = new QM();
			this.Visible = XQ.C(11924) != 0;
			this.world = world;
			this.soundAppear = soundAppear;
			this.SpriteBackground = world.Game.World.Sprites.C();
			this.SpriteBackground.N = texture;
			this.SpriteBackground.E = layer + XQ.C(11928);
			this.SpriteBackground.C = ZP.D(XQ.csv(11932));
			// Message's area is built from XQ sizes adjusted by Stage.FixX and Stage.FixY; it
			// starts empty at the origin until SetInfos fills it.
			BQ size = new BQ(ZP.C(ZP.D(XQ.C(11936)), Stage.FixX), ZP.C(ZP.D(XQ.C(11940)), Stage.FixY));
			this.Message = new R(world.Game.World, font, ZP.D(XQ.csv(11944)), layer + XQ.C(11948), (EHorizontalAlignment)XQ.C(11952));
			this.Message.I(BQ.D(Vector2.zero), size, string.Empty);
			// A side not matching the XQ value gets the Chaos colour; the matching side gets the
			// Order colour.
			this.Message.H(((int)world.Game.SharedState.Side != XQ.C(11956)) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMenuInfoTextColour);
			this.Message.J = ZP.D(XQ.csv(11960));
			this.Message.K(ZP.D(XQ.csv(11964)));
		}

		public TB SpriteBackground { get; private set; }

		public R Message { get; private set; }

		public bool Visible { get; set; }

		public void SetPosition(BQ centerPos)
		{
			this.SpriteBackground.D = centerPos;
			this.Message.I = centerPos;
		}

		public void SetInfos(BQ centerPos, string text)
		{
			// The sound plays on every call, even when the box is already showing.
			this.world.Game.SoundPlayer.PlayOneShot(this.soundAppear);
			this.Message.H(text);
			this.SetPosition(centerPos);
			this.UpdateSpecialTalkBoxSize();
			this.Visible = XQ.C(11876) != 0;
		}

		protected ZP CalculateBoxWidth()
		{
			this.Message.H = ZP.D(XQ.C(11880));
			this.Message.H = this.Message.H;
			ZP zp = this.Message.M();
			zp = ZP.E(zp, ZP.C(ZP.D(XQ.C(11884)), Stage.FixNoStretch));
			return zp;
		}

		protected void UpdateSpecialTalkBoxSize()
		{
			// Width must be computed first: CalculateBoxWidth resets Message.H, and the height
			// formula below reads that reset value, not the animated one AnimateSpecialTalkBox
			// writes on each update.
			this.SpriteBackground.H = this.CalculateBoxWidth();
			this.SpriteBackground.I = (((int)this.world.Game.SharedState.Side != XQ.C(11888)) ? ZP.C(ZP.D(XQ.C(11900) + XQ.C(11904) * this.Message.H), Stage.FixNoStretch) : ZP.C(ZP.D(XQ.C(11892) + XQ.C(11896) * this.Message.H), Stage.FixNoStretch));
		}

		public void Hide()
		{
			this.Visible = XQ.C(11908) != 0;
		}

		protected void AnimateSpecialTalkBox()
		{
			ZP value = this.animator.C;
			// Below the ZP.H check against an XQ value, the box is held at fixed C values. Above
			// it, alpha and scale follow animator.C.
			if (ZP.H(value, ZP.D(XQ.csv(11912))))
			{
				ZP scale = this.IncreaseThenInvoke(value);
				this.SpriteBackground.C = scale;
				this.Message.K(scale);
				ZP value2 = ZP.C(this.IncreaseThenDecrease(value), Global.Consts.UI.Helper.Scale.BoxFinal);
				this.SpriteBackground.G = value2;
				this.Message.H = value2;
			}
			else
			{
				this.SpriteBackground.C = ZP.D(XQ.csv(11916));
				this.Message.K(ZP.D(XQ.csv(11920)));
			}
		}

		protected ZP IncreaseThenDecrease(ZP value)
		{
			// The scale runs from LinearMin to LinearMax by value, plus a sine term of value with
			// itself and PI scaled by SinMult.
			ZP linear = EQ.Lerp(Global.Consts.UI.Helper.Scale.LinearMin, Global.Consts.UI.Helper.Scale.LinearMax, value);
			ZP wave = ZP.C(EQ.Sin(ZP.C(ZP.C(value, value), EQ.PI)), Global.Consts.UI.Helper.Scale.SinMult);
			return ZP.E(linear, wave);
		}

		protected ZP IncreaseThenInvoke(ZP value)
		{
			ZP alpha = EQ.Lerp(Global.Consts.UI.Helper.Alpha.LinearMin, Global.Consts.UI.Helper.Alpha.LinearMax, value);
			return ZP.C(alpha, alpha);
		}

		public void Update(ZP cardGameMillisecondsPassed)
		{
			// Visible only sets the direction, and the animator ramps over AnimationDuration, so
			// Hide takes effect over the following updates rather than at once.
			if (this.Visible)
			{
				this.animator.Increment(cardGameMillisecondsPassed, Global.Consts.UI.Helper.AnimationDuration);
			}
			else
			{
				this.animator.Decrement(cardGameMillisecondsPassed, Global.Consts.UI.Helper.AnimationDuration);
			}
			this.AnimateSpecialTalkBox();
		}

		private readonly Stage world;

		private readonly AudioClip soundAppear;

		private readonly QM animator;
	}
}
