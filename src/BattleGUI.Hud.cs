public partial class BattleGUI
{
    /// <summary>
    /// The multiplayer "waiting for the other player" state shown by the HUD.
    /// </summary>
    public class LobbyIndicator
    {
        public enum EState
        {
            Hidden,
            Waiting,
            Connecting
        }

        protected bool m_bConnected;

        public EState State { get; set; }

        public bool IsConnected
        {
            get { return m_bConnected; }
        }

        public void SetWaiting(bool bWaiting)
        {
            State = bWaiting ? EState.Waiting : EState.Hidden;
        }

        /// <summary>
        /// Connected, the lobby waits for the other player; otherwise it shows that it is
        /// connecting.
        /// </summary>
        public void SetConnected(bool bConnected)
        {
            m_bConnected = bConnected;
            State = bConnected ? EState.Waiting : EState.Connecting;
        }

        public bool IsWaiting()
        {
            return State == EState.Waiting;
        }
    }

    protected LobbyIndicator m_lobby = new LobbyIndicator();

    public LobbyIndicator Lobby
    {
        get { return m_lobby; }
    }

    public BattleMarket Market
    {
        get { return m_marketplace; }
    }

    public EMarketplaceItem SuperOfferItem
    {
        get { return OfferItem; }
        set { OfferItem = value; }
    }

    public bool IsShown
    {
        get { return TopGuiVisible; }
    }

    /// <summary>
    /// The survive countdown is the objective panel.
    /// </summary>
    public bool CountdownVisible
    {
        get { return ObjectiveVisible; }
        set { ObjectiveVisible = value; }
    }

    public void ShowCountdown(int nSecondsLeft)
    {
        UpdateObjectiveText(nSecondsLeft);
    }

    public Phase ResourcePanel
    {
        get { return GUIPhase; }
    }

    /// <summary>
    /// The warriors' count texts, weakest kind first.
    /// </summary>
    public CountText E
    {
        get { return m_WarriorWeakCountText; }
    }

    public CountText F
    {
        get { return m_WarriorAverageCountText; }
    }

    public CountText G
    {
        get { return m_WarriorStrongCountText; }
    }

    /// <summary>
    /// Builds the HUD in the world when the stage is refreshed, unless Setup has already run (it
    /// creates the market shelf).
    /// </summary>
    public void Refresh(World world)
    {
        if (m_marketplace == null)
        {
            Setup(world);
        }
    }

    /// <summary>
    /// Nothing of the HUD may show until it is allowed again.
    /// </summary>
    public void HideAll()
    {
        TopGuiCanBeVisible = false;
        MarketplaceCanBeVisible = false;
        ScreenshotBtnCanBeVisible = false;
        ObjectiveVisible = false;
    }

    public void Update(BattleResources resourcesCurrent, BattleResources resourceIcons, FixedPoint fDeltaTime, bool bPaused)
    {
        Update(resourcesCurrent, fDeltaTime, bPaused);
    }
}
