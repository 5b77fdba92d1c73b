/// <summary>
/// A HUD number. A new value bumps the text (a rise only, when ZoomOnGreaterValue is set) up to
/// MaxZoom times its scale; at or above FlashValue the number blinks. Disabled, it is hidden.
/// </summary>
public class CountText
{
    protected static readonly FixedPoint ZoomDuration = 0.3f;
    protected static readonly FixedPoint FlashPeriod = 0.5f;

    protected Battle m_battle;
    protected Text m_text;
    protected int m_nValue;
    protected bool m_bEnabled = true;
    protected FixedPoint m_fScale = 1;
    protected Phase m_zoomPhase = new Phase(Phase.MAX);
    protected Phase m_flashPhase = new Phase();

    public CountText(Battle battle, int nDepth)
    {
        m_battle = battle;
        m_text = battle.Game.World.Texts.Create();
        m_text.Font = battle.CommonElements.FontResources;
        m_text.Depth = nDepth;
        MaxZoom = 1;
        FlashValue = int.MaxValue;
    }

    public Text Text
    {
        get { return m_text; }
    }

    public bool ZoomOnGreaterValue { get; set; }

    public FixedPoint MaxZoom { get; set; }

    public int FlashValue { get; set; }

    public FixedPoint Scale
    {
        get { return m_fScale; }
        set
        {
            m_fScale = value;
            m_text.Scale = value;
        }
    }

    public FixedVector2 CenterPos
    {
        get { return m_text.CenterPos; }
        set { m_text.CenterPos = value; }
    }

    public int Value
    {
        get { return m_nValue; }
        set
        {
            if (value != m_nValue || m_text.Value == string.Empty)
            {
                if (!ZoomOnGreaterValue || value > m_nValue)
                {
                    m_zoomPhase.Value = Phase.MIN;
                }
                m_nValue = value;
                FixedVector2 vCenter = m_text.CenterPos;
                m_text.Value = value.ToString();
                m_text.ResizeToFitTextFixNoStretch();
                m_text.CenterPos = vCenter;
            }
        }
    }

    /// <summary>
    /// Bumps the number as if it had just risen.
    /// </summary>
    public void Bump()
    {
        m_zoomPhase.Value = Phase.MIN;
    }

    public void Enable()
    {
        m_bEnabled = true;
    }

    public void Disable()
    {
        m_bEnabled = false;
    }

    public void Update(FixedPoint fDeltaTime)
    {
        if (!m_bEnabled)
        {
            m_text.Alpha = 0;
            return;
        }

        // The bump rises to MaxZoom in the first half of the zoom time and settles back in the
        // second half.
        m_zoomPhase.Increment(fDeltaTime, ZoomDuration);
        FixedPoint fBump = (FixedPoint)1 - MathFixed.Abs(m_zoomPhase.Value * 2 - 1);
        m_text.Scale = m_fScale * (1 + (MaxZoom - 1) * fBump);

        if (m_nValue >= FlashValue)
        {
            m_flashPhase.IncrementCycled(fDeltaTime, FlashPeriod);
            m_text.Alpha = m_flashPhase.Value < (FixedPoint)0.5f ? (FixedPoint)1 : (FixedPoint)0.5f;
        }
        else
        {
            m_text.Alpha = 1;
        }
    }
}
