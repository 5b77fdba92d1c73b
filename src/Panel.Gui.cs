using System;
using UnityEngine;

/// <summary>
/// Panel under the names of the other code versions: A.Panel (Position, Effects, DoVisibilityChanged,
/// ShowDuration …), the BG letters (F, m_panelCommonElements, set_G/set_H, UpdatePanelLayout …) and PanelBase (F, PanelMode).
/// </summary>
public abstract partial class Panel
{
	/// <summary>BG.AG: the offscreen states under the obfuscated name.</summary>
	public enum AG
	{
		Hidden,
		Pushed,
		CustomPos,
		// The letters the achievements pager (QH) sets before it slides a panel from a custom
		// position: snap back (H), settle (I), from the previous (J) and from the next panel (K).
		H = CustomPos,
		I = CustomPos,
		J = CustomPos,
		K = CustomPos
	}

	/// <summary>PanelBase.PanelMode: the offscreen states under the other descriptive name.</summary>
	public enum PanelMode
	{
		Hidden,
		Pushed,
		CustomPos
	}

	protected CommonElements m_panelCommonElements;

	internal CommonElements CommonElements
	{
		get { return m_panelCommonElements; }
	}

	/// <summary>Called after Visible changes, under the names the other versions override.</summary>
	protected virtual void DoVisibilityChanged()
	{
	}

	protected virtual void E()
	{
	}

	protected virtual void OnSmartDisable()
	{
	}

	public PanelContext F
	{
		get { return new PanelContext(this); }
		set { value.ApplyTo(this); }
	}

	/// <summary>The panel's game, shared state and world, and its place on screen, as one value.</summary>
	protected PanelContext Background
	{
		get { return new PanelContext(this); }
	}

	protected Game LeaderboardHelper
	{
		get { return m_game; }
	}

	protected LockedEntitiesManager Effects
	{
		get { return m_lockedEntitiesManager; }
	}

	public FixedVector2 Position
	{
		get { return CenterPos; }
		protected set { CenterPos = value; }
	}

	public Phase Move
	{
		get { return m_visibilityPhase; }
	}

	public FixedPoint ShowDuration
	{
		get { return ShowPanelDuration; }
		set { ShowPanelDuration = value; }
	}

	public FixedPoint HideDuration
	{
		get { return HidePanelDuration; }
		set { HidePanelDuration = value; }
	}

	internal void SetCenterPos(FixedVector2 centre)
	{
		CenterPos = centre;
	}

	internal SharedState ContextSharedState
	{
		get { return SharedState; }
	}

	internal World ContextWorld
	{
		get { return World; }
	}

	/// <summary>True once the panel has fully slid in.</summary>
	protected bool IsFullyShown()
	{
		return m_visibilityPhase.IsAtMax();
	}

	protected void UpdatePanelLayout()
	{
		UpdatePanel();
	}
}

/// <summary>
/// The value of the panels' F (and Background): reads as the panel's visibility, shared state, world
/// or centre; is set from a title, a centre, a visibility or an offscreen state.
/// </summary>
public sealed class PanelContext
{
	private readonly Panel panel;
	private readonly object value;

	internal PanelContext(Panel panel)
	{
		this.panel = panel;
	}

	private PanelContext(object value)
	{
		this.value = value;
	}

	public static implicit operator PanelContext(string title) { return new PanelContext(title); }
	public static implicit operator PanelContext(FixedVector2 centre) { return new PanelContext(centre); }
	public static implicit operator PanelContext(bool visible) { return new PanelContext(visible); }
	public static implicit operator PanelContext(Panel.EOffscreenState state) { return new PanelContext(state); }
	public static implicit operator PanelContext(Panel.AG state) { return new PanelContext((Panel.EOffscreenState)(int)state); }
	public static implicit operator PanelContext(Panel.PanelMode state) { return new PanelContext((Panel.EOffscreenState)(int)state); }

	public static implicit operator bool(PanelContext c) { return c.panel.Visible; }
	public static implicit operator SharedState(PanelContext c) { return c.panel.ContextSharedState; }
	public static implicit operator App.Battle2.World2(PanelContext c) { return c.panel.ContextWorld; }
	public static implicit operator FixedVector2(PanelContext c) { return c.panel.CenterPos; }

	internal void ApplyTo(Panel target)
	{
		if (value is string)
			target.Title = (string)value;
		else if (value is FixedVector2)
			target.SetCenterPos((FixedVector2)value);
		else if (value is bool)
			target.Visible = (bool)value;
		else if (value is Panel.EOffscreenState)
			target.OffscreenState = (Panel.EOffscreenState)value;
	}

	private SharedState State
	{
		get { return panel.ContextSharedState; }
	}

	public ESide Side { get { return State.Side; } }

	// The shared state's members the A panels read through F()/get_F().
	public EDifficulty LastDifficulty { get { return State.LastDifficulty; } }
	public int MapNumber { get { return State.MapNumber; } }
	public ELastGame LastGame { get { return State.LastGame; } }
	public Diamonds RewardDiamonds { get { return State.RewardDiamonds; } }
	public EGameType GameType { get { return State.GameType; } }
	public ItemDataManager ItemManager { get { return State.ItemManager; } }
	public AchievementsCollection Achievements { get { return State.Achievements; } }
	public string LastPrices { get { return State.LastPrices; } }
	public bool FacebookLoginRewarded { get { return State.FacebookLoginRewarded; } }
	public bool TwitterLoginRewarded { get { return State.TwitterLoginRewarded; } }
	public string OneTimeOfferLastPrice { get { return State.OneTimeOfferLastPrice; } set { State.OneTimeOfferLastPrice = value; } }
	public bool OneTimeOfferEnded { get { return State.OneTimeOfferEnded; } set { State.OneTimeOfferEnded = value; } }
	public bool OneTimeOfferPurchaseInProgress { get { return State.OneTimeOfferPurchaseInProgress; } set { State.OneTimeOfferPurchaseInProgress = value; } }
	public bool CheckForRewards { get { return State.CheckForRewards; } set { State.CheckForRewards = value; } }
	public bool CheckForUpdates { get { return State.CheckForUpdates; } set { State.CheckForUpdates = value; } }
	public string PrivatePassword { get { return State.PrivatePassword; } set { State.PrivatePassword = value; } }
	public string TempPlayerName { get { return State.TempPlayerName; } set { State.TempPlayerName = value; } }

	public PanelTexts Texts { get { return new PanelTexts(panel); } }

	public App.Battle2.SpriteLayer Sprites { get { return panel.ContextWorld.Sprites; } }

	public App.Battle2.RectangleLayer Rectangles { get { return panel.ContextWorld.Rectangles; } }

	public FixedPoint CenterX { get { return panel.CenterPos.x; } }

	public FixedPoint CenterY { get { return panel.CenterPos.y; } }

	/// <summary>Whether the panel has fully slid in (the phase's D()).</summary>
	public bool D()
	{
		return panel.VisibilityPhase.IsAtMax();
	}

	/// <summary>The visibility phase's value.</summary>
	public FixedPoint C
	{
		get { return panel.VisibilityPhase.Value; }
		set { panel.VisibilityPhase.Value = value; }
	}
}

/// <summary>
/// PanelContext.Texts: the shared state's localised texts (C) and the world's text labels (Add).
/// </summary>
public struct PanelTexts
{
	private readonly Panel panel;

	internal PanelTexts(Panel panel)
	{
		this.panel = panel;
	}

	public string C(string key)
	{
		return panel.ContextSharedState.Texts.C(key);
	}

	public App.Battle2.TextLabel C()
	{
		return panel.ContextWorld.Texts.C();
	}

	public App.Battle2.TextLabel Add()
	{
		return panel.ContextWorld.Texts.Add();
	}

	public static implicit operator A.WM(PanelTexts texts)
	{
		return texts.panel.ContextSharedState.Texts;
	}
}

/// <summary>
/// The panel base of the A code: Panel with the BG letters as methods (get_F(), F(), set_F(…),
/// set_G/set_H …). They are methods here because the A panels call them without a receiver or
/// through base, where C# finds no extension methods, and Panel's property F reserves get_F/set_F.
/// </summary>
public abstract class BG : Panel
{
	protected BG(Stage stage, CommonElements commonElements, FixedPoint width, FixedPoint height, string title, FastTexture closeTexture, int depth)
		: base(stage, commonElements, width, height, title, closeTexture, depth)
	{
	}

	public PanelContext F() { return new PanelContext(this); }
	public PanelContext get_F() { return new PanelContext(this); }
	/// <summary>F(dt), run at the end of an update: moves the locked children with their parents (as m_lockedEntitiesManager.D()).</summary>
	protected void F(FixedPoint deltaTime) { m_lockedEntitiesManager.Update(); }
	public void set_F(string title) { Title = title; }
	public void set_F(FixedVector2 centre) { SetCenterPos(centre); }
	public void set_F(AG state) { OffscreenState = (EOffscreenState)(int)state; }
}
