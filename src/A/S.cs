/*
 * Scrollable text block: it extends R with a scroll bar placed beside the lines. The wrap width is
 * narrowed by a bar-dependent amount, lines are shifted in x by the bar's get_D and in y by
 * scrollBar.Value scaled by how far the content height exceeds Area.y, and each line's alpha fades
 * near the top and bottom edges of the area. Area changes reach the bar through OnAreaChanged.
 * SetPosition moves the bar and the text together and then reapplies alpha, because the fade
 * depends on where each line now sits.
 */
namespace A
{
	public sealed class S: R
	{
		private readonly EH scrollBar;

		public S(Game game, VO font, ZP fontScale, FastTexture barTexture, FastTexture thumbTexture, int sortOrder): base(game.World, font, fontScale, sortOrder, (EHorizontalAlignment)XQ.C(1884))
		{
			// The base constructor has already set FontScale and textScale, so ScaledSize is valid
			// when the bar is sized from it.
			scrollBar = new EH(game, barTexture, thumbTexture, ScaledSize, sortOrder + XQ.C(1888), ZP.D(XQ.C(1892)), ZP.D(XQ.C(1896)), ZP.D(XQ.C(1900)));
		}

		protected override BQ TextArea
		{
			get
			{
				BQ area = base.TextArea;
				// Only the width is reduced, by an amount from the bar's get_D, leaving room for
				// the bar; the height is kept.
				return new BQ(ZP.F(area.x, ZP.C(ZP.D(XQ.csv(1836)), scrollBar.get_D())), base.TextArea.y);
			}
		}

		protected override void OnAreaChanged()
		{
			scrollBar.set_E(Area.y);
		}

		protected override ZP GetLineAlpha(int index, ZP value)
		{
			// Fade length is derived from LineHeight, so the fade zone scales with the text size.
			ZP fadeLength = ZP.D(LineHeight, ZP.D(XQ.C(1840)));
			ZP lineY; ZP halfArea; ZP topEdge; ZP lineTop; ZP overTop; ZP topFade; ZP bottomEdge; ZP lineBottom; ZP overBottom; ZP bottomFade; ZP result;
			lineY = ZP.E(Position.y, GetLineY(index));
			BQ area = Area;
			halfArea = ZP.D(area.y, ZP.D(XQ.C(1844)));
			BQ position = Position;
			// The top edge is found from Position.y and half the area height, adjusted by part of
			// a line height.
			topEdge = ZP.E(ZP.F(position.y, halfArea), ZP.D(LineHeight, ZP.D(XQ.C(1848))));
			lineTop = ZP.F(lineY, ZP.D(LineHeight, ZP.D(XQ.C(1852))));
			overTop = ZP.F(topEdge, lineTop);
			// The overlap past the top edge divided by fadeLength is clamped before it lowers the
			// factor, so a line that is further out does not go past the full fade.
			topFade = ZP.F(ZP.D(XQ.C(1856)), EQ.Clamp01(ZP.D(overTop, fadeLength)));
			bottomEdge = ZP.E(Position.y, halfArea);
			lineBottom = ZP.E(lineTop, LineHeight);
			overBottom = ZP.F(lineBottom, bottomEdge);
			bottomFade = ZP.F(ZP.D(XQ.C(1860)), EQ.Clamp01(ZP.D(overBottom, fadeLength)));
			result = value;
			// The caller's alpha is combined with both edge factors, so a line near either edge is
			// faded.
			result = ZP.C(result, topFade);
			result = ZP.C(result, bottomFade);
			return result;
		}

		protected override ZP GetLineX(WB text)
		{
			return ZP.F(base.GetLineX(text), scrollBar.get_D());
		}

		protected override ZP GetLineY(int index)
		{
			ZP top, scrollOffset;
			BQ area = Area;
			top = ZP.E(ZP.D(ZP.D(area.y), ZP.D(XQ.C(1864))), LineHeight);
			// The scroll range comes from the content height (LineCount plus a constant, times
			// LineHeight) against Area.y, so Value moves the lines further as the text grows.
			scrollOffset = ZP.C(ZP.D(scrollBar.Value), ZP.F(ZP.F(ZP.C(ZP.D(LineCount + XQ.C(1868)), LineHeight), Area.y), ZP.D(LineHeight, ZP.D(XQ.C(1872)))));
			return ZP.E(ZP.E(top, ZP.C(ZP.D(index), LineHeight)), scrollOffset);
		}

		public void SetPosition(BQ value)
		{
			// The bar is placed from the new value, before it is assigned to Position.
			scrollBar.D(BQ.L(value, new BQ(ZP.D(ZP.F(Area.x, scrollBar.get_D()), ZP.D(XQ.C(1876))), ZP.D(XQ.C(1880)))));
			Position = value;
			// The Position setter relayouts only on change; this call relayouts even when the
			// value is the same.
			Layout();
			// Layout does not touch alpha, so the edge fades are recomputed after every move.
			RefreshAlpha();
		}

		private void RefreshAlpha()
		{
			SetAlpha(alpha);
		}
	}
}
