/*
 * Runs a scripted introduction inside a battle. UpdateTutorial picks one of three step machines by
 * the shared map number (0, 1 or 2). Each machine reads the shared Step counter, applies that
 * step's narrator, overlay, input, camera and market changes, and then advances Step by one.
 * Market entries are stashed when the sprites are created and restored in each machine's Finish
 * step. SaveState and RestoreState keep a snapshot of hand, arrow, popup, overlay, pause and
 * stylus state across an interruption. AnimateArrows and UpdateHandPosition move the guide sprites
 * that InitializeSprites creates.
 */
using System.Collections.Generic;
using UnityEngine;
using App.Battle2;

public partial class BattleIntro
{

  /// <summary>
  /// The battle this intro runs in; the constructor takes most other references from it.
  /// </summary>
  protected Battle                OwnerBattle;
  protected TutorialElements      Elements;
  protected StylusDevice          Stylus;
  protected World2                LevelWorld;
  protected TutorialOverlay       StoryNarrator;
  protected MarketplaceView       Market;
  protected BattleInputHandler    Input;
  protected ESide                 Side;
  /// <summary>
  /// Resolves each string read from ResourceText before it goes to the narrator or the popup.
  /// </summary>
  protected OverlayController     Texts;

  /// <summary>
  /// One counter shared by all three step enums. It is cast to whichever enum the current map's
  /// machine uses, so its value only has meaning inside that machine. It starts at 0, which is
  /// Begin in every enum. It stops growing at Idle, because Idle never increments it.
  /// </summary>
  protected int                   Step;

  protected LevelObject           HandDelta;
  protected LevelObject           HandStart;

  /// <summary>
  /// Base point of the hand sprite; SetHandImage adds TouchPosition to it before placing the
  /// sprite.
  /// </summary>
  protected PanelPosition         HandPosition;
  /// <summary>
  /// Offset from HandPosition to where the hand sprite is drawn. InitializeSprites derives it from
  /// the sprite's size.
  /// </summary>
  protected PanelPosition         TouchPosition;
  /// <summary>
  /// Point where the hand waits before and between drag demonstrations. It is computed once from
  /// the screen size.
  /// </summary>
  protected PanelPosition         HandRestPosition;

  /// <summary>
  /// PressTimer and ReleaseTimer together pick the phase of the hand demonstration in
  /// UpdateHandPosition.
  /// </summary>
  protected AnimationTimer        PressTimer;
  protected AnimationTimer        ReleaseTimer;
  /// <summary>
  /// Only reachable through the CameraTime property; nothing shown here advances it.
  /// </summary>
  protected AnimationTimer        CameraTimer;
  protected AnimationTimer        IdleTimer;

  protected Measure               BaseScale;

  /// <summary>
  /// Popup shown in each ShowPaladins step and hidden once the awaited action happens.
  /// UpdateTutorial updates it every frame.
  /// </summary>
  protected ContextHelpPopup      ContextHelp;

  /// <summary>
  /// Null until InitializeSprites runs, so Hand, SetHandImage, SaveState and RestoreState depend on
  /// that call.
  /// </summary>
  protected ArrowSprite           HandSprite;

  /// <summary>
  /// Gates the arrow fade-in and pulse in AnimateArrows; it is changed through the Active property.
  /// </summary>
  protected bool                  IsActive;

  /// <summary>
  /// Set to MIN whenever Active turns from false to true, and advanced only while Active. This
  /// makes each activation replay the fade from the start.
  /// </summary>
  protected AnimationTimer        ArrowFadeTimer;
  /// <summary>
  /// Anchor point of each arrow. It keeps the size given in the constructor, and AnimateArrows
  /// indexes it by sprite index.
  /// </summary>
  protected PanelPosition[]       ArrowPosArray;
  /// <summary>
  /// Replaced in InitializeSprites by an array whose length comes from a lookup constant.
  /// </summary>
  protected ArrowSprite[]         ArrowSpriteArray;
  /// <summary>
  /// Cycles over the arrow animation duration, so the bob offset repeats every period.
  /// </summary>
  protected AnimationTimer        ArrowMoveTimer;

  /// <summary>
  /// Non-null only between SaveState and RestoreState. UpdateTutorial treats non-null as a restore
  /// that is still pending.
  /// </summary>
  protected IntroSnapshot         SavedState;

  /// <summary>
  /// Entries hidden by StashAvailableItems. RestoreStashedItems re-shows them by type but never
  /// clears this list.
  /// </summary>
  protected List< MarketItem >    StashedItems;

  /// <summary>
  /// The timers, arrays and stash list are created before the battle references are taken.
  /// HideBattleHud at the end needs OwnerBattle, so it must stay after the assignments.
  /// </summary>
  public BattleIntro(Battle battle)
  {
    HandRestPosition = new PanelPosition(
      Measure.D(Stage.ScreenWidth / ConstLookup.C(28652)),
      Measure.F(Measure.D(Stage.ScreenHeight), Measure.C(Measure.D(ConstLookup.C(28656)), Stage.FixNoStretch)));
    PressTimer       = new AnimationTimer();
    ReleaseTimer     = new AnimationTimer();
    CameraTimer      = new AnimationTimer();
    IdleTimer        = new AnimationTimer();
    BaseScale        = Measure.D(ConstLookup.C(28660));
    ArrowFadeTimer   = new AnimationTimer();
    // Both arrays get the same length here. InitializeSprites later replaces the sprite array with
    // one of a different source length.
    ArrowPosArray    = new PanelPosition[Global.Consts.Tutorial.Arrow.Count];
    ArrowSpriteArray = new ArrowSprite[Global.Consts.Tutorial.Arrow.Count];
    ArrowMoveTimer   = new AnimationTimer();
    // Must exist before InitializeSprites calls StashAvailableItems.
    StashedItems     = new List< MarketItem >();

    OwnerBattle      = battle;
    Texts            = OwnerBattle.Game.SharedState.Texts;
    Elements         = battle.TutorialElements;
    LevelWorld       = battle.Game.World;
    Stylus           = battle.Game.Stylus;
    Market           = battle.GUI.C;
    Input            = battle.BattleInput;
    StoryNarrator    = OwnerBattle.StoryManager;
    Side             = battle.Game.SharedState.Side;
    ContextHelp      = new ContextHelpPopup(battle, battle.CommonElements.m_texContextHelp, battle.m_sndContextHelpPopup, battle.CommonElements.FontSmall, ConstLookup.C(28664));
    // The HUD starts hidden; each machine's Finish step calls ShowBattleHud.
    HideBattleHud();
  }

  /// <summary>
  /// Steps for map 0, run by RunOpeningStep. Member order is the run order because each step adds
  /// one to Step, so reordering or inserting members changes the sequence.
  /// </summary>
  protected enum OpeningStep
  {
    Begin,
    Introduce,
    Explain,
    Describe,
    FocusCamera,
    ShowItem,
    DragItem,
    ShowPaladins,
    WaitForBattle,
    Reset,
    Summarize,
    Finish,
    Idle
  }
  /// <summary>
  /// Steps for map 2, run by RunTutorialStep. There is no camera step, and ConfirmPurchase may jump
  /// straight to Idle.
  /// </summary>
  protected enum TutorialStep
  {
    Begin,
    Introduce,
    Explain,
    Describe,
    ShowItem,
    DragItem,
    ShowPaladins,
    WaitForPurchase,
    HighlightUnit,
    ConfirmPurchase,
    Finish,
    Idle
  }
  /// <summary>
  /// Steps for map 1, run by RunBattleStep. It has two consecutive closing text steps, Reset and
  /// ResetAgain.
  /// </summary>
  protected enum BattleStep
  {
    Begin,
    Introduce,
    Explain,
    Describe,
    FocusCamera,
    ShowItem,
    DragItem,
    ShowPaladins,
    WaitForBattle,
    Reset,
    ResetAgain,
    Finish,
    Idle
  }
  /// <summary>Book-keeping of elements affected by narrator.</summary>
  protected sealed class IntroSnapshot
  {

    public bool HandFloating;

    public bool ArrowFloating;

    public bool NarratorVisible;

    public bool ScreenFrozen;

    /// <summary>
    /// RestoreState reapplies this kind only when OverlayActive is true and the kind is not NO.
    /// </summary>
    public OverlayManager.OverlayKind OverlayKind;

    public bool OverlayActive;

    /// <summary>
    /// SaveState fills this with the battle's paused state. RestoreState calls ExitPauseState only
    /// when it holds false.
    /// </summary>
    public bool ShowGameplayUi;
    public bool StylusEnabled;
    public bool PopupVisible;
    /// <summary>
    /// Parameter order differs from the field order. SaveState passes its values positionally, so
    /// the two must be kept in step.
    /// </summary>
    public IntroSnapshot(bool handFloating, bool arrowFloating, bool narratorVisible, bool popupVisible, bool screenFrozen, bool overlayActive, OverlayManager.OverlayKind overlayKind, bool showGameplayUi, bool stylusEnabled)
    {
      ArrowFloating = arrowFloating;
      HandFloating = handFloating;
      NarratorVisible = narratorVisible;
      ScreenFrozen = screenFrozen;
      OverlayKind = overlayKind;
      OverlayActive = overlayActive;
      ShowGameplayUi = showGameplayUi;
      StylusEnabled = stylusEnabled;
      PopupVisible = popupVisible;
    }
  }

  public TutorialOverlay Narrator { get { return StoryNarrator; } }

  public AnimationTimer CameraTime { get { return CameraTimer; } set { CameraTimer = value; } }

  public Measure Scale { get { return BaseScale; } set { BaseScale = value; } }

  public ArrowSprite Hand { get { return HandSprite; } }

  /// <summary>
  /// Only a real change does anything. Setting true while already true leaves the fade timer
  /// running instead of restarting it.
  /// </summary>
  public bool Active { get { return IsActive; } set { if (IsActive != value) { IsActive = value; if (IsActive) ArrowFadeTimer.C = AnimationTimer.MIN; } } }

  public PanelPosition[] ArrowPositions { get { return ArrowPosArray; } }

  public ArrowSprite[] ArrowSprites { get { return ArrowSpriteArray; } }

  /// <summary>
  /// Returns one of two expressions of t, chosen by comparing t with a lookup constant; both
  /// combine t with further lookup constants. AnimateArrows passes the cycled move timer, so the
  /// result repeats each animation period.
  /// </summary>
  protected Measure ComputeBobOffset(Measure t)
  {
    Measure offset;
    if (Measure.G(t, Measure.D(ConstLookup.csv(27472))))
    {
      offset = Measure.C(Measure.C(Measure.D(ConstLookup.C(27476)), t), t);
    }
    else
    {
      offset = Measure.C(
        Measure.C(Measure.D(ConstLookup.C(27480)), Measure.F(Measure.D(ConstLookup.C(27484)), t)),
        Measure.F(Measure.D(ConstLookup.C(27488)), t));
    }
    return offset;
  }

  /// <summary>
  /// Combines a MathUtil interpolation between LinearMin and LinearMax at t with a term built from
  /// t taken three times and PI, scaled by SinMult. AnimateArrows calls it with the fade timer, so
  /// the pulse follows the fade progress.
  /// </summary>
  protected Measure ComputePulse(Measure t)
  {
    Measure  linear    = MathUtil.F(
      Global.Consts.Tutorial.Narrator.Scale.LinearMin, Global.Consts.Tutorial.Narrator.Scale.LinearMax,
      t
    );
    Measure  sineWave  = Measure.C(
      MathUtil.G(Measure.C(Measure.C(Measure.C(t, t), t), MathUtil.PI)),
      Global.Consts.Tutorial.Narrator.Scale.SinMult
    );
    return Measure.E(linear, sineWave);
  }

  /// <summary>
  /// Runs once per frame from UpdateTutorial. It advances both arrow timers, computes one bob
  /// offset for all arrows, and places each arrow from its anchor in ArrowPosArray, its own J value
  /// and that offset.
  /// </summary>
  protected void AnimateArrows(Measure dt)
  {
    if (Active)
      ArrowFadeTimer.E(dt, Measure.D(Global.Consts.Tutorial.Arrow.FadeInDuration, Measure.D(ConstLookup.csv(27492))));

    // The move timer runs whether or not Active is set, so the bob keeps cycling while the arrows
    // are inactive.
    ArrowMoveTimer.IncrementCycled(dt, Global.Consts.Tutorial.Arrow.AnimationDuration);

    // Computed once outside the loop so that every arrow bobs in step.
    Measure animate = ComputeBobOffset(ArrowMoveTimer.C);
    // Bounded by the sprite array but also indexes ArrowPosArray, so the position array must be at
    // least as long as the sprite array.
    for ( int i = 0; i < ArrowSprites.Length; i += 1 )
    {
      // a2 and a3 are derived from the arrow's J value. They set the direction of both the spread
      // offset v and the bob offsets x and y.
      Measure  a2      = MathUtil.G(ArrowSprites[i].J);
      Measure  a3      = MathUtil.H(ArrowSprites[i].J);
      PanelPosition  v       = PanelPosition.J(
        new PanelPosition(a3, a3), Global.Consts.Tutorial.Arrow.MovementMultiplier
      );
      PanelPosition  v2      = PanelPosition.L(ArrowPosArray[i], v);
      PanelPosition  v3      = PanelPosition.K(ArrowPosArray[i], v);
      Measure  x       = Measure.C(
        Measure.C(animate, Global.Consts.Tutorial.Arrow.Movement), a3
      );
      Measure  y       = Measure.C(
        Measure.C(animate, Global.Consts.Tutorial.Arrow.Movement), a2
      );
      // The new position combines the coordinate sums of v2 and v3 with 0.5 and then adds the
      // per-arrow bob offsets x and y.
      ArrowSprites[i].D =
        new PanelPosition(
          Measure.E(Measure.D(Measure.E(v2.x, v3.x), Measure.D((float)0.5)), x),
          Measure.E(Measure.D(Measure.E(v2.y, v3.y), Measure.D((float)0.5)), y));
      // The pulse is written only while Active and when the sprite's C value passes the check
      // against 0.
      if (Active && Measure.D(ArrowSprites[i].C, Measure.D((float)0f)))
      {
        ArrowSprites[i].G = Measure.C(ComputePulse(ArrowFadeTimer.C), Measure.D(ConstLookup.csv(27512)));
      }
    }
  }

  /// <summary>
  /// Swaps the hand texture by the touching flag, sets C to 1, and places the sprite at
  /// HandPosition offset by TouchPosition.
  /// </summary>
  public void SetHandImage(bool touching)
  {
    if (touching)
      Hand.N = Elements.m_texHandTouching;
    else
      Hand.N = Elements.m_texHandFloating;
    Hand.C = Measure.D((float)1f);
    Hand.D = PanelPosition.L(HandPosition, TouchPosition);
  }

  /// <summary>
  /// Changes every entry of the given type, not just the first, and calls UpdateItemAvailability after each change.
  /// With no match, the market is left untouched.
  /// </summary>
  public void HideMarketItem(EMarketplaceItem item)
  {
    foreach ( MarketItem marketplaceEvent in ((Marketplace)Market).C )
    {
      if ( marketplaceEvent.C == item)
      {
        marketplaceEvent.D = false;
        marketplaceEvent.UpdateItemAvailability();
      }
    }
  }

  /// <summary>
  /// Changes every entry of the given type and calls UpdateItemAvailability after each change. With no match, nothing
  /// changes.
  /// </summary>
  public void ShowMarketItem(EMarketplaceItem item)
  {
    foreach ( MarketItem marketplaceEvent in ((Marketplace)Market).C )
    {
      if ( marketplaceEvent.C == item)
      {
        marketplaceEvent.D = true;
        marketplaceEvent.UpdateItemAvailability();
      }
    }
  }

  /// <summary>
  /// Hides every entry that is currently available and records it. Entries that are already hidden
  /// are skipped, so a repeat call adds only entries that became available since the last call.
  /// </summary>
  public void StashAvailableItems()
  {
    foreach ( MarketItem marketplaceEvent in ((Marketplace)Market).C )
    {
      if ( marketplaceEvent.D )
      {
        marketplaceEvent.D = false;
        StashedItems.Add( marketplaceEvent );
        marketplaceEvent.UpdateItemAvailability();
      }
    }
  }

  /// <summary>
  /// Calls ShowMarketItem for each stashed entry's type. That shows every entry of the type,
  /// including entries that a step hid individually. An entry type stashed twice is simply shown
  /// twice.
  /// </summary>
  public void RestoreStashedItems()
  {
    foreach ( MarketItem marketplaceEvent in StashedItems )
    {
      ShowMarketItem(marketplaceEvent.C);
    }
  }

  /// <summary>
  /// Step sequence for map 0. Each call runs at most one step, and most steps advance Step
  /// immediately, so the sequence moves forward by one step per qualifying frame.
  /// </summary>
  public void RunOpeningStep(Measure dt)
  {
    // Called before the guard, so timers advance on every frame, even while narration is holding
    // the step.
    AdvanceTimers(dt);
    // Holds the current step while the narrator is visible or its D.D() check fails. A step that
    // shows text or starts a wait therefore blocks the next step until that ends.
    if (OwnerBattle.StoryManager.Visible || !OwnerBattle.StoryManager.D.D())
    {
      return;
    }
    switch ((OpeningStep)Step)
    {

      // Turns off selection, sets the input flags, and starts a narrator wait whose length comes
      // from a lookup constant.
      case OpeningStep.Begin :

        OwnerBattle.SelectingEnabled = false;
        Input.C.axm = false;
        Input.F = true;
        Input.D = false;
        StoryNarrator.BeginWait(Measure.D(ConstLookup.csv(27612)));
        Step += 1;
        break;

      // First narration step. It places the narrator at the left, shows text over overlay C, and
      // pauses the battle.
      case OpeningStep.Introduce :


        StoryNarrator.Skippable = false;
        StoryNarrator.CustomPos = PanelPosition.D(Global.Consts.Tutorial.Position.Left);
        StoryNarrator.C = ETutorialNarrator.C;

        StoryNarrator.ShowText(Texts.C(ResourceText.ReadString(29714)));
        OwnerBattle.Overlay.C(OverlayManager.OverlayKind.C);
        OwnerBattle.EnterPauseState();

        StoryNarrator.BeginDefaultWait();

        Step += 1;
        break;

      case OpeningStep.Explain :

        StoryNarrator.Skippable = false;
        StoryNarrator.ShowText(Texts.C(ResourceText.ReadString(29745)));
        OwnerBattle.Overlay.C(OverlayManager.OverlayKind.C);

        StoryNarrator.BeginDefaultWait();


        Step += 1;


        break;

      case OpeningStep.Describe :

        StoryNarrator.Skippable = false;
        StoryNarrator.ShowText(Texts.C(ResourceText.ReadString(29770)));
        OwnerBattle.Overlay.C(OverlayManager.OverlayKind.C);

        StoryNarrator.BeginDefaultWait();


        Step += 1;
        break;

      // Aims the camera at the first ELevelObj.C object in the level, so the level must contain at
      // least one. The target is raised by half the object's height; for example, a height of 4
      // gives a point 2 units above its N position.
      case OpeningStep.FocusCamera :

        StoryNarrator.Skippable = false;
        OwnerBattle.Overlay.D();

        LevelObject heal = LevelWorld.LevelObjs.C(ELevelObj.C).First.Value;
        PanelPosition  d     = PanelPosition.D(Position3.U(((WorldObject)heal).N, new Position3(Measure.D((float)0), Measure.D(heal.Height, Measure.D((float)0.5)), Measure.D((float)0))));
        Measure  ang   = Measure.D(OwnerBattle.CameraSoul.E(PanelPosition.C(d)).G(), Measure.D(1f));
        OwnerBattle.CameraSoul.F(PanelPosition.C(d), ang);

        Step += 1;
        break;

      // Hides the It entries and then asks the market to present It for the drag demonstration.
      case OpeningStep.ShowItem :

        OwnerBattle.GUI.I = false;
        HideMarketItem(EMarketplaceItem.It);
        Market.D(EMarketplaceItem.It);

        Step += 1;
        break;

      // Stays on this step across frames. It drives the market's drag of It each frame until the
      // market's C reads None, then sets the drag target and advances.
      case OpeningStep.DragItem :

        if (Market.C != EMarketplaceItem.None)
          Market.C(dt, EMarketplaceItem.It);
        else
        {
          // UpdateHandPosition reads this target for the hand. X is 0 scaled by FixX, and Y is
          // MaxWarriorDragDistY scaled by FixY.
          Market.TargetDragPos = new PanelPosition(Measure.C(Measure.D((float)0), Stage.FixX), Measure.C(Global.Consts.Tutorial.MaxWarriorDragDistY, Stage.FixY));
          Step += 1;
        }

        break;

      // Pauses the battle and shows the popup with its Y set from the screen height and a lookup
      // divisor. It switches narrator purchases off and turns input flags C and E on with F off,
      // so the player can act.
      case OpeningStep.ShowPaladins :



        OwnerBattle.EnterPauseState();
        ContextHelp.C(new PanelPosition(Measure.C(Measure.D((float)0), Stage.FixNoStretch), Measure.D(Stage.ScreenHeight / ConstLookup.C(27720))), Texts.C(ResourceText.ReadString(29803)));
        OwnerBattle.Overlay.C(OverlayManager.OverlayKind.D);
        StoryNarrator.C = false;
        StoryNarrator.PurchasePaladins = false;
        StoryNarrator.Skippable = false;
        Input.F = false;
        Input.C = true;
        Input.E = true;

        Step += 1;
        break;

      // Polls the EB battle statistic every frame. Only when EB rises above zero does this step
      // hide the popup and hand, make the narrator skippable, restore input F, unpause, and start
      // a lookup-length wait.
      case OpeningStep.WaitForBattle :

        if (OwnerBattle.BattleStatistics.EB > 0)
        {
          ContextHelp.D();
          Hand.C = Measure.D((float)0);
          StoryNarrator.PurchasePaladins = true;
          StoryNarrator.Skippable = true;
          Input.F = true;
          OwnerBattle.ExitPauseState();

          OwnerBattle.Overlay.D();
          StoryNarrator.BeginWait(Measure.D(ConstLookup.csv(27776)));
          Step += 1;
        }
        break;

      // Pauses again and hides the HUD before the closing narration.
      case OpeningStep.Reset :


        OwnerBattle.EnterPauseState();
        HideBattleHud();
        StoryNarrator.Skippable = false;
        StoryNarrator.C = true;

        StoryNarrator.ShowText(Texts.C(ResourceText.ReadString(29836)));
        OwnerBattle.Overlay.C(OverlayManager.OverlayKind.C);
        StoryNarrator.BeginDefaultWait();

        Step += 1;
        break;

      case OpeningStep.Summarize :


        StoryNarrator.Skippable = false;
        StoryNarrator.ShowText(Texts.C(ResourceText.ReadString(29879)));
        OwnerBattle.Overlay.C(OverlayManager.OverlayKind.C);
        StoryNarrator.BeginDefaultWait();

        Step += 1;
        break;

      // Undoes the intro: it shows the HUD, re-shows stashed market entries, unpauses, clears the
      // overlay, turns the input flags off and sets HasBattleIntro. Step then reaches Idle.
      case OpeningStep.Finish :

        ShowBattleHud();
        RestoreStashedItems();
        OwnerBattle.GameplayMusic.C = false;
        OwnerBattle.ExitPauseState();
        OwnerBattle.Overlay.D();

        OwnerBattle.SelectingEnabled = false;
        Input.F = false;
        Input.D = false;
        Input.C = false;
        Input.E = false;
        OwnerBattle.GUI.C = false;
        OwnerBattle.HasBattleIntro = true;
        OwnerBattle.GUI.K = false;
        Input.C.axm = false;
        Step += 1;
        break;

      // Nothing increments Step here, so the machine stays idle on every later call.
      case OpeningStep.Idle :
        break;
    }
  }

  /// <summary>
  /// Step sequence for map 2. Unlike map 0, its ShowItem step does not hide the It entries first,
  /// and the purchase steps poll the battle GUI instead of battle statistics.
  /// </summary>
  public void RunTutorialStep(Measure dt)
  {
    AdvanceTimers(dt);
    if (OwnerBattle.StoryManager.Visible || !OwnerBattle.StoryManager.D.D())
    {
      return;
    }
    switch ((TutorialStep)Step)
    {

      case TutorialStep.Begin :

        OwnerBattle.SelectingEnabled = false;
        Input.F = false;
        Input.D = false;
        OwnerBattle.GUI.K = false;
        Input.C.axn = false;
        StoryNarrator.BeginWait(Measure.D(ConstLookup.csv(27876)));
        Step += 1;
        break;

      case TutorialStep.Introduce :

        StoryNarrator.Skippable = false;
        StoryNarrator.C = ETutorialNarrator.C;
        StoryNarrator.ShowText(Texts.C(ResourceText.ReadString(29916)));
        OwnerBattle.Overlay.C(OverlayManager.OverlayKind.C);
        OwnerBattle.EnterPauseState();

        StoryNarrator.BeginDefaultWait();

        Step += 1;
        break;

      case TutorialStep.Explain :

        StoryNarrator.Skippable = false;
        StoryNarrator.C = ETutorialNarrator.C;
        StoryNarrator.ShowText(Texts.C(ResourceText.ReadString(29927)));
        OwnerBattle.Overlay.C(OverlayManager.OverlayKind.C);
        OwnerBattle.EnterPauseState();

        StoryNarrator.BeginDefaultWait();

        Step += 1;
        break;

      case TutorialStep.Describe :


        StoryNarrator.Skippable = false;
        StoryNarrator.CustomPos = PanelPosition.D(Global.Consts.Tutorial.Position.Left);
        StoryNarrator.C = ETutorialNarrator.C;
        StoryNarrator.ShowText(Texts.C(ResourceText.ReadString(29954)));
        OwnerBattle.Overlay.C(OverlayManager.OverlayKind.C);
        OwnerBattle.EnterPauseState();
        StoryNarrator.BeginDefaultWait();

        Step += 1;
        break;

      case TutorialStep.ShowItem :


        OwnerBattle.GUI.I = false;
        Market.D(EMarketplaceItem.It);


        Step += 1;
        break;

      case TutorialStep.DragItem :

        if (Market.C != EMarketplaceItem.None)
          Market.C(dt, EMarketplaceItem.It);
        else
        {
          Market.TargetDragPos = new PanelPosition(Measure.C(Measure.D((float)0), Stage.FixX), Measure.C(Global.Consts.Tutorial.MaxWarriorDragDistY, Stage.FixY));
          Step += 1;
        }

        break;

      case TutorialStep.ShowPaladins :

        OwnerBattle.EnterPauseState();
        ContextHelp.C(new PanelPosition(Measure.C(Measure.D((float)0), Stage.FixNoStretch), Measure.D(Stage.ScreenHeight / ConstLookup.C(27964))), Texts.C(ResourceText.ReadString(29977)));
        OwnerBattle.Overlay.C(OverlayManager.OverlayKind.D);
        StoryNarrator.Skippable = false;
        Input.F = false;
        Input.C = false;
        Input.E = false;
        OwnerBattle.GUI.C.TutorialMode = false;

        Step += 1;
        break;

      // Waits for the GUI's F.daq() check. It then switches to overlay C with E off and hides the
      // popup.
      case TutorialStep.WaitForPurchase :


        if (((BattleGui)OwnerBattle.GUI.C).F.daq())
        {
          OwnerBattle.Overlay.C(OverlayManager.OverlayKind.C);
          OwnerBattle.Overlay.E = false;
          ContextHelp.D();
          Step += 1;
        }
        break;

      // Until F.D() passes, sets the GUI flag F true on every frame. Afterwards it sets the anchor
      // at index 2, hides arrow 0 and sets J on arrow 1. This needs at least three anchors and two
      // arrow sprites.
      case TutorialStep.HighlightUnit :

        if (((BattleGui)OwnerBattle.GUI.C).F.D())
        {
          ArrowPosArray[2] = new PanelPosition(Measure.C(Measure.D(ConstLookup.C(28012)), Stage.FixNoStretch), Measure.C(Measure.D(ConstLookup.C(28016)), Stage.FixY));
          ArrowSpriteArray[0].C     = Measure.D((float)0);
          ArrowSpriteArray[1].J     = Measure.D((float)1);

          HideBattleHud();
    
          Step += 1;
        }
        else
        {
          OwnerBattle.GUI.C.F = true;
        }
        break;

      // Runs two independent checks each frame: the first hides the arrow, overlay and HUD; the
      // second decides where the sequence goes.
      case TutorialStep.ConfirmPurchase :

        if (!((BattleGui)OwnerBattle.GUI.C).F.D())
        {
          ArrowSpriteArray[1].C = Measure.D((float)0);
          OwnerBattle.Overlay.C(OverlayManager.OverlayKind.NO);
          OwnerBattle.GUI.K = false;
          HideBattleHud();
        }
        if (((BattleGui)OwnerBattle.GUI.C).F.daq())
        {
          // If an aj entry is still available, this shows the last text and moves on to Finish.
          // Otherwise, unless the game is over, Step jumps to Idle. That path skips Finish, so the
          // HUD, the stashed entries and HasBattleIntro are left as they are.
          if (HasPendingItem(EMarketplaceItem.aj))
          {
            StoryNarrator.Skippable = false;
            StoryNarrator.C = ETutorialNarrator.C;
            StoryNarrator.ShowText(Texts.C(ResourceText.ReadString(30000)));
            OwnerBattle.Overlay.C(OverlayManager.OverlayKind.lp);
            OwnerBattle.Overlay.E = false;
            OwnerBattle.EnterPauseState();
            Input.F = false;
            StoryNarrator.BeginDefaultWait();

            Step += 1;
          }
          else
          {
            if (!OwnerBattle.IsInGameOverState() )
            {
              OwnerBattle.GUI.C.F = false;
              Step = (int)TutorialStep.Idle;

            }
            
          }
        }

        break;

      // Also clears the GUI tutorial mode and the axn input flag before the same teardown used by
      // the other Finish steps.
      case TutorialStep.Finish :

        OwnerBattle.GUI.C.TutorialMode = false;
        Input.C.axn = false;
        ShowBattleHud();
        RestoreStashedItems();
        OwnerBattle.GameplayMusic.C = false;
        OwnerBattle.ExitPauseState();
        OwnerBattle.Overlay.D();

        OwnerBattle.SelectingEnabled = false;
        Input.F = false;
        Input.D = false;
        Input.C = false;
        Input.E = false;
        OwnerBattle.GUI.C = false;
        OwnerBattle.HasBattleIntro = true;
        OwnerBattle.GUI.K = false;
        Input.C.axm = false;
        Step += 1;
        break;

      case TutorialStep.Idle :
        break;
    }
  }

  /// <summary>
  /// Step sequence for map 1. It presents the rp item, frames the camera between two objects, waits
  /// for the QB statistic, and closes with two narration steps.
  /// </summary>
  public void RunBattleStep(Measure dt)
  {
    AdvanceTimers(dt);
    if (OwnerBattle.StoryManager.Visible || !OwnerBattle.StoryManager.D.D())
    {
      return;
    }
    switch ((BattleStep)Step)
    {

      case BattleStep.Begin :

        OwnerBattle.SelectingEnabled = false;
        Input.F = false;
        Input.D = false;
        OwnerBattle.GUI.K = false;
        Input.C.axm = false;
        StoryNarrator.BeginWait(Measure.D(ConstLookup.csv(28168)));
        Step                                += 1;
        break;

      case BattleStep.Introduce :

        StoryNarrator.Skippable              = false;
        StoryNarrator.C                      = ETutorialNarrator.C;

        StoryNarrator.ShowText(Texts.C(ResourceText.ReadString(30019)));
        OwnerBattle.Overlay.C(OverlayManager.OverlayKind.C);
        OwnerBattle.EnterPauseState();

        StoryNarrator.BeginDefaultWait();

        Step                                += 1;
        break;

      case BattleStep.Explain :

        StoryNarrator.Skippable              = false;
        StoryNarrator.C                      = ETutorialNarrator.C;

        StoryNarrator.ShowText(Texts.C(ResourceText.ReadString(30052)));
        OwnerBattle.Overlay.C(OverlayManager.OverlayKind.C);

        StoryNarrator.BeginDefaultWait();

        Step                                 += 1;
        break;

      case BattleStep.Describe :

        StoryNarrator.Skippable              = false;
        StoryNarrator.CustomPos              = PanelPosition.D(Global.Consts.Tutorial.Position.Left);
        StoryNarrator.C                      = ETutorialNarrator.C;

        StoryNarrator.ShowText(Texts.C(ResourceText.ReadString(30085)));
        OwnerBattle.Overlay.C(OverlayManager.OverlayKind.C);

        StoryNarrator.BeginDefaultWait();

        Step                                 += 1;
        break;

      // Requires at least one ELevelObj.G object and one ELevelObj.C object. The camera target is
      // built from both objects' N positions and 0.5, then raised by half the first object's
      // height.
      case BattleStep.FocusCamera :

        StoryNarrator.Skippable              = false;
        OwnerBattle.Overlay.D();

        LevelObject hero = LevelWorld.LevelObjs.C(ELevelObj.G).First.Value;
        LevelObject heal = LevelWorld.LevelObjs.C(ELevelObj.C).First.Value;

        OwnerBattle.CameraSoul.F = false;

        PanelPosition c      = PanelPosition.D(Position3.U(Position3.K(Position3.U(((WorldObject)hero).N, ((WorldObject)heal).N), Measure.D((float)0.5)), new Position3(Measure.D((float)0), Measure.D(hero.Height, Measure.D((float)0.5)), Measure.D((float)0))));
        Position3 focus      = OwnerBattle.CameraSoul.E(PanelPosition.C(c));
        Measure  ang         = Measure.D(focus.G(), Measure.D((float)0.1));
        OwnerBattle.CameraSoul.F(PanelPosition.C(c), ang);

        Step                                 += 1;
        break;

      case BattleStep.ShowItem :

        OwnerBattle.GUI.I                    = false;
        HideMarketItem(EMarketplaceItem.rp);
        Market.D(EMarketplaceItem.rp);

        Step                            += 1;
        break;

      case BattleStep.DragItem :

        if (Market.C != EMarketplaceItem.None)
          Market.C(dt, EMarketplaceItem.rp);
        else
        {
          Market.TargetDragPos =
            new PanelPosition(
              Measure.C(Measure.D((float)0), Stage.FixX),
              Measure.C(Global.Consts.Tutorial.MaxWarriorDragDistY, Stage.FixY)
            );
          Step += 1;
        }

        break;

      case BattleStep.ShowPaladins :



        OwnerBattle.EnterPauseState();
        ContextHelp.C(
          new PanelPosition(Measure.C(Measure.D((float)0), Stage.FixNoStretch), Measure.C(Measure.D((float)0), Stage.FixNoStretch)),
          Texts.C(ResourceText.ReadString(30118))
        );
        OwnerBattle.Overlay.C(OverlayManager.OverlayKind.D);
        StoryNarrator.C = false;

        StoryNarrator.PurchasePaladins       = false;
        StoryNarrator.Skippable              = false;
        Input.F                              = false;
        Input.C                              = true;
        Input.E                              = true;
        Step                                += 1;
        break;

      // Polls QB instead of EB. Once QB is above zero it also turns the camera back to the first
      // ELevelObj.C object before the lookup-length wait.
      case BattleStep.WaitForBattle :

        if (OwnerBattle.BattleStatistics.QB > 0)
        {
          ContextHelp.D();
          Hand.C = Measure.D((float)0);
          StoryNarrator.PurchasePaladins      = true;
          StoryNarrator.Skippable             = true;
          Input.F                             = true;
          OwnerBattle.ExitPauseState();
          OwnerBattle.Overlay.D();

          LevelObject tower        = LevelWorld.LevelObjs.C(ELevelObj.C).First.Value;
          PanelPosition target     = PanelPosition.D(Position3.U(((WorldObject)tower).N, new Position3(Measure.D((float)0), Measure.D(tower.Height, Measure.D((float)0.5)), Measure.D((float)0))));
          Measure targetAng        = Measure.D(OwnerBattle.CameraSoul.E(PanelPosition.C(target)).G(), Measure.D((float)0.1));
          OwnerBattle.CameraSoul.F(PanelPosition.C(target), targetAng);
          StoryNarrator.BeginWait(Measure.D(ConstLookup.csv(28376)));
          Step                               += 1;
        }
        break;

      // Reset and ResetAgain repeat the same pause and HUD setup, each showing a different text,
      // so two narration pages play in turn.
      case BattleStep.Reset :



        OwnerBattle.EnterPauseState();
        HideBattleHud();
        OwnerBattle.CameraSoul.F             = false;
        StoryNarrator.Skippable              = false;
        StoryNarrator.C                      = true;

        StoryNarrator.ShowText(Texts.C(ResourceText.ReadString(30145)));
        OwnerBattle.Overlay.C(OverlayManager.OverlayKind.C);
        StoryNarrator.BeginDefaultWait();

        Step                                += 1;
        break;

      case BattleStep.ResetAgain :



        OwnerBattle.EnterPauseState();
        HideBattleHud();
        OwnerBattle.CameraSoul.F             = false;
        StoryNarrator.Skippable              = false;
        StoryNarrator.C                      = true;

        StoryNarrator.ShowText(Texts.C(ResourceText.ReadString(30174)));
        OwnerBattle.Overlay.C(OverlayManager.OverlayKind.C);
        StoryNarrator.BeginDefaultWait();

        Step                                 += 1;
        break;

      // Same teardown as the map 0 Finish step, ending the sequence at Idle.
      case BattleStep.Finish :

        ShowBattleHud();
        RestoreStashedItems();
        OwnerBattle.GameplayMusic.C          = false;
        OwnerBattle.ExitPauseState();
        OwnerBattle.Overlay.D();

        OwnerBattle.SelectingEnabled         = false;
        Input.F                              = false;
        Input.D                              = false;
        Input.C                              = false;
        Input.E                              = false;
        OwnerBattle.GUI.C                    = false;
        OwnerBattle.HasBattleIntro           = true;
        OwnerBattle.GUI.K                    = false;
        Input.C.axm                          = false;
        Step                                += 1;
        break;

      case BattleStep.Idle :
        break;
    }
  }

  /// <summary>
  /// True if any market entry of the given type is still marked available; an empty market gives
  /// false.
  /// </summary>
  protected bool HasPendingItem(EMarketplaceItem item)
  {
    foreach ( MarketItem marketplaceEvent in ((Marketplace)Market).C )
    {
      if (marketplaceEvent.C == item && marketplaceEvent.D)
        return true;
    }
    return false;
  }

  /// <summary>
  /// Shows and hides always switch the same two GUI flags together, so the HUD never ends up half
  /// shown through these methods.
  /// </summary>
  public void ShowBattleHud()
  {
    OwnerBattle.GUI.J = true;
    OwnerBattle.GUI.I = true;
  }
  public void HideBattleHud()
  {
    OwnerBattle.GUI.J = false;
    OwnerBattle.GUI.I = false;
  }

  /// <summary>
  /// Finds the first aab object and then the aai object for the current Side at that object's
  /// screen position. The level must contain an aab object.
  /// </summary>
  public LevelObject GetSideLevelObject()
  {
    ELevelObj coreType = (Side == ESide.BD) ? ELevelObj.aab : ELevelObj.aab;
    LevelObject core = LevelWorld.LevelObjs.C(coreType).First.Value;
    LevelObject orbital = LevelWorld.LevelObjs.C(PanelPosition.D(((WorldObject)core).N), ELevelObj.aai, Side);
    return orbital;
  }

  /// <summary>
  /// Runs the hand demonstration over two timers. While the market's C is non-null, both timers are
  /// reset and the hand is hidden. Otherwise the branch order picks one of four phases:
  /// ReleaseTimer advances over PickDuration at rest; ReleaseTimer decreases over ReleaseDuration
  /// at the drag target; PressTimer advances and moves the hand; or PressTimer restarts.
  /// </summary>
  public void UpdateHandPosition(Measure dt)
  {
    if (((Marketplace)Market).C != null)
    {
      PressTimer.C = AnimationTimer.MIN;
      ReleaseTimer.C = AnimationTimer.MIN;
      Hand.C = Measure.D(0f);
      return;
    }
    if (PressTimer.IsAtMin() && !ReleaseTimer.D())
    {
      ReleaseTimer.E(dt, Global.Consts.Tutorial.Demo.PickDuration);
      HandPosition = HandRestPosition;

      // Compares the release timer with 0.5 to switch between the floating and touching images
      // partway through the phase.
      if (Measure.H(ReleaseTimer.C, Measure.D(0.5f)))
      {
        SetHandImage(false);
      }
      else
      {
        SetHandImage(true);
      }
    }
    else if (PressTimer.D() && !ReleaseTimer.IsAtMin())
    {
      ReleaseTimer.Decrement(dt, Global.Consts.Tutorial.Demo.ReleaseDuration);
      HandPosition = Market.TargetDragPos;
      bool touching = Measure.H(ReleaseTimer.C, Measure.D(0.5f));
      SetHandImage(touching);
    }
    else if (!PressTimer.D())
    {
      PressTimer.E(dt, Global.Consts.Tutorial.Demo.NormalDuration);
      // Places the hand between the rest point and TargetDragPos according to PressTimer's
      // progress toward 1.
      HandPosition = PanelPosition.C(HandRestPosition, Market.TargetDragPos, MathUtil.E(PressTimer.C, Measure.D((float)1)));
      SetHandImage(false);
    }
    else
    {
      // Restarting PressTimer at MIN brings the branches back to the first phase on the next call,
      // so the demonstration loops.
      PressTimer.C = AnimationTimer.MIN;
      SetHandImage(true);
    }
  }

  /// <summary>
  /// Must run before the hand or arrows are used. It creates the hand at topZ and each arrow at
  /// bottomZ, and hides every available market entry so that only the steps reveal items. It sets
  /// GUI K false at the start and true at the end.
  /// </summary>
  public void InitializeSprites(World2 world, int topZ, int bottomZ)
  {
    OwnerBattle.GUI.C = false;
    HandSprite = world.Sprites.C();
    HandSprite.N = Elements.m_texHandFloating;
    HandSprite.O();
    HandSprite.E = topZ;
    HandSprite.C = Measure.D((float)1);

    TouchPosition = new PanelPosition(
      Measure.C(Measure.D(HandSprite.H, Measure.D((float)0.5)), Stage.FixX),
      Measure.F(Measure.D(HandSprite.I, Measure.D((float)0.25)), Measure.C(Measure.D((float)1.25), Stage.FixY)));
    StashAvailableItems();
    // The new length comes from a lookup constant, while ArrowPosArray keeps its constructor
    // length. AnimateArrows relies on the anchor array being at least this long.
    ArrowSpriteArray = new ArrowSprite[ConstLookup.C(28560)];
    for ( int i = 0; i < ArrowSpriteArray.Length; i += 1 )
    {
      ArrowSpriteArray[i]           = world.Sprites.C();
      ArrowSpriteArray[i].N         = Elements.m_texOrderArrow;
      ArrowSpriteArray[i].O();
      ArrowSpriteArray[i].E         = bottomZ;
      ArrowSpriteArray[i].C         = Measure.D((float)1);
    }

    OwnerBattle.GUI.K = true;
  }

  /// <summary>
  /// Applies the snapshot and then clears it. SavedState must be non-null; UpdateTutorial checks
  /// this before calling.
  /// </summary>
  public void RestoreState()
  {
    // Visibility is stored as a bool and written back as C values of 1 or 0.
    HandSprite.C = Measure.D(!SavedState.HandFloating ? 0f : 1f);
    ArrowSpriteArray[0].C = Measure.D(!SavedState.ArrowFloating ? 0f : 1f);
    ContextHelp.Visible = SavedState.PopupVisible;
    // The narrator is only reset if it was visible when the state was saved.
    if (SavedState.NarratorVisible)
    {
      StoryNarrator.Reset();
    }
    if (SavedState.OverlayActive && SavedState.OverlayKind != OverlayManager.OverlayKind.NO)
    {
      OwnerBattle.Overlay.C(SavedState.OverlayKind);
    }
    else
    {
      OwnerBattle.Overlay.D();
    }
    // A battle that was already paused at save time stays paused here, because only a false stored
    // value unpauses it.
    if (!SavedState.ShowGameplayUi)
    {
      OwnerBattle.ExitPauseState();
    }
    Stylus.Enabled = SavedState.StylusEnabled;
    // Re-enables the camera flag that SaveState turned off.
    OwnerBattle.CameraSoul.O = true;
    SavedState = null;
  }

  /// <summary>
  /// Captures the snapshot and then hides the hand, arrow 0, narrator and popup, applies overlay C,
  /// pauses, and locks skipping and the camera flag. Calling it twice without RestoreState
  /// overwrites the snapshot with this already-hidden state.
  /// </summary>
  public void SaveState()
  {
    // Arguments match the IntroSnapshot constructor by position. The overlay's C value fills both
    // the active flag and the kind.
    SavedState =
      new IntroSnapshot(
        Measure.D(HandSprite.C, Measure.D(ConstLookup.C(28608))),
        Measure.D(ArrowSpriteArray[0].C, Measure.D(ConstLookup.C(28616))),
        StoryNarrator.Visible,
        ContextHelp.Visible,
        ConstLookup.C(28620) != 0,
        OwnerBattle.Overlay.C,
        OwnerBattle.Overlay.C,
        OwnerBattle.IsInPausedState(),
        Stylus.Enabled
      );
    HandSprite.C = Measure.D(0f);
    ArrowSpriteArray[0].C = Measure.D(0f);
    StoryNarrator.Hide();
    OwnerBattle.Overlay.C(OverlayManager.OverlayKind.C);
    OwnerBattle.EnterPauseState();
    ContextHelp.Visible = false;
    StoryNarrator.Skippable = false;
    OwnerBattle.CameraSoul.O = false;
  }

  /// <summary>
  /// Per-frame entry point. The popup always updates. Everything else runs only while the GUI's
  /// F.daq() check passes and the game is not over. A pending snapshot is restored before any step
  /// runs.
  /// </summary>
  public void UpdateTutorial(Measure dt)
  {
    ContextHelp.Update(dt);
    if (((BattleGui)OwnerBattle.GUI.C).F.daq() && !OwnerBattle.IsInGameOverState() && ((BattleGui)OwnerBattle.GUI.C).F.daq())
    {
      if (SavedState != null)
      {
        RestoreState();
      }
      if (!((BattleGui)OwnerBattle.GUI.C).F)
      {
        // Map numbers other than 0, 1 and 2 match no case, so only the arrows animate for them.
        switch (OwnerBattle.Game.SharedState.MapNumber)
        {
          case 0:
            RunOpeningStep(dt);
            break;
          case 1:
            RunBattleStep(dt);
            break;
          case 2:
            RunTutorialStep(dt);
            break;
        }
        AnimateArrows(dt);
      }
    }
  }
}
