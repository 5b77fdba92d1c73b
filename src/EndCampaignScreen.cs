/// <summary>
/// Plays the end-of-campaign sequence. C starts the victory music, shows a background, and hands a
/// rectangle to the SI loading manager. It also loads the text lines from SharedState.Texts. Each
/// frame, E calls AddNextLine, which adds one line, plus a shifted copy, whenever the last line's
/// C() is false. Once the text runs out, it builds a main-menu button. Clicking that button runs
/// PreInitScene, which restarts loading with a text and logo. When loading finishes after the flag
/// is set, OnLoadingFinished switches to the prefix-plus-side stage.
/// </summary>
public class EndCampaignScreen : Stage {
  public enum EElement : int {
    BACKGROUND = 0,
    TEXT_BACKGROUND = 1,
    TEXT_1 = 2,
    TEXT_2 = 3,
    TEXT_3 = 4,
    TEXT_4 = 5,
    MENU_BUTTON = 6,
    MENU_BUTTON_TEXT = 7,
  }

  public FastTexture m_texPureWhite;

  public FastTexture m_texLoading;

  public FastTexture m_texBattleTowersLogo;

  public FastTexture m_texBtnDone;

  public FastTexture m_texBackground;

  public UnityEngine.AudioClip m_sndMenuClick;

  public UnityEngine.AudioClip m_musicVictory;

  protected SI m_loadingManager;

  protected DC m_coroContext;

  protected A.UG m_tmanager;

  protected WB m_txtLoading;

  protected A.TB m_gobjBackground;

  private A.TB m_gobjLogo;

  protected A.ZD m_btnMainMenu;

  /// <summary>
  /// Main text lines added by AddNextLine, in order; its last entry decides when the next line may
  /// be added.
  /// </summary>
  protected readonly System.Collections.Generic.List<A.VE> m_vecLinesOrder;

  /// <summary>
  /// Shifted copy of each main line, one per entry in m_vecLinesOrder, whichever side is active.
  /// </summary>
  protected readonly System.Collections.Generic.List<A.VE> m_vecLinesChaos;

  /// <summary>
  /// Index of the next entry of m_arTextLines to add. It also indexes m_arfOffsetY, so that array
  /// needs an entry for every text line.
  /// </summary>
  protected int m_iCurrentLine;

  protected string[] m_arTextLines;

  /// <summary>
  /// Per-line vertical positions; AddNextLine applies the FixY correction when it uses them.
  /// </summary>
  protected readonly ZP[] m_arfOffsetY;

  protected CommonElements m_CommonElements;

  /// <summary>
  /// Assigned at the end of the button branch of AddNextLine. OnLoadingFinished changes stage only
  /// while this is true, so loading that finishes earlier does nothing.
  /// </summary>
  protected bool m_bFinishedScreen;

  public EndCampaignScreen() : base() {
    this.m_vecLinesOrder = new System.Collections.Generic.List<A.VE>();
    this.m_vecLinesChaos = new System.Collections.Generic.List<A.VE>();
    // Four slots are filled, matching the four text lines loaded in C.
    ZP[] offsets = new ZP[A.XQ.C(68942)];
    offsets[A.XQ.C(68946)] = ZP.D(A.XQ.csv(68950));
    offsets[A.XQ.C(68954)] = ZP.D(A.XQ.csv(68958));
    offsets[A.XQ.C(68962)] = ZP.D(A.XQ.csv(68966));
    offsets[A.XQ.C(68970)] = ZP.D(A.XQ.csv(68974));
    this.m_arfOffsetY = offsets;
  }

  public void InitMedia() {
    // Every texture gets its C call here before C or AddNextLine use any of them.
    this.m_texBackground.C(A.XQ.csv(68698));
    this.m_texBtnDone.C(A.XQ.csv(68702));
    this.m_texLoading.C(A.XQ.csv(68706));
    this.m_texPureWhite.C(A.XQ.csv(68710));
    this.m_texBattleTowersLogo.C(A.XQ.csv(68714));
  }

  public override void C(DC context) {
    base.C(context);
    this.InitMedia();

    // Looked up once; FindMaxOffsetXNeeded and AddNextLine both read this array.
    string[] textLines = new string[A.XQ.C(68718)];
    textLines[A.XQ.C(68722)] = this.SharedState.Texts.C(A.WQ.C(268981));
    textLines[A.XQ.C(68726)] = this.SharedState.Texts.C(A.WQ.C(269012));
    textLines[A.XQ.C(68730)] = this.SharedState.Texts.C(A.WQ.C(269043));
    textLines[A.XQ.C(68734)] = this.SharedState.Texts.C(A.WQ.C(269084));
    this.m_arTextLines = textLines;
    // Kept so AddNextLine and PreInitScene can create elements later, outside C.
    this.m_coroContext = context;
    this.m_CommonElements = MD.C<CommonElements>(A.WQ.C(268045), this.SharedState.Side);
    MD.C(this.m_CommonElements);

    this.Game.MusicPlayer.clip = this.m_musicVictory;
    this.Game.MusicPlayer.Play();

    // Not ticked yet; AddNextLine subscribes it to UpdateEvent only when it adds the main-menu
    // button.
    this.m_tmanager = new A.UG(this.Game.Stylus, this.Game.SoundPlayer);

    this.m_gobjBackground = context.Sprites.C();
    this.m_gobjBackground.N = this.m_texBackground;
    this.m_gobjBackground.U();
    this.m_gobjBackground.E = A.XQ.C(68738);

    // This rectangle is passed to the SI constructor below.
    A.MB background = context.Rectangles.C();
    background.T();
    background.C = ZP.D(A.XQ.csv(68742));
    background.E = A.XQ.C(68746);

    this.m_loadingManager = new SI(background);
    // Subscribing before the first start call lets every finished event reach OnLoadingFinished,
    // which ignores it until m_bFinishedScreen is true.
    this.m_loadingManager.C += new System.EventHandler(this.OnLoadingFinished);
    this.UpdateEvent += this.m_loadingManager.C;
    this.m_loadingManager.C(this.SharedState.Side, (SI.RI)A.XQ.C(68750));
  }

  /// <summary>
  /// Measures every line with FontMain, scales each width by FixX, adds the margin and keeps the
  /// widest. offsetX keeps its start value unless ZP.H holds for that width and the screen-width
  /// limit; then it is recomputed from both.
  /// </summary>
  protected ZP FindMaxOffsetXNeeded() {
    ZP maxWidth = ZP.D(A.XQ.C(68754));
    ZP margin = ZP.D(A.XQ.csv(68758));
    ZP width, height;
    System.Int32 iCurrentLine = A.XQ.C(68762);
    while (iCurrentLine < this.m_arTextLines.Length) {
      this.m_CommonElements.FontMain.C(out width, out height, this.m_arTextLines[iCurrentLine]);
      maxWidth = EQ.Max(maxWidth, ZP.C(ZP.C(width, Stage.FixX), margin));
      iCurrentLine += A.XQ.C(68766);
    }
    ZP offsetX = ZP.D(A.XQ.C(68770));
    ZP maxAllowed = ZP.D(Stage.ScreenWidth * A.XQ.csv(68774));
    if (ZP.H(maxWidth, maxAllowed)) {
      offsetX = ZP.D(maxAllowed, maxWidth);
    }
    return offsetX;
  }

  protected void AddNextLine() {
    // Runs every frame from E. A new line is added only when none exist yet or the latest main
    // line's C() returns false, so lines follow one another.
    if (this.m_vecLinesOrder.Count == 0 || !this.m_vecLinesOrder[this.m_vecLinesOrder.Count - A.XQ.C(68778)].C()) {
      if (this.m_iCurrentLine < this.m_arTextLines.Length) {
        // Recomputed for each line but depends only on the whole array, so every line gets the
        // same value.
        ZP maxOffsetX = this.FindMaxOffsetXNeeded();
        ZP lineSetting = ZP.D(A.XQ.csv(68782));
        // Side is compared as an integer; the result picks both the line-spacing constant and the
        // text colour.
        System.Boolean bIsChaos = (int)this.SharedState.Side == A.XQ.C(68786);
        ZP lineOffsetY = ZP.C(bIsChaos ? Global.Consts.Story.TextWindow.NextLineOffsetY.Chaos : Global.Consts.Story.TextWindow.NextLineOffsetY.Order, Stage.FixY);
        UnityEngine.Color color = bIsChaos ? Global.Consts.UI.FontColour.StoryChaosText : Global.Consts.UI.FontColour.StoryOrderText;
        A.VE line = new A.VE(this.World, this.m_CommonElements.FontMain, lineOffsetY, color, lineSetting, A.XQ.C(68790));
        System.String textLine = this.m_arTextLines[this.m_iCurrentLine];
        BQ pos = new BQ(ZP.D(Stage.ScreenWidth / A.XQ.C(68794)), ZP.C(this.m_arfOffsetY[this.m_iCurrentLine], Stage.FixY));
        // Lines past a fixed index get an extra starting delay. The copy below takes whatever
        // delay the main line ended with, so both start together.
        if (this.m_iCurrentLine > A.XQ.C(68798)) {
          line.InitialDelay = Global.Consts.UI.EndGame.NextFinalTextDelays;
        }
        line.C(textLine, pos, maxOffsetX);
        this.m_vecLinesOrder.Add(line);
        // Advanced before the copy is built; the copy reuses textLine and pos captured earlier.
        this.m_iCurrentLine += A.XQ.C(68802);
        UnityEngine.Color color2 = new UnityEngine.Color(A.XQ.csv(68806), A.XQ.csv(68810), A.XQ.csv(68814), A.XQ.csv(68818));
        A.VE shadowLine = new A.VE(this.World, this.m_CommonElements.FontMain, lineOffsetY, color2, lineSetting, A.XQ.C(68822));
        // The copy sits at pos moved by a fixed vector corrected by FixX and FixY, and uses its
        // own constant colour.
        BQ pos2 = BQ.L(pos, new BQ(ZP.C(ZP.D(A.XQ.C(68826)), Stage.FixX), ZP.C(ZP.D(A.XQ.C(68830)), Stage.FixY)));
        shadowLine.InitialDelay = line.InitialDelay;
        shadowLine.C(textLine, pos2, maxOffsetX);
        this.m_vecLinesChaos.Add(shadowLine);
      } else if (!this.m_bFinishedScreen) {
        DC coroContext = this.m_coroContext;
        FastTexture on = this.m_texBtnDone;
        FastTexture[] onDownMove = new FastTexture[A.XQ.C(68834)];
        onDownMove[A.XQ.C(68838)] = this.m_CommonElements.m_texBtnEmpty[A.XQ.C(68842)];
        A.I mainMenuButton = new A.I(coroContext, on, onDownMove, this.m_CommonElements.FontMain, this.SharedState.Side);
        mainMenuButton.N = this.SharedState.Texts.C(A.WQ.C(8113));
        mainMenuButton.N = ZP.D(A.XQ.csv(68846));
        mainMenuButton.E = A.XQ.C(68850);
        mainMenuButton.D = new BQ(ZP.D(Stage.ScreenWidth / A.XQ.C(68854)), ZP.C(ZP.D(A.XQ.csv(68858)), Stage.FixY));
        this.m_btnMainMenu = A.AE.C(mainMenuButton);
        // Several stable states get their D shifted by a FixY-corrected constant, and two get
        // their E set.
        A.BE buttonState = this.m_btnMainMenu.C((A.ZD.EStableState)A.XQ.C(68862));
        buttonState.D = ZP.E(buttonState.D, ZP.C(ZP.D(A.XQ.csv(68866)), Stage.FixY));
        A.BE buttonState2 = this.m_btnMainMenu.C((A.ZD.EStableState)A.XQ.C(68870));
        buttonState2.D = ZP.E(buttonState2.D, ZP.C(ZP.D(A.XQ.csv(68874)), Stage.FixY));
        this.m_btnMainMenu.C((A.ZD.EStableState)A.XQ.C(68878)).E = ZP.D(A.XQ.csv(68882));
        A.BE buttonState3 = this.m_btnMainMenu.C((A.ZD.EStableState)A.XQ.C(68886));
        buttonState3.D = ZP.E(buttonState3.D, ZP.C(ZP.D(A.XQ.csv(68890)), Stage.FixY));
        this.m_btnMainMenu.C((A.ZD.EStableState)A.XQ.C(68894)).E = ZP.D(A.XQ.csv(68898));
        this.m_btnMainMenu.C = (A.ZD.XD)A.XQ.C(68902);
        this.m_btnMainMenu.C = Global.Consts.UI.EndGame.DelayBeforeFinalMainMenuButton;
        this.m_btnMainMenu.C.C = QM.MIN;
        this.m_btnMainMenu.D();
        this.m_btnMainMenu.C += new System.EventHandler(this.OnMainMenuClicked);
        this.m_btnMainMenu.ClickSound = this.m_sndMenuClick;
        // Only now is tmanager hooked into UpdateEvent, so the button is handled from here on.
        this.m_tmanager.C(this.m_btnMainMenu);
        this.UpdateEvent += this.m_tmanager.C;
        this.m_bFinishedScreen = A.XQ.C(68906) != 0;
      }
    }
  }

  /// <summary>
  /// E passes the frame time here, and each main line and each copy receives it through D.
  /// </summary>
  protected void AdjustOffsetY(ZP offsetY) {
    foreach (A.VE line in this.m_vecLinesOrder) {
      line.D(offsetY);
    }
    foreach (A.VE line2 in this.m_vecLinesChaos) {
      line2.D(offsetY);
    }
  }

  /// <summary>
  /// Creates the loading text and logo, which E keeps in step with m_loadingManager.D.C, then
  /// starts the loading manager again with the side.
  /// </summary>
  protected void PreInitScene() {
    this.m_loadingManager.C(this.World, this.m_texLoading, A.XQ.C(68910) != 0, A.XQ.C(68914) != 0, A.XQ.C(68918));
    this.m_txtLoading = Global.Helper.CreateLoadingText(this.m_coroContext, this.SharedState.Texts, this.m_CommonElements.FontSmall, this.SharedState.Side, ZP.D(A.XQ.csv(68922)), A.XQ.C(68926));
    this.m_gobjLogo = Global.Helper.CreateLoadingLogo(this.m_coroContext, this.m_texBattleTowersLogo, ZP.D(A.XQ.csv(68930)), A.XQ.C(68934));
    this.m_loadingManager.C(this.SharedState.Side, (SI.RI)A.XQ.C(68938));
  }

  protected void OnMainMenuClicked(object sender, System.EventArgs e) {
    this.PreInitScene();
  }

  /// <summary>
  /// Reached whenever the loading manager raises C. It uses the same prefix-plus-side stage name as
  /// ChooseSide.SelectSide.
  /// </summary>
  protected void OnLoadingFinished(object sender, System.EventArgs e) {
    if (this.m_bFinishedScreen) {
      this.SharedState.NextStageName = A.WQ.C(268727) + this.SharedState.Side;
      this.Game.H();
      this.Game.C(A.WQ.C(268727) + this.SharedState.Side);
    }
  }

  public override void E(DC context, ZP time) {
    base.E(context, time);
    // Both stay null until PreInitScene runs, so before the click only the line updates below
    // happen.
    if (this.m_txtLoading != null) {
      this.m_txtLoading.C = this.m_loadingManager.D.C;
    }
    if (this.m_gobjLogo != null) {
      this.m_gobjLogo.C = this.m_loadingManager.D.C;
    }
    // Lines are added before the time update, so a line added this frame also receives this
    // frame's time.
    this.AddNextLine();
    this.AdjustOffsetY(time);
  }
}
