/*
 * Starts the game through Player.Run for a set number of frames, with an input script and a first
 * scene. Each test then finds the Game component by name and checks the state it reached: which
 * stage is running, scene changes, stylus input, side switching and the hand-over of bought
 * currency. IngameResourcesIncome aliases GameData.CurrencyGrant so the assertions read in the
 * game's own terms.
 */
using IngameResourcesIncome = GameData.CurrencyGrant;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The start through the Player: the Game component, its stages, scene loads and input.</summary>
public class StartTests
{
	internal static string[] Run(int frames, string script, string firstScene)
	{
		StringWriter output = new StringWriter();
		Player.Options options = new Player.Options();
		options.Frames = frames;
		options.Script = script;
		options.FirstScene = firstScene;
		// A fresh temp file per run keeps stored preferences from one run from leaking into the
		// next.
		options.PrefsPath = Path.GetTempFileName();
		Player.Run(options, output);
		// Trimming before matching drops surrounding whitespace and any carriage return, so only
		// stage lines are compared.
		return output.ToString().Split('\n').Select(line => line.Trim()).Where(line => line.StartsWith("stage: ")).ToArray();
	}

	internal static Game TheGame()
	{
		return GameObject.Find(Scenes.GameObjectName).GetComponent<Game>();
	}

	[Fact]
	public void TheFirstSceneStartsTheSplashStage()
	{
		Assert.Equal(new[] { "stage: OSLogo" }, Run(5, "", "OSLogos"));
		Assert.IsType<OSLogo>(TheGame().StageManager.StageCurrent);
	}

	[Fact]
	public void IntroMovieWaitsItsTimeThenSwitchesToTheNextStage()
	{
		// Within 800 frames the movie is still playing; by 900 it has handed over to OSLogo.
		Assert.Equal(new[] { "stage: IntroVideo" }, Run(800, "", "IntroVideo"));
		Assert.Equal(new[] { "stage: IntroVideo", "stage: OSLogo" }, Run(900, "", "IntroVideo"));
	}

	[Fact]
	public void ASceneChangeStartsTheNamedStageOfTheLoadedScene()
	{
		Run(2, "", "OSLogos");
		Game game = TheGame();
		game.SharedState.NextStageName = "IntroVideo";
		game.SetSceneChange();
		// The scene change must be flagged and the stage loaded before the frame that applies
		// them.
		game.LoadStage("IntroVideo");
		Engine.Frame();

		Assert.Equal("IntroVideo", Application.loadedLevelName);
		Assert.Same(game, TheGame());
		Assert.IsType<IntroVideo>(game.StageManager.StageCurrent);
	}

	[Fact]
	public void TouchesReachTheStylusOnlyWhileItIsEnabled()
	{
		// The assertions expect this script to leave the stylus pressed at 100, 50.
		Run(3, "1 down 100 50", "OSLogos");
		Game game = TheGame();
		Assert.True(game.Stylus.IsDown);
		Assert.Equal(100, game.Stylus.PosX);
		Assert.Equal(50, game.Stylus.PosY);

		Engine.PointerUp(0f, 0f);
		Engine.Frame();
		Engine.Frame();
		Assert.False(game.Stylus.IsDown);
		// While disabled, a press leaves IsDown false but still records ClickAttempt.
		game.Stylus.Enabled = false;
		Engine.PointerDown(10f, 700f);
		Engine.Frame();
		Assert.False(game.Stylus.IsDown);
		Assert.True(game.Stylus.ClickAttempt);
	}

	[Fact]
	public void APendingSideTakesEffectAtTheNextStageSwitch()
	{
		Run(2, "", "OSLogos");
		Game game = TheGame();
		game.SharedState.Side = ESide.Order;
		game.SharedState.NextSide = ESide.Chaos;
		game.SharedState.NextStageName = "IntroVideo";
		game.SetSceneChange();
		game.LoadStage("IntroVideo");
		Engine.Frame();

		Assert.Equal(ESide.Chaos, game.SharedState.Side);
		Assert.Equal(ESide.Unknown, game.SharedState.NextSide);
	}

	[Fact]
	public void BoughtCurrencyWaitsUntilItIsHandedOver()
	{
		Run(1, "", "OSLogos");
		Game game = TheGame();
		Assert.Null(game.GetIngameResourcesIncome());

		// The diamond notification is queued before the gold grant, so diamonds come out first.
		game.AddPendingCurrencyNotification('D', 50);
		game.AddCurrency('G', 1000);
		IngameResourcesIncome first = game.GetIngameResourcesIncome();
		Assert.Equal(ECurrency.Diamonds, first.Currency);
		Assert.Equal(50, first.Amount);

		// Handing over the first entry lets the gold grant come next, and a second hand-over
		// empties the queue, so the lookup returns null.
		game.OnIngameResourcesIncomeGiven();
		IngameResourcesIncome second = game.GetPendingMessage();
		Assert.Equal(ECurrency.Gold, second.Currency);
		Assert.Equal(1000, second.Amount);

		game.OnIngameResourcesIncomeGiven();
		Assert.Null(game.GetIngameResourcesIncome());
	}
}
