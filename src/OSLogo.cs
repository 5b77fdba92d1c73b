/*
 * Shows a splash logo between black layers, runs a fade over it, and then hands off to the next
 * stage. m_type picks one of two roles. In the fade-in role, when the fade ends, the stage stores
 * the current time in SharedState and loads the next scene. In the fade-out role, the stage counts
 * on from that stored time and starts the closing fade once splashDelay is reached; when that fade
 * finishes, the stage switches.
 */
using System;
using UnityEngine;

using App.Battle2;

public class OSLogo : Stage
{
    public enum SplashVariant
    {
        Default,
        Quick,
        Extended,
        Fallback,
        Legacy
    }

	private readonly Measure	splashDelay	=	Global.Consts.SplashScreenDelay;
	
	public FastTexture		m_texOSLogo;
	
	public FadeTransition.FadeDirection	m_type = FadeTransition.FadeDirection.Fadein;
		
	private FadeTransition		fade;
	
	/// <summary>
	/// True only in the fade-out role, until the closing fade starts.
	/// </summary>
	private bool			waiting;
	private ArrowSprite	logoSprite;
	private bool 			wasPressed;
	
	private	Measure	elapsed	=	Measure.From(0),
					fadeTime	=	Measure.From(0);
	
	private string	NextStage
	{
		get
		{
			if (Application.loadedLevelName == "OSLogos")
			{
				return "IntroVideo";
			}

			if(Global.Defines.IsBattleTowers1)
				return "Main_Towers1";
			else
				return "Main_Support";
		}
	}
	
	public override void Enter(World2 world)
	{
		base.Enter(world);
		
		m_texOSLogo.Awake(1f);
		
        // Depths are backdrop 0, logo 1 and fade overlay 2, so an opaque overlay hides the logo.
        ScreenRectangle	rctBlackScreen = world.Rectangles.GetRectangle();
            rctBlackScreen.SetBounds();
            rctBlackScreen.Color = Color.black;
            rctBlackScreen.Depth =   0;

        logoSprite	=	world.Sprites.GetSprite();
        logoSprite.IMAGE	=	m_texOSLogo;
        logoSprite.SetBounds();
        logoSprite.Position	=	PanelPosition.FromPixels(new Vector2(Stage.ScreenWidth / 2, Stage.ScreenHeight / 2));
        logoSprite.Depth	=	1;

        ScreenRectangle	rctFadeOut	=	world.Rectangles.GetRectangle();
		rctFadeOut.SetBounds();
		rctFadeOut.Color = Color.black;
		rctFadeOut.Depth = 2;
		
		fade	=	new FadeTransition(rctFadeOut);
		// The stage switch happens here, when the fade completes.
		fade.EFinished	+=	new EventHandler(OnSplashFinished);
		EFinished	+=	new EventHandler(fade.OnFinished);
		
		if(m_type == FadeTransition.FadeDirection.Fadein)
		{
			rctFadeOut.Opacity	=	Measure.From(0.0f);
			fadeTime	=	Global.Consts.Fade.FadeInTime.SplashScreen;
			fade.PrepareFade(ESide.Order, FadeTransition.FadeDirection.Wait, fadeTime);
		}
		else
		{
			rctFadeOut.Opacity	=	Measure.From(1.0f);
			waiting	=	true;
			// elapsed starts with the time since the fade-in role stored its timestamp. For
			// example, stored at 10 s and entered at 12 s gives 2 s.
			elapsed	=	Measure.Subtract(Measure.From(UnityEngine.Time.realtimeSinceStartup), this.SharedState.SecondsBeforeSplashScreen);
			fadeTime	=	Global.Consts.Fade.FadeOutTime.SplashScreen;
		}
	}
	
	protected void OnSplashFinished(object a_sender, EventArgs a_eventArgs)
	{
		if(m_type == FadeTransition.FadeDirection.Fadein)
		{
			this.SharedState.SecondsBeforeSplashScreen = Measure.From(UnityEngine.Time.realtimeSinceStartup);
            this.SharedState.NextStageName = NextStage;
			this.Game.SetSceneChange();
			this.Game.LoadStage(NextStage);
		}
		else
		{
			this.Game.SetStage(NextStage);
		}
	}
	
	public override void Update(World2 world, Measure delta)
	{
		base.Update(world, delta);
		
		elapsed	=	Measure.Add(elapsed, delta);
		
		// A tap counts on release. Adding splashDelay lets the threshold check below pass on this
		// frame in the fade-out role, and the fast fade time is used.
		if(wasPressed && !this.Game.Stylus.IsDown)
		{
			elapsed	=	Measure.Add(elapsed, splashDelay);
			
			fadeTime	=	m_type != FadeTransition.FadeDirection.Fadein
					? Global.Consts.Fade.FadeOutTime.FastSplashScreen
					: Global.Consts.Fade.FadeInTime.FastSplashScreen;
			
			fade.PrepareFade(fadeTime);
			wasPressed	=	false;
		}
		else
		{
			wasPressed	=	this.Game.Stylus.IsDown;
		}
		
		if(waiting && Measure.IsAtLeast(elapsed, splashDelay))
		{
			fade.TryForceFadeEnd();
			fade.PrepareFade(ESide.Order, FadeTransition.FadeDirection.Fadeout, fadeTime);
			
			// After this, OnSplashFinished takes the SetStage branch.
			m_type	=	FadeTransition.FadeDirection.Wait;
			waiting	=	false;
		}
	}
}
