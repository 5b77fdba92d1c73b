/// <summary>
/// Draws an enchantment icon and progress bar for a level object's GUI, creating the sprite on the
/// first Show and destroying it on Hide. Show picks the icon texture by the soul's current
/// enchantment. Update feeds the bar from the soul's enchantment phase, then raises the shared
/// ModelGUI.ScreenPos by the icon height plus spacing, so elements placed later in the same frame
/// stack above the icon.
/// </summary>
public class LevelObjEnchantment {
  private readonly ModelGUI m_modelGUI;
  private bool m_bCreated;
  private readonly ProgressBar m_progressBar;
  private Sprite2D m_upgradeIcon;

  public LevelObjEnchantment(ModelGUI modelGUI) {
    this.m_modelGUI = modelGUI;
    this.m_progressBar = new ProgressBar(this.m_modelGUI);
    this.m_progressBar.FrontAlpha = Global.Consts.UI.Enchantment.Bar.FrontAlpha;
    this.m_progressBar.BackAlpha = Global.Consts.UI.Enchantment.Bar.BackAlpha;
  }

  public bool IsVisible() {
    return this.m_bCreated && this.m_modelGUI.IsVisible();
  }

  protected LevelObjSoul GetLevelObjSoul() {
    return ((LevelObjModel)this.m_modelGUI.Model).Soul;
  }

  public void Show() {
    // Only the first Show after construction or Hide allocates the sprite; later calls just
    // refresh the texture when the enchantment has changed.
    if (!this.m_bCreated) {
      this.m_upgradeIcon = this.m_modelGUI.World.Sprites.Create();
      this.m_upgradeIcon.Depth = 3;
      this.m_progressBar.Show();
      this.m_bCreated = true;
    }

    LevelObjSoul levelObjSoul = this.GetLevelObjSoul();
    this.m_upgradeIcon.Texture = this.m_modelGUI.Battle.m_texAllEnchantments[(int)levelObjSoul.Enchantment];
    this.m_upgradeIcon.ResizeToTextureFixNoStretch();

    this.Update(0);
  }

  public void Hide() {
    if (!this.m_bCreated)
      return;

    this.m_modelGUI.World.Sprites.Destroy(this.m_upgradeIcon);
    this.m_upgradeIcon = null;
    this.m_progressBar.Hide();

    this.m_bCreated = false;
  }

  public void SetTransparency(FixedPoint fAlpha) {
    if (!this.m_bCreated)
      return;

    // A hidden owning GUI forces full transparency, whatever alpha is passed in.
    if (!this.IsVisible())
      fAlpha = 0;

    this.m_upgradeIcon.Alpha = Global.Consts.UI.Enchantment.Icon.Alpha * fAlpha;
    this.m_progressBar.FrontAlpha = Global.Consts.UI.Enchantment.Bar.FrontAlpha * fAlpha;
    this.m_progressBar.BackAlpha = Global.Consts.UI.Enchantment.Bar.BackAlpha * fAlpha;
  }

  public void Update(FixedPoint fDeltaTime) {
    this.m_progressBar.Update(fDeltaTime);

    if (!this.IsVisible())
      return;

    LevelObjSoul levelObjSoul = this.GetLevelObjSoul();
    this.m_progressBar.Progress = levelObjSoul.EnchantmentPhase.Value;
    // Left-aligns the icon with the bar: with TotalBarWidth 100 and icon width 20, centre x is
    // ScreenPos.x - 40, so the left edge sits at ScreenPos.x - 50.
    this.m_upgradeIcon.CenterPos = new FixedVector2(this.m_modelGUI.ScreenPos.x, this.m_modelGUI.ScreenPos.y) - new FixedVector2(this.m_modelGUI.TotalBarWidth * 0.5f - this.m_upgradeIcon.Width / 2, this.m_upgradeIcon.Height / 2 - Global.Consts.UI.Enchantment.Icon.ScreenOffsetY);
    this.m_modelGUI.ScreenPos -= new FixedVector3(0.0f, this.m_upgradeIcon.Height + this.m_modelGUI.GetScaledPixelsBetweenElements(), 0.0f);
  }
}
