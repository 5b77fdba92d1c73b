/*
 * Lays out a block of text as one pooled text object per line. SetText splits the string into
 * words, wraps them against the width of TextArea, trims the lines, takes text objects from
 * world.Texts and fills them, then Layout places each line at Position plus an offset from
 * GetLineX and GetLineY. Depth, colour and alpha are kept in fields, pushed to every current line
 * and copied onto lines created later. The virtual members TextArea, OnAreaChanged, GetLineX,
 * GetLineY and GetLineAlpha let a subclass change the wrap width, placement and fading. Layout,
 * SetAlpha, SetDepth, SetColour and the width queries walk lineTexts, so SetText runs before them.
 */
using System.Collections.Generic;

namespace A
{
	public partial class R
	{
		private readonly DC world;
		private readonly VO font;
		/// <summary>
		/// Set only in SetText by measuring a sample string; LineHeight is built from it, so line
		/// spacing depends on the font and not on the text shown.
		/// </summary>
		private ZP glyphHeight;
		private WB[] lineTexts;
		private readonly EHorizontalAlignment alignment;
		private ZP textScale = ZP.D(XQ.C(1820));
		protected ZP alpha = ZP.D(XQ.C(1824));
		private ZP depth;
		private UnityEngine.Color colour;
		private readonly int sortOrder;
		private ZP lineSpacing = ZP.D(XQ.C(1828));
		private BQ area;
		private BQ position;

		public R(DC world, VO font, ZP fontScale, int sortOrder, EHorizontalAlignment alignment = EHorizontalAlignment.Center)
		{
			this.world = world;
			this.font = font;
			FontScale = fontScale;
			this.alignment = alignment;
			this.sortOrder = sortOrder;
			// The constructor replaces the field initializer's value, so the initializer never
			// takes effect.
			textScale = ZP.D(XQ.csv(1832));
		}

		public int LineCount
		{
			get
			{
				return lineTexts == null ? XQ.C(1676) : lineTexts.Length;
			}
		}

		public ZP FontScale
		{
			get;
			private set;
		}

		public ZP TextScale
		{
			get
			{
				return textScale;
			}
			set
			{
				// Relayout happens only when ZP.D holds for the old and new value, so writing the
				// same scale costs nothing.
				if (ZP.D(textScale, value))
				{
					textScale = value;
					Layout();
				}
			}
		}

		protected ZP ScaledSize
		{
			get
			{
				// This is also the scale applied to every line in Layout.
				return ZP.C(textScale, FontScale);
			}
		}

		public ZP LineSpacing
		{
			get
			{
				return lineSpacing;
			}
			set
			{
				// No Layout here; a new spacing shows only after the next Layout, for example from
				// SetText or a Position change.
				lineSpacing = value;
			}
		}

		public BQ Area
		{
			get
			{
				return area;
			}
			private set
			{
				area = value;
				// The hook runs on every assignment, before SetText wraps, so a subclass can
				// update anything TextArea reads.
				OnAreaChanged();
			}
		}

		protected virtual BQ TextArea
		{
			get
			{
				return Area;
			}
		}

		public BQ Position
		{
			get
			{
				return position;
			}
			set
			{
				// Assignment and Layout are skipped unless ZP.D holds for x or for y, so a change
				// on either axis relayouts.
				if (!ZP.D(position.x, value.x) && !ZP.D(position.y, value.y))
					return;
				position = value;
				Layout();
			}
		}

		protected ZP LineHeight
		{
			get
			{
				return ZP.C(ZP.C(ZP.C(glyphHeight, ScaledSize), LineSpacing), Stage.FixNoStretch);
			}
		}

		protected virtual void OnAreaChanged()
		{
		}

		public void SetText(string text)
		{
			// Re-wraps the new string with the current Position and Area.
			SetText(Position, Area, text);
		}

		public void SetText(BQ position, BQ area, string text)
		{
			Area = area;
			// The field is written directly, bypassing the Position setter, because Layout runs
			// once at the end after all lines are filled.
			this.position = position;
			// The old lines go back to the pool before new ones are taken, so lines are not leaked
			// on repeated calls.
			ReleaseTexts();
			// Wrapping uses TextArea, not Area, so a subclass can reserve width, as for a scroll
			// bar.
			List<string> lines = SplitTrimmedLines(text, font, TextArea.x);
			lineTexts = CreateLineTexts(lines.Count, sortOrder);
			ZP width;
			font.C(out width, out glyphHeight, WQ.C(6349));
			int i = XQ.C(1680);
			while (i < lines.Count)
			{
				lineTexts[i].Text = lines[i];
				lineTexts[i].S();
				i += XQ.C(1684);
			}
			Layout();
		}

		private WB[] CreateLineTexts(int count, int order)
		{
			WB[] texts = new WB[count];
			int i = XQ.C(1688);
			while (i < count)
			{
				texts[i] = world.Texts.C();
				texts[i].Font = font;
				texts[i].set_E(order);
				texts[i].set_F(colour);
				// Sort order is set twice; the second call uses the field, so the order argument
				// is overwritten.
				texts[i].set_E(sortOrder);
				texts[i].Rotation = depth;
				texts[i].set_C(alpha);
				texts[i].Text = string.Empty;
				// Scale is set from the same product as ScaledSize; Layout sets it again
				// afterwards.
				texts[i].set_G(ZP.C(textScale, FontScale));
				i += XQ.C(1692);
			}
			return texts;
		}

		public void ReleaseTexts()
		{
			// Before the first SetText there are no lines to return.
			if (lineTexts == null)
				return;
			WB[] texts = lineTexts;
			int i = XQ.C(1696);
			// The array is emptied after release, so a later call returns nothing to the pool
			// again.
			while (i < texts.Length)
			{
				WB text = texts[i];
				world.Texts.C(text);
				i += XQ.C(1700);
			}
			lineTexts = new WB[0];
		}

		public void SetDepth(ZP value)
		{
			depth = value;
			WB[] texts = lineTexts;
			int i = XQ.C(1704);
			while (i < texts.Length)
			{
				WB text = texts[i];
				text.Rotation = value;
				i += XQ.C(1708);
			}
		}

		protected void Layout()
		{
			int i = XQ.C(1712);
			while (i < lineTexts.Length)
			{
				WB text = lineTexts[i];
				ZP x = GetLineX(text);
				ZP y = GetLineY(i);
				BQ offset = new BQ(x, y);
				// Each line is placed relative to Position, so moving Position moves the whole
				// block.
				text.set_D(BQ.L(Position, offset));
				// Reapplying ScaledSize here is what makes a TextScale change reach lines already
				// on screen.
				text.set_G(ScaledSize);
				i += XQ.C(1716);
			}
		}

		protected virtual ZP GetLineX(WB text)
		{
			switch (alignment)
			{
			case EHorizontalAlignment.Left:
				// Left and Right derive the offset from the line's own width and scale; Center
				// uses a fixed offset that does not depend on the line.
				return ZP.C(text.get_H(), ZP.D(text.Scale, ZP.D(XQ.C(1724))));
			case EHorizontalAlignment.Right:
				return ZP.C(text.get_H(), ZP.D(text.Scale, ZP.D(XQ.C(1728))));
			default:
				return ZP.D(XQ.C(1732));
			}
		}

		protected virtual ZP GetLineY(int index)
		{
			// The offset depends on the index relative to the number of lines, so offsets of all
			// lines shift when LineCount changes.
			return ZP.C(ZP.D(index - (lineTexts.Length - XQ.C(1736)) * XQ.csv(1740)), LineHeight);
		}

		public void SetAlpha(ZP value)
		{
			alpha = value;
			int i = XQ.C(1744);
			while (i < lineTexts.Length)
			{
				// Each line goes through GetLineAlpha, so a subclass can fade lines by index
				// without changing the stored alpha.
				lineTexts[i].set_C(GetLineAlpha(i, value));
				i += XQ.C(1748);
			}
		}

		protected virtual ZP GetLineAlpha(int index, ZP value)
		{
			return value;
		}

		public void SetColour(UnityEngine.Color value)
		{
			colour = value;
			WB[] texts = lineTexts;
			int i = XQ.C(1752);
			while (i < texts.Length)
			{
				WB text = texts[i];
				text.set_F(value);
				i += XQ.C(1756);
			}
		}

		public ZP GetMaxWidth()
		{
			ZP max = ZP.D(XQ.C(1760));
			WB[] texts = lineTexts;
			int i = XQ.C(1764);
			while (i < texts.Length)
			{
				WB text = texts[i];
				// Uses the raw width from get_H, ignoring each line's scale; GetMaxScaledWidth
				// combines it with Scale.
				max = EQ.Max(max, text.get_H());
				i += XQ.C(1768);
			}
			return max;
		}

		public ZP GetMaxScaledWidth()
		{
			ZP max = ZP.D(XQ.C(1772));
			WB[] texts = lineTexts;
			int i = XQ.C(1776);
			while (i < texts.Length)
			{
				WB text = texts[i];
				max = EQ.Max(max, ZP.C(text.get_H(), text.Scale));
				i += XQ.C(1780);
			}
			return max;
		}

		public int CountLines(string text, VO measureFont, ZP maxWidth)
		{
			// Counts the untrimmed split with the given font, which may differ from the font this
			// object draws with.
			return SplitLines(text, measureFont, maxWidth).Count;
		}

		private List<string> SplitTrimmedLines(string text, VO measureFont, ZP maxWidth)
		{
			List<string> lines = SplitLines(text, measureFont, maxWidth);
			Global.Helper.TrimAll(lines);
			return lines;
		}

		private List<string> SplitLines(string text, VO measureFont, ZP maxWidth)
		{
			List<string> lines = new List<string>();
			// The list starts with one empty line so the first kept word has a line to join.
			lines.Add(string.Empty);
			ZP lineWidth = ZP.D(XQ.C(1784));
			string[] words = System.Text.RegularExpressions.Regex.Split(text, WQ.C(6358));
			bool newLine = XQ.C(1788) != 0;
			int i = XQ.C(1792);
			while (i < words.Length)
			{
				ZP wordWidth;
				ZP wordHeight;
				measureFont.C(out wordWidth, out wordHeight, words[i]);
				// Measured width is combined with FontScale and Stage.FixNoStretch so it is
				// compared with maxWidth in the same units.
				wordWidth = ZP.C(wordWidth, ZP.C(FontScale, Stage.FixNoStretch));
				// A word equal to this marker is treated as a forced break: it triggers the wrap
				// branch and is never appended.
				bool isBreak = words[i] == WQ.C(6365);
				if (ZP.H(ZP.E(lineWidth, wordWidth), maxWidth) || isBreak)
				{
					// Overflow or a break only raises the newLine flag and resets lineWidth; the
					// new list entry is created later, when the next word is kept.
					newLine = XQ.C(1796) != 0;
					lineWidth = ZP.D(XQ.C(1800));
				}
				// Whether a word equal to WQ.C(3239) is kept depends on the ZP.D test on
				// lineWidth, so such a word can be dropped at some line positions.
				if (!isBreak && (ZP.D(lineWidth, ZP.D(XQ.C(1804))) || words[i] != WQ.C(3239)))
				{
					if (newLine)
					{
						lines.Add(string.Empty);
						newLine = XQ.C(1808) != 0;
					}
					int last = lines.Count - XQ.C(1812);
					lines[last] = string.Concat(lines[last], words[i]);
					lineWidth = ZP.E(lineWidth, wordWidth);
				}
				i += XQ.C(1816);
			}
			return lines;
		}
	}
}
