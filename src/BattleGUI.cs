/*
 * Builds and drives the in-battle heads-up interface for one Battle: the top or side panels,
 * resource and warrior counters, combat and pause buttons, objective banner, screenshot flow,
 * social logins, reward box, and the purchase and offer dialogs. The constructor only stores
 * references and, outside tutorials, creates the pause panel. Setup(world) must run before Update
 * or any click handler, because it creates every sprite, text, button and dialog they touch.
 * Update runs each frame: it advances Phase values that slide elements in and out, lays out the
 * Order or Chaos side, polls rewards and finishes pending screenshot saves. Dialogs opened through
 * the PanelManager share one current-panel slot. Flags such as m_bTopGuiCanBeVisible are cleared
 * when a dialog pauses or freezes the battle and set again when it closes.
 */
using System;
#region
#endregion

using UnityEngine;
using Prime31;

public partial class BattleGUI
{
    protected Game m_game;
    protected Battle m_battle;
    /// <summary>
    /// Battle resources the purchase code credits when a resource is bought; also handed to the
    /// marketplace in Setup.
    /// </summary>
    protected BattleResources m_currentResources;
    /// <summary>
    /// Shared button group; most handlers call Reset on it after a click or a dialog change.
    /// </summary>
    protected RelatedButtons m_relatedButtons;
    protected Button m_btnMissions;
    protected Button m_btnCombat;
    protected Button m_btnScreenshot;
    protected Sprite2D m_topPanelLeft;
    protected Sprite2D m_topPanelRight;
    protected Sprite2D m_troopsPanel;
    protected Sprite2D m_resourcesPanel;
    private RadialContextMenu m_radialContextMenu;
    /// <summary>
    /// Selection seen in the previous Update. Comparing against it tells the radial menu that the
    /// selection changed, including a change to or from null.
    /// </summary>
    private Model m_previousSelectedModel;
    protected PauseMissionsPanel m_pauseMissionsPanel;
    protected LoginPanel m_loginPanel;
    protected SuperchargedOfferPanel m_superOfferPanel;
    protected MessageBox m_messageBoxSurrender;
    protected ChoiceBox m_choiceBoxScreenshot;
    protected InGamePurchasePanel m_inGamePurchasePanel;
    /// <summary>
    /// Set by OnScreenshotClick and cleared by UpdateFlash once the flash phase reaches its maximum
    /// and the save choice box is shown.
    /// </summary>
    protected bool m_bUpdateFlash;
    /// <summary>
    /// Pending save requests. Update acts on them only after BattleScreenshot reports a finished
    /// capture, then clears them so each capture is written or posted once.
    /// </summary>
    protected bool m_bSaveScreenshotToFile;
    protected bool m_bSaveScreenshotToFacebook;
    protected Rectangle2D m_rectScreenshotFlash;
    /// <summary>
    /// Copy of the pause argument to Update, also true during EndGame. It drives the pause-menu
    /// phase and hides the top GUI and marketplace.
    /// </summary>
    protected bool m_bPaused;
    protected bool m_bManualIconUpdate;
    protected CountText m_resource1ValueText;
    protected BattleClock m_battleClock;
    protected CountText m_divineResourceValueText;
    protected CountText m_WarriorWeakCountText;
    protected CountText m_WarriorAverageCountText;
    protected CountText m_WarriorStrongCountText;
    protected Sprite2D m_spriteMissionsBtn;
    protected Sprite2D m_spriteCombatBtn;
    /// <summary>
    /// Created in Setup. CanAquireWarrior checks it for null because it can run before the
    /// marketplace exists.
    /// </summary>
    protected BattleMarket m_marketplace;
    protected LoadingToPlay m_loadingToPlay;
    /// <summary>
    /// Per-side warrior availability, recomputed by UpdateWarriorAvailability. When a flag is
    /// false, Update disables the matching counter instead of writing a count.
    /// </summary>
    protected bool m_bCanPlayerHaveWeakWarriors;
    protected bool m_bCanPlayerHaveAverageWarriors;
    protected bool m_bCanPlayerHaveStrongWarriors;
    protected bool m_bObjectiveVisible;
    protected Sprite2D m_spriteObjectivePanel;
    protected Text m_textObjective;
    /// <summary>
    /// Last value passed to UpdateObjectiveText, so the text is rebuilt only when the time changes.
    /// </summary>
    protected int m_nPreviousTime;
    protected BattleScreenshot m_battleScreenshot;
    protected MessageBox m_messageBoxOutOfDiamonds;
    protected MessageBox m_messageBoxOutOfGold;
    protected PurchasePanel m_goldPurchasePanel;
    protected PurchasePanel m_diamondsPurchasePanel;
    protected RewardMessageBox m_messageReward;
    protected AudioClip m_sndMenuClick;

    /// <summary>
    /// Owns the single current dialog slot used by the currency panels, the out-of-currency boxes,
    /// the reward box and the in-game purchase panel. Close and toggle handlers compare against its
    /// CurrentPanel.
    /// </summary>
    protected PanelManager m_panelManager = new PanelManager();

    protected bool m_bAttackEnabled = true;
    /// <summary>
    /// Pause menu animation phase. Update raises it while m_bPaused is set and lowers it otherwise;
    /// GetOrderPauseMenuOffsetY turns it into a vertical offset.
    /// </summary>
    protected Phase m_pauseMenuPhase = new Phase();
    /// <summary>
    /// Copies the pause phase while paused and also rises whenever a PanelManager panel is visible.
    /// </summary>
    protected Phase m_overlayPhase = new Phase();
    /// <summary>
    /// Top GUI phase. Update lowers it while the top GUI should be visible and raises it while
    /// hidden, so its minimum means fully shown and its maximum fully hidden. Panel positions and
    /// slide offsets are computed from it.
    /// </summary>
    protected Phase m_GUIPhase = new Phase();
    /// <summary>
    /// Screenshot button phase, moved toward its max only while every visibility condition in
    /// UpdateBtnScreenshot holds.
    /// </summary>
    protected Phase m_BtnScreenshotPhase = new Phase();
    /// <summary>
    /// When true, the next UpdateFlash tick skips incrementing the flash phase. The white rectangle
    /// therefore stays at full alpha for the first frame after the click, whatever that frame's
    /// delta time is.
    /// </summary>
    protected bool m_bIgnoreFirstFlashUpdate = true;
    protected Phase m_ScreenshotFlashPhase = new Phase();
    /// <summary>
    /// Item the supercharged offer is about. It stays Unknown until set through OfferItem, which
    /// SetupSuperOfferPanel needs first.
    /// </summary>
    protected EMarketplaceItem m_eOfferItem = EMarketplaceItem.Unknown;
    protected Phase m_ObjectivePhase = new Phase();
    /// <summary>
    /// These three gate flags are cleared while a purchase or reward dialog owns the screen and
    /// restored when it closes. Update combines them with pause and camera state.
    /// </summary>
    protected bool m_bMarketplaceCanBeVisible = true;
    protected bool m_bTopGuiCanBeVisible = true;
    protected bool m_bScreenshotBtnCanBeVisible = true;
    protected bool m_bTopGuiVisible = true;
    /// <summary>
    /// Expiry of the triple currency offers. It starts at construction time, so it counts as
    /// expired until GetTrippleOffers loads a later stored value.
    /// </summary>
    protected DateTime m_timeTillTrippleOfferIsValid = DateTime.Now;

    #region Constructor

    /// <summary>
    /// Stores the shared battle objects and creates the loading-to-play helper; every other element
    /// is built in Setup.
    /// </summary>
    public BattleGUI(Game game, Battle battle, AudioClip sndMenuClick, BattleResources currentResources,
                     RelatedButtons relatedButtons)
    {
        m_game = game;
        m_battle = battle;
        m_sndMenuClick = sndMenuClick;
        m_currentResources = currentResources;
        m_relatedButtons = relatedButtons;
        m_loadingToPlay = new LoadingToPlay();	
		
		//tutorial's pause menu is now created in tutorial
        if (!m_battle.IsTutorialEnabled())
        {
            m_pauseMissionsPanel = new PauseMissionsPanel(battle, battle.MissionElements,
                                                           battle.CommonElements,
                                                           null, 19);

            m_pauseMissionsPanel.RelatedButtons.DefaultClickSound = battle.m_sndMenuClick;
            // The pause panel's left button opens the surrender confirmation and its right button
            // resumes the battle.
            m_pauseMissionsPanel.BtnLeft.OnClickEvent += SurrenderButtonAction;
            m_pauseMissionsPanel.BtnRight.OnClickEvent += ResumeButtonAction;
            // Runs one zero-delta update so the panel's layout is computed before the first real
            // frame.
            m_pauseMissionsPanel.Update(0);
        }
    }

    #endregion

    /// <summary>
    /// Shortcut to the static Game.Wrappers, used to report currency earned or spent and social
    /// connections.
    /// </summary>
    private IGeneralWrappers Wrappers
    {
        get { return Game.Wrappers; }
    }

    public PauseMissionsPanel PauseMissionsPanel
    {
        get { return m_pauseMissionsPanel; }
    }

    public SuperchargedOfferPanel SuperOfferPanel
    {
        get
        {
            return m_superOfferPanel;
        }
        set
        {
            m_superOfferPanel = value;
        }
    }

    public MessageBox MessageBoxSurrender
    {
        get
        {
            return m_messageBoxSurrender;
        }
        set
        {
            m_messageBoxSurrender = value;
        }
    }

    public ChoiceBox ChoiceBoxScreenshot
    {
        get
        {
            return m_choiceBoxScreenshot;
        }
        set
        {
            m_choiceBoxScreenshot = value;
        }
    }

    public InGamePurchasePanel InGamePurchasePanel
    {
        get { return m_inGamePurchasePanel; }
    }

    public bool AttackEnabled
    {
        get { return m_bAttackEnabled; }
        set { m_bAttackEnabled = value; }
    }

    public Phase PauseMenuPhase
    {
        get { return m_pauseMenuPhase; }
        set { m_pauseMenuPhase = value; }
    }

    public Phase OverlayPhase
    {
        get { return m_overlayPhase; }
        set { m_overlayPhase = value; }
    }

    public Phase GUIPhase
    {
        get { return m_GUIPhase; }
        set { m_GUIPhase = value; }
    }

    public bool ManualIconUpdate
    {
        get { return m_bManualIconUpdate; }
        set { m_bManualIconUpdate = value; }
    }

    public EMarketplaceItem OfferItem
    {
        get { return m_eOfferItem; }
        set { m_eOfferItem = value; }
    }

    public CountText Resource1ValueText
    {
        get { return m_resource1ValueText; }
    }

    public CountText DivineResourceValueText
    {
        get
        {
            return m_divineResourceValueText;
        }
        set
        {
            m_divineResourceValueText = value;
        }
    }

    public CountText WarriorWeakCountText
    {
        get { return m_WarriorWeakCountText; }
    }

    public CountText WarriorAverageCountText
    {
        get { return m_WarriorAverageCountText; }
    }

    public CountText WarriorStrongCountText
    {
        get { return m_WarriorStrongCountText; }
    }

    /// <summary>
    /// The market shelf, under the name the other versions use.
    /// </summary>
    public BattleMarket C
    {
        // Returns the same BattleMarket object as Marketplace.
        get { return m_marketplace; }
    }

    public BattleMarket Marketplace
    {
        get { return m_marketplace; }
    }

    public LoadingToPlay LoadingToPlay
    {
        get
        {
            return m_loadingToPlay;
        }
        set
        {
            m_loadingToPlay = value;
        }
    }

    public bool CanPlayerHaveWeakWarriors
    {
        get { return m_bCanPlayerHaveWeakWarriors; }
        set { m_bCanPlayerHaveWeakWarriors = value; }
    }

    public bool CanPlayerHaveAverageWarriors
    {
        get { return m_bCanPlayerHaveAverageWarriors; }
        set { m_bCanPlayerHaveAverageWarriors = value; }
    }

    public bool CanPlayerHaveStrongWarriors
    {
        get { return m_bCanPlayerHaveStrongWarriors; }
        set { m_bCanPlayerHaveStrongWarriors = value; }
    }

    public Phase ObjectivePhase
    {
        get { return m_ObjectivePhase; }
        set { m_ObjectivePhase = value; }
    }

    public bool ObjectiveVisible
    {
        get { return m_bObjectiveVisible; }
        set { m_bObjectiveVisible = value; }
    }

    public Sprite2D SpriteObjectivePanel
    {
        get { return m_spriteObjectivePanel; }
        set { m_spriteObjectivePanel = value; }
    }

    public Text TextObjective
    {
        get { return m_textObjective; }
        set { m_textObjective = value; }
    }

    public bool MarketplaceCanBeVisible
    {
        // The stored flag alone is not enough: during an AIAutomatch game this getter always
        // returns false, whatever was assigned.
        get { return m_bMarketplaceCanBeVisible && (m_battle.SharedState.GameType != EGameType.AIAutomatch); }
        set { m_bMarketplaceCanBeVisible = value; }
    }

    public bool TopGuiCanBeVisible
    {
        get { return m_bTopGuiCanBeVisible; }
        set { m_bTopGuiCanBeVisible = value; }
    }

    public bool ScreenshotBtnCanBeVisible
    {
        get { return m_bScreenshotBtnCanBeVisible; }
        set { m_bScreenshotBtnCanBeVisible = value; }
    }

    public bool TopGuiVisible
    {
        get { return m_bTopGuiVisible; }
        set { m_bTopGuiVisible = value; }
    }

    public RewardMessageBox MessageReward
    {
        get
        {
            return m_messageReward;
        }
        set
        {
            m_messageReward = value;
        }
    }

    #region Purchases

    /// <summary>
    /// Only usable after Setup, which creates all five dialogs. Returns true if any of them reports
    /// Visible.
    /// </summary>
    public bool IsAnyCurrencyDialogVisible()
    {
        return m_messageBoxOutOfDiamonds.Visible || m_messageBoxOutOfGold.Visible ||
               m_goldPurchasePanel.Visible || m_diamondsPurchasePanel.Visible || m_inGamePurchasePanel.Visible;
    }

    public void GetTrippleOffers()
    {
        // A stored value of 0 means no triple offer is recorded, and the current expiry is kept.
        if (m_game.SharedState.TrippleOfferValidUntil != 0)
        {
            // The stored value is a DateTime in ToBinary form, decoded here with FromBinary.
            m_timeTillTrippleOfferIsValid = DateTime.FromBinary(m_game.SharedState.TrippleOfferValidUntil);
        }
    }

    #endregion

    #region ObjectivePannel

    /// <summary>
    /// Builds the objective line from the localized "Reinforcements" text, a space and the time
    /// formatted by Global.Helper.GetTimeInMinutes. The text is resized and snapped to pixels only
    /// when nTimeValue differs from the previous call, so calling it every frame does no text work
    /// while the value is unchanged.
    /// </summary>
    public void UpdateObjectiveText(int nTimeValue)
    {
        if (nTimeValue != m_nPreviousTime)
        {
            m_textObjective.Value = m_battle.Game.SharedState.Texts.GetText("Reinforcements") + " " + Global.Helper.GetTimeInMinutes(nTimeValue);
            m_textObjective.ResizeToFitTextFixNoStretch();
            m_textObjective.AllignPositionToPixels();
            m_nPreviousTime = nTimeValue;
        }
    }
        
    /// <summary>
    /// Creates a new SuperchargedOfferPanel for m_eOfferItem each time it is called, and wires its
    /// close button and its buy-with-diamonds button. m_eOfferItem must already be set through
    /// OfferItem.
    /// </summary>
    public void SetupSuperOfferPanel()
	{
        m_superOfferPanel = new SuperchargedOfferPanel(m_battle,
                                                    m_battle.CommonElements,
                                                    30,
                                                    m_battle.ShopElements,
												    m_eOfferItem);
        
        m_superOfferPanel.SelectedItem = m_eOfferItem;
        m_superOfferPanel.BtnClose.OnClickEvent += CloseOfferAction;
        m_superOfferPanel.BtnBuyWithDiamonds.Button.OnClickEvent += BuySpecialOfferAction;
    }

    /// <summary>
    /// Charges the fixed diamond price from Global.Consts and reports the spend. It then marks the
    /// offer item as the supercharged one in the static ItemDataManager field and recomputes
    /// marketplace prices and the level objective's HP so they reflect that item before the panel
    /// closes.
    /// </summary>
    protected void BuySpecialOfferAction(System.Object sender, EventArgs e)
    {
        m_game.SharedState.PlayerDiamonds.Sub(Global.Consts.SuperOfferPanel.PriceDiamonds);
        Wrappers.OnSpendingGameCurrency(Global.Consts.SuperOfferPanel.PriceDiamonds);
        ItemDataManager.ms_eSuperchargedItem = m_eOfferItem;
        m_marketplace.RecalculateItemPrices();

        m_battle.UpdateLevelObjHp(m_eOfferItem);
        
        // Closing also starts play, so a purchase and a plain close end the same way.
        CloseOfferAction(this, null);
    }

    /// <summary>
    /// Hides the offer, sets the loading helper to its Play state and then calls its play-button
    /// handler directly, as if the player had pressed play.
    /// </summary>
    protected void CloseOfferAction(System.Object sender, EventArgs e)
    {
        m_superOfferPanel.Visible = false;
        m_loadingToPlay.State = LoadingToPlay.EState.Play;
        m_loadingToPlay.OnButtonPlayClick(this, null);
    }

    /// <summary>
    /// Hides by alpha only; the sprite and text keep their positions and are still moved by
    /// UpdateObjectivePanel.
    /// </summary>
    public void HideObjectivePanel()
    {
        m_spriteObjectivePanel.Alpha = 0;
        m_textObjective.Alpha = 0;
    }

    public void ShowObjectivePanel()
    {
        m_spriteObjectivePanel.Alpha = 1;
        m_textObjective.Alpha = 1;
    }

    /// <summary>
    /// Moves the objective phase toward max while m_bObjectiveVisible is set and toward min
    /// otherwise, with separate show and hide durations from Global.Consts. Both parts are
    /// repositioned from the phase on every call, visible or not.
    /// </summary>
    public void UpdateObjectivePanel(FixedPoint fDeltaTime)
    {
        if (m_bObjectiveVisible)
        {
            if (!m_ObjectivePhase.IsAtMax())
            {
                // Alpha goes to 1 as soon as showing starts, so the slide-in is visible from its
                // first frame.
                ShowObjectivePanel();
                
                FixedPoint fTimeOrder = Global.Consts.UI.ObjectivePanel.ShowTimeOrder;
               

                m_ObjectivePhase.Increment(fDeltaTime, fTimeOrder);
            }
        }
        else
        {
            if (!m_ObjectivePhase.IsAtMin())
            {
                FixedPoint fTimeOrder = Global.Consts.UI.ObjectivePanel.HideTimeOrder;
              
                m_ObjectivePhase.Decrement(fDeltaTime, fTimeOrder);
                // Alpha is cleared only after the hide animation has fully run, so the panel stays
                // visible while it slides back.
                if (m_ObjectivePhase.IsAtMin())
                {
                    HideObjectivePanel();
                }
            }
        }

        m_spriteObjectivePanel.CenterPos = GetObjectivePanelPos();
        // The text is offset from the sprite centre by 3/20 of the sprite height in y; for a
        // sprite 80 units high that is 12 units.
        m_textObjective.CenterPos = GetObjectivePanelPos() + new FixedVector2(0, m_spriteObjectivePanel.Height * 3 / 20);
    }

    protected FixedVector2 GetObjectivePanelPos()
    {
		// The Order and Chaos layouts differ only in the base y, −135 against −105. x is 660 for
		// both, and both coordinates are scaled by Stage.FixNoStretch.
		if (m_game.SharedState.Side == ESide.Order)
		{
        	return new FixedVector2((660) * Stage.FixNoStretch, ((-135f) + GetObjectivePanelOffsetY()) * Stage.FixNoStretch);
		}
		else
		{
            return new FixedVector2((660) * Stage.FixNoStretch, ((-105f) + GetObjectivePanelOffsetY()) * Stage.FixNoStretch);
		}
    }

    /// <summary>
    /// Turns the objective phase into a y offset. While showing, the offset grows as t squared up
    /// to MaxOffset until ExtractPhase; after that it dips by BumpOffset·sin(tπ) and comes back,
    /// which gives a bounce. While hiding it is simply MaxOffset·phase², so it shrinks to 0 as the
    /// phase falls to its minimum.
    /// </summary>
    protected FixedPoint GetObjectivePanelOffsetY()
    {
        FixedPoint fTime = m_ObjectivePhase.Value;

        if (m_bObjectiveVisible)
        {
            if (m_ObjectivePhase.Value <= Global.Consts.UI.ObjectivePanel.ExtractPhase)
            {
                // Example with ExtractPhase 0.4 and phase 0.2: t = 0.5, so the offset is
                // 0.25·MaxOffset.
                FixedPoint t = fTime / Global.Consts.UI.ObjectivePanel.ExtractPhase;
                return Global.Consts.UI.ObjectivePanel.MaxOffset * t * t;
            }
            else
            {
                // t runs from 0 at ExtractPhase to 1 when the phase is 1. With ExtractPhase 0.4
                // and phase 0.7, t = 0.3/0.6 = 0.5 and sin(0.5π) = 1, the deepest point of the
                // bounce at MaxOffset − BumpOffset.
                FixedPoint t = (fTime - Global.Consts.UI.ObjectivePanel.ExtractPhase) /
                          (1 - (Global.Consts.UI.ObjectivePanel.ExtractPhase));
                return Global.Consts.UI.ObjectivePanel.MaxOffset -
                       Global.Consts.UI.ObjectivePanel.BumpOffset*MathFixed.Sin(t*MathFixed.PI);
            }
        }
        else
        {
            return Global.Consts.UI.ObjectivePanel.MaxOffset * fTime * fTime;
        }
    }

    #endregion

    #region Pause - Resume - Surrender

    /// <summary>
    /// Same two-stage curve as GetObjectivePanelOffsetY, but driven by the pause phase and the
    /// Pause constants, with every branch scaled by Stage.FixNoStretch.
    /// </summary>
    protected FixedPoint GetOrderPauseMenuOffsetY()
	{
        if (m_bPaused)
		{
            if (m_pauseMenuPhase.Value <= Global.Consts.UI.Pause.ExtractPhase)
            {
                FixedPoint t = m_pauseMenuPhase.Value / Global.Consts.UI.Pause.ExtractPhase;

                return Global.Consts.UI.Pause.MaxOffset * t * t * Stage.FixNoStretch;
            }
            else
			{
                FixedPoint t = (m_pauseMenuPhase.Value - Global.Consts.UI.Pause.ExtractPhase) /
                          (1 - (Global.Consts.UI.Pause.ExtractPhase));

                return (Global.Consts.UI.Pause.MaxOffset - Global.Consts.UI.Pause.BumpOffset*MathFixed.Sin(t*MathFixed.PI))*
                       Stage.FixNoStretch;
            }
        }
		else
		{
			return Global.Consts.UI.Pause.MaxOffset * m_pauseMenuPhase.Value * m_pauseMenuPhase.Value * Stage.FixNoStretch;
		}
	}

    #endregion

    /// <summary>
    /// Centre of the Order top panel pair. x is half the sum of both panel widths. y moves from
    /// half the left panel's height at GUI phase 0 to −50·FixY at phase 1, weighted by phase
    /// squared so the move starts slowly. Example: phase 0.5 gives weight 0.25, a quarter of the
    /// way.
    /// </summary>
    protected FixedVector2 GetOrderTopPanelPos()
    {
        FixedPoint fTopY = m_topPanelLeft.Height / 2;
        FixedPoint fBottomY = -50 * Stage.FixY;

        FixedPoint fValue = MathFixed.Pow(m_GUIPhase.Value, 2);

        return new FixedVector2((m_topPanelLeft.Width + m_topPanelRight.Width)/2,
                           MathFixed.Lerp(fTopY, fBottomY, fValue));
    }

    /// <summary>
    /// Eased interpolation over a time window. fT is 1 at fFromTime and 0 at fToTime, then bent by
    /// 1 − (1 − fT)², and the result is fFromY at fT 1 and fToY at fT 0. Example: window 0 to 1, y
    /// from 100 to 0, time 0.5: fT 0.5 is eased to 0.75, giving 75. fFromTime and fToTime must
    /// differ.
    /// </summary>
    protected FixedPoint AcceleratedMove(FixedPoint fTime, FixedPoint fFromTime, FixedPoint fToTime, FixedPoint fFromY, FixedPoint fToY)
    {
        FixedPoint fT = (fTime - fToTime) / (fFromTime - fToTime);

        fT = 1 - (1 - fT) * (1 - fT);

        FixedPoint fY = fToY + (fFromY - fToY) * fT;

        return fY;
    }

    /// <summary>
    /// Same mapping as AcceleratedMove but with fT squared, so the same example gives fT 0.25 and a
    /// result of 25.
    /// </summary>
    protected FixedPoint InvAcceleratedMove(FixedPoint fTime, FixedPoint fFromTime, FixedPoint fToTime, FixedPoint fFromY, FixedPoint fToY)
    {
        FixedPoint fT = (fTime - fToTime) / (fFromTime - fToTime);

        fT *= fT;

        FixedPoint fY = fToY + (fFromY - fToY) * fT;

        return fY;
    }

    /// <summary>
    /// Linear form of the same mapping; the same example gives 50.
    /// </summary>
    protected FixedPoint NormalMove(FixedPoint fTime, FixedPoint fFromTime, FixedPoint fToTime, FixedPoint fFromY, FixedPoint fToY)
    {
        FixedPoint fT = (fTime - fToTime) / (fFromTime - fToTime);

        FixedPoint fY = fToY + (fFromY - fToY) * fT;

        return fY;
    }

    /// <summary>
    /// Horizontal slide of the Chaos troops panel, computed as (1 − InvValue³)·width. It is 0 when
    /// GUIPhase.InvValue is 1 and the full panel width when it is 0. Example: InvValue 0.5 gives
    /// 0.875 of the width. Positive values push the panel right.
    /// </summary>
    protected FixedPoint GetChaosTroopsPanelOffsetX()
    {
        FixedPoint fWidth = m_troopsPanel.Width;
        FixedPoint fChaosVisibilityOffsetX = (1 - MathFixed.Pow(m_GUIPhase.InvValue, 3f)) * fWidth;
        return fChaosVisibilityOffsetX;
    }

    /// <summary>
    /// Mirror of the troops slide for the resources panel, using a negative width and a squared
    /// curve. InvValue 0.5 gives −0.75 of the width, pushing it left.
    /// </summary>
    protected FixedPoint GetChaosResourcesPanelOffsetX()
    {
        FixedPoint fWidth = -m_resourcesPanel.Width;
        FixedPoint fChaosVisibilityOffsetX = (1 - MathFixed.Pow(m_GUIPhase.InvValue, 2f)) * fWidth;
        return fChaosVisibilityOffsetX;
    }

    /// <summary>
    /// True if the player already has a warrior of this type, if the market item is available in
    /// the battle or listed in the marketplace's available types, or if auto-spawn can produce it.
    /// &amp;&amp; binds tighter than ||, so the marketplace list is not read while m_marketplace is
    /// null.
    /// </summary>
    protected Boolean CanAquireWarrior(EMarketplaceItem eMarketplaceItem, EWarrior eWarrior)
    {
        bool bInPlayersArmy = m_battle.God.GetWarriorsTotalCount(eWarrior) > 0;

        bool bAvailable = m_battle.IsMarketplaceItemAvailableForPlayer(eMarketplaceItem) ||
                          m_marketplace != null && m_marketplace.AvailableItemTypes.Contains(eMarketplaceItem);

        bool bCanSpawn = m_battle.AutoSpawn.CanSpawn(eWarrior);

        return bInPlayersArmy || bAvailable || bCanSpawn;
    }

    /// <summary>
    /// x is the floored half width plus the slide offset, so a 101-wide panel sits at x 50 when
    /// fully shown.
    /// </summary>
    protected FixedVector2 GetChaosResourcesPanelPos()
    {
        return new FixedVector2(MathFixed.FloorToInt(m_resourcesPanel.Width / 2) +
                           GetChaosResourcesPanelOffsetX(), m_resourcesPanel.Height / 2);
    }

    /// <summary>
    /// Aligned to the right screen edge and shifted by the slide offset.
    /// </summary>
    protected FixedVector2 GetChaosTroopsPanelPos()
    {
        return new FixedVector2(Stage.ScreenWidth - m_troopsPanel.Width / 2 + GetChaosTroopsPanelOffsetX(),
                           m_troopsPanel.Height / 2);
    }

    /// <summary>
    /// Picks the side's three warrior types (weak, average, strong) and stores whether each can be
    /// acquired, then enables or disables the matching counter. Setup calls it after the counters
    /// and the marketplace exist, and every successful item purchase calls it again.
    /// </summary>
    protected void UpdateWarriorAvailability()
    {
        if (m_game.SharedState.Side == ESide.Order)
        {
            m_bCanPlayerHaveWeakWarriors = CanAquireWarrior(EMarketplaceItem.Warrior_Mercenary, EWarrior.Mercenary);
            m_bCanPlayerHaveAverageWarriors = CanAquireWarrior(EMarketplaceItem.Warrior_Knight, EWarrior.Knight);
            m_bCanPlayerHaveStrongWarriors = CanAquireWarrior(EMarketplaceItem.Warrior_Paladin, EWarrior.Paladin);
        }
        else
        {
            m_bCanPlayerHaveWeakWarriors = CanAquireWarrior(EMarketplaceItem.Warrior_Goblin, EWarrior.Goblin);
            m_bCanPlayerHaveAverageWarriors = CanAquireWarrior(EMarketplaceItem.Warrior_Orc, EWarrior.Orc);
            m_bCanPlayerHaveStrongWarriors = CanAquireWarrior(EMarketplaceItem.Warrior_Mutant, EWarrior.Mutant);
        }

        if (m_WarriorWeakCountText != null && m_bCanPlayerHaveWeakWarriors)
        {
            m_WarriorWeakCountText.Enable();
        }
        else
        {
            m_WarriorWeakCountText.Disable();
        }

        if (m_WarriorAverageCountText != null && m_bCanPlayerHaveAverageWarriors)
        {
            m_WarriorAverageCountText.Enable();
        }
        else
        {
            m_WarriorAverageCountText.Disable();
        }

        if (m_WarriorStrongCountText != null && m_bCanPlayerHaveStrongWarriors)
        {
            m_WarriorStrongCountText.Enable();
        }
        else
        {
            m_WarriorStrongCountText.Disable();
        }
    }

    #region Setup

    /// <summary>
    /// Creates every GUI element for the player's side. Order gets a split top panel; Chaos gets a
    /// troops panel on the right and a resources panel on the left. Later steps read earlier ones:
    /// Chaos text positions use the resources panel's centre, warrior availability needs the
    /// marketplace, and the purchase panels need the offer expiry. Must run once before Update or
    /// any handler.
    /// </summary>
    public void Setup(World world)
    {
        #region Size and position only depends on the player's side

        if (m_game.SharedState.Side == ESide.Order)
        {
            m_topPanelLeft = world.Sprites.Create();
            m_topPanelLeft.Texture = m_battle.m_texAllGUIPics[0];
            m_topPanelLeft.ResizeToTexture();
            // Width and height are scaled by different factors, FixX for width and FixNoStretch
            // for height, matching the FixX offsets used for this bar in UpdateOrderTopPanel.
            m_topPanelLeft.Width *= Stage.FixX;
            m_topPanelLeft.Height *= Stage.FixNoStretch;


            // The two halves meet at ScreenWidth/2: the left half is centred half its width left
            // of it, and the right half half its width right of it.
            m_topPanelLeft.CenterPos = new FixedVector2((Stage.ScreenWidth - m_topPanelLeft.Width) / 2,
                                                   m_topPanelLeft.Height / 2);
            m_topPanelLeft.Depth = 12;


            m_topPanelRight = world.Sprites.Create();
            m_topPanelRight.Texture = m_battle.m_texAllGUIPics[1];
            m_topPanelRight.ResizeToTexture();
            m_topPanelRight.Width *= Stage.FixX;
            m_topPanelRight.Height *= Stage.FixNoStretch;

            m_topPanelRight.CenterPos = new FixedVector2((Stage.ScreenWidth + m_topPanelRight.Width) / 2,
                                                    m_topPanelRight.Height / 2);
            m_topPanelRight.Depth = 12;
        }
        else
        {
            m_troopsPanel = world.Sprites.Create();
            m_troopsPanel.Texture = m_battle.m_texAllGUIPics[1];
            // The troops panel's size must be set before GetChaosTroopsPanelPos reads its width.
            m_troopsPanel.ResizeToTextureFixNoStretch();
            m_troopsPanel.CenterPos = GetChaosTroopsPanelPos();
            m_troopsPanel.Depth = 12;

            m_resourcesPanel = world.Sprites.Create();
            m_resourcesPanel.Texture = m_battle.m_texAllGUIPics[0];
            m_resourcesPanel.ResizeToTextureFixNoStretch();
            // Width and height are floored to whole values, and GetChaosResourcesPanelPos also
            // floors half the width, so the panel centre sits on whole units.
            m_resourcesPanel.Width = MathFixed.FloorToInt(m_resourcesPanel.Width);
            m_resourcesPanel.Height = MathFixed.FloorToInt(m_resourcesPanel.Height);

            m_resourcesPanel.CenterPos = GetChaosResourcesPanelPos();
            m_resourcesPanel.Depth = 12;
        }

        #endregion

        #region Resource 1 count text setup

        // Food counter. It zooms when its value increases, up to the resources max zoom, and its
        // FlashValue is the side's food limit.
        m_resource1ValueText = new CountText(m_battle, 20);
        m_resource1ValueText.Text.Value = String.Empty;
        m_resource1ValueText.ZoomOnGreaterValue = true;
        m_resource1ValueText.MaxZoom = Global.Consts.UI.CountText.MaxZoom.Resources;
        m_resource1ValueText.Scale = 0.71875f;
        m_resource1ValueText.Text.Depth = 14;

        if (m_game.SharedState.Side == ESide.Order)
        {
            m_resource1ValueText.FlashValue = m_battle.Resources.OrderFood.GetMaxLimit ();
            m_resource1ValueText.CenterPos = new FixedVector2((235) * Stage.FixX, (28) * Stage.FixNoStretch);
        }
        else
        {
            m_resource1ValueText.FlashValue = m_battle.Resources.ChaosFood.GetMaxLimit ();
            // Needs m_resourcesPanel to be positioned already, which the Chaos branch above does.
            m_resource1ValueText.CenterPos = GetChaosRes1TextPos();
        }

        #endregion

        #region Divine resource count text setup

        // Divine resource counter: faith for Order and rage for Chaos, each with its own colour
        // and limit.
        m_divineResourceValueText = new CountText(m_battle, 20);
        m_divineResourceValueText.Text.Value = String.Empty;
        m_divineResourceValueText.ZoomOnGreaterValue = true;
        m_divineResourceValueText.MaxZoom = Global.Consts.UI.CountText.MaxZoom.Resources;
        m_divineResourceValueText.Scale = 0.71875f;
        m_divineResourceValueText.Text.Depth = 14;

        if (m_game.SharedState.Side == ESide.Order)
        {
            m_divineResourceValueText.CenterPos = new FixedVector2((100) * Stage.FixX, (30) * Stage.FixNoStretch);
            m_divineResourceValueText.Text.Colour = Global.Consts.UI.FontColour.DefaultOrder;
            m_divineResourceValueText.FlashValue = m_battle.Resources.Faith.GetMaxLimit ();
        }
        else
        {
            m_divineResourceValueText.CenterPos = GetChaosDivineResTextPos();
            m_divineResourceValueText.Text.Colour = Global.Consts.UI.FontColour.RageRes;
            m_divineResourceValueText.FlashValue = m_battle.Resources.Rage.GetMaxLimit ();
        }

        #endregion

        #region Warriors count texts setup

        // The warrior counters start at 0. Their positions here are only initial, because
        // UpdateOrderTopPanel or UpdateChaosGUITextPositions overwrites them every frame.
        m_WarriorWeakCountText = new CountText(m_battle, 20);
        m_WarriorWeakCountText.Value = 0;
        m_WarriorWeakCountText.CenterPos = m_game.SharedState.Side != ESide.Order
                                           ? new FixedVector2(
                                                 Stage.ScreenWidth - (22)*Stage.FixNoStretch,
                                                 (78)*Stage.FixNoStretch)
                                           : new FixedVector2(
                                                 Stage.ScreenWidth - (35)*Stage.FixX,
                                                 (38)*Stage.FixNoStretch);

        m_WarriorWeakCountText.Scale = 0.71875f;
        m_WarriorWeakCountText.Text.Depth = 14;

        m_WarriorAverageCountText = new CountText(m_battle, 20);
        m_WarriorAverageCountText.Value = 0;
        m_WarriorAverageCountText.CenterPos = m_game.SharedState.Side != ESide.Order
                                              ? new FixedVector2(Stage.ScreenWidth - (101)*Stage.FixNoStretch,
                                                            (68)*Stage.FixNoStretch)
                                              : new FixedVector2(Stage.ScreenWidth - (128)*Stage.FixX,
                                                            (29)*Stage.FixNoStretch);
        m_WarriorAverageCountText.Scale = 0.71875f;
        m_WarriorAverageCountText.Text.Depth = 14;

        m_WarriorStrongCountText = new CountText(m_battle, 20);
        m_WarriorStrongCountText.Value = 0;
        m_WarriorStrongCountText.CenterPos = m_game.SharedState.Side != ESide.Order
                                             ? new FixedVector2(
                                                 Stage.ScreenWidth - (165)*Stage.FixNoStretch,
                                                 (58)*Stage.FixNoStretch)
                                             : new FixedVector2(
                                                 Stage.ScreenWidth - (236)*Stage.FixX,
                                                 (26)*Stage.FixNoStretch);
        m_WarriorStrongCountText.Scale = 0.71875f;
        m_WarriorStrongCountText.Text.Depth = 14;

        #endregion

        #region Other GUI part setup (buttons etc...)

        if (m_game.SharedState.Side == ESide.Order)
        {
            m_spriteMissionsBtn = world.Sprites.Create();
            // Outside Multiplayer and AIAutomatch the button shows the surrender picture; in those
            // two modes it shows the resume picture.
            EOrderGameplayGUIPics eResumeSurrenderPic =
                m_game.SharedState.GameType != EGameType.Multiplayer &&
                m_game.SharedState.GameType != EGameType.AIAutomatch
                    ? EOrderGameplayGUIPics.SurrenderOrder
                    : EOrderGameplayGUIPics.ResumeOrder;
            m_spriteMissionsBtn.Texture = m_battle.m_texAllGUIPics[(int) eResumeSurrenderPic];
            m_spriteMissionsBtn.ResizeToTextureFixNoStretch();
            m_spriteMissionsBtn.Depth = 14;


            m_spriteCombatBtn = world.Sprites.Create();
            m_spriteCombatBtn.Texture = m_battle.m_texAllGUIPics[(int) EOrderGameplayGUIPics.EnableCombat];
            m_spriteCombatBtn.ResizeToTexture();
            m_spriteCombatBtn.Width *= Stage.FixX;
            m_spriteCombatBtn.Height *= Stage.FixNoStretch;
            m_spriteCombatBtn.Depth = 14;
        }
        else
        {
            m_spriteMissionsBtn = world.Sprites.Create();
            EChaosGameplayGUIPics eResumeSurrenderPic =
                m_game.SharedState.GameType != EGameType.Multiplayer &&
                m_game.SharedState.GameType != EGameType.AIAutomatch
                    ? EChaosGameplayGUIPics.SurrenderChaos
                    : EChaosGameplayGUIPics.ResumeChaos;
            m_spriteMissionsBtn.Texture = m_battle.m_texAllGUIPics[(int) eResumeSurrenderPic];
            m_spriteMissionsBtn.ResizeToTextureFixNoStretch();
            m_spriteMissionsBtn.Depth = 14;

            m_spriteCombatBtn = world.Sprites.Create();
            m_spriteCombatBtn.Texture = m_battle.m_texAllGUIPics[(int) EOrderGameplayGUIPics.EnableCombat];
            m_spriteCombatBtn.ResizeToTextureFixNoStretch();
            m_spriteCombatBtn.Depth = 14;
        }

        // The clock is repositioned every frame by the side's layout method through its Update
        // call.
        m_battleClock = new BattleClock(world, m_battle);

        // The hit area is a circle at the sprite centre with radius (width + height)/4, the mean
        // of the half extents; an 80×60 sprite gets radius 35. UpdateCombatButton moves the circle
        // with the sprite each frame.
        m_spriteCombatBtn.ScreenArea = new ScreenAreaCircle(m_spriteCombatBtn.CenterPos.x, m_spriteCombatBtn.CenterPos.y,
                                                            (m_spriteCombatBtn.Width + m_spriteCombatBtn.Height) / 4);

        m_btnCombat = ButtonFactory.CreateMainMenuButton(m_spriteCombatBtn);
        m_btnCombat.OnClickEvent += OnToggleCombat;
        m_btnCombat.ClickSound = m_battle.m_sndMenuClick;
        m_relatedButtons.Add(m_btnCombat);


        // Tutorials get no missions button. Its sprite is still placed each frame through the null
        // branch in the layout code.
        if (!m_battle.IsTutorialEnabled())
        {
            m_btnMissions = ButtonFactory.CreateMainMenuButton (m_spriteMissionsBtn);
            m_btnMissions.OnClickEvent += TogglePauseButtonAction;
            m_relatedButtons.Add (m_btnMissions);
        }

        m_loadingToPlay.Init(m_battle, m_game.World, 27);
        // Resets the related buttons when the loading screen finishes showing.
        m_loadingToPlay.DoneShowingLoadingEvent += OnDoneShowingLoadingEvent;

        // Surrender confirmation. Confirm quits the battle; close returns to the pause panel, or
        // resumes in multiplayer.
        m_messageBoxSurrender =
            new MessageBox(m_battle, m_battle.CommonElements,
                           480 * Stage.FixNoStretch,
                           120 * Stage.FixNoStretch,
                           m_battle.CommonElements.m_texBtnEmpty[0],
                           m_battle.CommonElements.m_texBtnX, 20, 
                           m_battle.Game.SharedState.Texts.GetText("AreYouSure"),
                           m_battle.Game.SharedState.Texts.GetText("DoYouReallyWantToAbandon"),
                           m_battle.Game.SharedState.Texts.GetText("Surrender"));

        m_messageBoxSurrender.BtnConfirm.OnClickEvent += QuitButtonAction;
        m_messageBoxSurrender.BtnClose.OnClickEvent += CloseSurrenderBoxButtonAction;
        m_messageBoxSurrender.RelatedButtons.DefaultClickSound = m_battle.m_sndMenuClick;

        // The marketplace must exist before UpdateWarriorAvailability below, which reads its
        // available item types.
        m_marketplace = new BattleMarket(m_game, m_battle, m_currentResources);
        m_marketplace.Setup();

        m_textObjective = world.Texts.Create();
        m_spriteObjectivePanel = world.Sprites.Create();

        m_textObjective.Font = m_battle.CommonElements.FontSmall;
        m_textObjective.CenterPos = GetObjectivePanelPos();

        m_spriteObjectivePanel.Texture = m_battle.m_texObjectivePanel;
        m_spriteObjectivePanel.CenterPos = GetObjectivePanelPos();

        // The objective text and sprite start transparent; UpdateObjectivePanel raises their alpha
        // once m_bObjectiveVisible is set.
        m_textObjective.Alpha = 0;
        m_textObjective.Colour = Color.black;
        m_textObjective.Scale = 0.7f;
        m_textObjective.Depth = 11;

        m_spriteObjectivePanel.Alpha = 0;
        m_spriteObjectivePanel.Scale = 1;
        m_spriteObjectivePanel.Depth = 10;
        m_spriteObjectivePanel.ResizeToTextureFixNoStretch();
        // Full-screen white rectangle used for the screenshot flash, starting fully transparent.
        m_rectScreenshotFlash = m_game.World.Rectangles.Create();
        m_rectScreenshotFlash.ResizeToFullScreen();
        m_rectScreenshotFlash.Colour = Color.white;
        m_rectScreenshotFlash.Alpha = 0;
        m_rectScreenshotFlash.Depth = 23;

        // The radial context menu is created only when Global.Defines.IsBattleTowers1 is false;
        // Update skips it while it is null.
        if (!Global.Defines.IsBattleTowers1)
        {
            m_radialContextMenu = new RadialContextMenu(m_battle, m_battle.CommonElements,
                                                        14);
        }

        // The screenshot button's position is set every frame by UpdateBtnScreenshot.
        Sprite2D sprScreenshotBtn = world.Sprites.Create();
        sprScreenshotBtn.Texture = m_battle.m_texBtnScreenshot;
        sprScreenshotBtn.ResizeToTextureFixNoStretch();
        sprScreenshotBtn.Depth = 12;

        m_btnScreenshot = ButtonFactory.CreateMainMenuButton(sprScreenshotBtn);
        m_btnScreenshot.OnClickEvent += OnScreenshotClick;
        m_relatedButtons.Add(m_btnScreenshot);

        // Screenshot destination box. The first choice saves to the device, the second posts to
        // Facebook, and close dismisses the box and resumes the battle.
        m_choiceBoxScreenshot =
            new ChoiceBox(m_battle, m_battle.CommonElements,
                          420 * Stage.FixNoStretch,
                          120 * Stage.FixNoStretch,
                          m_battle.CommonElements.m_texBtnEmpty[4],
                          m_battle.CommonElements.m_texBtnX, 20, 
                          m_battle.Game.SharedState.Texts.GetText("NicePicture"),
                          m_battle.Game.SharedState.Texts.GetText("WhereWouldYouLikeToSave"),
                          m_battle.Game.SharedState.Texts.GetText("Device"),
                          m_battle.Game.SharedState.Texts.GetText("Facebook"));

        m_choiceBoxScreenshot.BtnChoice1.OnClickEvent += OnScreenshotToFileButtonClick;
        m_choiceBoxScreenshot.RelatedButtons.DefaultClickSound = m_battle.m_sndMenuClick;
        m_choiceBoxScreenshot.BtnChoice2.OnClickEvent += OnScreenshotToFacebookButtonClick;
        m_choiceBoxScreenshot.BtnClose.OnClickEvent += CloseScreenshotBoxButtonAction;

        m_battleScreenshot =
            new BattleScreenshot(
                m_battle.Game,
                m_battle.Game.World.ActiveCamera.GameObject,
                m_battle.m_texScreenshotFrame,
                m_battle.m_texBattleTowersLogo,
                m_battle.m_texQRcode,
                m_battle.CommonElements.FontSmall);
        

        UpdateWarriorAvailability();

        // The login panel and the Twitter login handler exist only on Android or iPhone builds
        // outside the editor. Cleanup removes the handler; removing a handler that was never added
        // has no effect in C#.
        if (Platform.IsUnityAndroid || Platform.IsUnityIPhone)
        {
            if (!Platform.IsUnityEditor)
            {
                // Login panel
                m_loginPanel =
                    new LoginPanel(m_battle, m_battle.CommonElements, m_battle.LoginPanelElements,
                                   21);
                m_loginPanel.BtnClose.OnClickEvent += OnLoginPanelCloseButtonClick;
                m_loginPanel.BtnClose.ClickSound = m_battle.m_sndMenuClick;
                m_loginPanel.BtnConnectFacebook.OnClickEvent += OnLoginWithFacebookClick;
                m_loginPanel.BtnConnectFacebook.ClickSound = m_battle.m_sndMenuClick;
                m_loginPanel.BtnConnectTwitter.OnClickEvent += OnLoginWithTwitterClick;
                m_loginPanel.BtnConnectTwitter.ClickSound = m_battle.m_sndMenuClick;


                TwitterManager.loginSucceededEvent += OnTwitterConnected;
            }
        }

        #endregion

        #region In game purchase panel

        // isTrippled is true only while the stored expiry lies in the future. Until
        // GetTrippleOffers replaces it, the field holds the construction time.
        bool isTrippled = m_timeTillTrippleOfferIsValid > DateTime.Now;
        m_inGamePurchasePanel =
            new InGamePurchasePanel(m_battle, m_battle.CommonElements, m_battle.SharedElements, m_battle.ShopElements, 21, isTrippled);
        m_inGamePurchasePanel.BtnClose.OnClickEvent += OnInGamePurchasePanelCloseButtonClick;
        m_inGamePurchasePanel.BtnClose.ClickSound = m_battle.m_sndMenuClick;
        m_inGamePurchasePanel.BtnConfirm1.OnClickEvent += OnInGamePurchasePanelBtnConfirm1Click;
        m_inGamePurchasePanel.BtnConfirm2.OnClickEvent += OnInGamePurchasePanelBtnConfirm2Click;
		
        // The plus buttons in the currency boxes toggle the gold or diamond purchase panel.
        m_inGamePurchasePanel.InGameCurrencyBoxes.BtnGoldPlus.OnClickEvent += OnPurchaseGoldCurrency;
        m_inGamePurchasePanel.InGameCurrencyBoxes.BtnGoldPlus.ClickSound = m_sndMenuClick;
        m_inGamePurchasePanel.InGameCurrencyBoxes.BtnDiamondPlus.OnClickEvent += OnPurchaseDiamondsCurrency;
        m_inGamePurchasePanel.InGameCurrencyBoxes.BtnDiamondPlus.ClickSound = m_sndMenuClick;
		
        #endregion

        #region Purchase panels

        // Loads the offer expiry before it is passed to both currency panels.
        GetTrippleOffers();

        m_goldPurchasePanel = new PurchasePanel(m_battle, null,
                                                m_battle.CommonElements, m_battle.SharedElements,
                                                ECurrency.Gold, m_timeTillTrippleOfferIsValid, 23);
        // Both currency panels and both out-of-currency boxes close through
        // OnPanelCloseButtonClick, which closes whatever the PanelManager shows as current.
        m_goldPurchasePanel.BtnClose.OnClickEvent += OnPanelCloseButtonClick;
        m_goldPurchasePanel.RelatedButtons.DefaultClickSound = m_sndMenuClick;

        m_diamondsPurchasePanel = new PurchasePanel(m_battle, null,
                                                    m_battle.CommonElements, m_battle.SharedElements,
                                                    ECurrency.Diamonds, m_timeTillTrippleOfferIsValid, 23);
        m_diamondsPurchasePanel.BtnClose.OnClickEvent += OnPanelCloseButtonClick;
        m_diamondsPurchasePanel.RelatedButtons.DefaultClickSound = m_sndMenuClick;

        m_messageBoxOutOfDiamonds = new InsufficientResourcesMessageBox(m_battle, m_battle.CommonElements, m_battle.CommonElements.m_texCurrency[(int)ECurrency.Diamonds],
                                                                    m_game.SharedState.Texts.GetText ("NotEnoughDiamonds"),
                                                                    m_game.SharedState.Texts.GetText ("WouldYouLikeToPurchaseMore"),
                                                                    m_game.SharedState.Texts.GetText ("Sure"),
                                                                    27);
        m_messageBoxOutOfDiamonds.BtnClose.OnClickEvent += OnPanelCloseButtonClick;
        // Confirming an out-of-currency box opens the matching purchase panel in its place.
        m_messageBoxOutOfDiamonds.BtnConfirm.OnClickEvent += OnDesireToPurchaseDiamondsCurrency;
        m_messageBoxOutOfDiamonds.RelatedButtons.DefaultClickSound = m_sndMenuClick;

        m_messageBoxOutOfGold = new InsufficientResourcesMessageBox(m_battle, m_battle.CommonElements, m_battle.CommonElements.m_texCurrency [(int)ECurrency.Gold],
                                                                    m_game.SharedState.Texts.GetText ("NotEnoughGold"),
                                                                    m_game.SharedState.Texts.GetText ("WouldYouLikeToPurchaseMore"),
                                                                    m_game.SharedState.Texts.GetText ("Sure"),
                                                                    27);
        m_messageBoxOutOfGold.BtnClose.OnClickEvent += OnPanelCloseButtonClick;
        m_messageBoxOutOfGold.BtnConfirm.OnClickEvent += OnDesireToPurchaseGoldCurrency;
        m_messageBoxOutOfGold.RelatedButtons.DefaultClickSound = m_sndMenuClick;

        #endregion

        #region Reward box

        // Reward box. Its confirm button credits the reward, and the click plays the gold reward
        // sound.
        m_messageReward = new RewardMessageBox(m_battle,m_battle.CommonElements, 27);
        m_messageReward.BtnConfirm.OnClickEvent += OnRewardButtonClick;
        m_messageReward.BtnConfirm.ClickSound = m_battle.SharedElements.m_sndGoldReward;

        #endregion
    }
        
    #region Panels

    /// <summary>
    /// Closes whatever panel the PanelManager holds as current, which need not be the panel whose
    /// button was clicked.
    /// </summary>
    public void OnPanelCloseButtonClick (System.Object sender, EventArgs e)
    {
        m_panelManager.CloseCurrentPanel();
    }

    /// <summary>
    /// Acts as a toggle: closes the gold panel if it is current, otherwise shows it.
    /// </summary>
    public void OnPurchaseGoldCurrency (System.Object sender, EventArgs e)
    {
        if (m_panelManager.CurrentPanel == m_goldPurchasePanel)
        {
            OnPanelCloseButtonClick(sender, e);
        }
        else
        {
            m_panelManager.ShowPanel (m_goldPurchasePanel);
        }
    }

    /// <summary>
    /// Diamond counterpart of OnPurchaseGoldCurrency, with the same toggle rule.
    /// </summary>
    public void OnPurchaseDiamondsCurrency (System.Object sender, EventArgs e)
	{
        if (m_panelManager.CurrentPanel == m_diamondsPurchasePanel)
        {
            OnPanelCloseButtonClick(sender, e);
        }
        else
        {
            m_panelManager.ShowPanel (m_diamondsPurchasePanel);
        }
    }

    /// <summary>
    /// Unlike OnPurchaseGoldCurrency, this always shows the panel.
    /// </summary>
    protected void OnDesireToPurchaseGoldCurrency (System.Object sender, EventArgs e)
    {
        m_panelManager.ShowPanel (m_goldPurchasePanel);
    }

    protected void OnDesireToPurchaseDiamondsCurrency (System.Object sender, EventArgs e)
	{
        m_panelManager.ShowPanel (m_diamondsPurchasePanel);
    }

    /// <summary>
    /// Credits the reward: Diamonds go to the diamond balance, and any other reward type goes to
    /// gold. Earnings are reported to Wrappers unless the income came from a purchase. The game is
    /// then told the income was handed out before the panel stack is unwound.
    /// </summary>
    protected void OnRewardButtonClick(System.Object sender, EventArgs e)
	{
		if ( m_messageReward.Reward is Diamonds )
		{		
            m_game.SharedState.PlayerDiamonds.Add ( m_messageReward.Reward );
            if ( m_messageReward.RewardReason != IngameResourcesIncome.EReason.Purchase )
            {
                Wrappers.OnEarningGameCurrency(m_messageReward.Reward);
            }
		}
		else
		{
            m_game.SharedState.PlayerGold.Add (m_messageReward.Reward);
            if (m_messageReward.RewardReason != IngameResourcesIncome.EReason.Purchase)
			{
                Wrappers.OnEarningGameCurrency(m_messageReward.Reward);
			}
        }

		m_game.OnIngameResourcesIncomeGiven ();
		
		
		// If no panels are hidden under the reward box, the reward box is pushed by itself, and a
		// paused battle resumes with the GUI flags cleared by CheckForRewards restored. Otherwise
		// only the current panel is closed.
		if (m_panelManager.GetHiddenPanelsCount () == 0)
		{
			m_panelManager.PushCurrentPanelByItself ();
			if (m_battle.GameState == EGameState.Paused)
			{
				m_battle.ResumeGame ();
				m_bTopGuiCanBeVisible = true;
                m_bMarketplaceCanBeVisible = true;
                m_bScreenshotBtnCanBeVisible = true;
            }
		}
		else 
		{
            m_panelManager.CloseCurrentPanel ();
		}
    }
    
    #endregion

    #endregion

    /// <summary>
    /// Removes the Twitter handler added in Setup, so the static event stops calling into this
    /// instance.
    /// </summary>
    public void Cleanup(World world)
    {
        TwitterManager.loginSucceededEvent -= OnTwitterConnected;
    }
    
    #region Top GUI updating

    /// <summary>
    /// Lays out the Order top bar each frame. Each half is resized to a screen rectangle around the
    /// current panel centre: the left half from x −0.5 to ScreenWidth/2 and the right half from
    /// ScreenWidth/2 + 0.5 to ScreenWidth − 0.5. Counters, buttons, the clock and the resource
    /// texts are then placed at fixed offsets from that centre, so they slide with the panel.
    /// </summary>
    protected void UpdateOrderTopPanel()
    {
        FixedVector2 vecOrderTopPanelPos = GetOrderTopPanelPos();

        m_topPanelLeft.ResizeToScreenPixelArea(-0.5f,
                                               vecOrderTopPanelPos.y - m_topPanelLeft.Height / 2 - 0.25f,
                                               Stage.ScreenWidth / 2,
                                               vecOrderTopPanelPos.y + m_topPanelLeft.Height / 2 - 1.25f);

        m_topPanelRight.ResizeToScreenPixelArea(Stage.ScreenWidth / 2 + 0.5f,
                                                vecOrderTopPanelPos.y - m_topPanelRight.Height / 2 - 0.25f,
                                                Stage.ScreenWidth - 0.5f,
                                                vecOrderTopPanelPos.y + m_topPanelRight.Height / 2 - 1.25f);

        m_WarriorWeakCountText.CenterPos = vecOrderTopPanelPos + new FixedVector2((367)*Stage.FixX,
                                                                             (-17)*Stage.FixNoStretch);
        m_WarriorAverageCountText.CenterPos = vecOrderTopPanelPos + new FixedVector2((273)*Stage.FixX,
                                                                                (-27)*Stage.FixNoStretch);
        m_WarriorStrongCountText.CenterPos = vecOrderTopPanelPos + new FixedVector2((166)*Stage.FixX,
                                                                               (-29)*Stage.FixNoStretch);

        FixedVector2 vecBtnMissionsPos = vecOrderTopPanelPos + new FixedVector2((-78)*Stage.FixX, (-23)*Stage.FixNoStretch);

        // With no missions button, as in tutorials, only the sprite is moved.
        if (m_btnMissions != null)
        {
            m_btnMissions.SetPositionForAllStates (vecBtnMissionsPos);
            m_btnMissions.UpdateSurface ();
        }
        else
        {
            m_spriteMissionsBtn.CenterPos = vecBtnMissionsPos;
        }

        m_battleClock.Update(vecOrderTopPanelPos +
                             new FixedVector2((76.5f)*Stage.FixX, (-23)*Stage.FixNoStretch));

        m_btnCombat.SetPositionForAllStates (vecOrderTopPanelPos + new FixedVector2((0)*Stage.FixX,
                                                                               m_spriteCombatBtn.Height/2 -
                                                                               (47)*Stage.FixNoStretch));
        m_btnCombat.UpdateSurface ();

        m_resource1ValueText.CenterPos = vecOrderTopPanelPos + new FixedVector2((-165)*Stage.FixX, (-28)*Stage.FixNoStretch);
        m_divineResourceValueText.CenterPos = vecOrderTopPanelPos + new FixedVector2((-300)*Stage.FixX, (-25)*Stage.FixNoStretch);
    }

    #endregion
    
    /// <summary>
    /// The screenshot button shows only when allowed and active, with the pause menu fully hidden,
    /// the GUI phase at max and no capture being built. Its y follows phase^2.5 between 60·FixY
    /// below the screen bottom and 60·FixNoStretch above it; phase 0.5 gives about 0.18 of the way.
    /// </summary>
    protected void UpdateBtnScreenshot(FixedPoint fDeltaTime)
    {
        bool bVisible = m_bScreenshotBtnCanBeVisible && m_btnScreenshot.Active && m_pauseMenuPhase.IsAtMin() && m_GUIPhase.IsAtMax() && !m_battleScreenshot.IsBuildingScreenshot();

        m_BtnScreenshotPhase.IncrementOrDecrement (bVisible, fDeltaTime,
                                              Global.Consts.UI.Screenshot.ShowDuration,
                                              Global.Consts.UI.Screenshot.HideDuration);

        FixedPoint fHiddenY = Stage.ScreenHeight + (60)*Stage.FixY;
        FixedPoint fVisibleY = Stage.ScreenHeight - (60)*Stage.FixNoStretch;

        FixedPoint fVal = MathFixed.Pow(m_BtnScreenshotPhase.Value, 2.5f);

        m_btnScreenshot.SetPositionForAllStates(new FixedVector2(Stage.ScreenWidth - (60)*Stage.FixX,
                                           MathFixed.Lerp(fHiddenY, fVisibleY, fVal)));
    }

    /// <summary>
    /// Screenshot flash state machine. While m_bUpdateFlash is set, the flash phase rises and the
    /// rectangle's alpha follows InvValue, fading from the full white set by OnScreenshotClick.
    /// When the phase reaches max, it is reset to MIN for the next shot, the battle is unfrozen and
    /// immediately paused, the destination box appears, and the flash stops.
    /// </summary>
    protected void UpdateFlash(FixedPoint fDeltaTime)
    {
        if (m_bUpdateFlash)
        {
            if (!m_ScreenshotFlashPhase.IsAtMax())
            {
                if (m_bIgnoreFirstFlashUpdate)
                {
                    m_bIgnoreFirstFlashUpdate = false;
                }
                else
                {
                    m_ScreenshotFlashPhase.Increment(fDeltaTime, Global.Consts.UI.Screenshot.FlashDuration);
                }

                m_rectScreenshotFlash.Alpha = m_ScreenshotFlashPhase.InvValue;
            }
            else
            {
                m_ScreenshotFlashPhase.Value = Phase.MIN;

                // Unfreeze then pause: the battle leaves the frozen state entered in
                // OnScreenshotClick but stays stopped while the choice box is open.
                // CloseScreenshotBoxButtonAction resumes it.
                m_battle.UnfreezeGame();
                m_battle.PauseGame();
                m_choiceBoxScreenshot.Visible = true;

                m_bUpdateFlash = false;
            }
        }
    }

    #region Facebook & Twitter

    /// <summary>
    /// Callback for a completed Facebook connect; does nothing unless publishing is now possible.
    /// The login rewards are granted only while FacebookLoginRewarded is false: gold and diamonds
    /// are credited, reported and logged, and the flag is set. It then hides the login panel,
    /// queues the screenshot for Facebook and closes the screenshot box, which resumes the battle.
    /// </summary>
    protected void OnFacebookConnected()
    {
        if (!m_battle.Game.MainServerCommunications.CanPublishOnFacebook())
        {
            return;
        }
        
        if (!m_battle.Game.SharedState.FacebookLoginRewarded)
        {
            m_battle.Game.SharedState.PlayerGold.Add(Global.Consts.Rewards.SocialNetworks.FacebookLoginGold);
            Wrappers.OnEarningGameCurrency(Global.Consts.Rewards.SocialNetworks.FacebookLoginGold);
            m_battle.Game.SharedState.PlayerDiamonds.Add(Global.Consts.Rewards.SocialNetworks.FacebookLoginDiamonds);
            Wrappers.OnEarningGameCurrency(Global.Consts.Rewards.SocialNetworks.FacebookLoginDiamonds);
            
            m_battle.Game.MainServerCommunications
                .SendIngameTransactionMessage("Battle", "Reward", "Login", "Facebook", Global.Consts.Rewards.SocialNetworks.FacebookLoginGold);
            m_battle.Game.MainServerCommunications
                .SendIngameTransactionMessage("Battle", "Reward", "Login", "Facebook", Global.Consts.Rewards.SocialNetworks.FacebookLoginDiamonds);
            
            m_battle.Game.SharedState.FacebookLoginRewarded = true;
            m_battle.Game.SoundPlayer.PlayOneShot(m_battle.m_sndGoldReward);

            Wrappers.OnFacebookConnected();
        }

        m_loginPanel.Visible = false;
        m_loginPanel.ConnectedToFacebook = true;
        m_bSaveScreenshotToFacebook = true;
        CloseScreenshotBoxButtonAction(this, null);
        m_loginPanel.UpdateConnectionButtons();
    }

    /// <summary>
    /// Handler for the static TwitterManager login event. It grants the Twitter login rewards only
    /// while TwitterLoginRewarded is false, then marks the login panel connected if one exists.
    /// </summary>
    protected void OnTwitterConnected(string username)
    {
        m_battle.Game.FollowTalriTecOnTwitter ();
        
        if (!m_battle.Game.SharedState.TwitterLoginRewarded)
        {
            m_battle.Game.SharedState.PlayerGold.Add(Global.Consts.Rewards.SocialNetworks.TwitterLoginGold);
            Wrappers.OnEarningGameCurrency(Global.Consts.Rewards.SocialNetworks.TwitterLoginGold);
            m_battle.Game.SharedState.PlayerDiamonds.Add(Global.Consts.Rewards.SocialNetworks.TwitterLoginDiamonds);
            Wrappers.OnEarningGameCurrency(Global.Consts.Rewards.SocialNetworks.TwitterLoginDiamonds);
            
            m_battle.Game.MainServerCommunications
                .SendIngameTransactionMessage("Battle", "Reward", "Login", "Twitter", Global.Consts.Rewards.SocialNetworks.TwitterLoginGold);
            m_battle.Game.MainServerCommunications
                .SendIngameTransactionMessage("Battle", "Reward", "Login", "Twitter", Global.Consts.Rewards.SocialNetworks.TwitterLoginDiamonds);
            
            m_battle.Game.SharedState.TwitterLoginRewarded = true;
            m_battle.Game.SoundPlayer.PlayOneShot(m_battle.m_sndGoldReward);

            Wrappers.OnTwitterConnected();
        }

        if (m_loginPanel != null)
        {
            m_loginPanel.ConnectedToTwitter = true;
            m_loginPanel.UpdateConnectionButtons ();
        }
    }

    #endregion

    #region Handle the Login Panel - user login in and out of social networks

    /// <summary>
    /// Starts a Facebook connect only when publishing is not yet possible; OnFacebookConnected runs
    /// when the connect completes.
    /// </summary>
    private void OnLoginWithFacebookClick(System.Object sender, EventArgs e)
    {
        if (!m_battle.Game.MainServerCommunications.CanPublishOnFacebook())
        {
            m_battle.Game.MainServerCommunications.ConnectToFacebook(OnFacebookConnected);
        }
    }

    /// <summary>
    /// Shows the Twitter login dialog only when the network is reachable and the user is not
    /// already logged in.
    /// </summary>
    private void OnLoginWithTwitterClick(System.Object sender, EventArgs e)
    {
        if (Network.EnsureIsReachable(m_game))
        {
            if (m_game.TwitterWrapper.isLoggedIn() == false)
            {
                m_game.TwitterWrapper.showLoginDialog();
            }
        }
    }

    /// <summary>
    /// Returns from the login panel to the screenshot destination box.
    /// </summary>
    private void OnLoginPanelCloseButtonClick(System.Object sender, EventArgs e)
    {
        m_loginPanel.Visible = false;
        m_choiceBoxScreenshot.Visible = true;
    }

    #endregion
    
    #region Purchasing stuff

    /// <summary>
    /// All three entry points set up the in-game purchase panel for their target and then share
    /// SetupGUIForPurchase.
    /// </summary>
    public void ShowItemPurchase(MarketplaceItem marketItem)
    {
        m_inGamePurchasePanel.Setup(marketItem);
        SetupGUIForPurchase();
    }

    public void ShowResourcePurchase(EBattleResource eResource)
    {
        m_inGamePurchasePanel.Setup(eResource);
        SetupGUIForPurchase();
    }

    public void ShowResourcePurchase(MarketplaceItem marketItem, int nRequiredAmount)
    {
        m_inGamePurchasePanel.Setup(marketItem, nRequiredAmount);
        SetupGUIForPurchase();
    }

    /// <summary>
    /// Shows the in-game purchase panel. Unless a battle intro is running, it also freezes the
    /// battle, disables input, attack and the missions button, forces the basic overlay, and hides
    /// the top GUI, marketplace and screenshot button. OnInGamePurchasePanelCloseButtonClick undoes
    /// each of these steps.
    /// </summary>
    public void SetupGUIForPurchase()
    {
        m_panelManager.ShowPanel (m_inGamePurchasePanel);
        m_battle.Game.SoundPlayer.PlayOneShot(m_sndMenuClick);
        
        m_relatedButtons.Reset();

        if (!m_battle.HasBattleIntro)
        {
            m_battle.FreezeGame();
            m_battle.BattleInput.Enabled = false;
            
            AttackEnabled = false;
            if (m_btnMissions != null) m_btnMissions.Active = false;
            m_battle.Overlay.ForceShowBasic = true;
            
            m_bTopGuiCanBeVisible = false;
            m_bMarketplaceCanBeVisible = false;
            m_bScreenshotBtnCanBeVisible = false;
        }
    }

    protected void OnInGamePurchasePanelCloseButtonClick(System.Object sender, EventArgs e)
    {
        // A real button click passes event args and resets the pending purchase states. Internal
        // calls pass null, so the states survive for AfterPurchaseAction to read.
        if (e != null)
        {
            m_battle.BattleInput.InGamePurchaseStates = new InGamePurchaseStates ();
        }

        m_panelManager.CloseCurrentPanel();
        m_relatedButtons.Reset();

        if (!m_battle.HasBattleIntro)
        {
            m_battle.UnfreezeGame();
            m_battle.BattleInput.Enabled = true;

            AttackEnabled = true;
            if (m_btnMissions != null) m_btnMissions.Active = true;
            m_battle.Overlay.ForceShowBasic = false;

            m_bTopGuiCanBeVisible = true;
            m_bMarketplaceCanBeVisible = true;
            m_bScreenshotBtnCanBeVisible = true;
        }
    }

    /// <summary>
    /// First purchase option. With an item selected it buys a full unlock; otherwise it buys
    /// PurchaseAmount1 of a battle resource. On success the transaction is logged with the inverted
    /// price, as "Enable" if the item was already unlocked and "Unlock" otherwise, and the panel
    /// closes. On failure only a click sound plays, because the out-of-currency box is already
    /// showing.
    /// </summary>
    protected void OnInGamePurchasePanelBtnConfirm1Click(System.Object sender, EventArgs e)
    {
        bool bSuccess;

        if (m_inGamePurchasePanel.UnlockedItem != EMarketplaceItem.Unknown)
        {
            bSuccess = PurchaseItemUnlock(m_inGamePurchasePanel.UnlockedItem, m_inGamePurchasePanel.Price1);
            AfterPurchaseAction (bSuccess);

            if ( bSuccess )
            {
                if(m_inGamePurchasePanel.AlreadyUnlocked)
                {
                    m_battle.Game.MainServerCommunications.SendIngameTransactionMessage(
                        "Game", "Enable", m_inGamePurchasePanel.UnlockedItem.ToString(),
                        "-", m_inGamePurchasePanel.Price1.GetInverted() );
                }
                else
                {
                    m_battle.Game.MainServerCommunications.SendIngameTransactionMessage(
                        "Game", "Unlock", m_inGamePurchasePanel.UnlockedItem.ToString(),
                        "-", m_inGamePurchasePanel.Price1.GetInverted() );
                }

                OnInGamePurchasePanelCloseButtonClick(this, null);
            }
        } else
        {
            bSuccess = PurchaseResource(m_inGamePurchasePanel.PurchaseAmount1, m_inGamePurchasePanel.Price1);
            AfterPurchaseAction (bSuccess);

            if (bSuccess)
            {
                m_battle.Game.MainServerCommunications.SendIngameTransactionMessage(
                    "Game", "Purchase", m_inGamePurchasePanel.PurchaseAmount1.GetType().ToString(),
                    m_inGamePurchasePanel.PurchaseAmount1.ToString(),
                    m_inGamePurchasePanel.Price1.GetInverted());

                OnInGamePurchasePanelCloseButtonClick(this, null);
            }
        }

        if (!bSuccess)
        {
            m_game.SoundPlayer.PlayOneShot(m_battle.m_sndMenuClick);
        }
    }

    /// <summary>
    /// Second option: a trial of the selected item, or PurchaseAmount2 of the resource. It is
    /// logged and closed the same way as the first option, with a "Trial" entry for items.
    /// </summary>
    protected void OnInGamePurchasePanelBtnConfirm2Click(System.Object sender, EventArgs e)
    {
        bool bSuccess;

        if (m_inGamePurchasePanel.UnlockedItem != EMarketplaceItem.Unknown)
        {
            bSuccess = PurchaseItemTrial(m_inGamePurchasePanel.UnlockedItem, m_inGamePurchasePanel.Price2);
            AfterPurchaseAction (bSuccess);

            if (bSuccess)
            {
                m_battle.Game.MainServerCommunications.SendIngameTransactionMessage(
                    "Game", "Trial", m_inGamePurchasePanel.UnlockedItem.ToString(),
                    "-", m_inGamePurchasePanel.Price2.GetInverted() );

                OnInGamePurchasePanelCloseButtonClick(this, null);
            }
        }
        else
        {
            bSuccess = PurchaseResource( m_inGamePurchasePanel.PurchaseAmount2, m_inGamePurchasePanel.Price2);
            AfterPurchaseAction (bSuccess);

            if (bSuccess)
            {
                m_battle.Game.MainServerCommunications.SendIngameTransactionMessage(
                    "Game", "Purchase", m_inGamePurchasePanel.PurchaseAmount2.GetType().ToString(),
                    m_inGamePurchasePanel.PurchaseAmount2.ToString(),
                    m_inGamePurchasePanel.Price2.GetInverted());

                OnInGamePurchasePanelCloseButtonClick(this, null);
            }
        }

        if (!bSuccess)
        {
            m_game.SoundPlayer.PlayOneShot(m_battle.m_sndMenuClick);
        }
    }

    /// <summary>
    /// On success, closes the panel through the null-args path, which keeps the pending input
    /// states. If those states are ready, input is told to carry out the purchases; otherwise the
    /// unlock sound plays.
    /// </summary>
    protected void AfterPurchaseAction(bool bSuccess)
    {
        if (bSuccess)
        {
            // This needs to be done after item is enabled beacuse when player use bread there are different garrisions
            OnInGamePurchasePanelCloseButtonClick(this, null);

            if (m_battle.BattleInput.InGamePurchaseStates.HasStatesReady)
            {
                m_battle.BattleInput.InGamePurchaseStates.MakePurchases = true;
            }
            else
            {
                m_battle.Game.SoundPlayer.PlayOneShot(m_battle.m_sndUnlockItem);
            }
        }
    }

    /// <summary>
    /// Performs a trial purchase, then sets Available on the ItemManager's item data for the
    /// panel's unlocked item.
    /// </summary>
    protected bool PurchaseItemUnlock(EMarketplaceItem eItem, GameCurrency nPrice)
    {
        if (PurchaseItemTrial(eItem, nPrice))
        {
            ItemData itemData = m_battle.Game.SharedState.ItemManager.GetItemData(m_inGamePurchasePanel.UnlockedItem);
            itemData.Available = true;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Pays through SharedState.Pay. On success it enables the item in the marketplace and
    /// recomputes warrior availability. On failure it shows the out-of-gold box if the price is
    /// Gold, otherwise the out-of-diamonds box, and returns false.
    /// </summary>
    protected bool PurchaseItemTrial(EMarketplaceItem eItem, GameCurrency nPrice)
    {
        if (m_battle.Game.SharedState.Pay(nPrice))
        {
            EnableItem(eItem);
            UpdateWarriorAvailability();
            return true;
        }
        
        MessageBox messageBoxOutOfCurrency = nPrice is Gold ? m_messageBoxOutOfGold : m_messageBoxOutOfDiamonds;
        
        m_panelManager.ShowPanel (messageBoxOutOfCurrency);
        return false;
    }

    /// <summary>
    /// Same payment and failure handling as PurchaseItemTrial, but it credits nAmount to the
    /// current battle resources.
    /// </summary>
    protected bool PurchaseResource(BattleResource nAmount, GameCurrency nPrice)
    {
        if (m_battle.Game.SharedState.Pay(nPrice))
        {
            m_currentResources.Gain(nAmount);
            return true;
        }

        MessageBox messageBoxOutOfCurrency = nPrice is Gold ? m_messageBoxOutOfGold : m_messageBoxOutOfDiamonds;
        
        m_panelManager.ShowPanel (messageBoxOutOfCurrency);
        return false;
    }

    /// <summary>
    /// Marks every marketplace entry of this item type available and refreshes it, then records the
    /// type in AvailableItemTypes, which CanAquireWarrior reads.
    /// </summary>
    protected void EnableItem(EMarketplaceItem eItem)
    {
        foreach (MarketplaceItem item in m_marketplace.AllItems)
        {
            if (item.Item == eItem)
            {
                item.Available = true;
                item.UpdateItemAvailability();
            }
        }

        m_marketplace.AvailableItemTypes.Add(eItem);
    }

    #endregion

    #region Handle screenshots
    
    /// <summary>
    /// Starts a capture: it resets buttons, freezes the battle, begins capturing, shows the white
    /// flash at full alpha and disables the button until the choice box closes. UpdateFlash takes
    /// over from the next Update.
    /// </summary>
    protected void OnScreenshotClick(System.Object sender, EventArgs e)
    {
        m_relatedButtons.Reset();
        m_battle.FreezeGame();
        
        m_battleScreenshot.StartScreenshotCapturing();

        m_bIgnoreFirstFlashUpdate = true;
        m_rectScreenshotFlash.Alpha = 1;
        m_bUpdateFlash = true;
        m_btnScreenshot.Active = false;
    }

    /// <summary>
    /// Requests a file save only; Update writes the file once the capture is ready.
    /// </summary>
    protected void OnScreenshotToFileButtonClick(System.Object sender, EventArgs e)
    {
        m_bSaveScreenshotToFile = true;
        m_bSaveScreenshotToFacebook = false;
        CloseScreenshotBoxButtonAction(this, null);
    }
    
	
    /// <summary>
    /// On mobile it posts only if publishing is already allowed. Otherwise it opens the login panel
    /// in place of the choice box and returns without resuming, so the battle stays paused. Off
    /// mobile it only closes the box and leaves the save flags as they were.
    /// </summary>
    protected void OnScreenshotToFacebookButtonClick(System.Object sender, EventArgs e)
    {
        if (Platform.IsUnityAndroid || Platform.IsUnityIPhone)
        {
            if (m_battle.Game.MainServerCommunications.CanPublishOnFacebook())
            {
                m_bSaveScreenshotToFile = false;
                m_bSaveScreenshotToFacebook = true;
            }
            else
            {
                // Ask for player credentials
                m_loginPanel.Visible = true;
                m_choiceBoxScreenshot.Visible = false;
                return;
            }
        }

        CloseScreenshotBoxButtonAction(this, null);
    }
    
    /// <summary>
    /// Hides the choice box, resumes the battle and reactivates the screenshot button.
    /// </summary>
    protected void CloseScreenshotBoxButtonAction(System.Object sender, EventArgs e)
    {
        m_choiceBoxScreenshot.Visible = false;
        m_battle.ResumeGame();
        m_relatedButtons.Reset();
        m_btnScreenshot.Active = true;
    }

    #endregion

    #region Combat Switch and ToggleCombat
    
    protected void OnToggleCombat(System.Object sender, EventArgs e)
    {
        m_battle.ToggleCombat();
        m_relatedButtons.Reset();
    }

    #endregion

    #region OnDoneShowingLoading
    protected void OnDoneShowingLoadingEvent(System.Object sender, EventArgs e)
    {
        m_relatedButtons.Reset();
        m_relatedButtons.Reset();
    }
    #endregion

    #region Handling surrender, pause, unpause
    /// <summary>
    /// Replaces the pause panel with the surrender confirmation; the battle stays paused.
    /// </summary>
    protected void SurrenderButtonAction(System.Object sender, EventArgs e)
    {
        m_pauseMissionsPanel.Visible = false;
        m_messageBoxSurrender.Visible = true;
    }

    /// <summary>
    /// In multiplayer the surrender box is opened straight from play, so closing it resumes the
    /// battle. Otherwise it returns to the pause panel.
    /// </summary>
    protected void CloseSurrenderBoxButtonAction(System.Object sender, EventArgs e)
    {
        if (m_battle.Multiplayer)
        {
            m_battle.ResumeGame();
        }
        else
        {
            m_pauseMissionsPanel.Visible = true;
        }

        m_messageBoxSurrender.Visible = false;

    }

    protected void QuitButtonAction(System.Object sender, EventArgs e)
    {
        m_battle.QuitGameplay();
        // The box's hidden position is set 480·FixY less in y than its visible one before hiding,
        // so it leaves in that direction.
        m_messageBoxSurrender.HiddenPanelPos = m_messageBoxSurrender.VisiblePanelPos + new FixedVector2(0, -480 * Stage.FixY);
        m_messageBoxSurrender.Visible = false;
    }

    /// <summary>
    /// Handles the pause key or button by priority. Tutorials only toggle the skip message. During
    /// a battle intro it pauses only once the pause panel and surrender box are hidden and their
    /// visibility animations have finished. Multiplayer switches between playing and paused with
    /// the surrender box. Otherwise the first visible dialog closes, checked in this order: pause
    /// panel, surrender box, screenshot box, in-game purchase panel, PanelManager panel, login
    /// panel. With none open, the game pauses.
    /// </summary>
    public void TogglePauseButton()
    {
        if (m_battle.IsTutorialEnabled())
        {
            m_battle.Tutorial.ToggleSkipMessage();
            return;
        }

        if (m_battle.HasBattleIntro && !this.PauseMissionsPanel.Visible && !MessageBoxSurrender.Visible)
        {
            if (this.PauseMissionsPanel.VisibilityPhase.IsAtMin() && MessageBoxSurrender.VisibilityPhase.IsAtMin())
            {
                m_battle.BattleIntro.HideIntro();
                ClickPauseButton();
                m_inGamePurchasePanel.Visible = false;
            }
            return;
        }

        if (m_battle.Multiplayer)
        {
            if (m_battle.GameState == EGameState.Playing)
            {
                m_battle.PauseGame();
                m_messageBoxSurrender.Visible = true;
            }
            else
            {
                m_battle.ResumeGame();
                m_messageBoxSurrender.Visible = false;
            }
            return;
        }

        if (this.PauseMissionsPanel.Visible)
        {
            ClickResumeButton();
        }
        else if (MessageBoxSurrender.Visible)
        {
            CloseSurrenderBoxButtonAction(this, null);
        }
        else if (ChoiceBoxScreenshot.Visible)
        {
            CloseScreenshotBoxButtonAction(this, null);
        }
        else if (m_inGamePurchasePanel.Visible)
        {
            OnInGamePurchasePanelCloseButtonClick(this, null);
        }
        else if (m_panelManager.CurrentPanel != null && m_panelManager.CurrentPanel.Visible)
        {
            OnPanelCloseButtonClick(this, null);
        }
        else
        {
            if (m_loginPanel != null && m_loginPanel.Visible)
            {
                if (Platform.IsUnityAndroid || Platform.IsUnityIPhone)
                {
                    if (!Platform.IsUnityEditor)
                    {
                        OnLoginPanelCloseButtonClick(this, null);
                    }
                }
            }
            else
            {
                ClickPauseButton();
            }
        }
    }

    /// <summary>
    /// Polled from Update except in the web player. It is skipped in tutorials and intros, while
    /// the reward box is already current, and at game end. When the game has pending income, it
    /// pauses the battle and hides the GUI unless already paused or frozen, then shows the reward
    /// box with that income.
    /// </summary>
    private void CheckForRewards()
    {
        bool bInTutorial = m_battle.IsTutorialEnabled() || m_battle.HasBattleIntro;
        
        if (!bInTutorial && m_panelManager.CurrentPanel != m_messageReward && m_battle.GameState != EGameState.EndGame )
        {
            IngameResourcesIncome income = m_battle.Game.GetIngameResourcesIncome();

            if (income != null)
            {
                if (m_battle.GameState != EGameState.Paused && m_battle.GameState != EGameState.Frozen)
                {
                    m_battle.PauseGame ();
                    m_bTopGuiCanBeVisible = false;
                    m_bMarketplaceCanBeVisible = false;
                    m_bScreenshotBtnCanBeVisible = false;
                }

                m_messageReward.Setup (income);
                m_panelManager.ShowPanel (m_messageReward);
            }
        }
    }

    /// <summary>
    /// Pauses the battle and shows the pause panel, except at game end, where only the pause
    /// happens.
    /// </summary>
    private void ClickPauseButton()
    {
        if (!m_battle.IsGamePaused() && !m_battle.IsTutorialEnabled())
        {
            m_game.SoundPlayer.PlayOneShot(m_sndMenuClick);
            m_battle.PauseGame();

            if (m_battle.GameState != EGameState.EndGame)
            {
                this.PauseMissionsPanel.Visible = true;
            }
        }
    }

    /// <summary>
    /// Resumes only if the battle is paused, with a click sound.
    /// </summary>
    private void ClickResumeButton()
    {
        if (m_battle.IsGamePaused())
        {
            m_game.SoundPlayer.PlayOneShot(m_sndMenuClick);
            ResumeButtonAction(this, null);
        }
    }

    /// <summary>
    /// Guarded so a resume while the battle is not paused does nothing.
    /// </summary>
    private void ResumeButtonAction(System.Object sender, EventArgs e)
    {
       	if (m_battle.IsGamePaused())
        {
		    m_battle.ResumeGame();
		    m_pauseMissionsPanel.Visible = false;
		}
    }

    private void TogglePauseButtonAction(System.Object sender, EventArgs e)
    {
        m_relatedButtons.Reset();
        TogglePauseButton();
    }
    #endregion

    #region Strenght indicators

    /// <summary>
    /// Chaos text positions are offsets from the resources panel's current centre, so they follow
    /// its slide.
    /// </summary>
    private FixedVector2 GetChaosRes1TextPos()
    {
        return m_resourcesPanel.CenterPos + new FixedVector2((30)*Stage.FixNoStretch, (0)*Stage.FixNoStretch);
    }

    private FixedVector2 GetChaosDivineResTextPos()
    {
        return m_resourcesPanel.CenterPos + new FixedVector2((-90)*Stage.FixNoStretch, (0)*Stage.FixNoStretch);
    }

    /// <summary>
    /// Per-frame Chaos layout. The counters, combat button and clock follow the troops panel's
    /// slide offset, and the missions button follows the resources panel.
    /// </summary>
    private void UpdateChaosGUITextPositions()
    {
        m_resource1ValueText.CenterPos = GetChaosRes1TextPos();
        m_divineResourceValueText.CenterPos = GetChaosDivineResTextPos();

        m_WarriorWeakCountText.CenterPos = new FixedVector2(
            Stage.ScreenWidth - (128)*Stage.FixNoStretch + GetChaosTroopsPanelOffsetX(),
            (59)*Stage.FixNoStretch);

        m_WarriorAverageCountText.CenterPos = new FixedVector2(
            Stage.ScreenWidth - (180)*Stage.FixNoStretch + GetChaosTroopsPanelOffsetX(),
            (59)*Stage.FixNoStretch);

        m_WarriorStrongCountText.CenterPos = new FixedVector2(
            Stage.ScreenWidth - (234)*Stage.FixNoStretch + GetChaosTroopsPanelOffsetX(),
            (59)*Stage.FixNoStretch);

        m_spriteCombatBtn.CenterPos = new FixedVector2(Stage.ScreenWidth - (52f)*Stage.FixNoStretch +
                                                  GetChaosTroopsPanelOffsetX(), (48f)*Stage.FixNoStretch);
        
        m_btnCombat.SetPositionForAllStates(m_spriteCombatBtn.CenterPos);

        FixedVector2 vecResumeSurrenderPos = GetChaosResourcesPanelPos() +
                                        new FixedVector2((107f)*Stage.FixNoStretch, (-1f)*Stage.FixNoStretch);

        if (m_btnMissions != null)
        {
            m_btnMissions.SetPositionForAllStates (vecResumeSurrenderPos);
            m_btnMissions.UpdateSurface ();
        }
        else
        {
            m_spriteMissionsBtn.CenterPos = vecResumeSurrenderPos;
        }
        
        m_battleClock.Update(new FixedVector2(Stage.ScreenWidth - (293f)*Stage.FixNoStretch + GetChaosTroopsPanelOffsetX(),
                                         (26.5f)*Stage.FixNoStretch));
    }

    /// <summary>
    /// Blink effect, applied only when alpha is above 0.9. fT = sin(frac(time·speed)·π) goes 0 to 1
    /// to 0 once every 1/speed seconds. Alpha is pulled toward 1 − AlphaBlinkingStrength as fT
    /// falls, and scale grows by fT·ScaleBlinkingStrength. Example: alpha 1, strength 0.3 and fT 0
    /// give alpha 0.7; fT 1 leaves alpha at 1 and adds the full scale strength.
    /// </summary>
    protected void UpdateStrengthIndicators (ref FixedPoint rfAlpha, ref FixedPoint rfScale)
    {
        if (rfAlpha > 0.9f)
        {
            FixedPoint fBlinkingSpeed = Global.Consts.UI.DayNightIcons.BlinkingSpeed;
            FixedPoint fAlphaBlinkingStrength = Global.Consts.UI.DayNightIcons.AlphaBlinkingStrength;
            FixedPoint fScaleBlinkingStrength = Global.Consts.UI.DayNightIcons.ScaleBlinkingStrength;

            FixedPoint fT = MathFixed.Sin((Time.time * fBlinkingSpeed - MathFixed.FloorToInt(Time.time * fBlinkingSpeed)) * MathFixed.PI);
            rfAlpha = rfAlpha - (rfAlpha - (1 - fAlphaBlinkingStrength)) * (1 - fT);
            rfScale = rfScale + fT * fScaleBlinkingStrength;
        }
    }

    /// <summary>
    /// Moves the hit circle to the sprite's current centre and sets Active only when it changes. It
    /// then picks one of four textures per side: enable or disable pictures while active, and
    /// switch-on or switch-off disabled pictures while inactive, chosen by whether the player's
    /// side is spawning warriors.
    /// </summary>
    protected void UpdateCombatButton (bool bShouldBeEnabled)
    {
        ((ScreenAreaCircle)m_spriteCombatBtn.ScreenArea).X = m_spriteCombatBtn.CenterPos.x;
        ((ScreenAreaCircle)m_spriteCombatBtn.ScreenArea).Y = m_spriteCombatBtn.CenterPos.y;
        int nTextureIndex = 0;
        
        if (bShouldBeEnabled)
        {
            if (!m_btnCombat.Active) m_btnCombat.Active = true;

        	if (m_battle.Game.SharedState.Side == ESide.Order)
        	{
                nTextureIndex = m_battle.SpawnOrderWarriors ? (int) EOrderGameplayGUIPics.DisableCombat : (int) EOrderGameplayGUIPics.EnableCombat;
        	}
        	else
        	{
                nTextureIndex = m_battle.SpawnChaosWarriors ? (int) EChaosGameplayGUIPics.DisableCombat : (int) EChaosGameplayGUIPics.EnableCombat;
        	}
        }
        else 
        {
            if (m_btnCombat.Active) m_btnCombat.Active = false;

			if (m_battle.Game.SharedState.Side == ESide.Order)
			{
				nTextureIndex = m_battle.SpawnOrderWarriors ? (int) EOrderGameplayGUIPics.DisabledCombatSwitchOn : (int) EOrderGameplayGUIPics.DisabledCombatSwitchOff;
			}
			else
			{
                nTextureIndex = m_battle.SpawnChaosWarriors ? (int)EChaosGameplayGUIPics.DisabledCombatSwitchOn : (int)EChaosGameplayGUIPics.DisabledCombatSwitchOff;
            }

        }

        m_spriteCombatBtn.Texture = m_battle.m_texAllGUIPics[nTextureIndex];
    }
    #endregion

    /// <summary>
    /// Per-frame driver, run after Setup. Steps in order: pause state and combat and missions
    /// buttons; reward polling; top GUI phase; pause and overlay phases; resource and warrior
    /// counters with the Chaos layout; screenshot button and marketplace; counter animations;
    /// purchase panels and screenshot output; flash; dialogs; offer expiry; objective banner;
    /// radial menu.
    /// </summary>
    public void Update(BattleResources resourcesCurrent, FixedPoint fDeltaTime, bool bPaused)
    {
        // EndGame counts as paused here, so at game end the pause phase rises and the top GUI and
        // marketplace hide.
        m_bPaused = bPaused || m_battle.GameState == EGameState.EndGame;

        // The attack flag is read through m_battle.GUI and combined with the Playing or Frozen
        // state.
        bool bAttackEnabled = (m_battle.GameState == EGameState.Playing || m_battle.GameState == EGameState.Frozen) &&
                              m_battle.GUI.AttackEnabled;

        UpdateCombatButton(bAttackEnabled);

        if (m_btnMissions != null)
        {
            m_btnMissions.Active = (m_battle.GameState == EGameState.Playing) &&
                                        !m_battle.HasBattleIntro && !m_battle.IsTutorialEnabled();
        }

        if(Platform.IsUnityWebPlayer == false)
        {
            CheckForRewards();
        }

        #region Update Top GUI elements

        // True when the camera's z is below 12 and its GUI alpha multiplier is 0. The top GUI and
        // the marketplace hide while it holds.
        bool bNotInMapMode = m_battle.Game.World.ActiveCamera.Position.z < 12 &&
                             m_battle.Game.World.ActiveCamera.GUIAlphaMult == 0;

        if (m_game.SharedState.Side == ESide.Order)
        {
            UpdateOrderTopPanel();
        }

        m_bTopGuiVisible = m_bTopGuiCanBeVisible && !m_bPaused && !bNotInMapMode;

        // Visible means the phase moves toward min and hidden means toward max, each with per-side
        // timings.
        if (m_bTopGuiVisible)
        {
            if (!m_GUIPhase.IsAtMin())
            {
                FixedPoint fTimeHideGUI = m_game.SharedState.Side != ESide.Order
                                                         ? Global.Consts.UI.GUIPanels.HideTimeChaos
                                                         : Global.Consts.UI.GUIPanels.HideTimeOrder;
                
                m_GUIPhase.Decrement (fDeltaTime, fTimeHideGUI);
            }
        }
        else
        {
            if (!m_GUIPhase.IsAtMax())
            {
                FixedPoint fTimeShowGUI = m_game.SharedState.Side != ESide.Order
                                                         ? Global.Consts.UI.GUIPanels.ShowTimeChaos
                                                         : Global.Consts.UI.GUIPanels.ShowTimeOrder;

                m_GUIPhase.Increment (fDeltaTime, fTimeShowGUI);
            }
        }

        #endregion

        #region Update Pause Menu and Overlay

        if (m_bPaused)
        {
            if (!m_pauseMenuPhase.IsAtMax())
            {
                FixedPoint fTimeShowPauseMenu = m_game.SharedState.Side != ESide.Order
                                                         ? Global.Consts.UI.Pause.ShowTimeChaos
                                                         : Global.Consts.UI.Pause.ShowTimeOrder;

                m_pauseMenuPhase.Increment (fDeltaTime, fTimeShowPauseMenu);
            }

            // While paused, the overlay tracks the pause phase exactly.
            m_overlayPhase.Value = m_pauseMenuPhase.Value;
        }
        else
        {
            if (!m_pauseMenuPhase.IsAtMin())
            {
                FixedPoint fTimeHidePauseMenu = m_game.SharedState.Side != ESide.Order
                                                         ? Global.Consts.UI.Pause.HideTimeChaos
                                                         : Global.Consts.UI.Pause.HideTimeOrder;

                m_pauseMenuPhase.Decrement(fDeltaTime, fTimeHidePauseMenu);

                m_overlayPhase.Value = m_pauseMenuPhase.Value;
            }
        }

        // A visible PanelManager panel fades the overlay in even when not paused. Otherwise it
        // fades out, except in tutorial mode with the battle overlay hidden, where it is held at
        // 1.
        if (m_panelManager.CurrentPanel != null && m_panelManager.CurrentPanel.Visible)
        {
            m_overlayPhase.Increment (fDeltaTime, Global.Consts.UI.Pause.ShowTimeOrder);
        }
        else
        {
            if (m_inGamePurchasePanel.TutorialMode && !m_battle.Overlay.Visible)
            {
                m_overlayPhase.Value = 1;
            }
            else
            {
                m_overlayPhase.Decrement (fDeltaTime, Global.Consts.UI.Pause.HideTimeOrder);
            }
        }

        if (!m_battle.IsTutorialEnabled())
        {
            m_pauseMissionsPanel.Update(fDeltaTime);
        }

        #endregion  

        #region Resources
        
        if (m_game.SharedState.Side == ESide.Chaos)
        {
            bool bCanUseRage = m_battle.CanChaosUseRage;

            if (bCanUseRage)
            {
                // Rage is passed through CeilToInt; faith below is shown as is.
                m_divineResourceValueText.Value = Mathf.CeilToInt(resourcesCurrent.Rage.GetUnsafeInt());
            }
            else
            {
                m_divineResourceValueText.Disable();
            }

            // The Chaos panels and texts are repositioned every frame so they follow the GUI
            // slide.
            m_resourcesPanel.CenterPos = GetChaosResourcesPanelPos();
            m_troopsPanel.CenterPos = GetChaosTroopsPanelPos();
            UpdateChaosGUITextPositions();
            m_resource1ValueText.Value = resourcesCurrent.ChaosFood.GetUnsafeInt();

            if (m_bCanPlayerHaveWeakWarriors)
            {
                m_WarriorWeakCountText.Value = m_battle.God.GetWarriorsTotalCount(EWarrior.Goblin);
            }
            else
            {
                m_WarriorWeakCountText.Disable();
            }
            if (m_bCanPlayerHaveAverageWarriors)
            {
                m_WarriorAverageCountText.Value = m_battle.God.GetWarriorsTotalCount(EWarrior.Orc);
            }
            else
            {
                m_WarriorAverageCountText.Disable();
            }
            if (m_bCanPlayerHaveStrongWarriors)
            {
                m_WarriorStrongCountText.Value = m_battle.God.GetWarriorsTotalCount(EWarrior.Mutant);
            }
            else
            {
                m_WarriorStrongCountText.Disable();
            }
        }
        else
        {
            bool bCanUseFaith = m_battle.CanOrderUseFaith;

            if (bCanUseFaith)
            {
                m_divineResourceValueText.Value = resourcesCurrent.Faith.GetUnsafeInt();
            }
            else
            {
                m_divineResourceValueText.Disable();
            }
                
            m_resource1ValueText.Value = resourcesCurrent.OrderFood.GetUnsafeInt();

            if (m_bCanPlayerHaveWeakWarriors)
            {
                m_WarriorWeakCountText.Value = m_battle.God.GetWarriorsTotalCount(EWarrior.Mercenary);
            }
            else
            {
                m_WarriorWeakCountText.Disable();
            }
            if (m_bCanPlayerHaveAverageWarriors)
            {
                m_WarriorAverageCountText.Value = m_battle.God.GetWarriorsTotalCount(EWarrior.Knight);
            }
            else
            {
                m_WarriorAverageCountText.Disable();
            }
            if (m_bCanPlayerHaveStrongWarriors)
            {
                m_WarriorStrongCountText.Value = m_battle.God.GetWarriorsTotalCount(EWarrior.Paladin);
            }
            else
            {
                m_WarriorStrongCountText.Disable();
            }
        }
        #endregion

        #region Buttons and marketplace
        
        UpdateBtnScreenshot(fDeltaTime);

        // The marketplace shows only when allowed, not paused, not at game end and not in the
        // camera state computed above.
        bool bMarketplaceCanBeVisible = MarketplaceCanBeVisible && !m_bPaused && m_battle.GameState != EGameState.EndGame && !bNotInMapMode;

        m_marketplace.Show(bMarketplaceCanBeVisible);
        m_marketplace.Update (fDeltaTime);

        #endregion

        m_divineResourceValueText.Update(fDeltaTime);
        m_resource1ValueText.Update(fDeltaTime);

        m_WarriorWeakCountText.Update(fDeltaTime);
        m_WarriorAverageCountText.Update(fDeltaTime);
        m_WarriorStrongCountText.Update(fDeltaTime);

        #region Purchase Panels

        m_inGamePurchasePanel.Update(fDeltaTime);

        // Saves wait until BattleScreenshot has a finished capture; each flag is cleared after one
        // post or write.
        if (m_bSaveScreenshotToFacebook && m_battleScreenshot.HaveScreenshot())
        {
            Wrappers.OnScreenshotPostToFacebook();

            Facebook.instance.postImage(m_battleScreenshot.GetScreenshotPNG(), String.Empty, null);
            m_bSaveScreenshotToFacebook = false;
        }

        if (m_bSaveScreenshotToFile && m_battleScreenshot.HaveScreenshot())
        {
            m_battleScreenshot.WriteScreenshotToFile(m_battleScreenshot.GetScreenshotPNG());
            m_bSaveScreenshotToFile = false;
        }
        
        #endregion

        UpdateFlash(fDeltaTime);

        m_loadingToPlay.Update(fDeltaTime);

        m_messageBoxSurrender.Update(fDeltaTime);
        m_choiceBoxScreenshot.Update(fDeltaTime);

        if(m_superOfferPanel != null)
        {
            m_superOfferPanel.Update(fDeltaTime);
        }

        #region Purchase Panels

        // Once the triple offer has expired, its offers are disabled on the currency panels, but
        // not while one of them is current, so an open panel keeps its offers until it closes.
        if(m_timeTillTrippleOfferIsValid < DateTime.Now &&
            m_panelManager.CurrentPanel != m_diamondsPurchasePanel &&
            m_panelManager.CurrentPanel != m_goldPurchasePanel)
        {
            m_goldPurchasePanel.DisableTrippleOffers();
            m_diamondsPurchasePanel.DisableTrippleOffers();

            m_inGamePurchasePanel.InGameCurrencyBoxes.DisableTrippleOffers();
        }

        m_goldPurchasePanel.Update (fDeltaTime);
        m_diamondsPurchasePanel.Update (fDeltaTime);

        m_messageBoxOutOfDiamonds.Update (fDeltaTime);
        m_messageBoxOutOfGold.Update (fDeltaTime);

        m_messageReward.Update (fDeltaTime);
        // The login panel exists only on mobile outside the editor, matching Setup.
        if (Platform.IsUnityAndroid || Platform.IsUnityIPhone)
        {
            if (!Platform.IsUnityEditor)
            {
                m_loginPanel.Update(fDeltaTime);
            }
        }

        #endregion

        UpdateObjectivePanel(fDeltaTime);

        // While a model is selected, the camera is moved to look at it and the menu is centred on
        // its projected screen position. With no selection the centre is zero.
        if (m_radialContextMenu != null)
        {
            bool bHasSelectedModel = m_battle.BattleInput.SelectedModel != null;
            bool bSelectionChanged = m_battle.BattleInput.SelectedModel != m_previousSelectedModel;

            if (bHasSelectedModel)
            {
                m_battle.CameraSoul.MoveToLookAtEntity(m_battle.BattleInput.SelectedModel, 0.5f);
            }

            FixedVector3? screenPos = bHasSelectedModel
                ? m_game.World.ActiveCamera.GetWorldToScreen(m_battle.BattleInput.SelectedModel.Position)
                : null;

            FixedVector2 circleCenter = screenPos.HasValue
                ? new FixedVector2(screenPos.Value.x, screenPos.Value.y)
                : FixedVector2.zero;

            m_radialContextMenu.Update(bHasSelectedModel, bSelectionChanged, circleCenter, fDeltaTime);
        }

        // Stored after the menu update so the next frame can detect a selection change.
        m_previousSelectedModel = m_battle.BattleInput.SelectedModel;
    }
}
