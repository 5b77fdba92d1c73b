/*
 * Shows a scrolling list of AP entries in a fixed pool of DH cells that are reused as the list
 * scrolls. The pool size comes from listHeight and cellHeight and never grows with the list.
 * GetCellPos and GetListIndex both read the scroller's ScrollPos: the first shifts the cells by
 * the part of a cell scrolled, and the second maps a cell to a list index. DisplayAll sets scroll
 * limits from the list count, refreshes every cell's text and alpha, and then feeds input to the
 * scroller. HandleClick maps a touched cell back to an entry and raises NameHasBeenClicked with
 * its name.
 */
using System;
using System.Collections.Generic;

namespace ChaosCB
{
    /// <summary>
    /// Scrolling list of names with scores
    /// </summary>
    public sealed partial class DampishPSE : KE
    {
        #region miscellaneous
        /// <summary>
        /// This alpha is given to cells that have no list entry behind them.
        /// </summary>
        private static readonly ZP s_clear = ZP.D(XQ.csv(13556));

        private readonly ZP m_retVariableDampishHeight;
        private readonly ZP m_extrasmallPanelInterval;
        private readonly ZP m_textElementOffset;
        private readonly ZP m_scrollRemainder;
        private readonly EL m_scroller;
        /// <summary>
        /// The pool length is fixed in the constructor; long lists are shown by reusing these cells
        /// as the scroll position changes.
        /// </summary>
        private readonly DH[] m_cells;
        private readonly ZP m_normalAlpha;
        private readonly ZP m_selectedAlpha;
        private readonly bool m_showRanks;
        private readonly QM m_fade;
        private BQ m_pressStartPos;
        private BQ m_pressLastPos;

        public event Action<string> NameHasBeenClicked;
        #endregion

        public DampishPSE(Game game, CommonElements commonStuff, BQ panelPos, ZP textFontpH, ZP listHeight, int firstEntityID, ZP cellHeight, ZP normalAlpha, ZP selectedAlpha, bool showRanks)
            : base(game, panelPos, textFontpH, listHeight, firstEntityID)
        {
            m_retVariableDampishHeight = cellHeight;
            m_extrasmallPanelInterval = ZP.D(m_retVariableDampishHeight, ZP.D(XQ.C(13532)));
            m_textElementOffset = ZP.D(listHeight, ZP.D(XQ.C(13536)));
            m_normalAlpha = normalAlpha;
            m_selectedAlpha = selectedAlpha;
            int noOfContainers = ZP.C(ZP.D(ZP.D(listHeight.ToFloat()), m_retVariableDampishHeight)) + XQ.C(13540);
            // This is the part of the list height left over after whole cells. For example,
            // listHeight 500 and cellHeight 60 leave 20, which maxScroll uses in DisplayAll.
            m_scrollRemainder = ZP.D(listHeight.ToFloat() % m_retVariableDampishHeight.ToFloat());

            // The scroller and the size fields must exist before SetPanelsIn, because GetCellPos
            // reads ScrollPos and those fields for every cell.
            m_scroller = new EL();
            m_cells = SetPanelsIn(noOfContainers, game, commonStuff, panelPos, textFontpH, m_retVariableDampishHeight,
                ZP.D(!showRanks ? XQ.csv(13548) : XQ.csv(13544)),
                ZP.D(XQ.csv(13552)), firstEntityID);

            this.m_showRanks = showRanks;
            this.m_fade = new QM();
        }

        private DH[] SetPanelsIn(int noOfContainers, Game game, CommonElements commonStuff, BQ panelPos, ZP textFontpH, ZP iconpH, ZP defaultColor, ZP highlightedColor, int firstEntityID)
        {
            DH[] cells = new DH[noOfContainers];
            for (int i = XQ.C(13424); i < cells.Length; i += XQ.C(13428))
            {
                BQ cellPos = GetCellPos(panelPos, i);
                cells[i] = new DH(game, commonStuff, cellPos, textFontpH, iconpH, defaultColor, highlightedColor, firstEntityID);
            }

            return cells;
        }

        private BQ GetCellPos(BQ panelPos, int i)
        {
            ZP scrollOffset;
            ZP cellY;
            BQ scrollPos = m_scroller.ScrollPos;
            // Only the part of a cell scrolled moves the cells. For example, ScrollPos.y 130 with
            // height 60 gives 10, while the whole cells scrolled are handled by GetListIndex.
            scrollOffset = ZP.D(scrollPos.y.ToFloat() % m_retVariableDampishHeight.ToFloat());
            cellY = ZP.E(ZP.E(ZP.E(ZP.D(m_textElementOffset), m_extrasmallPanelInterval), scrollOffset), ZP.C(m_retVariableDampishHeight, ZP.D(i)));
            return BQ.L(panelPos, new BQ(ZP.D(XQ.C(13432)), cellY));
        }

        #region accessors
        public void DisplayAll(ZP r, BQ panelPos, List<AP> list)
        {
            DisplayAll(r, panelPos, list, null);
        }

        public void DisplayAll(ZP r, BQ panelPos, List<AP> list, string selectedName)
        {
            set_D(panelPos);

            // The limits depend on list.Count and m_cells.Length, so they are recomputed on each
            // call and follow the current list.
            ZP maxScroll = list.Count <= XQ.C(13436)
                ? ZP.D(XQ.C(13444))
                : ZP.D(ZP.F(ZP.C(m_retVariableDampishHeight, ZP.D(list.Count - m_cells.Length + XQ.C(13440))), m_scrollRemainder));
            ZP minScroll = ZP.D(XQ.C(13448));

            m_scroller.G(maxScroll, minScroll);

            UpdateCells(panelPos, list, selectedName);

            base.D();

            if (get_D())
            {
                D(r, list);
            }

            // The mode chosen depends on whether the stylus is down during this call.
            SH.RH scrollMode = (SH.RH)(!stylus.IsDown ? XQ.C(13456) : XQ.C(13452));
            m_scroller.G(r, scrollMode);
        }

        private void UpdateCells(BQ panelPos, List<AP> list, string selectedName)
        {
            ZP fadeDistance = ZP.C(Global.Consts.UI.GlobalGamePanel.TopBottomFadeDistance, Stage.FixNoStretch);

            for (int container = XQ.C(13484); container < m_cells.Length; container += XQ.C(13508))
            {
                BQ cellPos = GetCellPos(panelPos, container);
                int index = GetListIndex(container);
                // An index past the end of the list marks the cell as not loaded, so it gets empty
                // rank, name and score and the s_clear alpha.
                bool isLoaded = (XQ.C(13488) > index ? XQ.C(13492) : (index < list.Count ? 1 : 0)) != 0;

                string rank = !isLoaded || !m_showRanks ? string.Empty : string.Format(WQ.C(8612), index + XQ.C(13496));
                string name = !isLoaded ? string.Empty : list[index].get_C();
                string score = !isLoaded ? string.Empty : WM.C(WQ.C(8621), Global.Helper.GetSeparatedNumbers(list[index].get_C().ToString()));

                DH readyPanel = m_cells[container];
                readyPanel.C(cellPos, rank, name, score);

                ZP alpha;
                if (isLoaded)
                {
                    // Selection compares names, so every entry that shares selectedName is
                    // highlighted. A null selectedName, as passed by the shorter overload, matches
                    // no non-null name.
                    bool isSelected = list[index].get_C() == selectedName;
                    alpha = !isSelected ? m_normalAlpha : m_selectedAlpha;
                }
                else
                {
                    alpha = s_clear;
                }

                // Each fade factor comes from EQ.Clamp01 of the cell's distance beyond the list's
                // top or bottom edge, measured against fadeDistance. Both factors are then
                // combined into the row alpha.
                ZP topEdge = ZP.F(panelPos.y, m_textElementOffset);
                ZP cellTop = ZP.F(cellPos.y, m_extrasmallPanelInterval);
                ZP topDist = ZP.F(topEdge, cellTop);
                ZP topFade = ZP.F(ZP.D(XQ.C(13500)), EQ.Clamp01(ZP.D(topDist, fadeDistance)));

                ZP bottomEdge = ZP.E(panelPos.y, m_textElementOffset);
                ZP cellBottom = ZP.E(cellPos.y, m_extrasmallPanelInterval);
                ZP bottomDist = ZP.F(cellBottom, bottomEdge);
                ZP bottomFade = ZP.F(ZP.D(XQ.C(13504)), EQ.Clamp01(ZP.D(bottomDist, fadeDistance)));

                alpha = ZP.C(alpha, topFade);
                alpha = ZP.C(alpha, bottomFade);
                readyPanel.set_C(alpha);
            }
        }

        private int GetListIndex(int i)
        {
            int r = i;
            BQ pos = m_scroller.ScrollPos;
            // The cast truncates toward zero. With ScrollPos.y 130 and height 60, cell 5 maps to
            // index 3; with -70, cell 5 maps to index 6.
            return r - (int)(pos.y.ToFloat() / m_retVariableDampishHeight.ToFloat());
        }

        private void HandleClick(BQ touchPos, List<AP> list)
        {
            // GetCellAt returns the first cell that reports the touch, in pool order.
            int cellIndex = GetCellAt(touchPos);
            if (cellIndex >= XQ.C(13512))
            {
                int index = GetListIndex(cellIndex);
                // The bounds check means a press on an empty cell, before or past the list, raises
                // nothing.
                if (XQ.C(13516) <= index && index < list.Count)
                {
                    string nm = list[index].get_C();
                    EM.C<string>(NameHasBeenClicked, nm);
                }
            }
        }

        private int GetCellAt(BQ touchPos)
        {
            for (int i = XQ.C(13520); i < m_cells.Length; i += XQ.C(13524))
            {
                DH cell = m_cells[i];
                if (cell.C(touchPos))
                {
                    return i;
                }
            }
            return XQ.C(13528);
        }

        public void ResetScroll()
        {
            m_scroller.Reset();
        }
        #endregion
    }
}
