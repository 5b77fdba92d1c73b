using System;
using System.Collections.Generic;

namespace ChaosCB
{
    /// <summary>
    /// The list's touch handling and the letter names SF calls it by (EF: add_D, D(…), D()).
    /// </summary>
    public sealed partial class DampishPSE
    {
        private bool m_pressed;
        private bool m_dragging;

        /// <summary>
        /// While the list is touched: a drag beyond the activation distance scrolls it by the
        /// finger's vertical movement; a release without a drag clicks the row under the press.
        /// </summary>
        private void D(ZP r, List<AP> list)
        {
            BQ touchPos = new BQ((ZP)stylus.PosX, (ZP)stylus.PosY);
            if (stylus.IsDown)
            {
                if (!m_pressed)
                {
                    m_pressed = true;
                    m_dragging = false;
                    m_pressStartPos = touchPos;
                    m_pressLastPos = touchPos;
                    return;
                }
                ZP activation = Global.Consts.UI.Drag.ActivationDistance * Stage.FixX;
                if (!m_dragging && MathFixed.Abs(touchPos.y - m_pressStartPos.y) > activation)
                {
                    m_dragging = true;
                }
                if (m_dragging)
                {
                    m_scroller.G(r, new BQ(0, touchPos.y - m_pressLastPos.y));
                }
                m_pressLastPos = touchPos;
            }
            else if (m_pressed)
            {
                m_pressed = false;
                if (!m_dragging)
                {
                    HandleClick(m_pressStartPos, list);
                }
            }
        }

        public void add_D(Action<string> handler)
        {
            NameHasBeenClicked += handler;
        }

        public void D(ZP r, BQ panelPos, List<AP> list, string selectedName)
        {
            DisplayAll(r, panelPos, list, selectedName);
        }

        public void D(ZP r, BQ panelPos, List<AP> list)
        {
            DisplayAll(r, panelPos, list);
        }

        /// <summary>Scrolls back to the top.</summary>
        public new void D()
        {
            ResetScroll();
        }
    }
}

/// <summary>
/// NameWithScore.get_C(): the list reads it as the name (a string) and, through ToString(), as the
/// score.
/// </summary>
public static class NameWithScoreLetters
{
    public static NameScoreC get_C(this NameWithScore entry)
    {
        return new NameScoreC(entry);
    }
}

public struct NameScoreC
{
    private readonly NameWithScore entry;

    internal NameScoreC(NameWithScore entry)
    {
        this.entry = entry;
    }

    public static implicit operator string(NameScoreC c) { return c.entry.Name; }

    public static bool operator ==(NameScoreC c, string name) { return c.entry.Name == name; }

    public static bool operator !=(NameScoreC c, string name) { return c.entry.Name != name; }

    public override bool Equals(object obj) { return obj is string && (string)obj == entry.Name; }

    public override int GetHashCode() { return entry.Name == null ? 0 : entry.Name.GetHashCode(); }

    /// <summary>The score as text.</summary>
    public override string ToString() { return entry.Score.ToString(); }
}
