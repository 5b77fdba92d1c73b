using System;
using System.Collections.Generic;
using App.Battle2;
using UnityEngine;

public partial class Battle : Stage
{
  /// <summary>
  /// Thirty-two named slots, Slot0 through Slot31, which take the default underlying values 0 to 31
  /// because none is given explicitly.
  /// </summary>
  public enum BattleSlot
  {
    Slot0,
    Slot1,
    Slot2,
    Slot3,
    Slot4,
    Slot5,
    Slot6,
    Slot7,
    Slot8,
    Slot9,
    Slot10,
    Slot11,
    Slot12,
    Slot13,
    Slot14,
    Slot15,
    Slot16,
    Slot17,
    Slot18,
    Slot19,
    Slot20,
    Slot21,
    Slot22,
    Slot23,
    Slot24,
    Slot25,
    Slot26,
    Slot27,
    Slot28,
    Slot29,
    Slot30,
    Slot31
  }

  public bool HasBattleIntro;

  /// <summary>
  /// Pure white texture; ReloadTextures reapplies its filter value together with the other GUI
  /// textures.
  /// </summary>
  public FastTexture m_texPureWhite;
  /// <summary>
  /// Draws the projectiles in OnCameraRender, using the active camera position and the current
  /// light colour.
  /// </summary>
  protected BattleRenderer SceneRenderer;

  /// <summary>
  /// GUI textures. ReloadTextures reapplies a looked-up filter value to each of them, and
  /// m_texScreenshotFrame is only refreshed outside the battle scene.
  /// </summary>
  public FastTexture m_texObjectivePanel;
  public FastTexture[] m_texAllGUIPics;
  public FastTexture m_texLoading;
  public FastTexture m_texBattleTowersLogo;
  public FastTexture m_texBtnScreenshot;
  public FastTexture m_texScreenshotFrame;
  public FastTexture m_texBtnSell;
  public FastTexture m_texBtnSellDisabled;
  public FastTexture m_texSlaveInCage;
  public FastTexture[] m_texAllResources;
  /// <summary>
  /// OnVictory and OnDefeat pass these end-game images to StartEndGame, which stores the first pair
  /// it receives for UpdateEndGameSprites to show.
  /// </summary>
  public FastTexture m_texEndInDefeat;
  public FastTexture m_texEndInVictory;
  public FastTexture m_texDefeatText;
  public FastTexture m_texVictoryText;
  /// <summary>
  /// Array form, so ReloadTextures can filter all enchantment icons with one
  /// FastTexture.ApplyFilterMode call.
  /// </summary>
  public FastTexture[] m_texAllEnchantments;
  public FastTexture m_texBigResourceFood;
  public FastTexture m_texBigResourceSpell;
  public Texture2D[] m_texAllWarriorTextures;
  public Texture2D[] m_texProjectileTails;
  public FastTexture m_texQRcode;

  /// <summary>
  /// Sound clips played through Game.SoundPlayer or GameplayMusic. m_sndUnlockItem is played when
  /// an achievement unlocks, m_sndMenuClick on target toggling and m_sndSelected when the selection
  /// changes.
  /// </summary>
  public AudioClip m_sndGoldReward;
  public AudioClip m_sndUnlockItem;
  public AudioClip m_sndFanfareDefeat;
  /// <summary>
  /// StartEndGame compares the fanfare it receives against this exact clip to decide whether
  /// mission achievements are updated, so the victory path must pass m_sndFanfareVictory itself.
  /// </summary>
  public AudioClip m_sndFanfareVictory;
  public AudioClip m_sndItemAttach;
  public AudioClip m_sndItemSnap;
  public AudioClip m_sndMenuClick;
  public AudioClip m_sndBoughtBuilding;
  public AudioClip m_sndBoughtWarrior;
  public AudioClip m_sndBoughtEnchantment;
  public AudioClip m_sndCannonTowerFire;
  public AudioClip m_sndGuardTowerFire;
  public AudioClip m_sndPoisonTowerFire;
  public AudioClip m_sndScoutTowerFire;
  public AudioClip m_sndChaosBuildingComplete;
  public AudioClip[] m_sndChaosBuildingDamageList;
  public AudioClip m_sndChaosBuildingDestroyed;
  public AudioClip m_sndOrderBuildingComplete;
  public AudioClip[] m_sndOrderBuildingDamageList;
  public AudioClip m_sndOrderBuildingDestroyed;
  public AudioClip m_sndSelected;
  public AudioClip m_sndSellBuilding;
  public AudioClip m_sndPauseResume;
  public AudioClip m_sndOrderDeath1;
  public AudioClip m_sndOrderDeath2;
  public AudioClip[] m_sndOrderWarriorHitSoundsList;
  public AudioClip m_sndChaosDeath1;
  public AudioClip m_sndChaosDeath2;
  public AudioClip[] m_sndChaosWarriorHitSoundsList;

  public AudioClip m_musicMorning;
  public AudioClip m_musicDay;
  public AudioClip m_musicEvening;
  public AudioClip m_musicNight;
  /// <summary>
  /// EnterPauseState switches Game.MusicPlayer to this clip. It restarts the clip only when another
  /// clip is loaded or nothing is playing, so a repeated pause does not restart it from the
  /// beginning.
  /// </summary>
  public AudioClip m_musicPause;
  public AudioClip m_sndContextHelpPopup;
  public AudioClip[] m_sndEnchantments;
  /// <summary>
  /// Looped by Start on MusicSource. UpdateMarketScrollVolume then raises or lowers its volume
  /// every frame according to the market scroll speed.
  /// </summary>
  public AudioClip m_musicMarketplaceScrollLoop;

  /// <summary>
  /// Created in Start with AddComponent. UpdateMarketScrollVolume writes its volume whenever
  /// BattleInput is set, so Start has to run before the first battle update.
  /// </summary>
  protected AudioSource MusicSource;

  /// <summary>
  /// Marker prefabs. GetTargetPrefab returns one of these two per target type, and
  /// CreateBattleObjects pools both with Global.Consts.Battle.LevelObjs.MaxCountPerSide instances.
  /// </summary>
  public GameObject m_prfbTargetBuilding;
  public GameObject m_prfbTargetBuildingTrap;
  /// <summary>
  /// Pooled in CreateBattleObjects. UpdateSelection takes one instance as selectionMarker and
  /// returns it when the selection clears.
  /// </summary>
  public GameObject m_prfbSelectedEntity;
  /// <summary>
  /// Pooled prefab for rangeMarker. UpdateSelection shows it only when the selected object has a
  /// range above a looked-up threshold.
  /// </summary>
  public GameObject m_prfbSelectedTowerRange;
  public GameObject m_prfbSpellRange;
  public GameObject m_prfbBuildingPlaceChaos;
  public GameObject m_prfbBuildingPlaceOrder;
  public GameObject m_prfbMercenary;
  public GameObject m_prfbKnight;
  public GameObject m_prfbPaladin;
  public GameObject m_prfbGoblin;
  public GameObject m_prfbOrc;
  public GameObject m_prfbMutant;
  /// <summary>
  /// Searched by FindLevelObjPrefab, which picks the order or chaos array from the side of the
  /// requested type. Every entry must carry a LevelObjData component, because that component is
  /// read without a null check.
  /// </summary>
  public GameObject[] m_prfbOrderLevelObjs;
  public GameObject[] m_prfbChaosLevelObjs;
  public GameObject[] m_prfbOtherObjects;
  public GameObject[] m_prfbTowerProjectiles;

  /// <summary>
  /// Both sprites stay null until endGameDelayTimer finishes. Once endGameSprite exists,
  /// UpdateEndGameSprites animates the pair every frame.
  /// </summary>
  private ArrowSprite endGameSprite;
  private ArrowSprite endGameTextSprite;
  private readonly TargetingManager targetingManager;
  private readonly OverlayManager overlay;
  /// <summary>
  /// Battle clock. It is advanced by the fixed step, not the frame delta, and it also drives the
  /// music, the day-based achievements and combat effectiveness.
  /// </summary>
  private readonly BattleClock battleTime;
  private readonly BattleAi ai;
  /// <summary>
  /// Set back to AnimationTimer.One when a side stops spawning. While a side is not spawning,
  /// GetSpawnTimerMult returns this progress.
  /// </summary>
  private readonly AnimationTimer orderSpawnTimer;
  private readonly AnimationTimer chaosSpawnTimer;
  /// <summary>
  /// Pooled models taken from World.Models on demand. They must be handed back with
  /// World.Models.Return and nulled, which UpdateSelection does once nothing is selected or the
  /// range is reset.
  /// </summary>
  private Unit selectionMarker;
  private Unit rangeMarker;
  /// <summary>
  /// Compared with BattleInput.Selected so the selection sound plays only when the selected object
  /// changes, not on every UpdateSelection call.
  /// </summary>
  private WorldObject lastSelected;
  private readonly LightingController lights;
  /// <summary>
  /// Spawning flags per side. Change them only through SetSpawningFlag, so UpdateSpawnState can run
  /// its on and off transitions.
  /// </summary>
  private bool spawnOrderWarriors;
  private bool spawnChaosWarriors;
  /// <summary>
  /// While checkSceneName is set, IsBattleSceneLoaded recomputes isBattleScene from the loaded
  /// level name. After that it returns the cached value.
  /// </summary>
  private bool checkSceneName;
  private bool isBattleScene;
  /// <summary>
  /// Starts at DateTime's default value, so the first reconnect check sees a very large elapsed
  /// time and the forced restart delay does not hold back the first restart.
  /// </summary>
  private DateTime lastReconnectTime;
  private bool selectingEnabled;
  private bool targetingEnabled;
  /// <summary>
  /// Multiplies the frame delta at the top of UpdateBattle. Change it through SetDebugTimeScale so
  /// warrior time scales are reapplied.
  /// </summary>
  protected Measure debugTimeScale;
  private readonly BattleStats battleStatistics;
  public Texture2D m_texZombie;
  public Texture2D m_texStoneSkin;
  public Material m_matAlphaBlend;
  protected ResourceStore resourceIcons;
  /// <summary>
  /// Filled once by StartEndGame. A non-null endGameTexture marks the end sequence as started and
  /// blocks a second start.
  /// </summary>
  private AudioClip endGameSound;
  private FastTexture endGameTexture;
  private FastTexture endGameText;
  /// <summary>
  /// endGameDelayTimer delays the sprites, endGameTimer runs their zoom and fade, and fadeOutTimer
  /// starts the screen fade and is also handed to the overlay.
  /// </summary>
  private readonly AnimationTimer endGameTimer;
  private readonly AnimationTimer endGameDelayTimer;
  private readonly AnimationTimer fadeOutTimer;
  /// <summary>
  /// Found by LoadMarketplaceItems. It stays null if the marketplace object or component is
  /// missing, and IsValidMarketItem reads its array without a check.
  /// </summary>
  private ValidMarketplaceItems validItems;
  /// <summary>
  /// Items the player's side may buy. AddPurchasableItem skips duplicates, while the per-side
  /// branches of LoadMarketplaceItems append with Add directly.
  /// </summary>
  private readonly List<EMarketplaceItem> availableItems;
  /// <summary>
  /// Running total that AddResource adds to. The resource kind passed in does not split it.
  /// </summary>
  private Measure soldResources;
  private AutoSpawn autoSpawn;
  private ScreenRectangle loadingBackground;
  protected TextLabel loadingTextSprite;
  private ArrowSprite loadingSprite;
  protected ArrowSprite loadingLogo;
  /// <summary>
  /// Time not yet consumed by fixed physics steps. UpdateBattle adds the frame delta and subtracts
  /// scaledStep per step until it reaches a looked-up threshold.
  /// </summary>
  private Measure physicsAccumulator;
  /// <summary>
  /// Target amount of buffered network time in multiplayer. It grows while the buffer runs low and
  /// shrinks otherwise, within looked-up bounds and ReservedMovieTimeLimit.
  /// </summary>
  private float reservedMovieTime;
  /// <summary>
  /// Toggled on every multiplayer physics step. NetworkManager.SendTick runs on the steps where it
  /// is true.
  /// </summary>
  private bool evenStep;
  private Measure lastAchievementDay;
  private Measure battleElapsed;
  private readonly AnimationTimer achievementTimer;
  /// <summary>
  /// Records the spawn flag when EndBattleStats runs. The next day change in
  /// UpdateAchievementTimers consumes it instead of granting the spawning achievement.
  /// </summary>
  private bool wasSpawning;
  /// <summary>
  /// Set when PauseBattle runs in its second state. UnpauseBattle consumes it and goes straight on
  /// to EnterPauseState.
  /// </summary>
  private bool pendingPause;
  /// <summary>
  /// Uses per marketplace item. Items never set return a looked-up default from GetMarketItemUses.
  /// </summary>
  private readonly Dictionary<EMarketplaceItem, int> marketItemUses;
  /// <summary>
  /// Remaining battle time shown by AdvanceSpawnCountdown. ApplyInitialSettings sets it from the
  /// scene settings, and StartEndGame resets it.
  /// </summary>
  private Measure timeToSurvive;
  private StatsPanel statsPanel;
  protected AnimationTimer orderMeter;
  private int pendingCount;
  private readonly AnimationTimer healTimer;
  /// <summary>
  /// Level cap per side. It is seeded with each main building's level in CollectPlacedLevelObjs and
  /// raised by IncrementSideCounter when those buildings level up.
  /// </summary>
  private readonly Dictionary<ESide, int> levelCaps;
  protected int spawnedCount;
  private FrequentSoundPlayer frequentSoundsManager;
  private MusicController gameplayMusic;
  private EBattleType battleType;
  private TutorialOverlay storyManager;
  private TutorialElements tutorialElements;
  private MarketplaceElements marketElements;
  private CommonElements commonElements;
  private SharedPanelsElements sharedElements;
  private MissionsPanelElements missionElements;
  private LoginPanelElements loginPanelElements;
  private ShopElements shopElements;
  private AchievementsElements achievementsElements;
  private NetworkSession networkManager;
  private ButtonGroup relatedButtons;
  private ResourceStore gameResourcesCurrent;
  private BattleInputHandler battleInput;
  private Deity god;
  private ItemCatalog itemManager;
  private EGameState gameState;
  private CameraController cameraSoul;
  private HelpOverlay helper;
  private QuickInfoPanel quickInfo;
  private bool multiplayer;
  private bool canOrderUseFaith;
  private bool canChaosUseRage;
  /// <summary>
  /// When CheckIfSold is set, SellBuilding records the sale in SoldBuilding for outside code to
  /// poll.
  /// </summary>
  private bool checkIfSold;
  private bool soldBuilding;
  private ProjectileManager projectilesManager;
  private int leveledWarriorsForTutorial;
  private MissionTracker missionStatus;
  private FadeTransition fade;
  private BattleHud gui;
  private Tutorial tutorial;
  private BattleIntro battleIntro;
  private bool selectingOnlyOrcsEnabled;
  private Position3 selectingThisWarriorPos;
  private Position3 selectingThisBuildingPos;

  /// <summary>
  /// Builds the readonly managers and timers. Initial flags, the debug time scale and the physics
  /// accumulator come from ConstLookup rather than literals.
  /// </summary>
  public Battle()
  {
    targetingManager = new TargetingManager();
    overlay = new OverlayManager();
    battleTime = new BattleClock();
    ai = new BattleAi();
    // Both spawn timers start at One, the same value UpdateSpawnState restores when a side stops
    // spawning.
    orderSpawnTimer = new AnimationTimer(AnimationTimer.One);
    chaosSpawnTimer = new AnimationTimer(AnimationTimer.One);
    lights = new LightingController();
    // Decides whether IsBattleSceneLoaded checks the scene name on its first call.
    checkSceneName = ConstLookup.GetInt(67586) != 0;
    selectingEnabled = ConstLookup.GetInt(67590) != 0;
    targetingEnabled = ConstLookup.GetInt(67594) != 0;
    debugTimeScale = (Measure)ConstLookup.GetFloat(67598);
    battleStatistics = new BattleStats();
    endGameTimer = new AnimationTimer();
    endGameDelayTimer = new AnimationTimer();
    fadeOutTimer = new AnimationTimer();
    availableItems = new List<EMarketplaceItem>();
    physicsAccumulator = (Measure)ConstLookup.GetFloat(67602);
    evenStep = ConstLookup.GetInt(67606) != 0;
    achievementTimer = new AnimationTimer();
    marketItemUses = new Dictionary<EMarketplaceItem, int>();
    orderMeter = new AnimationTimer(AnimationTimer.One);
    // The heal timer starts at Zero. HealAllWarriors measures AllWarriorsHealDelay from this
    // starting progress.
    healTimer = new AnimationTimer(AnimationTimer.Zero);
    levelCaps = new Dictionary<ESide, int>();
  }

  /// <summary>
  /// Created in Start on this component's gameObject, with a looked-up capacity.
  /// </summary>
  public FrequentSoundPlayer FrequentSoundsManager
  {
    get
    {
      return frequentSoundsManager;
    }
    private set
    {
      frequentSoundsManager = value;
    }
  }

  /// <summary>
  /// UpdateBattle calls GameplayMusic.Update on every frame without a null check, so this must be
  /// assigned before the first battle update.
  /// </summary>
  public MusicController GameplayMusic
  {
    get
    {
      return gameplayMusic;
    }
    set
    {
      gameplayMusic = value;
    }
  }

  public EBattleType BattleType
  {
    get
    {
      return battleType;
    }
    set
    {
      battleType = value;
    }
  }

  public TutorialOverlay StoryManager
  {
    get
    {
      return storyManager;
    }
    private set
    {
      storyManager = value;
    }
  }

  public TutorialElements TutorialElements
  {
    get
    {
      return tutorialElements;
    }
    private set
    {
      tutorialElements = value;
    }
  }

  public MarketplaceElements MarketElements
  {
    get
    {
      return marketElements;
    }
    private set
    {
      marketElements = value;
    }
  }

  public CommonElements CommonElements
  {
    get
    {
      return commonElements;
    }
    private set
    {
      commonElements = value;
    }
  }

  public SharedPanelsElements SharedElements
  {
    get
    {
      return sharedElements;
    }
    private set
    {
      sharedElements = value;
    }
  }

  public MissionsPanelElements MissionElements
  {
    get
    {
      return missionElements;
    }
    private set
    {
      missionElements = value;
    }
  }

  public LoginPanelElements LoginPanelElements
  {
    get
    {
      return loginPanelElements;
    }
    private set
    {
      loginPanelElements = value;
    }
  }

  public ShopElements ShopElements
  {
    get
    {
      return shopElements;
    }
    private set
    {
      shopElements = value;
    }
  }

  public AchievementsElements AchievementsElements
  {
    get
    {
      return achievementsElements;
    }
    private set
    {
      achievementsElements = value;
    }
  }

  /// <summary>
  /// Used only on multiplayer paths. Send, SendTarget, Update, BufferedTime and ElapsedTime are all
  /// called only when Multiplayer is true.
  /// </summary>
  public NetworkSession NetworkManager
  {
    get
    {
      return networkManager;
    }
    private set
    {
      networkManager = value;
    }
  }

  public TargetingManager TargetingManager
  {
    get
    {
      return targetingManager;
    }
  }

  public OverlayManager Overlay
  {
    get
    {
      return overlay;
    }
  }

  public ButtonGroup RelatedButtons
  {
    get
    {
      return relatedButtons;
    }
    set
    {
      relatedButtons = value;
    }
  }

  public ResourceStore GameResourcesCurrent
  {
    get
    {
      return gameResourcesCurrent;
    }
    private set
    {
      gameResourcesCurrent = value;
    }
  }

  public BattleInputHandler BattleInput
  {
    get
    {
      return battleInput;
    }
    private set
    {
      battleInput = value;
    }
  }

  public Deity God
  {
    get
    {
      return god;
    }
    private set
    {
      god = value;
    }
  }

  public ItemCatalog ItemManager
  {
    get
    {
      return itemManager;
    }
    private set
    {
      itemManager = value;
    }
  }

  /// <summary>
  /// Compared against looked-up state codes throughout the class. The setter does no other work, so
  /// assigning it directly skips the music and warrior freeze handling in PauseBattle,
  /// UnpauseBattle and the pause-state methods.
  /// </summary>
  public EGameState GameState
  {
    get
    {
      return gameState;
    }
    set
    {
      gameState = value;
    }
  }

  public CameraController CameraSoul
  {
    get
    {
      return cameraSoul;
    }
    private set
    {
      cameraSoul = value;
    }
  }

  public HelpOverlay Helper
  {
    get
    {
      return helper;
    }
    private set
    {
      helper = value;
    }
  }

  public BattleClock BattleTime
  {
    get
    {
      return battleTime;
    }
  }

  public BattleAi AI
  {
    get
    {
      return ai;
    }
  }

  public LightingController Lights
  {
    get
    {
      return lights;
    }
  }

  public QuickInfoPanel QuickInfo
  {
    get
    {
      return quickInfo;
    }
    private set
    {
      quickInfo = value;
    }
  }

  public bool SpawnOrderWarriors
  {
    get
    {
      return spawnOrderWarriors;
    }
  }

  public bool SpawnChaosWarriors
  {
    get
    {
      return spawnChaosWarriors;
    }
  }

  /// <summary>
  /// Compares the start of Application.loadedLevelName with a text resource, then reloads
  /// checkSceneName from ConstLookup. If that lookup is zero, the first answer is cached for the
  /// rest of the stage.
  /// </summary>
  public bool IsBattleSceneLoaded()
  {
    if (checkSceneName)
    {
      isBattleScene = Application.loadedLevelName.StartsWith(ResourceText.ReadString(7766));
      checkSceneName = ConstLookup.GetInt(64162) != 0;
    }
    return isBattleScene;
  }

  public bool Multiplayer
  {
    get
    {
      return multiplayer;
    }
    private set
    {
      multiplayer = value;
    }
  }

  public bool CanOrderUseFaith
  {
    get
    {
      return canOrderUseFaith;
    }
    private set
    {
      canOrderUseFaith = value;
    }
  }

  public bool CanChaosUseRage
  {
    get
    {
      return canChaosUseRage;
    }
    private set
    {
      canChaosUseRage = value;
    }
  }

  public bool SelectingEnabled
  {
    get
    {
      return selectingEnabled;
    }
    set
    {
      selectingEnabled = value;
    }
  }

  public bool TargetingEnabled
  {
    get
    {
      return targetingEnabled;
    }
    set
    {
      targetingEnabled = value;
    }
  }

  public bool CheckIfSold
  {
    get
    {
      return checkIfSold;
    }
    set
    {
      checkIfSold = value;
    }
  }

  public bool SoldBuilding
  {
    get
    {
      return soldBuilding;
    }
    set
    {
      soldBuilding = value;
    }
  }

  public ProjectileManager ProjectilesManager
  {
    get
    {
      return projectilesManager;
    }
    private set
    {
      projectilesManager = value;
    }
  }

  /// <summary>
  /// Read-only view of debugTimeScale. Writes go through SetDebugTimeScale.
  /// </summary>
  public Measure DebugTimeMult
  {
    get
    {
      return debugTimeScale;
    }
  }

  public int LeveledWarriorsForTutorial
  {
    get
    {
      return leveledWarriorsForTutorial;
    }
    set
    {
      leveledWarriorsForTutorial = value;
    }
  }

  public WarriorSoul LeveledWarriorSoul
  {
    get
    {
      return leveledWarriorSoul;
    }
    set
    {
      leveledWarriorSoul = value;
    }
  }

  public MissionTracker MissionStatus
  {
    get
    {
      return missionStatus;
    }
    private set
    {
      missionStatus = value;
    }
  }

  public BattleStats BattleStatistics
  {
    get
    {
      return battleStatistics;
    }
  }

  public FadeTransition Fade
  {
    get
    {
      return fade;
    }
    set
    {
      fade = value;
    }
  }

  public BattleHud GUI
  {
    get
    {
      return gui;
    }
    private set
    {
      gui = value;
    }
  }

  public Tutorial Tutorial
  {
    get
    {
      return tutorial;
    }
    private set
    {
      tutorial = value;
    }
  }

  public BattleIntro BattleIntro
  {
    get
    {
      return battleIntro;
    }
    private set
    {
      battleIntro = value;
    }
  }

  public bool SelectingOnlyOrcsEnabled
  {
    get
    {
      return selectingOnlyOrcsEnabled;
    }
    set
    {
      selectingOnlyOrcsEnabled = value;
    }
  }

  public Position3 SelectingThisWarriorPos
  {
    get
    {
      return selectingThisWarriorPos;
    }
    set
    {
      selectingThisWarriorPos = value;
    }
  }

  public Position3 SelectingThisBuildingPos
  {
    get
    {
      return selectingThisBuildingPos;
    }
    set
    {
      selectingThisBuildingPos = value;
    }
  }

  /// <summary>
  /// A linear Contains check keeps the list free of duplicates, at O(n) per call.
  /// </summary>
  public void AddPurchasableItem(EMarketplaceItem item)
  {
    if (availableItems.Contains(item) == false)
    {
      availableItems.Add(item);
    }
  }

  public AutoSpawn AutoSpawn
  {
    get
    {
      return autoSpawn;
    }
    set
    {
      autoSpawn = value;
    }
  }

  /// <summary>
  /// Shows the countdown only when GameState matches a looked-up code, time is above a looked-up
  /// floor and the GUI is shown; otherwise it hides it. The number shown is the ceiling before this
  /// frame's subtraction: with 12.3 left and a delta of 0.5, it shows 13 and leaves 11.8.
  /// </summary>
  public void AdvanceSpawnCountdown(Measure deltaTime)
  {
    if ((int)GameState == ConstLookup.GetInt(64166) && timeToSurvive > (Measure)ConstLookup.GetInt(64170) && GUI.IsShown)
    {
      int secondsLeft = MathUtil.CeilToInt(timeToSurvive);
      GUI.ShowCountdown(secondsLeft);
      GUI.CountdownVisible = ConstLookup.GetInt(64174) != 0;
      timeToSurvive = timeToSurvive - deltaTime;
    }
    else
    {
      GUI.CountdownVisible = ConstLookup.GetInt(64178) != 0;
    }
  }

  /// <summary>
  /// Inserts the item or overwrites its existing entry, which is the same effect as assigning
  /// through the dictionary indexer.
  /// </summary>
  public void SetMarketItemUses(EMarketplaceItem item, int uses)
  {
    if (marketItemUses.ContainsKey(item))
    {
      marketItemUses[item] = uses;
    }
    else
    {
      marketItemUses.Add(item, uses);
    }
  }

  /// <summary>
  /// Returns the stored uses, or a looked-up default for items that SetMarketItemUses never
  /// recorded.
  /// </summary>
  public int GetMarketItemUses(EMarketplaceItem itemType)
  {
    int uses = marketItemUses.ContainsKey(itemType) == false ? ConstLookup.GetInt(64182) : marketItemUses[itemType];
    return uses;
  }

  /// <summary>
  /// The spell's side decides which warriors are scanned, and its radius comes from ItemManager.
  /// The switch index is the spell value minus a looked-up base. The result starts from a looked-up
  /// flag and is replaced when a warrior is affected or a branch counts its hits.
  /// </summary>
  public bool CastSpellOnWarriors(Position3 centerPos, ESpell spell)
  {
    bool success = ConstLookup.GetInt(64186) != 0;
    ESide side = ItemCatalog.SideOf(spell);
    Measure radOfEffectForSpell = ItemManager.GetSpellRadius(spell);
    // Cases 0 to 2 and 4 to 6 apply the spell directly, case 3 duplicates warriors, case 7
    // reanimates dead ones, and any other index leaves success at its initial value.
    switch ((int)spell - ConstLookup.GetInt(64190))
    {
      case 0:
      case 1:
      case 2:
      case 4:
      case 5:
      case 6:
        {
          foreach (WarriorView warrior in Warriors.GetUnitsBySide(side))
          {
            // The hit test adds the warrior's own radius and compares squared lengths to avoid a
            // square root. With a spell radius of 3 and a warrior radius of 0.5 the limit is
            // 12.25, so an offset of (2, 2) with a squared length of 8 is hit.
            Measure radIncludingWarriorRadius = radOfEffectForSpell + warrior.Radius;
            Measure squareOfRadius = radIncludingWarriorRadius * radIncludingWarriorRadius;
            // Dead warriors and jumping warriors are skipped, so a warrior in mid-jump is
            // untouched even inside the area.
            if (warrior.Alive && warrior.Jumping == false)
            {
              Position3 dist = warrior.Pos - centerPos;
              if (dist.SqrMagnitude() < squareOfRadius)
              {
                warrior.Soul.ApplySpell(spell);
                success = ConstLookup.GetInt(64194) != 0;
              }
            }
          }
          break;
        }
      case 3:
        {
          // Warriors in range are collected first and spawned afterwards, so the spawning does not
          // happen during the scan of the side list.
          LinkedList<WarriorView> warriorsInRange = new LinkedList<WarriorView>();
          foreach (WarriorView warrior in Warriors.GetUnitsBySide(side))
          {
            Measure radIncludingWarriorRadius = radOfEffectForSpell + warrior.Radius;
            Measure squareOfRadius = radIncludingWarriorRadius * radIncludingWarriorRadius;
            if (warrior.Alive && warrior.Jumping == false)
            {
              Position3 dist = warrior.Pos - centerPos;
              if (dist.SqrMagnitude() < squareOfRadius)
              {
                warriorsInRange.AddLast(warrior);
              }
            }
          }

          int numberOfWarriorsInRange = warriorsInRange.Count;
          // Success depends on the count exceeding a looked-up threshold, but the achievement
          // gains the full count either way.
          success = numberOfWarriorsInRange > ConstLookup.GetInt(64198);
          Achievement achievement = this.SharedState.Achievements.Get((EOrderAchievementType)ConstLookup.GetInt(64202));
          achievement.Progress = achievement.Progress + numberOfWarriorsInRange;
          foreach (WarriorView warrior in warriorsInRange)
          {
            // The offset draws x and y from Global.NetRandom, each scaled and shifted by looked-up
            // values, and uses a fixed looked-up z. The string keys passed to GetValue are text
            // resources.
            Position3 randomDir = new Position3(Global.NetRandom.GetValue(ResourceText.ReadString(267622)) * (Measure)ConstLookup.GetInt(64206) - (Measure)ConstLookup.GetInt(64210), Global.NetRandom.GetValue(ResourceText.ReadString(267679)) * (Measure)ConstLookup.GetInt(64214) - (Measure)ConstLookup.GetInt(64218), (Measure)ConstLookup.GetInt(64222));
            // The copy takes the original's type, level, current health and maximum health. Home
            // is cleared so no building owns it, and Refresh runs after those fields are written.
            WarriorView lightningItem = God.SpawnWarrior(warrior.WarriorType, warrior.Pos + randomDir);
            lightningItem.Soul.Level = warrior.Soul.Level;
            lightningItem.HealthNow = warrior.HealthNow;
            lightningItem.HealthMax = warrior.HealthMax;
            lightningItem.Soul.Home = null;
            lightningItem.Soul.ForceAttack = ConstLookup.GetInt(64226) != 0;
            lightningItem.Soul.Refresh();
            lightningItem.Summoned = ConstLookup.GetInt(64230) != 0;
            lightningItem.Jumping = ConstLookup.GetInt(64234) != 0;
          }
          break;
        }
      case 7:
        {
          LinkedList<WarriorView> warriorsInRange = new LinkedList<WarriorView>();
          // Scans Warriors.All rather than one side, because dead warriors of either side may be
          // reanimated if their soul allows it.
          foreach (WarriorView warrior in Warriors.All)
          {
            Measure radIncludingWarriorRadius = radOfEffectForSpell + warrior.Radius;
            Measure squareOfRadius = radIncludingWarriorRadius * radIncludingWarriorRadius;
            if (warrior.Soul.CanBeReanimated())
            {
              if ((warrior.Pos - centerPos).SqrMagnitude() < squareOfRadius)
              {
                warriorsInRange.AddLast(warrior);
              }
            }
          }

          int warriorsInRangeCount = warriorsInRange.Count;
          // Two separate achievements: one for a large single cast, and one for the cumulative
          // ReanimatedWarriors total, which persists across casts.
          if (warriorsInRangeCount >= ConstLookup.GetInt(64238))
          {
            Achievement achievement = this.SharedState.Achievements.Get((EChaosAchievementType)ConstLookup.GetInt(64242));
            achievement.Progress = achievement.Progress + ConstLookup.GetInt(64246);
          }

          success = warriorsInRangeCount > ConstLookup.GetInt(64250);
          BattleStatistics.ReanimatedWarriors += warriorsInRangeCount;
          if (BattleStatistics.ReanimatedWarriors >= ConstLookup.GetInt(64254))
          {
            Achievement achievement = this.SharedState.Achievements.Get((EChaosAchievementType)ConstLookup.GetInt(64258));
            achievement.Progress = achievement.Progress + ConstLookup.GetInt(64262);
          }

          foreach (WarriorView warrior in warriorsInRange)
          {
            // The dead soul is released and removed from DeadWarriorSoulsManager before the
            // replacement spawns, so the same corpse cannot be raised twice.
            warrior.Soul.Release();
            World.DeadWarriorSoulsManager.Remove(warrior.Soul);
            WarriorView newWarrior = God.SpawnWarrior(warrior.WarriorType, warrior.Pos);
            newWarrior.Soul.Level = warrior.Soul.Level;
            // Unlike the case 3 copies, a reanimated warrior starts at full health, because
            // HealthNow is set to the old HealthMax.
            newWarrior.HealthNow = warrior.HealthMax;
            newWarrior.HealthMax = warrior.HealthMax;
            newWarrior.Soul.Home = null;
            newWarrior.Soul.ForceAttack = ConstLookup.GetInt(64266) != 0;
            newWarrior.Soul.Refresh();
            newWarrior.Summoned = ConstLookup.GetInt(64270) != 0;
            // For warriors of one looked-up side, the new unit is moved to the other side's list.
            // Its stored BySide node is removed and then replaced with the node returned by
            // AddLast, which keeps ListNodes.BySide pointing into the list the warrior actually
            // sits in.
            if ((int)newWarrior.Side == ConstLookup.GetInt(64274))
            {
              Warriors.GetUnitsBySide((ESide)ConstLookup.GetInt(64278)).Remove(newWarrior.ListNodes.BySide);
              newWarrior.ListNodes.BySide = Warriors.GetUnitsBySide((ESide)ConstLookup.GetInt(64282)).AddLast(newWarrior);
              newWarrior.Side = (ESide)ConstLookup.GetInt(64286);
              newWarrior.Soul.Retarget();
              // A converted warrior loses its selectable node, so it no longer appears in
              // World.AllSelectables.
              if (newWarrior.SelectableNode != null)
              {
                World.AllSelectables.Remove(newWarrior.SelectableNode);
                newWarrior.SelectableNode = null;
              }
            }
            newWarrior.Soul.Refresh();
            // Reanimated warriors get the zombie texture and rising state, an extra spell, and
            // attack speed, damage and run speed multiplied by the Reanimate constants.
            newWarrior.TexZombie = m_texZombie;
            newWarrior.Rising = ConstLookup.GetInt(64290) != 0;
            newWarrior.Soul.ApplySpell((ESpell)ConstLookup.GetInt(64294));
            newWarrior.Soul.AttackSpeedMult = newWarrior.Soul.AttackSpeedMult * Global.Consts.Battle.Spells.Effect.ReanimateAttackSpeedMult;
            newWarrior.DamageMult = newWarrior.DamageMult * Global.Consts.Battle.Spells.Effect.ReanimateDamageMult;
            newWarrior.Soul.RunSpeed = newWarrior.Soul.RunSpeed * Global.Consts.Battle.Spells.Effect.ReanimateRunSpeedMult;
          }
          break;
        }
    }
    return success;
  }

  /// <summary>
  /// Enchants every level object of the enchantment's side that accepts it and overlaps the area,
  /// using the real distance, not the squared one. For one looked-up enchantment it also moves the
  /// warriors of a looked-up side. Success starts from a looked-up flag and changes once any
  /// building is hit.
  /// </summary>
  public bool ApplyEnchantmentAt(Position3 centerPos, EEnchantment enchantment)
  {
    bool success = ConstLookup.GetInt(64298) != 0;
    ESide side = ItemCatalog.SideOf(enchantment);
    Measure radOfEffectForEnchantment = ItemManager.GetEnchantmentRadius(enchantment);
    foreach (LevelObject levelObj in World.LevelObjs.ObjectsOnSide(side))
    {
      BuildingSoul levelObjSoul = levelObj.Soul;
      if (levelObjSoul.CanEnchant(enchantment))
      {
        Position3 distFromCenter = levelObj.Pos - centerPos;
        if (distFromCenter.Magnitude() < radOfEffectForEnchantment + levelObj.Radius)
        {
          success = ConstLookup.GetInt(64302) != 0;
          // Only the player's own side counts toward BuildingsEnchanted, and only for two
          // looked-up enchantment codes.
          if (side == SharedState.Side)
          {
            if ((int)enchantment == ConstLookup.GetInt(64306) || (int)enchantment == ConstLookup.GetInt(64310))
            {
              BattleStatistics.BuildingsEnchanted += ConstLookup.GetInt(64314);
            }
          }
          levelObjSoul.Enchant(enchantment);
        }
      }
    }

    if ((int)enchantment == ConstLookup.GetInt(64318))
    {
      foreach (WarriorView warrior in Warriors.GetUnitsBySide((ESide)ConstLookup.GetInt(64322)))
      {
        if ((warrior.Pos - centerPos).Magnitude() < radOfEffectForEnchantment + warrior.Radius)
        {
          // Only warriors in one of two looked-up soul states are moved. They retarget first, then
          // get a move order away from the centre.
          if ((int)warrior.Soul.State == ConstLookup.GetInt(64326) || (int)warrior.Soul.State == ConstLookup.GetInt(64330))
          {
            warrior.Soul.Retarget();
            Measure closeDistance = warrior.Radius * Global.Consts.Battle.Warriors.CloseToTargetDistanceMult;
            // The push length is RunSpeed raised to a looked-up power, times a looked-up base plus
            // a random share from Global.NetRandom, so faster warriors are pushed further.
            Measure pushLength = MathUtil.Pow(warrior.Soul.RunSpeed, (Measure)ConstLookup.GetFloat(64334)) * ((Measure)ConstLookup.GetFloat(64338) + (Measure)ConstLookup.GetFloat(64342) * Global.NetRandom.GetValue(ResourceText.ReadString(267736)));
            // A warrior standing exactly on the centre gets a fixed looked-up direction instead of
            // normalizing a zero vector.
            PanelPosition normalized = warrior.Pos == centerPos ? (PanelPosition)new Vector2(ConstLookup.GetFloat(64346), ConstLookup.GetFloat(64350)) : ((PanelPosition)(warrior.Pos - centerPos)).Normalized;
            PanelPosition lookAt = (PanelPosition)warrior.Pos + normalized * pushLength;
            warrior.Soul.MoveTo(new MoveOrder(lookAt, closeDistance));
          }
        }
        else
        {
          // Warriors outside the area whose target is a building with a looked-up enchantment are
          // told to pick a new target.
          LevelObject targetBuilding = warrior.Soul.Target as LevelObject;
          if (targetBuilding != null && (int)targetBuilding.Soul.Enchantment == ConstLookup.GetInt(64354))
          {
            warrior.Soul.Retarget();
          }
        }
      }
    }
    return success;
  }

  /// <summary>
  /// Unity start-up hook. It creates the frequent-sound player and a looping AudioSource for the
  /// marketplace scroll sound, with the loop flag and starting volume taken from lookups.
  /// </summary>
  public void Start()
  {
    FrequentSoundsManager = new FrequentSoundPlayer(gameObject, ConstLookup.GetInt(64358));
    MusicSource = gameObject.AddComponent<AudioSource>();
    MusicSource.clip = m_musicMarketplaceScrollLoop;
    MusicSource.loop = ConstLookup.GetInt(64362) != 0;
    MusicSource.volume = ConstLookup.GetFloat(64366);
    MusicSource.Play();
  }

  /// <summary>
  /// Reads the valid-item component from a named scene object and returns early if either the
  /// object or the component is missing, leaving validItems null. Otherwise it fills
  /// availableItems: five fixed items in the battle scene, or the side's catalogue items filtered
  /// by cost type and unlock state.
  /// </summary>
  protected void LoadMarketplaceItems()
  {
    GameObject marketplaceObject = GameObject.Find(ResourceText.ReadString(267809));
    if (marketplaceObject == null)
    {
      return;
    }
    validItems = marketplaceObject.GetComponent<ValidMarketplaceItems>();
    if (validItems == null)
    {
      return;
    }
    CheckEditorItems();
    if (IsBattleSceneLoaded())
    {
      AddPurchasableItem((EMarketplaceItem)ConstLookup.GetInt(64370));
      AddPurchasableItem((EMarketplaceItem)ConstLookup.GetInt(64374));
      AddPurchasableItem((EMarketplaceItem)ConstLookup.GetInt(64378));
      AddPurchasableItem((EMarketplaceItem)ConstLookup.GetInt(64382));
      AddPurchasableItem((EMarketplaceItem)ConstLookup.GetInt(64386));
    }
    else if ((int)SharedState.Side == ConstLookup.GetInt(64390))
    {
      EMarketplaceItem[] orderItems = this.ItemManager.GetOrderItems();
      for (int i = ConstLookup.GetInt(64394); i < orderItems.Length; i += ConstLookup.GetInt(64406))
      {
        EMarketplaceItem itemType = orderItems[i];
        // An item with a non-zero cost type takes a looked-up flag, and the others must have a
        // looked-up unlock state. Items that SharedState.SelectedSpellsWithCostsInGold lists are
        // added regardless.
        bool potentialAvailableItem = Marketplace.GetCostType(itemType) != 0 ? ConstLookup.GetInt(64402) != 0 : Marketplace.GetUnlockState(itemType) == ConstLookup.GetInt(64398);
        if (potentialAvailableItem || SharedState.SelectedSpellsWithCostsInGold.ContainsKey(itemType))
        {
          availableItems.Add(itemType);
        }
      }
    }
    else
    {
      EMarketplaceItem[] chaosItems = this.ItemManager.GetChaosItems();
      for (int i = ConstLookup.GetInt(64410); i < chaosItems.Length; i += ConstLookup.GetInt(64422))
      {
        EMarketplaceItem itemType = chaosItems[i];
        bool potentialAvailableItem = Marketplace.GetCostType(itemType) != 0 ? ConstLookup.GetInt(64418) != 0 : Marketplace.GetUnlockState(itemType) == ConstLookup.GetInt(64414);
        if (potentialAvailableItem || SharedState.SelectedSpellsWithCostsInGold.ContainsKey(itemType))
        {
          availableItems.Add(itemType);
        }
      }
    }
  }

  protected void CheckEditorItems()
  {
    // Returns at once outside the Unity editor.
    if (Platform.IsUnityEditor == false)
    {
      return;
    }
    EMarketplaceItem[] items = this.validItems.m_validItemsArray;
    for (int i = ConstLookup.GetInt(64426); i < items.Length; i += ConstLookup.GetInt(64430))
    {
      ESide sideHolder = Marketplace.SideOf(items[i]);
      if (sideHolder != SharedState.Side)
      {
        continue;
      }
    }
  }

  protected void LoadShaders()
  {
    Shader additiveShader = Shader.Find(ResourceText.ReadString(6383));
    Shader alphaBlendShader = Shader.Find(ResourceText.ReadString(267832));
  }

  /// <summary>
  /// Linear scan of availableItems. Both the found and not-found results are looked-up flags.
  /// </summary>
  public bool IsInPurchasableItems(EMarketplaceItem itemType)
  {
    foreach (EMarketplaceItem availableItemType in availableItems)
    {
      if (itemType == availableItemType)
      {
        return ConstLookup.GetInt(64434) != 0;
      }
    }
    return ConstLookup.GetInt(64438) != 0;
  }

  /// <summary>
  /// Reads validItems.m_validItemsArray directly, so LoadMarketplaceItems must have found the
  /// component before this is called.
  /// </summary>
  public bool IsValidMarketItem(EMarketplaceItem itemType)
  {
    EMarketplaceItem[] items = validItems.m_validItemsArray;
    for (int i = ConstLookup.GetInt(64442); i < items.Length; i += ConstLookup.GetInt(64450))
    {
      if (itemType == items[i])
      {
        return ConstLookup.GetInt(64446) != 0;
      }
    }
    return ConstLookup.GetInt(64454) != 0;
  }

  public bool IsItemAvailableToSide(EMarketplaceItem itemType)
  {
    ESide itemSide = Marketplace.SideOf(itemType);
    // Items of the player's own side must be in availableItems. Items of another side only need to
    // be in the scene's valid list.
    bool isValid = itemSide != SharedState.Side ? IsValidMarketItem(itemType) : IsInPurchasableItems(itemType);
    return isValid;
  }

  /// <summary>
  /// Only textures wider than the screen are replaced, with a new texture sized exactly to the
  /// screen, so the aspect ratio follows the screen. Each written pixel samples the source
  /// bilinearly at normalized coordinates: at a width of 1024, x = 512 samples u = 0.5. The
  /// caller's reference then points to the new texture.
  /// </summary>
  protected void DownscaleTexture(ref Texture2D tex)
  {
    if (tex.width > Stage.ScreenWidth)
    {
      int newWidth = Stage.ScreenWidth;
      int newHeight = Stage.ScreenHeight;
      Texture2D newTex = new Texture2D(newWidth, newHeight, (TextureFormat)ConstLookup.GetInt(64458), ConstLookup.GetInt(64462) != 0);
      for (int y = ConstLookup.GetInt(64466); y < newHeight; y += ConstLookup.GetInt(64478))
      {
        for (int x = ConstLookup.GetInt(64470); x < newWidth; x += ConstLookup.GetInt(64474))
        {
          newTex.SetPixel(x, y, tex.GetPixelBilinear((float)x / newWidth, (float)y / newHeight));
        }
      }
      newTex.Apply(ConstLookup.GetInt(64482) != 0, ConstLookup.GetInt(64486) != 0);
      tex = newTex;
    }
  }

  /// <summary>
  /// Reapplies filter values from lookups to the GUI textures, and to the screenshot frame only
  /// outside the battle scene.
  /// </summary>
  public void ReloadTextures()
  {
    FastTexture.ApplyFilterMode(m_texAllEnchantments, ConstLookup.GetFloat(64490));
    FastTexture.ApplyFilterMode(m_texAllGUIPics, ConstLookup.GetFloat(64494));
    FastTexture.ApplyFilterMode(m_texAllResources, ConstLookup.GetFloat(64498));
    m_texBtnScreenshot.ApplyFilterMode(ConstLookup.GetFloat(64502));
    m_texBtnSell.ApplyFilterMode(ConstLookup.GetFloat(64506));
    m_texBtnSellDisabled.ApplyFilterMode(ConstLookup.GetFloat(64510));
    m_texEndInDefeat.ApplyFilterMode(ConstLookup.GetFloat(64514));
    m_texEndInVictory.ApplyFilterMode(ConstLookup.GetFloat(64518));
    m_texDefeatText.ApplyFilterMode(ConstLookup.GetFloat(64522));
    m_texVictoryText.ApplyFilterMode(ConstLookup.GetFloat(64526));
    m_texLoading.ApplyFilterMode(ConstLookup.GetFloat(64530));
    m_texObjectivePanel.ApplyFilterMode(ConstLookup.GetFloat(64534));
    m_texPureWhite.ApplyFilterMode(ConstLookup.GetFloat(64538));
    m_texSlaveInCage.ApplyFilterMode(ConstLookup.GetFloat(64542));
    if (this.IsBattleSceneLoaded() == false)
    {
      m_texScreenshotFrame.ApplyFilterMode(ConstLookup.GetFloat(64546));
    }
    m_texBigResourceFood.ApplyFilterMode(ConstLookup.GetFloat(64550));
    m_texBigResourceSpell.ApplyFilterMode(ConstLookup.GetFloat(64554));
    m_texBattleTowersLogo.ApplyFilterMode(ConstLookup.GetFloat(64558));
    m_texQRcode.ApplyFilterMode(ConstLookup.GetFloat(64562));
  }

  /// <summary>
  /// Casts the event args to the tracker's nested type, shows the achievement in QuickInfo and
  /// plays the unlock sound. Any other EventArgs type makes the cast throw.
  /// </summary>
  protected void OnAchievementUnlocked(object sender, System.EventArgs e)
  {
    AchievementTracker.NH achievementArgs = (AchievementTracker.NH)e;
    QuickInfo.ShowAchievement(achievementArgs.Achievement);
    this.Game.SoundPlayer.PlayOneShot(m_sndUnlockItem);
  }

  protected void SelectCameraFocus()
  {
    // The main building type is chosen from the player's side. First.Value throws if no building
    // of that type exists, so it must run after CollectPlacedLevelObjs.
    ELevelObj mainBuildingType = (ELevelObj)((int)SharedState.Side != ConstLookup.GetInt(64874) ? ConstLookup.GetInt(64882) : ConstLookup.GetInt(64878));
    LevelObject mainBuilding = World.LevelObjs.ObjectsOfType(mainBuildingType).First.Value;
    CameraSoul.Follow(mainBuilding);
  }

  /// <summary>
  /// Refreshes the GUI and resets session achievements before letting the base Stage refresh.
  /// </summary>
  public override void OnStageRefresh(World2 world)
  {
    GUI.Refresh(world);
    SharedState.Achievements.ResetSession();
    base.OnStageRefresh(world);
  }

  protected void RefreshGuiLevel()
  {
    // Shows the player's side level cap, which is the GetLevelCap default until levelCaps has an
    // entry.
    int playerLevel = GetLevelCap(SharedState.Side);
    GUI.Market.SetLevelText(playerLevel);
  }

  /// <summary>
  /// Builds the loading screen: a full-screen rectangle in the side's fade colour, a loading text,
  /// a logo and a full-screen loading sprite. Layers and alpha come from lookups.
  /// </summary>
  protected void ShowLoadingScreen(ESide side)
  {
    loadingBackground = World.Rectangles.Create();
    loadingBackground.FillScreen();
    loadingBackground.Colour = (int)side != ConstLookup.GetInt(64886) ? Global.Consts.Fade.Colours.Chaos : Global.Consts.Fade.Colours.Order;
    loadingBackground.Layer = ConstLookup.GetInt(64890);
    loadingBackground.Alpha = (Measure)ConstLookup.GetFloat(64894);
    loadingTextSprite = Global.Helper.CreateLoadingText(World, SharedState.Texts, CommonElements.FontSmall, SharedState.Side, (Measure)ConstLookup.GetFloat(64898), ConstLookup.GetInt(64902));
    loadingLogo = Global.Helper.CreateLoadingLogo(World, m_texBattleTowersLogo, (Measure)ConstLookup.GetFloat(64906), ConstLookup.GetInt(64910));
    loadingSprite = World.Sprites.Create();
    loadingSprite.Texture = m_texLoading;
    loadingSprite.FillScreen();
    loadingSprite.Layer = ConstLookup.GetInt(64914);
    loadingSprite.Alpha = (Measure)ConstLookup.GetFloat(64918);
  }

  /// <summary>
  /// Reads InitialSettings components from a named scene object. Game types at offsets 0 and 2 need
  /// a looked-up component count and use fixed values, and offset 1 interpolates between components
  /// by difficulty. Nothing happens if the object is missing or the count differs.
  /// </summary>
  protected void ApplyInitialSettings(World2 world)
  {
    GameObject battleinittries = GameObject.Find(ResourceText.ReadString(268154));
    if (battleinittries != null)
    {
      InitialSettings[] comps = battleinittries.GetComponents<InitialSettings>();
      switch ((int)this.SharedState.GameType - ConstLookup.GetInt(64922))
      {
        case 0:
        case 2:
          if (comps.Length == ConstLookup.GetInt(64926))
          {
            if (comps[ConstLookup.GetInt(64930)].StartingTime != 0)
            {
              battleTime.DayTime = comps[ConstLookup.GetInt(64934)].StartingTime;
            }
            if (comps[ConstLookup.GetInt(64938)].m_fTimeToSurvive != ConstLookup.GetFloat(64942))
            {
              // Converts the stored survival length into battle time by multiplying by
              // DayTimeDuration and DayTimesPerDay. For example, 1.5 with a duration of 30 and 4
              // periods per day gives 180.
              timeToSurvive = (Measure)comps[ConstLookup.GetInt(64946)].m_fTimeToSurvive * Global.Consts.Battle.Time.DayTimeDuration * (Measure)Global.Consts.Battle.Time.DayTimesPerDay;
            }
            BattleType = comps[ConstLookup.GetInt(64950)].m_eBattleType;
            if ((int)this.SharedState.GameType == ConstLookup.GetInt(64954))
            {
              // Campaign progress from 0 at FirstMapIndex to 1 at LastMapIndex. With a first index
              // of 0 and a last of 9, map 3 gives 3/9 ≈ 0.33, which then places Difficulty between
              // the early and late values.
              Measure onlyCampaignMap = (Measure)(Global.Consts.Campaign.BattleMap.FirstMapIndex - this.SharedState.MapNumber) / (Measure)(Global.Consts.Campaign.BattleMap.FirstMapIndex - Global.Consts.Campaign.BattleMap.LastMapIndex);
              if ((int)this.SharedState.Side == ConstLookup.GetInt(64958))
              {
                // Any LastDifficulty value not listed here leaves SharedState.Difficulty
                // unchanged.
                switch (this.SharedState.LastDifficulty)
                {
                  case EDifficulty.Easy:
                    this.SharedState.Difficulty = MathUtil.Lerp(Global.Consts.Battle.DifficultyMods.OrderEarlyEasy, Global.Consts.Battle.DifficultyMods.OrderLateEasy, onlyCampaignMap);
                    break;
                  case EDifficulty.Hard:
                    this.SharedState.Difficulty = MathUtil.Lerp(Global.Consts.Battle.DifficultyMods.OrderEarlyHard, Global.Consts.Battle.DifficultyMods.OrderLateHard, onlyCampaignMap);
                    break;
                  case EDifficulty.Unfair:
                  case EDifficulty.Impossible:
                    this.SharedState.Difficulty = MathUtil.Lerp(Global.Consts.Battle.DifficultyMods.OrderEarlyUnfair, Global.Consts.Battle.DifficultyMods.OrderLateUnfair, onlyCampaignMap);
                    break;
                }
              }
              else
              {
                switch (this.SharedState.LastDifficulty)
                {
                  case EDifficulty.Easy:
                    this.SharedState.Difficulty = MathUtil.Lerp(Global.Consts.Battle.DifficultyMods.ChaosEarlyEasy, Global.Consts.Battle.DifficultyMods.ChaosLateEasy, onlyCampaignMap);
                    break;
                  case EDifficulty.Hard:
                    this.SharedState.Difficulty = MathUtil.Lerp(Global.Consts.Battle.DifficultyMods.ChaosEarlyHard, Global.Consts.Battle.DifficultyMods.ChaosLateHard, onlyCampaignMap);
                    break;
                  case EDifficulty.Unfair:
                  case EDifficulty.Impossible:
                    this.SharedState.Difficulty = MathUtil.Lerp(Global.Consts.Battle.DifficultyMods.ChaosEarlyUnfair, Global.Consts.Battle.DifficultyMods.ChaosLateUnfair, onlyCampaignMap);
                    break;
                }
              }
              // Maps whose number modulo a looked-up value equals a looked-up remainder get a
              // difficulty bonus, and Clamp01 keeps the result in [0, 1].
              bool bossLevel = this.SharedState.MapNumber % ConstLookup.GetInt(64962) == ConstLookup.GetInt(64966);
              if (bossLevel)
              {
                this.SharedState.Difficulty = MathUtil.Clamp01(this.SharedState.Difficulty + Global.Consts.Battle.DifficultyMods.BossLevelDifficultyAdd);
              }
              if ((int)this.SharedState.LastDifficulty == ConstLookup.GetInt(64970))
              {
                this.SharedState.Difficulty = MathUtil.Clamp01(this.SharedState.Difficulty + Global.Consts.Battle.DifficultyMods.ImpossibleDifficultyAdd);
              }
            }
            // Starting resources are set, replacing earlier values, before the campaign bonuses
            // below are added on top.
            this.GameResourcesCurrent.Set((EBattleResource)ConstLookup.GetInt(64974), comps[ConstLookup.GetInt(64978)].m_nOrderFood);
            this.GameResourcesCurrent.Set((EBattleResource)ConstLookup.GetInt(64982), comps[ConstLookup.GetInt(64986)].m_nFaith);
            this.GameResourcesCurrent.Set((EBattleResource)ConstLookup.GetInt(64990), comps[ConstLookup.GetInt(64994)].m_nChaosFood);
            this.GameResourcesCurrent.Set((EBattleResource)ConstLookup.GetInt(64998), comps[ConstLookup.GetInt(65002)].m_nBlood);
            LevelObject orderMainBuilding = world.LevelObjs.FirstOfType((ELevelObj)ConstLookup.GetInt(65006));
            // Starting warriors spawn only if that side's main building exists, since they come
            // out of it.
            if (orderMainBuilding != null)
            {
              SpawnWarriorsRepeatedly(orderMainBuilding, (EWarrior)ConstLookup.GetInt(65010), comps[ConstLookup.GetInt(65014)].m_nMercenaries);
              SpawnWarriorsRepeatedly(orderMainBuilding, (EWarrior)ConstLookup.GetInt(65018), comps[ConstLookup.GetInt(65022)].m_nKnights);
              SpawnWarriorsRepeatedly(orderMainBuilding, (EWarrior)ConstLookup.GetInt(65026), comps[ConstLookup.GetInt(65030)].m_nPaladins);
            }
            LevelObject chaosMainBuilding = world.LevelObjs.FirstOfType((ELevelObj)ConstLookup.GetInt(65034));
            if (chaosMainBuilding != null)
            {
              SpawnWarriorsRepeatedly(chaosMainBuilding, (EWarrior)ConstLookup.GetInt(65038), comps[ConstLookup.GetInt(65042)].m_nGoblins);
              SpawnWarriorsRepeatedly(chaosMainBuilding, (EWarrior)ConstLookup.GetInt(65046), comps[ConstLookup.GetInt(65050)].m_nOrcs);
              SpawnWarriorsRepeatedly(chaosMainBuilding, (EWarrior)ConstLookup.GetInt(65054), comps[ConstLookup.GetInt(65058)].m_nMutants);
            }
            if ((int)this.SharedState.GameType == ConstLookup.GetInt(65062))
            {
              if ((int)this.SharedState.Side == ConstLookup.GetInt(65066))
              {
                // The enum's zero value gets the Easy bonuses and a looked-up code gets the Hard
                // ones. BattleStartType then adds the Better or Best bonuses, and Best also adds
                // warriors.
                if (this.SharedState.LastDifficulty == 0)
                {
                  GameResourcesCurrent.Add((EBattleResource)ConstLookup.GetInt(65074), Global.Consts.Battle.StartBonuses.Easy.PlayerFoodBonus);
                  GameResourcesCurrent.Add((EBattleResource)ConstLookup.GetInt(65078), Global.Consts.Battle.StartBonuses.Easy.PlayerSpiritualBonus);
                }
                else if ((int)this.SharedState.LastDifficulty == ConstLookup.GetInt(65070))
                {
                  GameResourcesCurrent.Add((EBattleResource)ConstLookup.GetInt(65082), Global.Consts.Battle.StartBonuses.Hard.PlayerFoodBonus);
                  GameResourcesCurrent.Add((EBattleResource)ConstLookup.GetInt(65086), Global.Consts.Battle.StartBonuses.Hard.PlayerSpiritualBonus);
                }
                if ((int)this.SharedState.BattleStartType == ConstLookup.GetInt(65090))
                {
                  GameResourcesCurrent.Add((EBattleResource)ConstLookup.GetInt(65094), Global.Consts.Battle.StartBonuses.Better.OrderFood);
                  GameResourcesCurrent.Add((EBattleResource)ConstLookup.GetInt(65098), Global.Consts.Battle.StartBonuses.Better.Faith);
                }
                else if ((int)this.SharedState.BattleStartType == ConstLookup.GetInt(65102))
                {
                  GameResourcesCurrent.Add((EBattleResource)ConstLookup.GetInt(65106), Global.Consts.Battle.StartBonuses.Best.OrderFood);
                  GameResourcesCurrent.Add((EBattleResource)ConstLookup.GetInt(65110), Global.Consts.Battle.StartBonuses.Best.Faith);
                  if (orderMainBuilding != null)
                  {
                    SpawnWarriorsRepeatedly(orderMainBuilding, (EWarrior)ConstLookup.GetInt(65114), Global.Consts.Battle.StartBonuses.Best.Knights);
                  }
                }
                if ((int)this.SharedState.LastDifficulty == ConstLookup.GetInt(65118))
                {
                  SpawnWarriorsRepeatedly(chaosMainBuilding, (EWarrior)ConstLookup.GetInt(65122), Global.Consts.Battle.StartBonuses.Impossible.Orcs);
                  // The opposing bonus grows linearly with the map number. For example, a start of
                  // 100 and 20 per map gives 200 on map 5.
                  int chaosFoodBonus = Global.Consts.Battle.StartBonuses.Impossible.ChaosFoodStart + Global.Consts.Battle.StartBonuses.Impossible.ChaosFoodPerMap * this.SharedState.MapNumber;
                  int rageBonus = Global.Consts.Battle.StartBonuses.Impossible.RageStart + Global.Consts.Battle.StartBonuses.Impossible.RagePerMap * this.SharedState.MapNumber;
                  GameResourcesCurrent.Add((EBattleResource)ConstLookup.GetInt(65126), chaosFoodBonus);
                  GameResourcesCurrent.Add((EBattleResource)ConstLookup.GetInt(65130), rageBonus);
                }
              }
              else
              {
                if (this.SharedState.LastDifficulty == 0)
                {
                  GameResourcesCurrent.Add((EBattleResource)ConstLookup.GetInt(65138), Global.Consts.Battle.StartBonuses.Easy.PlayerFoodBonus);
                  GameResourcesCurrent.Add((EBattleResource)ConstLookup.GetInt(65142), Global.Consts.Battle.StartBonuses.Easy.PlayerSpiritualBonus);
                }
                else if ((int)this.SharedState.LastDifficulty == ConstLookup.GetInt(65134))
                {
                  GameResourcesCurrent.Add((EBattleResource)ConstLookup.GetInt(65146), Global.Consts.Battle.StartBonuses.Hard.PlayerFoodBonus);
                  GameResourcesCurrent.Add((EBattleResource)ConstLookup.GetInt(65150), Global.Consts.Battle.StartBonuses.Hard.PlayerSpiritualBonus);
                }
                if ((int)this.SharedState.BattleStartType == ConstLookup.GetInt(65154))
                {
                  GameResourcesCurrent.Add((EBattleResource)ConstLookup.GetInt(65158), Global.Consts.Battle.StartBonuses.Better.ChaosFood);
                  GameResourcesCurrent.Add((EBattleResource)ConstLookup.GetInt(65162), Global.Consts.Battle.StartBonuses.Better.Rage);
                }
                else if ((int)this.SharedState.BattleStartType == ConstLookup.GetInt(65166))
                {
                  GameResourcesCurrent.Add((EBattleResource)ConstLookup.GetInt(65170), Global.Consts.Battle.StartBonuses.Best.ChaosFood);
                  GameResourcesCurrent.Add((EBattleResource)ConstLookup.GetInt(65174), Global.Consts.Battle.StartBonuses.Best.Rage);
                  if (chaosMainBuilding != null)
                  {
                    SpawnWarriorsRepeatedly(chaosMainBuilding, (EWarrior)ConstLookup.GetInt(65178), Global.Consts.Battle.StartBonuses.Best.Orcs);
                  }
                }
                if ((int)this.SharedState.LastDifficulty == ConstLookup.GetInt(65182))
                {
                  SpawnWarriorsRepeatedly(orderMainBuilding, (EWarrior)ConstLookup.GetInt(65186), Global.Consts.Battle.StartBonuses.Impossible.Knights);
                  int orderFoodBonus = Global.Consts.Battle.StartBonuses.Impossible.OrderFoodStart + Global.Consts.Battle.StartBonuses.Impossible.OrderFoodPerMap * this.SharedState.MapNumber;
                  int faithBonus = Global.Consts.Battle.StartBonuses.Impossible.FaithStart + Global.Consts.Battle.StartBonuses.Impossible.FaithPerMap * this.SharedState.MapNumber;
                  GameResourcesCurrent.Add((EBattleResource)ConstLookup.GetInt(65190), orderFoodBonus);
                  GameResourcesCurrent.Add((EBattleResource)ConstLookup.GetInt(65194), faithBonus);
                }
              }
            }
          }
          break;
        case 1:
          if (comps.Length == ConstLookup.GetInt(65198))
          {
            // maxFrom is the interpolation weight between the two settings components. Below the
            // lower bound or at or above the upper bound it snaps to looked-up ends chosen by the
            // order of minDiff and maxDiff; in between it is (difficulty − minDiff)/(maxDiff −
            // minDiff).
            Measure maxFrom = (Measure)ConstLookup.GetFloat(65202);
            Measure minDiff = (Measure)ConstLookup.GetFloat(65206);
            Measure maxDiff = (Measure)ConstLookup.GetFloat(65210);
            Measure diffLow = MathUtil.Min(minDiff, maxDiff);
            Measure diffHigh = MathUtil.Max(minDiff, maxDiff);
            Measure difficulty = this.SharedState.Difficulty;
            if (difficulty < diffLow)
            {
              maxFrom = (Measure)(!(minDiff <= maxDiff) ? ConstLookup.GetFloat(65218) : ConstLookup.GetFloat(65214));
            }
            else if (difficulty >= diffHigh)
            {
              maxFrom = (Measure)(!(minDiff <= maxDiff) ? ConstLookup.GetFloat(65226) : ConstLookup.GetFloat(65222));
            }
            else if (minDiff != maxDiff)
            {
              // For example, with minDiff 0.2, maxDiff 0.8 and difficulty 0.5 this gives 0.5. The
              // inequality guard rules out division by zero.
              maxFrom = (difficulty - minDiff) / (maxDiff - minDiff);
            }
            // Each resource and warrior count is rounded from the lerp of the two components. Food
            // of 100 and 300 with a weight of 0.25 gives 150.
            int orderFoodResource = MathUtil.RoundToInt(MathUtil.Lerp((Measure)comps[ConstLookup.GetInt(65230)].m_nOrderFood, (Measure)comps[ConstLookup.GetInt(65234)].m_nOrderFood, maxFrom));
            this.GameResourcesCurrent.Set((EBattleResource)ConstLookup.GetInt(65238), orderFoodResource);
            int faithResource = MathUtil.RoundToInt(MathUtil.Lerp((Measure)comps[ConstLookup.GetInt(65242)].m_nFaith, (Measure)comps[ConstLookup.GetInt(65246)].m_nFaith, maxFrom));
            this.GameResourcesCurrent.Set((EBattleResource)ConstLookup.GetInt(65250), faithResource);
            int chaosFoodResource = MathUtil.RoundToInt(MathUtil.Lerp((Measure)comps[ConstLookup.GetInt(65254)].m_nChaosFood, (Measure)comps[ConstLookup.GetInt(65258)].m_nChaosFood, maxFrom));
            this.GameResourcesCurrent.Set((EBattleResource)ConstLookup.GetInt(65262), chaosFoodResource);
            int bloodResource = MathUtil.RoundToInt(MathUtil.Lerp((Measure)comps[ConstLookup.GetInt(65266)].m_nBlood, (Measure)comps[ConstLookup.GetInt(65270)].m_nBlood, maxFrom));
            this.GameResourcesCurrent.Set((EBattleResource)ConstLookup.GetInt(65274), bloodResource);
            LevelObject orderMainBuilding = world.LevelObjs.FirstOfType((ELevelObj)ConstLookup.GetInt(65278));
            if (orderMainBuilding != null)
            {
              int mercenaryStartCount = MathUtil.RoundToInt(MathUtil.Lerp((Measure)comps[ConstLookup.GetInt(65282)].m_nMercenaries, (Measure)comps[ConstLookup.GetInt(65286)].m_nMercenaries, maxFrom));
              this.SpawnWarriorsRepeatedly(orderMainBuilding, (EWarrior)ConstLookup.GetInt(65290), mercenaryStartCount);
              int knightStartCount = MathUtil.RoundToInt(MathUtil.Lerp((Measure)comps[ConstLookup.GetInt(65294)].m_nKnights, (Measure)comps[ConstLookup.GetInt(65298)].m_nKnights, maxFrom));
              this.SpawnWarriorsRepeatedly(orderMainBuilding, (EWarrior)ConstLookup.GetInt(65302), knightStartCount);
              int paladinStartCount = MathUtil.RoundToInt(MathUtil.Lerp((Measure)comps[ConstLookup.GetInt(65306)].m_nPaladins, (Measure)comps[ConstLookup.GetInt(65310)].m_nPaladins, maxFrom));
              this.SpawnWarriorsRepeatedly(orderMainBuilding, (EWarrior)ConstLookup.GetInt(65314), paladinStartCount);
            }
            LevelObject chaosMainBuilding = world.LevelObjs.FirstOfType((ELevelObj)ConstLookup.GetInt(65318));
            if (chaosMainBuilding != null)
            {
              int goblinStartCount = MathUtil.RoundToInt(MathUtil.Lerp((Measure)comps[ConstLookup.GetInt(65322)].m_nGoblins, (Measure)comps[ConstLookup.GetInt(65326)].m_nGoblins, maxFrom));
              this.SpawnWarriorsRepeatedly(chaosMainBuilding, (EWarrior)ConstLookup.GetInt(65330), goblinStartCount);
              int orcStartCount = MathUtil.RoundToInt(MathUtil.Lerp((Measure)comps[ConstLookup.GetInt(65334)].m_nOrcs, (Measure)comps[ConstLookup.GetInt(65338)].m_nOrcs, maxFrom));
              this.SpawnWarriorsRepeatedly(chaosMainBuilding, (EWarrior)ConstLookup.GetInt(65342), orcStartCount);
              int mutantStartCount = MathUtil.RoundToInt(MathUtil.Lerp((Measure)comps[ConstLookup.GetInt(65346)].m_nMutants, (Measure)comps[ConstLookup.GetInt(65350)].m_nMutants, maxFrom));
              this.SpawnWarriorsRepeatedly(chaosMainBuilding, (EWarrior)ConstLookup.GetInt(65354), mutantStartCount);
            }
          }
          break;
      }
    }
  }

  /// <summary>
  /// Routes to the order or chaos flag. Any side that does not match the first looked-up code is
  /// treated as the second side.
  /// </summary>
  public void SetSpawningFlag(ESide side, bool value)
  {
    if ((int)side == ConstLookup.GetInt(65358))
    {
      UpdateSpawnState(ref spawnOrderWarriors, value, (ESide)ConstLookup.GetInt(65362));
    }
    else
    {
      UpdateSpawnState(ref spawnChaosWarriors, value, (ESide)ConstLookup.GetInt(65366));
    }
  }

  protected void CheckLevelObjOverlap()
  {
    foreach (LevelObject levelObjFirst in World.LevelObjs.All)
    {
      foreach (LevelObject levelObjSecond in World.LevelObjs.All)
      {
        if (levelObjFirst != levelObjSecond && (int)levelObjFirst.ID != ConstLookup.GetInt(65370) && (int)levelObjSecond.ID != ConstLookup.GetInt(65374))
        {
          Measure levelObjFirstPosGivenByType = ItemCatalog.GetPlacementRadius(levelObjFirst.ID, levelObjFirst.Side, levelObjFirst.Radius);
          Measure levelObjSecondPosGivenByType = ItemCatalog.GetPlacementRadius(levelObjSecond.ID, levelObjSecond.Side, levelObjSecond.Radius);
          Measure sumupRadiuses = levelObjFirstPosGivenByType + levelObjSecondPosGivenByType;
          Measure distBetweenCenters = (levelObjFirst.Pos - levelObjSecond.Pos).Magnitude();
          if (distBetweenCenters < sumupRadiuses)
          {
          }
        }
      }
    }
  }

  /// <summary>
  /// Acts only when GameState matches a looked-up code outside the battle scene. It hides the GUI
  /// and forces the market slider and resource panel to AnimationTimer.One.
  /// </summary>
  public void ResetGuiState()
  {
    if ((int)GameState == ConstLookup.GetInt(65378) && !IsBattleSceneLoaded())
    {
      GUI.HideAll();
            GUI.Market.Slider.Progress = AnimationTimer.One;
      GUI.ResourcePanel.Progress = AnimationTimer.One;
      if (GUI.PauseMissionsPanel != null && ((BattleGui)GUI.PauseMissionsPanel).F)
      {
        ((BattleGui)GUI.PauseMissionsPanel).F.C = AnimationTimer.One;
      }
      if (GUI.SuperOfferPanel != null && GUI.SuperOfferPanel.F)
      {
                GUI.SuperOfferPanel.F.C = AnimationTimer.One;
      }
    }
  }

  /// <summary>
  /// Sets the clock's day time and progress and tells GameplayMusic the same, so music and clock
  /// stay in step.
  /// </summary>
  public void SetDayTime(EDayTime dayTime, Measure progress)
  {
    battleTime.DayTime = dayTime;
    battleTime.DayTimer.Progress = progress;
    GameplayMusic.SetDayTime(dayTime, progress);
  }

  /// <summary>
  /// In a looked-up state, runs PauseBattle, snaps the market slider outside the battle scene, and
  /// closes the market.
  /// </summary>
  public void OnResumeGame()
  {
    if ((int)GameState == ConstLookup.GetInt(65382))
    {
      PauseBattle();
      if (!IsBattleSceneLoaded())
      {
                GUI.Market.Slider.Progress = AnimationTimer.One;
      }
      GUI.Market.Close();
    }
  }

  /// <summary>
  /// Runs the edge transitions of a spawning flag and then stores the new value. Switching on
  /// releases the main building's warriors and makes living warriors that are not force-attacking
  /// drop BadBuilding and retarget. Switching off resets that side's spawn timer and clears
  /// targeting on enemy buildings. Repeating the same value does nothing besides the store.
  /// </summary>
  protected void UpdateSpawnState(ref bool oldValue, bool newValue, ESide side)
  {
    if (newValue && !oldValue)
    {
      ELevelObj mainBuildingType = (ELevelObj)((int)side != ConstLookup.GetInt(65386) ? ConstLookup.GetInt(65394) : ConstLookup.GetInt(65390));
      // Main building warriors are released only if at least a looked-up number of main buildings
      // exist, so a missing building is skipped.
      if (World.LevelObjs.ObjectsOfType(mainBuildingType).Count > ConstLookup.GetInt(65398))
      {
        LevelObject mainBuilding = World.LevelObjs.ObjectsOfType(mainBuildingType).First.Value;
        mainBuilding.Soul.ReleaseWarriors();
      }
      foreach (WarriorView warrior in Warriors.GetUnitsBySide(side))
      {
        if (warrior.Alive && !warrior.Soul.ForceAttack)
        {
          WarriorSoul warriorSoul = warrior.Soul;
          warriorSoul.BadBuilding = null;
          warriorSoul.Retarget();
        }
      }
    }
    else if (!newValue)
    {
      if (oldValue)
      {
        if ((int)side == ConstLookup.GetInt(65402))
        {
          orderSpawnTimer.Progress = AnimationTimer.One;
        }
        else
        {
          chaosSpawnTimer.Progress = AnimationTimer.One;
        }
        ESide enemySide = ItemCatalog.Opposite(side);
        foreach (LevelObject levelObj in World.LevelObjs.ObjectsOnSide(enemySide))
        {
          // Every targeted enemy building loses its marker and gets a looked-up effective target
          // type, so stopping spawning also clears the side's orders.
          if (levelObj.IsTargeted)
          {
            targetingManager.RemoveVisualMarker(levelObj);
            targetingManager.ApplyEffectiveTarget(levelObj, (ETargetType)ConstLookup.GetInt(65406));
          }
        }
      }
    }
    oldValue = newValue;
  }

  /// <summary>
  /// Returns a looked-up flag at once for one game type. Otherwise the offer is considered only
  /// outside the battle scene, when the diamond check and a looked-up game type allow it, and when
  /// a UnityEngine.Random roll reaches MinChanceToShow.
  /// </summary>
  public bool ShouldShowSuperOffer()
  {
    if ((int)SharedState.GameType == ConstLookup.GetInt(65410))
    {
      return ConstLookup.GetInt(65414) != 0;
    }

    // For the matching side the flag depends on whether MapNumber is below that side's
    // MinMapToShow; for any other side it is a looked-up constant.
    bool noCampainFoodForOrder = (int)SharedState.Side != ConstLookup.GetInt(65418) ? ConstLookup.GetInt(65426) != 0 : (SharedState.MapNumber < Global.Consts.SuperOfferPanel.MinMapToShowOrder ? 1 : 0) == ConstLookup.GetInt(65422);
    bool noCampainFoodForChaos = (int)SharedState.Side != ConstLookup.GetInt(65430) ? ConstLookup.GetInt(65438) != 0 : (SharedState.MapNumber < Global.Consts.SuperOfferPanel.MinMapToShowChaos ? 1 : 0) == ConstLookup.GetInt(65434);
    Measure randomChance = (Measure)UnityEngine.Random.value;
    bool notYetPaid = (SharedState.PlayerDiamonds.ToInt() < Global.Consts.SuperOfferPanel.PriceDiamonds ? 1 : 0) == ConstLookup.GetInt(65442);
    if (noCampainFoodForOrder || noCampainFoodForChaos)
    {
      if (IsBattleSceneLoaded() == false)
      {
        if (notYetPaid && randomChance >= Global.Consts.SuperOfferPanel.MinChanceToShow && (int)SharedState.GameType != ConstLookup.GetInt(65446))
        {
          // Picking the offer also stores it in GUI.SuperOfferItem, so the GUI has the item even
          // if this returns without showing the panel.
          GUI.SuperOfferItem = PickRandomOffer();
          return ((int)GUI.SuperOfferItem == ConstLookup.GetInt(65450) ? 1 : 0) == ConstLookup.GetInt(65454);
        }
      }
    }
    return ConstLookup.GetInt(65458) != 0;
  }

  /// <summary>
  /// Keeps the affordable items and picks one uniformly. The int overload of
  /// UnityEngine.Random.Range excludes its upper bound, so the index stays in range. With no
  /// candidates it returns a looked-up item code.
  /// </summary>
  protected EMarketplaceItem PickRandomOffer()
  {
    List<EMarketplaceItem> itemsToChose = new List<EMarketplaceItem>();
    foreach (EMarketplaceItem itemType in availableItems)
    {
      if (IsOfferAffordable(itemType))
      {
        itemsToChose.Add(itemType);
      }
    }
    if (itemsToChose.Count != 0)
    {
      int pickedRandomIndex = UnityEngine.Random.Range(ConstLookup.GetInt(65462), itemsToChose.Count);
      return itemsToChose[pickedRandomIndex];
    }
    return (EMarketplaceItem)ConstLookup.GetInt(65466);
  }

  /// <summary>
  /// Only two looked-up item kinds are checked further: their building's total level must reach a
  /// looked-up minimum. Every other kind returns a looked-up result.
  /// </summary>
  protected bool IsOfferAffordable(EMarketplaceItem itemType)
  {
    EMarketplaceItemType myType = Marketplace.GetItemType(itemType);
    if ((int)myType == ConstLookup.GetInt(65470) || (int)myType == ConstLookup.GetInt(65474))
    {
      Building myLevel = (Building)this.SharedState.ItemManager.GetItem(itemType);
      if (myLevel.GetTotalLevel() < ConstLookup.GetInt(65478))
      {
        return ConstLookup.GetInt(65482) != 0;
      }
    }
    return ConstLookup.GetInt(65486) != 0;
  }

  /// <summary>
  /// Shows the loading screen, writes NextSide and NextStageName to SharedState, then asks the game
  /// to change stage and records the same name as current.
  /// </summary>
  protected void ExitToStage(ESide side)
  {
    ShowLoadingScreen(side);
    this.SharedState.NextSide = (ESide)ConstLookup.GetInt(65490);
    this.SharedState.NextStageName = ResourceText.ReadString(268185);
    this.Game.HandleChangingToNextStage();
    this.Game.UpdateCurrentStageName(ResourceText.ReadString(268185));
  }

  /// <summary>
  /// Fade-finished handler keyed on GameState offset. Offset 2 goes to a side-dependent stage whose
  /// name has LastGame's enum name appended, or exits through ExitToStage in the battle scene.
  /// Offset 1 reloads the current level and offset 0 returns to the main menu.
  /// </summary>
  private void OnFadeFinished(object sender, System.EventArgs e)
  {
    switch ((int)GameState - ConstLookup.GetInt(65494))
    {
      case 2:
        if ((int)SharedState.Side == ConstLookup.GetInt(65498))
        {
          SharedState.NextStageName = string.Concat(ResourceText.ReadString(268218), SharedState.LastGame);
          this.Game.HandleChangingToNextStage();
          this.Game.UpdateCurrentStageName(ResourceText.ReadString(268218));
        }
        else if (IsBattleSceneLoaded())
        {
          ExitToStage((ESide)ConstLookup.GetInt(65502));
        }
        else
        {
          SharedState.NextStageName = string.Concat(ResourceText.ReadString(268243), SharedState.LastGame);
          this.Game.HandleChangingToNextStage();
          this.Game.UpdateCurrentStageName(ResourceText.ReadString(268243));
        }
        break;
      case 1:
        this.Game.HandleChangingToNextStage();
        Application.LoadLevel(Application.loadedLevelName);
        break;
      case 0:
        ReturnToMainMenu();
        break;
    }
  }

  /// <summary>
  /// The menu stage name depends on the player's side. Both branches set the name before requesting
  /// the change.
  /// </summary>
  public void ReturnToMainMenu()
  {
    if ((int)this.SharedState.Side == ConstLookup.GetInt(65506))
    {
      SharedState.NextStageName = ResourceText.ReadString(268268);
      this.Game.HandleChangingToNextStage();
      this.Game.UpdateCurrentStageName(ResourceText.ReadString(268268));
    }
    else
    {
      SharedState.NextStageName = ResourceText.ReadString(268185);
      this.Game.HandleChangingToNextStage();
      this.Game.UpdateCurrentStageName(ResourceText.ReadString(268185));
    }
  }

  /// <summary>
  /// Each guard returns its own looked-up result early: a null object, the wrong side, or an ID
  /// that is neither zero nor the requested type. Two looked-up types use the global level cap;
  /// others use the smaller of the side cap and the global cap, so a side cap of 3 with a global
  /// cap of 5 allows level 3.
  /// </summary>
  public bool CanLevelUpObject(LevelObject wl, ELevelObj mainBuildingType)
  {
    if (wl == null) return ConstLookup.GetInt(65510) != 0;
    ESide side = ItemCatalog.SideOf(mainBuildingType);
    if (wl.Side != side) return ConstLookup.GetInt(65514) != 0;
    if (wl.ID != 0 && wl.ID != mainBuildingType) return ConstLookup.GetInt(65518) != 0;
    int levelCap;
    if ((int)mainBuildingType == ConstLookup.GetInt(65522) || (int)mainBuildingType == ConstLookup.GetInt(65526))
    {
      levelCap = Global.Consts.Battle.LevelObjs.LevelUp.LevelCap;
    }
    else
    {
      levelCap = Math.Min(GetLevelCap(side), Global.Consts.Battle.LevelObjs.LevelUp.LevelCap);
    }
    // Only an existing building of the same type is checked against state and cap. An ID-zero
    // object falls through to the final result.
    if (wl.ID == mainBuildingType)
    {
      if (wl.Soul == null || ((int)wl.Soul.State != ConstLookup.GetInt(65530) && (int)wl.Soul.State != ConstLookup.GetInt(65534)) || wl.Soul.Level >= levelCap)
      {
        return ConstLookup.GetInt(65538) != 0;
      }
    }
    return ConstLookup.GetInt(65542) != 0;
  }

  /// <summary>
  /// Adds the raw amount to soldResources. The resource kind is not used to split the total.
  /// </summary>
  public void AddResource(EBattleResource resource, Measure resAddedPureVal)
  {
    soldResources = soldResources + resAddedPureVal;
  }

  /// <summary>
  /// Linear search by LevelObjData.m_levelObj in the array for the type's side, returning null if
  /// no prefab matches.
  /// </summary>
  public GameObject FindLevelObjPrefab(ELevelObj levelObj)
  {
    ESide side = ItemCatalog.SideOf(levelObj);
    GameObject[] prfbOurLevelObjs = ((int)side != ConstLookup.GetInt(65546)) ? m_prfbChaosLevelObjs : m_prfbOrderLevelObjs;
    for (int i = ConstLookup.GetInt(65550); i < prfbOurLevelObjs.Length; i += ConstLookup.GetInt(65554))
    {
      GameObject prfb = prfbOurLevelObjs[i];
      LevelObjData prfbData = prfb.GetComponent<LevelObjData>();
      if (prfbData.m_levelObj == levelObj)
      {
        return prfb;
      }
    }
    return null;
  }

  /// <summary>
  /// Builds on an ID-zero object or levels up an existing one of the prefab's type; every other
  /// case returns a looked-up result. Both paths start with CanLevelUpObject.
  /// </summary>
  public bool TryUpgradeLevelObj(GameObject selectedBuildingPrfb, LevelObject levelObjTmp)
  {
    LevelObjData levelObjPrfbData = selectedBuildingPrfb.GetComponent<LevelObjData>();
    if (levelObjPrfbData == null) return ConstLookup.GetInt(65558) != 0;
    ELevelObj type = levelObjPrfbData.m_levelObj;
    if (!CanLevelUpObject(levelObjTmp, type)) return ConstLookup.GetInt(65562) != 0;
    // ID-zero objects are turned into the chosen building by God.UpgradeLevelObj and start
    // building at once. Only the player's side bumps BuildingsPlaced and the market-use counter,
    // which is indexed by the item's enum value.
    if (levelObjTmp.ID == 0)
    {
      if (levelObjTmp.Side == SharedState.Side)
      {
        BattleStatistics.BuildingsPlaced += ConstLookup.GetInt(65566);
        SharedState.LastBattleMarketItemUses[(int)Marketplace.ItemFor(type)] += ConstLookup.GetInt(65570);
      }
      LevelObject levelObjWithAssociatedPrfbProps = God.UpgradeLevelObj(levelObjTmp, selectedBuildingPrfb);
      levelObjWithAssociatedPrfbProps.Soul.StartBuilding();
      OnLevelObjDestroyedHandler(levelObjWithAssociatedPrfbProps);
      return ConstLookup.GetInt(65574) != 0;
    }

    if (levelObjTmp.ID == type)
    {
      // Level-ups cap the build timer at a looked-up base minus JumpToTime/BuildTime, so the
      // construction animation replays its end portion. With JumpToTime 2 and BuildTime 10, the
      // subtracted share is 0.2.
      levelObjTmp.Soul.BuildTimer.Progress = MathUtil.Min(levelObjTmp.Soul.BuildTimer.Progress, (Measure)ConstLookup.GetFloat(65578) - Global.Consts.Battle.LevelObjs.Spawning.JumpToTime / levelObjTmp.Soul.BuildTime);
      levelObjTmp.Soul.State = (ELevelObjState)ConstLookup.GetInt(65582);
      levelObjTmp.Soul.Level += ConstLookup.GetInt(65586);
      // Reaching the global cap bumps a per-kind max-level counter chosen by the info type offset,
      // and towers count only for the player's side. Otherwise LevelUps is bumped.
      if (levelObjTmp.Soul.Level == Global.Consts.Battle.LevelObjs.LevelUp.LevelCap)
      {
        switch ((int)levelObjTmp.Soul.Info.Type - ConstLookup.GetInt(65590))
        {
          case 0:
            BattleStatistics.MaxLevelKindA += ConstLookup.GetInt(65594);
            break;
          case 1:
            BattleStatistics.MaxLevelKindB += ConstLookup.GetInt(65598);
            break;
          case 2:
          case 3:
          case 7:
          case 8:
            if (levelObjTmp.Side == SharedState.Side)
            {
              BattleStatistics.MaxLevelTowers += ConstLookup.GetInt(65602);
            }
            break;
          case 5:
            BattleStatistics.MaxLevelKindC += ConstLookup.GetInt(65606);
            break;
          case 6:
            BattleStatistics.MaxLevelKindD += ConstLookup.GetInt(65610);
            break;
        }
      }
      else
      {
        BattleStatistics.LevelUps += ConstLookup.GetInt(65614);
      }
      // For two looked-up types, the side's level cap rises with the building. When the cap hits a
      // looked-up value on the player's side, the market item is marked upgraded, and dead warrior
      // souls are refreshed for the type.
      if ((int)type == ConstLookup.GetInt(65618) || (int)type == ConstLookup.GetInt(65622))
      {
        ESide typeSide = ItemCatalog.SideOf(type);
        IncrementSideCounter(typeSide);
        if (GetLevelCap(typeSide) == ConstLookup.GetInt(65626) && this.SharedState.Side == typeSide)
        {
          EMarketplaceItem marketBuyType = Marketplace.ItemFor(type);
          GUI.Market.MarkUpgraded(marketBuyType);
        }
        World.DeadWarriorSoulsManager.Refresh(type);
      }
      God.RefreshLevelObj(levelObjTmp);
      RefreshGuiLevel();
      Measure levelObjMaxHealthFromBoughtBuilding = this.SharedState.ItemManager.GetHealth(type);
      // The extra health is the base health times the difference of HealthMaxMult raised to two
      // level offsets. It is added after God.RefreshLevelObj, and the sum is capped at HealthMax.
      Measure additionalLevelHealth = levelObjMaxHealthFromBoughtBuilding * (MathUtil.Pow(Global.Consts.Battle.LevelObjs.LevelUp.HealthMaxMult, (Measure)(levelObjTmp.Soul.Level - ConstLookup.GetInt(65630))) - MathUtil.Pow(Global.Consts.Battle.LevelObjs.LevelUp.HealthMaxMult, (Measure)(levelObjTmp.Soul.Level - ConstLookup.GetInt(65634))));
      levelObjTmp.HealthNow = MathUtil.Min(levelObjTmp.HealthNow + additionalLevelHealth, levelObjTmp.HealthMax);
      if (levelObjTmp.Side == SharedState.Side)
      {
        levelObjTmp.Soul.ShowLevelUp();
      }
      return ConstLookup.GetInt(65638) != 0;
    }
    return ConstLookup.GetInt(65642) != 0;
  }

  /// <summary>
  /// Places and starts a building at a position, with no level or side checks and no statistics; a
  /// prefab without LevelObjData is ignored.
  /// </summary>
  public void PlaceLevelObjAt(Vector3 centralPos, GameObject pickedBuildingPrfb)
  {
    LevelObjData prfbData = pickedBuildingPrfb.GetComponent<LevelObjData>();
    if (prfbData == null) return;
    LevelObject levelObjTmp = God.PlaceLevelObj(centralPos, pickedBuildingPrfb);
    levelObjTmp.Soul.StartBuilding();
  }

  /// <summary>
  /// Bumps the counters, resets battleElapsed and records the player's spawn flag in wasSpawning.
  /// Multiplayer sends the side name plus a state text, while single player sets the flag locally
  /// through SetSpawningFlag so the transition logic runs.
  /// </summary>
  public void EndBattleStats()
  {
    BattleStatistics.BattleEndings += ConstLookup.GetInt(65646);
    battleElapsed = (Measure)ConstLookup.GetInt(65650);
    BattleStatistics.SelectionCount += ConstLookup.GetInt(65654);
    bool spawning = GetSpawnFlag(SharedState.Side);
    wasSpawning = spawning;
    if (!spawning)
    {
      Achievement achievement = this.SharedState.Achievements.Get((EChaosAchievementType)ConstLookup.GetInt(65658));
      achievement.Progress = achievement.Progress + ConstLookup.GetInt(65662);
    }

    if (Multiplayer)
    {
      NetworkManager.Send(SharedState.Side.ToString() + (spawning == false ? ResourceText.ReadString(268314) : ResourceText.ReadString(268301)));
    }
    else
    {
      SetSpawningFlag(SharedState.Side, (spawning ? 1 : 0) == ConstLookup.GetInt(65666));
    }
  }

  /// <summary>
  /// Sides without an entry get a looked-up default.
  /// </summary>
  public int GetLevelCap(ESide side)
  {
    return levelCaps.ContainsKey(side) == false ? ConstLookup.GetInt(65670) : levelCaps[side];
  }

  /// <summary>
  /// Reads with the indexer, which throws KeyNotFoundException for a side that
  /// CollectPlacedLevelObjs did not add.
  /// </summary>
  public void IncrementSideCounter(ESide side)
  {
    int currentLevel = levelCaps[side];
    levelCaps[side] = currentLevel + ConstLookup.GetInt(65674);
  }

  /// <summary>
  /// Counts level objects, not warriors, of the given type on a side that are alive and below the
  /// level cap. Two looked-up types use the global cap and others use the side cap.
  /// </summary>
  public int CountActiveWarriors(ELevelObj level, ESide side)
  {
    int levelSum = ConstLookup.GetInt(65678);
    int maxLevel = (int)level != ConstLookup.GetInt(65682) && (int)level != ConstLookup.GetInt(65686) ? GetLevelCap(side) : Global.Consts.Battle.LevelObjs.LevelUp.LevelCap;
    foreach (LevelObject wl in World.LevelObjs.ObjectsOfType(level))
    {
      if (wl.Side == side && wl.Alive && wl.Soul.Level < maxLevel)
      {
        levelSum += ConstLookup.GetInt(65690);
      }
    }
    return levelSum;
  }

  /// <summary>
  /// Counts level objects of the given type on a side, including dead ones.
  /// </summary>
  public int CountWarriorsOfSide(ELevelObj level, ESide side)
  {
    int levelSum = ConstLookup.GetInt(65694);
    foreach (LevelObject wl in World.LevelObjs.ObjectsOfType(level))
    {
      if (wl.Side == side)
      {
        levelSum += ConstLookup.GetInt(65698);
      }
    }
    return levelSum;
  }

  public int CountEnchantments(EEnchantment enchantment)
  {
    int count = ConstLookup.GetInt(65702);
    ESide sideHolder = ItemCatalog.SideOf(enchantment);
    foreach (LevelObject enchantedBuilding in World.LevelObjs.ObjectsOnSide(sideHolder))
    {
      if (enchantedBuilding.Soul.Enchantment == enchantment)
      {
        count += ConstLookup.GetInt(65706);
      }
    }
    return count;
  }

  /// <summary>
  /// Uses the side that owns the type and delegates to CountLevelObjsWithDelta.
  /// </summary>
  public int CountLevelObjs(ELevelObj levelObj, ref Measure maxLevelDivNotMaxLevel)
  {
    ESide side = ItemCatalog.SideOf(levelObj);
    return CountLevelObjsWithDelta(levelObj, side, ref maxLevelDivNotMaxLevel);
  }

  /// <summary>
  /// Returns how many living objects of the type the side has. The out ratio is non-zero-ID objects
  /// over all objects: with equal looked-up steps, 6 built and 2 ID-zero objects give 0.75.
  /// </summary>
  public int CountLevelObjsWithDelta(ELevelObj levelObj, ESide side, ref Measure maxLevelDivNotMaxLevel)
  {
    int limit = ConstLookup.GetInt(65710);
    int allItems = ConstLookup.GetInt(65714);
    int maxLevelItems = ConstLookup.GetInt(65718);
    foreach (LevelObject wl in World.LevelObjs.ObjectsOnSide(side))
    {
      ELevelObj type = wl.ID;
      if (type == 0)
      {
        maxLevelItems += ConstLookup.GetInt(65722);
      }
      else
      {
        allItems += ConstLookup.GetInt(65726);
      }
      if (type == levelObj && wl.Alive)
      {
        limit += ConstLookup.GetInt(65730);
      }
    }

    maxLevelDivNotMaxLevel = (Measure)allItems / (Measure)(allItems + maxLevelItems);
    return limit;
  }

  /// <summary>
  /// Spawns from the side's main building when it is alive and in a looked-up state, and otherwise
  /// returns a looked-up result. FirstOfType is used without a null check, so the main building
  /// must exist.
  /// </summary>
  public bool CanSpawnWarrior(EWarrior type)
  {
    ESide side = ItemCatalog.SideOf(type);
    ELevelObj mainBuildingType = (ELevelObj)((int)side != ConstLookup.GetInt(65734) ? ConstLookup.GetInt(65742) : ConstLookup.GetInt(65738));
    LevelObject mainBuildingLevelObj = World.LevelObjs.FirstOfType(mainBuildingType);
    if (mainBuildingLevelObj.Alive && (int)mainBuildingLevelObj.Soul.State == ConstLookup.GetInt(65746))
    {
      return SpawnWarriorAt(mainBuildingLevelObj, type);
    }
    return ConstLookup.GetInt(65750) != 0;
  }

  public bool TrySpawnWarrior(EWarrior warriorType, Position3 pos, LevelObject home)
  {
    bool spawned = ConstLookup.GetInt(65754) != 0;
    // Two looked-up warrior types appear directly at pos without a home and are not registered.
    // The others spawn from home and count as spawned only when God returns a state.
    if ((int)warriorType == ConstLookup.GetInt(65758) || (int)warriorType == ConstLookup.GetInt(65762))
    {
      God.SpawnWarrior(warriorType, pos);
      spawned = ConstLookup.GetInt(65766) != 0;
    }
    else
    {
      ESide side = ItemCatalog.SideOf(warriorType);
      bool spawning = GetSpawnFlag(side);
      WarriorState warriorState = God.SpawnFromBuilding(home, warriorType, spawning);
      if (warriorState != null)
      {
        God.RegisterSpawn(warriorType);
        spawned = ConstLookup.GetInt(65770) != 0;
      }
    }
    return spawned;
  }

  /// <summary>
  /// Counts down from num in looked-up steps while above a looked-up floor, stopping at the first
  /// failed spawn.
  /// </summary>
  public bool SpawnWarriorsRepeatedly(LevelObject wl, EWarrior warriorType, int num)
  {
    for (int remaining = num; remaining > ConstLookup.GetInt(65782); remaining -= ConstLookup.GetInt(65778))
    {
      if (!SpawnWarriorAt(wl, warriorType))
      {
        return ConstLookup.GetInt(65774) != 0;
      }
    }
    return ConstLookup.GetInt(65786) != 0;
  }

  /// <summary>
  /// Spawns from the building using the side's current spawning flag, then registers the spawn
  /// regardless of what SpawnFromBuilding returned.
  /// </summary>
  public bool SpawnWarriorAt(LevelObject wl, EWarrior warriorType)
  {
    ESide side = ItemCatalog.SideOf(warriorType);
    bool spawning = GetSpawnFlag(side);
    this.God.SpawnFromBuilding(wl, warriorType, spawning);
    this.God.RegisterSpawn(warriorType);
    return ConstLookup.GetInt(65790) != 0;
  }

  /// <summary>
  /// Sets the looked-up state, closes the helper and switches the overlay. PauseBattle relies on
  /// this to change GameState.
  /// </summary>
  public void ResetBattleState()
  {
    GameState = (EGameState)ConstLookup.GetInt(65794);
    Helper.Close();
    overlay.Enabled = ConstLookup.GetInt(65798) != 0;
  }

  public void OnWarriorDied(WarriorView warrior)
  {
    RemoveWarriorReferences(warrior);
  }

  /// <summary>
  /// A logged-in result sets the delay timer just below One, so the next UpdateEndGameSprites
  /// finishes it and shows the sprites almost at once. LastGame is overwritten even if StartEndGame
  /// had already run.
  /// </summary>
  public void OnVictory(bool isloggedIn)
  {
    StartEndGame(m_texEndInVictory, m_texVictoryText, m_sndFanfareVictory);
    SharedState.LastGame = (ELastGame)ConstLookup.GetInt(65802);
    if (isloggedIn)
    {
      endGameDelayTimer.Progress = AnimationTimer.One - Measure.Epsilon;
    }
  }

  public void OnDefeat(bool isloggedIn)
  {
    StartEndGame(m_texEndInDefeat, m_texDefeatText, m_sndFanfareDefeat);
    SharedState.LastGame = (ELastGame)ConstLookup.GetInt(65806);
    if (isloggedIn)
    {
      endGameDelayTimer.Progress = AnimationTimer.One - Measure.Epsilon;
    }
  }

  /// <summary>
  /// Markers and selection links are always cleared first. In one looked-up state it stops there;
  /// otherwise it clears references and, except for a looked-up type or side, records losses and
  /// kills, updates the tutorial and checks for the end of the battle.
  /// </summary>
  public void OnLevelObjDestroyed(LevelObject destination)
  {
    ELevelObj mainBuildingType = destination.ID;
    ESide side = destination.Side;
    targetingManager.RemoveVisualMarker(destination);
    targetingManager.OnWarriorSelectionChanged(destination);
    targetingManager.OnBuildingSelectionChanged(destination);
    if ((int)GameState == ConstLookup.GetInt(65810)) return;
    RemoveLevelObjReferences(destination);
    if ((int)destination.ID == ConstLookup.GetInt(65814) || (int)destination.Side == ConstLookup.GetInt(65818)) return;
    if (side == this.SharedState.Side)
    {
      this.SharedState.BuildingsLost += ConstLookup.GetInt(65822);
      BattleStatistics.OwnBuildingsLost += ConstLookup.GetInt(65826);
    }
    else
    {
      // The MissionBuildingsDestroyed count only grows after the primary mission is complete.
      if (MissionStatus.IsPrimaryComplete())
      {
        BattleStatistics.MissionBuildingsDestroyed += ConstLookup.GetInt(65830);
      }
      BattleStatistics.EnemyBuildingsDestroyed += ConstLookup.GetInt(65834);
    }
    if (IsBattleSceneLoaded())
    {
      this.Tutorial.OnLevelObjectDestroyed(mainBuildingType);
    }
    // A destroyed main building of either side moves the camera to it and ends the battle. In
    // multiplayer the result is sent before OnVictory or OnDefeat runs, and both run with
    // isloggedIn set from a lookup.
    if ((int)side == ConstLookup.GetInt(65838) && (int)mainBuildingType == ConstLookup.GetInt(65842))
    {
      CameraSoul.MoveTo(destination, Global.Consts.Battle.Camera.MoveToLookAtMainBuildingInTheEndTime);
      if ((int)SharedState.Side == ConstLookup.GetInt(65846))
      {
        if (Multiplayer)
        {
          NetworkManager.Send(SharedState.Side.ToString() + ResourceText.ReadString(265379));
        }
        OnVictory(ConstLookup.GetInt(65850) != 0);
      }
      else
      {
        if (Multiplayer)
        {
          NetworkManager.Send(SharedState.Side.ToString() + ResourceText.ReadString(265386));
        }
        OnDefeat(ConstLookup.GetInt(65854) != 0);
      }
      Helper.Close();
    }
    else if ((int)side == ConstLookup.GetInt(65858) && (int)mainBuildingType == ConstLookup.GetInt(65862))
    {
      CameraSoul.MoveTo(destination, Global.Consts.Battle.Camera.MoveToLookAtMainBuildingInTheEndTime);
      if ((int)SharedState.Side == ConstLookup.GetInt(65866))
      {
        if (Multiplayer)
        {
          NetworkManager.Send(SharedState.Side.ToString() + ResourceText.ReadString(265379));
        }
        OnVictory(ConstLookup.GetInt(65870) != 0);
      }
      else
      {
        if (Multiplayer)
        {
          NetworkManager.Send(SharedState.Side.ToString() + ResourceText.ReadString(265386));
        }
        OnDefeat(ConstLookup.GetInt(65874) != 0);
      }
      Helper.Close();
    }
    RefreshGuiLevel();
  }

  /// <summary>
  /// Only refreshes the level text. TryUpgradeLevelObj calls it after placing a new building.
  /// </summary>
  public void OnLevelObjDestroyedHandler(LevelObject wl)
  {
    RefreshGuiLevel();
  }

  /// <summary>
  /// In the first looked-up state it pauses music and freezes every warrior. In the second it only
  /// records pendingPause, which UnpauseBattle turns into a full pause later. Both change GameState
  /// through ResetBattleState.
  /// </summary>
  public void PauseBattle()
  {
    if ((int)GameState == ConstLookup.GetInt(65878))
    {
      ResetBattleState();
      GameplayMusic.Pause();
      foreach (WarriorView warrior in Warriors.All)
      {
        God.FreezeWarrior(warrior);
      }
    }
    else if ((int)GameState == ConstLookup.GetInt(65882))
    {
      pendingPause = ConstLookup.GetInt(65886) != 0;
      ResetBattleState();
    }
  }

  /// <summary>
  /// Restores the running state and reapplies time scales to every warrior. A pause requested
  /// meanwhile is entered at once through EnterPauseState.
  /// </summary>
  public void UnpauseBattle()
  {
    if ((int)GameState == ConstLookup.GetInt(65890))
    {
      GameState = (EGameState)ConstLookup.GetInt(65894);
      GameplayMusic.Resume();
      foreach (WarriorView warrior in Warriors.All)
      {
        God.ApplyTimeScale(warrior);
      }
      overlay.Enabled = ConstLookup.GetInt(65898) != 0;
      if (pendingPause)
      {
        pendingPause = ConstLookup.GetInt(65902) != 0;
        EnterPauseState();
      }
    }
  }

  /// <summary>
  /// Switches to the pause music and freezes every warrior. It does nothing unless GameState
  /// matches the looked-up code.
  /// </summary>
  public void EnterPauseState()
  {
    if ((int)GameState == ConstLookup.GetInt(65906))
    {
      GameState = (EGameState)ConstLookup.GetInt(65910);
      Helper.Close();
      GameplayMusic.Pause();
      if (this.Game.MusicPlayer.clip != m_musicPause || !this.Game.MusicPlayer.isPlaying)
      {
        this.Game.MusicPlayer.clip = m_musicPause;
        this.Game.MusicPlayer.Play();
      }
      foreach (WarriorView warrior in Warriors.All)
      {
        God.FreezeWarrior(warrior);
      }
    }
  }

  /// <summary>
  /// Returns to play, resumes gameplay music and reapplies each warrior's time scale.
  /// </summary>
  public void ExitPauseState()
  {
    if ((int)GameState == ConstLookup.GetInt(65914))
    {
      GameState = (EGameState)ConstLookup.GetInt(65918);
      GameplayMusic.Resume();
      foreach (WarriorView warrior in Warriors.All)
      {
        God.ApplyTimeScale(warrior);
      }
    }
  }

  public void FadeOutBattle()
  {
    if ((int)GameState == ConstLookup.GetInt(65922))
    {
      GameState = (EGameState)ConstLookup.GetInt(65926);
      Fade.Start(this.SharedState.Side, (FadeTransition.FadeDirection)ConstLookup.GetInt(65930));
    }
  }

  /// <summary>
  /// UpdateSecondsPlayed runs before the music stops and the fade starts, so the time is recorded
  /// for whichever stage OnFadeFinished picks.
  /// </summary>
  public void ExitBattle()
  {
    if ((int)GameState == ConstLookup.GetInt(65934))
    {
      if (Multiplayer)
      {
        NetworkManager.Send(SharedState.Side.ToString() + ResourceText.ReadString(7261));
        Game.ActionServer.Closing = ConstLookup.GetInt(65938) != 0;
      }
      GameState = (EGameState)ConstLookup.GetInt(65942);
      SharedState.LastGame = (ELastGame)ConstLookup.GetInt(65946);
      UpdateSecondsPlayed();
      GameplayMusic.Stop();
      Fade.Start(this.SharedState.Side, (FadeTransition.FadeDirection)ConstLookup.GetInt(65950));
    }
  }

  /// <summary>
  /// Only units not on the player's side that TargetingManager allows are toggled between two
  /// looked-up target types. In multiplayer only the visual target changes locally and the choice
  /// is sent with the unit's UniqueID; single player applies the effective target at once.
  /// </summary>
  public void OnTargetSelected(Unit warrior)
  {
    if (warrior.Side == SharedState.Side) return;
    if (targetingManager.CanBeSelected(warrior) == false) return;
    ETargetType previousTargeting = warrior.EffectiveTargetType;
    ETargetType newTargeting = (ETargetType)((int)previousTargeting == ConstLookup.GetInt(65954) ? ConstLookup.GetInt(65962) : ConstLookup.GetInt(65958));

    Game.SoundPlayer.PlayOneShot(m_sndMenuClick);

    bool configureNoTarget = (int)newTargeting == ConstLookup.GetInt(65966);
    if (configureNoTarget)
    {
      battleStatistics.TargetsCleared += ConstLookup.GetInt(65970);
    }
    if ((int)warrior.EffectiveTargetType == ConstLookup.GetInt(65974))
    {
      targetingManager.RemoveVisualMarker(warrior);
    }
    targetingManager.ApplyVisualTarget(warrior, newTargeting);
    targetingManager.OnWarriorSelectionChanged(warrior);
    if (Multiplayer)
    {
      NetworkManager.SendTarget(configureNoTarget, warrior.UniqueID);
    }
    else
    {
      targetingManager.ApplyEffectiveTarget(warrior, newTargeting);
      targetingManager.UpdateTargetingFor(configureNoTarget, warrior);
      targetingManager.OnBuildingSelectionChanged(warrior);
    }
  }

  /// <summary>
  /// Runs every frame. The delay timer starts only after StartEndGame has set endGameTexture. The
  /// two sprites are created once when it finishes, and the music switches to the fanfare at that
  /// point.
  /// </summary>
  protected void UpdateEndGameSprites(Measure timeFromStart)
  {
    if (endGameTexture != null && !endGameDelayTimer.IsFinished())
    {
      endGameDelayTimer.Advance(timeFromStart, Global.Consts.UI.EndGameTexture.ShowDelay);
    }
    if (endGameDelayTimer.IsFinished() && endGameSprite == null)
    {
      endGameSprite = World.Sprites.Create();
      endGameSprite.Texture = endGameTexture;
      endGameSprite.CenterPivot();
      // The text sprite shares the image's position and pivot and sits a looked-up number of
      // layers above it, so it draws over the image.
      endGameSprite.Position = (PanelPosition)new Vector2(Stage.ScreenWidth / ConstLookup.GetInt(65978), Stage.ScreenHeight * ConstLookup.GetFloat(65982));
      endGameSprite.Layer = ConstLookup.GetInt(65986);
      endGameSprite.Alpha = (Measure)ConstLookup.GetFloat(65990);
      endGameTextSprite = World.Sprites.Create();
      endGameTextSprite.Texture = endGameText;
      endGameTextSprite.CenterPivot();
      endGameTextSprite.Position = endGameSprite.Position;
      endGameTextSprite.Layer = endGameSprite.Layer + ConstLookup.GetInt(65994);
      endGameTextSprite.Alpha = (Measure)ConstLookup.GetFloat(65998);
      GameplayMusic.Stop();
      GameplayMusic.PlayClip(endGameSound);
    }

    if (endGameSprite != null)
    {
      if (!endGameTimer.IsFinished())
      {
        endGameTimer.Advance(timeFromStart, Global.Consts.UI.EndGameTexture.TotalDuration);
        // elapsed is seconds into the animation. Alpha ramps over FadeInTime, the zoom runs over
        // ZoomInTime, and a sine bump rises up to ScaleBumpPhaseAt and falls back after it.
        Measure elapsed = endGameTimer.Progress * Global.Consts.UI.EndGameTexture.TotalDuration;
        endGameSprite.Alpha = MathUtil.Min((Measure)ConstLookup.GetFloat(66002), elapsed / Global.Consts.UI.EndGameTexture.FadeInTime);
        AnimationTimer zoomVars = new AnimationTimer(MathUtil.Min(AnimationTimer.One, elapsed / Global.Consts.UI.EndGameTexture.ZoomInTime));
        AnimationTimer scaleBumpVars = new AnimationTimer(!(zoomVars.Progress < Global.Consts.UI.EndGameTexture.ScaleBumpPhaseAt) ? ((Measure)ConstLookup.GetFloat(66006) - zoomVars.Progress) / ((Measure)ConstLookup.GetFloat(66010) - Global.Consts.UI.EndGameTexture.ScaleBumpPhaseAt) : zoomVars.Progress / Global.Consts.UI.EndGameTexture.ScaleBumpPhaseAt);
        Measure scaleBump = Global.Consts.UI.EndGameTexture.ScaleBumpStrength * MathUtil.Sin(scaleBumpVars.Progress * MathUtil.Pi * (Measure)ConstLookup.GetFloat(66014));
        // After ZoomInTime a squared ease moves the scale from ScaleTargetNormal towards
        // ScaleTargetFinal. With ZoomInTime 1 and TotalDuration 3, at elapsed 2 the progress is
        // 0.5, squared to 0.25.
        AnimationTimer finalZoomVars = new AnimationTimer(!(elapsed < Global.Consts.UI.EndGameTexture.ZoomInTime) ? (elapsed - Global.Consts.UI.EndGameTexture.ZoomInTime) / (Global.Consts.UI.EndGameTexture.TotalDuration - Global.Consts.UI.EndGameTexture.ZoomInTime) : (Measure)ConstLookup.GetFloat(66018));
        finalZoomVars.Progress = finalZoomVars.Progress * finalZoomVars.Progress;
        endGameSprite.Scale = Global.Consts.UI.EndGameTexture.ScaleMin * zoomVars.Remaining + Global.Consts.UI.EndGameTexture.ScaleTargetNormal * zoomVars.Progress + (Global.Consts.UI.EndGameTexture.ScaleTargetFinal - Global.Consts.UI.EndGameTexture.ScaleTargetNormal) * finalZoomVars.Progress + scaleBump;
        endGameTextSprite.Alpha = endGameSprite.Alpha;
        endGameTextSprite.Scale = endGameSprite.Scale;
      }
      if (!fadeOutTimer.IsFinished())
      {
        // The screen fade starts FadeOutTime.Default seconds before TotalDuration, using NextSide
        // when it is set and the current side otherwise.
        Measure overlayLongDuration = Global.Consts.UI.EndGameTexture.TotalDuration - Global.Consts.Fade.FadeOutTime.Default;
        fadeOutTimer.Advance(timeFromStart, overlayLongDuration);
        if (fadeOutTimer.IsFinished())
        {
          ESide overlaySide = this.SharedState.NextSide == 0 ? this.SharedState.Side : this.SharedState.NextSide;
          Fade.Start(overlaySide, (FadeTransition.FadeDirection)ConstLookup.GetInt(66022));
        }
      }
    }
  }

  public bool IsInGameOverState()
  {
    return (int)GameState == ConstLookup.GetInt(66026);
  }

  public bool IsInPausedState()
  {
    return (int)GameState == ConstLookup.GetInt(66030);
  }

  /// <summary>
  /// Called once per fixed physics step with the step length, so auto spawning follows simulation
  /// time rather than frame time.
  /// </summary>
  protected void AutoSpawnTick(Measure timeFromStart)
  {
    autoSpawn.Tick(timeFromStart);
  }

  /// <summary>
  /// Acts only on a change. Paused warriors are left frozen; UnpauseBattle and ExitPauseState
  /// reapply their time scales later.
  /// </summary>
  public void SetDebugTimeScale(Measure ampliflier)
  {
    if (debugTimeScale != ampliflier)
    {
      debugTimeScale = ampliflier;
      if (IsInPausedState() == false)
      {
        foreach (WarriorView warrior in Warriors.All)
        {
          God.ApplyTimeScale(warrior);
        }
      }
    }
  }

  /// <summary>
  /// Adds HealAtHome as a fraction of max health per tick, capped at the maximum. With a maximum of
  /// 200 and a rate of 0.1, 150 becomes 170 and 195 becomes 200.
  /// </summary>
  protected void HealWarriorsAtHome(List<WarriorState> list)
  {
    foreach (WarriorState warriorState in list)
    {
      warriorState.HealthNow = MathUtil.Min(warriorState.HealthNow + warriorState.HealAtHome * warriorState.HealthMax, warriorState.HealthMax);
    }
  }

  protected void HealLevelObjWarriors(LevelObject wl)
  {
    HealWarriorsAtHome(wl.Soul.Garrison.Warriors);
    HealWarriorsAtHome(wl.Soul.Reserve.Warriors);
  }

  /// <summary>
  /// Only warriors held in each side's main building, in its garrison or reserve, are healed, and
  /// TickEvery limits this to once per AllWarriorsHealDelay of step time.
  /// </summary>
  protected void HealAllWarriors(World2 world, Measure timeFromStart)
  {
    if (healTimer.TickEvery(timeFromStart, Global.Consts.Battle.Warriors.AllWarriorsHealDelay))
    {
      LevelObject mainBuildingOrder = world.LevelObjs.FirstOfType((ELevelObj)ConstLookup.GetInt(66042));
      if (mainBuildingOrder != null)
      {
        HealLevelObjWarriors(mainBuildingOrder);
      }
      LevelObject mainBuildingChaos = world.LevelObjs.FirstOfType((ELevelObj)ConstLookup.GetInt(66046));
      if (mainBuildingChaos != null)
      {
        HealLevelObjWarriors(mainBuildingChaos);
      }
    }
  }

  /// <summary>
  /// While a side is spawning but God has no pending warriors for it, the flag is changed through
  /// SetSpawningFlag so UpdateSpawnState runs.
  /// </summary>
  protected void TryRespawnSide(ESide side)
  {
    bool spawning = GetSpawnFlag(side);
    if (spawning)
    {
      bool hasPendingWarriors = God.CountPending(side) > ConstLookup.GetInt(66050);
      if (hasPendingWarriors == false)
      {
        SetSpawningFlag(side, ConstLookup.GetInt(66054) != 0);
      }
    }
  }

  /// <summary>
  /// battleElapsed grows every frame, but the checks run only when achievementTimer ticks. The
  /// day-based branch runs once per change of DaysInGame.
  /// </summary>
  protected void UpdateAchievementTimers(Measure deltaTime)
  {
    battleElapsed = battleElapsed + deltaTime;
    if (!achievementTimer.Tick(deltaTime))
    {
      return;
    }
    if (lastAchievementDay != (Measure)BattleTime.DaysInGame)
    {
      lastAchievementDay = (Measure)BattleTime.DaysInGame;
      // A day that starts right after EndBattleStats saw spawning only clears wasSpawning, so that
      // day does not count toward the spawning achievement.
      if (wasSpawning)
      {
        wasSpawning = ConstLookup.GetInt(66058) != 0;
      }
      else if (GetSpawnFlag((ESide)ConstLookup.GetInt(66062)))
      {
        Achievement achievement = this.SharedState.Achievements.Get((EChaosAchievementType)ConstLookup.GetInt(66066));
        achievement.Progress = achievement.Progress + ConstLookup.GetInt(66070);
      }
      BattleStatistics.DayTimer = (Measure)ConstLookup.GetInt(66074);
    }
    if ((int)this.SharedState.Side == ConstLookup.GetInt(66078))
    {
      if (!this.SharedState.Achievements.Get((EOrderAchievementType)ConstLookup.GetInt(66082)).IsUnlocked())
      {
        int losses = BattleStatistics.LossesKindA + BattleStatistics.LossesKindB + BattleStatistics.LossesKindC;
        // The three loss counters must all be zero, and a looked-up number of days must have
        // passed, for this achievement to progress.
        if (losses == 0 && battleTime.DaysInGame >= ConstLookup.GetInt(66086))
        {
          Achievement achievement = this.SharedState.Achievements.Get((EOrderAchievementType)ConstLookup.GetInt(66090));
          achievement.Progress = achievement.Progress + ConstLookup.GetInt(66094);
        }
      }
    }
    else
    {
      if (GameResourcesCurrent.Get((EBattleResource)ConstLookup.GetInt(66098)) >= ConstLookup.GetInt(66102))
      {
        Achievement achievement = this.SharedState.Achievements.Get((EChaosAchievementType)ConstLookup.GetInt(66106));
        achievement.Progress = achievement.Progress + ConstLookup.GetInt(66110);
      }
      LevelObject chaosMainBuilding = World.LevelObjs.FirstOfType((ELevelObj)ConstLookup.GetInt(66114));
      if (chaosMainBuilding != null)
      {
        int warriorsAtHome = chaosMainBuilding.Soul.Reserve.Warriors.Count + chaosMainBuilding.Soul.Garrison.Warriors.Count;
        if (warriorsAtHome >= ConstLookup.GetInt(66118))
        {
          Achievement achievement = this.SharedState.Achievements.Get((EChaosAchievementType)ConstLookup.GetInt(66122));
          achievement.Progress = achievement.Progress + ConstLookup.GetInt(66126);
        }
      }
      // Compares elapsed time with a looked-up number of days converted to seconds through
      // DayTimesPerDay and DayTimeDuration.
      if (battleElapsed >= (Measure)(ConstLookup.GetInt(66130) * Global.Consts.Battle.Time.DayTimesPerDay) * Global.Consts.Battle.Time.DayTimeDuration)
      {
        Achievement achievement = this.SharedState.Achievements.Get((EChaosAchievementType)ConstLookup.GetInt(66134));
        achievement.Progress = achievement.Progress + ConstLookup.GetInt(66138);
      }
    }
    if (BattleStatistics.DayTimer >= (Measure)ConstLookup.GetInt(66142))
    {
      BattleStatistics.LongDayReached = ConstLookup.GetInt(66146) != 0;
    }
  }

  protected void OnTimeStep(Measure deltaTime)
  {
  }

  /// <summary>
  /// Per-frame battle update. It handles multiplayer connection and lobby, scales delta time, runs
  /// input and the fixed-step simulation unless the game is over, then animates and always updates
  /// the GUI, the end-game sprites and the achievements.
  /// </summary>
  public override void UpdateBattle(World2 world, Measure deltaTime)
  {
    base.UpdateBattle(world, deltaTime);
    if (Multiplayer)
    {
      NetworkManager.Update(deltaTime);
      if (NetworkManager.IsReady())
      {
        // Once the network is ready and the lobby is in a looked-up state, waiting ends and the
        // battle resumes unless the user paused it.
        if ((int)GUI.Lobby.State == ConstLookup.GetInt(66150))
        {
          GUI.Lobby.SetWaiting(ConstLookup.GetInt(66154) != 0);
          if (!IsUserPaused())
          {
            UnpauseBattle();
          }
        }
      }
      else if ((int)GUI.Lobby.State == ConstLookup.GetInt(66158))
      {
        bool connected = this.Game.ActionServer.IsConnected();
        GUI.Lobby.SetConnected(connected);
        if (!GUI.Lobby.IsWaiting())
        {
          this.Game.ActionServer.Poll();
        }
        switch (ConnectionMonitor.State)
        {
          case ConnectionMonitor.ConnectionState.Connecting:
          case ConnectionMonitor.ConnectionState.Connected:
          case ConnectionMonitor.ConnectionState.Disconnected:
            // Restarts the action server when the time since the last restart or a restart request
            // exceeds its limit, but never sooner than ForcedDelayToRestartConnection, and only
            // while online.
            float sinceLastPing = (float)(DateTime.Now - lastReconnectTime).TotalSeconds;
            if (sinceLastPing > Global.Consts.ActionServer.TimeSinceLastPingToRestartConnection || this.Game.ActionServer.RestartRequested)
            {
              if (sinceLastPing > Global.Consts.ActionServer.ForcedDelayToRestartConnection)
              {
                if (Global.Consts.DetailedLogs)
                {
                  Global.Log(ResourceText.ReadString(268327));
                  Global.Log(ResourceText.ReadString(263171));
                }
                this.Game.ActionServer.RestartRequested = ConstLookup.GetInt(66162) != 0;
                if (ConnectionMonitor.IsOnline)
                {
                  this.Game.ActionServer.Restart();
                  lastReconnectTime = DateTime.Now;
                }
              }
            }
            break;
        }
      }
      else if ((int)GUI.Lobby.State == ConstLookup.GetInt(66166) && (int)GameState == ConstLookup.GetInt(66170) && ConnectionMonitor.IsOnline)
      {
        OnDefeat(ConstLookup.GetInt(66174) != 0);
      }
    }
    else if ((int)Application.platform == ConstLookup.GetInt(66178) || (int)Application.platform == ConstLookup.GetInt(66182))
    {
      if (Input.GetKeyDown((KeyCode)ConstLookup.GetInt(66186)))
      {
        SetDebugTimeScale((Measure)ConstLookup.GetFloat(66190));
      }
      if (Input.GetKeyDown((KeyCode)ConstLookup.GetInt(66194)))
      {
        SetDebugTimeScale((Measure)ConstLookup.GetFloat(66198));
      }
      if (Input.GetKeyDown((KeyCode)ConstLookup.GetInt(66202)))
      {
        SetDebugTimeScale((Measure)ConstLookup.GetFloat(66206));
      }
      if (Input.GetKeyDown((KeyCode)ConstLookup.GetInt(66210)))
      {
        SetDebugTimeScale((Measure)ConstLookup.GetFloat(66214));
      }
      if (Input.GetKeyDown((KeyCode)ConstLookup.GetInt(66218)))
      {
        SetDebugTimeScale((Measure)ConstLookup.GetFloat(66222));
      }
      if (Input.GetKeyDown((KeyCode)ConstLookup.GetInt(66226)))
      {
        SetDebugTimeScale((Measure)ConstLookup.GetFloat(66230));
      }
      if (Input.GetKeyDown((KeyCode)ConstLookup.GetInt(66234)))
      {
        SetDebugTimeScale((Measure)ConstLookup.GetFloat(66238));
      }
      if (Input.GetKeyDown((KeyCode)ConstLookup.GetInt(66242)))
      {
        SetDebugTimeScale((Measure)ConstLookup.GetFloat(66246));
      }
      if (Input.GetKeyDown((KeyCode)ConstLookup.GetInt(66250)))
      {
        SetDebugTimeScale((Measure)ConstLookup.GetFloat(66254));
      }
      if (Input.GetKeyDown((KeyCode)ConstLookup.GetInt(66258)))
      {
        SetDebugTimeScale((Measure)ConstLookup.GetFloat(66262));
      }
      if (Input.GetKeyDown((KeyCode)ConstLookup.GetInt(66266)))
      {
        SetDebugTimeScale((Measure)ConstLookup.GetFloat(66270));
      }
      if (Input.GetKeyDown((KeyCode)ConstLookup.GetInt(66274)))
      {
        SetDebugTimeScale((Measure)ConstLookup.GetFloat(66278));
      }
    }
    // All later simulation and camera updates in this frame use the scaled delta.
    deltaTime = deltaTime * debugTimeScale;
    GameplayMusic.Update(battleTime);
    CameraSoul.Update(deltaTime);
    OnTimeStep(deltaTime);
    if (BattleInput != null)
    {
      UpdateMarketScrollVolume();
    }
    if (!IsInGameOverState())
    {
      if ((int)GameState != ConstLookup.GetInt(66282) && BattleInput != null)
      {
        // Multiplayer input waits until a looked-up number of players are connected.
        if (!Multiplayer || NetworkManager.ConnectedPlayers >= ConstLookup.GetInt(66286))
        {
          BattleInput.Update(deltaTime);
          CameraSoul.Update((Measure)ConstLookup.GetInt(66290));
        }
      }
      if (!IsInPausedState())
      {
        this.SharedState.TotalFramesRendered += ConstLookup.GetInt(66294);
        Measure step = Global.Consts.Battle.Physics.FixedUpdateStep.Default;
        Measure scaledStep = step;
        // While multiplayer is not ready, a looked-up amount is added instead of the frame delta,
        // and the loop below does not run.
        physicsAccumulator = physicsAccumulator + (Multiplayer && !NetworkManager.IsReady() ? (Measure)ConstLookup.GetInt(66298) : deltaTime);
        // Fixed-step loop. Each pass advances the simulation by the full step but drains only
        // scaledStep, so a multiplier below one runs more steps per real second and one above runs
        // fewer.
        while (physicsAccumulator > (Measure)ConstLookup.GetFloat(66338) && (!Multiplayer || NetworkManager.IsReady()))
        {
          if (Multiplayer)
          {
            Measure bufferedTime = NetworkManager.BufferedTime();
            scaledStep = step;
            Measure speedMult;
            // A buffer below reservedMovieTime moves speedMult towards MinPhysicsSpeedTimeMult by
            // the squared shortfall, so small shortfalls change it little. Above
            // MaxPhysicsSpeedAtTime it uses the maximum multiplier.
            if (bufferedTime < (Measure)reservedMovieTime)
            {
              Measure shortage = !(reservedMovieTime <= ConstLookup.GetFloat(66302)) ? (Measure)ConstLookup.GetInt(66310) - bufferedTime / (Measure)reservedMovieTime : (Measure)ConstLookup.GetFloat(66306);
              shortage = shortage * shortage;
              speedMult = MathUtil.Lerp((Measure)ConstLookup.GetFloat(66314), Global.Consts.ActionServer.MinPhysicsSpeedTimeMult, shortage);
            }
            else if (bufferedTime >= (Measure)Global.Consts.ActionServer.MaxPhysicsSpeedAtTime)
            {
              speedMult = Global.Consts.ActionServer.MaxPhysicsSpeedTimeMult;
            }
            else
            {
              // Linear surplus between the reserve and MaxPhysicsSpeedAtTime: with a reserve of 1,
              // a maximum at 3 and a buffer of 2, it is 0.5.
              Measure surplus = (bufferedTime - (Measure)reservedMovieTime) / (Measure)(Global.Consts.ActionServer.MaxPhysicsSpeedAtTime - reservedMovieTime);
              speedMult = MathUtil.Lerp((Measure)ConstLookup.GetFloat(66318), Global.Consts.ActionServer.MaxPhysicsSpeedTimeMult, surplus);
            }
            scaledStep = scaledStep * speedMult;
          }
          if (Multiplayer)
          {
            // evenStep becomes the comparison of its previous value with a looked-up code, and a
            // network tick is sent whenever it is true.
            evenStep = (evenStep ? 1 : 0) == ConstLookup.GetInt(66322);
            if (evenStep)
            {
              NetworkManager.SendTick();
            }
          }
          // Order inside a step: clock, auto spawn, dead souls, building souls, warrior souls,
          // God, spell glow, AI, healing, God's queue, projectiles, then the respawn checks for
          // both sides.
          battleTime.Advance(step);
          AutoSpawnTick(step);
          world.DeadWarriorSoulsManager.Tick(step);
          foreach (LevelObject levelObj in World.LevelObjs.All)
          {
            // An exception from one soul's Tick is caught and discarded, so the remaining objects
            // still tick this step.
            try
            {
              levelObj.Soul.Tick(step);
            }
            catch (Exception)
            {
            }
          }
          foreach (WarriorView warrior in Warriors.All)
          {
            try
            {
              warrior.Soul.Tick(step);
            }
            catch (Exception)
            {
            }
          }
          God.Tick(step);
          world.SpellGlowManager.Tick(step);
          // The AI is skipped in one looked-up game state, while the rest of the step still runs.
          if ((int)GameState != ConstLookup.GetInt(66326))
          {
            ai.Tick(step);
          }
          HealAllWarriors(world, step);
          God.ProcessQueue();
          ProjectilesManager.UpdateProjectiles(step);
          TryRespawnSide((ESide)ConstLookup.GetInt(66330));
          TryRespawnSide((ESide)ConstLookup.GetInt(66334));
          physicsAccumulator = physicsAccumulator - scaledStep;
        }
        if (Multiplayer)
        {
          bool ready = NetworkManager.IsReady();
          // Clearing the accumulator while the network is not ready stops a backlog of steps from
          // running all at once when play resumes.
          if (!ready)
          {
            physicsAccumulator = (Measure)ConstLookup.GetInt(66342);
          }
          if (NetworkManager.ConnectedPlayers >= ConstLookup.GetInt(66346))
          {
            Measure bufferedTime = NetworkManager.BufferedTime();
            // The reserve target rises while the buffer is below LowMovieReserveTimeMult times the
            // target, up to ReservedMovieTimeLimit, and otherwise sinks to a looked-up floor.
            bool lowReserve = bufferedTime < (Measure)reservedMovieTime * Global.Consts.ActionServer.LowMovieReserveTimeMult;
            if (lowReserve)
            {
              reservedMovieTime += deltaTime.ToFloat() * Global.Consts.ActionServer.IncreaseReservedMovieTimeMult;
              reservedMovieTime = Mathf.Min(reservedMovieTime, Global.Consts.ActionServer.ReservedMovieTimeLimit);
            }
            else
            {
              reservedMovieTime -= deltaTime.ToFloat() * Global.Consts.ActionServer.DecreaseReservedMovieTimeMult;
              reservedMovieTime = Mathf.Max(reservedMovieTime, ConstLookup.GetFloat(66350));
            }
          }
        }
      }
      if (this.BattleIntro != null)
      {
        StoryManager.Update(deltaTime, this.Game.Stylus);
      }
      if (this.Tutorial != null)
      {
        if (((BattleGui)this.Tutorial.Panel).F.D())
        {
          StoryManager.Update(deltaTime, this.Game.Stylus);
        }
        this.Tutorial.Tick(deltaTime);
      }
      Lights.Update();
      // Flying texts use a looked-up step in one game state and the scaled delta otherwise.
      Measure textStep = (int)GameState == ConstLookup.GetInt(66354) ? (Measure)ConstLookup.GetFloat(66358) : deltaTime * debugTimeScale;
      world.FlyingResourcesTexts.Tick(textStep);
      foreach (LevelObject levelObj in world.LevelObjs.All)
      {
        BuildingSoul levelObjSoul = levelObj.Soul;
        levelObjSoul.Animate(deltaTime * debugTimeScale);
      }
      foreach (WarriorView warrior in Warriors.All)
      {
        WarriorSoul warriorSoul = warrior.Soul;
        warriorSoul.Animate(deltaTime * debugTimeScale);
      }
      targetingManager.UpdateMarkers(deltaTime * debugTimeScale);
    }
    // The GUI, quick info, intro, countdown, end-game sprites and helper update even after game
    // over, outside the check above.
    GUI.Update(GameResourcesCurrent, resourceIcons, deltaTime, IsUserPaused());
    QuickInfo.Update(deltaTime);
    if (this.BattleIntro != null)
    {
      this.BattleIntro.UpdateTutorial(deltaTime);
    }
    if ((int)BattleType == ConstLookup.GetInt(66362))
    {
      AdvanceSpawnCountdown(deltaTime);
    }
    UpdateEndGameSprites(deltaTime);
    Helper.Update(deltaTime);
    // Achievement timers wait for a looked-up number of connected players in multiplayer.
    if (!Multiplayer || NetworkManager.ConnectedPlayers >= ConstLookup.GetInt(66366))
    {
      UpdateAchievementTimers(deltaTime);
    }
    overlay.Refresh();
  }

  /// <summary>
  /// Clears everything that might still point to the warrior. Enemy souls forget it if it has a
  /// soul, enemy buildings drop it as their selected target, its targeting is reset and projectiles
  /// lose it as a target.
  /// </summary>
  public void RemoveWarriorReferences(WarriorView warrior)
  {
    WarriorSoul soul = warrior.Soul;
    ESide side = warrior.Side;
    ESide enemySide = ItemCatalog.Opposite(side);
    if (soul != null)
    {
      foreach (WarriorView enemy in Warriors.GetUnitsBySide(enemySide))
      {
        WarriorSoul enemySoul = enemy.Soul;
        enemySoul.ForgetWarrior(warrior);
      }
    }
    foreach (LevelObject levelObj in World.LevelObjs.ObjectsOnSide(enemySide))
    {
      if (levelObj.Soul.SelectedTargetModel == warrior)
      {
        levelObj.Soul.SelectedTargetModel = null;
      }
    }
    TargetingManager.RemoveVisualMarker(warrior);
    TargetingManager.ApplyEffectiveTarget(warrior, (ETargetType)ConstLookup.GetInt(66370));
    ProjectilesManager.ClearTarget(warrior);
    GUI.Market.RefreshInfo();
  }

  public void RemoveLevelObjReferences(LevelObject levelObj)
  {
    // Warriors of the home side remember their position and health. For two looked-up types the
    // home side is the building's own side, and for others a looked-up side.
    ESide homeSide = (int)levelObj.ID != ConstLookup.GetInt(66374) && (int)levelObj.ID != ConstLookup.GetInt(66378) ? (ESide)ConstLookup.GetInt(66382) : levelObj.Side;
    foreach (WarriorView warrior in Warriors.All)
    {
      WarriorSoul warriorSoul = warrior.Soul;
      warriorSoul.ForgetBuilding(levelObj);
      if (warrior.Side == homeSide)
      {
        warriorSoul.HitOnlyByWeaklings = ConstLookup.GetInt(66386) != 0;
        warriorSoul.RememberPosition(warrior.Pos, warrior.HealthNow);
      }
    }
    foreach (LevelObject other in World.LevelObjs.All)
    {
      BuildingSoul otherSoul = other.Soul;
      otherSoul.ForgetBuilding(levelObj);
      // Warriors in any building's garrison or reserve whose Home is the removed object are
      // orphaned and released through God.
      foreach (WarriorState warriorState in other.Soul.Garrison.Warriors)
      {
        if (warriorState.Home == levelObj)
        {
          warriorState.Home = null;
          God.ReleaseWarrior(warriorState.Warrior);
        }
      }
      foreach (WarriorState warriorState in other.Soul.Reserve.Warriors)
      {
        if (warriorState.Home == levelObj)
        {
          warriorState.Home = null;
          God.ReleaseWarrior(warriorState.Warrior);
        }
      }
    }
    TargetingManager.RemoveVisualMarker(levelObj);
    TargetingManager.ApplyEffectiveTarget(levelObj, (ETargetType)ConstLookup.GetInt(66390));
    World.DeadWarriorSoulsManager.Forget(levelObj);
    ProjectilesManager.ClearTarget(levelObj);
  }

  public void OnWarriorRemoved(WarriorView warrior)
  {
    RemoveWarriorReferences(warrior);
  }

  public void OnLevelObjRemoved(LevelObject levelObj)
  {
    RefreshGuiLevel();
  }

  /// <summary>
  /// Converts damage to blood with DamageToBloodMult and rounding, so 40 damage at 0.25 adds 10,
  /// then changes a looked-up resource.
  /// </summary>
  public void AddBloodDamage(int damage)
  {
    damage = MathUtil.RoundToInt((Measure)damage * Global.Consts.Battle.Resources.DamageToBloodMult);
    GameResourcesCurrent.Change((EBattleResource)ConstLookup.GetInt(66394), damage);
  }

  /// <summary>
  /// Reports the value returned by GameResourcesCurrent.Change, not the requested amount, to the
  /// order achievement.
  /// </summary>
  public void TakeResourceAndReport(int amount)
  {
    int changed = GameResourcesCurrent.Change((EBattleResource)ConstLookup.GetInt(66398), amount);
    AddOrderAchievementProgress((Measure)changed);
  }

  public void AddFaith(int amount)
  {
    GameResourcesCurrent.Change((EBattleResource)ConstLookup.GetInt(66402), amount);
  }

  /// <summary>
  /// Re-evaluated on every kill or loss. Once Kills reaches a threshold, each later kill adds
  /// progress again, and the loop bumps the two veteran achievements at most once per call.
  /// </summary>
  protected void UpdateBattleAchievements(bool countsAsKill)
  {
    if (countsAsKill)
    {
      Achievement achievement = this.SharedState.Achievements.Get((EChaosAchievementType)ConstLookup.GetInt(66406));
      achievement.Progress = achievement.Progress + ConstLookup.GetInt(66410);
      bool stillLocked = (int)this.SharedState.Side != ConstLookup.GetInt(66414) ? (this.SharedState.Achievements.Get((EChaosAchievementType)ConstLookup.GetInt(66426)).IsUnlocked() ? 1 : 0) == ConstLookup.GetInt(66430) : (this.SharedState.Achievements.Get((EOrderAchievementType)ConstLookup.GetInt(66418)).IsUnlocked() ? 1 : 0) == ConstLookup.GetInt(66422);
      if (stillLocked && BattleStatistics.Kills >= ConstLookup.GetInt(66434))
      {
        foreach (WarriorView warrior in Warriors.GetUnitsBySide(this.SharedState.Side))
        {
          if (warrior.Soul.KillCount >= ConstLookup.GetInt(66438))
          {
            Achievement orderAchievement = this.SharedState.Achievements.Get((EOrderAchievementType)ConstLookup.GetInt(66442));
            orderAchievement.Progress = orderAchievement.Progress + ConstLookup.GetInt(66446);
            Achievement chaosAchievement = this.SharedState.Achievements.Get((EChaosAchievementType)ConstLookup.GetInt(66450));
            chaosAchievement.Progress = chaosAchievement.Progress + ConstLookup.GetInt(66454);
            break;
          }
        }
      }
      if (BattleStatistics.Kills >= ConstLookup.GetInt(66458))
      {
        Achievement killAchievement = this.SharedState.Achievements.Get((EChaosAchievementType)ConstLookup.GetInt(66462));
        killAchievement.Progress = killAchievement.Progress + ConstLookup.GetInt(66466);
      }
      if (BattleStatistics.Kills >= ConstLookup.GetInt(66470))
      {
        Achievement killAchievement = this.SharedState.Achievements.Get((EChaosAchievementType)ConstLookup.GetInt(66474));
        killAchievement.Progress = killAchievement.Progress + ConstLookup.GetInt(66478);
      }
    }
    else if (BattleStatistics.Losses >= ConstLookup.GetInt(66482))
    {
      Achievement lossAchievement = this.SharedState.Achievements.Get((EChaosAchievementType)ConstLookup.GetInt(66486));
      lossAchievement.Progress = lossAchievement.Progress + ConstLookup.GetInt(66490);
    }
  }

  public void OnWarriorKilledBy(EWarrior warriorType)
  {
    // Whether this counts as a kill comes from comparing the killed type's side with the player's
    // side against a looked-up code.
    bool countsAsKill = (ItemCatalog.SideOf(warriorType) == this.SharedState.Side ? 1 : 0) == ConstLookup.GetInt(66494);
    if (countsAsKill)
    {
      BattleStatistics.Kills += ConstLookup.GetInt(66498);
    }
    else
    {
      BattleStatistics.Losses += ConstLookup.GetInt(66502);
    }
    UpdateBattleAchievements(countsAsKill);
  }

  public void OnWarriorKilled(WarriorView warrior)
  {
    bool countsAsKill = (warrior.Side == this.SharedState.Side ? 1 : 0) == ConstLookup.GetInt(66506);
    if (countsAsKill)
    {
      BattleStatistics.Kills += ConstLookup.GetInt(66510);
    }
    else
    {
      BattleStatistics.Losses += ConstLookup.GetInt(66514);
    }
    // References are removed before the achievement update, so later lookups no longer see the
    // dead warrior.
    RemoveWarriorReferences(warrior);
    UpdateBattleAchievements(countsAsKill);
  }

  public void ResetTargeting(LevelObject levelObj)
  {
    targetingManager.ClearBuildingLink(levelObj);
  }

  /// <summary>
  /// Keeps the health ratio across RefreshStats: 50 of 100 becomes 75 when the maximum rises to
  /// 150.
  /// </summary>
  public void ApplyMarketItemHeal(EMarketplaceItem item)
  {
    ELevelObj type = Marketplace.GetLevelObj(item);
    foreach (LevelObject levelObj in World.LevelObjs.ObjectsOfType(type))
    {
      Measure healthRatio = levelObj.HealthNow / levelObj.HealthMax;
      levelObj.Soul.RefreshStats(levelObj);
      levelObj.HealthNow = levelObj.HealthMax * healthRatio;
    }
  }

  /// <summary>
  /// Sides other than the two looked-up ones return a looked-up flag.
  /// </summary>
  public bool GetSpawnFlag(ESide side)
  {
    if ((int)side == ConstLookup.GetInt(66518))
    {
      return spawnOrderWarriors;
    }
    if ((int)side == ConstLookup.GetInt(66522))
    {
      return spawnChaosWarriors;
    }
    return ConstLookup.GetInt(66526) != 0;
  }

  /// <summary>
  /// Drops the selection only if it is this object, then refreshes the markers when selecting is
  /// enabled.
  /// </summary>
  public void ClearBattleInputIfMatch(LevelObject levelObj)
  {
    if (BattleInput.Selected == levelObj)
    {
      BattleInput.Selected = null;
      if (SelectingEnabled)
      {
        UpdateSelection();
      }
    }
  }

  /// <summary>
  /// With a selection, it moves the pooled selection marker and shows a range marker scaled by
  /// attack range, with a multiplier for one enchantment. The sell button moves to the new
  /// selection, and the camera follows selected warriors. Without one, it returns both markers and
  /// hides the sell button.
  /// </summary>
  public void UpdateSelection()
  {
    if (BattleInput != null && BattleInput.Selected != null)
    {
      LevelObject selectedBuilding = BattleInput.Selected as LevelObject;
      BuildingSoul buildingSoul = selectedBuilding == null ? null : selectedBuilding.Soul;
      if (BattleInput.Selected != lastSelected)
      {
        lastSelected = BattleInput.Selected;
        this.Game.SoundPlayer.PlayOneShot(m_sndSelected);
      }
      BattleStatistics.SelectionCount += ConstLookup.GetInt(66530);
      if (selectionMarker == null)
      {
        selectionMarker = World.Models.Take(m_prfbSelectedEntity);
      }
      selectionMarker.Pos = new Position3(BattleInput.Selected.Pos.X, BattleInput.Selected.Pos.Y, Global.Consts.Battle.OtherObjects.BuildingSelectMarker.PosZ);
      selectionMarker.Scale = BattleInput.Selected.Radius * Global.Consts.Battle.OtherObjects.BuildingSelectMarker.Scale;
      // Objects that are not buildings get a looked-up range. Equal to a looked-up value removes
      // the range marker, and above a second looked-up value shows it.
      Measure range = buildingSoul == null ? (Measure)ConstLookup.GetFloat(66534) : ItemManager.GetAttackRange(buildingSoul.Info.Type);
      if (buildingSoul != null && (int)buildingSoul.Enchantment == ConstLookup.GetInt(66538))
      {
        range = range * this.SharedState.ItemManager.GetEnchantmentValue((EEnchantment)ConstLookup.GetInt(66542), Global.Consts.Battle.Enchantments.Effect.ExplosivesRadiusMult);
      }
      if (range == (Measure)ConstLookup.GetFloat(66546) && rangeMarker != null)
      {
        World.Models.Return(rangeMarker);
        rangeMarker = null;
      }
      else if (range > (Measure)ConstLookup.GetFloat(66550))
      {
        if (rangeMarker == null)
        {
          rangeMarker = World.Models.Take(m_prfbSelectedTowerRange);
        }
        rangeMarker.Pos = new Position3(BattleInput.Selected.Pos.X, BattleInput.Selected.Pos.Y, Global.Consts.Battle.OtherObjects.TowerRangeMarker.PosZ);
        rangeMarker.Scale = range * Global.Consts.Battle.OtherObjects.TowerRangeMarker.Scale;
      }
      // The sell button moves only when the selected building changes. The old candidate's button
      // is hidden first, and a new one is shown only for the player's own buildings in a looked-up
      // state, excluding four looked-up types.
      if (sellCandidate != buildingSoul)
      {
        if (sellCandidate != null)
        {
          if (sellCandidate.GUI != null)
          {
            sellCandidate.GUI.SellButton.Hide();
          }
          sellCandidate = null;
        }
        if (buildingSoul != null && (int)buildingSoul.State == ConstLookup.GetInt(66554) && buildingSoul.GUI != null)
        {
          ESide selectedSide = BattleInput.Selected.Side;
          ELevelObj selectedType = selectedBuilding == null ? (ELevelObj)ConstLookup.GetInt(66558) : selectedBuilding.ID;
          bool sellingEnabled = IsSellingEnabled();
          if (selectedSide == this.SharedState.Side && (int)selectedType != ConstLookup.GetInt(66562) && (int)selectedType != ConstLookup.GetInt(66566) && selectedType != 0 && (int)selectedType != ConstLookup.GetInt(66570))
          {
            if (sellingEnabled && !buildingSoul.GUI.SellButton.IsVisible())
            {
              sellCandidate = buildingSoul;
              buildingSoul.GUI.SellButton.Show(RelatedButtons);
            }
          }
        }
      }
      WarriorView selectedWarrior = BattleInput.Selected as WarriorView;
      EWarrior warriorType = selectedWarrior == null ? (EWarrior)ConstLookup.GetInt(66574) : selectedWarrior.WarriorType;
      if ((int)warriorType != ConstLookup.GetInt(66578) && (int)BattleInput.Mode != ConstLookup.GetInt(66582) && (int)BattleInput.Mode != ConstLookup.GetInt(66586))
      {
        CameraSoul.Follow(BattleInput.Selected);
      }
    }
    else
    {
      lastSelected = null;
      if (selectionMarker != null)
      {
        World.Models.Return(selectionMarker);
        selectionMarker = null;
      }
      if (rangeMarker != null)
      {
        World.Models.Return(rangeMarker);
        rangeMarker = null;
      }
      if (sellCandidate != null)
      {
        if (sellCandidate.GUI != null)
        {
          sellCandidate.GUI.SellButton.Hide();
        }
        sellCandidate = null;
      }
    }
  }

  /// <summary>
  /// CanSellBuilding performs the sale, so the achievement progresses only after a building was
  /// actually sold.
  /// </summary>
  public void OnSelectionSold()
  {
    LevelObject selectedBuilding = BattleInput.Selected as LevelObject;
    if (CanSellBuilding(selectedBuilding))
    {
      Achievement achievement = this.SharedState.Achievements.Get((EOrderAchievementType)ConstLookup.GetInt(66590));
      achievement.Progress = achievement.Progress + ConstLookup.GetInt(66594);
    }
  }

  /// <summary>
  /// Sells at once when IsSellableBuilding agrees and returns that result.
  /// </summary>
  public bool CanSellBuilding(LevelObject building)
  {
    bool sellable = IsSellableBuilding(building);
    if (sellable)
    {
      SellBuilding(building);
    }
    return sellable;
  }

  /// <summary>
  /// A null object, zero health values, four looked-up types, a missing soul, a state other than a
  /// looked-up one, or warriors still inside each return their own looked-up result early.
  /// </summary>
  public bool IsSellableBuilding(LevelObject building)
  {
    if (building == null)
    {
      return ConstLookup.GetInt(66598) != 0;
    }
    if (building.HealthNow == (Measure)ConstLookup.GetFloat(66602) || building.HealthMax == (Measure)ConstLookup.GetFloat(66606))
    {
      return ConstLookup.GetInt(66610) != 0;
    }
    ELevelObj type = building.ID;
    if ((int)type == ConstLookup.GetInt(66614) || (int)type == ConstLookup.GetInt(66618) || (int)type == ConstLookup.GetInt(66622) || type == 0)
    {
      return ConstLookup.GetInt(66626) != 0;
    }
    BuildingSoul soul = building.Soul;
    if (soul == null)
    {
      return ConstLookup.GetInt(66630) != 0;
    }
    if ((int)soul.State != ConstLookup.GetInt(66634))
    {
      return ConstLookup.GetInt(66638) != 0;
    }
    bool hasWarriors = soul.Reserve.Warriors.Count + soul.Garrison.Warriors.Count > ConstLookup.GetInt(66642);
    if (hasWarriors)
    {
      return ConstLookup.GetInt(66646) != 0;
    }
    return ConstLookup.GetInt(66650) != 0;
  }

  public void SellBuilding(LevelObject building)
  {
    if (CheckIfSold)
    {
      SoldBuilding = ConstLookup.GetInt(66654) != 0;
    }
    // Refund is at least a looked-up minimum and otherwise the price times level times SellMult
    // times the health ratio: price 100, level 2, multiplier 0.5 and health 0.6 give 60.
    Measure price = (Measure)this.SharedState.ItemManager.GetPrice(building.ID);
    Measure healthRatio = building.HealthNow / building.HealthMax;
    int refund = Math.Max(ConstLookup.GetInt(66658), MathUtil.RoundToInt(price * (Measure)building.Soul.Level * Global.Consts.Battle.LevelObjs.SellMult * healthRatio));
    // The resource is chosen from the player's side, not the building's, and the flying text
    // appears only for the player's own buildings.
    EBattleResource resource = (EBattleResource)((int)this.SharedState.Side != ConstLookup.GetInt(66662) ? ConstLookup.GetInt(66670) : ConstLookup.GetInt(66666));
    GameResourcesCurrent.Change(resource, refund);
    if (this.SharedState.Side == building.Side)
    {
      FlyingText flyingText = World.FlyingResourcesTexts.Create();
      Position3 textPos = building.Pos + new Position3((Measure)ConstLookup.GetInt(66674), (Measure)ConstLookup.GetInt(66678), building.Height);
      flyingText.Show(textPos, resource, Mathf.FloorToInt(refund));
    }
    // The building is demolished and reset, then loses its health, references and selection links,
    // in that order.
    building.Soul.Demolish();
    building.Soul.Reset();
    building.HealthNow = (Measure)ConstLookup.GetFloat(66682);
    RemoveLevelObjReferences(building);
    targetingManager.OnWarriorSelectionChanged(building);
    targetingManager.OnBuildingSelectionChanged(building);
  }

  /// <summary>
  /// Power curve mirrored around a looked-up midpoint. The sign flips at a looked-up threshold, so
  /// values on the two sides move in opposite directions from the looked-up offset.
  /// </summary>
  protected Measure ComputeDayCurve(Measure progress)
  {
    Measure sign = (Measure)(!(progress <= (Measure)ConstLookup.GetFloat(66686)) ? ConstLookup.GetInt(66694) : ConstLookup.GetInt(66690));
    progress = MathUtil.Pow(MathUtil.Abs(progress - (Measure)ConstLookup.GetFloat(66698)) * (Measure)ConstLookup.GetInt(66702), (Measure)ConstLookup.GetFloat(66706)) / (Measure)ConstLookup.GetInt(66710) * sign + (Measure)ConstLookup.GetFloat(66714);
    return progress;
  }

  /// <summary>
  /// Returns a looked-up value when day time is ignored. Otherwise the two sides get mirrored
  /// curves: when one rises from Low to High during a period, the other falls, and two periods use
  /// ComputeNightPenalty. Day times outside the switch keep the initial looked-up value.
  /// </summary>
  public Measure GetCombatEffectiveness(ESide side, bool ignoreDayTime)
  {
    Measure effectiveness = (Measure)ConstLookup.GetFloat(66718);
    if (ignoreDayTime)
    {
      return (Measure)ConstLookup.GetFloat(66722);
    }
    if ((int)side == ConstLookup.GetInt(66726))
    {
      switch ((int)BattleTime.DayTime - ConstLookup.GetInt(66730))
      {
        case 0:
          effectiveness = MathUtil.Lerp(Global.Consts.Battle.Time.CombatEffectivenessLow, Global.Consts.Battle.Time.CombatEffectivenessHigh, BattleTime.DayTimer.Progress);
          break;
        case 1:
          effectiveness = MathUtil.Lerp(Global.Consts.Battle.Time.CombatEffectivenessHigh, (Measure)ConstLookup.GetFloat(66734), ComputeNightPenalty(BattleTime.DayTimer.Progress));
          break;
        case 2:
          effectiveness = MathUtil.Lerp(Global.Consts.Battle.Time.CombatEffectivenessHigh, Global.Consts.Battle.Time.CombatEffectivenessLow, BattleTime.DayTimer.Progress);
          break;
        case 3:
          effectiveness = MathUtil.Lerp(Global.Consts.Battle.Time.CombatEffectivenessLow, (Measure)ConstLookup.GetFloat(66738), ComputeNightPenalty(BattleTime.DayTimer.Progress));
          break;
      }
    }
    else
    {
      switch ((int)BattleTime.DayTime - ConstLookup.GetInt(66742))
      {
        case 0:
          effectiveness = MathUtil.Lerp(Global.Consts.Battle.Time.CombatEffectivenessHigh, Global.Consts.Battle.Time.CombatEffectivenessLow, BattleTime.DayTimer.Progress);
          break;
        case 1:
          effectiveness = MathUtil.Lerp(Global.Consts.Battle.Time.CombatEffectivenessLow, (Measure)ConstLookup.GetFloat(66746), ComputeNightPenalty(BattleTime.DayTimer.Progress));
          break;
        case 2:
          effectiveness = MathUtil.Lerp(Global.Consts.Battle.Time.CombatEffectivenessLow, Global.Consts.Battle.Time.CombatEffectivenessHigh, BattleTime.DayTimer.Progress);
          break;
        case 3:
          effectiveness = MathUtil.Lerp(Global.Consts.Battle.Time.CombatEffectivenessHigh, (Measure)ConstLookup.GetFloat(66750), ComputeNightPenalty(BattleTime.DayTimer.Progress));
          break;
      }
    }
    return effectiveness;
  }

  /// <summary>
  /// In multiplayer every side gets a looked-up constant. Otherwise the player's side gets a
  /// looked-up value minus Difficulty and the other side gets Difficulty, so raising Difficulty
  /// moves the two apart.
  /// </summary>
  public Measure GetDifficultyForSide(ESide side)
  {
    if (Multiplayer)
    {
      return (Measure)ConstLookup.GetInt(66754);
    }
    Measure difficulty = this.SharedState.Side != side ? this.SharedState.Difficulty : (Measure)ConstLookup.GetFloat(66758) - this.SharedState.Difficulty;
    return difficulty;
  }

  public Measure GetDamageMultiplier(ESide side)
  {
    Measure difficulty = GetDifficultyForSide(side);
    // Difficulty 0.25 with DamageMin 0.8 and DamageMax 1.2 gives 0.9.
    Measure damageMult = MathUtil.Lerp(Global.Consts.Battle.Difficulty.DamageMin, Global.Consts.Battle.Difficulty.DamageMax, difficulty);
    return damageMult;
  }

  /// <summary>
  /// While a side is spawning, a looked-up constant is returned. Otherwise it returns the side's
  /// spawn timer progress.
  /// </summary>
  public Measure GetSpawnTimerMult(ESide side)
  {
    bool spawning = (int)side != ConstLookup.GetInt(66762) ? spawnChaosWarriors : spawnOrderWarriors;
    if (spawning)
    {
      return (Measure)ConstLookup.GetFloat(66766);
    }
    return (int)side != ConstLookup.GetInt(66770) ? chaosSpawnTimer.Progress : orderSpawnTimer.Progress;
  }

  /// <summary>
  /// Highest when progress equals a looked-up centre, falling off by a power of the distance from
  /// it.
  /// </summary>
  protected Measure ComputeNightPenalty(Measure progress)
  {
    progress = (Measure)ConstLookup.GetInt(66774) - MathUtil.Pow(MathUtil.Abs((progress - (Measure)ConstLookup.GetFloat(66778)) * (Measure)ConstLookup.GetInt(66782)), (Measure)ConstLookup.GetFloat(66786));
    return progress;
  }

  /// <summary>
  /// Selling is switched by a lookup; UpdateSelection asks this before showing sell buttons.
  /// </summary>
  protected bool IsSellingEnabled()
  {
    return ConstLookup.GetInt(66790) != 0;
  }

  /// <summary>
  /// Turns tagged scene placeholders into level objects, then seeds levelCaps and balances lanes.
  /// Dictionary.Add throws on a repeated side, so this must run once per battle, and both main
  /// buildings must exist.
  /// </summary>
  protected void CollectPlacedLevelObjs()
  {
    List<GameObject> placedObjects = new List<GameObject>();
    GameObject[] taggedObjects = GameObject.FindGameObjectsWithTag(ResourceText.ReadString(268404));
    for (int i = ConstLookup.GetInt(66794); i < taggedObjects.Length; i += ConstLookup.GetInt(66798))
    {
      placedObjects.Add(taggedObjects[i]);
    }
    // Sorting by CompareByPosition makes the creation order depend on placement, not on the order
    // FindGameObjectsWithTag returns. SetupNetworkItems resets Unit.NextUniqueId right before
    // calling this.
    placedObjects.Sort(CompareByPosition);
    foreach (GameObject placedObject in placedObjects)
    {
      LevelObjData data = placedObject.GetComponent<LevelObjData>();
      Vector3 position = placedObject.transform.position;
      // Swaps Unity's y and z, so the ground-plane coordinates come first and height third,
      // matching Position3.
      Vector3 worldPos = new Vector3(position.x, placedObject.transform.position.z, placedObject.transform.position.y);
      Measure rotation = (Measure)placedObject.transform.rotation.eulerAngles.y;
      LevelObject levelObj = God.CreateLevelObj(placedObject.gameObject, data.m_level, (Position3)worldPos, rotation);
      // Scales the default health by the placeholder's m_health, rounded and kept at or above a
      // looked-up floor. Objects with a non-zero ID start building, and the placeholder GameObject
      // is destroyed.
      levelObj.HealthNow = MathUtil.Max((Measure)ConstLookup.GetFloat(66802), (Measure)MathUtil.RoundToInt(levelObj.HealthNow * (Measure)data.m_health));
      if (levelObj.ID != 0)
      {
        levelObj.Soul.StartBuilding();
      }
      if ((int)levelObj.Side == ConstLookup.GetInt(66806))
      {
        levelObj.IdlePhase = (Measure)UnityEngine.Random.Range(ConstLookup.GetFloat(66810), ConstLookup.GetFloat(66814));
      }
      levelObj.Soul.SpawnTimer.Progress = (Measure)ConstLookup.GetFloat(66818);
      UnityEngine.Object.Destroy(placedObject);
    }
    LevelObject orderMainBuilding = World.LevelObjs.FirstOfType((ELevelObj)ConstLookup.GetInt(66822));
    levelCaps.Add((ESide)ConstLookup.GetInt(66826), orderMainBuilding.Soul.Level);
    LevelObject chaosMainBuilding = World.LevelObjs.FirstOfType((ELevelObj)ConstLookup.GetInt(66830));
    levelCaps.Add((ESide)ConstLookup.GetInt(66834), chaosMainBuilding.Soul.Level);
    if (!Multiplayer)
    {
      World.LevelObjs.BalanceLanes();
    }
  }

  /// <summary>
  /// Multiplayer only. It loads the network item catalogue, links it into the shared ItemManager,
  /// resets unique ids and then builds the level, the camera focus and the GUI level in that order.
  /// </summary>
  public void SetupNetworkItems(string itemData)
  {
    if (Multiplayer)
    {
      this.SharedState.NetworkItemManager = new ItemCatalog(this.SharedState.Texts);
      this.SharedState.NetworkItemManager.Load(itemData);
      this.SharedState.ItemManager.NetworkItemManager = this.SharedState.NetworkItemManager;
      Unit.NextUniqueId = ConstLookup.GetInt(66838);
      CollectPlacedLevelObjs();
      SelectCameraFocus();
      RefreshGuiLevel();
      World.DeadWarriorSoulsManager.Refresh((ELevelObj)ConstLookup.GetInt(66842));
      World.DeadWarriorSoulsManager.Refresh((ELevelObj)ConstLookup.GetInt(66846));
    }
  }

  /// <summary>
  /// Creates the level and warrior managers, registers model pools with looked-up or per-side
  /// sizes, clears existing models, and prepares flying texts and spell glow.
  /// </summary>
  protected void CreateBattleObjects(World2 world)
  {
    world.LevelObjs = new LevelObjectManager(this);
    Warriors = new UnitManager(this);
    world.Models = new ModelLayer(world);
    world.Models.RegisterPool(m_prfbSelectedEntity, ConstLookup.GetInt(66850));
    world.Models.RegisterPool(m_prfbSelectedTowerRange, ConstLookup.GetInt(66854));
    world.Models.RegisterPool(m_prfbSpellRange, ConstLookup.GetInt(66858));
    world.Models.RegisterPool(m_prfbTargetBuilding, Global.Consts.Battle.LevelObjs.MaxCountPerSide);
    world.Models.RegisterPool(m_prfbTargetBuildingTrap, Global.Consts.Battle.LevelObjs.MaxCountPerSide);
    world.Models.ClearAll();
    world.FlyingResourcesTexts = new FlyingTextManager(this, ConstLookup.GetInt(66862), ConstLookup.GetInt(66866));
    world.FlyingResourcesTexts.Prepare();
    world.SpellGlowManager = new SpellGlowManager(this);
  }

  public void AddOrderAchievementProgress(Measure amount)
  {
    // Rounds the amount before adding it, so fractional changes below the rounding threshold add
    // nothing.
    int progress = MathUtil.RoundToInt(amount);
    Achievement achievement = this.SharedState.Achievements.Get((EOrderAchievementType)ConstLookup.GetInt(66870));
    achievement.Progress = achievement.Progress + progress;
  }

  protected void UpdateMissionAchievements()
  {
    SharedState state = this.SharedState;
    int mapNumber = state.MapNumber;
    // Mission indices from the tracker are used directly in the side's mission list for this map,
    // so both must use the same order. Missions in two looked-up states that are not yet completed
    // are recorded.
    MissionList missions = (int)state.Side != ConstLookup.GetInt(66874) ? state.ChaosMissionLists[mapNumber] : state.OrderMissionLists[mapNumber];
    for (int count = MissionStatus.Count(), i = ConstLookup.GetInt(66878); i < count; i += ConstLookup.GetInt(66890))
    {
      MissionTracker.MissionState missionState = MissionStatus.GetState(i);
      if ((int)missionState == ConstLookup.GetInt(66882) || (int)missionState == ConstLookup.GetInt(66886))
      {
        if (!missions.Missions[i].Completed)
        {
          state.CompletedMissionsList.Add(i);
        }
      }
    }
  }

  /// <summary>
  /// Counts completed stars over maps from a looked-up start up to LastMapIndex, at most MaxStars
  /// per map, also counting this map's entries in CompletedMissionsList. It then compares the total
  /// with BattleMap.Count times MaxStars.
  /// </summary>
  protected bool AreCampaignStarsIncomplete()
  {
    bool isOrder = (int)this.SharedState.Side == ConstLookup.GetInt(66894);
    int stars = ConstLookup.GetInt(66898);
    int maxStars = Global.Consts.Campaign.BattleMap.Count * Global.Consts.Campaign.MaxStars;
    for (int map = ConstLookup.GetInt(66902); map <= Global.Consts.Campaign.BattleMap.LastMapIndex; map += ConstLookup.GetInt(66918))
    {
      MissionList missions = !isOrder ? this.SharedState.ChaosMissionLists[map] : this.SharedState.OrderMissionLists[map];
      for (int i = ConstLookup.GetInt(66906); i < Global.Consts.Campaign.MaxStars; i += ConstLookup.GetInt(66914))
      {
        if (missions.Missions[i].Completed || map == this.SharedState.MapNumber && this.SharedState.CompletedMissionsList.Contains(i))
        {
          stars += ConstLookup.GetInt(66910);
        }
      }
    }
    return (stars < maxStars ? 1 : 0) == ConstLookup.GetInt(66922);
  }

  /// <summary>
  /// Returns a looked-up result as soon as one warrior of a looked-up side is below LevelCap, in
  /// the field or inside the chaos main building.
  /// </summary>
  protected bool AreWarriorsMaxLevel()
  {
    foreach (WarriorView warrior in Warriors.GetUnitsBySide((ESide)ConstLookup.GetInt(66926)))
    {
      if (warrior.Soul.Level < Global.Consts.Battle.Warriors.LevelCap)
      {
        return ConstLookup.GetInt(66930) != 0;
      }
    }

    LevelObject chaosMainBuilding = World.LevelObjs.FirstOfType((ELevelObj)ConstLookup.GetInt(66934));
    if (chaosMainBuilding != null)
    {
      foreach (WarriorState warriorState in chaosMainBuilding.Soul.Reserve.Warriors)
      {
        if (warriorState.Level < Global.Consts.Battle.Warriors.LevelCap)
        {
          return ConstLookup.GetInt(66938) != 0;
        }
      }

      foreach (WarriorState warriorState in chaosMainBuilding.Soul.Garrison.Warriors)
      {
        if (warriorState.Level < Global.Consts.Battle.Warriors.LevelCap)
        {
          return ConstLookup.GetInt(66942) != 0;
        }
      }
    }
    return ConstLookup.GetInt(66946) != 0;
  }

  /// <summary>
  /// Adds warriors of the type on the field to those in the side's main building reserve and
  /// garrison.
  /// </summary>
  protected int CountWarriorsOwned(EWarrior warriorType)
  {
    int countWarriors = Warriors.GetUnitsByKind(warriorType).Count;
    ESide side = ItemCatalog.SideOf(warriorType);
    ELevelObj mainBuildingType = (ELevelObj)((int)side != ConstLookup.GetInt(66950) ? ConstLookup.GetInt(66958) : ConstLookup.GetInt(66954));
    LevelObject mainBuilding = World.LevelObjs.FirstOfType(mainBuildingType);
    if (mainBuilding != null)
    {
      countWarriors += mainBuilding.Soul.Reserve.Count(warriorType);
      countWarriors += mainBuilding.Soul.Garrison.Count(warriorType);
    }
    return countWarriors;
  }

  /// <summary>
  /// Computes the end-of-battle flags once, including thirteen warrior-count checks against
  /// looked-up values. It then grants battle, victory-condition, time and streak achievements.
  /// Streak achievements still locked either progress or reset, depending on LastGame.
  /// </summary>
  protected void UpdateEndGameAchievements()
  {
    ESide playerSide = this.SharedState.Side;
    ESide enemySide = ItemCatalog.Opposite(playerSide);
    ELevelObj enemyMainBuildingType = (ELevelObj)((int)enemySide != ConstLookup.GetInt(66962) ? ConstLookup.GetInt(66970) : ConstLookup.GetInt(66966));
    LevelObject enemyMainBuilding = World.LevelObjs.FirstOfType(enemyMainBuildingType);
    bool enemyMainBuildingDown = enemyMainBuilding == null ? ConstLookup.GetInt(66978) != 0 : (enemyMainBuilding.Alive ? 1 : 0) == ConstLookup.GetInt(66974);
    ELevelObj playerMainBuildingType = (ELevelObj)((int)playerSide != ConstLookup.GetInt(66982) ? ConstLookup.GetInt(66990) : ConstLookup.GetInt(66986));
    LevelObject playerMainBuilding = World.LevelObjs.FirstOfType(playerMainBuildingType);
    bool playerMainBuildingDown = playerMainBuilding == null ? ConstLookup.GetInt(66998) != 0 : (playerMainBuilding.Alive ? 1 : 0) == ConstLookup.GetInt(66994);
    bool enemyHasNoUnits = (World.LevelObjs.HasLivingUnits(enemySide) ? 1 : 0) == ConstLookup.GetInt(67002);
    bool loosePreviousGame = (int)this.SharedState.LastGame == ConstLookup.GetInt(67006);
    bool unitCheck1 = CountWarriorsOwned((EWarrior)ConstLookup.GetInt(67010)) == ConstLookup.GetInt(67014);
    bool unitCheck2 = (CountWarriorsOwned((EWarrior)ConstLookup.GetInt(67018)) > ConstLookup.GetInt(67022) ? 1 : 0) == ConstLookup.GetInt(67026);
    bool unitCheck3 = (CountWarriorsOwned((EWarrior)ConstLookup.GetInt(67030)) > ConstLookup.GetInt(67034) ? 1 : 0) == ConstLookup.GetInt(67038);
    bool unitCheck4 = CountWarriorsOwned((EWarrior)ConstLookup.GetInt(67042)) == ConstLookup.GetInt(67046);
    bool unitCheck5 = CountWarriorsOwned((EWarrior)ConstLookup.GetInt(67050)) == ConstLookup.GetInt(67054);
    bool unitCheck6 = CountWarriorsOwned((EWarrior)ConstLookup.GetInt(67058)) == ConstLookup.GetInt(67062);
    bool unitCheck7 = CountWarriorsOwned((EWarrior)ConstLookup.GetInt(67066)) == ConstLookup.GetInt(67070);
    bool unitCheck8 = CountWarriorsOwned((EWarrior)ConstLookup.GetInt(67074)) == ConstLookup.GetInt(67078);
    bool unitCheck9 = CountWarriorsOwned((EWarrior)ConstLookup.GetInt(67082)) == ConstLookup.GetInt(67086);
    bool unitCheck10 = CountWarriorsOwned((EWarrior)ConstLookup.GetInt(67090)) == ConstLookup.GetInt(67094);
    bool unitCheck11 = CountWarriorsOwned((EWarrior)ConstLookup.GetInt(67098)) == ConstLookup.GetInt(67102);
    bool unitCheck12 = CountWarriorsOwned((EWarrior)ConstLookup.GetInt(67106)) == ConstLookup.GetInt(67110);
    bool unitCheck13 = (CountWarriorsOwned((EWarrior)ConstLookup.GetInt(67114)) < ConstLookup.GetInt(67118) ? 1 : 0) == ConstLookup.GetInt(67122);
    int sumPlayedTime = MathUtil.RoundToInt(this.SharedState.TotalSecondsPlayed);
    bool difficultyMatches = (int)this.SharedState.LastDifficulty == ConstLookup.GetInt(67126) ? ConstLookup.GetInt(67134) != 0 : (int)this.SharedState.LastDifficulty == ConstLookup.GetInt(67130);
    if (enemyHasNoUnits)
    {
      if (unitCheck3)
      {
        if (unitCheck4)
        {
          if (unitCheck6)
          {
            Achievement achievement = this.SharedState.Achievements.Get((EOrderAchievementType)ConstLookup.GetInt(67138));
            achievement.Progress = achievement.Progress + ConstLookup.GetInt(67142);
          }
        }
      }
      if (unitCheck9)
      {
        if (unitCheck10)
        {
          if (unitCheck11)
          {
            Achievement achievement = this.SharedState.Achievements.Get((EChaosAchievementType)ConstLookup.GetInt(67146));
            achievement.Progress = achievement.Progress + ConstLookup.GetInt(67150);
          }
        }
      }
    }

    if (enemyMainBuildingDown)
    {
      bool lastMap = this.SharedState.MapNumber == Global.Consts.Campaign.BattleMap.LastMapIndex;
      if (lastMap)
      {
        Achievement achievement = this.SharedState.Achievements.Get((EOrderAchievementType)ConstLookup.GetInt(67154));
        achievement.Progress = achievement.Progress + ConstLookup.GetInt(67158);
        Achievement achievement2 = this.SharedState.Achievements.Get((EChaosAchievementType)ConstLookup.GetInt(67162));
        achievement2.Progress = achievement2.Progress + ConstLookup.GetInt(67166);
        // Battle days are elapsed clock time divided by a looked-up length.
        Measure battleDays = battleTime.ElapsedTime() / (Measure)ConstLookup.GetInt(67170);
        if (battleDays < (Measure)ConstLookup.GetInt(67174))
        {
          if (difficultyMatches)
          {
            Achievement achievement3 = this.SharedState.Achievements.Get((EOrderAchievementType)ConstLookup.GetInt(67178));
            achievement3.Progress = achievement3.Progress + ConstLookup.GetInt(67182);
            Achievement achievement4 = this.SharedState.Achievements.Get((EChaosAchievementType)ConstLookup.GetInt(67186));
            achievement4.Progress = achievement4.Progress + ConstLookup.GetInt(67190);
          }
        }
      }

      if (battleStatistics.TargetsCleared == 0)
      {
        Achievement achievement = this.SharedState.Achievements.Get((EChaosAchievementType)ConstLookup.GetInt(67194));
        achievement.Progress = achievement.Progress + ConstLookup.GetInt(67198);
      }

      if (AreCampaignStarsIncomplete())
      {
        Achievement achievement = this.SharedState.Achievements.Get((EOrderAchievementType)ConstLookup.GetInt(67202));
        achievement.Progress = achievement.Progress + ConstLookup.GetInt(67206);
        Achievement achievement2 = this.SharedState.Achievements.Get((EChaosAchievementType)ConstLookup.GetInt(67210));
        achievement2.Progress = achievement2.Progress + ConstLookup.GetInt(67214);
      }

      if (difficultyMatches)
      {
        if (unitCheck2)
        {
          if (unitCheck4)
          {
            if (unitCheck6)
            {
              Achievement achievement = this.SharedState.Achievements.Get((EOrderAchievementType)ConstLookup.GetInt(67218));
              achievement.Progress = achievement.Progress + ConstLookup.GetInt(67222);
            }
          }
        }
        if (unitCheck1)
        {
          if (unitCheck5)
          {
            if (unitCheck6)
            {
              Achievement achievement = this.SharedState.Achievements.Get((EOrderAchievementType)ConstLookup.GetInt(67226));
              achievement.Progress = achievement.Progress + ConstLookup.GetInt(67230);
            }
          }
        }
      }
      if (unitCheck1)
      {
        if (unitCheck4)
        {
          if (unitCheck7)
          {
            Achievement achievement = this.SharedState.Achievements.Get((EOrderAchievementType)ConstLookup.GetInt(67234));
            achievement.Progress = achievement.Progress + ConstLookup.GetInt(67238);
          }
        }
      }
      if (unitCheck8)
      {
        if (unitCheck10)
        {
          if (unitCheck12)
          {
            Achievement achievement = this.SharedState.Achievements.Get((EChaosAchievementType)ConstLookup.GetInt(67242));
            achievement.Progress = achievement.Progress + ConstLookup.GetInt(67246);
          }
        }
      }
      if (unitCheck10)
      {
        if (unitCheck11)
        {
          Achievement achievement = this.SharedState.Achievements.Get((EChaosAchievementType)ConstLookup.GetInt(67250));
          achievement.Progress = achievement.Progress + ConstLookup.GetInt(67254);
        }
      }
      if (BattleStatistics.PurchasesMade == 0)
      {
        Achievement achievement = this.SharedState.Achievements.Get((EChaosAchievementType)ConstLookup.GetInt(67258));
        achievement.Progress = achievement.Progress + ConstLookup.GetInt(67262);
      }

      if (AreWarriorsMaxLevel())
      {
        Achievement achievement = this.SharedState.Achievements.Get((EOrderAchievementType)ConstLookup.GetInt(67266));
        achievement.Progress = achievement.Progress + ConstLookup.GetInt(67270);
      }

      switch ((int)battleTime.DayTime - ConstLookup.GetInt(67274))
      {
        case 0:
          {
            Achievement achievement = this.SharedState.Achievements.Get((EOrderAchievementType)ConstLookup.GetInt(67278));
            achievement.Progress = achievement.Progress + ConstLookup.GetInt(67282);
            Achievement achievement2 = this.SharedState.Achievements.Get((EChaosAchievementType)ConstLookup.GetInt(67286));
            achievement2.Progress = achievement2.Progress + ConstLookup.GetInt(67290);
            break;
          }
        case 2:
          {
            Achievement achievement = this.SharedState.Achievements.Get((EOrderAchievementType)ConstLookup.GetInt(67294));
            achievement.Progress = achievement.Progress + ConstLookup.GetInt(67298);
            Achievement achievement2 = this.SharedState.Achievements.Get((EChaosAchievementType)ConstLookup.GetInt(67302));
            achievement2.Progress = achievement2.Progress + ConstLookup.GetInt(67306);
            break;
          }
      }

      if (BattleStatistics.Losses == 0)
      {
        Achievement achievement = this.SharedState.Achievements.Get((EOrderAchievementType)ConstLookup.GetInt(67310));
        achievement.Progress = achievement.Progress + ConstLookup.GetInt(67314);
        if ((int)this.SharedState.Side == ConstLookup.GetInt(67318))
        {
          if (unitCheck13)
          {
            Achievement achievement2 = this.SharedState.Achievements.Get((EOrderAchievementType)ConstLookup.GetInt(67322));
            achievement2.Progress = achievement2.Progress + ConstLookup.GetInt(67326);
          }
        }
      }

      if (sumPlayedTime <= ConstLookup.GetInt(67330))
      {
        Achievement achievement = this.SharedState.Achievements.Get((EChaosAchievementType)ConstLookup.GetInt(67334));
        achievement.Progress = achievement.Progress + ConstLookup.GetInt(67338);
        Achievement achievement2 = this.SharedState.Achievements.Get((EChaosAchievementType)ConstLookup.GetInt(67342));
        achievement2.Progress = achievement2.Progress + ConstLookup.GetInt(67346);

        int itemsBought = BattleStatistics.BuildingsBought + BattleStatistics.WarriorsBought + BattleStatistics.EnchantmentsBought;
        if (itemsBought <= ConstLookup.GetInt(67350))
        {
          if (difficultyMatches)
          {
            Achievement achievement3 = this.SharedState.Achievements.Get((EChaosAchievementType)ConstLookup.GetInt(67354));
            achievement3.Progress = achievement3.Progress + ConstLookup.GetInt(67358);
          }
        }
      }

      if (BattleStatistics.BattleEndings <= ConstLookup.GetInt(67362))
      {
        Achievement achievement = this.SharedState.Achievements.Get((EOrderAchievementType)ConstLookup.GetInt(67366));
        achievement.Progress = achievement.Progress + ConstLookup.GetInt(67370);
        Achievement achievement2 = this.SharedState.Achievements.Get((EOrderAchievementType)ConstLookup.GetInt(67374));
        achievement2.Progress = achievement2.Progress + ConstLookup.GetInt(67378);
      }
      if (BattleStatistics.LongDayReached)
      {
        Achievement achievement = this.SharedState.Achievements.Get((EOrderAchievementType)ConstLookup.GetInt(67382));
        achievement.Progress = achievement.Progress + ConstLookup.GetInt(67386);
        Achievement achievement2 = this.SharedState.Achievements.Get((EChaosAchievementType)ConstLookup.GetInt(67390));
        achievement2.Progress = achievement2.Progress + ConstLookup.GetInt(67394);
      }
      if (unitCheck1)
      {
        if (unitCheck4)
        {
          if (unitCheck6)
          {
            Achievement achievement = this.SharedState.Achievements.Get((EOrderAchievementType)ConstLookup.GetInt(67398));
            achievement.Progress = achievement.Progress + ConstLookup.GetInt(67402);
          }
        }
      }

      if (BattleStatistics.EnchantmentsUsed == 0 && BattleStatistics.SpellsUsed == 0)
      {
        Achievement achievement = this.SharedState.Achievements.Get((EOrderAchievementType)ConstLookup.GetInt(67406));
        achievement.Progress = achievement.Progress + ConstLookup.GetInt(67410);
      }
    }

    // Counted on every call, win or loss.
    Achievement battlesAchievement = this.SharedState.Achievements.Get((EOrderAchievementType)ConstLookup.GetInt(67414));
    battlesAchievement.Progress = battlesAchievement.Progress + ConstLookup.GetInt(67418);

    if (playerMainBuildingDown || enemyMainBuildingDown)
    {
      Achievement achievement = this.SharedState.Achievements.Get((EOrderAchievementType)ConstLookup.GetInt(67422));
      achievement.Progress = achievement.Progress + ConstLookup.GetInt(67426);
    }
    if (this.SharedState.Achievements.Get((EOrderAchievementType)ConstLookup.GetInt(67430)).IsUnlocked() == false)
    {
      if ((int)this.SharedState.LastGame == ConstLookup.GetInt(67434))
      {
        Achievement achievement = this.SharedState.Achievements.Get((EOrderAchievementType)ConstLookup.GetInt(67438));
        achievement.Progress = achievement.Progress + ConstLookup.GetInt(67442);
      }
      else
      {
        this.SharedState.Achievements.Get((EOrderAchievementType)ConstLookup.GetInt(67446)).Progress = ConstLookup.GetInt(67450);
      }
    }

    // Both time achievements receive the full rounded TotalSecondsPlayed.
    Achievement orderTimeAchievement = this.SharedState.Achievements.Get((EOrderAchievementType)ConstLookup.GetInt(67454));
    orderTimeAchievement.Progress = orderTimeAchievement.Progress + sumPlayedTime;
    Achievement chaosTimeAchievement = this.SharedState.Achievements.Get((EChaosAchievementType)ConstLookup.GetInt(67458));
    chaosTimeAchievement.Progress = chaosTimeAchievement.Progress + sumPlayedTime;
    if (loosePreviousGame && sumPlayedTime > ConstLookup.GetInt(67462))
    {
      Achievement achievement = this.SharedState.Achievements.Get((EOrderAchievementType)ConstLookup.GetInt(67466));
      achievement.Progress = achievement.Progress + ConstLookup.GetInt(67470);
    }
    if (!this.SharedState.Achievements.Get((EChaosAchievementType)ConstLookup.GetInt(67474)).IsUnlocked())
    {
      if (loosePreviousGame)
      {
        Achievement achievement = this.SharedState.Achievements.Get((EChaosAchievementType)ConstLookup.GetInt(67478));
        achievement.Progress = achievement.Progress + ConstLookup.GetInt(67482);
      }
      else
      {
        this.SharedState.Achievements.Get((EChaosAchievementType)ConstLookup.GetInt(67486)).Progress = ConstLookup.GetInt(67490);
      }
    }
  }

  /// <summary>
  /// Clears the completed mission list on every call, but the rest runs only on the first call,
  /// while endGameTexture is still null. Achievements are updated only outside the battle scene,
  /// and mission achievements only on the victory fanfare in a looked-up game type.
  /// </summary>
  public void StartEndGame(FastTexture victoryOrDefeat, FastTexture endText, AudioClip fanfare)
  {
    this.SharedState.CompletedMissionsList.Clear();
    if (endGameTexture == null)
    {
      endGameSound = fanfare;
      endGameTexture = victoryOrDefeat;
      endGameText = endText;
      UpdateSecondsPlayed();
      if (!IsBattleSceneLoaded())
      {
        UpdateEndGameAchievements();
        if (fanfare == m_sndFanfareVictory && (int)this.SharedState.GameType == ConstLookup.GetInt(67494))
        {
          UpdateMissionAchievements();
        }
      }
      timeToSurvive = (Measure)ConstLookup.GetInt(67498);
      if ((int)GameState == ConstLookup.GetInt(67502))
      {
        UnpauseBattle();
      }
      GameState = (EGameState)ConstLookup.GetInt(67506);
      // A held stylus is briefly overridden for one BattleInput.Update with a looked-up delta and
      // then restored, so input sees the changed stylus state before play stops.
      if (this.Game.Stylus.IsDown)
      {
        this.Game.Stylus.IsDown = ConstLookup.GetInt(67510) != 0;
        BattleInput.Update((Measure)ConstLookup.GetFloat(67514));
        this.Game.Stylus.IsDown = ConstLookup.GetInt(67518) != 0;
      }
      SetDebugTimeScale((Measure)ConstLookup.GetInt(67522));
      if (this.Tutorial != null)
      {
        this.Tutorial.Panel.Active = ConstLookup.GetInt(67526) != 0;
        this.Tutorial.Panel.Visible = ConstLookup.GetInt(67530) != 0;
      }
      // The overlay shares fadeOutTimer, so its fade tracks the same timer UpdateEndGameSprites
      // advances.
      overlay.FadeTimer = fadeOutTimer;
      overlay.Duration = (Measure)ConstLookup.GetFloat(67534);
      overlay.Enabled = ConstLookup.GetInt(67538) != 0;
    }
  }

  /// <summary>
  /// Multiplayer uses network elapsed time. The total is overwritten, not added to, and the
  /// significant-play flag is only ever set here, never cleared.
  /// </summary>
  public void UpdateSecondsPlayed()
  {
    Measure actualTime = !Multiplayer ? battleTime.ElapsedTime() : NetworkManager.ElapsedTime();
    this.SharedState.TotalSecondsPlayed = actualTime;
    if (actualTime >= Global.Consts.Battle.SignificantBattleDuration)
    {
      this.SharedState.PlayedSeriouslySinceLastBonus = ConstLookup.GetInt(67542) != 0;
    }
  }

  public override void OnCameraRender(World2 world)
  {
    if (world.ActiveCamera != null)
    {
      SceneRenderer.Render(ProjectilesManager, world.ActiveCamera.Pos, Lights.Colour);
    }
  }

  /// <summary>
  /// Volume rises with the scroll speed beyond AutoScrollSpeed, within looked-up bounds, scaled by
  /// MasterSoundVolume. It falls back to a looked-up volume during game over, pause and excluded
  /// modes or states.
  /// </summary>
  protected void UpdateMarketScrollVolume()
  {
    Measure autoScrollSpeed = Global.Consts.UI.Marketplace.AutoScrollSpeed;
    Measure scrollVolume = MathUtil.Min((Measure)ConstLookup.GetFloat(67546), MathUtil.Max((Measure)ConstLookup.GetFloat(67550), MathUtil.Abs((Measure)BattleInput.ScrollSpeed) - autoScrollSpeed) / (Measure)ConstLookup.GetFloat(67554));
    scrollVolume = scrollVolume * this.SharedState.MasterSoundVolume;
    this.MusicSource.volume = !IsInGameOverState() && !IsInPausedState() && (int)BattleInput.Mode != ConstLookup.GetInt(67558) && (int)GameState != ConstLookup.GetInt(67562) ? scrollVolume.ToFloat() : ConstLookup.GetFloat(67566);
  }

  /// <summary>
  /// Returns null for target types other than the two looked-up ones.
  /// </summary>
  public GameObject GetTargetPrefab(ETargetType targetType)
  {
    if ((int)targetType == ConstLookup.GetInt(67570))
    {
      return m_prfbTargetBuilding;
    }
    if ((int)targetType == ConstLookup.GetInt(67574))
    {
      return m_prfbTargetBuildingTrap;
    }
    return null;
  }

  /// <summary>
  /// Orders by a hash of the ground-plane x and z. Equal hashes compare equal, and List.Sort is not
  /// stable, so such objects may come out in either order.
  /// </summary>
  private static int CompareByPosition(GameObject go1, GameObject go2)
  {
    Vector3 go1Pos = go1.transform.position;
    Vector3 twoDimVec1 = new Vector3(go1Pos.x, go1.transform.position.z, ConstLookup.GetFloat(67578));
    Vector3 go2Pos = go2.transform.position;
    Vector3 twoDimVec2 = new Vector3(go2Pos.x, go2.transform.position.z, ConstLookup.GetFloat(67582));
    int go1WorldPos = Global.Math.GetPositionXYHashCode((Position3)twoDimVec1);
    int go2WorldPos = Global.Math.GetPositionXYHashCode((Position3)twoDimVec2);

    return go1WorldPos - go2WorldPos;
  }
}
