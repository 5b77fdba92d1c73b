/*
 * Plays a full-screen intro movie from a coroutine started in Start, waits a fixed span of frame
 * time, locks the screen to portrait, and sets MovieFinished so Update can switch to
 * strNextStageName.
 */
using UnityEngine;
using System.Collections;
 
using App.Battle2;
 
public class IntroVideo : Stage
{
	public string		strNextStageName;
	protected bool		MovieFinished	=	false;

	protected AnimationTimer	Holder	=	new AnimationTimer();
	
	public IEnumerator	PlayIntro()
	{
		Handheld.PlayFullScreenMovie("Intro_Video_halfres.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFill);
	
		// Yields one frame per pass until the summed FTime.msDelta reaches 27500.
		for (int n = 0 ; n < 27500; n += FTime.msDelta)
		{
			yield return null;
		}
		
		Screen.orientation				=	ScreenOrientation.Portrait;
		Screen.autorotateToPortrait		=	false;
		Screen.autorotateToPortraitUpsideDown  = false;
		Screen.autorotateToLandscapeLeft  = false;
		Screen.autorotateToLandscapeRight = false;

		// Update switches stages only if this global flag is true.
		MovieFinished = Global.Const.bStageWithVideoDone;
		
		yield break;
	}

	public void Start()
	{
		StartCoroutine(PlayIntro());
	}

	public override void Update(World2 world, Measure delta)
	{
		base.Update(world, delta);
	
		if (MovieFinished)
		{
			Game.SetStage(strNextStageName);
		}
	}

}
