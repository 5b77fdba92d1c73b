using UnityEngine;
using App.Battle2;

/// <summary>
/// The battle stage's setup step: it finds the scene's element components, builds the battle's
/// parts (god, camera, warrior and level-object lists, dead souls, projectiles, HUD, input,
/// tutorial, fade, network session), places the scene's level objects and applies the scene's
/// starting settings.
/// </summary>
public partial class Battle
{
	/// <summary>Screen layers of the help bubble and of the story narrator, above the HUD.</summary>
	private const int HelperLayer = 20, QuickInfoLayer = 25, StoryLayer = 30;

	private WarriorSoul leveledWarriorSoul;
	private BuildingSoul sellCandidate;

	/// <summary>The warrior lists, kept on the world.</summary>
	public UnitManager Warriors
	{
		get { return World.Warriors; }
		private set { World.Warriors = value; }
	}

	/// <summary>True while the player has the battle paused (the pause menu is open).</summary>
	public bool IsUserPaused()
	{
		return IsInPausedState();
	}

	public override void Enter(World2 world)
	{
		base.Enter(world);

		ItemManager = SharedState.ItemManager;
		Multiplayer = SharedState.GameType == EGameType.Multiplayer;
		GameState = EGameState.Playing;

		// The side-specific element objects are named after their component, prefixed with the
		// side (ElementsManager.GetElements, as SharedPanels.cs finds its elements).
		CommonElements = ElementLoader.C<CommonElements>(ResourceText.ReadString(268045), SharedState.Side);
		MissionElements = ElementLoader.C<MissionsPanelElements>(ResourceText.ReadString(267965), SharedState.Side);
		LoginPanelElements = ElementLoader.C<LoginPanelElements>(ResourceText.ReadString(268008), SharedState.Side);
		// Their textures are set up and the fonts built, as EndGame does with the same three.
		ElementLoader.C(CommonElements);
		ElementLoader.C(MissionElements);
		ElementLoader.C(LoginPanelElements);
		SharedElements = ElementsManager.GetElements<SharedPanelsElements>("SharedPanelsElements", SharedState.Side);
		ShopElements = ElementsManager.GetElements<ShopElements>("ShopElements", SharedState.Side);
		MarketElements = ElementsManager.GetElements<MarketplaceElements>(typeof(MarketplaceElements).Name, SharedState.Side);
		TutorialElements = ElementsManager.GetElements<TutorialElements>(typeof(TutorialElements).Name, SharedState.Side);
		AchievementsElements = ElementsManager.GetElements<AchievementsElements>(typeof(AchievementsElements).Name, SharedState.Side);

		GameResourcesCurrent = new ResourceStore();
		resourceIcons = new ResourceStore();

		God = new Deity(Game, this, world);
		world.God = God;
		CameraSoul = God.GetCamera().N;
		targetingManager.SetBattle(this);
		lights.Init(battleTime);
		GameplayMusic = new MusicController(Game.MusicPlayer, new AudioClip[] { null, m_musicMorning, m_musicDay, m_musicEvening, m_musicNight });
		SceneRenderer = new BattleRenderer(m_texProjectileTails);

		CreateBattleObjects(world);
		world.DeadWarriorSoulsManager = new WarriorManager(this);
		ProjectilesManager = new ProjectileManager(this);

		// The HUD's pause panel reads the mission states when it is built.
		MissionStatus = new MissionTracker(this);
		RelatedButtons = new ButtonGroup(Game.Stylus, Game.SoundPlayer);
		GUI = new BattleHud(Game, this, m_sndMenuClick, GameResourcesCurrent, RelatedButtons);
		GUI.Setup(world);
		BattleInput = new BattleInputHandler(this, world, RelatedButtons, Game.Stylus, GUI.Market);
		Helper = new HelpOverlay(this, CommonElements.m_texContextHelp, m_sndContextHelpPopup, CommonElements.FontSmall, HelperLayer);
		QuickInfo = new QuickInfoPanel(this, QuickInfoLayer);
		// The tutorial scene and the battles with an intro run the tutorial's step machine (the
		// intro's twin is left out; BattleIntro names the same class and stays unset). The
		// narrator comes first: the tutorial takes it over in its constructor.
		if (IsBattleSceneLoaded() || HasBattleIntro)
		{
			StoryManager = new TutorialOverlay(world, this, RelatedButtons, m_sndContextHelpPopup, SharedState.Side, StoryLayer);
			Tutorial = new Tutorial(this);
		}
		// Unlocks show in the quick-info panel; automatch games keep achievement progress
		// unchanged. The cleanup step (OnStageRefresh) detaches again.
		SharedState.Achievements.C(Game, SharedState.Side, Multiplayer && SharedState.MultiplayerGameType != EMultiplayerGameType.Private, OnAchievementUnlocked);

		ScreenRectangle fadeRectangle = world.Rectangles.Create();
		fadeRectangle.FitToStage();
		Fade = new FadeTransition(fadeRectangle);
		Fade.EFinished += OnFadeFinished;
		UpdateEvent += Fade.OnFinished;

		LoadMarketplaceItems();
		foreach (EMarketplaceItem item in availableItems)
		{
			EMarketplaceItemType type = Marketplace.GetItemType(item);
			if (type == EMarketplaceItemType.Spell || type == EMarketplaceItemType.Enchantment)
			{
				if (Marketplace.SideOf(item) == ESide.Order)
				{
					CanOrderUseFaith = true;
				}
				else
				{
					CanChaosUseRage = true;
				}
			}
		}

		if (Multiplayer)
		{
			NetworkManager = new NetworkSession();
			NetworkManager.Start(this, Game);
		}
		else
		{
			CollectPlacedLevelObjs();
			SelectCameraFocus();
			RefreshGuiLevel();
			World.DeadWarriorSoulsManager.Refresh(ELevelObj.Castle);
			World.DeadWarriorSoulsManager.Refresh(ELevelObj.MainCamp);
			ApplyInitialSettings(world);
		}

		autoSpawn = new AutoSpawn();
		autoSpawn.C(this);
		ai.C(this, Game);
		SetDayTime(battleTime.DayTime, battleTime.DayTimer.Progress);
		ReloadTextures();
	}
}
