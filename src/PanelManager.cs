/*
 * Keeps one current panel and a stack of panels that were slid aside, so closing or pushing a
 * panel can bring the previous one back. Showing a panel pushes the current one off toward the
 * side opposite the newcomer's entry. It stacks that panel only when it is not Fragile, so fragile
 * panels are never restored. Each transition sets a panel's OffscreenState and PushedPanelPos
 * before changing Visible, so the panel's own Update animates it to the right spot.
 */
using System.Collections.Generic;
public class PanelManager
{
	public Panel CurrentPanel { get; private set; }
	
	Stack<Panel> hiddenPanels = new Stack<Panel>();
	
	/// <summary>
	/// Only forgets the stacked panels; their visibility and positions are left as they are.
	/// </summary>
	public void FlushHiddenPanels()
	{
		hiddenPanels.Clear();
	}
	
	public void ShowPanel( Panel panel )
	{
		if ( CurrentPanel != null )
		{
			CurrentPanel.OffscreenState = Panel.EOffscreenState.Pushed;
			CurrentPanel.PushedPanelPos = GetNewPushedPos(CurrentPanel, panel.HiddenPanelPos );
			
			if ( !CurrentPanel.Fragile )
			{
				hiddenPanels.Push( CurrentPanel );
			}
			
			CurrentPanel.Visible = false;
		}
		
		panel.Visible = true;
		panel.OffscreenState = Panel.EOffscreenState.Hidden;
		CurrentPanel = panel;
	}
	
	/// <summary>
	/// Example: PowerupsPanel hides at x = 1.5 × ScreenWidth, so a panel it displaces goes to x =
	/// -ScreenWidth / 2. The base panel's hidden position at x = ScreenWidth / 2 keeps the x and
	/// mirrors y, giving y = -800 * FixY.
	/// </summary>
	public FixedVector2 GetNewPushedPos( Panel currentPanel, FixedVector2 vNextPanelHiddenPos )
	{
		if( vNextPanelHiddenPos.x > (FixedPoint)Stage.ScreenWidth )
		{
			return new FixedVector2( (FixedPoint)( -Stage.ScreenWidth / 2 ), currentPanel.VisiblePanelPos.y );
		}
		else if( vNextPanelHiddenPos.x < (FixedPoint)0 )
		{
			return new FixedVector2( (FixedPoint)( Stage.ScreenWidth * 1.5f ), currentPanel.VisiblePanelPos.y );
		}
		else
		{
			return new FixedVector2( currentPanel.VisiblePanelPos.x, -vNextPanelHiddenPos.y );
		}
	}
	
	public void PushCurrentPanelByItself()
	{
		if ( CurrentPanel == null )
		{
			return;
		}
		
		// Uses the panel's own hidden side, so it exits away from where it entered. A non-fragile
		// panel stays CurrentPanel while hidden.
		CurrentPanel.PushedPanelPos = GetNewPushedPos( CurrentPanel, CurrentPanel.HiddenPanelPos );
		CurrentPanel.OffscreenState = Panel.EOffscreenState.Pushed;
		CurrentPanel.Visible = false;
		
		if ( CurrentPanel.Fragile )
		{
			ShowLastPanel();
		}
	}
	
	public void PushBackCurrentPanelByItself()
	{
		// Negating the hidden position flips the side: a hidden x of 1.5 × ScreenWidth becomes
		// negative, giving a pushed x of 1.5 × ScreenWidth, so the panel leaves the way it came.
		CurrentPanel.PushedPanelPos = GetNewPushedPos( CurrentPanel, -CurrentPanel.HiddenPanelPos );
		CurrentPanel.OffscreenState = Panel.EOffscreenState.Pushed;
		CurrentPanel.Visible = false;
		
		if ( CurrentPanel.Fragile )
		{
			ShowLastPanel();
		}
	}
	
	public int GetHiddenPanelsCount()
	{
		return hiddenPanels.Count;
	}
	
	/// <summary>
	/// The restored panel slides in from the side opposite the leaving panel's hidden position.
	/// With an empty stack no panel is current.
	/// </summary>
	void ShowLastPanel()
	{
		if ( hiddenPanels.Count > 0 )
		{
			Panel panel = hiddenPanels.Pop();
			panel.PushedPanelPos = GetNewPushedPos(panel, CurrentPanel.HiddenPanelPos );
			panel.OffscreenState = Panel.EOffscreenState.Pushed;
			panel.Visible = true;
			CurrentPanel = panel;
		}
		else
		{
			CurrentPanel = null;
		}
	}
	
	public void CloseCurrentPanel()
	{
		if ( CurrentPanel != null )
		{
			CurrentPanel.OffscreenState = Panel.EOffscreenState.Hidden;
			CurrentPanel.Visible = false;
		}
		
		ShowLastPanel();
	}
	
	// The names the App.Battle2 code (PanelStack) and the A code (CG) use, in this class's method
	// order: C() flush, C(panel) show, D() push, E() push back, G() close.
	public void C()
	{
		FlushHiddenPanels();
	}
	
	public void C( Panel panel )
	{
		ShowPanel( panel );
	}
	
	public void D()
	{
		PushCurrentPanelByItself();
	}
	
	public void E()
	{
		PushBackCurrentPanelByItself();
	}
	
	public void G()
	{
		CloseCurrentPanel();
	}
}
