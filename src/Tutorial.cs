/*
 * Runs a scripted battle tutorial as a step machine driven once per frame through Tick or
 * UpdateTutorial. Tick updates the help popup and the skip dialog. While that dialog is fully
 * hidden, Tick first restores any SavedState left by the skip path, then runs UpdateStep, the
 * highlight and the arrow animation. UpdateStep plays a hand-drag demo every frame; while the
 * narrator is hidden and its wait timer allows, it runs the case for the current Step. Each case
 * sets camera, narrator, input and GUI flags, spawns or edits units, and moves Step on at once or
 * when a battle condition holds. SetupBattleObjects creates the pointer and arrow sprites that
 * most steps use.
 */
#region Using Directives

using System;
using UnityEngine;
using App.Battle2;

#endregion

public partial class Tutorial
{
  /// <summary>
  /// UpdateStep casts the integer Step to this enum to pick its switch case. The order of the
  /// members is therefore the order in which the tutorial runs, and inserting, removing or
  /// reordering a member changes which case runs for a given Step value. Each case advances Step by
  /// an amount taken from ConstLookup, so the next case reached is set by that amount and by this
  /// order.
  /// </summary>
  public enum TutorialStep
  {
    Prepare,
    ShowIntro,
    NarrateSide,
    FocusCamera,
    WaitForKills,
    Pause,
    ShowOverlay,
    EnableControls,
    HighlightArrows,
    WaitForSpawn,
    FocusLevelObject,
    NarrateLevelObject,
    WaitForPress,
    WaitForTargeting,
    WaitForKillCount,
    NarrateSideTwo,
    NarrateAchievement,
    EnableAi,
    NarrateDefend,
    NarrateBuild,
    NarrateUpgrade,
    NarrateRepair,
    EnableGui,
    HighlightDefend,
    DefendStep,
    FocusWarrior,
    NarrateWarrior,
    NarrateWarriorTwo,
    FocusBuilding,
    WaitForCamera,
    WaitForDrag,
    NarrateMarketplace,
    WaitForPurchase,
    FocusTower,
    WaitForTowerCamera,
    WaitForPurchaseTwo,
    FocusTowerTwo,
    WaitForTowerCameraTwo,
    WaitForPurchaseThree,
    FadeAndNarrate,
    ZoomCamera,
    FocusWarriors,
    HighlightWarriors,
    NarrateWarriorsDone,
    EnableTargeting,
    WaitForTargetingClick,
    FocusTargetArea,
    WaitForKillGoal,
    FocusDeadWarriors,
    WaitForDeadWarriorsAnim,
    NarrateDeadWarriors,
    NarrateFinal,
    FocusFinalObject,
    ShowFinalGui,
    WaitForFinalDrag,
    NarrateFinalPurchase,
    WaitForFinalKills,
    NarrateEnd,
    NarrateEndTwo,
    EnableEndGui,
    HighlightEnd,
    WaitForEndSpawn,
    FocusEndObject,
    NarrateEndThree,
    WaitForEndPress,
    WaitForEndTargeting,
    Finish
  }

  /// <summary>
  /// Holds the on-screen state captured by CheckTutorialCompletion just before SaveSnapshot blanks
  /// the screen for the skip dialog; RestoreSnapshot reads it back and then drops it. The field
  /// names do not all match what is stored. From the constructor call, IsNarratorActive and
  /// IsNarratorVisible hold comparisons of the pointer sprite's and first arrow's C values,
  /// IsSideVisible holds Narrator.Visible, and IsPointerEnabled holds Battle.IsInPausedState().
  /// </summary>
  protected sealed class SavedState
  {
    public bool IsNarratorActive;
    public bool IsNarratorVisible;
    public bool IsSideVisible;
    public bool IsHighlightVisible;
    public OverlayManager.OverlayKind OverlayMode;
    public bool IsOverlayEnabled;
    public bool IsPointerEnabled;
    public bool IsStylusEnabled;
    public bool IsPopupVisible;
    public bool IsNarratorSkippable;

    /// <summary>
    /// Arguments are positional and come in a different order from the field declarations:
    /// popupVisible is fourth, and the overlay flag comes before the overlay mode. A caller must
    /// match them by parameter name, not by field order.
    /// </summary>
    public SavedState( bool narratorActive, bool narratorVisible, bool sideVisible, bool popupVisible, bool highlightVisible, bool overlayEnabled, OverlayManager.OverlayKind overlayMode, bool pointerEnabled, bool stylusEnabled, bool narratorSkippable)
    {
      IsNarratorVisible = narratorVisible;
      IsNarratorActive = narratorActive;
      IsSideVisible = sideVisible;
      IsHighlightVisible = highlightVisible;
      OverlayMode = overlayMode;
      IsOverlayEnabled = overlayEnabled;
      IsPointerEnabled = pointerEnabled;
      IsStylusEnabled = stylusEnabled;
      IsPopupVisible = popupVisible;
      IsNarratorSkippable = narratorSkippable;
    }
  }
  #region Egyéb változók

  /// <summary>
  /// A csatát kezelő osztály
  /// </summary>
  protected Battle Battle;

  /// <summary>
  /// A tutorialhoz szükséges objektumok
  /// </summary>
  protected TutorialElements Elements;

  protected StylusDevice Stylus;

  protected World2 World;

  protected TutorialOverlay Narrator;

  protected MarketplaceView Marketplace;

  protected BattleInputHandler BattleInput;

  protected ESide Side;

  protected OverlayController Texts;

  protected TutorialHighlight Highlight;

  /// <summary>
  /// A mostani tutorial lépése
  /// </summary>
  protected int Step;

  /// <summary>
  /// Read by no member of this class.
  /// </summary>
  protected LevelObject FocusObject;

  protected LevelObject SecondaryObject;

  /// <summary>
  /// Camera target shared between steps. Most focus steps overwrite it. ZoomCamera, FocusEndObject
  /// and the warrior-tracking steps also read the value an earlier step left there, so the order of
  /// steps matters for where the camera goes.
  /// </summary>
  protected Position3 FocusPosition;

  /// <summary>
  /// Current anchor of the demo hand. UpdateDrag writes it every frame, and UpdateHandSprite
  /// combines it with DragTo to place the pointer sprite.
  /// </summary>
  protected PanelPosition DragFrom;

  protected PanelPosition DragTo;

  /// <summary>
  /// Point where each demo drag starts. It is computed once in the constructor from the screen
  /// size, so a later change of resolution does not move it.
  /// </summary>
  protected PanelPosition DragStart;

  /// <summary>
  /// Drives the travel phase of the drag demo; UpdateDrag resets it to MIN once it completes, which
  /// restarts the cycle.
  /// </summary>
  protected AnimationTimer PressTimer;

  /// <summary>
  /// Drives the pick and release phases of the drag demo. It rises while the hand sits at DragStart
  /// and falls while the hand sits at the marketplace target.
  /// </summary>
  protected AnimationTimer ReleaseTimer;

  /// <summary>
  /// Step-local timer for HighlightWarriors and WaitForDeadWarriorsAnim. Each of those steps runs
  /// its setup branch while the timer is at MIN and sets it back to MIN when it advances. The next
  /// timed step therefore sees MIN again and runs its own setup once.
  /// </summary>
  protected AnimationTimer StepTimer;

  /// <summary>
  /// Grows during the Prepare step. Its value sets how many goblins SpawnGoblins may have created
  /// so far, and the step ends once GoblinTimer.D() returns true.
  /// </summary>
  protected AnimationTimer GoblinTimer;

  /// <summary>
  /// Reset to MIN by each purchase step; no member of this class reads it.
  /// </summary>
  protected AnimationTimer CooldownTimer;

  /// <summary>
  /// Help bubble placed by SetInfos in many steps. Its Visible value also gates TechnicalTimePassed
  /// and is captured in the skip snapshot.
  /// </summary>
  protected ContextHelpPopup Popup;

  /// <summary>
  /// Skip dialog. While its VisibilityPhase is not at MIN, Tick stops the tutorial, so nothing in
  /// UpdateStep runs while the dialog is open or animating.
  /// </summary>
  protected ChoiceDialog ChoiceDialog;

  /// <summary>
  /// Hand pointer used by the drag demo and exposed as PointerSprite; it is null until
  /// SetupBattleObjects creates it.
  /// </summary>
  protected ArrowSprite ArrowSprite;

  /// <summary>
  /// Exposed as ExtraSprite but never assigned by this class.
  /// </summary>
  protected ArrowSprite HandSprite;

  /// <summary>
  /// Backing value of ShowArrows. Only a change to true restarts the fade-in timer.
  /// </summary>
  protected Boolean ArrowsVisible;

  /// <summary>
  /// Fade-in progress of the arrows. It only advances while ShowArrows is true, and
  /// ComputeArrowScale turns it into each arrow's scale.
  /// </summary>
  private readonly AnimationTimer arrowFadeTimer;
  /// <summary>
  /// Screen anchor for each arrow slot, written by the Highlight and WaitFor steps. AnimateArrows
  /// indexes it with the arrow index, so it relies on this array being at least as long as arrows.
  /// </summary>
  private readonly PanelPosition[] arrowPositions;
  /// <summary>
  /// The constructor allocates it empty with the constant arrow count. SetupBattleObjects replaces
  /// it with a new array of a length from ConstLookup and fills every slot with a sprite.
  /// </summary>
  private ArrowSprite[] arrows;
  /// <summary>
  /// Cycles endlessly through the arrow animation duration; its value feeds ComputeArrowOffset,
  /// which gives the bounce offset shared by every arrow.
  /// </summary>
  private readonly AnimationTimer arrowBounceTimer;

  /// <summary>
  /// Number of goblins SpawnGoblins has created. Each call resumes its loop from this count, so a
  /// goblin index is spawned once even though the method runs every frame.
  /// </summary>
  private int goblinCount;

  /// <summary>
  /// Non-null only between the skip dialog opening and the next Tick in which the dialog is fully
  /// hidden. OnChoice2Clicked clears it so that no restore happens when the tutorial is abandoned.
  /// </summary>
  protected SavedState Snapshot;

  #endregion

  #region Konstruktor

  /// <summary>
  /// Felkészül a tutorial megjelenésére
  /// </summary>
  public Tutorial(Battle a)
  {
    // Starting camera target; steps replace it before they read it for camera moves.
    FocusPosition = PanelPosition.C(PanelPosition.G);
    // The horizontal start is a fraction of the screen width. The vertical start is the screen
    // height combined through Measure.F with a value scaled by Stage.FixNoStretch.
    DragStart = new PanelPosition(Measure.D(Stage.ScreenWidth / ConstLookup.C(49412)), Measure.F(Measure.D(Stage.ScreenHeight), Measure.C(Measure.D(ConstLookup.C(49416)), Stage.FixNoStretch)));
    PressTimer = new AnimationTimer();
    ReleaseTimer = new AnimationTimer();
    StepTimer = new AnimationTimer();
    GoblinTimer = new AnimationTimer();
    CooldownTimer = new AnimationTimer();
    arrowFadeTimer = new AnimationTimer();
    // Sized from Global.Consts, whereas arrows is resized later in SetupBattleObjects.
    arrowPositions = new PanelPosition[Global.Consts.Tutorial.Arrow.Count];
    arrows = new ArrowSprite[Global.Consts.Tutorial.Arrow.Count];
    arrowBounceTimer = new AnimationTimer();

    // References are copied once here; if the battle later replaces any of these objects, this
    // class keeps using the old ones.
    this.Battle = a;
    this.Texts = this.Battle.Game.SharedState.Texts;
    this.Elements = a.TutorialElements;
    this.World = a.Game.World;
    this.Stylus = a.Game.Stylus;
    this.Marketplace = a.GUI.C;
    this.BattleInput = a.BattleInput;
    // Narrator and Battle.StoryManager are the same object, so UpdateStep's visibility and timer
    // checks on StoryManager see the waits that the steps start through Narrator.
    this.Narrator = this.Battle.StoryManager;
    this.Side = a.Game.SharedState.Side;

    this.Popup = new ContextHelpPopup(a, a.CommonElements.m_texContextHelp, a.m_sndContextHelpPopup, a.CommonElements.FontSmall, ConstLookup.C(49420));

    // Builds the skip dialog with four localized texts from ResourceText and button sizes scaled
    // by Stage.FixNoStretch.
    this.ChoiceDialog = new ChoiceDialog(a, a.CommonElements, Measure.C(Measure.D(ConstLookup.C(49424)), Stage.FixNoStretch), Measure.C(Measure.D(ConstLookup.C(49428)), Stage.FixNoStretch), a.CommonElements.m_texBtnEmpty[ConstLookup.C(49432)], null, ConstLookup.C(49436), this.Texts.C(ResourceText.ReadString(35375)), this.Texts.C(ResourceText.ReadString(35394)), this.Texts.C(ResourceText.ReadString(35425)), this.Texts.C(ResourceText.ReadString(35434)));
    // The handlers are crossed: the first button runs OnChoice2Clicked, which ends the tutorial,
    // and the second runs OnChoice1Clicked, which goes through CheckTutorialCompletion.
    this.ChoiceDialog.BtnChoice1.C += this.OnChoice2Clicked;
    this.ChoiceDialog.BtnChoice2.C += this.OnChoice1Clicked;

    this.Highlight = new TutorialHighlight(this.World, this.Battle, this.Elements, ConstLookup.C(49440));

    // GUI panels start hidden; EnableControls, EnableGui and EnableEndGui turn GUI.J back on in
    // later steps.
    this.HideGuiPanels();

    this.Battle.GUI.ScreenshotBtnCanBeVisible = ConstLookup.C(49444) != 0;
    this.Battle.Game.C(ConstLookup.C(49448), ResourceText.ReadString(35463));
    // Starts the camera on the first level object of the type given by ConstLookup, before any
    // step has run.
    this.Battle.CameraSoul.H(((WorldObject)this.World.LevelObjs.C((ELevelObj)ConstLookup.C(49452)).First.Value).N, Measure.D(ConstLookup.C(49456)));
  }

  #endregion

  #region Getterek és setterek

  /// <summary>
  /// Same object as Battle.StoryManager.
  /// </summary>
  public TutorialOverlay StoryManager
  {
    get { return this.Narrator; }
  }

  public TutorialHighlight CurrentHighlight
  {
    get { return this.Highlight; }
    set { this.Highlight = value; }
  }

  public Int32 CurrentStep
  {
    get { return this.Step; }
  }

  public AnimationTimer StepAnimation
  {
    get { return this.StepTimer; }
    set { this.StepTimer = value; }
  }

  public ChoiceDialog Choice
  {
    get { return this.ChoiceDialog; }
  }

  public ArrowSprite PointerSprite
  {
    get { return this.ArrowSprite; }
  }

  public ArrowSprite ExtraSprite
  {
    get { return this.HandSprite; }
  }

  /// <summary>
  /// Setting the value it already holds does nothing. Setting it to true from false restarts
  /// arrowFadeTimer at MIN, so the arrows fade in again. Setting it to false keeps the timer where
  /// it stopped.
  /// </summary>
  public Boolean ShowArrows
  {
    get { return this.ArrowsVisible; }
    set
    {
      if (ArrowsVisible != value)
      {
        ArrowsVisible = value;
        if (ArrowsVisible == true)
        {
          arrowFadeTimer.C = AnimationTimer.MIN;
        }
      }
    }
  }

  public PanelPosition[] ArrowPositions
  {
    get { return this.arrowPositions; }
  }

  public ArrowSprite[] Arrows
  {
    get { return this.arrows; }
  }

  /// <summary>
  /// Grows in UpdateStep by the frame time, but only while both the narrator and the popup are
  /// hidden.
  /// </summary>
  public Measure TechnicalTimePassed { get; set; }

  #endregion

  /// <summary>
  /// Reads the static Game.Wrappers rather than this battle's game; Finish calls N on it.
  /// </summary>
  private ResultPanelHost Wrappers
  {
    get { return Game.Wrappers; }
  }

  #region Segítő objektum eseménykezelése

  /// <summary>
  /// Picks the touching texture when the flag is true and the floating one otherwise. It places the
  /// pointer by combining DragFrom with the fixed DragTo offset, so the caller must set DragFrom
  /// first.
  /// </summary>
  public void UpdateHandSprite(Boolean a)
  {
    this.PointerSprite.N = !a ? this.Elements.m_texHandFloating : this.Elements.m_texHandTouching;
    this.PointerSprite.C = Measure.D(ConstLookup.csv(46664));
    this.PointerSprite.D = PanelPosition.L(this.DragFrom, this.DragTo);
  }

  /// <summary>
  /// Scans every marketplace item and changes each one whose C equals the given type, so duplicates
  /// all change. With no match it does nothing. UpdateItemAvailability is rerun so the new E value
  /// takes effect.
  /// </summary>
  public void SetMarketplaceItemActive(EMarketplaceItem a)
  {
    foreach (MarketItem c in Marketplace.AllItems)
    {
      if (c.C == a)
      {
        c.E = ConstLookup.C(46668) != 0;
        c.UpdateItemAvailability();
      }
    }
  }

  /// <summary>
  /// Same scan as SetMarketplaceItemActive, but writes the other flag from ConstLookup. Every
  /// matching item is changed and a missing type is ignored.
  /// </summary>
  public void SetMarketplaceItemInactive(EMarketplaceItem a)
  {
    foreach (MarketItem c in Marketplace.AllItems)
    {
      if (c.C == a)
      {
        c.E = ConstLookup.C(46672) != 0;
        c.UpdateItemAvailability();
      }
    }
  }

  #endregion

  #region Célpontok beállítása

  /// <summary>
  /// Visits each warrior on the side from ConstLookup and filters them with Measure.D against a
  /// fixed value. Every warrior that passes is set to full health and given a vector through
  /// Soul.E.
  /// </summary>
  public void KillAllWarriorsBelowHalf()
  {
    foreach (WarriorView x in this.World.Warriors.C((ESide)ConstLookup.C(46676)))
    {
      if (Measure.D(x.HealthNow, Measure.D(ConstLookup.C(46680))))
      {
        x.HealthNow = x.HealthMax;
        x.Soul.E(new Vector3(ConstLookup.csv(46684), ConstLookup.csv(46688), ConstLookup.csv(46692)));
      }
    }
  }

  /// <summary>
  /// Every level object of the given type gets the same build time, a Soul.C call and full health,
  /// whatever state it is in.
  /// </summary>
  public void ResetLevelObjects()
  {
    foreach (LevelObject x in this.World.LevelObjs.C((ELevelObj)ConstLookup.C(46696)))
    {
      x.Soul.BuildTime = Measure.D(ConstLookup.csv(46700));
      x.Soul.C(Measure.D(ConstLookup.csv(46704)));
      x.HealthNow = x.HealthMax;
    }
  }

  /// <summary>
  /// Looks up one level object and hands it to God.D five times, once per warrior type, with the
  /// given flag; each call is followed by RegisterOwned for a type. The base object comes from
  /// FirstOfType, so every pair uses that one object.
  /// </summary>
  public void SetGodMode(Boolean a)
  {
    LevelObject b = this.Battle.Game.World.LevelObjs.FirstOfType((ELevelObj)ConstLookup.C(46708));

    this.Battle.God.D(b, (EWarrior)ConstLookup.C(46712), ConstLookup.C(46716), a);
    this.Battle.God.RegisterOwned((EWarrior)ConstLookup.C(46720));

    this.Battle.God.D(b, (EWarrior)ConstLookup.C(46724), ConstLookup.C(46728), a);
    this.Battle.God.RegisterOwned((EWarrior)ConstLookup.C(46732));

    this.Battle.God.D(b, (EWarrior)ConstLookup.C(46736), ConstLookup.C(46740), a);
    this.Battle.God.RegisterOwned((EWarrior)ConstLookup.C(46744));

    this.Battle.God.D(b, (EWarrior)ConstLookup.C(46748), ConstLookup.C(46752), a);
    this.Battle.God.RegisterOwned((EWarrior)ConstLookup.C(46756));

    this.Battle.God.D(b, (EWarrior)ConstLookup.C(46760), ConstLookup.C(46764), a);
    this.Battle.God.RegisterOwned((EWarrior)ConstLookup.C(46768));
  }

  /// <summary>
  /// The loop bounds and step all come from ConstLookup. Each pass picks a point on the segment
  /// between two fixed corners, using UnityEngine.Random.value in [0, 1] as the blend, so warriors
  /// are spread at random along that line.
  /// </summary>
  public void SpawnRandomWarriors()
  {
    for (Int32 a = ConstLookup.C(46772); a < ConstLookup.C(46816); a += ConstLookup.C(46812))
    {
      Position3 b = Position3.Lerp(new Position3(Measure.D(ConstLookup.C(46776)), Measure.D(ConstLookup.C(46780)), Measure.D(ConstLookup.C(46784))), new Position3(Measure.D(ConstLookup.C(46788)), Measure.D(ConstLookup.C(46792)), Measure.D(ConstLookup.C(46796))), Measure.D(UnityEngine.Random.value));
      // The y and z components are swapped after the blend, so the corners' second and third
      // components end up swapped in the spawn position.
      Measure t = b.z;
      b.z = b.y;
      b.y = t;
      WarriorView c = this.Battle.God.C((EWarrior)ConstLookup.C(46800), b);
      // Soul settings are made before K() is called, and health is filled before the warrior is
      // passed to God.C.
      WarriorSoul g = c.Soul;
      g.ForceAttack = ConstLookup.C(46804) != 0;
      g.Home = null;
      g.Level = ConstLookup.C(46808);
      g.K();
      c.HealthNow = c.HealthMax;
      this.Battle.God.C(c);
    }
  }

  /// <summary>
  /// Current and maximum health are both set to b, so each warrior of the type ends at full health
  /// equal to b, not at a fraction of a larger maximum.
  /// </summary>
  public void SetWarriorHealth(EWarrior a, Measure b)
  {
    foreach (WarriorView x in this.World.Warriors.C(a))
    {
      x.HealthNow = b;
      x.HealthMax = b;
    }
  }

  public void SpawnGoblins()
  {
    // The spawn quota is GoblinTimer's value combined with GoblinAttackerCount through Measure.C,
    // so it grows as the timer advances during Prepare.
    int maxM = Measure.C(Measure.C(GoblinTimer.C, Measure.D(Global.Consts.Tutorial.GoblinAttackerCount)));
    // Starts at goblinCount, so only indices not yet spawned are created on this call; if the
    // quota has not grown since the last call the loop body does not run.
    for (int a = goblinCount; a < maxM; a += ConstLookup.C(46876))
    {
      // c falls as a rises for a fixed quota, so each goblin gets a different offset along the
      // spawn line.
      Measure c = Measure.D(maxM * ConstLookup.csv(46820) - a * ConstLookup.csv(46824));
      // The parity test on a picks between two x offsets, so consecutive goblins alternate between
      // two lanes.
      Position3 b = new Position3(Measure.D(ConstLookup.C(46828) + (a % ConstLookup.C(46832) != 0 ? ConstLookup.C(46840) : ConstLookup.C(46836))), Measure.D(ConstLookup.C(46844)), Measure.E(Measure.D(ConstLookup.C(46848)), c));
      // Swaps y and z as SpawnRandomWarriors does, before the position is used.
      Measure t = b.z;
      b.z = b.y;
      b.y = t;
      WarriorView y = (this.Battle.God.C((EWarrior)ConstLookup.C(46852), b));
      WarriorSoul m = y.Soul;
      m.ForceAttack = ConstLookup.C(46856) != 0;
      m.Home = null;
      m.Level = ConstLookup.C(46860);
      m.K();
      // Goblins get a fixed health from ConstLookup as both current and maximum, replacing their
      // type's default.
      y.HealthNow = y.HealthMax = Measure.D(ConstLookup.C(46864));
      y.Summoned = ConstLookup.C(46868) != 0;
      this.Battle.God.C(y);
      // The count goes up inside the loop, so if a call stops partway a later call still resumes
      // after the last goblin created.
      goblinCount += ConstLookup.C(46872);
    }
  }

  #endregion

  #region Akció kezelése

  /// <summary>
  /// Runs the drag demo every frame, even while the narrator speaks. Step logic runs only when the
  /// narrator is hidden and its D timer passes D(). Each case runs at most once per frame; waiting
  /// cases simply return without changing Step until their condition holds.
  /// </summary>
  public void UpdateStep(Measure a)
  {
    this.UpdateDrag(a);

    if (this.Battle.StoryManager.Visible == false)
    {
      if (!this.Popup.Visible)
      {
        this.TechnicalTimePassed = Measure.E(this.TechnicalTimePassed, a);
      }

      if (this.Battle.StoryManager.D.D())
      {
        // These locals are declared before the switch because C# switch sections share one scope;
        // several cases reuse them.
        Measure d;
        LevelObject target;
        Unit unit;
        String h;
        Int32 remaining;
        Position3 cam;
        Position3 basePos;

        switch ((TutorialStep)this.Step)
        {
          // Runs its setup only while GoblinTimer is at MIN, which is the first frame, because the
          // increment below moves the timer on. It locks the marketplace, disables selection and
          // input flags, and centres the camera on a level object.
          case TutorialStep.Prepare:
            if (this.GoblinTimer.IsAtMin())
            {
                            Battle.GUI.C.LockMarketplaceItems = ConstLookup.C(46936) != 0;
              this.Highlight.C = ConstLookup.C(46940) != 0;
              this.Battle.SelectingEnabled = ConstLookup.C(46944) != 0;
              this.BattleInput.F = ConstLookup.C(46948) != 0;
              this.BattleInput.D = ConstLookup.C(46952) != 0;
              this.BattleInput.C = ConstLookup.C(46956) != 0;
              this.Highlight.D = ConstLookup.C(46960) != 0;

              target = this.World.LevelObjs.C((ELevelObj)ConstLookup.C(46964)).First.Value;
              this.Battle.CameraSoul.CenterOnPoint(((WorldObject)target).N);
              this.Battle.CameraSoul.F(((WorldObject)target).N, Measure.D(ConstLookup.C(46968)), Measure.D(ConstLookup.csv(46972)));
            }

            // Each frame the timer grows and SpawnGoblins tops up to the new quota. Once the timer
            // passes D(), a fixed narrator wait starts and Step moves on, so ShowIntro runs only
            // after that wait.
            if (!this.GoblinTimer.D())
            {
              this.GoblinTimer.Increment(a, Measure.D(ConstLookup.csv(46976)));
              this.SpawnGoblins();
            }
            else
            {
              this.Narrator.BeginWait(Measure.D(ConstLookup.csv(46980)));
              this.Step += ConstLookup.C(46984);
            }
            break;

          // Pauses the battle and shows the first narration with an overlay. BeginDefaultWait sets
          // the delay before the next case can run, and the next case also waits until the player
          // has closed the narrator.
          case TutorialStep.ShowIntro:
            this.Narrator.Skippable = ConstLookup.C(46988) != 0;
            this.Narrator.C = (ETutorialNarrator)ConstLookup.C(46992);
            this.Narrator.ShowText(this.Texts.C(ResourceText.ReadString(34024)));
            this.Battle.Overlay.C((OverlayManager.OverlayKind)ConstLookup.C(46996));
            this.Battle.EnterPauseState();
            this.Narrator.BeginDefaultWait();
            this.Battle.Game.C(ConstLookup.C(47000), ResourceText.ReadString(34079));
            this.Step += ConstLookup.C(47004);
            break;

          case TutorialStep.NarrateSide:
            this.Narrator.Side = (ESide)ConstLookup.C(47008);
            this.Narrator.C = (ETutorialNarrator)ConstLookup.C(47012);
            this.Narrator.ShowText(this.Texts.C(ResourceText.ReadString(34106)));
            this.Step += ConstLookup.C(47016);
            break;

          // Unpauses and moves the camera to a level object with timing from ConstLookup; the
          // overlay is dropped so the battle is visible while the goblins attack.
          case TutorialStep.FocusCamera:
            this.Narrator.Skippable = ConstLookup.C(47020) != 0;
            this.Highlight.D = ConstLookup.C(47024) != 0;
            target = this.World.LevelObjs.C((ELevelObj)ConstLookup.C(47028)).First.Value;
            this.Battle.CameraSoul.I(((WorldObject)target).N, Measure.D(ConstLookup.C(47032)), Measure.D(ConstLookup.csv(47036)), Measure.D(ConstLookup.csv(47040)));
            this.Battle.ExitPauseState();
            this.Battle.Overlay.D();
            this.Step += ConstLookup.C(47044);
            break;

          // Stays here until the battle statistic O reaches GoblinAttackerCount. There is no
          // timeout, so the tutorial waits as long as that count is not reached.
          case TutorialStep.WaitForKills:
            if (this.Battle.BattleStatistics.O >= Global.Consts.Tutorial.GoblinAttackerCount)
            {
              this.Step += ConstLookup.C(47048);
            }
            break;

          case TutorialStep.Pause:
            this.Narrator.BeginWait(Measure.D(ConstLookup.csv(47052)));
            this.Step += ConstLookup.C(47056);
            break;

          case TutorialStep.ShowOverlay:
            this.Narrator.Skippable = ConstLookup.C(47060) != 0;
            this.Battle.EnterPauseState();
            this.Narrator.C = (ETutorialNarrator)ConstLookup.C(47064);
            this.Narrator.ShowText(this.Texts.C(ResourceText.ReadString(34139)));
            this.Narrator.Side = (ESide)ConstLookup.C(47068);
            this.Battle.Overlay.C((OverlayManager.OverlayKind)ConstLookup.C(47072));
            this.Narrator.BeginDefaultWait();
            this.Step += ConstLookup.C(47076);
            break;

          // Removes the overlay, sets a time scale through SetDebugTimeScale, turns input flag F
          // and GUI.J on, and waits a fixed time before the arrow prompt.
          case TutorialStep.EnableControls:
            this.Battle.Overlay.D();
            this.Battle.SetDebugTimeScale(Measure.D(ConstLookup.C(47080)));
            this.Highlight.C = ConstLookup.C(47084) != 0;
            this.BattleInput.F = ConstLookup.C(47088) != 0;
            this.Narrator.Skippable = ConstLookup.C(47092) != 0;
            this.Battle.GUI.J = ConstLookup.C(47096) != 0;
            this.Narrator.BeginWait(Measure.D(ConstLookup.csv(47100)));
            this.Step += ConstLookup.C(47104);
            break;

          // Shows the popup at a FixNoStretch position and points one arrow. The arrow's J value
          // feeds Sin and Cos in AnimateArrows, so it sets the arrow's direction. ClickAttack is
          // set on the narrator so that button is the one being taught.
          case TutorialStep.HighlightArrows:
            this.Narrator.Skippable = ConstLookup.C(47108) != 0;
            this.Battle.GUI.AttackEnabled = ConstLookup.C(47112) != 0;
            this.Highlight.D = ConstLookup.C(47116) != 0;
            this.Popup.SetInfos(new PanelPosition(Measure.C(Measure.D(ConstLookup.C(47120)), Stage.FixNoStretch), Measure.D(Stage.ScreenHeight / ConstLookup.C(47124))), this.Texts.C(ResourceText.ReadString(34162)));
            this.ArrowPositions[ConstLookup.C(47128)] = new PanelPosition(Measure.C(Measure.D(ConstLookup.C(47132)), Stage.FixX), Measure.C(Measure.D(ConstLookup.C(47136)), Stage.FixY));
            this.Arrows[ConstLookup.C(47140)].C = Measure.D(ConstLookup.csv(47144));
            this.Arrows[ConstLookup.C(47148)].J = Measure.D(ConstLookup.csv(47152));
            this.Battle.StoryManager.ClickAttack = ConstLookup.C(47156) != 0;
            this.Battle.Game.C(ConstLookup.C(47160), ResourceText.ReadString(34193));
            this.Step += ConstLookup.C(47164);
            break;

          // Advances when SpawnOrderWarriors turns true. Until then the overlay is reapplied each
          // frame so it stays shown while the player looks for the button.
          case TutorialStep.WaitForSpawn:
            if (this.Battle.SpawnOrderWarriors)
            {
              this.Popup.Hide();
              this.Battle.GUI.AttackEnabled = ConstLookup.C(47168) != 0;
              this.Battle.StoryManager.ClickAttack = ConstLookup.C(47172) != 0;
              this.Arrows[ConstLookup.C(47176)].C = Measure.D(ConstLookup.C(47180));
              this.Battle.Overlay.D();
              this.Narrator.Skippable = ConstLookup.C(47184) != 0;
              this.Battle.ExitPauseState();
              this.Battle.Game.C(ConstLookup.C(47188), ResourceText.ReadString(34214));
              this.Step += ConstLookup.C(47192);
            }
            else
            {
              this.Battle.Overlay.C((OverlayManager.OverlayKind)ConstLookup.C(47196));
            }
            break;

          // FocusPosition is the target's position plus a vertical offset scaled from its Height.
          // The camera travel time d comes from cam.G() and a factor from ConstLookup. The same d
          // is used as the narrator wait, so the next case starts once the camera move has had its
          // time.
          case TutorialStep.FocusLevelObject:
            this.HideGuiPanels();

            this.SetWarriorHealth((EWarrior)ConstLookup.C(47200), Measure.D(ConstLookup.C(47204)));
            this.Narrator.Skippable = ConstLookup.C(47208) != 0;
            this.Highlight.C = ConstLookup.C(47212) != 0;
            this.Highlight.D = ConstLookup.C(47216) != 0;
            this.Battle.Overlay.D();
            target = this.World.LevelObjs.C((ELevelObj)ConstLookup.C(47220)).First.Value;
            this.FocusPosition = Position3.U(((WorldObject)target).N, new Position3(Measure.D(ConstLookup.C(47224)), Measure.D(target.Height, Measure.D(ConstLookup.C(47228))), Measure.D(ConstLookup.C(47232))));
            cam = this.Battle.CameraSoul.E(this.FocusPosition);
            d = Measure.D(cam.G(), Measure.D(ConstLookup.C(47236)));
            this.Battle.CameraSoul.E(this.FocusPosition, d, new Vector2(ConstLookup.csv(47240), ConstLookup.csv(47244)), new Vector2(ConstLookup.csv(47248), ConstLookup.csv(47252)));
            this.Narrator.BeginWait(d);
            this.Step += ConstLookup.C(47256);
            break;

          case TutorialStep.NarrateLevelObject:
            this.Battle.EnterPauseState();
            this.Narrator.Skippable = ConstLookup.C(47260) != 0;
            this.Narrator.C = (ETutorialNarrator)ConstLookup.C(47264);
            this.Narrator.ShowText(this.Texts.C(ResourceText.ReadString(34237)));
            this.Battle.Overlay.C((OverlayManager.OverlayKind)ConstLookup.C(47268));
            this.Narrator.BeginDefaultWait();
            // Changes only the first object of that type; other objects of the same type keep
            // their Destructable value.
            this.World.LevelObjs.C((ELevelObj)ConstLookup.C(47272)).First.Value.Destructable = ConstLookup.C(47276) != 0;
            this.Step += ConstLookup.C(47280);
            break;

          // The prompt is set up only on a frame where the stylus is up, so a press still held
          // from closing the narration does not skip straight past it.
          case TutorialStep.WaitForPress:
            if (!this.Stylus.IsDown)
            {
              this.Popup.SetInfos(new PanelPosition(Measure.C(Measure.D(ConstLookup.C(47284)), Stage.FixNoStretch), Measure.C(Measure.D(ConstLookup.C(47288)), Stage.FixNoStretch)), this.Texts.C(ResourceText.ReadString(34280)));
              this.ArrowPositions[ConstLookup.C(47292)] = new PanelPosition(Measure.C(Measure.D(ConstLookup.C(47296)), Stage.FixX), Measure.C(Measure.D(ConstLookup.C(47300)), Stage.FixY));
              this.Arrows[ConstLookup.C(47304)].C = Measure.D(ConstLookup.csv(47308));
              this.Arrows[ConstLookup.C(47312)].J = Measure.D(ConstLookup.csv(47316));
              this.Narrator.ClickTarget = ConstLookup.C(47320) != 0;
              this.Narrator.C = ConstLookup.C(47324) != 0;
              this.BattleInput.F = ConstLookup.C(47328) != 0;
              this.Highlight.C = ConstLookup.C(47332) != 0;
              target = this.World.LevelObjs.C((ELevelObj)ConstLookup.C(47336)).First.Value;
              // Marks the building's position for selection; WaitForTargeting clears it to zero
              // once the player has targeted.
              this.Battle.SelectingThisBuildingPos = ((WorldObject)target).N;
              this.Battle.Overlay.C((OverlayManager.OverlayKind)ConstLookup.C(47340));
              this.Battle.Game.C(ConstLookup.C(47344), ResourceText.ReadString(34301));
              this.Step += ConstLookup.C(47348);
            }
            break;

          // Advances once the targeting manager's count for the given side exceeds a threshold,
          // meaning the player has issued at least that many targets.
          case TutorialStep.WaitForTargeting:
            if (this.Battle.TargetingManager.C((ESide)ConstLookup.C(47352)) > ConstLookup.C(47356))
            {
              this.Popup.Hide();
              this.Battle.ExitPauseState();

              this.Highlight.C = ConstLookup.C(47360) != 0;
              this.Highlight.D = ConstLookup.C(47364) != 0;
              this.Battle.StoryManager.ClickTarget = ConstLookup.C(47368) != 0;
              // A zero position clears the selection mark set in WaitForPress.
              this.Battle.SelectingThisBuildingPos = Position3.C(Vector3.zero);
              this.Battle.TargetingEnabled = ConstLookup.C(47372) != 0;
              this.BattleInput.F = ConstLookup.C(47376) != 0;
              this.Narrator.Skippable = ConstLookup.C(47380) != 0;
              this.Battle.Overlay.D();
              this.Arrows[ConstLookup.C(47384)].C = Measure.D(ConstLookup.C(47388));
              this.Battle.Game.C(ConstLookup.C(47392), ResourceText.ReadString(34330));
              this.Step += ConstLookup.C(47396);
            }
            break;

          // Advances once statistic D exceeds a threshold. The camera then flies to a fixed map
          // point plus CameraOffset, with the narrator wait equal to the flight time.
          case TutorialStep.WaitForKillCount:
            if (this.Battle.BattleStatistics.D > ConstLookup.C(47400))
            {
              this.FocusPosition = Position3.C(new Vector3(ConstLookup.csv(47404), ConstLookup.csv(47408), ConstLookup.csv(47412)) + Global.Consts.Tutorial.CameraOffset);
              cam = this.Battle.CameraSoul.E(this.FocusPosition);
              d = Measure.D(cam.G(), Measure.D(ConstLookup.C(47416)));
              this.Battle.CameraSoul.F(this.FocusPosition, d);
              this.Narrator.BeginWait(d);
              this.Step += ConstLookup.C(47420);
            }
            break;

          case TutorialStep.NarrateSideTwo:
            this.Narrator.Skippable = ConstLookup.C(47424) != 0;
            this.Battle.EnterPauseState();
            this.Narrator.Side = (ESide)ConstLookup.C(47428);
            this.Narrator.C = (ETutorialNarrator)ConstLookup.C(47432);
            this.Narrator.ShowText(this.Texts.C(ResourceText.ReadString(34361)));
            this.Battle.Overlay.C((OverlayManager.OverlayKind)ConstLookup.C(47436));
            this.Narrator.BeginDefaultWait();
            this.Step += ConstLookup.C(47440);
            break;

          case TutorialStep.NarrateAchievement:
            this.Narrator.C = (ETutorialNarrator)ConstLookup.C(47444);
            this.Narrator.ShowText(this.Texts.C(ResourceText.ReadString(34376)));
            this.Battle.Overlay.C((OverlayManager.OverlayKind)ConstLookup.C(47448));
            this.Narrator.BeginDefaultWait();
            this.Step += ConstLookup.C(47452);
            break;

          // Resumes the battle and switches the AI side plan to a new rule set, so the enemy
          // starts acting differently from here on.
          case TutorialStep.EnableAi:
            this.Battle.ExitPauseState();
            this.Battle.AI.SidePlan.Rules = (ID.ERules)ConstLookup.C(47456);

            this.Narrator.Skippable = ConstLookup.C(47460) != 0;
            this.Highlight.C = ConstLookup.C(47464) != 0;
            this.Highlight.D = ConstLookup.C(47468) != 0;
            this.Battle.Overlay.D();
            this.Narrator.BeginWait(Measure.D(ConstLookup.csv(47472)));
            this.Step += ConstLookup.C(47476);
            break;

          case TutorialStep.NarrateDefend:
            this.Battle.EnterPauseState();
            this.Narrator.Skippable = ConstLookup.C(47480) != 0;
            this.Narrator.Side = (ESide)ConstLookup.C(47484);
            this.Narrator.C = (ETutorialNarrator)ConstLookup.C(47488);
            this.Narrator.ShowText(this.Texts.C(ResourceText.ReadString(34411)));
            this.Battle.Overlay.C((OverlayManager.OverlayKind)ConstLookup.C(47492));
            this.Narrator.BeginDefaultWait();
            this.Step += ConstLookup.C(47496);
            break;

          case TutorialStep.NarrateBuild:
            this.Narrator.C = (ETutorialNarrator)ConstLookup.C(47500);
            this.Narrator.ShowText(this.Texts.C(ResourceText.ReadString(34442)));
            this.Battle.Overlay.C((OverlayManager.OverlayKind)ConstLookup.C(47504));
            this.Narrator.BeginDefaultWait();
            this.Step += ConstLookup.C(47508);
            break;

          case TutorialStep.NarrateUpgrade:
            this.Narrator.C = (ETutorialNarrator)ConstLookup.C(47512);
            this.Narrator.ShowText(this.Texts.C(ResourceText.ReadString(34485)));
            this.Battle.Overlay.C((OverlayManager.OverlayKind)ConstLookup.C(47516));
            this.Narrator.BeginDefaultWait();
            this.Step += ConstLookup.C(47520);
            break;

          case TutorialStep.NarrateRepair:
            this.Narrator.C = (ETutorialNarrator)ConstLookup.C(47524);
            this.Narrator.ShowText(this.Texts.C(ResourceText.ReadString(34512)));
            this.Battle.Overlay.C((OverlayManager.OverlayKind)ConstLookup.C(47528));
            this.Narrator.BeginDefaultWait();
            this.Step += ConstLookup.C(47532);
            break;

          case TutorialStep.EnableGui:
            this.Narrator.Skippable = ConstLookup.C(47536) != 0;
            this.Highlight.C = ConstLookup.C(47540) != 0;
            this.Battle.GUI.J = ConstLookup.C(47544) != 0;
            this.Narrator.BeginWait(Measure.D(ConstLookup.csv(47548)));
            this.Step += ConstLookup.C(47552);
            break;

          // Pauses the battle, points an arrow and shows the popup for the defend control;
          // ClickDefend is set on the narrator for this prompt.
          case TutorialStep.HighlightDefend:
            this.Battle.EnterPauseState();
            this.Narrator.Skippable = ConstLookup.C(47556) != 0;
            this.ArrowPositions[ConstLookup.C(47560)] = new PanelPosition(Measure.C(Measure.D(ConstLookup.C(47564)), Stage.FixX), Measure.C(Measure.D(ConstLookup.C(47568)), Stage.FixY));
            this.Arrows[ConstLookup.C(47572)].C = Measure.D(ConstLookup.csv(47576));
            this.Arrows[ConstLookup.C(47580)].J = Measure.D(ConstLookup.csv(47584));
            this.Battle.GUI.AttackEnabled = ConstLookup.C(47588) != 0;
            this.Battle.StoryManager.C = ConstLookup.C(47592) != 0;
            this.Battle.StoryManager.ClickDefend = ConstLookup.C(47596) != 0;
            this.Popup.SetInfos(new PanelPosition(Measure.C(Measure.D(ConstLookup.C(47600)), Stage.FixNoStretch), Measure.D(Stage.ScreenHeight / ConstLookup.C(47604))), this.Texts.C(ResourceText.ReadString(34549)));
            this.Battle.Overlay.C((OverlayManager.OverlayKind)ConstLookup.C(47608));
            this.Battle.Game.C(ConstLookup.C(47612), ResourceText.ReadString(34598));
            this.Step += ConstLookup.C(47616);
            break;

          // The reverse of WaitForSpawn: it waits for SpawnOrderWarriors to become false before
          // resuming and hiding the prompt.
          case TutorialStep.DefendStep:
            if (!this.Battle.SpawnOrderWarriors)
            {
              this.Battle.ExitPauseState();
              this.HideGuiPanels();
              this.Narrator.Skippable = ConstLookup.C(47620) != 0;
              this.Highlight.C = ConstLookup.C(47624) != 0;
              this.Popup.Hide();
              this.Battle.Overlay.D();
              this.Battle.GUI.AttackEnabled = ConstLookup.C(47628) != 0;
              this.Arrows[ConstLookup.C(47632)].C = Measure.D(ConstLookup.C(47636));
              this.Battle.StoryManager.ClickDefend = ConstLookup.C(47640) != 0;
              this.Highlight.D = ConstLookup.C(47644) != 0;
              this.Narrator.BeginWait(Measure.D(ConstLookup.csv(47648)));
              this.Battle.Game.C(ConstLookup.C(47652), ResourceText.ReadString(34619));
              this.Step += ConstLookup.C(47656);
            }
            break;

          // Changes the AI rules again and flies the camera to a fixed point plus CameraOffset,
          // with the narrator wait equal to the flight time.
          case TutorialStep.FocusWarrior:
            this.Battle.AI.SidePlan.Rules = (ID.ERules)ConstLookup.C(47660);
            this.FocusPosition = Position3.C(new Vector3(ConstLookup.csv(47664), ConstLookup.csv(47668), ConstLookup.csv(47672)) + Global.Consts.Tutorial.CameraOffset);
            cam = this.Battle.CameraSoul.E(this.FocusPosition);
            d = Measure.D(cam.G(), Measure.D(ConstLookup.C(47676)));
            this.Battle.CameraSoul.E(this.FocusPosition, d, new Vector2(ConstLookup.csv(47680), ConstLookup.csv(47684)), new Vector2(ConstLookup.csv(47688), ConstLookup.csv(47692)));
            this.Narrator.BeginWait(d);
            this.Step += ConstLookup.C(47696);
            break;

          case TutorialStep.NarrateWarrior:
            this.Battle.EnterPauseState();
            this.Narrator.Skippable = ConstLookup.C(47700) != 0;
            this.Narrator.C = (ETutorialNarrator)ConstLookup.C(47704);
            this.Narrator.ShowText(this.Texts.C(ResourceText.ReadString(34642)));
            this.Battle.Overlay.C((OverlayManager.OverlayKind)ConstLookup.C(47708));
            this.Narrator.BeginDefaultWait();
            this.Step += ConstLookup.C(47712);
            break;

          case TutorialStep.NarrateWarriorTwo:
            this.Narrator.C = (ETutorialNarrator)ConstLookup.C(47716);
            this.Narrator.ShowText(this.Texts.C(ResourceText.ReadString(34671)));
            this.Battle.Overlay.C((OverlayManager.OverlayKind)ConstLookup.C(47720));
            this.Narrator.BeginDefaultWait();
            this.Step += ConstLookup.C(47724);
            break;

          // FindFocusObject picks the building by the player's side, so this step follows
          // whichever base the player owns. Unlike the other focus steps it starts no narrator
          // wait.
          case TutorialStep.FocusBuilding:
            this.Battle.ExitPauseState();

            this.Narrator.Skippable = ConstLookup.C(47728) != 0;
            this.FocusPosition = ((WorldObject)this.FindFocusObject()).N;
            cam = this.Battle.CameraSoul.E(this.FocusPosition);
            d = Measure.D(cam.G(), Measure.D(ConstLookup.C(47732)));
            this.Battle.CameraSoul.F(this.FocusPosition, d);
            this.Battle.Overlay.D();
            this.Step += ConstLookup.C(47736);
            break;

          // Waits for the camera's E timer to pass D(). The marketplace then starts scrolling
          // toward an item and every level object of a given type gets its IsEnabled flag set.
          case TutorialStep.WaitForCamera:
            if (this.Battle.CameraSoul.get_E().D())
            {
              this.Highlight.C = ConstLookup.C(47740) != 0;
              this.Battle.GUI.I = ConstLookup.C(47744) != 0;
              this.Marketplace.StartScroll((EMarketplaceItem)ConstLookup.C(47748));
              foreach (LevelObject obj in this.World.LevelObjs.C((ELevelObj)ConstLookup.C(47752)))
              {
                obj.IsEnabled = ConstLookup.C(47756) != 0;
              }
              this.Step += ConstLookup.C(47760);
            }
            break;

          // While the scroll state is not the target value the marketplace keeps scrolling and the
          // case breaks early. Only after that does it enable the focus object and project it to
          // screen space as TargetDragPos, which is the end point of UpdateDrag's hand demo.
          case TutorialStep.WaitForDrag:
            if ((int)this.Marketplace.ScrollState != ConstLookup.C(47764))
            {
              this.Marketplace.ScrollTo(a, (EMarketplaceItem)ConstLookup.C(47768));
              break;
            }
            target = this.FindFocusObject();
            target.IsEnabled = ConstLookup.C(47772) != 0;
            this.Marketplace.TargetDragPos = PanelPosition.D(this.World.ActiveCamera.N(((WorldObject)target).N).Value);
            this.SetMarketplaceItemActive((EMarketplaceItem)ConstLookup.C(47776));
            this.Step += ConstLookup.C(47780);
            break;

          case TutorialStep.NarrateMarketplace:
            // Fills the placeholder in a localized text by replacing one resource string with
            // another before the text is shown.
            h = this.Texts.C(ResourceText.ReadString(34690)).Replace(ResourceText.ReadString(6342), ResourceText.ReadString(34733));
            this.Popup.SetInfos(new PanelPosition(Measure.C(Measure.D(ConstLookup.C(47784)), Stage.FixNoStretch), Measure.D(Stage.ScreenHeight / ConstLookup.C(47788))), h);
            this.Battle.Overlay.C((OverlayManager.OverlayKind)ConstLookup.C(47792));

            this.Battle.EnterPauseState();
            this.Narrator.C = ConstLookup.C(47796) != 0;
            this.Narrator.PurchaseTower = ConstLookup.C(47800) != 0;
            this.Narrator.Skippable = ConstLookup.C(47804) != 0;
            this.BattleInput.F = ConstLookup.C(47808) != 0;
            this.BattleInput.C = ConstLookup.C(47812) != 0;
            this.BattleInput.E = ConstLookup.C(47816) != 0;
            this.Battle.Game.C(ConstLookup.C(47820), ResourceText.ReadString(34736));
            this.Step += ConstLookup.C(47824);
            break;

          // Advances once statistic IB is non-zero, taken here as the first purchase. The pointer
          // sprite's C is reset, and the narrator timer is forced to MAX right after BeginWait,
          // overriding the value BeginWait just set.
          case TutorialStep.WaitForPurchase:
            if (this.Battle.BattleStatistics.IB != 0)
            {
              this.Battle.Overlay.D();
              this.Popup.Hide();
              this.PointerSprite.C = Measure.D(ConstLookup.C(47828));

              this.Narrator.PurchaseTower = ConstLookup.C(47832) != 0;
              this.Narrator.Skippable = ConstLookup.C(47836) != 0;
              this.Battle.ExitPauseState();
              this.Narrator.BeginWait(Measure.D(ConstLookup.csv(47840)));
              this.Narrator.D.C = AnimationTimer.MAX;
              this.CooldownTimer.C = AnimationTimer.MIN;
              this.Step += ConstLookup.C(47844);
            }
            break;

          // Resumes the battle and refocuses the camera on the player's building. Stylus.Enabled
          // is set here and set again in WaitForTowerCamera once the camera has arrived.
          case TutorialStep.FocusTower:
            this.Battle.ExitPauseState();
            this.Stylus.Enabled = ConstLookup.C(47848) != 0;
            target = this.FindFocusObject();
            target.IsEnabled = ConstLookup.C(47852) != 0;
            this.FocusPosition = ((WorldObject)target).N;
            cam = this.Battle.CameraSoul.E(this.FocusPosition);
            d = Measure.D(cam.G(), Measure.D(ConstLookup.C(47856)));
            this.Battle.CameraSoul.F(this.FocusPosition, d);
            this.Narrator.BeginWait(d);
            this.Battle.Overlay.D();
            this.Step += ConstLookup.C(47860);
            break;

          case TutorialStep.WaitForTowerCamera:
            if (this.Battle.CameraSoul.get_E().D())
            {
              this.Battle.EnterPauseState();
              this.Stylus.Enabled = ConstLookup.C(47864) != 0;

              h = this.Texts.C(ResourceText.ReadString(34690)).Replace(ResourceText.ReadString(6342), ResourceText.ReadString(34757));
              this.Popup.SetInfos(new PanelPosition(Measure.C(Measure.D(ConstLookup.C(47868)), Stage.FixNoStretch), Measure.D(Stage.ScreenHeight / ConstLookup.C(47872))), h);
              this.Battle.Overlay.C((OverlayManager.OverlayKind)ConstLookup.C(47876));

              this.Narrator.C = ConstLookup.C(47880) != 0;
              this.Narrator.PurchaseTower = ConstLookup.C(47884) != 0;
              this.Narrator.Skippable = ConstLookup.C(47888) != 0;
              this.BattleInput.F = ConstLookup.C(47892) != 0;
              this.BattleInput.C = ConstLookup.C(47896) != 0;
              this.BattleInput.E = ConstLookup.C(47900) != 0;
              this.Step += ConstLookup.C(47904);
            }
            break;

          // Compares IB with a value from ConstLookup instead of zero, so it advances only when
          // the count has moved from that value, as happens after a further purchase.
          case TutorialStep.WaitForPurchaseTwo:
            if (this.Battle.BattleStatistics.IB != ConstLookup.C(47908))
            {
              this.Battle.Overlay.D();
              this.Popup.Hide();
              this.PointerSprite.C = Measure.D(ConstLookup.C(47912));

              this.Narrator.PurchaseTower = ConstLookup.C(47916) != 0;
              this.Narrator.Skippable = ConstLookup.C(47920) != 0;
              this.Battle.ExitPauseState();
              this.Narrator.BeginWait(Measure.D(ConstLookup.csv(47924)));
              this.Narrator.D.C = AnimationTimer.MAX;
              this.CooldownTimer.C = AnimationTimer.MIN;
              this.Step += ConstLookup.C(47928);
            }
            break;

          case TutorialStep.FocusTowerTwo:
            this.Battle.ExitPauseState();
            this.Stylus.Enabled = ConstLookup.C(47932) != 0;
            target = this.FindFocusObject();
            target.IsEnabled = ConstLookup.C(47936) != 0;
            this.FocusPosition = ((WorldObject)target).N;
            cam = this.Battle.CameraSoul.E(this.FocusPosition);
            d = Measure.D(cam.G(), Measure.D(ConstLookup.C(47940)));
            this.Battle.CameraSoul.F(this.FocusPosition, d);
            this.Narrator.BeginWait(d);
            this.Battle.Overlay.D();
            this.Step += ConstLookup.C(47944);
            break;

          case TutorialStep.WaitForTowerCameraTwo:
            if (this.Battle.CameraSoul.get_E().D())
            {
              this.Battle.EnterPauseState();
              this.Stylus.Enabled = ConstLookup.C(47948) != 0;

              this.Narrator.Skippable = ConstLookup.C(47952) != 0;
              // Same placeholder replacement as the earlier purchase prompts, but with a different
              // text and replacement string.
              h = this.Texts.C(ResourceText.ReadString(34760)).Replace(ResourceText.ReadString(6342), ResourceText.ReadString(34777));
              this.Popup.SetInfos(new PanelPosition(Measure.C(Measure.D(ConstLookup.C(47956)), Stage.FixNoStretch), Measure.D(Stage.ScreenHeight / ConstLookup.C(47960))), h);
              this.Battle.Overlay.C((OverlayManager.OverlayKind)ConstLookup.C(47964));

              this.Narrator.C = ConstLookup.C(47968) != 0;
              this.Narrator.PurchaseTower = ConstLookup.C(47972) != 0;
              this.BattleInput.F = ConstLookup.C(47976) != 0;
              this.BattleInput.C = ConstLookup.C(47980) != 0;
              this.BattleInput.E = ConstLookup.C(47984) != 0;
              this.Step += ConstLookup.C(47988);
            }
            break;

          // The third purchase check. Apart from the event sent through Game.C, it matches
          // WaitForPurchaseTwo.
          case TutorialStep.WaitForPurchaseThree:
            if (this.Battle.BattleStatistics.IB != ConstLookup.C(47992))
            {
              this.Battle.Overlay.D();
              this.Popup.Hide();
              this.PointerSprite.C = Measure.D(ConstLookup.C(47996));

              this.Narrator.PurchaseTower = ConstLookup.C(48000) != 0;
              this.Narrator.Skippable = ConstLookup.C(48004) != 0;
              this.Battle.ExitPauseState();
              this.Narrator.BeginWait(Measure.D(ConstLookup.csv(48008)));
              this.Narrator.D.C = AnimationTimer.MAX;
              this.Battle.Game.C(ConstLookup.C(48012), ResourceText.ReadString(34780));
              this.CooldownTimer.C = AnimationTimer.MIN;
              this.Step += ConstLookup.C(48016);
            }
            break;

          // Starts a fade, hides the GUI panels, changes the AI rules and disables one marketplace
          // item. A fixed wait then gives the fade time to run before ZoomCamera.
          case TutorialStep.FadeAndNarrate:
            this.Battle.Fade.C((ESide)ConstLookup.C(48020), (FadeTransition.FadeDirection)ConstLookup.C(48024), Measure.D(ConstLookup.csv(48028)));
            this.HideGuiPanels();
            this.Narrator.Skippable = ConstLookup.C(48032) != 0;
            this.Highlight.D = ConstLookup.C(48036) != 0;
            this.Battle.AI.SidePlan.Rules = (ID.ERules)ConstLookup.C(48040);
            this.Battle.Overlay.D();

            this.SetMarketplaceItemInactive((EMarketplaceItem)ConstLookup.C(48044));
            this.Narrator.BeginWait(Measure.D(ConstLookup.csv(48048)));
            this.Step += ConstLookup.C(48052);
            break;

          // Reuses the FocusPosition left by FocusTowerTwo.
          case TutorialStep.ZoomCamera:
            this.Battle.CameraSoul.H(this.FocusPosition, Measure.D(ConstLookup.C(48056)));
            this.Battle.CameraSoul.E(ConstLookup.csv(48060), PanelPosition.D(new Vector2(Stage.ScreenWidth / ConstLookup.C(48064), Stage.ScreenHeight / ConstLookup.C(48068))));
            this.Step += ConstLookup.C(48072);
            break;

          // Resets level objects and warriors, sets the time of day, and finds the warrior of a
          // given type nearest the base's screen position. The camera is placed above that warrior
          // and the scene fades back. Among enemy-side objects only those whose N matches one type
          // remain destructable.
          case TutorialStep.FocusWarriors:
            this.Narrator.Skippable = ConstLookup.C(48076) != 0;
            this.ResetLevelObjects();
            this.KillAllWarriorsBelowHalf();
            this.Battle.SetDayTime((EDayTime)ConstLookup.C(48080), Measure.D(ConstLookup.csv(48084)));

            unit = this.World.Warriors.C(PanelPosition.D(((WorldObject)this.World.LevelObjs.C((ELevelObj)ConstLookup.C(48088)).First.Value).N), (EWarrior)ConstLookup.C(48092));
            this.FocusPosition = Position3.U(((WorldObject)unit).N, new Position3(Measure.D(ConstLookup.C(48096)), Measure.D(unit.Height, Measure.D(ConstLookup.C(48100))), Measure.D(ConstLookup.C(48104))));

            this.Battle.CameraSoul.CenterOnPoint(this.FocusPosition);
            this.Battle.Fade.C((ESide)ConstLookup.C(48108), (FadeTransition.FadeDirection)ConstLookup.C(48112), Measure.D(ConstLookup.csv(48116)));
            foreach (LevelObject enemyObj in this.World.LevelObjs.C((ESide)ConstLookup.C(48120)))
            {
              enemyObj.Destructable = (int)enemyObj.N == ConstLookup.C(48124);
            }
            this.Step += ConstLookup.C(48128);
            break;

          // The setup branch runs only on the first frame, while StepTimer is at MIN. The timer
          // then grows each frame until it passes D(), when it is reset and Step advances.
          case TutorialStep.HighlightWarriors:
            if (this.StepTimer.IsAtMin())
            {
              this.Highlight.C = ConstLookup.C(48132) != 0;
              this.Highlight.D = ConstLookup.C(48136) != 0;
              this.Battle.CameraSoul.F(this.FocusPosition, Measure.D(ConstLookup.C(48140)), Measure.D(ConstLookup.csv(48144)));
              this.Battle.CameraSoul.E(ConstLookup.csv(48148), Measure.D(ConstLookup.csv(48152)), ConstLookup.csv(48156), PanelPosition.D(new Vector2(Stage.ScreenWidth / ConstLookup.C(48160), Stage.ScreenHeight / ConstLookup.C(48164))));
            }

            if (this.StepTimer.D())
            {
              this.StepTimer.C = AnimationTimer.MIN;
              this.Step += ConstLookup.C(48168);
            }
            else
            {
              this.StepTimer.Increment(a, Measure.D(ConstLookup.csv(48172)));
            }

            // Re-finds the warrior each frame and moves the camera after it, so the view follows
            // the unit as it walks. This also runs on the frame the step advances.
            unit = this.World.Warriors.C(PanelPosition.D(((WorldObject)this.World.LevelObjs.C((ELevelObj)ConstLookup.C(48176)).First.Value).N), (EWarrior)ConstLookup.C(48180));
            this.FocusPosition = Position3.U(((WorldObject)unit).N, new Position3(Measure.D(ConstLookup.C(48184)), Measure.D(unit.Height, Measure.D(ConstLookup.C(48188))), Measure.D(ConstLookup.C(48192))));
            this.Battle.SelectingThisWarriorPos = ((WorldObject)unit).N;
            cam = this.Battle.CameraSoul.E(this.FocusPosition);
            d = Measure.D(cam.G(), Measure.D(ConstLookup.C(48196)));
            this.Battle.CameraSoul.F(this.FocusPosition, d);
            break;

          case TutorialStep.NarrateWarriorsDone:
            this.Narrator.Skippable = ConstLookup.C(48200) != 0;
            this.Narrator.C = ConstLookup.C(48204) != 0;
            this.Battle.EnterPauseState();
            // Sets the chosen warrior type to a fixed health as both current and maximum before
            // the narration.
            this.SetWarriorHealth((EWarrior)ConstLookup.C(48208), Measure.D(ConstLookup.C(48212)));
            this.Narrator.C = (ETutorialNarrator)ConstLookup.C(48216);
            this.Narrator.ShowText(this.Texts.C(ResourceText.ReadString(34803)));
            this.Battle.Overlay.C((OverlayManager.OverlayKind)ConstLookup.C(48220));
            this.Narrator.BeginDefaultWait();
            this.BattleInput.F = ConstLookup.C(48224) != 0;
            this.Step += ConstLookup.C(48228);
            break;

          // Writes Stylus.IsDown directly, turns on orc-only selection and targeting, and advances
          // at once without waiting for input.
          case TutorialStep.EnableTargeting:
            this.Stylus.IsDown = ConstLookup.C(48232) != 0;
            this.Narrator.ClickTarget = ConstLookup.C(48236) != 0;
            this.BattleInput.C = ConstLookup.C(48240) != 0;
            this.Battle.SelectingOnlyOrcsEnabled = ConstLookup.C(48244) != 0;
            this.Battle.TargetingEnabled = ConstLookup.C(48248) != 0;
            this.Battle.Game.C(ConstLookup.C(48252), ResourceText.ReadString(34824));
            this.Step += ConstLookup.C(48256);
            break;

          // Three outcomes. Targets issued means success and the step advances. Stylus up means
          // the prompt is shown: the popup and camera are set once per showing, guarded by the
          // popup's visibility, while the arrow and flags are reapplied every frame. Stylus down
          // changes nothing.
          case TutorialStep.WaitForTargetingClick:
            if (this.Battle.TargetingManager.C((ESide)ConstLookup.C(48260)) > ConstLookup.C(48264))
            {
              this.Popup.Hide();
              this.Battle.ExitPauseState();
              this.Battle.StoryManager.ClickTarget = ConstLookup.C(48268) != 0;
              this.Battle.SelectingThisWarriorPos = PanelPosition.C(PanelPosition.G);
              this.Battle.Overlay.D();
              this.Arrows[ConstLookup.C(48272)].C = Measure.D(ConstLookup.C(48276));
              this.Battle.Game.C(ConstLookup.C(48280), ResourceText.ReadString(34849));
              this.Step += ConstLookup.C(48284);
            }
            else if (!this.Stylus.IsDown)
            {
              if (!this.Popup.Visible)
              {
                this.Popup.SetInfos(new PanelPosition(Measure.C(Measure.D(ConstLookup.C(48288)), Stage.FixNoStretch), Measure.C(Measure.D(ConstLookup.C(48292)), Stage.FixNoStretch)), this.Texts.C(ResourceText.ReadString(34876)));
                this.Battle.CameraSoul.E(ConstLookup.csv(48296), Measure.D(ConstLookup.csv(48300)), ConstLookup.csv(48304), PanelPosition.D(new Vector2(Stage.ScreenWidth / ConstLookup.C(48308), Stage.ScreenHeight / ConstLookup.C(48312))));
              }
              this.ArrowPositions[ConstLookup.C(48316)] = new PanelPosition(Measure.C(Measure.D(ConstLookup.C(48320)), Stage.FixX), Measure.C(Measure.D(ConstLookup.C(48324)), Stage.FixY));
              this.Arrows[ConstLookup.C(48328)].C = Measure.D(ConstLookup.csv(48332));
              this.Arrows[ConstLookup.C(48336)].J = Measure.D(ConstLookup.csv(48340));
              this.Narrator.ClickTarget = ConstLookup.C(48344) != 0;
              this.Narrator.C = ConstLookup.C(48348) != 0;
              this.BattleInput.F = ConstLookup.C(48352) != 0;
              this.Highlight.C = ConstLookup.C(48356) != 0;
              this.Battle.Overlay.C((OverlayManager.OverlayKind)ConstLookup.C(48360));
            }
            break;

          // Flies the camera to a fixed point plus CameraOffset while the highlight flags change,
          // with the narrator wait equal to the flight time.
          case TutorialStep.FocusTargetArea:
            this.Highlight.C = ConstLookup.C(48364) != 0;
            this.Highlight.D = ConstLookup.C(48368) != 0;

            this.FocusPosition = Position3.C(new Vector3(ConstLookup.csv(48372), ConstLookup.csv(48376), ConstLookup.csv(48380)) + Global.Consts.Tutorial.CameraOffset);
            cam = this.Battle.CameraSoul.E(this.FocusPosition);
            d = Measure.D(cam.G(), Measure.D(ConstLookup.C(48384)));
            this.Battle.CameraSoul.E(ConstLookup.csv(48388), Measure.D(ConstLookup.csv(48392)), ConstLookup.csv(48396), PanelPosition.D(new Vector2(Stage.ScreenWidth / ConstLookup.C(48400), Stage.ScreenHeight / ConstLookup.C(48404))));
            this.Battle.CameraSoul.F(this.FocusPosition, d);
            this.Narrator.BeginWait(d);
            this.Step += ConstLookup.C(48408);
            break;

          case TutorialStep.WaitForKillGoal:
            // Needs both conditions: O reaching the goblin count plus an extra amount, and the
            // dead-souls position for a warrior type compared through Position3.C against
            // Position3.K.
            if (this.Battle.BattleStatistics.O >= Global.Consts.Tutorial.GoblinAttackerCount + ConstLookup.C(48412) && Position3.C(this.World.DeadWarriorSoulsManager.C((EWarrior)ConstLookup.C(48416)), Position3.K))
            {
              this.Battle.ExitPauseState();
              this.Narrator.BeginWait(Measure.D(ConstLookup.csv(48420)));
              this.Step += ConstLookup.C(48424);
            }
            break;

          // Turns off orc-only selection and targeting, clears the warrior mark, and flies to the
          // dead warriors' souls offset by CameraOffset.
          case TutorialStep.FocusDeadWarriors:
            this.Battle.SelectingOnlyOrcsEnabled = ConstLookup.C(48428) != 0;
            this.Battle.SelectingThisWarriorPos = Position3.C(Vector3.zero);
            this.Battle.TargetingEnabled = ConstLookup.C(48432) != 0;
            this.BattleInput.F = ConstLookup.C(48436) != 0;
            this.Narrator.Skippable = ConstLookup.C(48440) != 0;
            this.FocusPosition = Position3.U(this.World.DeadWarriorSoulsManager.C((EWarrior)ConstLookup.C(48444)), Position3.C(Global.Consts.Tutorial.CameraOffset));
            cam = this.Battle.CameraSoul.E(this.FocusPosition);
            d = Measure.D(cam.G(), Measure.D(ConstLookup.C(48448)));
            this.Battle.CameraSoul.F(this.FocusPosition, d);
            this.Narrator.BeginWait(d);
            this.Step += ConstLookup.C(48452);
            break;

          // Same timed pattern as HighlightWarriors. The first frame sets the popup, camera zoom,
          // highlight and time scale; the last frame sets another zoom and advances.
          case TutorialStep.WaitForDeadWarriorsAnim:
            if (this.StepTimer.IsAtMin())
            {
              this.Battle.ExitPauseState();
              this.Popup.SetInfos(new PanelPosition(Measure.C(Measure.D(ConstLookup.C(48456)), Stage.FixNoStretch), Measure.C(Measure.D(ConstLookup.C(48460)), Stage.FixNoStretch)), this.Texts.C(ResourceText.ReadString(34893)));
              this.Battle.CameraSoul.E(ConstLookup.csv(48464), Measure.D(ConstLookup.csv(48468)), ConstLookup.csv(48472), PanelPosition.D(new Vector2(Stage.ScreenWidth / ConstLookup.C(48476), Stage.ScreenHeight / ConstLookup.C(48480))));
              this.Highlight.D = ConstLookup.C(48484) != 0;
              this.Battle.SetDebugTimeScale(Measure.D(ConstLookup.C(48488)));
            }
            if (!this.StepTimer.D())
            {
              this.StepTimer.Increment(a, Measure.D(ConstLookup.csv(48492)));
            }
            else
            {
              this.StepTimer.C = AnimationTimer.MIN;
              this.Battle.CameraSoul.E(ConstLookup.csv(48496), Measure.D(ConstLookup.csv(48500)), ConstLookup.csv(48504), PanelPosition.D(new Vector2(Stage.ScreenWidth / ConstLookup.C(48508), Stage.ScreenHeight / ConstLookup.C(48512))));
              this.Step += ConstLookup.C(48516);
            }

            this.FocusPosition = Position3.U(this.World.DeadWarriorSoulsManager.C((EWarrior)ConstLookup.C(48520)), Position3.C(Global.Consts.Tutorial.CameraOffset));
            // Replaces only the z component of the target with a fixed value, so the camera keeps
            // the souls' x and y but a set depth.
            this.FocusPosition = new Position3(this.FocusPosition.x, this.FocusPosition.y, Measure.D(ConstLookup.C(48524)));
            this.Battle.CameraSoul.CenterOnPoint(this.FocusPosition);
            this.Battle.Overlay.C((OverlayManager.OverlayKind)ConstLookup.C(48528));
            break;

          case TutorialStep.NarrateDeadWarriors:
            this.Popup.Hide();
            this.Narrator.Skippable = ConstLookup.C(48532) != 0;
            this.Battle.EnterPauseState();
            this.Narrator.C = (ETutorialNarrator)ConstLookup.C(48536);
            this.Narrator.ShowText(this.Texts.C(ResourceText.ReadString(34926)));
            this.Battle.Overlay.C((OverlayManager.OverlayKind)ConstLookup.C(48540));
            this.Narrator.BeginDefaultWait();
            this.Step += ConstLookup.C(48544);
            break;

          case TutorialStep.NarrateFinal:
            this.Narrator.C = (ETutorialNarrator)ConstLookup.C(48548);
            this.Narrator.ShowText(this.Texts.C(ResourceText.ReadString(34953)));
            this.Battle.Overlay.C((OverlayManager.OverlayKind)ConstLookup.C(48552));
            this.Narrator.BeginDefaultWait();
            this.Step += ConstLookup.C(48556);
            break;

          // The focus offset is scaled from the target's Height. No narrator wait is started, so
          // ShowFinalGui can follow on the next frame.
          case TutorialStep.FocusFinalObject:
            this.Narrator.Skippable = ConstLookup.C(48560) != 0;
            this.Battle.Overlay.D();
            this.Highlight.D = ConstLookup.C(48564) != 0;

            target = this.World.LevelObjs.C((ELevelObj)ConstLookup.C(48568)).First.Value;
            this.FocusPosition = Position3.U(((WorldObject)target).N, new Position3(Measure.D(ConstLookup.C(48572)), Measure.D(target.Height, Measure.D(ConstLookup.C(48576))), Measure.D(ConstLookup.C(48580))));
            cam = this.Battle.CameraSoul.E(this.FocusPosition);
            d = Measure.D(cam.G(), Measure.D(ConstLookup.C(48584)));
            this.Battle.CameraSoul.F(this.FocusPosition, d);
            this.Step += ConstLookup.C(48588);
            break;

          case TutorialStep.ShowFinalGui:
            this.Battle.GUI.I = ConstLookup.C(48592) != 0;
            this.Highlight.C = ConstLookup.C(48596) != 0;
            this.Marketplace.StartScroll((EMarketplaceItem)ConstLookup.C(48600));
            this.Step += ConstLookup.C(48604);
            break;

          // Scrolls the marketplace until its state matches, as WaitForDrag does. Then it waits
          // for the camera before setting a fixed screen drop point whose y is
          // MaxWarriorDragDistY.
          case TutorialStep.WaitForFinalDrag:
            if ((int)this.Marketplace.ScrollState != ConstLookup.C(48608))
            {
              this.Marketplace.ScrollTo(a, (EMarketplaceItem)ConstLookup.C(48612));
              break;
            }
            if (this.Battle.CameraSoul.get_E().D())
            {
              this.Marketplace.TargetDragPos = new PanelPosition(Measure.C(Measure.D(ConstLookup.C(48616)), Stage.FixX), Measure.C(Global.Consts.Tutorial.MaxWarriorDragDistY, Stage.FixY));
              this.SetMarketplaceItemActive((EMarketplaceItem)ConstLookup.C(48620));
              this.Step += ConstLookup.C(48624);
            }
            break;

          case TutorialStep.NarrateFinalPurchase:
            this.Battle.EnterPauseState();
            h = this.Texts.C(ResourceText.ReadString(34992)).Replace(ResourceText.ReadString(6342), ResourceText.ReadString(34777));
            this.Popup.SetInfos(new PanelPosition(Measure.C(Measure.D(ConstLookup.C(48628)), Stage.FixNoStretch), Measure.D(Stage.ScreenHeight / ConstLookup.C(48632))), h);
            this.Battle.Overlay.C((OverlayManager.OverlayKind)ConstLookup.C(48636));

            this.Narrator.C = ConstLookup.C(48640) != 0;
            this.Narrator.PurchasePaladins = ConstLookup.C(48644) != 0;
            this.Narrator.Skippable = ConstLookup.C(48648) != 0;
            this.BattleInput.F = ConstLookup.C(48652) != 0;
            this.BattleInput.C = ConstLookup.C(48656) != 0;
            this.BattleInput.E = ConstLookup.C(48660) != 0;
            this.Battle.Game.C(ConstLookup.C(48664), ResourceText.ReadString(35021));
            this.Step += ConstLookup.C(48668);
            break;

          // Advances once statistic Z exceeds a threshold. Until then the popup text is rebuilt
          // every frame with the remaining count: if Z is two below the ConstLookup value,
          // remaining is 2 and "2" replaces the placeholder. One remaining value selects the other
          // text.
          case TutorialStep.WaitForFinalKills:
            if (this.Battle.BattleStatistics.Z > ConstLookup.C(48672))
            {
              this.Popup.Hide();
              this.PointerSprite.C = Measure.D(ConstLookup.C(48676));

              this.Narrator.PurchasePaladins = ConstLookup.C(48680) != 0;
              this.Narrator.Skippable = ConstLookup.C(48684) != 0;
              this.Battle.ExitPauseState();
              this.Battle.Game.C(ConstLookup.C(48688), ResourceText.ReadString(35046));
              this.Step += ConstLookup.C(48692);
            }
            else
            {
              remaining = ConstLookup.C(48696) - this.Battle.BattleStatistics.Z;
              h = (remaining != ConstLookup.C(48700) ? this.Texts.C(ResourceText.ReadString(35073)) : this.Texts.C(ResourceText.ReadString(34992))).Replace(ResourceText.ReadString(6342), remaining.ToString());
              this.Popup.Message.H(h);
            }
            break;

          // Pauses, hides the GUI and turns one marketplace item off again before the closing
          // narration.
          case TutorialStep.NarrateEnd:
            this.Highlight.C = ConstLookup.C(48704) != 0;
            this.Battle.EnterPauseState();
            this.HideGuiPanels();
            this.Narrator.Skippable = ConstLookup.C(48708) != 0;
            this.BattleInput.F = ConstLookup.C(48712) != 0;
            this.Narrator.C = ConstLookup.C(48716) != 0;
            this.SetMarketplaceItemInactive((EMarketplaceItem)ConstLookup.C(48720));
            this.Narrator.C = (ETutorialNarrator)ConstLookup.C(48724);
            this.Narrator.ShowText(this.Texts.C(ResourceText.ReadString(35104)));
            this.Battle.Overlay.C((OverlayManager.OverlayKind)ConstLookup.C(48728));
            this.Narrator.BeginDefaultWait();
            this.Step += ConstLookup.C(48732);
            break;

          case TutorialStep.NarrateEndTwo:
            this.Narrator.C = (ETutorialNarrator)ConstLookup.C(48736);
            this.Narrator.ShowText(this.Texts.C(ResourceText.ReadString(35143)));
            this.Battle.Overlay.C((OverlayManager.OverlayKind)ConstLookup.C(48740));
            this.Narrator.BeginDefaultWait();
            this.Step += ConstLookup.C(48744);
            break;

          case TutorialStep.EnableEndGui:
            this.Narrator.Skippable = ConstLookup.C(48748) != 0;
            this.Highlight.C = ConstLookup.C(48752) != 0;
            this.Battle.GUI.J = ConstLookup.C(48756) != 0;
            this.Narrator.BeginWait(Measure.D(ConstLookup.csv(48760)));
            this.Step += ConstLookup.C(48764);
            break;

          // Among the player's own objects only those of one type are left destructable, so the
          // final attack can only destroy that type.
          case TutorialStep.HighlightEnd:
            this.Narrator.Skippable = ConstLookup.C(48768) != 0;
            this.Battle.GUI.AttackEnabled = ConstLookup.C(48772) != 0;
            this.Popup.SetInfos(new PanelPosition(Measure.C(Measure.D(ConstLookup.C(48776)), Stage.FixNoStretch), Measure.D(Stage.ScreenHeight / ConstLookup.C(48780))), this.Texts.C(ResourceText.ReadString(35160)));
            this.ArrowPositions[ConstLookup.C(48784)] = new PanelPosition(Measure.C(Measure.D(ConstLookup.C(48788)), Stage.FixX), Measure.C(Measure.D(ConstLookup.C(48792)), Stage.FixY));
            this.Arrows[ConstLookup.C(48796)].C = Measure.D(ConstLookup.csv(48800));
            this.Arrows[ConstLookup.C(48804)].J = Measure.D(ConstLookup.csv(48808));
            this.Battle.StoryManager.ClickAttack = ConstLookup.C(48812) != 0;
            this.BattleInput.F = ConstLookup.C(48816) != 0;
            foreach (LevelObject ownObj in this.World.LevelObjs.C((ESide)ConstLookup.C(48820)))
            {
              ownObj.Destructable = (int)ownObj.N == ConstLookup.C(48824);
            }
            this.Battle.Game.C(ConstLookup.C(48828), ResourceText.ReadString(35207));
            this.Step += ConstLookup.C(48832);
            break;

          // Same pattern as WaitForSpawn: it waits for SpawnOrderWarriors and reapplies the
          // overlay until then.
          case TutorialStep.WaitForEndSpawn:
            if (this.Battle.SpawnOrderWarriors)
            {
              this.Popup.Hide();
              this.Battle.GUI.AttackEnabled = ConstLookup.C(48836) != 0;
              this.Battle.StoryManager.ClickAttack = ConstLookup.C(48840) != 0;
              this.Arrows[ConstLookup.C(48844)].C = Measure.D(ConstLookup.C(48848));
              this.Battle.Overlay.D();
              this.Narrator.Skippable = ConstLookup.C(48852) != 0;
              this.Battle.ExitPauseState();
              this.Battle.Game.C(ConstLookup.C(48856), ResourceText.ReadString(35228));
              this.Step += ConstLookup.C(48860);
            }
            else
            {
              this.Battle.Overlay.C((OverlayManager.OverlayKind)ConstLookup.C(48864));
            }
            break;

          // Two camera moves in a row. The first is aimed at the FocusPosition left by earlier
          // steps, then FocusPosition is moved to a fixed offset from the base and the camera is
          // sent there with the same duration d.
          case TutorialStep.FocusEndObject:
            this.HideGuiPanels();

            this.Highlight.C = ConstLookup.C(48868) != 0;
            this.Highlight.D = ConstLookup.C(48872) != 0;
            this.Battle.Overlay.D();
            basePos = ((WorldObject)this.World.LevelObjs.C((ELevelObj)ConstLookup.C(48876)).First.Value).N;
            d = Measure.D(this.Battle.CameraSoul.E(basePos).G(), Measure.D(ConstLookup.C(48880)));
            this.Battle.CameraSoul.F(this.FocusPosition, Measure.D(ConstLookup.C(48884)), d);
            this.FocusPosition = Position3.U(basePos, Position3.C(new Vector3(ConstLookup.csv(48888), ConstLookup.csv(48892), ConstLookup.csv(48896))));
            this.Battle.CameraSoul.F(this.FocusPosition, d);
            this.Battle.CameraSoul.E(ConstLookup.csv(48900), d, ConstLookup.csv(48904), PanelPosition.D(new Vector2(Stage.ScreenWidth / ConstLookup.C(48908), Stage.ScreenHeight / ConstLookup.C(48912))));
            this.Narrator.BeginWait(d);
            this.Step += ConstLookup.C(48916);
            break;

          case TutorialStep.NarrateEndThree:
            this.Narrator.Skippable = ConstLookup.C(48920) != 0;
            this.Battle.EnterPauseState();
            this.Narrator.C = (ETutorialNarrator)ConstLookup.C(48924);
            this.Narrator.ShowText(this.Texts.C(ResourceText.ReadString(35251)));
            this.Battle.Overlay.C((OverlayManager.OverlayKind)ConstLookup.C(48928));
            this.Narrator.BeginDefaultWait();
            this.Step += ConstLookup.C(48932);
            break;

          // Shows the prompt on frames where the stylus is up. Unlike WaitForPress, the popup is
          // set only while it is hidden.
          case TutorialStep.WaitForEndPress:
            if (!this.Stylus.IsDown)
            {
              if (!this.Popup.Visible)
              {
                this.Popup.SetInfos(new PanelPosition(Measure.C(Measure.D(ConstLookup.C(48936)), Stage.FixNoStretch), Measure.C(Measure.D(ConstLookup.C(48940)), Stage.FixNoStretch)), this.Texts.C(ResourceText.ReadString(35294)));
              }
              this.ArrowPositions[ConstLookup.C(48944)] = new PanelPosition(Measure.C(Measure.D(ConstLookup.C(48948)), Stage.FixX), Measure.C(Measure.D(ConstLookup.C(48952)), Stage.FixY));
              this.Arrows[ConstLookup.C(48956)].C = Measure.D(ConstLookup.csv(48960));
              this.Arrows[ConstLookup.C(48964)].J = Measure.D(ConstLookup.csv(48968));
              this.Narrator.ClickTarget = ConstLookup.C(48972) != 0;
              this.Narrator.C = ConstLookup.C(48976) != 0;
              this.Highlight.C = ConstLookup.C(48980) != 0;
              this.Battle.TargetingEnabled = ConstLookup.C(48984) != 0;
              this.BattleInput.F = ConstLookup.C(48988) != 0;
              this.Battle.Overlay.C((OverlayManager.OverlayKind)ConstLookup.C(48992));
              this.Battle.Game.C(ConstLookup.C(48996), ResourceText.ReadString(35323));
              this.Step += ConstLookup.C(49000);
            }
            break;

          // Clears the markers, input flags and arrow once the player has issued enough targets.
          // It sends no game event.
          case TutorialStep.WaitForEndTargeting:
            if (this.Battle.TargetingManager.C((ESide)ConstLookup.C(49004)) > ConstLookup.C(49008))
            {
              this.Popup.Hide();
              this.Battle.Overlay.D();
              this.Battle.ExitPauseState();
              this.Battle.StoryManager.ClickTarget = ConstLookup.C(49012) != 0;
              this.Battle.SelectingThisBuildingPos = Position3.C(Vector3.zero);
              this.BattleInput.F = ConstLookup.C(49016) != 0;
              this.Narrator.Skippable = ConstLookup.C(49020) != 0;
              this.Highlight.C = ConstLookup.C(49024) != 0;
              this.Arrows[ConstLookup.C(49028)].C = Measure.D(ConstLookup.C(49032));
              this.Step += ConstLookup.C(49036);
            }
            break;

          // Marks the tutorial as completed, sends a final event, moves the camera to a level
          // object and calls Wrappers.N(). Once Step holds a value outside the enum's cases, the
          // switch matches nothing and the step logic idles.
          case TutorialStep.Finish:
            this.Highlight.D = ConstLookup.C(49040) != 0;
            this.Battle.Game.SharedState.CompletedTutorial = ConstLookup.C(49044) != 0;
            this.Battle.Game.C(ConstLookup.C(49048), ResourceText.ReadString(35358));
            this.FocusPosition = ((WorldObject)this.World.LevelObjs.C((ELevelObj)ConstLookup.C(49052)).First.Value).N;
            this.Battle.CameraSoul.F(this.FocusPosition, Measure.D(ConstLookup.C(49056)), Measure.D(ConstLookup.csv(49060)));
            this.Wrappers.N();

            this.Step += ConstLookup.C(49064);
            break;
        }
      }
    }
  }

  /// <summary>
  /// Counterpart of HideGuiPanels; it writes GUI.J and GUI.I from ConstLookup values.
  /// </summary>
  public void ShowGuiPanels()
  {
    this.Battle.GUI.J = ConstLookup.C(49068) != 0;
    this.Battle.GUI.I = ConstLookup.C(49072) != 0;
  }

  public void HideGuiPanels()
  {
    this.Battle.GUI.J = ConstLookup.C(49076) != 0;
    this.Battle.GUI.I = ConstLookup.C(49080) != 0;
  }
  #endregion

  /// <summary>
  /// Picks the base type from the player's side, then finds the object of another type that belongs
  /// to that side, searching from the base's screen position. Three steps and the drag setup use
  /// it, so they all follow the player's own base.
  /// </summary>
  public LevelObject FindFocusObject()
  {
    ELevelObj baseType = (ELevelObj)((int)this.Side != ConstLookup.C(49084) ? ConstLookup.C(49092) : ConstLookup.C(49088));
    LevelObject homeBase = this.World.LevelObjs.C(baseType).First.Value;
    LevelObject result = this.World.LevelObjs.C(PanelPosition.D(((WorldObject)homeBase).N), (ELevelObj)ConstLookup.C(49096), this.Side);
    return result;
  }

  /// <summary>
  /// Loops a hand demo that shows dragging an item to TargetDragPos. Starting with both timers at
  /// MIN: ReleaseTimer rises while the hand holds at DragStart, then PressTimer rises while the
  /// hand travels, then ReleaseTimer falls at the target, and finally PressTimer is reset to start
  /// again.
  /// </summary>
  public void UpdateDrag(Measure a)
  {
    // While the player is holding a marketplace item, the demo is reset and the pointer's C is
    // set, so it restarts from the beginning once the item is dropped.
    if (Marketplace.SelectedItem != null)
    {
      this.PressTimer.C = AnimationTimer.MIN;
      this.ReleaseTimer.C = AnimationTimer.MIN;
      this.PointerSprite.C = Measure.D(ConstLookup.C(49100));
      return;
    }

    if (this.PressTimer.IsAtMin() && !this.ReleaseTimer.D())
    {
      this.ReleaseTimer.Increment(a, Global.Consts.Tutorial.Demo.PickDuration);
      this.DragFrom = this.DragStart;
      // The texture switches partway through the pick phase, once ReleaseTimer passes the
      // threshold.
      if (Measure.H(ReleaseTimer.C, Measure.D(ConstLookup.csv(49104))))
      {
        UpdateHandSprite(ConstLookup.C(49108) != 0);
      }
      else
      {
        UpdateHandSprite(ConstLookup.C(49112) != 0);
      }
    }
    else if (this.PressTimer.D() && !this.ReleaseTimer.IsAtMin())
    {
      this.ReleaseTimer.Decrement(a, Global.Consts.Tutorial.Demo.ReleaseDuration);
      this.DragFrom = this.Marketplace.TargetDragPos;
      if (Measure.H(this.ReleaseTimer.C, Measure.D(ConstLookup.csv(49116))))
      {
        UpdateHandSprite(ConstLookup.C(49120) != 0);
      }
      else
      {
        UpdateHandSprite(ConstLookup.C(49124) != 0);
      }
    }
    else if (!this.PressTimer.D())
    {
      this.PressTimer.Increment(a, Global.Consts.Tutorial.Demo.NormalDuration);
      // The travel position is eased by raising PressTimer's value to a power before interpolating
      // from DragStart to TargetDragPos.
      this.DragFrom = PanelPosition.Lerp(DragStart, this.Marketplace.TargetDragPos, MathUtil.Pow(PressTimer.C, Measure.D(ConstLookup.csv(49128))));
      UpdateHandSprite(ConstLookup.C(49132) != 0);
    }
    else
    {
      // Only reached when PressTimer is done and ReleaseTimer is back at MIN, which is the end of
      // one loop.
      this.PressTimer.C = AnimationTimer.MIN;
      UpdateHandSprite(ConstLookup.C(49136) != 0);
    }
  }

  /// <summary>
  /// A two-part polynomial in the bounce timer's value, split at a threshold from ConstLookup:
  /// below it the result is a factor times a squared, above it a different expression of a.
  /// AnimateArrows applies it along each arrow's direction.
  /// </summary>
  protected Measure ComputeArrowOffset(Measure a)
  {
    Measure result = !Measure.G(a, Measure.D(ConstLookup.csv(49140))) ? Measure.C(Measure.C(Measure.D(ConstLookup.C(49148)), Measure.F(Measure.D(ConstLookup.C(49152)), a)), Measure.F(Measure.D(ConstLookup.C(49156)), a)) : Measure.C(Measure.C(Measure.D(ConstLookup.C(49144)), a), a);
    return result;
  }

  protected Measure ComputeArrowScale(Measure a)
  {
    // The scale is a linear term between LinearMin and LinearMax plus a SinMult-weighted term
    // built from the cube of a times MathUtil.PI.
    Measure a1 = MathUtil.Lerp(Global.Consts.Tutorial.Narrator.Scale.LinearMin, Global.Consts.Tutorial.Narrator.Scale.LinearMax, a);
    Measure adec = Measure.C(MathUtil.Sin(Measure.C(Measure.C(Measure.C(a, a), a), MathUtil.PI)), Global.Consts.Tutorial.Narrator.Scale.SinMult);
    return Measure.E(a1, adec);
  }

  /// <summary>
  /// Advances the fade timer only while arrows are shown, and the bounce timer every frame. Each
  /// arrow is then placed at its anchor plus the shared bounce offset along its own direction.
  /// </summary>
  protected void AnimateArrows(Measure a)
  {
    if (this.ShowArrows)
    {
      this.arrowFadeTimer.Increment(a, Measure.D(Global.Consts.Tutorial.Arrow.FadeInDuration, Measure.D(ConstLookup.csv(49160))));
    }
    this.arrowBounceTimer.IncrementCycled(a, Global.Consts.Tutorial.Arrow.AnimationDuration);

    Measure alc = ComputeArrowOffset(this.arrowBounceTimer.C);
    for (int i = ConstLookup.C(49164); i < this.Arrows.Length; i += ConstLookup.C(49184))
    {
      // J is used as an angle: its sine and cosine give the bounce direction for this arrow.
      Measure ls = MathUtil.Sin(this.Arrows[i].J);
      Measure ln = MathUtil.Cos(this.Arrows[i].J);
      PanelPosition lnl = PanelPosition.J(new PanelPosition(ln, ln), Global.Consts.Tutorial.Arrow.MovementMultiplier);
      PanelPosition l1 = PanelPosition.L(this.arrowPositions[i], lnl);
      PanelPosition l2 = PanelPosition.K(this.arrowPositions[i], lnl);

      Measure lq = Measure.C(Measure.C(alc, Global.Consts.Tutorial.Arrow.Movement), ln);
      Measure lw = Measure.C(Measure.C(alc, Global.Consts.Tutorial.Arrow.Movement), ls);
      // The base position combines l1 and l2 and scales the result with a value from ConstLookup,
      // then adds the bounce offset along the arrow's direction.
      this.Arrows[i].D = new PanelPosition(Measure.E(Measure.D(Measure.E(l1.x, l2.x), Measure.D(ConstLookup.C(49168))), lq), Measure.E(Measure.D(Measure.E(l1.y, l2.y), Measure.D(ConstLookup.C(49172))), lw));
      // Scale is written only while arrows are shown and this arrow's C passes a threshold, so
      // hidden arrows keep their last scale.
      if (this.ShowArrows && Measure.D(this.Arrows[i].C, Measure.D(ConstLookup.csv(49176))))
      {
        this.Arrows[i].G = Measure.C(ComputeArrowScale(arrowFadeTimer.C), Measure.D(ConstLookup.csv(49180)));
      }
    }
  }

  /// <summary>
  /// Only two level object types, both from ConstLookup, react. Destroying either hides the overlay
  /// and narrator, sets every arrow's C, and raises one achievement's progress. Any other type is
  /// ignored.
  /// </summary>
  public void OnLevelObjectDestroyed(ELevelObj a)
  {
    if ((int)a == ConstLookup.C(49188) || (int)a == ConstLookup.C(49192))
    {
      this.Battle.Overlay.D();
      this.Narrator.Hide();
      ArrowSprite[] c = this.Arrows;
      for (int i = ConstLookup.C(49196); i < c.Length; i += ConstLookup.C(49204))
      {
        ArrowSprite b = c[i];
        b.C = Measure.D(ConstLookup.C(49200));
      }
      Achievement v = this.Battle.Game.SharedState.Achievements.C((EOrderAchievementType)ConstLookup.C(49208));
      v.Progress = v.Progress + ConstLookup.C(49212);
    }
  }

  /// <summary>
  /// Must run before the drag demo and the arrow steps, since it creates the pointer sprite and the
  /// arrow sprites. Sprites come from the given world, but level objects are read from this.World.
  /// b and g are written to the sprites' E value.
  /// </summary>
  public void SetupBattleObjects(World2 a, Int32 b, Int32 g)
  {
    this.Battle.AI.SidePlan.Rules = (ID.ERules)ConstLookup.C(49216);
    this.Battle.BattleTime.C = (EDayTime)ConstLookup.C(49220);
    this.Battle.BattleTime.C.C = Measure.D(ConstLookup.csv(49224));
    this.SetMarketplaceItemInactive((EMarketplaceItem)ConstLookup.C(49228));
    this.SetMarketplaceItemInactive((EMarketplaceItem)ConstLookup.C(49232));
    this.SetMarketplaceItemInactive((EMarketplaceItem)ConstLookup.C(49236));
    this.Battle.GUI.AttackEnabled = ConstLookup.C(49240) != 0;

    this.ArrowSprite = a.Sprites.C();
    this.ArrowSprite.N = this.Elements.m_texHandFloating;
    this.ArrowSprite.O();
    this.ArrowSprite.E = b;
    this.ArrowSprite.C = Measure.D(ConstLookup.csv(49244));

    this.DragTo = new PanelPosition(Measure.C(Measure.D(this.ArrowSprite.H, Measure.D(ConstLookup.C(49248))), Stage.FixX), Measure.F(Measure.D(this.ArrowSprite.I, Measure.D(ConstLookup.C(49252))), Measure.C(Measure.D(ConstLookup.C(49256)), Stage.FixY)));

    LevelObject alRomba = this.World.LevelObjs.C((ELevelObj)ConstLookup.C(49260)).First.Value;
    // Two base objects get fixed current and maximum health, so the tutorial battle does not
    // depend on their normal stats.
    alRomba.HealthMax = alRomba.HealthNow = Measure.D(ConstLookup.C(49264));

    LevelObject enemyRomba = this.World.LevelObjs.C((ELevelObj)ConstLookup.C(49268)).First.Value;
    enemyRomba.HealthMax = enemyRomba.HealthNow = Measure.D(ConstLookup.C(49272));

    // Replaces the array made in the constructor with a new one of a length from ConstLookup;
    // arrowPositions keeps its original length.
    this.arrows = new ArrowSprite[ConstLookup.C(49276)];
    for (Int32 i = ConstLookup.C(49280); i < this.arrows.Length; i += ConstLookup.C(49288))
    {
      this.arrows[i] = a.Sprites.C();
      this.arrows[i].N = this.Elements.m_texOrderArrow;
      this.arrows[i].O();
      this.arrows[i].E = g;
      this.arrows[i].C = Measure.D(ConstLookup.csv(49284));
    }
  }

  public void ResetAi()
  {
    this.Battle.AI.SidePlan.Rules = (ID.ERules)ConstLookup.C(49292);
  }

  /// <summary>
  /// Reverses SaveSnapshot from the captured values. The battle is unpaused only if it was not
  /// paused at capture; a pause already in place stays. The narrator is reset only if it was
  /// visible. Clearing Snapshot means Tick restores once.
  /// </summary>
  protected void RestoreSnapshot()
  {
    this.ArrowSprite.C = Measure.D(!this.Snapshot.IsNarratorActive ? ConstLookup.C(49300) : ConstLookup.C(49296));
    this.arrows[ConstLookup.C(49304)].C = Measure.D(!this.Snapshot.IsNarratorVisible ? ConstLookup.C(49312) : ConstLookup.C(49308));
    this.Highlight.tr = Measure.D(!this.Snapshot.IsHighlightVisible ? ConstLookup.C(49320) : ConstLookup.C(49316));
    this.Popup.Visible = this.Snapshot.IsPopupVisible;
    this.Narrator.Skippable = this.Snapshot.IsNarratorSkippable;
    if (this.Snapshot.IsSideVisible)
    {
      this.Narrator.Reset();
    }

    // The overlay is restored only if it was enabled and its mode differs from one excluded value;
    // otherwise it is turned off.
    if (this.Snapshot.IsOverlayEnabled && (int)this.Snapshot.OverlayMode != ConstLookup.C(49324))
    {
      this.Battle.Overlay.C(this.Snapshot.OverlayMode);
    }
    else
    {
      this.Battle.Overlay.D();
    }

    if (!this.Snapshot.IsPointerEnabled)
    {
      this.Battle.ExitPauseState();
    }

    this.Stylus.Enabled = this.Snapshot.IsStylusEnabled;
    this.Battle.CameraSoul.O = ConstLookup.C(49328) != 0;
    this.Snapshot = null;
  }

  /// <summary>
  /// Blanks the tutorial for the skip dialog: it hides the sprites, narrator and highlight, sets an
  /// overlay, pauses and blocks skipping. It must run after SavedState is built, because it
  /// overwrites the very values that were captured.
  /// </summary>
  protected void SaveSnapshot()
  {
    this.ArrowSprite.C = Measure.D(ConstLookup.C(49332));
    this.arrows[ConstLookup.C(49336)].C = Measure.D(ConstLookup.C(49340));
    this.Narrator.Hide();
    this.Highlight.tr = Measure.D(ConstLookup.C(49344));
    this.Battle.Overlay.C((OverlayManager.OverlayKind)ConstLookup.C(49348));
    this.Battle.EnterPauseState();
    this.Popup.Visible = ConstLookup.C(49352) != 0;
    this.Narrator.Skippable = ConstLookup.C(49356) != 0;
    this.Battle.CameraSoul.O = ConstLookup.C(49360) != 0;
  }

  /// <summary>
  /// If the dialog's F flag is set, this only changes its visibility. Otherwise, when the dialog is
  /// fully hidden and the game is not in one excluded state, it shows the dialog, captures the
  /// state, blanks the screen, and updates the highlight once with a fixed value.
  /// </summary>
  public void CheckTutorialCompletion()
  {
    if (((BattleGui)this.ChoiceDialog).F)
    {
      this.ChoiceDialog.Visible = ConstLookup.C(49364) != 0;
    }
    else if (this.ChoiceDialog.VisibilityPhase.IsAtMin() && (int)this.Battle.GameState != ConstLookup.C(49368))
    {
      this.ChoiceDialog.Visible = ConstLookup.C(49372) != 0;

      this.Snapshot = new SavedState(Measure.D(this.ArrowSprite.C, Measure.D(ConstLookup.C(49376))), Measure.D(this.arrows[ConstLookup.C(49380)].C, Measure.D(ConstLookup.C(49384))), this.Narrator.Visible, this.Popup.Visible, Measure.D(this.Highlight.tr, Measure.D(ConstLookup.C(49388))), this.Battle.Overlay.Enabled, (OverlayManager.OverlayKind)this.Battle.Overlay.CurrentOverlay, this.Battle.IsInPausedState(), this.Stylus.Enabled, this.Narrator.Skippable);
      SaveSnapshot();

      this.Highlight.Update(Measure.D(ConstLookup.C(49392)));
    }
  }

  protected void OnChoice1Clicked(object a, EventArgs b)
  {
    this.CheckTutorialCompletion();
  }

  /// <summary>
  /// Abandons the tutorial. Snapshot is dropped so nothing is restored, and the game state and
  /// played time are updated. CompletedTutorial is set from ConstLookup, a fade starts for the
  /// player's side, and Game.G() is called.
  /// </summary>
  protected void OnChoice2Clicked(object a, EventArgs b)
  {
    this.ChoiceDialog.Visible = ConstLookup.C(49396) != 0;
    this.Snapshot = null;
    this.Battle.GameState = (EGameState)ConstLookup.C(49400);
    this.Battle.UpdateSecondsPlayed();
    this.Battle.Game.SharedState.CompletedTutorial = ConstLookup.C(49404) != 0;
    this.Battle.Fade.C(this.Battle.Game.SharedState.Side, (FadeTransition.FadeDirection)ConstLookup.C(49408));
    this.Battle.Game.G();
  }

  /// <summary>
  /// Same entry point as Tick.
  /// </summary>
  public void UpdateTutorial(Measure a) { Tick(a); }

  public ChoiceDialog get_C() { return this.ChoiceDialog; }

  /// <summary>
  /// The tutorial's own panel, the skip dialog.
  /// </summary>
  public ChoiceDialog Panel
  {
    get { return this.ChoiceDialog; }
  }

  /// <summary>
  /// Goes through CheckTutorialCompletion, so the dialog toggles under the same conditions as the
  /// button.
  /// </summary>
  public void ToggleSkipMessage() { CheckTutorialCompletion(); }

  public void HideIntro() { this.Narrator.Hide(); }

  #region Frissítés

  /// <summary>
  /// The popup and dialog animate every frame. The tutorial itself, meaning restore, steps,
  /// highlight and arrows, runs only while the dialog's VisibilityPhase is at MIN.
  /// </summary>
  public void Tick(Measure a)
  {
    this.Popup.Update(a);
    this.ChoiceDialog.C(a);
    if (this.ChoiceDialog.VisibilityPhase.IsAtMin())
    {
      // Restores on the first tick after the dialog has fully hidden, before any step logic, so
      // steps see the state as it was before the dialog opened.
      if (this.Snapshot != null)
      {
        this.RestoreSnapshot();
      }
      if (!((BattleGui)this.ChoiceDialog).F)
      {
        this.UpdateStep(a);
        this.Highlight.Update(a);
        this.AnimateArrows(a);
      }
    }
  }

  #endregion
}
