/// <summary>
/// Shows a caged-slave icon sprite with a health bar, both kept in place next to the owning
/// ModelGUI's screen position. Show creates the sprite the first time it is called, and Hide
/// destroys it again. SetTransparency and Update return at once while hidden, so the sprite is only
/// touched while it exists. Update has to run every frame while visible to keep the icon and bar
/// following the model.
/// </summary>
public class LevelObjSlave {
  protected ModelGUI m_modelGUI;
  protected bool m_bVisible;
  protected HealthBar m_healthBar;
  protected Sprite2D m_slaveIcon;

  public LevelObjSlave(ModelGUI modelGUI) {
    this.m_modelGUI = modelGUI;
    this.m_healthBar = new HealthBar(this.m_modelGUI);
    // The floor is scaled by Stage.FixNoStretch, like every on-screen offset in this class.
    this.m_healthBar.MinimumPixels = Global.Consts.UI.HealthBar.MinimumPixelsIfAlive * Stage.FixNoStretch;
    this.m_healthBar.FrontAlpha = Global.Consts.UI.SlaveInCage.Bar.FrontAlpha;
    this.m_healthBar.BackAlpha = Global.Consts.UI.SlaveInCage.Bar.BackAlpha;
  }

  public FixedPoint Health {
    get {
      return this.m_healthBar.Progress;
    }
    set {
      this.m_healthBar.Progress = value;
    }
  }

  public bool IsVisible() {
    return this.m_bVisible;
  }

  public void Show() {
    if (!this.IsVisible()) {
      this.m_slaveIcon = this.m_modelGUI.World.Sprites.Create();
      this.m_slaveIcon.Depth = 3;
      this.m_healthBar.Show();
      this.m_bVisible = true;
    }

    // This also runs when the icon was already visible, so a repeated Show re-applies the battle's
    // current texture and size.
    this.m_slaveIcon.Texture = this.m_modelGUI.Battle.m_texSlaveInCage;
    this.m_slaveIcon.ResizeToTextureFixNoStretch();
  }

  public void Hide() {
    if (!this.IsVisible())
      return;

    this.m_modelGUI.World.Sprites.Destroy(this.m_slaveIcon);
    this.m_slaveIcon = null;
    this.m_healthBar.Hide();

    this.m_bVisible = false;
  }

  public void SetTransparency(FixedPoint fAlpha) {
    if (!this.IsVisible())
      return;

    // Each base alpha is scaled by fAlpha, so 0.5 halves them all. Until this is first called, the
    // bar keeps the unscaled alphas set in the constructor.
    this.m_slaveIcon.Alpha = Global.Consts.UI.SlaveInCage.Icon.Alpha * fAlpha;
    this.m_healthBar.FrontAlpha = Global.Consts.UI.SlaveInCage.Bar.FrontAlpha * fAlpha;
    this.m_healthBar.BackAlpha = Global.Consts.UI.SlaveInCage.Bar.BackAlpha * fAlpha;
  }

  public void Update(FixedPoint fDeltaTime) {
    if (!this.IsVisible())
      return;

    // The icon's left edge lines up with the left end of the model's bar: its centre x is
    // ScreenPos.x - TotalBarWidth/2 + Width/2.
    this.m_slaveIcon.CenterPos = (FixedVector2)this.m_modelGUI.ScreenPos - new FixedVector2(this.m_modelGUI.TotalBarWidth * 0.5f - this.m_slaveIcon.Width / 2, Global.Consts.UI.SlaveInCage.Icon.ScreenOffsetY * Stage.FixNoStretch - this.m_slaveIcon.Height / 2);
    FixedVector2 centerPos = this.m_slaveIcon.CenterPos;
    // The bar keeps the icon's x, sits a scaled offset away from it in y, and is given the icon's
    // width.
    FixedVector3 screenPos = new FixedVector3(centerPos.x, this.m_slaveIcon.CenterPos.y - Global.Consts.UI.SlaveInCage.Bar.ScreenOffsetY * Stage.FixNoStretch, (FixedPoint)0);
    this.m_healthBar.UpdateOverride(fDeltaTime, screenPos, this.m_slaveIcon.Width);
  }
}
