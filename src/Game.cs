using System;
using UnityEngine;

using App.Battle2;

/// <summary>
/// The component the engine starts. It lives across scene loads, owns the world, the shared state,
/// the stage manager, the input device, the audio sources and the platform wrappers, and drives the
/// current stage every frame.
/// </summary>
public class Game : MonoBehaviour
{
	/// <summary>Initial sizes of the world's screen-element pools.</summary>
	private const int RectanglePoolSize = 32, SpritePoolSize = 64, TextPoolSize = 64;

	/// <summary>The stage to start in the first scene (scene data).</summary>
	public string FirstStageName;

	/// <summary>Set between SetSceneChange and the load of the next scene.</summary>
	private bool sceneChangePending;

	public static IGeneralWrappers Wrappers { get; private set; }

	public World World { get; private set; }

	public SharedState SharedState { get; private set; }

	public StageManager StageManager { get; private set; }

	public StylusDevice Stylus { get; private set; }

	public AudioSource SoundPlayer { get; private set; }

	public AudioSource MusicPlayer { get; private set; }

	public ITwitterWrapper TwitterWrapper { get; private set; }

	public SharedStateManager SharedStateManager { get; private set; }

	public MainServerCommunications MainServerCommunications { get; private set; }

	public A.FN ActionServer { get; private set; }

	public IOpenGraph OpenGraph { get; private set; }

	public InAppPurchases InAppPurchases { get; private set; }

	public A.PL DeviceLocationRefresher { get; private set; }

	public A.YO GlobalScoreTracker { get; private set; }

	public PlayersScoreTracker PlayersScoreTracker { get; private set; }

	/// <summary>The scene in which a battle last ran; EndGame's replay loads it again.</summary>
	public string LastGameplaySceneName { get; private set; }

	public void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
		Wrappers = new NullGeneralWrappers();
		TwitterWrapper = new NullTwitterWrapper();
		SharedState = gameObject.AddComponent<SharedState>();
		SoundPlayer = gameObject.AddComponent<AudioSource>();
		MusicPlayer = gameObject.AddComponent<AudioSource>();
		// Input is on from the start; the tutorial turns it off and on again.
		Stylus = new StylusDevice();
		Stylus.Enabled = true;
		StageManager = new StageManager(this);
		ResetWorld();
		SharedState.Texts = SlowlyBuildAllTexts();
		SharedStateManager = new SharedStateManager(this);
		OpenGraph = new NullOpenGraph();
		MainServerCommunications = new MainServerCommunications(this);
		MainServerCommunications.FacebookBinding = new FacebookBinding();
		ActionServer = new A.FN(this);
		InAppPurchases = AndroidInAppPurchases.GetInstance(this);
		PlayersScoreTracker = new PlayersScoreTracker(SharedState);
		GlobalScoreTracker = new A.YO(this);
		DeviceLocationRefresher = new A.PL(this);
	}

	public static Texts SlowlyBuildAllTexts()
	{
		return new Texts(new TextAsset());
	}

	public void WriteSharedState()
	{
		SharedStateManager.SaveSharedState();
	}

	/// <summary>Plays a music clip, unless it is already playing.</summary>
	public void C(AudioClip music)
	{
		if (MusicPlayer.clip != music || !MusicPlayer.isPlaying)
		{
			MusicPlayer.clip = music;
			MusicPlayer.Play();
		}
	}

	/// <summary>Reports a tutorial step to the platform's analytics.</summary>
	public void C(int step, string stepName)
	{
		Wrappers.OnLogGameEvent(stepName + " " + step);
	}

	/// <summary>
	/// The closing line of a shared result (after the result and progress lines). The code holds
	/// no text for it, so the line stays empty.
	/// </summary>
	public static string GetShareClosingLine()
	{
		return string.Empty;
	}

	/// <summary>Saves the state when the player leaves the tutorial.</summary>
	public void G()
	{
		WriteSharedState();
	}

	/// <summary>Asks Twitter to follow the maker's account for a logged-in player.</summary>
	public void FollowTalriTecOnTwitter()
	{
		if (TwitterWrapper.isLoggedIn())
		{
			TwitterWrapper.performRequest("POST", "friendships/create.json", new System.Collections.Generic.Dictionary<string, string>());
		}
	}

	public void Z()
	{
		FollowTalriTecOnTwitter();
	}

	/// <summary>The id this device reports to the servers.</summary>
	public string GetUniqueDeviceID()
	{
		return Wrappers.GetUniqueDeviceID();
	}

	/// <summary>
	/// Queues bought currency (`G`old or `D`iamonds) in the saved state until a panel hands it
	/// over; one `<currency><amount>,` entry each. The purchase code saves the state after it.
	/// </summary>
	public void AddPendingCurrencyNotification(char currency, int amount)
	{
		SharedState.PendingPurchaseNotifications += currency.ToString() + amount + ",";
	}

	public void AddCurrency(char currency, int amount)
	{
		AddPendingCurrencyNotification(currency, amount);
	}

	public void C(char currency, int amount)
	{
		AddPendingCurrencyNotification(currency, amount);
	}

	/// <summary>The oldest pending grant, or null when nothing is waiting.</summary>
	public IngameResourcesIncome GetIngameResourcesIncome()
	{
		string pending = SharedState.PendingPurchaseNotifications;
		if (string.IsNullOrEmpty(pending))
		{
			return null;
		}
		string entry = pending.Substring(0, pending.IndexOf(','));
		IngameResourcesIncome income = new IngameResourcesIncome();
		income.Reason = IngameResourcesIncome.EReason.Purchase;
		income.Currency = entry[0] == 'D' ? ECurrency.Diamonds : ECurrency.Gold;
		income.Amount = int.Parse(entry.Substring(1));
		return income;
	}

	public PendingMessage GetPendingMessage()
	{
		return GetIngameResourcesIncome();
	}

	public void OnIngameResourcesIncomeGiven()
	{
		string pending = SharedState.PendingPurchaseNotifications;
		SharedState.PendingPurchaseNotifications = pending.Substring(pending.IndexOf(',') + 1);
	}

	public void Start()
	{
		SetStage(FirstStageName);
	}

	public void Update()
	{
		Stylus.Update();
		if (!sceneChangePending)
		{
			StageManager.Update();
		}
	}

	/// <summary>The new scene's stage is the one the caller named in SharedState.NextStageName.</summary>
	public void OnLevelWasLoaded(int level)
	{
		if (sceneChangePending)
		{
			sceneChangePending = false;
			SetStage(SharedState.NextStageName);
		}
	}

	/// <summary>Fresh screen layers for the next stage.</summary>
	public void ResetWorld()
	{
		World2 world = new World2();
		world.Rectangles = new RectangleLayer(world, RectanglePoolSize);
		world.Sprites = new SpriteLayer(world, SpritePoolSize);
		world.Texts = new TextLayer(world, TextPoolSize);
		World = world;
	}

	/// <summary>Switches to the stage of that name in the current scene.</summary>
	public void SetStage(string stageName)
	{
		GameObject stageObject = GameObject.Find(stageName);
		Stage stage = stageObject != null ? stageObject.GetComponent<Stage>() : null;
		if (stage == null)
		{
			Debug.LogError("No stage " + stageName + " in " + Application.loadedLevelName);
			return;
		}
		if (stage is Battle)
		{
			LastGameplaySceneName = Application.loadedLevelName;
		}
		StageManager.SwitchToStage(stage);
	}

	public void E(string stageName)
	{
		SetStage(stageName);
	}

	/// <summary>Stops driving the current stage until the next scene is loaded.</summary>
	public void SetSceneChange()
	{
		sceneChangePending = true;
	}

	public void H()
	{
		SetSceneChange();
	}

	public void HandleChangingToNextStage()
	{
		SetSceneChange();
	}

	public void LoadStage(string sceneName)
	{
		Application.LoadLevel(sceneName);
	}

	public void C(string sceneName)
	{
		LoadStage(sceneName);
	}

	public void UpdateCurrentStageName(string sceneName)
	{
		LoadStage(sceneName);
	}

	/// <summary>Render hook, called from the camera after it renders.</summary>
	public void CB()
	{
		if (StageManager.StageCurrent != null)
		{
			StageManager.StageCurrent.RenderWorld(World);
		}
	}
}
