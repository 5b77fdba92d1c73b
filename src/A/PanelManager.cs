/*
 * Keeps one current panel and a stack of earlier ones so that showing a new panel slides the old
 * one aside and going back restores it. Show, HideCurrent, HideCurrentAside and GoBack only change
 * each panel's Visible flag, placement and PushedPanelPos; the panels' own Update then animates
 * the motion. Panels marked Fragile are never stacked, and hiding a fragile current panel pops the
 * previous one back into view.
 */
#region Using Statements
using System.Collections.Generic;
#endregion

namespace A
{
    #region PanelManager
    public sealed class PanelManager
    {
        private readonly Stack<Panel> _panelStack = new Stack<Panel>();

        public PanelManager()
        {
        }

        public Panel CurrentPanel { get; private set; }

        public void Clear()
        {
            _panelStack.Clear();
        }

        public void Show(Panel _panel)
        {
            // The outgoing panel is pushed toward the side away from the new panel's hidden point
            // and stacked unless fragile, so a fragile panel is dropped once replaced.
            if (CurrentPanel != null)
            {
                CurrentPanel.PanelPos = Panel.PanelPlacement.Pushed;
                CurrentPanel.PushedPanelPos = GetPushedPosition(CurrentPanel, _panel.HiddenPanelPos);
                if (!CurrentPanel.Fragile)
                {
                    _panelStack.Push(CurrentPanel);
                }
                CurrentPanel.Visible = false;
            }
            _panel.Visible = true;
            // The new panel shows with Pushed placement, so its PushedPanelPos, from an earlier
            // push, is where it slides in from.
            _panel.PanelPos = Panel.PanelPlacement.Pushed;
            CurrentPanel = _panel;
        }

        /// <summary>
        /// The first two checks compare the push point's x with the screen width and with 0 and
        /// send the panel to an x derived from the screen width at its visible y. Otherwise it
        /// keeps its visible x and takes the push point's y: with the default hidden point
        /// (ScreenWidth/2, 1359 combined with FixY) the result is (visible x, that same y).
        /// </summary>
        public BQ GetPushedPosition(Panel panel, BQ push_point)
        {
            if (ZP.H(push_point.x, ZP.D(Stage.ScreenWidth)))
            {
                return new BQ(ZP.D(-Stage.ScreenWidth / XQ.C(17448)), panel.VisiblePanelPos.y);
            }
            if (ZP.G(push_point.x, ZP.D(0)))
            {
                return new BQ(ZP.D(Stage.ScreenWidth * XQ.csv(17456)), panel.VisiblePanelPos.y);
            }
            return new BQ(panel.VisiblePanelPos.x, ZP.D(push_point.y));
        }

        public void HideCurrent()
        {
            if (CurrentPanel == null)
            {
                return;
            }
            CurrentPanel.PushedPanelPos = GetPushedPosition(CurrentPanel, CurrentPanel.HiddenPanelPos);
            CurrentPanel.PanelPos = Panel.PanelPlacement.Hidden;
            CurrentPanel.Visible = false;
            // A non-fragile panel stays CurrentPanel while hidden; only a fragile one hands over
            // to the stacked panel.
            if (CurrentPanel.Fragile)
            {
                _RewindStack();
            }
        }

        public void HideCurrentAside()
        {
            // Same as HideCurrent except the push point is BQ.D of the hidden point and the
            // placement is Pushed.
            CurrentPanel.PushedPanelPos = GetPushedPosition(CurrentPanel, BQ.D(CurrentPanel.HiddenPanelPos));
            CurrentPanel.PanelPos = Panel.PanelPlacement.Pushed;
            CurrentPanel.Visible = false;
            if (CurrentPanel.Fragile)
            {
                _RewindStack();
            }
        }

        public int StackCount()
        {
            return _panelStack.Count;
        }

        void _RewindStack()
        {
            if (_panelStack.Count > 0)
            {
                Panel previous = _panelStack.Pop();
                // The popped panel is set to Pushed and Visible = true, and it still reads
                // CurrentPanel, so CurrentPanel must not be null here.
                previous.PushedPanelPos = GetPushedPosition(previous, CurrentPanel.HiddenPanelPos);
                previous.PanelPos = Panel.PanelPlacement.Pushed;
                previous.Visible = true;
                // The restored panel takes over as current; an empty stack leaves no current
                // panel.
                CurrentPanel = previous;
            }
            else
            {
                CurrentPanel = null;
            }
        }

        public void GoBack()
        {
            if (CurrentPanel != null)
            {
                CurrentPanel.PanelPos = Panel.PanelPlacement.Hidden;
                CurrentPanel.Visible = false;
            }
            _RewindStack();
        }
    }
    #endregion
}
