using System;

/// <summary>
/// The sell button over a selected level object. It exists between Show and Hide; a click on an
/// enabled button sells the selected building (Battle.OnSelectionSold). A building that was just
/// hit shows the disabled picture and cannot be sold.
/// </summary>
public class SellButton {

    protected ModelGUI m_modelGUI;
    protected Sprite2D m_sprite;
    protected Button m_button;
    protected bool m_bEnabled = true;

    public SellButton(ModelGUI modelGUI) {

        m_modelGUI = modelGUI;
    }

    public bool Enabled {

        get { return m_bEnabled; }
        set {

            m_bEnabled = value;
            if(IsVisible()) {
                UpdateLook();
            }
        }
    }

    public bool IsVisible() {

        return m_sprite != null;
    }

    /// <summary>
    /// The button joins the given group the first time it is shown and stays in it; while hidden
    /// it is inactive.
    /// </summary>
    public void Show(ButtonGroup relatedButtons) {

        if(IsVisible()) {
            return;
        }

        m_sprite = m_modelGUI.World.Sprites.Create();
        m_sprite.Depth = 3;
        if(m_button == null) {
            m_button = new Button(m_sprite);
            m_button.OnClickEvent += OnClick;
            relatedButtons.Add(m_button);
        }
        UpdateLook();
        Update(0);
    }

    public void Hide() {

        if(!IsVisible()) {
            return;
        }

        m_button.Active = false;
        m_modelGUI.World.Sprites.Destroy(m_sprite);
        m_sprite = null;
    }

    protected void UpdateLook() {

        m_sprite.Texture = m_bEnabled ? m_modelGUI.Battle.m_texBtnSell : m_modelGUI.Battle.m_texBtnSellDisabled;
        m_sprite.ResizeToTextureFixNoStretch();
        m_button.Active = m_bEnabled;
    }

    protected void OnClick(object sender, EventArgs e) {

        if(m_bEnabled && IsVisible()) {
            m_modelGUI.Battle.OnSelectionSold();
        }
    }

    /// <summary>
    /// Sits centred on top of the model's GUI stack and moves the stack position above itself,
    /// like the other model GUI elements.
    /// </summary>
    public void Update(FixedPoint fDeltaTime) {

        if(!IsVisible()) {
            return;
        }

        if(m_modelGUI.IsVisible()) {

            m_sprite.CenterPos = new FixedVector2(m_modelGUI.ScreenPos.x, m_modelGUI.ScreenPos.y - m_sprite.Height / 2);
            m_sprite.Alpha = 1;
            m_button.Active = m_bEnabled;
            m_modelGUI.ScreenPos -= new FixedVector3(0.0f, m_sprite.Height + m_modelGUI.GetScaledPixelsBetweenElements(), 0.0f);
        }
        else {

            m_sprite.Alpha = 0;
            m_button.Active = false;
        }
    }
}
