public partial class BattleGUI
{
    /// <summary>
    /// The HUD's day counter: the number of the current battle day, drawn at the position given
    /// each frame.
    /// </summary>
    protected class BattleClock
    {
        protected Battle m_battle;
        protected Text m_text;
        protected int m_nShownDay = -1;

        public BattleClock(World world, Battle battle)
        {
            m_battle = battle;
            m_text = world.Texts.Create();
            m_text.Font = battle.CommonElements.FontSmall;
            m_text.Depth = 14;
        }

        public void Update(FixedVector2 vCenterPos)
        {
            int nDay = m_battle.BattleTime.DaysInGame + 1;
            if (nDay != m_nShownDay)
            {
                m_nShownDay = nDay;
                m_text.Value = nDay.ToString();
                m_text.ResizeToFitTextFixNoStretch();
            }
            m_text.CenterPos = vCenterPos;
        }
    }
}
