/*
 * Animates one short-lived label, optionally paired with a resource icon, that rises from a world
 * position, is projected to the screen each frame, bounces its scale at the start and fades near
 * the end. Battle, World, OldFlyingResourcesTextList and Depth must be set first, because each
 * setup method reads them to create the Text and Sprite2D through the world. Each Update advances
 * m_phase, and when the phase reaches its maximum the object adds itself to the old list.
 * Deactivate destroys the created objects and forces the phase to its end.
 */
using System;
using System.Collections.Generic;

public class FlyingResourcesText
{
	protected Battle							m_battle;
	protected World 							m_world;
	protected List<object>						m_oldFlyingResourcesTextList;

	/// <summary>
	/// Progress of the animation from Phase.MIN to Phase.MAX; every setup resets it to MIN and
	/// Deactivate forces it to MAX.
	/// </summary>
	protected Phase								m_phase = new Phase();
	protected FixedVector3						m_vPositionFrom;
	protected FixedVector3						m_vPositionTo;
	protected Text								m_text;
	protected Sprite2D							m_resourceIcon;
	protected int								m_nDepth;

	/// <summary>
	/// Peak text scale reached after the bounce; each setup overwrites it, and Setup keeps the
	/// 0.575 set by SetupDamage.
	/// </summary>
	protected FixedPoint						m_nTextScaleMax = (FixedPoint)(1);

	public FlyingResourcesText()
	{
	}

	public Battle Battle
	{
		get { return m_battle; }
		set { m_battle = value; }
	}

	public World World
	{
		get { return m_world; }
		set { m_world = value; }
	}

	public List<object> OldFlyingResourcesTextList
	{
		get { return m_oldFlyingResourcesTextList; }
		set { m_oldFlyingResourcesTextList = value; }
	}

	public int Depth
	{
		get { return m_nDepth; }
		set { m_nDepth = value; }
	}

	public void SetupPositveTextFlyUp(FixedVector3 vPosition, string strText)
	{
		m_phase.Value = Phase.MIN;
		m_vPositionFrom = vPosition;
		// Only z changes, the same axis Entity3D.Position writes to Unity's y.
		m_vPositionTo = vPosition + new FixedVector3((FixedPoint)(0), (FixedPoint)(0), Global.Consts.UI.FlyingResourcesText.FlyHeight);
		m_nTextScaleMax = (FixedPoint)(0.5f);

		// Create the text object.
		m_text = m_world.Texts.Create();
		m_text.Font = m_battle.CommonElements.FontSmall;
		m_text.Value = strText;
		m_text.ResizeToFitTextFixNoStretch();
		m_text.Depth = m_nDepth;
		m_text.Colour = m_battle.Game.SharedState.Side == ESide.Order ? Global.Consts.UI.FontColour.LevelUpOrder : Global.Consts.UI.FontColour.LevelUpChaos;
		m_resourceIcon = null;

		// Update the position.
		UpdatePosition();
	}

	public void SetupDamage(FixedVector3 vPosition, BattleResource nQuantity)
	{
		m_phase.Value = Phase.MIN;
		m_vPositionFrom = vPosition;
		m_vPositionTo = vPosition + new FixedVector3((FixedPoint)(0), (FixedPoint)(0), Global.Consts.UI.FlyingResourcesText.FlyHeight);
		string text = nQuantity.ToString();
		// Zero is shown without a sign; otherwise the sign depends only on the local side, not on
		// the amount's own sign.
		if(!nQuantity.IsZero()) {
			if(m_battle.Game.SharedState.Side == ESide.Order) {
				text = "-" + text;
			}
			else {
				text = "+" + text;
			}
		}
		m_nTextScaleMax = (FixedPoint)(0.575f);

		// Create the text object.
		m_text = m_world.Texts.Create();
		m_text.Font = m_battle.CommonElements.FontResources;
		m_text.Value = text;
		m_text.ResizeToFitTextFixNoStretch();
		m_text.Scale = (FixedPoint)(0.71875f);
		m_text.Depth = m_nDepth;
		m_text.Colour = Global.Consts.UI.FontColour.RageRes;
		m_resourceIcon = null;

		// Update the position.
		UpdatePosition();
	}

	protected FastTexture GetResourceIconTexture(BattleResource nAmount)
	{
		// The order of checks fixes the texture index for each type: 0, 1, 2, 3; any other
		// BattleResource type throws.
		if(nAmount is ChaosFood) {
			return m_battle.m_texAllResources[0];
		}
		else if(nAmount is Rage) {
			return m_battle.m_texAllResources[1];
		}
		else if(nAmount is OrderFood) {
			return m_battle.m_texAllResources[2];
		}
		else if(nAmount is Faith) {
			return m_battle.m_texAllResources[3];
		}

		throw new Exception("Resource type not found.");
	}

	public void Setup(FixedVector3 vPosition, BattleResource nAmount)
	{
		// Reuses SetupDamage to reset the phase, path and text object, then overwrites its colour
		// and value and adds an icon; the 0.575 scale maximum from SetupDamage stays in force.
		SetupDamage(vPosition, nAmount);

		m_text.Colour = m_battle.Game.SharedState.Side == ESide.Order ? Global.Consts.UI.FontColour.DefaultOrder : Global.Consts.UI.FontColour.DefaultChaos;
		m_text.Scale = (FixedPoint)(0.71875f);
		// Only a positive nonzero amount gets an explicit plus; zero and negative amounts show the
		// integer as it formats.
		m_text.Value = (nAmount.IsPositiveNonZero() ? "+" : string.Empty) + nAmount.GetUnsafeInt().ToString();

		m_resourceIcon = m_world.Sprites.Create();
		m_resourceIcon.Texture = GetResourceIconTexture(nAmount);
		m_resourceIcon.ResizeToTextureFixNoStretch();
		m_resourceIcon.Depth = m_nDepth;
		m_resourceIcon.Scale = (FixedPoint)(0.6f);

		// Rage and Faith colours replace the side colour set above; other types keep it.
		if(nAmount is Rage) {
			m_text.Colour = Global.Consts.UI.FontColour.RageRes;
		}
		if(nAmount is Faith) {
			m_text.Colour = Global.Consts.UI.FontColour.FaithResForOrder;
		}

		// Update the position.
		UpdatePosition();
	}

	public void Deactivate()
	{
		// Guarded on m_text, so a second call, or a call before any setup, does nothing; forcing
		// the phase to MAX makes later Update calls return at once.
		if(m_text != null) {
			m_world.Texts.Destroy(m_text);
			m_text = null;

			if(m_resourceIcon != null) {
				m_world.Sprites.Destroy(m_resourceIcon);
				m_resourceIcon = null;
			}

			m_phase.Value = Phase.MAX;
		}
	}

	protected void UpdatePosition()
	{
		// Blends the linear and squared phase equally, (p + p²) / 2, so the rise starts slow and
		// ends fast: p = 0.5 gives 0.375.
		FixedPoint fInterpolation = MathFixed.Lerp(m_phase.Value, m_phase.Value * m_phase.Value, (FixedPoint)(0.5f));

		FixedVector3 vEntityPos = FixedVector3.Lerp(m_vPositionFrom, m_vPositionTo, fInterpolation);
		// A null result means the point has no screen position, so the label is hidden by zero
		// alpha instead of moved.
		FixedVector3? vScreenPosition = m_world.ActiveCamera.GetWorldToScreen(vEntityPos);
		if(vScreenPosition.HasValue) {
			UnityEngine.Vector3 vRawScreenPosition = (UnityEngine.Vector3)vScreenPosition.Value;
			if(m_resourceIcon != null) {
				// Text moves right by half the icon's scaled width and the icon left by half the
				// text's scaled width plus a gap of 1/24 icon width, so the pair sits around the
				// projected point.
				m_text.CenterPos = new FixedVector2((FixedPoint)vRawScreenPosition.x + (m_resourceIcon.Width * m_resourceIcon.Scale / (FixedPoint)(2)), (FixedPoint)vRawScreenPosition.y);
				m_resourceIcon.CenterPos = new FixedVector2((FixedPoint)vRawScreenPosition.x - (m_text.Width * m_text.Scale / (FixedPoint)(2)) - (m_resourceIcon.Width * m_resourceIcon.Scale / (FixedPoint)(24)), (FixedPoint)vRawScreenPosition.y);
			}
			else {
				m_text.CenterPos = (FixedVector2)vRawScreenPosition;
			}
		}
		else {
			// This runs after Update has set the alpha, so it overrides the fade for that frame.
			m_text.Alpha = (FixedPoint)(0);
			if(m_resourceIcon != null) {
				m_resourceIcon.Alpha = (FixedPoint)(0);
			}
		}
	}

	public void Update(FixedPoint fDeltaTime, FixedPoint fAlphaMult)
	{
		// No point in continuing if we're already done.
		if(m_phase.IsAtMax()) {
			return;
		}

		// Increment our state phase.
		m_phase.Increment(fDeltaTime, Global.Consts.UI.FlyingResourcesText.AnimationDuration);
		// Fade the text near the end.
		FixedPoint fAlpha = (m_phase.InvValue < Global.Consts.UI.FlyingResourcesText.FadeOutPercentage ? (m_phase.InvValue / Global.Consts.UI.FlyingResourcesText.FadeOutPercentage) : (FixedPoint)(1)) * fAlphaMult;
		// Smoothly bounce the scale at the start to make the text feel more lively.
		FixedPoint fScale = (FixedPoint)(1);
		// Within the first ScaleBouncePercentage of the phase, b rescales it to 0..1 and the scale
		// is b + (1 − b)·sin((1 − (1 − b)²)·0.725π), rising from 0 at b = 0 to 1 at b = 1; b = 0.5
		// gives about 0.995. After that part of the phase the scale stays 1.
		if(m_phase.Value < Global.Consts.UI.FlyingResourcesText.ScaleBouncePercentage) {
			Phase bounceScalePhase = new Phase(m_phase.Value / Global.Consts.UI.FlyingResourcesText.ScaleBouncePercentage);
			fScale = bounceScalePhase.Value + (bounceScalePhase.InvValue * MathFixed.Sin((((FixedPoint)(1)) - (bounceScalePhase.InvValue * bounceScalePhase.InvValue)) * MathFixed.PI * ((FixedPoint)(0.725f))));
		}

		// Apply the alpha.
		m_text.Alpha = fAlpha;
		// The bounce factor is squared before it scales the peak, so 0.995 becomes about 0.99 of
		// m_nTextScaleMax. The alpha applied above is InvValue / FadeOutPercentage while InvValue
		// is below FadeOutPercentage, for example 0.1 / 0.2 = 0.5, times fAlphaMult.
		m_text.Scale = fScale * fScale * m_nTextScaleMax;
		if(m_resourceIcon != null) {
			m_resourceIcon.Alpha = fAlpha;
			// The icon uses the fixed 0.6 peak from Setup instead of m_nTextScaleMax.
			m_resourceIcon.Scale = fScale * fScale * ((FixedPoint)(0.6f));
		}

		// Update the position.
		UpdatePosition();

		// Destroy the sprites at the end of the phase.
		if(m_phase.IsAtMax()) {
			// The next Update returns early at MAX, so the object is added once per run; the Text
			// and Sprite2D stay alive until Deactivate is called.
			m_oldFlyingResourcesTextList.Add(this);
		}
	}
}
