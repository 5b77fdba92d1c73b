/*
 * Types a story text letter by letter, with every letter a UE. D(string, BQ, ZP) starts a new
 * text: letters from two texts back are removed from world.Texts, the previous text's letters
 * start fading out and become letters, and nextLetters starts empty for the new text. D(ZP)
 * updates both lists, adds elapsed time to spawnTimer, and spawns as many letters as that time
 * allows, moving a cursor by glyph advances and going to a new row at line breaks. Per-character
 * delays from C(string) set the rhythm, and the text stops spawning once rows exceed RowsMax.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace A
{
	public sealed class VE
	{
		protected DC world;

		protected VO font;

		protected int depth;

		protected ZP spawnTimer;

		protected string currentText;

		protected int index;

		protected List<UE> letters;

		protected List<UE> nextLetters;

		protected ZP scale;

		protected BQ origin;

		protected BQ cursor;

		protected ZP spacing;

		protected int row;

		protected bool useInitialDelay;

		protected ZP lineHeight;

		protected UnityEngine.Color colour;

		protected ZP initialDelay;

		public ZP InitialDelay
		{
			get
			{
				return this.initialDelay;
			}
			set
			{
				this.initialDelay = value;
			}
		}

		public VE(DC world, VO font, ZP lineHeight, UnityEngine.Color colour, ZP scale, int depth)
		{
			currentText = string.Empty;
			letters = new List<UE>(XQ.C(12624));
			nextLetters = new List<UE>(XQ.C(12628));
			this.scale = ZP.D(XQ.csv(12632));
			spacing = ZP.D(XQ.C(12636));
			useInitialDelay = XQ.C(12640) != 0;
			initialDelay = Global.Consts.Story.Letters.SpawnDelay.InitialDelay;
			this.world = world;
			this.font = font;
			this.lineHeight = lineHeight;
			this.colour = colour;
			this.scale = scale;
			this.depth = depth;
		}

		public void C(string text, BQ center, ZP spacing)
		{
			ZP width;
			ZP height;
			this.font.C(out width, out height, text);
			// Width is scaled by scale, Stage.FixX and spacing, matching how D(ZP) advances the
			// cursor, so the centred block lines up with the letters it spawns.
			width = ZP.C(width, ZP.C(ZP.C(this.scale, Stage.FixX), spacing));
			height = ZP.C(height, ZP.C(this.scale, Stage.FixY));
			D(text, new BQ(ZP.F(center.x, ZP.D(width, ZP.D(XQ.C(12492)))), ZP.F(center.y, ZP.D(height, ZP.D(XQ.C(12496))))), spacing);
		}

		/*
		 * Starts showing a new text at the given position
		 */
		public void D(string text, BQ position, ZP spacing)
		{
			this.currentText = text;
			this.index = XQ.C(12500);
			// The initial delay applies only to the first text, since the flag is reset on the
			// next line.
			this.spawnTimer = (!useInitialDelay) ? ZP.D(XQ.csv(12504)) : ZP.D(this.initialDelay);
			this.useInitialDelay = XQ.C(12508) != 0;
			this.row = XQ.C(12512);
			this.origin = position;
			this.cursor = position;
			this.spacing = spacing; // Offset for PosX
			// Letters of the text before the previous one are destroyed here; the previous text's
			// letters are kept so they can fade out.
			System.Collections.Generic.List<UE>.Enumerator enumerator = this.letters.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					UE current = enumerator.Current;
					this.world.Texts.C(current.Sprite);
				}
			}
			finally
			{
				enumerator.Dispose();
			}
			this.letters.Clear();
			System.Collections.Generic.List<UE>.Enumerator enumerator2 = this.nextLetters.GetEnumerator();
			try
			{
				while (enumerator2.MoveNext())
				{
					UE current2 = enumerator2.Current;
					current2.C();
				}
			}
			finally
			{
				enumerator2.Dispose();
			}
			// After this swap at most two texts exist: the fading previous one in letters and the
			// new one that fills nextLetters.
			this.letters = this.nextLetters;
			this.nextLetters = new List<UE>(XQ.C(12516));
		}

		/*
		 * True while letters are left to show
		 */
		public bool C()
		{
			// For an empty text this is false at once, so D(ZP) spawns nothing.
			return index < currentText.Length;
		}

		/*
		 * Returns the word that starts at the given index
		 */
		protected string C(string source, int start)
		{
			// Scans forward from start. The character equal to XQ.C(12528) ends the word, and is
			// returned alone if it comes first. A character outside the listed ranges sets
			// pastWord; a character inside them ends the scan once pastWord is set. If start is
			// already at the last character, the initial length is used unchanged.
			int length = XQ.C(12520);
			bool pastWord = (byte)XQ.C(12524) != 0;
			if (start + length < source.Length)
			{
				while (start + length < source.Length)
				{
					char c = source[start + length];
					if (c == XQ.C(12528))
					{
						if (length == 0)
						{
							length += XQ.C(12532);
						}
						break;
					}
					if ((c >= XQ.C(12536) && c <= XQ.C(12540)) || (c >= XQ.C(12544) && c <= XQ.C(12548)) || (c >= XQ.C(12552) && c <= XQ.C(12556)) || c == XQ.C(12560) || c == XQ.C(12564) || c == XQ.C(12568) || c == XQ.C(12572))
					{
						if (pastWord)
						{
							break;
						}
					}
					else
					{
						pastWord = (byte)XQ.C(12576) != 0;
					}
					length += XQ.C(12580);
				}
			}
			return source.Substring(start, length);
		}

		/// <summary>
		/// The space test runs before the comma and sentence-mark tests; any other character gets
		/// the default delay.
		/// </summary>
		protected ZP C(string letter)
		{
			if (letter == WQ.C(3239))
			{
				return Global.Consts.Story.Letters.SpawnDelay.Space;
			}
			if (letter == WQ.C(7830))
			{
				return Global.Consts.Story.Letters.SpawnDelay.Comma;
			}
			if (WQ.C(7833).Contains(letter))
			{
				return Global.Consts.Story.Letters.SpawnDelay.Sentence;
			}
			return Global.Consts.Story.Letters.SpawnDelay.Default;
		}

		public void cul()
		{
			// Runs one D(ZP) update with a constant elapsed value.
			D(ZP.D(XQ.csv(12584)));
		}

		protected bool D()
		{
			// A line break returns the cursor to the origin's x and moves y by lineHeight.
			this.cursor = new BQ(this.origin.x, ZP.E(this.cursor.y, this.lineHeight));
			this.row += XQ.C(12588);
			bool result;
			if (this.row > Global.Consts.Story.TextWindow.RowsMax.Default)
			{
				// Past RowsMax, index jumps to the end so C() turns false and nothing more spawns;
				// the false result tells the caller to stop its loop.
				this.index = this.currentText.Length;
				result = XQ.C(12592) != 0;
			}
			else
			{
				result = XQ.C(12596) != 0;
			}
			return result;
		}

		public void D(ZP elapsed)
		{
			System.Collections.Generic.List<UE>.Enumerator enumerator = this.letters.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					UE current = enumerator.Current;
					current.C(elapsed);
				}
			}
			finally
			{
				enumerator.Dispose();
			}
			System.Collections.Generic.List<UE>.Enumerator enumerator2 = this.nextLetters.GetEnumerator();
			try
			{
				while (enumerator2.MoveNext())
				{
					UE current2 = enumerator2.Current;
					current2.C(elapsed);
				}
			}
			finally
			{
				enumerator2.Dispose();
			}
			if (C())
			{
				// Time is added only while letters remain.
				spawnTimer = ZP.E(spawnTimer, elapsed);
			}
			// Several letters can spawn in one frame when a long frame adds enough time, so typing
			// keeps pace regardless of frame rate.
			while (C() && ZP.F(spawnTimer, Global.Consts.Story.Letters.SpawnDelay.Default))
			{
				string letter = this.currentText[this.index].ToString();
				this.spawnTimer = ZP.F(this.spawnTimer, Global.Consts.Story.Letters.SpawnDelay.Default);
				if (letter == WQ.C(3239))
				{
					// A space moves the cursor by the advance of a fixed glyph, scaled like other
					// letters, without creating a sprite.
					this.cursor = new BQ(ZP.E(this.cursor.x, ZP.C(ZP.C(ZP.C(ZP.D(this.font.Chars[XQ.C(12600)].G), this.spacing), this.scale), Stage.FixX)), this.cursor.y);
				}
				else if (letter == WQ.C(7846))
				{
					if (!this.D())
					{
						break;
					}
				}
				else
				{
					string word = this.C(this.currentText, this.index);
					ZP wordWidth;
					ZP wordHeight;
					this.font.C(out wordWidth, out wordHeight, word);
					ZP letterWidth;
					ZP letterHeight;
					this.font.C(out letterWidth, out letterHeight, letter);
					letterWidth = ZP.C(letterWidth, ZP.C(ZP.C(this.scale, this.spacing), Stage.FixX));
					// The letter is placed from the cursor, offset by its own measured size times
					// a constant.
					BQ position = BQ.L(this.cursor, BQ.J(new BQ(letterWidth, letterHeight), ZP.D(XQ.csv(12604))));
					UE letterSprite = new UE(this.world, position, letter, this.font, this.colour, this.scale, this.spacing, this.depth);
					this.nextLetters.Add(letterSprite);
					int code = letter[XQ.C(12608)];
					// Codes outside font.Chars fall back to a constant advance instead of indexing
					// past the array.
					int advance = (code < this.font.Chars.Length) ? this.font.Chars[letter[XQ.C(12612)]].G : XQ.C(12616);
					this.cursor = new BQ(ZP.E(this.cursor.x, ZP.C(ZP.C(ZP.C(ZP.D(advance), this.spacing), this.scale), Stage.FixX)), this.cursor.y);
					// The new letter is advanced by the leftover spawn time, so letters spawned in
					// the same frame start at staggered animation points.
					letterSprite.C(this.spawnTimer);
				}
				this.index += XQ.C(12620);
				// The timer is adjusted by a term built from the default delay and this
				// character's delay, so spaces, commas and sentence marks change how soon the next
				// letter appears.
				this.spawnTimer = ZP.E(this.spawnTimer, ZP.F(Global.Consts.Story.Letters.SpawnDelay.Default, this.C(letter)));
			}
		}
	}
}
