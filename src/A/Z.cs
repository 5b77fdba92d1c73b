/*
 * Builds a wrapped text box of pooled line objects inside a rectangle. Build sizes the line array
 * with the static CountLines, computes a margin from the side and size, and moves a cursor word by
 * word, wrapping when the cursor passes bounds.x and recording each line's running vertical offset
 * in lineOffsets. SetScale later uses margin and lineOffsets to move the lines for a new scale.
 * The other setters push sort order, depth and alpha to every line; all of them need lineTexts,
 * which only Build creates. Release returns the lines to world.Texts but keeps the array.
 */
using System.Collections.Generic;

using UnityEngine;

namespace A
{
	public sealed class Z
	{
		protected WB[] lineTexts;
		protected int currentLine;
		protected int lineCount;
		protected List<ZP> lineOffsets;
		protected ZP lineHeight;
		protected BQ margin = BQ.zero;
		protected DC world;
		protected BQ cursor;
		protected BQ bounds;
		protected VO font;

		public Z(DC world, VO font)
		{
			this.world = world;
			this.font = font;
		}

		public int CurrentLine
		{
			get
			{
				return currentLine;
			}
			set
			{
				currentLine = value;
			}
		}

		public void Build(Vector2 position, Vector2 size, string text, ESide side)
		{
			// The array size is fixed here from CountLines, which measures with its own scale
			// constant and has no last-line limit.
			lineCount = CountLines(text, font, ZP.D(size.x));
			currentLine = XQ.C(2016);
			lineTexts = new WB[lineCount];
			int i;
			i = XQ.C(2020);
			while (i < lineCount)
			{
				lineTexts[i] = world.Texts.C();
				lineTexts[i].Font = font;
				lineTexts[i].Text = string.Empty;
				i += XQ.C(2024);
			}
			lineOffsets = new List<ZP>();
			lineOffsets.Add(ZP.D(XQ.C(2028)));
			// Vertical margin depends on the side and on the line count, so taller text starts at
			// a different height.
			ZP top = (int)side != XQ.C(2032) ? ZP.C(ZP.D(XQ.C(2040) - XQ.C(2044) * lineCount), Stage.FixNoStretch) : ZP.C(ZP.D(XQ.C(2036) - lineCount), Stage.FixNoStretch);
			margin = new BQ(ZP.F(ZP.C(ZP.D(XQ.C(2048)), Stage.FixNoStretch), ZP.D(size.x / XQ.csv(2052))), ZP.F(top, ZP.D(size.y / XQ.csv(2056))));
			string[] words = System.Text.RegularExpressions.Regex.Split(text, WQ.C(6358));
			cursor = BQ.L(BQ.D(position), margin);
			bounds = BQ.L(BQ.D(position + size), margin);
			i = XQ.C(2060);
			while (i < words.Length)
			{
				// This reset is overwritten by the font measurement on the next line; each wrap
				// uses the height of the word that caused it.
				lineHeight = ZP.D(XQ.C(2064));
				ZP wordWidth;
				font.C(out wordWidth, out lineHeight, words[i]);
				wordWidth = ZP.C(wordWidth, ZP.C(ZP.D(XQ.csv(2068)), Stage.FixNoStretch));
				lineHeight = ZP.C(lineHeight, ZP.C(ZP.D(XQ.csv(2072)), Stage.FixNoStretch));
				// Wrapping stops once currentLine reaches the last index allowed by this bound, so
				// currentLine never runs past the array.
				if (ZP.H(ZP.E(cursor.x, wordWidth), bounds.x) && currentLine < lineCount - XQ.C(2076))
				{
					cursor.x = ZP.E(ZP.D(position.x), margin.x);
					currentLine += XQ.C(2080);
					cursor.y = ZP.E(cursor.y, lineHeight);
					// Each offset adds the current height to the previous one, giving the running
					// offset of each new line.
					lineOffsets.Add(ZP.E(lineHeight, lineOffsets[lineOffsets.Count - XQ.C(2084)]));
				}
				if (ZP.E(ZP.E(cursor.x, wordWidth), bounds.x))
				{
					// Every appended word resets the line to the left margin at the cursor's y and
					// sets it black.
					lineTexts[currentLine].set_D(new BQ(ZP.E(ZP.D(position.x), margin.x), cursor.y));
					WB line = lineTexts[currentLine];
					line.Text = line.N + words[i];
					lineTexts[currentLine].S();
					lineTexts[currentLine].V();
					lineTexts[currentLine].set_F(UnityEngine.Color.black);
					cursor.x = ZP.E(cursor.x, wordWidth);
				}
				i += XQ.C(2088);
			}
		}

		public void Release()
		{
			if (lineTexts != null)
			{
				WB[] texts = lineTexts;
				int i = XQ.C(2092);
				while (i < texts.Length)
				{
					WB line = texts[i];
					world.Texts.C(line);
					i += XQ.C(2096);
				}
			}
		}

		public void SetSortOrder(int order)
		{
			WB[] texts = lineTexts;
			int i = XQ.C(2100);
			while (i < texts.Length)
			{
				WB line = texts[i];
				line.set_E(order);
				i += XQ.C(2104);
			}
		}

		public void SetDepth(ZP value)
		{
			WB[] texts = lineTexts;
			int i = XQ.C(2108);
			while (i < texts.Length)
			{
				WB line = texts[i];
				line.Rotation = value;
				i += XQ.C(2112);
			}
		}

		public void SetScale(ZP value)
		{
			int i = XQ.C(2116);
			while (i < lineTexts.Length)
			{
				lineTexts[i].set_D(BQ.L(BQ.K(lineTexts[i].get_D(), BQ.J(margin, lineTexts[i].Scale)), BQ.J(margin, value)));
				// Removes the y offset at the line's old Scale and adds it at the new value; Scale
				// is read before set_G below, so this order matters.
				lineTexts[i].set_D(new BQ(lineTexts[i].get_D().x, ZP.E(ZP.F(lineTexts[i].get_D().y, ZP.C(lineOffsets[i], lineTexts[i].Scale)), ZP.C(lineOffsets[i], value))));
				// lineHeight is rescaled once per line, so with several lines it changes more than
				// once per call.
				lineHeight = ZP.C(lineHeight, value);
				lineTexts[i].set_G(value);
				i += XQ.C(2120);
			}
		}

		public void SetAlpha(ZP value)
		{
			WB[] texts = lineTexts;
			int i = XQ.C(2124);
			while (i < texts.Length)
			{
				WB line = texts[i];
				line.set_C(value);
				i += XQ.C(2128);
			}
		}

		public static int CountLines(string text, VO font, ZP maxWidth)
		{
			string[] words = System.Text.RegularExpressions.Regex.Split(text, WQ.C(6358));
			ZP lineWidth = ZP.D(XQ.C(2132));
			int count = XQ.C(2136);
			for (int i = XQ.C(2140); i < words.Length; i += XQ.C(2156))
			{
				ZP wordWidth, wordHeight;
				font.C(out wordWidth, out wordHeight, words[i]);
				wordWidth = ZP.C(wordWidth, ZP.C(ZP.D(XQ.csv(2144)), Stage.FixNoStretch));
				if (ZP.H(ZP.E(lineWidth, wordWidth), maxWidth))
				{
					lineWidth = ZP.D(XQ.C(2148));
					count += XQ.C(2152);
				}
				lineWidth = ZP.E(lineWidth, wordWidth);
			}
			// Once count passes XQ.C(2160), a fixed value is returned instead of the adjusted
			// count.
			return count <= XQ.C(2160) ? count + XQ.C(2168) : XQ.C(2164);
		}
	}
}
