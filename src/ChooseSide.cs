/// <summary>
/// Builds the side-selection screen. C lays out a background, a title box, an Order and a Chaos
/// text box and two pin sprites. It wraps the two text boxes and the two pins as clickable elements
/// with a shared click sound and registers each with tmanager, which UpdateEvent ticks on every
/// stage update. Clicking the Order or Chaos box calls SelectSide, which stores the side in the
/// shared state and switches to a stage named by a fixed prefix followed by that side. The
/// CommonElements loaded for the side already stored supply the main font for every text box.
/// </summary>
public class ChooseSide : Stage {

  public UnityEngine.Texture2D Background;
  public UnityEngine.Texture2D ChooseYourSideBox;
  public UnityEngine.Texture2D ChooseOrder;
  public UnityEngine.Texture2D ChooseChaos;
  public UnityEngine.Texture2D PinOrder;
  public UnityEngine.Texture2D PinChaos;

  private A.UG tmanager;

  public ChooseSide() : base() {
  }

  public override void C(DC context) {
    // Base initialisation runs before any sprite is requested from context.
    base.C(context);

    // Shared elements are picked by the side already held in shared state, so the font follows
    // whatever side was stored before the player chooses here.
    CommonElements shared = MD.C<CommonElements>(A.WQ.C(268045), this.Game.SharedState.Side);
    MD.C(shared);

    UnityEngine.AudioClip buttonClick = new UnityEngine.AudioClip();

    A.TB background = context.Sprites.C();
    background.N = new FastTexture(Background, A.XQ.csv(68570));
    background.T();
    background.E = A.XQ.C(68574);

    A.UB textChooseYourSide = new A.UB(context, new FastTexture(ChooseYourSideBox, A.XQ.csv(68578)), shared.FontMain);
    textChooseYourSide.N = A.WQ.C(268948);
    textChooseYourSide.H = ZP.D(A.XQ.C(68582));
    textChooseYourSide.I = ZP.D(A.XQ.C(68586));
    textChooseYourSide.E = A.XQ.C(68590);
    // X comes from the screen width and Y from a constant corrected by FixY; unlike the Order and
    // Chaos boxes, X gets no FixX correction.
    textChooseYourSide.D = new BQ(ZP.D(Stage.ScreenWidth / A.XQ.C(68594)), ZP.C(ZP.D(A.XQ.C(68598)), Stage.FixY));

    A.UB textOrder = new A.UB(context, new FastTexture(ChooseOrder, A.XQ.csv(68602)), shared.FontMain);
    textOrder.N = this.Game.SharedState.Texts.C(A.WQ.C(7732));
    textOrder.H = ZP.C(ZP.D(A.XQ.C(68606)), Stage.FixX);
    textOrder.E = A.XQ.C(68610);
    textOrder.D = new BQ(ZP.C(ZP.D(A.XQ.C(68614)), Stage.FixX), ZP.C(ZP.D(A.XQ.C(68618)), Stage.FixY));

    A.UB textChaos = new A.UB(context, new FastTexture(ChooseChaos, A.XQ.csv(68622)), shared.FontMain);
    textChaos.N = this.Game.SharedState.Texts.C(A.WQ.C(7721));
    textChaos.H = ZP.C(ZP.D(A.XQ.C(68626)), Stage.FixX);
    textChaos.E = A.XQ.C(68630);
    textChaos.D = new BQ(ZP.C(ZP.D(A.XQ.C(68634)), Stage.FixX), ZP.C(ZP.D(A.XQ.C(68638)), Stage.FixY));

    // Both pins come from the world's sprite pool rather than context.Sprites, unlike the
    // background and text boxes.
    A.TB pinOrder = this.Game.World.Sprites.C();
    pinOrder.N = new FastTexture(PinOrder, A.XQ.csv(68642));
    pinOrder.H = ZP.D(A.XQ.C(68646));
    pinOrder.I = ZP.D(A.XQ.C(68650));
    pinOrder.D = new BQ(ZP.C(ZP.D(A.XQ.C(68654)), Stage.FixX), ZP.C(ZP.D(A.XQ.C(68658)), Stage.FixY));
    pinOrder.E = A.XQ.C(68662);

    A.TB pinChaos = this.Game.World.Sprites.C();
    pinChaos.N = new FastTexture(PinChaos, A.XQ.csv(68666));
    pinChaos.H = ZP.D(A.XQ.C(68670));
    pinChaos.I = ZP.D(A.XQ.C(68674));
    pinChaos.D = new BQ(ZP.C(ZP.D(A.XQ.C(68678)), Stage.FixX), ZP.C(ZP.D(A.XQ.C(68682)), Stage.FixY));
    pinChaos.E = A.XQ.C(68686);

    // Every button below is registered with this one tmanager, and UpdateEvent ticks tmanager
    // itself.
    this.tmanager = new A.UG(this.Game.Stylus, this.Game.SoundPlayer);
    // When tmanager raises C, the handler calls back into tmanager.C() with no arguments.
    this.tmanager.C += new System.EventHandler(this.tmanager_currentButtonPressedChanged);

    this.UpdateEvent += this.tmanager.C;

    // Each element is wrapped by A.AE.C, given the same click sound and its own handler, then
    // added to tmanager.
    A.ZD buttonOrder = A.AE.C(textOrder);
    buttonOrder.ClickSound = buttonClick;
    buttonOrder.C += new System.EventHandler(this.OnOrderClicked);
    this.tmanager.C(buttonOrder);

    A.ZD buttonChaos = A.AE.C(textChaos);
    buttonChaos.ClickSound = buttonClick;
    buttonChaos.C += new System.EventHandler(this.OnChaosClicked);
    this.tmanager.C(buttonChaos);

    A.ZD buttonPinOrder = A.AE.C(pinOrder);
    buttonPinOrder.ClickSound = buttonClick;
    buttonPinOrder.C += new System.EventHandler(this.OnPinOrderClicked);
    this.tmanager.C(buttonPinOrder);

    A.ZD buttonPinChaos = A.AE.C(pinChaos);
    buttonPinChaos.ClickSound = buttonClick;
    buttonPinChaos.C += new System.EventHandler(this.OnPinChaosClicked);
    this.tmanager.C(buttonPinChaos);
  }

  private void tmanager_currentButtonPressedChanged(object sender, System.EventArgs e) {
    this.tmanager.C();
  }

  /// <summary>
  /// Side is stored before the stage name is built. Concatenating the enum appends its member name
  /// to the prefix. Game.H() runs before Game.C switches to that name.
  /// </summary>
  private void SelectSide(ESide side) {
    this.SharedState.Side = side;
    this.SharedState.NextStageName = A.WQ.C(268727) + side;
    this.Game.H();
    this.Game.C(A.WQ.C(268727) + side);
  }

  private void OnOrderClicked(object sender, System.EventArgs e) {
    // The cast constant picks which ESide this button stores; the Chaos handler uses a different
    // constant.
    SelectSide((ESide)A.XQ.C(68690));
  }

  private void OnChaosClicked(object sender, System.EventArgs e) {
    SelectSide((ESide)A.XQ.C(68694));
  }

  private void OnPinOrderClicked(object sender, System.EventArgs e) {
  }

  private void OnPinChaosClicked(object sender, System.EventArgs e) {
  }

  /// <summary>
  /// Five consecutive indices, 0 to 4, naming the screen's text slots.
  /// </summary>
  public enum EText : int {
    TITLE = 0,
    CHOOSE_YOUR_SIDE = 1,
    ORDER = 2,
    CHAOS = 3,
    FOOTER = 4,
  }

}
