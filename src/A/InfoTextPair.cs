/*
 * Lays out two short texts on one line within a fixed-size area and tests points against that
 * area. The constructor fixes the area, widths and side colour. AssignInfo moves the area, sets
 * both strings, caps each width and places them. Contains checks a point against the same area.
 */
namespace A
{
	public sealed class InfoTextPair
	{
		public InfoTextPair(Game game, CommonElements elements, BQ centerPos, ZP width, ZP height, ZP spacing, int layer)
		{
			this.textSigned = game.World.Texts.C();
			this.textSigned.N = elements.FontSmall;
			this.textSigned.E = layer;
			this.textSigned.F = (((int)game.SharedState.Side != XQ.C(11840)) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMoney);
			this.textUnsigned = game.World.Texts.C();
			this.textUnsigned.N = elements.FontSmall;
			this.textUnsigned.E = layer;
			this.textUnsigned.F = (((int)game.SharedState.Side != XQ.C(11844)) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMoney);
			this.clickArea = new LB(centerPos, width, height);
			this.halfWidth = ZP.D(width, ZP.D(XQ.C(11848)));
			this.spaceWidth = ZP.C(width, spacing);
			// spaceWidth caps the first text's width, and spaceWidthForString caps the second's.
			this.spaceWidthForString = ZP.F(width, this.spaceWidth);
		}

		public ZP FontYOffset
		{
			get
			{
				return this.textSigned.C;
			}
			set
			{
				// The setter writes both texts so they stay level; the getter reads only
				// textSigned.
				this.textSigned.C = value;
				this.textUnsigned.C = value;
			}
		}

		public void AssignInfo(BQ centerPos, string aValue, string bValue)
		{
			this.clickArea.CenterPos = centerPos;
			this.textSigned.N = aValue;
			this.textSigned.S();
			// Assigning H after S() brings a string wider than its space down to the cap; narrower
			// strings keep their width.
			this.textSigned.H = EQ.Min(this.textSigned.H, this.spaceWidth);
			this.textUnsigned.N = bValue;
			this.textUnsigned.S();
			this.textUnsigned.H = EQ.Min(this.textUnsigned.H, this.spaceWidthForString);
			ZP y = ZP.F(this.textSigned.I, this.clickArea.Height);
			this.textSigned.D = BQ.L(centerPos, new BQ(ZP.F(ZP.F(ZP.D(this.textSigned.H, ZP.D(XQ.C(11832)))), this.halfWidth), y));
			this.textUnsigned.D = BQ.L(centerPos, new BQ(ZP.E(ZP.D(ZP.D(this.textUnsigned.H, ZP.D(XQ.C(11836)))), this.halfWidth), y));
		}

		public bool Contains(BQ pos)
		{
			return this.clickArea.C(ZP.C(pos.x), ZP.C(pos.y));
		}

		private readonly WB textSigned;

		private readonly WB textUnsigned;

		private readonly LB clickArea;

		private readonly ZP halfWidth;

		private readonly ZP spaceWidth;

		private readonly ZP spaceWidthForString;
	}
}
