/*
 * Animates one letter as its own text sprite using three QM timers. Until C() is called, C(ZP)
 * advances fadeIn and jump: alpha follows fadeIn scaled by the colour's alpha, and a bottom and
 * top edge swing around baseY to set the sprite's height and y. After C() only fadeOut advances,
 * and alpha falls from the value captured at that moment.
 */
using UnityEngine;

namespace A
{
	/*
	 * A single animated letter of a story text
	 */
	public sealed class UE
	{
		private readonly QM fadeIn;

		private readonly QM jump;

		private ZP height;

		private ZP baseY;

		private bool fadingOut;

		private readonly QM fadeOut;

		private ZP alphaAtFadeOut;

		private readonly ZP maxAlpha;

		private WB sprite;

		public UE(DC world, BQ position, string letter, VO font, UnityEngine.Color colour, ZP scale, ZP widthScale, int depth)
		{
			fadeIn = new QM();
			jump = new QM();
			fadeOut = new QM();
			Sprite = world.Texts.C();
			Sprite.Font = font;
			Sprite.Text = letter;
			Sprite.R();
			height = Sprite.get_I();
			Sprite.set_F(colour);
			Sprite.set_E(depth);
			Sprite.set_D(position);
			Sprite.set_G(scale);
			WB wb = Sprite;
			wb.set_H(ZP.C(wb.get_H(), widthScale));
			// baseY comes from the start position and the measured height, and both jump edges are
			// computed from it.
			baseY = ZP.E(position.y, ZP.D(height, ZP.D(XQ.C(12488))));
			// The colour's own alpha caps the letter, so a translucent colour never becomes
			// opaque.
			this.maxAlpha = ZP.D(colour.a);
		}

		public WB Sprite
		{
			get
			{
				return sprite;
			}
			set
			{
				sprite = value;
			}
		}

		public void C()
		{
			fadingOut = XQ.C(12452) != 0;
			Sprite.set_I(height);
			Sprite.set_D(new BQ(Sprite.get_D().x, ZP.F(baseY, ZP.D(height, ZP.D(XQ.C(12456))))));
			Sprite.set_E(Sprite.Depth - XQ.C(12460));
			// Captured so the fade-out starts from the alpha reached so far, not from full alpha.
			alphaAtFadeOut = Sprite.Alpha;
		}

		public void C(ZP elapsed)
		{
			if (this.fadingOut)
			{
				fadeOut.Increment(elapsed, Global.Consts.Story.Letters.FadeOutDelay.Default);
				Sprite.set_C(ZP.C(ZP.C(alphaAtFadeOut, ZP.F(ZP.D(XQ.csv(12464)), fadeOut.C)), this.maxAlpha));
			}
			else
			{
				fadeIn.Increment(elapsed, Global.Consts.Story.Letters.FadeInDelay.Default);
				jump.Increment(elapsed, Global.Consts.Story.Letters.JumpDelay.Default);
				Sprite.set_C(ZP.C(fadeIn.C, this.maxAlpha));
				ZP jumpTime = ZP.C(jump.C, jump.C);
				ZP bottomMult = Global.Consts.Story.Letters.BottomJumpMult.Default;
				ZP topMult = Global.Consts.Story.Letters.TopJumpMult.Default;
				ZP bottom = ZP.F(baseY, ZP.C(ZP.C(ZP.C(height, bottomMult), EQ.Abs(EQ.Sin(ZP.C(ZP.C(jumpTime, ZP.D(XQ.C(12468))), EQ.PI)))), ZP.F(ZP.D(XQ.csv(12472)), jumpTime)));
				ZP top = ZP.E(ZP.F(baseY, height), ZP.C(ZP.C(ZP.C(topMult, height), EQ.Cos(ZP.C(ZP.C(jumpTime, ZP.D(XQ.C(12476))), EQ.PI))), ZP.F(ZP.D(XQ.csv(12480)), jumpTime)));
				Sprite.set_I(ZP.F(bottom, top));
				Sprite.set_D(new BQ(Sprite.get_D().x, ZP.D(ZP.E(bottom, top), ZP.D(XQ.C(12484)))));
			}
		}
	}
}
