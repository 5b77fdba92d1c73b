using System.Collections.Generic;

/// <summary>
/// The note at the top of the battle screen that tells the player an achievement was unlocked.
/// Notes queue up and are shown one at a time: they slide in, stay for a while, and slide out.
/// </summary>
public class QuickInfoPanel
{
    protected static readonly FixedPoint SlideDuration = 0.3f;
    protected static readonly FixedPoint ShowDuration = 3.0f;
    protected static readonly FixedPoint Height = 60.0f;

    protected Text m_text;
    protected Queue<Achievement> m_pending = new Queue<Achievement>();
    protected Phase m_slidePhase = new Phase();
    protected Phase m_showPhase = new Phase(Phase.MAX);
    protected bool m_bShowing;

    public QuickInfoPanel(Battle battle, int nDepth)
    {
        m_text = battle.Game.World.Texts.Create();
        m_text.Font = battle.CommonElements.FontSmall;
        m_text.Depth = nDepth;
        m_text.Alpha = 0;
    }

    public void ShowAchievement(Achievement achievement)
    {
        m_pending.Enqueue(achievement);
    }

    public void Update(FixedPoint fDeltaTime)
    {
        if (!m_bShowing)
        {
            if (m_pending.Count == 0)
            {
                return;
            }
            Achievement achievement = m_pending.Dequeue();
            m_text.Value = achievement.Name;
            m_text.ResizeToFitTextFixNoStretch();
            m_slidePhase.Value = Phase.MIN;
            m_showPhase.Value = Phase.MIN;
            m_bShowing = true;
        }

        // Slides in, stays for ShowDuration, then slides out again.
        if (!m_slidePhase.IsAtMax() && m_showPhase.IsAtMin())
        {
            m_slidePhase.Increment(fDeltaTime, SlideDuration);
        }
        else if (!m_showPhase.IsAtMax())
        {
            m_showPhase.Increment(fDeltaTime, ShowDuration);
        }
        else
        {
            m_slidePhase.Decrement(fDeltaTime, SlideDuration);
            if (m_slidePhase.IsAtMin())
            {
                m_bShowing = false;
            }
        }

        m_text.Alpha = m_slidePhase.Value;
        m_text.CenterPos = new FixedVector2((FixedPoint)(Stage.ScreenWidth / 2), (m_slidePhase.Value - (FixedPoint)0.5f) * Height * Stage.FixNoStretch);
    }
}
