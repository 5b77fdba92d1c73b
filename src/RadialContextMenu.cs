/// <summary>
/// The marker drawn around the selected model: it grows in when a model is selected (again from
/// the start when the selection changes) and shrinks away when nothing is selected.
/// </summary>
public class RadialContextMenu
{
    protected static readonly FixedPoint OpenDuration = 0.25f;

    protected Sprite2D m_icon;
    protected Phase m_openPhase = new Phase();

    public RadialContextMenu(Battle battle, CommonElements commonElements, int nDepth)
    {
        m_icon = battle.Game.World.Sprites.Create();
        m_icon.Texture = commonElements.m_texRadialMenuItemIcon;
        m_icon.ResizeToTextureFixNoStretch();
        m_icon.Depth = nDepth;
        m_icon.Alpha = 0;
    }

    public void Update(bool bHasSelectedModel, bool bSelectionChanged, FixedVector2 vCircleCenter, FixedPoint fDeltaTime)
    {
        if (bSelectionChanged)
        {
            m_openPhase.Value = Phase.MIN;
        }
        m_openPhase.IncrementOrDecrement(bHasSelectedModel, fDeltaTime, OpenDuration, OpenDuration);
        if (bHasSelectedModel)
        {
            m_icon.CenterPos = vCircleCenter;
        }
        m_icon.Scale = m_openPhase.Value;
        m_icon.Alpha = m_openPhase.Value;
    }
}
