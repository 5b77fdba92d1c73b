/*
 * Runs the screen shown after a battle. On entry it settles statistics and counters, works out the
 * gold and diamond rewards, builds the result, login and rating panels, and starts a fade. On each
 * update E drives a reward state machine, rewardPhase paced by animationTimer, that hands out
 * diamonds through repeated GiveDiamond calls and then gold in slices. panelStack decides which
 * panel takes input, while the tap-to-skip and long-press helper code watch Game.Stylus. Button
 * callbacks either open more panels or set pendingAction and call StartTransition. When the fade
 * ends, OnTransitionComplete grants any reward still pending through ApplyRewards and loads the
 * next scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using App.Battle2;

public partial class EndGame : Stage
{
    #region Constants

    public enum StageSlot
    {
        Slot0 = 0,
        Slot1 = 1,
        Slot2 = 2,
        Slot3 = 3,
        Slot4 = 4,
        Slot5 = 5,
        Slot6 = 6,
        Slot7 = 7,
        Slot8 = 8,
        Slot9 = 9,
        Slot10 = 10,
        Slot11 = 11,
        Slot12 = 12,
        Slot13 = 13,
        Slot14 = 14,
        Slot15 = 15,
        Slot16 = 16,
        Slot17 = 17,
        Slot18 = 18,
        Slot19 = 19,
        Slot20 = 20,
        Slot21 = 21,
        Slot22 = 22,
        Slot23 = 23,
        Slot24 = 24,
        Slot25 = 25,
        Slot26 = 26,
        Slot27 = 27,
        Slot28 = 28,
        Slot29 = 29,
        Slot30 = 30,
        Slot31 = 31,
        Slot32 = 32,
        Slot33 = 33,
        Slot34 = 34,
        Slot35 = 35,
    }

    /// <summary>
    /// Set before StartTransition and read by OnTransitionComplete once the fade ends. That switch
    /// works on the numeric value minus a looked-up base, so reordering these members changes which
    /// case runs.
    /// </summary>
    protected enum PendingAction
    {
        Continue,

        Replay,

        NextStage,

        Exit,
    }

    /// <summary>
    /// States of the sequence run by UpdateRewardAnimation. Phases move on through AdvanceAnimation
    /// or by direct assignment. E compares the numeric value with a looked-up constant to decide
    /// when pending messages may appear, so member order matters.
    /// </summary>
    protected enum RewardPhase
    {
        Start,

        ShowPanel,

        BeforeDiamonds,

        GiveDiamonds,

        BeforeGold,

        GiveGold,

        AfterGold,

        Finished,
    }

    protected PendingAction pendingAction;
    protected RewardPhase rewardPhase;
    /// <summary>
    /// goldRewardTotal is a snapshot taken when BeforeGold completes. goldRewardShown is the part
    /// already handed out, so each GiveGold update grants only the difference between the two.
    /// </summary>
    protected int goldRewardTotal;
    protected int goldRewardShown;

    private FadeTransition transition;
    private World2 world;
    private TextLabel loadingText;
    private ArrowSprite backgroundSprite;
    protected ArrowSprite secondarySprite;
    protected TextLabel secondaryLoadingText;
    private ArrowSprite loadingLogo;
    private RewardPanelBase resultPanel;
    private SocialLoginPanel loginPanel;
    protected MissionsPanelElements missionsPanel;
    protected ChoiceDialog rateGameDialog;
    protected ConfirmDialog confirmDialog;
    private ClickHint shopHint;
    private ClickHint abilityHint;
    private ClickHint unitHint1;
    private ClickHint unitHint2;
    private ClickHint unitHint3;
    /// <summary>
    /// Set in C when the finished map is the campaign's last index and the result check passes.
    /// LeaveStage and OnLoginPanelClosed choose their pendingAction from it.
    /// </summary>
    private bool lastMapRetry;
    protected bool canAdvance;
    /// <summary>
    /// tapHandled makes tap-to-skip fire only once. stylusWasDown keeps the stylus state from the
    /// previous update so that a release can be detected.
    /// </summary>
    private bool tapHandled;
    /// <summary>
    /// Written only on Android or iPhone device builds. Elsewhere it keeps its default false, so
    /// ShouldAskToRate takes its early-exit return.
    /// </summary>
    private bool rateCooldownElapsed;
    private bool stylusWasDown;

    protected AnimationTimer animationTimer = new AnimationTimer(AnimationTimer.MIN);
    /// <summary>
    /// Holds the panel that currently takes input. Its CurrentPanel drives HandleBackButton,
    /// ShowResultPanel and ShowPendingMessage.
    /// </summary>
    private readonly PanelStack panelStack = new PanelStack();
    /// <summary>
    /// Measures how long the stylus has been held. UpdateHelper adds the frame time while the
    /// stylus is down and resets the timer from a looked-up value on release.
    /// </summary>
    protected Measure helperHoldTimer = Measure.D(ConstLookup.csv(70398));

    #endregion
    #region Public

    public FastTexture m_texPureWhite, m_texLoading, m_texBattleTowersLogo, m_texBackground, m_texShareWithFriends, m_texTapHere;
    public FastTexture[] m_texVirality;

    public AudioClip m_sndMenuClick, m_sndPlayGame;
    public AudioClip m_music, m_musicPause;
    public AudioClip m_sndContextHelpPopup, m_sndStarReward;

    /// <summary>
    /// Created near the end of C. UpdateHelper calls it on every update, so it must exist before
    /// the first E.
    /// </summary>
    public A.ShopHelper Helper { get; protected set; }

    public CommonElements CommonElements { get; private set; }

    public LoginPanelElements LoginPanelElements { get; private set; }

    public SharedPanelSet SharedPanels { get; private set; }

    /// <summary>
    /// A plain cast of resultPanel. It throws InvalidCastException when C has built a panel that is
    /// not a ResultPanel.
    /// </summary>
    private ResultPanel CurrentResultPanel
    {
        get
        {
            return (ResultPanel)resultPanel;
        }
    }

    #endregion

    /// <summary>
    /// Gives each texture field a value read through ConstLookup.csv. C calls this before the
    /// background sprite takes m_texBackground, and StartTransition later uses m_texLoading and
    /// m_texBattleTowersLogo.
    /// </summary>
    protected void LoadTextures()
    {
        m_texBackground.C(ConstLookup.csv(68978));
        m_texLoading.C(ConstLookup.csv(68982));
        m_texPureWhite.C(ConstLookup.csv(68986));
        m_texBattleTowersLogo.C(ConstLookup.csv(68990));
        m_texShareWithFriends.C(ConstLookup.csv(68994));
        m_texTapHere.C(ConstLookup.csv(68998));

        FastTexture.C(m_texVirality, ConstLookup.csv(69002));
    }

    /// <summary>
    /// Entry setup, and the order matters. CalculateRewards must run before ReportMarketplaceUsage
    /// reads RewardDiamonds. CommonElements and missionsPanel must be loaded before SharedPanels.C
    /// and the result panel use them. transition must exist before the final fade starts and before
    /// any button can reach StartTransition.
    /// </summary>
    public override void C(World2 a)
    {
        base.C(a);

        // The shop offer count is derived from TotalSecondsPlayed. It is scaled with Measure
        // helpers, given a floor through MathUtil.Max, raised with MathUtil.Pow and bounded by
        // MathUtil.Clamp between two looked-up limits.
        Measure playedSeconds = Measure.D(SharedState.TotalSecondsPlayed, Measure.D(ConstLookup.csv(69006)));
        Measure scaledSeconds = MathUtil.Max(Measure.D(ConstLookup.csv(69010)), Measure.C(Measure.F(playedSeconds, Measure.D(ConstLookup.csv(69014))), Measure.D(ConstLookup.C(69018))));
        Measure offerCount = MathUtil.Clamp(Measure.D(MathUtil.Pow(scaledSeconds, Measure.D(ConstLookup.csv(69022))), Measure.D(ConstLookup.csv(69026))),
            Measure.D(ConstLookup.csv(69030)),
            Measure.D(ConstLookup.csv(69034)));

        SharedState.ShopOffers.C(SharedState.ItemManager, SharedState.Side, offerCount);

        LoadTextures();

        world = a;

        // Each element set is fetched for SharedState.Side and then passed to the one-argument
        // ElementLoader.C. The three sets are used later by SharedPanels, the result panels and
        // the login panel.
        missionsPanel = ElementLoader.C<MissionsPanelElements>(ResourceText.ReadString(267965), SharedState.Side);
        ElementLoader.C(missionsPanel);

        CommonElements = ElementLoader.C<CommonElements>(ResourceText.ReadString(268045), SharedState.Side);
        ElementLoader.C(CommonElements);

        LoginPanelElements = ElementLoader.C<LoginPanelElements>(ResourceText.ReadString(268008), SharedState.Side);
        ElementLoader.C(LoginPanelElements);

        Game.MusicPlayer.clip = m_music;
        Game.MusicPlayer.Play();

        // ApplyRewards later calls ReportClientEnded, but only when it hands out gold or diamonds.
        Game.MainServerCommunications.ReportClientStarted();

        //end game logic
        SharedState.TotalSecondsMainMenu = Measure.D(ConstLookup.csv(69038));
        // Both per-mode time counters are reset from looked-up values here. TotalSecondsPlayed is
        // not reset and is still read below for the FPS average and, in CalculateDiamondReward,
        // for the diamond reward.
        SharedState.TotalSecondsStory = Measure.D(ConstLookup.csv(69042));

        // This session's averageFPS comes from TotalFramesRendered and TotalSecondsPlayed. When
        // the Measure.H test on the played time fails, a fixed looked-up value is used instead.
        Measure averageFPS = !Measure.H(SharedState.TotalSecondsPlayed, Measure.D(ConstLookup.C(69046)))
            ? Measure.D(ConstLookup.C(69050))
            : Measure.D(Measure.D(SharedState.TotalFramesRendered), SharedState.TotalSecondsPlayed);

        // The session length is clamped to looked-up bounds and mapped through MathUtil.Lerp onto
        // a per-session share. This bounds how much a very short or very long session can count.
        Measure clampedSeconds = MathUtil.Clamp(SharedState.TotalSecondsPlayed, Measure.D(ConstLookup.C(69062)), Measure.D(ConstLookup.C(69066)));
        Measure currentElapsedSeconds = MathUtil.Lerp(Measure.D(ConstLookup.C(69054)), Measure.D(ConstLookup.csv(69058)), Measure.D(clampedSeconds, Measure.D(ConstLookup.C(69070))));
        // When the stored AverageFPSWeight passes the Measure.G test, the new sample's weight is
        // derived from currentElapsedSeconds and it and kept in MathUtil.Clamp01's range.
        // Otherwise a fixed looked-up weight is used.
        Measure currentFPSWeight = !Measure.G(SharedState.AverageFPSWeight, Measure.D(ConstLookup.csv(69074)))
            ? MathUtil.Clamp01(Measure.D(currentElapsedSeconds, SharedState.AverageFPSWeight))
            : Measure.D(ConstLookup.C(69078));

        // The stored average becomes a blend of this session's averageFPS, weighted by
        // currentFPSWeight, and the previous AverageFramesPerSecond, weighted by a term built from
        // a constant and currentFPSWeight.
        SharedState.AverageFramesPerSecond = Measure.E(Measure.C(averageFPS, currentFPSWeight),
            Measure.C(SharedState.AverageFramesPerSecond, Measure.F(Measure.D(ConstLookup.C(69082)), currentFPSWeight)));
        // AverageFPSWeight takes on this session's share, clamped with MathUtil.Clamp01, and feeds
        // the weight choice on the next visit to this stage.
        SharedState.AverageFPSWeight = MathUtil.Clamp01(Measure.E(SharedState.AverageFPSWeight, currentElapsedSeconds));

        // Every spell bought for gold in the battle gets its item entry's E stamped with the local
        // time. The keys are read before the Clear below. The loop changes only item entries, not
        // the dictionary, so the enumeration stays valid.
        foreach (EMarketplaceItem spellItem in SharedState.SelectedSpellsWithCostsInGold.Keys)
        {
            ItemEntry spell = (ItemEntry)SharedState.ItemManager.GetItemData(spellItem);

            spell.E = DateTime.Now;
        }

        SharedState.SelectedSpellsWithCostsInGold.Clear();
        // end

        SharedPanels = new SharedPanelSet(this, panelStack, m_sndMenuClick, ConstLookup.C(69086));

        // When SharedPanels raises its E event, OnPlayClicked clears the stack, sets pendingAction
        // and starts the fade.
        SharedPanels.E += OnPlayClicked;

        SharedPanels.C(CommonElements, missionsPanel);
        // Each hidden position is at minus ScreenWidth divided by a looked-up divisor and keeps
        // the visible y, so these four panels move only along x.
        SharedPanels.PowerupsPanelForCampaign.HiddenPanelPos = new PanelPosition(Measure.D(-Stage.ScreenWidth / ConstLookup.C(69090)), SharedPanels.PowerupsPanelForCampaign.VisiblePanelPos.y);
        SharedPanels.PowerupsPanelForMultiplayer.HiddenPanelPos = new PanelPosition(Measure.D(-Stage.ScreenWidth / ConstLookup.C(69094)), SharedPanels.PowerupsPanelForMultiplayer.VisiblePanelPos.y);
        SharedPanels.PasswordDialog.HiddenPanelPos = new PanelPosition(Measure.D(-Stage.ScreenWidth / ConstLookup.C(69098)), SharedPanels.PasswordDialog.VisiblePanelPos.y);
        SharedPanels.GlobalGamePanel.HiddenPanelPos = new PanelPosition(Measure.D(-Stage.ScreenWidth / ConstLookup.C(69102)), SharedPanels.GlobalGamePanel.VisiblePanelPos.y);

        // Win and loss tallies for one game type. UsePrivatePassword chooses the private or the
        // automatch counters, and the LastGame test chooses victory or defeat.
        if ((int)SharedState.GameType == ConstLookup.C(69106))
        {
            if (!SharedState.UsePrivatePassword)
            {
                if ((int)SharedState.LastGame == ConstLookup.C(69110))
                    SharedState.TotalAutomatchVictories += ConstLookup.C(69114);
                else
                    SharedState.TotalAutomatchDefeats += ConstLookup.C(69118);
            }
            else
            {
                if ((int)SharedState.LastGame == ConstLookup.C(69122))
                    SharedState.TotalPrivateVictories += ConstLookup.C(69126);
                else
                    SharedState.TotalPrivateDefeats += ConstLookup.C(69130);
            }
        }

        // storyResultMatches tests LastGame for only one GameType; for every other type it is a
        // fixed looked-up flag. Together with the last campaign map index, it sets lastMapRetry
        // and the completed-last-battle flag for the current side.
        bool storyResultMatches = (int)SharedState.GameType == ConstLookup.C(69134)
            ? (int)SharedState.LastGame == ConstLookup.C(69138)
            : ConstLookup.C(69142) != 0;

        if (storyResultMatches && SharedState.MapNumber == Global.Consts.Campaign.BattleMap.LastMapIndex)
        {
            lastMapRetry = ConstLookup.C(69146) != 0;

            if ((int)SharedState.Side == ConstLookup.C(69150))
                SharedState.CompletedLastOrderBattle = ConstLookup.C(69154) != 0;
            else
                SharedState.CompletedLastChaosBattle = ConstLookup.C(69158) != 0;
        }

        // Stores RewardGold and RewardDiamonds. ReportMarketplaceUsage reads them later in this
        // method, and the reward animation reads them in E.
        CalculateRewards();

        // The background covers the screen at a looked-up depth. The fade rectangle below gets its
        // own depth, and the two values decide which one draws above the other.
        backgroundSprite = a.Sprites.C();

        backgroundSprite.N = m_texBackground;
        backgroundSprite.FitToScreenArea();
        backgroundSprite.Depth = ConstLookup.C(69162);

        // The panel class depends on MultiplayerGameType. Both classes receive the same elements,
        // and SetupResultPanel wires either one through the members of RewardPanelBase.
        if ((int)SharedState.MultiplayerGameType == ConstLookup.C(69166))
            resultPanel = new MultiplayerResultPanel(this, missionsPanel, CommonElements, null, ConstLookup.C(69170));
        else
            resultPanel = new ResultPanel(this, missionsPanel, CommonElements, null, ConstLookup.C(69174));

        SetupResultPanel(resultPanel);

        // For one combination of game type, multiplayer type and result, a score is credited to
        // the last known device country and city in both the global and the player score trackers.
        if ((int)SharedState.GameType == ConstLookup.C(69178) && (int)SharedState.MultiplayerGameType == ConstLookup.C(69182) && (int)SharedState.LastGame == ConstLookup.C(69186))
        {
            string deviceCountry = SharedState.LastKnownDeviceLocationCountry, deviceCity = SharedState.LastKnownDeviceLocationCity;

            Game.GlobalScoreTracker.C(deviceCountry, deviceCity, ConstLookup.C(69190));

            Game.PlayersScoreTracker.AddScoreToCountryAndCity(deviceCountry, deviceCity, ConstLookup.C(69194));
        }

        // Built for every side. E shows it while ShowClickOnShopFirstTime or ShowClickOnShopOffer
        // holds, and null-checks it before use.
        shopHint = ClickHintFactory.C(this, SharedState, m_texTapHere, CommonElements.FontSmall, ConstLookup.C(69198));

        // The tutorial hints exist for one side only and are created together, so E's null check
        // on abilityHint also covers the three unit hints. Each hint's D runs right after it is
        // built; E later places and updates the hints.
        if ((int)SharedState.Side == ConstLookup.C(69202))
        {
            abilityHint = new ClickHint(this, m_texTapHere, CommonElements.FontSmall, SharedState.Texts.C(ResourceText.ReadString(268549)), ConstLookup.C(69206));
            abilityHint.D();
            unitHint1 = new ClickHint(this, m_texTapHere, CommonElements.FontSmall, SharedState.Texts.C(ResourceText.ReadString(268570)), ConstLookup.C(69210));
            unitHint1.D();
            unitHint2 = new ClickHint(this, m_texTapHere, CommonElements.FontSmall, SharedState.Texts.C(ResourceText.ReadString(268599)), ConstLookup.C(69214));
            unitHint2.D();
            unitHint3 = new ClickHint(this, m_texTapHere, CommonElements.FontSmall, SharedState.Texts.C(ResourceText.ReadString(268628)), ConstLookup.C(69218));
            unitHint3.D();
        }

        // The rating prompt and the social login panel are built only on Android or iPhone device
        // builds outside the editor. Code that touches rateGameDialog, confirmDialog or loginPanel
        // is guarded by a null check or by conditions that imply these builds.
        if (Platform.IsUnityAndroid || Platform.IsUnityIPhone)
        {
            if (!Platform.IsUnityEditor)
            {
                // LastAskedToRateTime is stored with DateTime.ToBinary, so FromBinary restores it.
                // result is the number of seconds since the last prompt, measured on the local
                // clock.
                DateTime lastAskedToRateTime = DateTime.FromBinary(SharedState.LastAskedToRateTime);
                double result = DateTime.Now.Subtract(lastAskedToRateTime).TotalSeconds;

                // Past the cooldown the flag is a looked-up constant. Within the cooldown it is
                // true only when the stored binary time equals a looked-up value.
                rateCooldownElapsed = result > Global.Consts.UI.EndGame.RateTheGameMessageCooldown
                    ? ConstLookup.C(69226) != 0
                    : SharedState.LastAskedToRateTime == ConstLookup.C(69222);

                // The decision is made here, and LastAskedToRateTime is stamped as soon as the
                // dialogs are built, whether or not the player ever sees the prompt.
                // OnLeaveClicked calls ShouldAskToRate again and pushes rateGameDialog, so the
                // inputs to that check must not change in between, or a null dialog would be
                // pushed.
                if (ShouldAskToRate())
                {
                    SharedState.LastAskedToRateTime = DateTime.Now.ToBinary();
                    rateGameDialog = new ChoiceDialog(this, CommonElements,
                        Measure.C(Measure.D(ConstLookup.C(69230)), Stage.FixX),
                        Measure.C(Measure.D(ConstLookup.C(69234)), Stage.FixY),
                        CommonElements.m_texBtnEmpty[ConstLookup.C(69238)], CommonElements.m_texBtnX, ConstLookup.C(69242),
                        SharedState.Texts.C(ResourceText.ReadString(269103)),
                        SharedState.Texts.C(ResourceText.ReadString(269118)),
                        SharedState.Texts.C(ResourceText.ReadString(268713)),
                        SharedState.Texts.C(ResourceText.ReadString(268720)));
                    // Closing the rating dialog leaves the stage at once. Choice 1 and choice 2
                    // both reuse confirmDialog, each attaching a different confirm handler.
                    rateGameDialog.BtnClose.C += LeaveStage;
                    rateGameDialog.BtnChoice1.C += OnRateDialogOpened;
                    rateGameDialog.BtnChoice2.C += OnRateFeedbackRequested;
                    rateGameDialog.RelatedButtons.C = m_sndMenuClick;

                    // confirmDialog is created only together with rateGameDialog, so E's null
                    // check on rateGameDialog covers both dialogs.
                    confirmDialog = new ConfirmDialog(this, CommonElements,
                        Measure.C(Measure.D(ConstLookup.C(69246)), Stage.FixNoStretch),
                        Measure.C(Measure.D(ConstLookup.C(69250)), Stage.FixNoStretch),
                        CommonElements.m_texBtnEmpty[ConstLookup.C(69254)], CommonElements.m_texBtnX, ConstLookup.C(69258),
                        SharedState.Texts.C(ResourceText.ReadString(269161)),
                        SharedState.Texts.C(ResourceText.ReadString(269174)),
                        SharedState.Texts.C(ResourceText.ReadString(7468)));
                    // Closing the confirm dialog goes through OnRateLater, which sets
                    // DontAskToRateAgain and leaves the stage.
                    confirmDialog.BtnClose.C += OnRateLater;
                    confirmDialog.RelatedButtons.C = m_sndMenuClick;
                }

                // The login panel and the Twitter handlers exist only for one combination of
                // LastGame and GameType. D removes the handlers behind a test of the same form.
                // The two tests must keep matching, or a handler stays attached to the
                // TwitterManager events after the stage is gone.
                if ((int)SharedState.LastGame == ConstLookup.C(69262) && (int)SharedState.GameType != ConstLookup.C(69266))
                {
                    loginPanel = new SocialLoginPanel(this, CommonElements, LoginPanelElements, ConstLookup.C(69270));

                    loginPanel.BtnClose.C += OnLoginPanelClosed;
                    loginPanel.BtnClose.ClickSound = m_sndMenuClick;

                    loginPanel.BtnConnectFacebook.C += OnFacebookConnect;
                    loginPanel.BtnConnectFacebook.ClickSound = m_sndMenuClick;

                    loginPanel.BtnConnectTwitter.C += OnTwitterConnect;
                    loginPanel.BtnConnectTwitter.ClickSound = m_sndMenuClick;

                    TwitterManager.loginSucceededEvent += OnTwitterLogin;
                    TwitterManager.loginFailedEvent += ShowTwitterError;
                }
            }
        }

        // Uses the context-help texture and popup sound. UpdateHelper feeds it the frame time and
        // places texts at positions that ShowCurrencyHelp and ShowPowerupHelp compute.
        Helper = new A.ShopHelper(a, this, CommonElements.m_texContextHelp, m_sndContextHelpPopup, CommonElements.FontSmall, ConstLookup.C(69274));

        // UsePrivatePassword is mapped to 1 or 0 and compared with a looked-up value to form the
        // flag passed to the achievements.
        bool playerHasLoggedIn = (SharedState.UsePrivatePassword ? 1 : 0) == ConstLookup.C(69278);

        SharedState.Achievements.C(Game, SharedState.Side, playerHasLoggedIn, null);

        // The fade rectangle is fitted to the stage and driven by transition. OnTransitionComplete
        // is attached to transition's C event. Adding transition.C to UpdateEvent is what advances
        // the fade on each update.
        ScreenRectangle fadeRectangle = a.Rectangles.C();

        fadeRectangle.FitToStage();
        fadeRectangle.C = Measure.D(ConstLookup.csv(69282));
        fadeRectangle.Depth = ConstLookup.C(69286);

        transition = new FadeTransition(fadeRectangle);
        transition.C += OnTransitionComplete;

        UpdateEvent += transition.C;

        // Map progress counters move only for one GameType and result. Example: WonChaosMaps = 3
        // with MapNumber = 3 passes the test, and the counter grows by a looked-up step; replaying
        // map 1 fails (1 >= 3 is false) and leaves it unchanged. The other side's test adds a
        // looked-up offset to MapNumber before comparing with WonOrderMaps.
        if ((int)SharedState.GameType == ConstLookup.C(69290) && (int)SharedState.LastGame == ConstLookup.C(69294))
        {
            bool rankingImproved = ConstLookup.C(69298) != 0;
            if ((int)SharedState.Side == ConstLookup.C(69302))
            {
                if (SharedState.MapNumber + ConstLookup.C(69306) >= SharedState.WonOrderMaps)
                {
                    SharedState.WonOrderMaps += ConstLookup.C(69310);

                    rankingImproved = ConstLookup.C(69314) != 0;
                }
            }
            else if (SharedState.MapNumber >= SharedState.WonChaosMaps)
            {
                SharedState.WonChaosMaps += ConstLookup.C(69318);

                rankingImproved = ConstLookup.C(69322) != 0;
            }

            // totalWins sums both sides' counters after the update. The G calls always receive it,
            // and the two extra calls run only when rankingImproved was set.
            int totalWins = SharedState.WonOrderMaps + SharedState.WonChaosMaps;

            if (rankingImproved && totalWins == ConstLookup.C(69326))
            {
                base.G.O();
            }

            base.G.Q(totalWins);

            if (rankingImproved)
            {
                base.G.P(totalWins);
                base.G.TB(totalWins);
            }
        }

        // Resets before the next battle: the currency boxes flag, the gold spent on powerups and
        // the battle start type all take looked-up values.
        SharedPanels.CurrencyBoxes.C = ConstLookup.C(69330) != 0;

        SharedState.GoldSpentOnPowerups.SetUnsafeValue(ConstLookup.C(69334));
        SharedState.BattleStartType = (EBattleStartType)ConstLookup.C(69338);

        // Must run after CalculateRewards, because it reads RewardDiamonds.
        ReportMarketplaceUsage();

        base.G.T(ResourceText.ReadString(269211));

        base.G.S(ResourceText.ReadString(269226) + SharedState.MapNumber +
            ResourceText.ReadString(3239) + SharedState.LastGame);

        base.G.VB(ConstLookup.C(69362) != 0);

        transition.C(SharedState.Side, (FadeTransition.FadeDirection)ConstLookup.C(69366));
    }

    private void SetupResultPanel(RewardPanelBase a)
    {
        if ((int)SharedState.Side == ConstLookup.C(69370))
        {
            a.Title = (int)SharedState.LastGame != ConstLookup.C(69374)
                ? SharedState.Texts.C(ResourceText.ReadString(269280))
                : SharedState.Texts.C(ResourceText.ReadString(269249));
        }
        else
        {
            a.Title = (int)SharedState.LastGame != ConstLookup.C(69378)
                ? SharedState.Texts.C(ResourceText.ReadString(269348))
                : SharedState.Texts.C(ResourceText.ReadString(269317));
        }

        // The visible x is derived from ScreenWidth and the panel background width H, less a
        // margin scaled with FixNoStretch. The hidden position keeps that x and takes a looked-up
        // y scaled with FixY, so the panel slides only vertically.
        Measure panelLeft = Measure.F(Measure.D(Stage.ScreenWidth), Measure.D(a.SpritePanelBackground.H, Measure.D(ConstLookup.C(69382))));
        a.VisiblePanelPos = new PanelPosition(Measure.F(panelLeft, Measure.C(Measure.D(ConstLookup.C(69386)), Stage.FixNoStretch)), a.VisiblePanelPos.y);
        a.HiddenPanelPos = new PanelPosition(a.VisiblePanelPos.x, Measure.C(Measure.D(ConstLookup.C(69390)), Stage.FixY));

        // The button roles swap with LastGame: one result puts continue on the left and leave on
        // the right, and any other result reverses them. HandleBackButton picks a button with its
        // own LastGame test, and OnLoginPanelClosed treats BtnLeft as the continue path, so a
        // change here needs matching changes in both.
        if ((int)SharedState.LastGame == ConstLookup.C(69394))
        {
            a.BtnLeft.C += OnContinueClicked;
            a.BtnRight.C += OnLeaveClicked;
        }
        else
        {
            a.BtnLeft.C += OnLeaveClicked;
            a.BtnRight.C += OnContinueClicked;
        }

        a.RelatedButtons.C = m_sndMenuClick;

        a.C(Measure.D(ConstLookup.csv(69398)));
    }

    /// <summary>
    /// Teardown. It removes the Twitter handlers that C attached, under the same device and result
    /// checks, then calls SharedState.Achievements.C() and base.D.
    /// </summary>
    public override void D(World2 a)
    {
        if (Platform.IsUnityAndroid || Platform.IsUnityIPhone)
        {
            if (!Platform.IsUnityEditor && (int)SharedState.LastGame == ConstLookup.C(69402) && (int)SharedState.GameType != ConstLookup.C(69406))
            {
                TwitterManager.loginSucceededEvent -= OnTwitterLogin;
                TwitterManager.loginFailedEvent -= ShowTwitterError;
            }
        }

        SharedState.Achievements.C();

        base.D(a);
    }

    /// <summary>
    /// Adds the last battle's per-item uses to the running totals. For each item whose total passes
    /// a looked-up threshold, it calls a Game.OpenGraph method chosen by the item's marketplace
    /// type.
    /// </summary>
    private void ReportMarketplaceUsage()
    {
        // Returning here skips the accumulation too, so TotalMarketplaceItemUses grows only while
        // HasPublishPermission() holds.
        if (!Game.MainServerCommunications.HasPublishPermission())
            return;

        // Items are walked by index with a looked-up start, end and step. Each index is cast back
        // to EMarketplaceItem, so the range must stay inside both use arrays and match the enum
        // values.
        for (int i = ConstLookup.C(69410); i < ConstLookup.C(69426); i += ConstLookup.C(69422))
        {
            // Items with zero uses in this battle are skipped, so their totals stay unchanged and
            // nothing is sent for them.
            if (SharedState.LastBattleMarketItemUses[i] != 0)
            {
                SharedState.TotalMarketplaceItemUses[i] += SharedState.LastBattleMarketItemUses[i];

                int totalItemUses = SharedState.TotalMarketplaceItemUses[i];

                if (totalItemUses > ConstLookup.C(69414))
                {
                    EMarketplaceItem item = (EMarketplaceItem)i;
                    EMarketplaceItemType marketplaceItem = Marketplace.GetMarketplaceItemType(item);

                    // The item type is shifted by a looked-up base. Cases 1 and 3 share one call,
                    // and types outside 0 to 3 send nothing.
                    switch ((int)marketplaceItem - ConstLookup.C(69418))
                    {
                        case 0:
                            Game.OpenGraph.F(item, totalItemUses, SharedState);
                            break;

                        case 1:
                        case 3:
                            Game.OpenGraph.D(item, totalItemUses, SharedState);
                            break;

                        case 2:
                            Game.OpenGraph.E(item, totalItemUses, SharedState);
                            break;
                    }
                }
            }
        }

        // Runs whenever the diamond reward is non-zero and passes the sum of PlayerStars and
        // RewardDiamonds.
        if (SharedState.RewardDiamonds.GetSaferInt() != 0)
        {
            Game.OpenGraph.I(SharedState.PlayerStars.GetSaferInt() + SharedState.RewardDiamonds.GetSaferInt(), SharedState);
        }
    }

    #region Input

    #region Helper

    /// <summary>
    /// Shows currency help when the stylus lies inside a box around the element. The box extents
    /// come from the element's H and I, scaled by constants and by the CurrencyBox sensitivity
    /// multipliers. The distance from element.D to the stylus on each axis must pass the Measure.G
    /// test.
    /// </summary>
    private void ShowCurrencyHelp(ScreenElement element, EHelper helper)
    {
        Measure areaWidth = Measure.C(Measure.C(element.H, Measure.D(ConstLookup.csv(69430))), Global.Consts.Campaign.CurrencyBox.SensitivityAreaWidthMult);
        Measure areaHeight = Measure.C(Measure.C(element.I, Measure.D(ConstLookup.csv(69434))), Global.Consts.Campaign.CurrencyBox.SensitivityAreaHeightMult);

        PanelPosition v = element.D;

        PanelPosition distance = new PanelPosition(MathUtil.Abs(Measure.F(v.x, Measure.D(Game.Stylus.PosX))),
            MathUtil.Abs(Measure.F(element.D.y, Measure.D(Game.Stylus.PosY))));

        // On a hit the text is placed at an offset from the element, and the currency boxes'
        // RelatedButtons get C() and a looked-up flag, the same pattern ShowPowerupHelp applies to
        // its buttons.
        if (Measure.G(distance.x, areaWidth) && Measure.G(distance.y, areaHeight))
        {
            PanelPosition helperOriginalPosition = PanelPosition.L(element.D,
                new PanelPosition(Measure.D(ConstLookup.C(69438)), Measure.C(Measure.D(ConstLookup.C(69442)), Stage.FixNoStretch)));

            Helper.C(new A.ShopHelper.HelperText(SharedState.Texts, SharedState.Side, helper),
                helperOriginalPosition, ConstLookup.C(69446) != 0);

            SharedPanels.CurrencyBoxes.RelatedButtons.C();
            SharedPanels.CurrencyBoxes.RelatedButtons.C = ConstLookup.C(69450) != 0;
        }
    }

    #endregion

    /// <summary>
    /// Detects a release. stylusWasDown holds the previous update's state, and the branch fires on
    /// the first update where the stylus was down and a is not. Example: on update 1 the stylus is
    /// down, so stylusWasDown is set; on update 2 it is released, so the result panel is shown and
    /// all rewards are applied at once. E passes Game.Stylus as a, so both reads come from the same
    /// device.
    /// </summary>
    private void HandleTapToSkip(StylusDevice a)
    {
        if (tapHandled)
            return;

        if (stylusWasDown && !a.IsDown)
        {
            ShowResultPanel();
            ApplyRewards();

            tapHandled = ConstLookup.C(69454) != 0;
        }
        else
            stylusWasDown = Game.Stylus.IsDown;
    }

    /// <summary>
    /// Long-press help. While the stylus is down, helperHoldTimer grows by a, and help is requested
    /// only on the update where the Measure.H test against ItemHoldDuration flips from false to
    /// true, so a held finger triggers it once. On release the star bar help is tried when the
    /// timer passes its own test, and the timer is reset. Helper.C(a) runs on every update either
    /// way.
    /// </summary>
    private void UpdateHelper(Measure a)
    {
        if (Game.Stylus.IsDown)
        {
            if (Measure.C(helperHoldTimer, Measure.D(ConstLookup.csv(69458))) && Helper.C)
                Helper.C();

            bool validDown = Measure.H(helperHoldTimer, Global.Consts.UI.Helper.ItemHoldDuration);

            helperHoldTimer = Measure.E(helperHoldTimer, a);

            bool itemHoldDuration = Measure.H(helperHoldTimer, Global.Consts.UI.Helper.ItemHoldDuration);

            if (!validDown)
            {
                if (itemHoldDuration)
                {
                    ShowPowerupHelp(SharedPanels.PowerupsPanelForCampaign);
                    ShowPowerupHelp(SharedPanels.PowerupsPanelForMultiplayer);

                    ShowCurrencyHelp(SharedPanels.CurrencyBoxes.SpriteGoldBar, (EHelper)ConstLookup.C(69462));
                    ShowCurrencyHelp(SharedPanels.CurrencyBoxes.SpriteDiamondBar, (EHelper)ConstLookup.C(69466));
                }
            }
        }
        else
        {
            if (Measure.D(helperHoldTimer, Measure.D(ConstLookup.C(69470))))
            {
                ShowCurrencyHelp(SharedPanels.CurrencyBoxes.SpriteStarBar, (EHelper)ConstLookup.C(69474));
            }

            helperHoldTimer = Measure.D(ConstLookup.csv(69478));
        }

        Helper.C(a);
    }

    /// <summary>
    /// Acts only when the panel's F is set and its buttons' C is not.
    /// </summary>
    private void ShowPowerupHelp(PowerupPanel panel)
    {
        if (((BattleGui)panel).F && !panel.PowerupButtons.C)
        {
            ButtonHit hit = panel.PowerupButtons.C(Game.Stylus.PosX, Game.Stylus.PosY);

            if (hit != null)
            {
                // The hit button's FloatValue, converted with Measure.C, indexes panel.Powerups,
                // so each button's value must be a valid index into that list.
                PowerupItem powerup = panel.Powerups[Measure.C(hit.FloatValue)];

                PanelPosition helperOriginalPosition = PanelPosition.L(hit.Entity.D,
                    new PanelPosition(Measure.D(ConstLookup.C(69482)), Measure.C(Measure.D(ConstLookup.C(69486)), Stage.FixY)));

                Helper.C(new A.ShopHelper.HelperText(SharedState.Texts, SharedState.Side, powerup.EMarketItem),
                    helperOriginalPosition, ConstLookup.C(69490) != 0);

                panel.PowerupButtons.C();
                panel.PowerupButtons.C = ConstLookup.C(69494) != 0;
            }
        }
    }

    /// <summary>
    /// Does nothing unless a panel is current and its F is set. The result panel gets the button
    /// chosen by a LastGame test, the login panel gets its close button, and any other panel is
    /// passed to SharedPanels.Z.
    /// </summary>
    public void HandleBackButton()
    {
        if (panelStack == null || panelStack.CurrentPanel == null || !panelStack.CurrentPanel.F)
            return;

        if (panelStack.CurrentPanel == resultPanel)
        {
            if ((int)SharedState.LastGame == ConstLookup.C(69498))
                resultPanel.BtnRight.C();
            else
                resultPanel.BtnLeft.C();
        }
        else if (panelStack.CurrentPanel == loginPanel)
        {
            loginPanel.BtnClose.C();
        }
        else
        {
            SharedPanels.Z(this, null);
        }
    }

    #endregion
    #region Callbacks

    private void PlayPauseMusic()
    {
        Game.C(m_musicPause);
    }

    /// <summary>
    /// If the login panel is to be shown first, the clicked button is stored so OnLoginPanelClosed
    /// can resume. Otherwise the campaign powerups panel gets I(), the score tracker and the
    /// location refresher are triggered, and one of three targets opens: SharedPanels.K for one
    /// side on map 0 outside a given game type, the campaign powerups panel for other game types,
    /// or the multiplayer powerups panel after the server info timer is reset.
    /// </summary>
    private void OnContinueClicked(object a, EventArgs b)
    {
        // b must be a UG.ButtonSelectedEventArgs, or this cast throws.
        UG.ButtonSelectedEventArgs arg = (UG.ButtonSelectedEventArgs)b;
        ButtonHit clickedButton = arg.Button;

        if (ShouldShowLoginPanel())
        {
            loginPanel.ClickedMissionsPanelButton = clickedButton;
            panelStack.C(loginPanel);
        }
        else
        {
            SharedPanels.PowerupsPanelForCampaign.I();

            Game.GlobalScoreTracker.C();

            Game.DeviceLocationRefresher.C(Measure.D(ConstLookup.C(69502)));

            if ((int)SharedState.Side == ConstLookup.C(69506) && SharedState.MapNumber == 0 && (int)SharedState.GameType != ConstLookup.C(69510))
            {
                SharedPanels.K(this, null);
            }
            else if ((int)SharedState.GameType != ConstLookup.C(69514))
            {
                panelStack.C(SharedPanels.PowerupsPanelForCampaign);
            }
            else
            {
                Game.MainServerCommunications.ResetServerInfoTimer();

                panelStack.C(SharedPanels.PowerupsPanelForMultiplayer);
            }
        }
    }

    #region Loading

    /// <summary>
    /// Both rewards are computed from the battle results before SetupRewards stores and reports
    /// them. C calls this once during setup.
    /// </summary>
    private void CalculateRewards()
    {
        int goldReward = CalculateGoldReward();
        int diamondReward = CalculateDiamondReward();

        SetupRewards(goldReward, diamondReward);
    }

    /// <summary>
    /// Gold grows with the larger of the two damage totals, which is scaled, raised to a looked-up
    /// power and rounded. Example: warriors 1200 and buildings 800 give a damage of 1200. For one
    /// LastGame value the rounded gold is multiplied by a looked-up factor and rounded a second
    /// time.
    /// </summary>
    private int CalculateGoldReward()
    {
        float damage = Mathf.Max(SharedState.DamageDoneByPlayerWarriors, SharedState.DamageDoneByPlayerBuildings);
        int goldReward = Mathf.RoundToInt(Mathf.Pow(damage * ConstLookup.csv(69518), ConstLookup.csv(69522)));

        if ((int)SharedState.LastGame == ConstLookup.C(69526))
        {
            goldReward = Mathf.RoundToInt(goldReward * ConstLookup.csv(69530));
        }

        return goldReward;
    }

    /// <summary>
    /// For one GameType the reward depends on MultiplayerGameType shifted by a looked-up base. Case
    /// 1 adds amounts by result and game length, case 2 sets a fixed amount on one result, and any
    /// other value keeps the starting amount. For every other GameType the reward equals
    /// CompletedMissionsList.Count, and GiveDiamond later takes one entry from that list per call
    /// in its mission branch.
    /// </summary>
    private int CalculateDiamondReward()
    {
        int diamondReward = ConstLookup.C(69534);

        if ((int)SharedState.GameType == ConstLookup.C(69538))
        {
            switch ((int)SharedState.MultiplayerGameType - ConstLookup.C(69542))
            {
                case 1:
                    int secondsPlayed = MathUtil.RoundToInt(SharedState.TotalSecondsPlayed);
                    // The rounded play time is compared with a threshold, and that result is then
                    // compared with a looked-up flag, so the flag can invert the test. With a
                    // false flag, quickGame means the game lasted at most the threshold.
                    bool quickGame = (secondsPlayed > ConstLookup.C(69546)) == (ConstLookup.C(69550) != 0);

                    if ((int)SharedState.LastGame == ConstLookup.C(69554))
                    {
                        diamondReward += ConstLookup.C(69558);
                        if (quickGame)
                            diamondReward += ConstLookup.C(69562);
                    }
                    else if (!quickGame)
                        diamondReward += ConstLookup.C(69566);
                    break;

                case 2:
                    if ((int)SharedState.LastGame == ConstLookup.C(69570))
                        diamondReward = ConstLookup.C(69574);
                    break;
            }
        }
        else
        {
            diamondReward = SharedState.CompletedMissionsList.Count;
        }

        return diamondReward;
    }

    /// <summary>
    /// Stores both amounts in SharedState and reports each one to the server with event strings.
    /// The label for the diamond report depends on GameType and MultiplayerGameType.
    /// </summary>
    private void SetupRewards(int goldReward, int diamondReward)
    {
        SharedState.RewardGold.SetUnsafeValue(goldReward);
        SharedState.RewardDiamonds.SetUnsafeValue(diamondReward);

        Game.MainServerCommunications.C(ResourceText.ReadString(269211), ResourceText.ReadString(7517), ResourceText.ReadString(269377),
            ResourceText.ReadString(3431), goldReward, ResourceText.ReadString(7541));

        string gameMode = (int)SharedState.GameType != ConstLookup.C(69578) ? ResourceText.ReadString(269403) :
            ((int)SharedState.MultiplayerGameType != ConstLookup.C(69582) ? ResourceText.ReadString(7743) : ResourceText.ReadString(269390));

        Game.MainServerCommunications.C(ResourceText.ReadString(269211), ResourceText.ReadString(7517), gameMode,
            ResourceText.ReadString(3431), diamondReward, ResourceText.ReadString(7550));
    }

    /// <summary>
    /// panelStack.G() runs before confirmDialog is pushed, and OnRateConfirmed is attached to that
    /// dialog's confirm button.
    /// </summary>
    protected void OnRateDialogOpened(object a, EventArgs b)
    {
        panelStack.G();

        confirmDialog.BtnConfirm.C += OnRateConfirmed;

        panelStack.C(confirmDialog);
    }

    /// <summary>
    /// Each of the three rating outcomes sets DontAskToRateAgain from a looked-up flag and then
    /// calls LeaveStage with the incoming arguments.
    /// </summary>
    protected void OnRateConfirmed(object a, EventArgs b)
    {
        Application.OpenURL(ResourceText.ReadString(269420));

        SharedState.DontAskToRateAgain = ConstLookup.C(69586) != 0;

        LeaveStage(a, b);
    }

    /// <summary>
    /// Reuses confirmDialog with a new title, message and confirm text, refits the confirm text,
    /// and sends the confirm button to OnRateStoreOpened.
    /// </summary>
    protected void OnRateFeedbackRequested(object a, EventArgs b)
    {
        panelStack.G();

        confirmDialog.Title = SharedState.Texts.C(ResourceText.ReadString(269584));
        confirmDialog.Message.H(SharedState.Texts.C(ResourceText.ReadString(269601)));
        confirmDialog.TextConfirm.N = SharedState.Texts.C(ResourceText.ReadString(7468));

        confirmDialog.TextConfirm.FitToTextureIdFixed();

        confirmDialog.BtnConfirm.C += OnRateStoreOpened;

        panelStack.C(confirmDialog);
    }

    protected void OnRateLater(object a, EventArgs b)
    {
        SharedState.DontAskToRateAgain = ConstLookup.C(69590) != 0;

        LeaveStage(a, b);
    }

    protected void OnRateStoreOpened(object a, EventArgs b)
    {
        Application.OpenURL(ResourceText.ReadString(269654));

        SharedState.DontAskToRateAgain = ConstLookup.C(69594) != 0;

        LeaveStage(a, b);
    }

    /// <summary>
    /// Plays the start sound, calls panelStack.C() and D(), sets pendingAction to a looked-up
    /// member and starts the fade. The scene change happens later, in OnTransitionComplete.
    /// </summary>
    private void OnPlayClicked(object a, EventArgs b)
    {
        Game.SoundPlayer.PlayOneShot(m_sndPlayGame);

        panelStack.C();

        panelStack.D();

        pendingAction = (PendingAction)ConstLookup.C(69598);

        StartTransition();
    }

    /// <summary>
    /// Takes the early return if the cooldown has not elapsed, DontAskToRateAgain is set, LastGame
    /// is not the required result, or MapNumber is below LowestMapNumToRateTheGame. Otherwise the
    /// answer comes from comparing GameType with one looked-up value and the result with a
    /// looked-up flag.
    /// </summary>
    protected bool ShouldAskToRate()
    {
        if (!rateCooldownElapsed || SharedState.DontAskToRateAgain || (int)SharedState.LastGame != ConstLookup.C(69602) ||
            SharedState.MapNumber < Global.Consts.UI.EndGame.LowestMapNumToRateTheGame)
            return ConstLookup.C(69614) != 0;

        return ((int)SharedState.GameType == ConstLookup.C(69606)) == (ConstLookup.C(69610) != 0);
    }

    private void OnLeaveClicked(object a, EventArgs b)
    {
        if (ShouldAskToRate())
        {
            panelStack.C(rateGameDialog);
        }
        else
        {
            LeaveStage(a, b);
        }
    }

    private void LeaveStage(object a, EventArgs b)
    {
        // b must be a UG.ButtonSelectedEventArgs. The rate-dialog handlers forward their own
        // arguments here, and any other EventArgs throws InvalidCastException.
        UG.ButtonSelectedEventArgs arg = (UG.ButtonSelectedEventArgs)b;
        ButtonHit clickedButton = arg.Button;

        // loginPanel is built only on Android or iPhone device builds after a particular result
        // and game type. ShouldShowLoginPanel() must be false whenever it is null, or this line throws
        // NullReferenceException. The stored button lets OnLoginPanelClosed resume the right path.
        if (ShouldShowLoginPanel())
        {
            loginPanel.ClickedMissionsPanelButton = clickedButton;
            panelStack.C(loginPanel);
        }
        else
        {
            // pendingAction is one of two looked-up members chosen by lastMapRetry, so finishing
            // the last campaign map can lead to a different next step than a normal leave.
            // panelStack.E() runs after the fade has been started.
            pendingAction = (PendingAction)(lastMapRetry ? ConstLookup.C(69618) : ConstLookup.C(69622));
            StartTransition();

            panelStack.E();
        }
    }

    /// <summary>
    /// Builds the share caption. The result panel title fills one placeholder and a progress figure
    /// fills the other. progress = RoundToInt(stage * factor / BattleMap.Count), where stage =
    /// MapNumber + offset and both factor and offset are looked up. The two texts are joined by a
    /// looked-up separator.
    /// </summary>
    private string BuildFacebookCaption()
    {
        int stage = SharedState.MapNumber + ConstLookup.C(69674);
        string battle = resultPanel.Title;

        int progress = Mathf.RoundToInt(stage * ConstLookup.csv(69678) / Global.Consts.Campaign.BattleMap.Count);

        bool side = (int)SharedState.Side == ConstLookup.C(69682);
        string o1 = SharedState.Texts.C(side ? ResourceText.ReadString(269866) : ResourceText.ReadString(269905)).Replace(ResourceText.ReadString(269944), battle);
        string o2 = SharedState.Texts.C(side ? ResourceText.ReadString(269967) : ResourceText.ReadString(270012)).Replace(ResourceText.ReadString(270057), progress.ToString());

        return o1 + ResourceText.ReadString(3239) + o2;
    }

    /// <summary>
    /// Uses the same progress formula as BuildFacebookCaption with its own offset and factor. The
    /// title template here does not depend on the side, and MessageBuilder adds the closing line.
    /// </summary>
    private string BuildTweet()
    {
        int stage = SharedState.MapNumber + ConstLookup.C(69686);
        int progress = Mathf.RoundToInt(stage * ConstLookup.csv(69690) / Global.Consts.Campaign.BattleMap.Count);

        bool side = (int)SharedState.Side == ConstLookup.C(69694);
        string o1 = SharedState.Texts.C(ResourceText.ReadString(270074)).Replace(ResourceText.ReadString(269944), resultPanel.Title);
        string o2 = SharedState.Texts.C(side ? ResourceText.ReadString(270103) : ResourceText.ReadString(270140)).Replace(ResourceText.ReadString(270057), progress.ToString());

        string o3 = MessageBuilder.GetShareClosingLine();

        return string.Concat(o1, ResourceText.ReadString(3239), o2, ResourceText.ReadString(3239), o3);
    }

    /// <summary>
    /// Starts the fade with the loading texture and creates the loading text and logo, which E
    /// keeps in step with transition.D.C. For one result outside a given GameType, it posts the
    /// battle report for each box the player ticked on the result panel, grants the share reward
    /// and logs it. This path reads CurrentResultPanel, so it needs resultPanel to be a
    /// ResultPanel.
    /// </summary>
    private void StartTransition()
    {
        transition.C(World, m_texLoading, ConstLookup.C(69722) != 0, ConstLookup.C(69726) != 0, ConstLookup.C(69730));

        loadingText = Global.Helper.CreateLoadingText(world, SharedState.Texts, CommonElements.FontSmall, SharedState.Side,
            Measure.D(ConstLookup.csv(69734)), ConstLookup.C(69738));

        loadingLogo = Global.Helper.CreateLoadingLogo(world, m_texBattleTowersLogo, Measure.D(ConstLookup.csv(69742)), ConstLookup.C(69746));

        if ((int)SharedState.LastGame == ConstLookup.C(69750) && (int)SharedState.GameType != ConstLookup.C(69754))
        {
            // Publish the battle report on Facebook and/or Twitter if the player checked the boxes
            if (CurrentResultPanel.FacebookCheckBox.C && Game.MainServerCommunications.HasPublishPermission())
            {
                // The parameters are a translated text, a value chosen by Android or iPhone on
                // device builds, another translated text, the caption from BuildFacebookCaption
                // and a side-dependent string.
                Dictionary<string, object> parameters = new Dictionary<string, object>();

                parameters.Add(ResourceText.ReadString(37954), SharedState.Texts.C(ResourceText.ReadString(270177)));

                if (!Platform.IsUnityEditor)
                {
                    if (Platform.IsUnityAndroid)
                        parameters.Add(ResourceText.ReadString(270218), ResourceText.ReadString(270227));

                    if (Platform.IsUnityIPhone)
                        parameters.Add(ResourceText.ReadString(270218), ResourceText.ReadString(270284));
                }

                parameters.Add(ResourceText.ReadString(270343), SharedState.Texts.C(ResourceText.ReadString(270358)));
                parameters.Add(ResourceText.ReadString(270375), BuildFacebookCaption());
                parameters.Add(ResourceText.ReadString(270398), (int)SharedState.Side != ConstLookup.C(69758) ? ResourceText.ReadString(270526) :
                    ResourceText.ReadString(270413));

                // The request is sent with a looked-up HTTP verb and no completion callback, so
                // the reward below is granted whatever the request's outcome.
                Facebook.instance.graphRequest(ResourceText.ReadString(270639), (Prime31.HTTPVerb)ConstLookup.C(69762), parameters, null);

                GrantFacebookShareReward();

                base.G.KB();
                base.G.S(ResourceText.ReadString(270654) + SharedState.MapNumber);
            }

            if (CurrentResultPanel.TwitterCheckBox.C && Game.TwitterWrapper.C())
            {
                Game.TwitterWrapper.D(BuildTweet());

                GrantTwitterShareReward();

                base.G.JB();
                base.G.S(ResourceText.ReadString(270689) + SharedState.MapNumber);
            }
        }

        transition.C(SharedState.Side, (FadeTransition.FadeDirection)ConstLookup.C(69766));
    }

    /// <summary>
    /// Acts only when the side's rewarded-maps entry at MapNumber is false. It then writes that
    /// entry from a looked-up flag and raises the side's achievement progress by a looked-up step.
    /// MapNumber must be a valid index into both arrays.
    /// </summary>
    protected void GrantFacebookShareReward()
    {
        if ((int)SharedState.Side == ConstLookup.C(69770) && !SharedState.OrderFacebookRewardedMapsArray[SharedState.MapNumber])
        {
            SharedState.OrderFacebookRewardedMapsArray[SharedState.MapNumber] = ConstLookup.C(69774) != 0;

            Achievement facebookOrderAchievement = SharedState.Achievements.C((EOrderAchievementType)ConstLookup.C(69778));
            facebookOrderAchievement.Progress = facebookOrderAchievement.Progress + ConstLookup.C(69782);
        }
        else if ((int)SharedState.Side == ConstLookup.C(69786) && !SharedState.ChaosFacebookRewardedMapsArray[SharedState.MapNumber])
        {
            SharedState.ChaosFacebookRewardedMapsArray[SharedState.MapNumber] = ConstLookup.C(69790) != 0;

            Achievement facebookChaosAchievement = SharedState.Achievements.C((EChaosAchievementType)ConstLookup.C(69794));
            facebookChaosAchievement.Progress = facebookChaosAchievement.Progress + ConstLookup.C(69798);
        }
    }

    /// <summary>
    /// Writes the side's Twitter rewarded-maps entry at MapNumber and raises the side's Twitter
    /// achievement progress. The side is tested against two looked-up values, and a side matching
    /// neither changes nothing.
    /// </summary>
    protected void GrantTwitterShareReward()
    {
        if ((int)SharedState.Side == ConstLookup.C(69802))
        {
            SharedState.OrderTwitterRewardedMapsArray[SharedState.MapNumber] = ConstLookup.C(69810) != 0;

            Achievement twitterOrderAchievement = SharedState.Achievements.C((EOrderAchievementType)ConstLookup.C(69814));
            twitterOrderAchievement.Progress = twitterOrderAchievement.Progress + ConstLookup.C(69818);
        }
        else if ((int)SharedState.Side == ConstLookup.C(69806))
        {
            SharedState.ChaosTwitterRewardedMapsArray[SharedState.MapNumber] = ConstLookup.C(69822) != 0;

            Achievement twitterChaosAchievement = SharedState.Achievements.C((EChaosAchievementType)ConstLookup.C(69826));
            twitterChaosAchievement.Progress = twitterChaosAchievement.Progress + ConstLookup.C(69830);
        }
    }

    protected void OnBackClicked(object a, EventArgs b)
    {
        transition.C(SharedState.Side, (FadeTransition.FadeDirection)ConstLookup.C(69834));

        Game.SoundPlayer.PlayOneShot(m_sndMenuClick);
    }

    #endregion
    #region FacebookAndTwitter

    /// <summary>
    /// Login callback handed over by OnFacebookConnect; without publish permission it does nothing.
    /// The bonus is guarded by FacebookLoginRewarded. Afterwards loginPanel is marked connected,
    /// closed after a delay and refreshed, the profile is requested, and ShowShareWithFriends is
    /// updated. loginPanel is non-null here because only its button starts this login.
    /// </summary>
    private void OnFacebookConnected()
    {
        if (!Game.MainServerCommunications.HasPublishPermission())
            return;

        // If the user has not obtained his reward, he gets it now!
        if (!SharedState.FacebookLoginRewarded)
        {
            SharedState.PlayerGold.E(Global.Consts.SocialBonuses.FacebookLoginGold);
            base.G.OB(Global.Consts.SocialBonuses.FacebookLoginGold, ConstLookup.C(69838) != 0);

            SharedState.PlayerDiamonds.E(Global.Consts.SocialBonuses.FacebookLoginDiamonds);
            base.G.OB(Global.Consts.SocialBonuses.FacebookLoginDiamonds, ConstLookup.C(69842) != 0);

            Game.MainServerCommunications.C(ResourceText.ReadString(269211), ResourceText.ReadString(7517), ResourceText.ReadString(7530),
                ResourceText.ReadString(7363), Global.Consts.SocialBonuses.FacebookLoginGold, ResourceText.ReadString(7541));
            Game.MainServerCommunications.C(ResourceText.ReadString(269211), ResourceText.ReadString(7517), ResourceText.ReadString(7530),
                ResourceText.ReadString(7363), Global.Consts.SocialBonuses.FacebookLoginDiamonds, ResourceText.ReadString(7550));

            SharedState.FacebookLoginRewarded = ConstLookup.C(69846) != 0;

            Game.SoundPlayer.PlayOneShot(SharedPanels.SharedPanelsElements.m_sndGoldReward);
        }

        loginPanel.ConnectedToFacebook = ConstLookup.C(69850) != 0;

        loginPanel.CloseAfterDelay();
        loginPanel.RefreshConnectionState();

        Game.MainServerCommunications.RequestFacebookProfile();

        base.G.HB();

        SharedState.ShowShareWithFriends = ConstLookup.C(69854) != 0;
    }

    protected void OnFacebookLogin()
    {
        OnTwitterLogin(null);
    }

    /// <summary>
    /// Attached to TwitterManager.loginSucceededEvent in C. It follows the Facebook handler with
    /// the Twitter bonus amounts and flag, and calls Game.Z() first. The string argument is not
    /// read.
    /// </summary>
    private void OnTwitterLogin(string a)
    {
        Game.Z();

        // If the user has not obtained his reward, he gets it now!
        if (!SharedState.TwitterLoginRewarded)
        {
            SharedState.PlayerGold.E(Global.Consts.SocialBonuses.TwitterLoginGold);
            base.G.OB(Global.Consts.SocialBonuses.TwitterLoginGold, ConstLookup.C(69858) != 0);

            SharedState.PlayerDiamonds.E(Global.Consts.SocialBonuses.TwitterLoginDiamonds);
            base.G.OB(Global.Consts.SocialBonuses.TwitterLoginDiamonds, ConstLookup.C(69862) != 0);

            Game.MainServerCommunications.C(ResourceText.ReadString(269211), ResourceText.ReadString(7517), ResourceText.ReadString(7530),
                ResourceText.ReadString(7567), Global.Consts.SocialBonuses.TwitterLoginGold, ResourceText.ReadString(7541));
            Game.MainServerCommunications.C(ResourceText.ReadString(269211), ResourceText.ReadString(7517), ResourceText.ReadString(7530),
                ResourceText.ReadString(7567), Global.Consts.SocialBonuses.TwitterLoginDiamonds, ResourceText.ReadString(7550));

            SharedState.TwitterLoginRewarded = ConstLookup.C(69866) != 0;

            Game.SoundPlayer.PlayOneShot(SharedPanels.SharedPanelsElements.m_sndGoldReward);
        }

        loginPanel.ConnectedToTwitter = ConstLookup.C(69870) != 0;

        loginPanel.CloseAfterDelay();
        loginPanel.RefreshConnectionState();

        base.G.IB();

        SharedState.ShowShareWithFriends = ConstLookup.C(69874) != 0;
    }

    protected void ShowTwitterError(string e)
    {
        base.G.QB(e);
    }

    /// <summary>
    /// Starts a Facebook login only when publish permission is missing; if permission is already
    /// present, the button does nothing. OnFacebookConnected runs when the login call invokes its
    /// callback.
    /// </summary>
    protected void OnFacebookConnect(object a, EventArgs b)
    {
        if (!Game.MainServerCommunications.HasPublishPermission())
        {
            Game.MainServerCommunications.LoginToFacebook(new Action(OnFacebookConnected));
        }
    }

    /// <summary>
    /// Calls TwitterWrapper.E only when TwitterSupport.C(Game) holds and TwitterWrapper.C() does
    /// not.
    /// </summary>
    protected void OnTwitterConnect(object a, EventArgs b)
    {
        if (TwitterSupport.C(Game) && !Game.TwitterWrapper.C())
        {
            Game.TwitterWrapper.E();
        }
    }

    #endregion

    /// <summary>
    /// Grants everything still pending in one go. It makes sure the result panel is up, moves
    /// rewardPhase to a looked-up phase, gives whatever RewardGold holds in one GiveGold call, then
    /// gives diamonds. It is called from tap-to-skip and from OnTransitionComplete, so it reads
    /// whatever the animation has left.
    /// </summary>
    public void ApplyRewards()
    {
        ShowResultPanel();

        SetRewardPhase((RewardPhase)ConstLookup.C(69878));

        int goldReward = SharedState.RewardGold.GetSaferInt();

        if (goldReward > ConstLookup.C(69882))
        {
            GiveGold(goldReward);
        }

        int diamondsGiven = ConstLookup.C(69886);

        // The loop relies on GiveDiamond's RewardDiamonds.F call bringing the count down to the
        // looked-up floor; otherwise it never ends.
        while (SharedState.RewardDiamonds.GetSaferInt() > ConstLookup.C(69894))
        {
            GiveDiamond();
            diamondsGiven += ConstLookup.C(69890);
        }

        // ReportClientEnded is sent only when this call handed out gold or counted any diamonds.
        if (goldReward > ConstLookup.C(69898) || diamondsGiven > ConstLookup.C(69902))
        {
            Game.MainServerCommunications.ReportClientEnded();
        }
    }

    /// <summary>
    /// Resumes the path chosen before the login panel appeared. A stored button equal to BtnLeft
    /// reopens the campaign powerups flow, or SharedPanels.K for one side on map 0; any other
    /// button leaves the way LeaveStage does. The connection results are then copied into
    /// LastFacebookBoxChecked and LastTwitterBoxChecked.
    /// </summary>
    public void OnLoginPanelClosed(object a, EventArgs b)
    {
        if (loginPanel.ClickedMissionsPanelButton == resultPanel.BtnLeft)
        {
            panelStack.G();

            SharedPanels.PowerupsPanelForCampaign.I();

            if ((int)SharedState.Side == ConstLookup.C(69906) && SharedState.MapNumber == 0)
            {
                SharedPanels.K(this, null);
            }
            else
                panelStack.C(SharedPanels.PowerupsPanelForCampaign);
        }
        else
        {
            pendingAction = (PendingAction)(lastMapRetry ? ConstLookup.C(69910) : ConstLookup.C(69914));

            StartTransition();

            panelStack.E();
        }

        SharedState.LastFacebookBoxChecked = loginPanel.ConnectedToFacebook;
        SharedState.LastTwitterBoxChecked = loginPanel.ConnectedToTwitter;
        SharedState.ShowShareWithFriends = ConstLookup.C(69918) != 0;
    }

    /// <summary>
    /// pendingAction is shifted by a looked-up base. Cases 0 to 2 each call ApplyRewards first, so
    /// pending rewards are granted before the scene changes; any other value does nothing.
    /// </summary>
    protected void OnTransitionComplete(object a, EventArgs b)
    {
        switch ((int)pendingAction - ConstLookup.C(69922))
        {
            case 0:
                {
                    ApplyRewards();

                    // Unlike the time-based count in C, the shop offers are rebuilt here with a
                    // fixed looked-up count.
                    Measure offerCount = Measure.D(ConstLookup.csv(69926));
                    SharedState.ShopOffers.C(SharedState.ItemManager, SharedState.Side, offerCount);

                    SharedState.NextStageName = ResourceText.ReadString(268727) + SharedState.Side;
                    Game.H();

                    Game.C(ResourceText.ReadString(268727) + SharedState.Side);
                }
                break;

            // For one GameType only the pause music is played and no scene is loaded here.
            // Otherwise NextStageName is set, Game.H() runs, the pause music starts and the last
            // gameplay scene is loaded.
            case 1:
                {
                    ApplyRewards();

                    if ((int)SharedState.GameType == ConstLookup.C(69930))
                    {
                        PlayPauseMusic();
                    }
                    else
                    {
                        SharedState.NextStageName = ResourceText.ReadString(40660) + SharedState.Side;

                        Game.H();

                        Game.MusicPlayer.clip = m_musicPause;
                        Game.MusicPlayer.Play();

                        Game.C(Game.LastGameplaySceneName);
                    }
                }
                break;

            case 2:
                {
                    ApplyRewards();

                    SharedState.NextStageName = ResourceText.ReadString(270722) + SharedState.Side;

                    Game.E(ResourceText.ReadString(270722) + SharedState.Side);
                }
                break;
        }
    }

    #endregion

    #region Rewards

    /// <summary>
    /// Advances animationTimer by a toward the duration b. When the timer's D() reports completion,
    /// the timer goes back to MIN, rewardPhase becomes g and the first looked-up flag is returned;
    /// otherwise the second is returned. UpdateRewardAnimation runs its follow-up steps inside an
    /// if on this result.
    /// </summary>
    protected bool AdvanceAnimation(Measure a, Measure b, RewardPhase g)
    {
        animationTimer.Increment(a, b);

        if (animationTimer.D())
        {
            animationTimer.C = AnimationTimer.MIN;
            rewardPhase = g;
            return ConstLookup.C(69934) != 0;
        }

        return ConstLookup.C(69938) != 0;
    }

    /// <summary>
    /// Moves to a phase with a fresh timer, without any wait. ApplyRewards uses it.
    /// </summary>
    protected void SetRewardPhase(RewardPhase g)
    {
        animationTimer.C = AnimationTimer.MIN;
        rewardPhase = g;
    }

    /// <summary>
    /// One diamond step. RewardDiamonds.F and PlayerDiamonds.E receive looked-up amounts, and the
    /// panel counter and the diamond box update. Outside one GameType, a completed mission is also
    /// taken from the list, marked in the side's mission list and on the mission bars, and stars
    /// are added, after which the leaderboards, star box and shop panels are refreshed and unlocks
    /// are rechecked.
    /// </summary>
    private void GiveDiamond()
    {
        SharedState.RewardDiamonds.F(ConstLookup.C(69942));
        SharedState.PlayerDiamonds.E(ConstLookup.C(69946));

        base.G.OB(ConstLookup.C(69950), ConstLookup.C(69954) != 0);

        RewardCounter diamondsReward = resultPanel.DiamondsReward;
        diamondsReward.C = diamondsReward.C + ConstLookup.C(69958);

        SharedPanels.CurrencyBoxes.CurrencyDiamonds.D(Global.Consts.Campaign.CurrencyBox.ValueChangeUpAnimationDuration, SharedState.PlayerDiamonds.GetSaferInt());

        if ((int)SharedState.GameType != ConstLookup.C(69962))
        {
            int mapNumber = SharedState.MapNumber;
            // The entry at a looked-up position is read and then removed by value.
            // CompletedMissionsList must still hold an entry here, which holds when the diamond
            // count came from its Count in CalculateDiamondReward.
            int missionIndex = SharedState.CompletedMissionsList[ConstLookup.C(69966)];

            SharedState.CompletedMissionsList.Remove(missionIndex);

            // The chaos list is used when the side test fails and the order list otherwise.
            // missionIndex must index the current map's mission list.
            MissionList missions = (int)SharedState.Side != ConstLookup.C(69970)
                ? SharedState.ChaosMissionLists[mapNumber]
                : SharedState.OrderMissionLists[mapNumber];

            missions.C[missionIndex].C = ConstLookup.C(69974) != 0;

            resultPanel.MissionBars.C(missionIndex);

            SharedState.PlayerStars.E(ConstLookup.C(69978));

            int stars = SharedState.PlayerStars.GetSaferInt();

            GameCenter.UpdateLeaderboards(stars);

            SharedPanels.CurrencyBoxes.CurrencyStars.D(Global.Consts.Campaign.CurrencyBox.ValueChangeUpAnimationDuration, stars);

            SharedPanels.ShopPanelCenter.M();
            SharedPanels.ShopPanelLeft.M();
            SharedPanels.ShopPanelRight.M();

            UnlockAffordableItems();
        }

        // The star sound plays unless both GameType and MultiplayerGameType match their looked-up
        // values.
        if ((int)SharedState.GameType != ConstLookup.C(69982) || (int)SharedState.MultiplayerGameType != ConstLookup.C(69986))
        {
            Game.SoundPlayer.PlayOneShot(m_sndStarReward);
        }
    }

    /// <summary>
    /// Makes powerups and upgrades available once PlayerStars reaches their cost item.G. Each side
    /// has two fixed arrays of eight ids indexed by the same i, so MaxPowerups must not exceed
    /// eight. For each powerup, the campaign panel's CostDiamonds shows the cost while the item is
    /// unavailable and a looked-up value once it is available.
    /// </summary>
    private void UnlockAffordableItems()
    {
        EMarketplaceItem[] powerupItems;

        if ((int)SharedState.Side == ConstLookup.C(69990))
        {
            powerupItems = new EMarketplaceItem[]
            {
                (EMarketplaceItem)ConstLookup.C(70002),
                (EMarketplaceItem)ConstLookup.C(70010),
                (EMarketplaceItem)ConstLookup.C(70018),
                (EMarketplaceItem)ConstLookup.C(70026),
                (EMarketplaceItem)ConstLookup.C(70034),
                (EMarketplaceItem)ConstLookup.C(70042),
                (EMarketplaceItem)ConstLookup.C(70050),
                (EMarketplaceItem)ConstLookup.C(70058)
            };
        }
        else
        {
            powerupItems = new EMarketplaceItem[]
            {
                (EMarketplaceItem)ConstLookup.C(70070),
                (EMarketplaceItem)ConstLookup.C(70078),
                (EMarketplaceItem)ConstLookup.C(70086),
                (EMarketplaceItem)ConstLookup.C(70094),
                (EMarketplaceItem)ConstLookup.C(70102),
                (EMarketplaceItem)ConstLookup.C(70110),
                (EMarketplaceItem)ConstLookup.C(70118),
                (EMarketplaceItem)ConstLookup.C(70126)
            };
        }

        EMarketplaceItem[] upgradeItems;

        if ((int)SharedState.Side == ConstLookup.C(70130))
        {
            upgradeItems = new EMarketplaceItem[]
            {
                (EMarketplaceItem)ConstLookup.C(70142),
                (EMarketplaceItem)ConstLookup.C(70150),
                (EMarketplaceItem)ConstLookup.C(70158),
                (EMarketplaceItem)ConstLookup.C(70166),
                (EMarketplaceItem)ConstLookup.C(70174),
                (EMarketplaceItem)ConstLookup.C(70182),
                (EMarketplaceItem)ConstLookup.C(70190),
                (EMarketplaceItem)ConstLookup.C(70198)
            };
        }
        else
        {
            upgradeItems = new EMarketplaceItem[]
            {
                (EMarketplaceItem)ConstLookup.C(70210),
                (EMarketplaceItem)ConstLookup.C(70218),
                (EMarketplaceItem)ConstLookup.C(70226),
                (EMarketplaceItem)ConstLookup.C(70234),
                (EMarketplaceItem)ConstLookup.C(70242),
                (EMarketplaceItem)ConstLookup.C(70250),
                (EMarketplaceItem)ConstLookup.C(70258),
                (EMarketplaceItem)ConstLookup.C(70266)
            };
        }

        for (int i = ConstLookup.C(70270); i < Global.Consts.Campaign.MaxPowerups; i += ConstLookup.C(70286))
        {
            EMarketplaceItem marketItemId = powerupItems[i];
            ItemEntry item = (ItemEntry)SharedState.ItemManager.GetItemData(marketItemId);

            int cost = item.G;

            // Example: 12 stars against a cost of 10 pass the test, so the item's Available is
            // written and its panel entry's E runs. A cost of 15 fails, and the item is not
            // written.
            if (SharedState.PlayerStars.GetSaferInt() >= cost)
            {
                SharedState.ItemManager.GetItemData(marketItemId).Available = ConstLookup.C(70274) != 0;

                SharedPanels.PowerupsPanelForCampaign.Powerups[i].E();
            }

            SharedPanels.PowerupsPanelForCampaign.Powerups[i].CostDiamonds = !SharedState.ItemManager.GetItemData(marketItemId).Available ? cost : ConstLookup.C(70278);

            marketItemId = upgradeItems[i];
            item = (ItemEntry)SharedState.ItemManager.GetItemData(marketItemId);

            cost = item.G;

            if (SharedState.PlayerStars.GetSaferInt() >= cost)
            {
                SharedState.ItemManager.GetItemData(marketItemId).Available = ConstLookup.C(70282) != 0;
            }
        }
    }

    /// <summary>
    /// Adds a to the result panel's gold counter, passes a to PlayerGold.E, G.OB and RewardGold.F,
    /// animates the gold box to the new PlayerGold and refreshes the three shop panels. a can be 0
    /// on a GiveGold update where the rounded value did not change.
    /// </summary>
    private void GiveGold(int a)
    {
        RewardCounter goldReward = resultPanel.GoldReward;
        goldReward.C = goldReward.C + a;

        SharedState.PlayerGold.E(a);
        base.G.OB(a, ConstLookup.C(70290) != 0);
        SharedState.RewardGold.F(a);

        SharedPanels.CurrencyBoxes.CurrencyGold.D(Global.Consts.Campaign.CurrencyBox.ValueChangeUpAnimationDuration, SharedState.PlayerGold.GetSaferInt());

        SharedPanels.ShopPanelCenter.M();
        SharedPanels.ShopPanelLeft.M();
        SharedPanels.ShopPanelRight.M();
    }

    #endregion

    #region Misc

    /// <summary>
    /// Pushes the result panel only when no panel is current and the panel's F is not set, so the
    /// repeated calls from ApplyRewards, HandleTapToSkip and the ShowPanel phase do nothing once a
    /// panel is current.
    /// </summary>
    private void ShowResultPanel()
    {
        if (panelStack.CurrentPanel == null && !((BattleGui)resultPanel).F)
        {
            panelStack.C(resultPanel);

            SharedPanels.CurrencyBoxes.C = ConstLookup.C(70294) != 0;
        }
    }

    /// <summary>
    /// Each case waits its own Animations delay through AdvanceAnimation before moving to the phase
    /// named by a looked-up constant. Finished does nothing.
    /// </summary>
    private void UpdateRewardAnimation(Measure a)
    {
        switch (rewardPhase)
        {
            case RewardPhase.Start:
                AdvanceAnimation(a, Global.Consts.UI.EndGame.Animations.InitialDelay, (RewardPhase)ConstLookup.C(70298));
                break;

            case RewardPhase.ShowPanel:
                if (AdvanceAnimation(a, Global.Consts.UI.EndGame.Animations.ShowThePanelDelay, (RewardPhase)ConstLookup.C(70302)))
                    ShowResultPanel();
                break;

            // With no diamonds pending the wait is skipped. Otherwise, when the delay ends, the
            // timer is set to MAX, which overrides the MIN reset in AdvanceAnimation, so
            // GiveDiamonds starts from the far end of its timer.
            case RewardPhase.BeforeDiamonds:
                if (SharedState.RewardDiamonds.GetSaferInt() == 0)
                {
                    rewardPhase = (RewardPhase)ConstLookup.C(70306);
                }
                else if (AdvanceAnimation(a, Global.Consts.UI.EndGame.Animations.BeforeDiamondsReward, (RewardPhase)ConstLookup.C(70310)))
                {
                    animationTimer.C = AnimationTimer.MAX;
                }
                break;

            // Each time the delay completes, one GiveDiamond call runs if diamonds exceed a
            // looked-up floor; otherwise the phase is overwritten with the one that follows the
            // diamonds.
            case RewardPhase.GiveDiamonds:
                if (AdvanceAnimation(a, Global.Consts.UI.EndGame.Animations.GiveDiamondsDelay, (RewardPhase)ConstLookup.C(70314)))
                {
                    if (SharedState.RewardDiamonds.GetSaferInt() > ConstLookup.C(70318))
                        GiveDiamond();
                    else
                        rewardPhase = (RewardPhase)ConstLookup.C(70322);
                }
                break;

            case RewardPhase.BeforeGold:
                if (AdvanceAnimation(a, Global.Consts.UI.EndGame.Animations.BeforeGoldDelay, (RewardPhase)ConstLookup.C(70326)))
                {
                    // goldRewardTotal is taken once here, so GiveGold scales a fixed total even
                    // though RewardGold.F is called on every slice.
                    goldRewardTotal = SharedState.RewardGold.GetSaferInt();

                    if (SharedState.RewardGold.GetSaferInt() != 0)
                    {
                        Game.SoundPlayer.PlayOneShot(SharedPanels.SharedPanelsElements.m_sndGoldReward);
                    }
                }
                break;

            case RewardPhase.GiveGold:
                {
                    AdvanceAnimation(a, Global.Consts.UI.EndGame.Animations.ShowGoldReward, (RewardPhase)ConstLookup.C(70330));

                    // While the phase runs, progress is a looked-up constant minus
                    // animationTimer.InvValue raised to a looked-up power; once AdvanceAnimation
                    // has moved the phase on, it takes a fixed value. Only the difference from
                    // goldRewardShown is given. Example: a total of 100 with progress 0.3 gives
                    // current 30 and hands out 30; progress 0.5 then gives 50 and hands out 20, so
                    // the slices always sum to the latest current value.
                    float progress = (int)rewardPhase != ConstLookup.C(70334)
                        ? ConstLookup.csv(70342) - Mathf.Pow(animationTimer.InvValue.ToFloat(), ConstLookup.csv(70346))
                        : ConstLookup.csv(70338);
                    int currentGoldValue = Mathf.RoundToInt(goldRewardTotal * progress);

                    int accumulatedGoldValue = currentGoldValue - goldRewardShown;

                    goldRewardShown += accumulatedGoldValue;

                    GiveGold(accumulatedGoldValue);
                }
                break;

            case RewardPhase.AfterGold:
                AdvanceAnimation(a, Global.Consts.UI.EndGame.Animations.AfterGoldDelay, (RewardPhase)ConstLookup.C(70350));
                break;

            case RewardPhase.Finished:
                break;
        }
    }

    /// <summary>
    /// Shows at most one pending message per call, and only when transition.C() holds and a panel
    /// other than MessageReward is current with its F.D() holding. A null from
    /// Game.GetPendingMessage means no message is waiting.
    /// </summary>
    private void ShowPendingMessage()
    {
        if (transition.C() && panelStack.CurrentPanel != SharedPanels.MessageReward && panelStack.CurrentPanel != null && panelStack.CurrentPanel.F.D())
        {
            PendingMessage message = Game.GetPendingMessage();

            if (message != null)
            {
                SharedPanels.MessageReward.F(message);
                panelStack.C(SharedPanels.MessageReward);
            }
        }
    }

    /// <summary>
    /// Offsets from the panel's F by two looked-up values scaled with FixNoStretch. Callers pass
    /// their own keys, so each hint keeps its own offset.
    /// </summary>
    private PanelPosition HintPosition(BattleGui panel, int offsetXKey, int offsetYKey)
    {
        return PanelPosition.L(panel.F, new PanelPosition(Measure.C(Measure.D(ConstLookup.C(offsetXKey)), Stage.FixNoStretch),
            Measure.C(Measure.D(ConstLookup.C(offsetYKey)), Stage.FixNoStretch)));
    }

    /// <summary>
    /// Runs on every update. The reward animation runs before tap-to-skip, so a release applies
    /// only what the animation has not yet given, and the helper input comes last.
    /// </summary>
    public override void E(World2 a, Measure b)
    {
        base.E(a, b);

        UpdateRewardAnimation(b);

        if ((int)rewardPhase == ConstLookup.C(70354))
        {
            ShowPendingMessage();
        }

        resultPanel.C(b);

        if (loginPanel != null)
        {
            if (Platform.IsUnityAndroid || Platform.IsUnityIPhone)
            {
                loginPanel.C(b);
            }
        }

        SharedPanels.C(b);

        if (shopHint != null)
        {
            // The shop hint shows only while one of the two shop flags is set, and its visibility
            // follows the result panel's F.
            if (SharedState.ShowClickOnShopFirstTime || SharedState.ShowClickOnShopOffer)
            {
                shopHint.Visible = ((BattleGui)resultPanel).F;
                shopHint.C(b);
            }
            else
            {
                shopHint.E();
            }
        }

        // The tutorial hints appear only when MapNumber and the campaign panel's F.D() pass their
        // tests outside one GameType. Before a tutorial powerup is selected only the ability hint
        // shows; after that the three unit hints show.
        if (abilityHint != null)
        {
            BattleGui campaignPanel = SharedPanels.PowerupsPanelForCampaign;

            if (SharedState.MapNumber == ConstLookup.C(70358) && campaignPanel.F.D() && (int)SharedState.GameType != ConstLookup.C(70362))
            {
                if (!SharedPanels.PowerupsPanelForCampaign.IsTutorialPowerupSelected())
                {
                    abilityHint.C(HintPosition(campaignPanel, 70366, 70370));
                    abilityHint.C(b);

                    unitHint1.E();
                    unitHint2.E();
                    unitHint3.E();
                }
                else
                {
                    unitHint1.C(HintPosition(campaignPanel, 70374, 70378));
                    unitHint1.C(b);

                    unitHint2.C(HintPosition(campaignPanel, 70382, 70386));
                    unitHint2.C(b);

                    unitHint3.C(HintPosition(campaignPanel, 70390, 70394));
                    unitHint3.C(b);

                    abilityHint.E();
                }
            }
            else
            {
                abilityHint.E();
                unitHint1.E();
                unitHint2.E();
                unitHint3.E();
            }
        }

        // The loading text and logo take transition.D.C on every update, so they follow the
        // transition's value.
        if (loadingText != null)
        {
            loadingText.C = transition.D.C;
        }

        if (loadingLogo != null)
        {
            loadingLogo.C = transition.D.C;
        }

        if (rateGameDialog != null)
        {
            rateGameDialog.C(b);
            confirmDialog.C(b);
        }

        HandleTapToSkip(Game.Stylus);
        UpdateHelper(b);
    }

    #endregion

    /// <summary>
    /// SharedPanels stays null until C has built it, hence the guard before SharedPanels.I().
    /// </summary>
    public void OnGUI()
    {
        if (SharedPanels != null)
        {
            SharedPanels.I();
        }
    }
}
