/*
 * Loads glyph metrics from a text font descriptor, whose lines start with "info", "common" or
 * "char" and hold key=value pairs, into a character table indexed by character code.
 * LoadWithOffset reads the text twice. The first pass finds the highest char id so the table can
 * be sized, and the second fills the charset and per-glyph fields. Glyphs from a second texture in
 * the same atlas can be merged in with a pixel shift. The measuring methods then add up XAdvance
 * values from that table and scale by the stored line height.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public partial class AngelFont
{
    #region Types

    /// <summary>
    /// Font-wide values taken from the "info" and "common" lines of the descriptor.
    /// </summary>
    public struct CharsetInfo
    {
        public int LineHeight;
        public int BaseLine;
        public int RenderSize;
        public int TextureWidth;
        public int TextureHeight;
        /// <summary>
        /// Replacing Charset at the end of LoadWithOffset happens only while this count is zero.
        /// </summary>
        public int Chars;
    }

    /// <summary>
    /// Per-glyph metrics. X and Y are floats because plane and custom offsets are added to the
    /// parsed integer pixel position.
    /// </summary>
    public class Character
    {
        /// <summary>
        /// Y is stored flipped, measured from the bottom of the texture.
        /// </summary>
        public float X;
        public float Y;
        public int Width;
        public int Height;
        public int XOffset;
        /// <summary>
        /// Stored already shifted by BaseLine minus line height.
        /// </summary>
        public int YOffset;
        public int XAdvance;
    }

    /// <summary>
    /// Result of measuring one line: total advance width and scaled line height.
    /// </summary>
    public struct LineInfo
    {
        public int LineNumber;
        public float LineWidth;
        public float LineHeight;
    }

    #endregion

    #region Fields

    /// <summary>
    /// Errors are written with the debug logger in the editor and sent to the null logger
    /// elsewhere, so builds report nothing.
    /// </summary>
    private static readonly ILogger Logger = Platform.IsUnityEditor
        ? Loggers.Debug
        : Loggers.Null;

    public CharsetInfo Charset { get; private set; }
    public Character[] Chars { get; private set; }
    public FastTexture Texture { get; private set; }

    /// <summary>
    /// Last parsed "common" lineHeight. It is used both when adjusting glyph YOffset and as the
    /// unscaled height in every measurement.
    /// </summary>
    private int m_nLineHeight;

    /// <summary>
    /// Built lazily on first use and shared by all instances. They map descriptor keys to switch
    /// cases.
    /// </summary>
    private static Dictionary<string, int> s_commonKeys;
    private static Dictionary<string, int> s_charKeys;

    #endregion

    #region Methods

    /// <summary>
    /// Sets Texture, then parses with no main texture, so no plane offset is applied.
    /// </summary>
    public bool Load(TextAsset textAsset, FastTexture texToLoad)
    {
        Texture = texToLoad;
        return LoadWithOffset(textAsset, null, texToLoad);
    }

    /// <summary>
    /// Texture is not set here. Calling it again on the same instance keeps existing glyphs and
    /// overwrites only the ids listed in the new descriptor.
    /// </summary>
    public bool LoadWithOffset(TextAsset textAsset, FastTexture texMain, FastTexture texToLoad)
    {
        CharsetInfo tempCharset = new CharsetInfo();

        // A line such as "char id=65 x=10" splits into "char", "id", "65", "x", "10", so each
        // value sits right after its key.
        char[] seperators = { ' ', '=' };
        string line;
        float xOffsetPlane = 0.0f;
        float yOffsetPlane = 0.0f;
        // since we are scaling each texture rect to its inscribed square later,
        // we need to do the shifting with the consideration of this
        if (texMain != null && texToLoad != null)
        {
            if (!texMain.InAtlas || !texToLoad.InAtlas || texMain.MainTextureUniqueID != texToLoad.MainTextureUniqueID)
            {
                Logger.LogError("Bad font LoadWithOffset parameters.");
                Logger.LogError("texMain.InAtlas: " + texMain.InAtlas);
                Logger.LogError("texSecondary.InAtlas: " + texToLoad.InAtlas);
                Logger.LogError("texMain.MainTextureUniqueID: " + texMain.MainTextureUniqueID);
                Logger.LogError("texSecondary.MainTextureUniqueID: " + texToLoad.MainTextureUniqueID);
            }
            else
            {
                // Converts the horizontal UV distance between the two atlas regions into pixels.
                // For example, xMin 0.25 against 0.0 on a 1024-wide texture gives 256.
                xOffsetPlane = (texToLoad.UVRect.xMin - texMain.UVRect.xMin) * texMain.Texture.width;
                float scaleMult = (texToLoad.Shader == EShader.AlphaShift) ? 0.5f : 1;
                // Vertical shift uses the top edges, halved for the AlphaShift shader, plus the
                // height difference between the two textures.
                yOffsetPlane = (texToLoad.UVRect.yMax - texMain.UVRect.yMax) * texMain.Texture.height * scaleMult + (texMain.Height - texToLoad.Height);
            }
        }

        MemoryStream fileStream = new MemoryStream(textAsset.bytes);
        StreamReader reader = new StreamReader(fileStream);

        // First pass. sizeOfChars ends as the highest id plus one, so id 255 gives 256 slots.
        int sizeOfChars = 0;
        while ((line = reader.ReadLine()) != null)
        {
            string[] split = line.Split(seperators);
            if (split[0] == "char")
            {
                for (int i = 1; i < split.Length; i++)
                {
                    if (split[i] == "id")
                    {
                        int id = int.Parse(split[i + 1]);
                        if (id >= sizeOfChars)
                        {
                            sizeOfChars = id + 1;
                        }
                    }
                }
            }
        }

        // The table only grows and never shrinks. Old entries stay at their index and new slots
        // get empty Character objects, so no slot is left null.
        int numOfChars = (Chars != null) ? Chars.Length : 0;
        int newLength = Math.Max(sizeOfChars, numOfChars);
        Character[] tempChars = new Character[newLength];
        for (int i = 0; i < newLength; i++)
        {
            tempChars[i] = (i < numOfChars) ? Chars[i] : new Character();
        }
        Chars = tempChars;
        // The reader's buffer is dropped before rewinding the stream. Otherwise the second pass
        // would read leftover buffered text instead of starting from the top.
        reader.DiscardBufferedData();
        reader.BaseStream.Seek(0, SeekOrigin.Begin);
        reader.BaseStream.Position = 0;

        // Extra shifts from the optional customoffsetx/customoffsety keys on the "info" line. They
        // are added to every glyph position.
        float xOffsetCustom = 0.0f;
        float yOffsetCustom = 0.0f;
        while ((line = reader.ReadLine()) != null)
        {
            string[] split = line.Split(seperators);
            if (split[0] == "info")
            {
                for (int i = 1; i < split.Length; i++)
                {
                    if (split[i] == "size")
                    {
                        tempCharset.RenderSize = int.Parse(split[i + 1]);
                    }
                    if (split[i] == "customoffsetx")
                    {
                        xOffsetCustom = float.Parse(split[i + 1]);
                    }
                    if (split[i] == "customoffsety")
                    {
                        yOffsetCustom = float.Parse(split[i + 1]);
                    }
                }
            }
            else if (split[0] == "common")
            {
                for (int i = 1; i < split.Length; i++)
                {
                    String splitItem = split[i];
                    if (splitItem != null)
                    {
                        if (s_commonKeys == null) { s_commonKeys = new Dictionary<string, int>(4) { { "lineHeight", 0 }, { "base", 1 }, { "scaleW", 2 }, { "scaleH", 3 } }; }
                        int index;
                        if (s_commonKeys.TryGetValue(splitItem, out index))
                        {
                            switch (index)
                            {
                                case 0:
                                    tempCharset.LineHeight = int.Parse(split[i + 1]);
                                    m_nLineHeight = tempCharset.LineHeight;
                                    break;
                                case 1:
                                    tempCharset.BaseLine = int.Parse(split[i + 1]);
                                    break;
                                case 2:
                                    tempCharset.TextureWidth = int.Parse(split[i + 1]);
                                    // A size mismatch is only logged, and parsing goes on with the
                                    // descriptor's value.
                                    if (tempCharset.TextureWidth != texToLoad.RealWidth)
                                    {
                                        Logger.LogError("Font texture '" + texToLoad.Name + "' width does not match the one specified in text data file.");
                                    }
                                    break;
                                case 3:
                                    tempCharset.TextureHeight = int.Parse(split[i + 1]);
                                    if (tempCharset.TextureHeight != texToLoad.Height)
                                    {
                                        Logger.LogError("Font texture '" + texToLoad.Name + "' height does not match the one specified in text data file.");
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            else if (split[0] == "char")
            {
                // Keys that come before "id" on a line are written to slot 0, since id starts at
                // zero.
                int id = 0;
                for (int i = 1; i < split.Length; i++)
                {
                    String splitItem = split[i];
                    if (splitItem != null)
                    {
                        if (s_charKeys == null) { s_charKeys = new Dictionary<string, int>(8) { { "id", 0 }, { "x", 1 }, { "y", 2 }, { "width", 3 }, { "height", 4 }, { "xoffset", 5 }, { "yoffset", 6 }, { "xadvance", 7 } }; }
                        int index;
                        if (s_charKeys.TryGetValue(splitItem, out index))
                        {
                            switch (index)
                            {
                                case 0:
                                    id = int.Parse(split[i + 1]);
                                    break;
                                case 1:
                                    Chars[id].X = int.Parse(split[i + 1]) + xOffsetPlane + xOffsetCustom;
                                    break;
                                case 2:
                                    // Flips to a bottom-up origin using the "common" scaleH, so
                                    // "common" must come before "char" lines. For example, height
                                    // 256 and y=10 give 246 before offsets.
                                    Chars[id].Y = tempCharset.TextureHeight - int.Parse(split[i + 1]) + yOffsetPlane + yOffsetCustom;
                                    break;
                                case 3:
                                    Chars[id].Width = int.Parse(split[i + 1]);
                                    break;
                                case 4:
                                    Chars[id].Height = int.Parse(split[i + 1]);
                                    break;
                                case 5:
                                    Chars[id].XOffset = int.Parse(split[i + 1]);
                                    break;
                                case 6:
                                    // For example, yoffset 5 with base 26 and lineHeight 32 gives
                                    // 5 + 26 − 32 = −1.
                                    Chars[id].YOffset = int.Parse(split[i + 1]) + tempCharset.BaseLine - m_nLineHeight;
                                    break;
                                case 7:
                                    Chars[id].XAdvance = int.Parse(split[i + 1]);
                                    break;
                            }
                        }
                    }
                }
            }
        }

        if (!Platform.IsUnityMetro)
        {
            reader.Close();
        }
        reader.Dispose();

        if (!Platform.IsUnityMetro)
        {
            fileStream.Close();
        }
        fileStream.Dispose();

        // Only the first load, while the count is zero, fills Charset. The glyph table itself is
        // updated on every load.
        if (Charset.Chars == 0)
        {
            Charset = tempCharset;
        }

        return true;
    }

    /// <summary>
    /// Sums XAdvance × sizeScale over the text and skips newline, carriage return and tab. For
    /// example, "AB" with advances 10 and 12 at scale 2 gives width 44.
    /// </summary>
    public LineInfo ProcessSingleLineInfo(string text, float sizeScale)
    {
        LineInfo li = new LineInfo();

        for (int i = 0; i < text.Length; i++)
        {
            char ch = text[i];
            if (text[i] != '\n' && text[i] != '\r' && text[i] != '\t')
            {
                // Codes at or beyond the table length add no width.
                if (ch < Chars.Length)
                {
                    Character fc = Chars[ch];
                    if (fc == null) { Debug.Log("ch: " + (int)ch + ", Chars.Length: " + Chars.Length); }
                    float xadvance = (fc.XAdvance) * sizeScale;
                    li.LineWidth += xadvance;
                }
            }
        }
        // Height is one line height, whatever the text holds.
        li.LineHeight = m_nLineHeight * sizeScale;

        return li;
    }

    /// <summary>
    /// Width of the digits 1 through 9 (zero is not included), measured the same way as
    /// ProcessSingleLineInfo.
    /// </summary>
    public LineInfo ProcessNumbersLineInfo(float sizeScale)
    {
        const string text = "123456789";
        LineInfo li = new LineInfo();

        for (int i = 0; i < text.Length; i++)
        {
            char ch = text[i];
            if (ch < Chars.Length)
            {
                Character fc = Chars[ch];
                float xadvance = (fc.XAdvance) * sizeScale;
                li.LineWidth += xadvance;
            }
        }
        li.LineHeight = m_nLineHeight * sizeScale;

        return li;
    }

    /// <summary>
    /// Unscaled (scale 1) size of the digit string, converted to FixedPoint.
    /// </summary>
    public void GetTextNumbersSize(out FixedPoint w, out FixedPoint h)
    {
        LineInfo li = ProcessNumbersLineInfo(1);
        w = (FixedPoint)li.LineWidth;
        h = (FixedPoint)li.LineHeight;
    }

    public void GetTextSize(out FixedPoint w, out FixedPoint h, string text)
    {
        LineInfo li = ProcessSingleLineInfo(text, 1);
        w = (FixedPoint)li.LineWidth;
        h = (FixedPoint)li.LineHeight;
    }

    #endregion
}
