/// <summary>
/// AngelFont under the names the other code versions use for it (GameFont, A.VO).
/// </summary>
public partial class AngelFont
{
    /// <summary>A.VO.TO: one glyph under the obfuscated letters.</summary>
    public struct TO
    {
        private readonly Character character;

        public TO(Character character)
        {
            this.character = character;
        }

        public static implicit operator TO(Character character)
        {
            return new TO(character);
        }

        public float C { get { return character.X; } }
        public float D { get { return character.Y; } }
        public int Width { get { return character.Width; } }
        public int Height { get { return character.Height; } }
        public int E { get { return character.XOffset; } }
        public int F { get { return character.YOffset; } }
        public int G { get { return character.XAdvance; } }
    }

    /// <summary>A.VO.UO: one measured line under the obfuscated letters.</summary>
    public struct UO
    {
        private readonly LineInfo line;

        public UO(LineInfo line)
        {
            this.line = line;
        }

        public static implicit operator UO(LineInfo line)
        {
            return new UO(line);
        }

        public float LineWidth { get { return line.LineWidth; } }
        public float D { get { return line.LineHeight; } }
    }

    public void GetSize(out FixedPoint w, out FixedPoint h)
    {
        GetTextNumbersSize(out w, out h);
    }

    public void GetSize(out FixedPoint w, out FixedPoint h, string text)
    {
        GetTextSize(out w, out h, text);
    }

    public void C(out FixedPoint w, out FixedPoint h, string text)
    {
        GetTextSize(out w, out h, text);
    }

    /// <summary>
    /// The renderer scales glyph metrics by the label size over this line's size, so the line is
    /// measured at the font's own scale; the renderer's size argument does not change it.
    /// </summary>
    public UO C(string text, int size)
    {
        return ProcessSingleLineInfo(text, 1);
    }
}

/// <summary>AngelFont.Character under the letter A/VE.cs reads (G = XAdvance).</summary>
public static class AngelFontCharacterLetters
{
    extension(AngelFont.Character character)
    {
        public int G { get { return character.XAdvance; } }
    }
}
