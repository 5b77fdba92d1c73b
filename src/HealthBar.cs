/// <summary>
/// Progress bar that shows a model's health: the progress is HealthNow / HealthMax of the GUI
/// model's model and the colour follows the model's side.
/// </summary>
public class HealthBar : ProgressBar {

    public HealthBar(ModelGUI modelGUI) : base(modelGUI) {

        FrontAlpha = Global.Consts.UI.HealthBar.FrontAlpha;
        BackAlpha = Global.Consts.UI.HealthBar.BackAlpha;
    }

    /// <summary>
    /// The colour is refreshed before drawing so that a model changing side shows at once.
    /// </summary>
    public override void UpdateOverride(FixedPoint fDeltaTime, FixedVector3 vScreenPos, FixedPoint fTotalBarWidth) {

        if(!IsVisible()) {
            return;
        }
        UpdateColour();
        base.UpdateOverride(fDeltaTime, vScreenPos, fTotalBarWidth);
    }

    /// <summary>
    /// Health is read as whole points; a maximum of zero or less shows an empty bar instead of
    /// dividing by it.
    /// </summary>
    public override void Update(FixedPoint fDeltaTime) {

        if(!IsVisible()) {
            return;
        }
        FixedPoint fHealthNow = MathFixed.RoundToInt(m_modelGUI.Model.HealthNow);
        FixedPoint fHealthMax = MathFixed.RoundToInt(m_modelGUI.Model.HealthMax);
        Progress = fHealthMax > 0 ? MathFixed.Clamp01(fHealthNow / fHealthMax) : (FixedPoint)0;
        UpdateColour();
        base.Update(fDeltaTime);
    }

    private void UpdateColour() {

        Colour = m_modelGUI.Model.Side == ESide.Order ? Global.Consts.UI.HealthBar.OrderHealthColour : Global.Consts.UI.HealthBar.ChaosHealthColour;
    }
}
