/// <summary>
/// Draws a horizontal bar from two rectangles: a front whose width is Progress times the total
/// width in the chosen colour, and a black back covering the rest. Show creates the rectangles and
/// Hide destroys them; the property setters only store values, except Colour, which is also applied
/// to the front while the bar is shown. Both update methods return at once while hidden. Otherwise
/// they compute pixel widths and corners from a screen position and total width, taken from the
/// caller in UpdateOverride or from the ModelGUI in Update. They set each alpha to its own alpha
/// times AlphaMult, or to zero when that part has no width or the ModelGUI is not visible. Only
/// Update then shifts the ModelGUI's ScreenPos by the bar height plus its element spacing.
/// </summary>
public class ProgressBar {

    protected ModelGUI m_modelGUI;
    protected bool m_bVisible;
    protected Rectangle2D m_rectBarBack;
    protected Rectangle2D m_rectBar;
    protected FixedPoint m_fBackAlpha = 1.0f;
    protected FixedPoint m_fFrontAlpha = 1.0f;
    /// <summary>
    /// Multiplies both the front and back alpha when the update methods apply them.
    /// </summary>
    protected FixedPoint m_fAlphaMult = 1.0f;
    /// <summary>
    /// A value of 1 fills the whole width. Above 1, the back width turns negative and the back is
    /// hidden.
    /// </summary>
    protected FixedPoint m_fProgress = 0.0f;
    /// <summary>
    /// Any positive progress draws at least this many pixels of front; progress of exactly 0 keeps
    /// the front hidden.
    /// </summary>
    protected FixedPoint m_fMinimumPixels = 0.0f;
    /// <summary>
    /// Read only by GetHeight; Show sizes the rectangles from the global constant instead.
    /// </summary>
    protected FixedPoint m_fHeight = Global.Consts.UI.GUIBar.Height;
    private UnityEngine.Color m_color = UnityEngine.Color.white;

    public ProgressBar(ModelGUI modelGUI) {

        m_modelGUI = modelGUI;
    }

    /// <summary>
    /// Setting this writes both alphas, while reading it returns only the front alpha.
    /// </summary>
    public FixedPoint Alpha {

        get { return m_fFrontAlpha; }
        set {

            m_fBackAlpha = value;
            m_fFrontAlpha = value;
        }
    }

    public FixedPoint AlphaMult {

        get { return m_fAlphaMult; }
        set { m_fAlphaMult = value; }
    }

    public FixedPoint BackAlpha {

        get { return m_fBackAlpha; }
        set { m_fBackAlpha = value; }
    }

    public FixedPoint FrontAlpha {

        get { return m_fFrontAlpha; }
        set { m_fFrontAlpha = value; }
    }

    public FixedPoint Progress {

        get { return m_fProgress; }
        set { m_fProgress = value; }
    }

    public FixedPoint MinimumPixels {

        get { return m_fMinimumPixels; }
        set { m_fMinimumPixels = value; }
    }

    public FixedPoint Height {

        get { return m_fHeight; }
        set { m_fHeight= value; }
    }

    public bool IsVisible() {

        return m_bVisible;
    }

    public UnityEngine.Color Colour {

        get { return m_color; }
        set {

            m_color = value;
            if(IsVisible()) {
                m_rectBar.Colour = m_color;
            }
        }
    }

    public void Show() {

        if(IsVisible()) {
            return;
        }

        // Both rectangles start fully transparent and unsized until the next update call places
        // them.
        FixedPoint h = MathFixed.RoundToInt(Global.Consts.UI.GUIBar.Height * Stage.FixNoStretch);

        m_rectBarBack = m_modelGUI.World.Rectangles.Create();
        m_rectBarBack.Depth = 2;
        m_rectBarBack.Colour = UnityEngine.Color.black;
        m_rectBarBack.Height = h;
        m_rectBarBack.Alpha = 0.0f;

        m_rectBar = m_modelGUI.World.Rectangles.Create();
        m_rectBar.Depth = 3;
        m_rectBar.Colour = m_color;
        m_rectBar.Height = h;
        m_rectBar.Alpha = 0.0f;

        m_bVisible = true;
    }

    /// <summary>
    /// Destroys both rectangles and drops the references; calling it again while hidden does
    /// nothing.
    /// </summary>
    public void Hide() {

        if(!IsVisible()) {
            return;
        }

        m_modelGUI.World.Rectangles.Destroy(m_rectBar);
        m_modelGUI.World.Rectangles.Destroy(m_rectBarBack);

        m_rectBar = null;
        m_rectBarBack = null;

        m_bVisible = false;
    }

    /// <summary>
    /// Floors the scaled height, so 5 × 1.5 = 7.5 becomes 7.
    /// </summary>
    public FixedPoint GetHeight() {

        return MathFixed.FloorToInt(m_fHeight * Stage.FixNoStretch);
    }

    public virtual void UpdateOverride(FixedPoint fDeltaTime, FixedVector3 vScreenPos, FixedPoint fTotalBarWidth) {

        if(!IsVisible()) {
            return;
        }

        if(m_modelGUI.IsVisible()) {

            // Calculate the bar width in pixels.
            FixedPoint barFrontWidth = MathFixed.FloorToInt((fTotalBarWidth * m_fProgress) + 0.5f);
            // For total 100 and progress 0.001 the front would round to 0, and a minimum of 2
            // raises it to 2.
            if(m_fProgress > 0) {

                barFrontWidth = MathFixed.Max(m_fMinimumPixels, barFrontWidth);
            }
            // The back width is whatever the front leaves, so a front widened by MinimumPixels
            // shrinks the back.
            FixedPoint barBackWidth = fTotalBarWidth - barFrontWidth;
            FixedPoint barHeight = GetHeight();

            // Get corners.
            FixedPoint xLeft = MathFixed.FloorToInt(vScreenPos.x - (fTotalBarWidth / 2));
            // The bar's bottom edge sits at ScreenPos.y, and it spans one bar height upward from
            // there toward smaller y.
            FixedPoint yTop = MathFixed.FloorToInt(vScreenPos.y - barHeight);
            FixedPoint xRight = xLeft + fTotalBarWidth;
            FixedPoint yBottom = yTop + barHeight;

            // Update the bar front.
            if(barFrontWidth > 0) {

                m_rectBar.ResizeToScreenPixelArea(xLeft, yTop, xLeft + barFrontWidth, yBottom);
                m_rectBar.Alpha = m_fFrontAlpha * m_fAlphaMult;
            }
            else {

                m_rectBar.Alpha = 0.0f;
            }

            // Update the bar back.
            if(barBackWidth > 0) {

                // The back starts one pixel right of the front's right edge and runs to xRight.
                m_rectBarBack.ResizeToScreenPixelArea(xLeft + barFrontWidth + 1, yTop, xRight, yBottom);
                m_rectBarBack.Alpha = m_fBackAlpha * m_fAlphaMult;
            }
            else {

                m_rectBarBack.Alpha = 0.0f;
            }
        }
            //Else, hide it.
        else {

            m_rectBar.Alpha = 0.0f;
            m_rectBarBack.Alpha = 0.0f;
        }
    }

    public virtual void Update(FixedPoint fDeltaTime) {

        if(!IsVisible()) {
            return;
        }

        if(m_modelGUI.IsVisible()) {

            // Calculate the bar width in pixels.
            FixedPoint barFrontWidth = MathFixed.RoundToInt(m_modelGUI.TotalBarWidth * m_fProgress);
            // Unlike UpdateOverride, this method rounds the front width with RoundToInt instead of
            // flooring value + 0.5.
            if(m_fProgress > 0) {

                barFrontWidth = MathFixed.Max(m_fMinimumPixels, barFrontWidth);
            }
            FixedPoint barBackWidth = m_modelGUI.TotalBarWidth - barFrontWidth;
            FixedPoint barHeight = GetHeight();

            // Get corners.
            FixedPoint xLeft;
            FixedPoint yTop;
            FixedPoint xRight;
            FixedPoint yBottom;

            FixedVector3 v = m_modelGUI.ScreenPos;
            xLeft = MathFixed.FloorToInt(v.x - (m_modelGUI.TotalBarWidth / 2));
            yTop = MathFixed.FloorToInt(m_modelGUI.ScreenPos.y - barHeight);
            xRight = xLeft + m_modelGUI.TotalBarWidth;
            yBottom = yTop + barHeight;

            // Update the bar front.
            if(barFrontWidth > 0) {

                m_rectBar.ResizeToScreenPixelArea(xLeft, yTop, xLeft + barFrontWidth, yBottom);
                m_rectBar.Alpha = m_fFrontAlpha * m_fAlphaMult;
            }
            else {

                m_rectBar.Alpha = 0.0f;
            }

            // Update the bar back.
            if(barBackWidth > 0) {

                m_rectBarBack.ResizeToScreenPixelArea(xLeft + barFrontWidth + 1, yTop, xRight, yBottom);
                m_rectBarBack.Alpha = m_fBackAlpha * m_fAlphaMult;
            }
            else {

                m_rectBarBack.Alpha = 0.0f;
            }

            // After showing the bar, move it up so it's not in the same position as a name label.
            m_modelGUI.ScreenPos -= new FixedVector3(0.0f, GetHeight() + m_modelGUI.GetScaledPixelsBetweenElements(), 0.0f);
        }
            //Else, hide it.
        else {

            m_rectBar.Alpha = 0.0f;
            m_rectBarBack.Alpha = 0.0f;
        }
    }
}
