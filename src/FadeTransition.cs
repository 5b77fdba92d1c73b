using System;
using UnityEngine;

/// <summary>
/// Fades the screen through a full-screen rectangle in the side's colour (also named A.SI): Fadein
/// takes the rectangle from opaque to clear, Fadeout from clear to opaque, Wait keeps it and only
/// lets the time run. The stage's per-frame event drives it (OnFinished); EFinished is raised once
/// when a fade has run its time.
/// </summary>
public class FadeTransition
{
	public enum FadeDirection
	{
		Fadein,
		Fadeout,
		Wait
	}

	/// <summary>FadeDirection under its A name.</summary>
	public enum RI
	{
		Fadein,
		Fadeout,
		Wait
	}

	private readonly ScreenRectangle m_rect;
	private readonly Phase m_phase = new Phase();
	private readonly FadeTransitionC m_slot;
	private FixedPoint m_duration = Global.Consts.Fade.FadeOutTime.Default;
	private FadeDirection m_direction = FadeDirection.Wait;
	private bool m_running;
	private TB m_loadingSprite;
	private bool m_loadingFollowsFade;

	public FadeTransition(ScreenRectangle rect)
	{
		m_rect = rect;
		m_slot = new FadeTransitionC(this);
	}

	public event EventHandler EFinished;

	/// <summary>SI.C: the finished event (+=) and, as an EventHandler, the per-frame handler.</summary>
	public FadeTransitionC C
	{
		get { return m_slot; }
		set { }
	}

	/// <summary>The fading rectangle.</summary>
	public ScreenRectangle D
	{
		get { return m_rect; }
	}

	public bool IsRunning
	{
		get { return m_running; }
	}

	public void PrepareFade(ESide side, FadeDirection direction, FixedPoint duration)
	{
		m_rect.Colour = side != ESide.Order ? Global.Consts.Fade.Colours.Chaos : Global.Consts.Fade.Colours.Order;
		m_direction = direction;
		m_duration = duration;
		m_phase.Value = Phase.MIN;
		m_running = true;
		ApplyAlpha();
	}

	/// <summary>Changes the running fade's duration.</summary>
	public void PrepareFade(FixedPoint duration)
	{
		m_duration = duration;
	}

	public void Start(ESide side, FadeDirection direction)
	{
		PrepareFade(side, direction, m_duration);
	}

	/// <summary>Ends a running fade at once, raising EFinished.</summary>
	public void TryForceFadeEnd()
	{
		if (!m_running)
			return;
		m_phase.Value = Phase.MAX;
		Finish();
	}

	/// <summary>
	/// Shows a loading picture above everything else at depth; it covers the screen when fillScreen
	/// is set, and fades with the rectangle when followFade is set.
	/// </summary>
	public void PrepareLoadingScreen(World world, FastTexture loading, bool fillScreen, bool followFade, int depth)
	{
		m_loadingSprite = world.Sprites.C();
		m_loadingSprite.Texture = loading;
		if (fillScreen)
			m_loadingSprite.FillScreen();
		else
		{
			m_loadingSprite.ResizeToTextureFixNoStretch();
			m_loadingSprite.Position = new FixedVector2(Stage.ScreenWidth / 2, Stage.ScreenHeight / 2);
		}
		m_loadingSprite.Depth = depth;
		m_loadingFollowsFade = followFade;
		m_loadingSprite.Alpha = followFade ? m_rect.Alpha : FixedPoint.One;
	}

	/// <summary>The per-frame handler.</summary>
	public void OnFinished(object sender, EventArgs e)
	{
		if (!m_running)
			return;
		// A fade of no duration is over at its first frame.
		if (m_duration <= FixedPoint.Zero)
			m_phase.Value = Phase.MAX;
		else
			m_phase.Increment((FixedPoint)Time.deltaTime, m_duration);
		ApplyAlpha();
		if (m_phase.IsAtMax())
			Finish();
	}

	private void ApplyAlpha()
	{
		if (m_direction == FadeDirection.Fadein)
			m_rect.Alpha = m_phase.InvValue;
		else if (m_direction == FadeDirection.Fadeout)
			m_rect.Alpha = m_phase.Value;
		if (m_loadingSprite != null && m_loadingFollowsFade)
			m_loadingSprite.Alpha = m_rect.Alpha;
	}

	private void Finish()
	{
		ApplyAlpha();
		m_running = false;
		EventHandler handler = EFinished;
		if (handler != null)
			handler(this, EventArgs.Empty);
	}
}

/// <summary>The value of FadeTransition.C.</summary>
public sealed class FadeTransitionC
{
	private readonly FadeTransition owner;

	internal FadeTransitionC(FadeTransition owner)
	{
		this.owner = owner;
	}

	public static FadeTransitionC operator +(FadeTransitionC slot, EventHandler handler)
	{
		slot.owner.EFinished += handler;
		return slot;
	}

	public static FadeTransitionC operator -(FadeTransitionC slot, EventHandler handler)
	{
		slot.owner.EFinished -= handler;
		return slot;
	}

	public static implicit operator EventHandler(FadeTransitionC slot)
	{
		return new EventHandler(slot.owner.OnFinished);
	}
}

/// <summary>FadeTransition members as the A and App.Battle2 code call them.</summary>
public static class FadeTransitionLetters
{
	public static void C(this FadeTransition fade, ESide side, FadeTransition.FadeDirection direction) { fade.Start(side, direction); }
	public static void C(this FadeTransition fade, ESide side, FadeTransition.RI direction) { fade.Start(side, (FadeTransition.FadeDirection)(int)direction); }
	public static void C(this FadeTransition fade, ESide side, FadeTransition.FadeDirection direction, FixedPoint duration) { fade.PrepareFade(side, direction, duration); }
	public static void C(this FadeTransition fade, World world, FastTexture loading, bool fillScreen, bool followFade, int depth) { fade.PrepareLoadingScreen(world, loading, fillScreen, followFade, depth); }
	/// <summary>True while no fade is running.</summary>
	public static bool C(this FadeTransition fade) { return !fade.IsRunning; }
}
