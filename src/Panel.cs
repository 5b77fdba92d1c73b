/*
 * A base panel that slides between an offscreen position and an on-screen position as its
 * visibility changes. The constructor builds the background sprite, plus an optional title sprite
 * and text and an optional close button registered with RelatedButtons, then places the panel at
 * the hidden position. Each Update calls C, which advances the visibility phase and sets CenterPos
 * from an eased blend of the two positions. A CenterPos or Scale change calls UpdatePanel, which
 * repositions the title and close button around the background.
 */
using System;

public abstract partial class Panel
{
	public enum EOffscreenState
	{
		Hidden,
		Pushed,
		CustomPos
	}
	
	protected readonly Sprite2D m_spriteTitleBackground;
	
	/// <summary>
	/// Measured in multiples of the close button's size: x is scaled by its width and y by its
	/// height, so (-1.5, 0) pulls the button inward from the right edge by three quarters of its
	/// width.
	/// </summary>
	FixedVector2 vCloseBtnOffset = new FixedVector2( (FixedPoint)( -1.5f ), (FixedPoint)( 0 ) );
	
	protected readonly Text m_textTitle;
	
	bool bVisible = false;
	
	EOffscreenState eOffscreenState;
	
	protected Phase m_visibilityPhase = new Phase();
	
	FixedPoint fShowPanelDuration = Global.Consts.Campaign.Panel.ShowDurationNormal;
	FixedPoint fHidePanelDuration = Global.Consts.Campaign.Panel.HideDuration;
	
	protected readonly Game m_game;
	
	protected readonly LockedEntitiesManager m_lockedEntitiesManager = new LockedEntitiesManager();
	
	protected Panel(
		Stage stage,
		CommonElements commonElements,
		FixedPoint fPanelWidth, FixedPoint fPanelHeight,
		string strTitle,
		FastTexture texBtnClose,
		int nDepth)
	{
		m_game = stage.Game;
		m_panelCommonElements = commonElements;
		
		RelatedButtons = new RelatedButtons( stage.Game.Stylus, stage.Game.SoundPlayer );
		RelatedButtons.OnClickEvent += OnAnyButtonClick;
		RelatedButtons.Active = false;
		stage.UpdateEvent += RelatedButtons.Update;
		
		SpritePanelBackground = stage.Game.World.Sprites.Create();
		SpritePanelBackground.Texture = commonElements.m_texPanelBackground;
		SpritePanelBackground.Width = fPanelWidth;
		SpritePanelBackground.Height = fPanelHeight;
		// Depth layering: the title background sits at nDepth, the panel background and title text
		// at nDepth + 1, and the close button at nDepth + 2.
		SpritePanelBackground.Depth = nDepth + 1;
		
		if ( !string.IsNullOrEmpty( strTitle ) )
		{
			m_spriteTitleBackground = stage.Game.World.Sprites.Create();
			m_spriteTitleBackground.Texture = commonElements.m_texTitleBackground;
			m_spriteTitleBackground.ResizeToTextureFixNoStretch();
			// When the side is not Order, the title strip is shortened to 82.5% of its texture
			// height.
			m_spriteTitleBackground.Height *= (FixedPoint)( stage.Game.SharedState.Side != ESide.Order ? 0.825f : 1.0f );
			m_spriteTitleBackground.Depth = nDepth;
			
			m_textTitle = stage.Game.World.Texts.Create();
			m_textTitle.Font = commonElements.FontMain;
			m_textTitle.Depth = nDepth + 1;
			m_textTitle.Scale = Global.Consts.UI.Panel.TitleScale;
			m_textTitle.Colour = stage.Game.SharedState.Side != ESide.Order ? Global.Consts.UI.FontColour.ChaosPanelTitleTextColour : Global.Consts.UI.FontColour.OrderPanelTitleTextColour;
			m_textTitle.Value = strTitle;
			m_textTitle.ResizeToFitTextFixNoStretch();
			
			UpdateTitleBackgroundWidth();
		}
		
		if ( texBtnClose != null )
		{
			Sprite2D spriteBtnClose = stage.Game.World.Sprites.Create();
			spriteBtnClose.Texture = texBtnClose;
			spriteBtnClose.ResizeToTextureFixNoStretch();
			spriteBtnClose.Depth = nDepth + 2;
			spriteBtnClose.Alpha = (FixedPoint)0.0f;
			BtnClose = ButtonFactory.CreateMainMenuButton( spriteBtnClose );
			
			RelatedButtons.Add( BtnClose );
		}
		
		// Both positions are horizontally centred and differ only in height: 240 versus 800, each
		// scaled by Stage.FixY.
		VisiblePanelPos = new FixedVector2( (FixedPoint)( Stage.ScreenWidth / 2 ), (FixedPoint)( 240 ) * Stage.FixY );
		HiddenPanelPos = new FixedVector2( (FixedPoint)( Stage.ScreenWidth / 2 ), (FixedPoint)( 800 ) * Stage.FixY );
		// This assignment comes last because a changed CenterPos calls UpdatePanel, which reads
		// the title sprites and BtnClose. Those must already be created by this point.
		CenterPos = HiddenPanelPos;
	}
	
	public bool Visible
	{
		get
		{
			return bVisible;
		}
		set
		{
			bVisible = value;
			// Buttons accept input only while the panel is visible, which matches the inactive
			// state set in the constructor.
			RelatedButtons.Active = value;
			OnVisibilityChanged();
		}
	}
	
	public bool Fragile { get; set; }
	
	
	public Sprite2D SpritePanelBackground { get; private set; }
	
	public RelatedButtons RelatedButtons { get; private set; }
	
	public Button BtnClose { get; private set; }
	
	public EOffscreenState OffscreenState
	{
		get
		{
			return eOffscreenState;
		}
		set
		{
			eOffscreenState = value;
		}
	}
	
	public Phase VisibilityPhase
	{
		get
		{
			return m_visibilityPhase;
		}
	}
	
	public FixedVector2 CenterPos
	{
		get
		{
			return SpritePanelBackground.CenterPos;
		}
		protected set
		{
			// UpdatePanel runs only when the position actually changes, so the per-frame
			// assignment in C costs nothing while the panel is at rest.
			if ( SpritePanelBackground.CenterPos != value )
			{
				SpritePanelBackground.CenterPos = value;
				
				UpdatePanel();
			}
		}
	}
	
	public FixedPoint Scale
	{
		get
		{
			return SpritePanelBackground.Scale;
		}
		set
		{
			if ( SpritePanelBackground.Scale != value )
			{
				SpritePanelBackground.Scale = value;
				
				UpdatePanel();
			}
		}
	}
	
	void UpdatePanel()
	{
		FixedVector2 panelCenterPos = SpritePanelBackground.CenterPos;
		FixedPoint panelScale = SpritePanelBackground.Scale;
		if ( m_spriteTitleBackground != null )
		{
			// The title is centred above the background. For example, with background height 400,
			// title height 60 and scale 1, it sits (400 + 33) * 0.5 = 216.5 above the panel
			// centre.
			m_spriteTitleBackground.CenterPos =
				new FixedVector2(
					panelCenterPos.x,
					panelCenterPos.y - ( SpritePanelBackground.Height + m_spriteTitleBackground.Height * (FixedPoint)0.55f ) * panelScale * (FixedPoint)0.5f );
			m_spriteTitleBackground.Scale = panelScale;
			
			m_textTitle.CenterPos = m_spriteTitleBackground.CenterPos;
			m_textTitle.Scale = Global.Consts.UI.Panel.TitleScale * panelScale;
		}
		
		if ( BtnClose != null )
		{
			// Example at scale 1: with panel width 600 and button width 40, x = centre + (600 -
			// 60) * 0.5 = centre + 270. The y value lands on the panel's top edge; the y offset
			// term is not multiplied by panelScale.
			FixedVector2 posCloseBtn =
				new FixedVector2(
					panelCenterPos.x + ( SpritePanelBackground.Width + BtnClose.Entity.Width * vCloseBtnOffset.x ) * panelScale * (FixedPoint)0.5f,
					panelCenterPos.y - SpritePanelBackground.Height * panelScale * (FixedPoint)0.5f + BtnClose.Entity.Height * vCloseBtnOffset.y );
			BtnClose.SetPositionForAllStates( posCloseBtn );
			BtnClose.UpdateSurface();
		}
	}
	
	public FixedVector2 VisiblePanelPos { get; set; }
	
	public FixedVector2 CustomPanelPos { get; set; }
	
	public FixedVector2 HiddenPanelPos { get; set; }
	
	public FixedVector2 PushedPanelPos { get; set; }
	
	FixedVector2 GetOffscreenPanelPos()
	{
		switch ( eOffscreenState )
		{
		case EOffscreenState.Hidden:
			return HiddenPanelPos;
		case EOffscreenState.CustomPos:
			return CustomPanelPos;
		case EOffscreenState.Pushed:
			return PushedPanelPos;
		}
		// Any value outside the three named states falls back to the hidden position.
		return HiddenPanelPos;
	}
	
	FixedVector2 GetPanelPos()
	{
		// The eased fraction is fPhase = 1 - InvValue^1.75. For example, InvValue 0.5 gives 1 -
		// 0.297 ≈ 0.703. InvValue 1 gives the offscreen position and 0 gives VisiblePanelPos.
		FixedPoint fPhase = (FixedPoint)1.0f - MathFixed.Pow( m_visibilityPhase.InvValue, (FixedPoint)( 1.75f ) );
		return FixedVector2.Lerp( GetOffscreenPanelPos(), VisiblePanelPos, fPhase );
	}
	
	public string Title
	{
		get
		{
			return m_textTitle.Value;
		}
		set
		{
			m_textTitle.Value = value;
			m_textTitle.ResizeToFitTextFixNoStretch();
			
			UpdateTitleBackgroundWidth();
		}
	}
	
	public FixedPoint ShowPanelDuration
	{
		get
		{
			return fShowPanelDuration;
		}
		set
		{
			fShowPanelDuration = value;
		}
	}
	
	public FixedPoint HidePanelDuration
	{
		get
		{
			return fHidePanelDuration;
		}
		set
		{
			fHidePanelDuration = value;
		}
	}
	
	/// <summary>
	/// This requires the title sprite and text, which exist only when the constructor received a
	/// non-empty title.
	/// </summary>
	protected void UpdateTitleBackgroundWidth()
	{
		FixedPoint fDefaultWidth = SpritePanelBackground.Width * (FixedPoint)0.5f;
		// The width is the larger of half the panel width and the text width plus a quarter of the
		// strip height. For example, a panel 600 wide with text 250 wide and a strip 60 high gives
		// max(300, 265) = 300.
		m_spriteTitleBackground.Width = MathFixed.Max( fDefaultWidth, m_textTitle.Width + m_spriteTitleBackground.Height * (FixedPoint)0.25f );
	}
	
	protected SharedState SharedState
	{
		get
		{
			return m_game.SharedState;
		}
	}
	
	protected World World
	{
		get
		{
			return m_game.World;
		}
	}
	
	protected IGeneralWrappers Wrappers
	{
		get
		{
			return Game.Wrappers;
		}
	}
	
	void OnAnyButtonClick( object sender, EventArgs e )
	{
		// Any click from the related group resets the whole group.
		RelatedButtons.Reset();
	}
	
	protected virtual void OnVisibilityChanged()
	{
		DoVisibilityChanged();
		E();
		OnSmartDisable();
	}
	
	public virtual void Update( FixedPoint fDeltaTime )
	{
		C( fDeltaTime );
	}
	
	public virtual void C( FixedPoint fDeltaTime )
	{
		// The phase receives the visible flag together with both durations. The resulting position
		// then goes through the CenterPos setter, so the title and close button follow the panel.
		m_visibilityPhase.IncrementOrDecrement( bVisible, fDeltaTime, ShowPanelDuration, HidePanelDuration );
		CenterPos = GetPanelPos();
	}
}
