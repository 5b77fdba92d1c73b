/*
 * Builds, wires and drives the menu's shared overlay panels, and turns their button clicks into
 * changes to the game's SharedState and to the panel stack. SetupSharedPanels has to run first: it
 * creates every panel, assigns each a drawing depth and hooks up all click handlers. After that,
 * UpdateSharedPanels and OnGUI tick the panels every frame. Purchases, spell selection and battle
 * starts check and adjust the player's gold or diamonds, report the spend or income through the
 * wrappers, and send transaction messages to the main server. Every battle start ends in
 * FadeToPlay, which raises OnFadeEvent and unhooks the start buttons.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class SharedPanels
{
	/// <summary>
	/// Decides what the shared PasswordDialog's confirm button does. The button that opened the
	/// dialog sets it, and OnPasswordDialogConfirmClick reads it.
	/// </summary>
	private enum EPasswordDialogMode
	{
		StartPrivateGame,
		CreateParty,
		JoinParty
	}

	private readonly AudioClip m_sndMenuClick;

	private readonly Stage m_stage;
	private readonly Game m_game;
	private readonly PanelManager m_panelManager;

	private ShopElements m_shopElements;
	private CommonElements m_commonElements;
	
	/// <summary>
	/// Both panels are the same type and are built alike; only the currency passed in differs.
	/// </summary>
	private PurchasePanel m_goldPurchasePanel;
	private PurchasePanel m_diamondsPurchasePanel;
	/// <summary>
	/// Base drawing depth. Each panel gets a fixed offset from it: shop and upgrades +0, currency
	/// boxes +4, powerup, battle and dialog panels +12, purchase and global panels +20, message
	/// boxes +24.
	/// </summary>
	private readonly int m_nDepth;

	private MessageBox m_messageBoxOutOfDiamonds;
	private MessageBox m_messageBoxOutOfGold;

	private UnlockSpellMessageBox m_messageConfirmToUnlockSpell;

	private EPasswordDialogMode m_passwordDialogMode;
	/// <summary>
	/// Starts at construction time, so offers count as expired unless GetTrippleOffers loads a
	/// later stored expiry. Setup and every update compare it with DateTime.Now.
	/// </summary>
	private DateTime m_timeTillTrippleOfferIsValid = DateTime.Now;

	private UpgradesPanel m_upgradesPanel;


	// events
	public event EventHandler OnShowPanelEvent;

	public SharedPanels(Stage stage, PanelManager panelManager, AudioClip sndMenuClick, int nDepth)
	{
		m_stage = stage;
		m_game = stage.Game;
		m_panelManager = panelManager;
		m_sndMenuClick = sndMenuClick;
		m_nDepth = nDepth;
	}

	/// <summary>
	/// Called before the shop, upgrades or purchase panels open, so subscribers hear about them
	/// first.
	/// </summary>
	public void RaiseOnShowPanelEvent()
	{
		OnShowPanelEvent.SafeRaise(this);
	}

	/// <summary>
	/// Raised by OnPanelCloseButtonClick when a close is requested while no panel is current.
	/// </summary>
	public event EventHandler OnShowQuitMessageEvent;

	private void RaiseOnShowQuitMessageEvent()
	{
		OnShowQuitMessageEvent.SafeRaise(this);
	}

	/// <summary>
	/// Raised by FadeToPlay once a battle start has been paid for and logged. Handlers added
	/// through E land here too.
	/// </summary>
	public event EventHandler OnFadeEvent;

	private void RaiseOnFadeEvent()
	{
		OnFadeEvent.SafeRaise(this);
	}

	private SharedState SharedState
	{
		get { return m_game.SharedState; }
	}

	public CurrencyBoxes CurrencyBoxes { get; private set; }

	public SharedPanelsElements SharedPanelsElements { get; private set; }

	public PowerupsPanelForCampaign PowerupsPanelForCampaign { get; private set; }

	public PowerupsPanelForMultiplayer PowerupsPanelForMultiplayer { get; private set; }

	public BattlePanel BattlePanel { get; private set; }

	public PasswordDialog PasswordDialog { get; private set; }

	public PlayerNameDialog PlayerNameDialog { get; private set; }

	public GlobalGamePanel GlobalGamePanel { get; private set; }

	public RewardMessageBox MessageReward
	{
		get;
		private set;
	}

	public Shop ShopPanelCenter
	{
		get;
		private set;
	}

	public Shop ShopPanelLeft
	{
		get;
		private set;
	}

	public Shop ShopPanelRight
	{
		get;
		private set;
	}

	/// <summary>
	/// While set, OnPanelCloseButtonClick returns at once, so neither a panel close nor the quit
	/// message happens.
	/// </summary>
	public bool QuittingGame
	{
		get;
		set;
	}

	private IGeneralWrappers Wrappers
	{
		get { return Game.Wrappers; }
	}

	/// <summary>
	/// The stored value is a DateTime.ToBinary encoding. Zero means nothing is stored, which leaves
	/// the construction-time default in place, so offers are treated as expired.
	/// </summary>
	private void GetTrippleOffers()
	{
		if (SharedState.TrippleOfferValidUntil != 0)
		{
			m_timeTillTrippleOfferIsValid = DateTime.FromBinary(SharedState.TrippleOfferValidUntil);
		}
	}

	/// <summary>
	/// A new offer not yet shown for the player's side takes priority; its item's index in the shop
	/// input is returned. Otherwise the side's saved upgrades index is used. For example, with no
	/// new offer, side Order and OrderUpgradesItemIndex 5, the centre pane shows item 5 and the
	/// side panes show 4 and 6.
	/// </summary>
	private int GetCenterShopItemIndex()
	{
		var firstUnshownNewShopOffer = SharedState.ShopOffers.FindFirstNewShopOffer(SharedState.Side);
		if (firstUnshownNewShopOffer != null)
		{
			return ShopPanelCenter.ShopInput.GetIndexOfItem(firstUnshownNewShopOffer.MarketplaceItem);
		}

		return SharedState.Side == ESide.Order ? SharedState.OrderUpgradesItemIndex : SharedState.ChaosUpgradesItemIndex;
	}

	/// <summary>
	/// Must run before UpdateSharedPanels, which calls into every panel created here without null
	/// checks. Calling it again would build new panels and hook the handlers once more.
	/// </summary>
	public void SetupSharedPanels(CommonElements commonElements, MissionsPanelElements missionsPanelElements)
	{
		m_commonElements = commonElements;

		// Element sets are loaded for the player's side, and their textures are set up before any
		// panel that uses them is built.
		SharedPanelsElements = ElementsManager.GetElements<SharedPanelsElements>("SharedPanelsElements", SharedState.Side);
		ElementsManager.SetupTextures(SharedPanelsElements);

		m_shopElements = ElementsManager.GetElements<ShopElements>("ShopElements", SharedState.Side);
		ElementsManager.SetupTextures(m_shopElements);

		// The offer expiry has to be known before CurrencyBoxes and the purchase panels are built,
		// because both take it in their constructors.
		GetTrippleOffers();
		bool bShowTrippleOffers = m_timeTillTrippleOfferIsValid > DateTime.Now;

		CurrencyBoxes = new CurrencyBoxes(m_stage, commonElements, SharedPanelsElements, bShowTrippleOffers, m_nDepth + 4);
		CurrencyBoxes.BtnUpgrades.OnClickEvent += OnShowShopPanel;
		CurrencyBoxes.BtnUpgrades.ClickSound = m_sndMenuClick;
		CurrencyBoxes.BtnGoldPlus.OnClickEvent += OnPurchaseGoldCurrency;
		CurrencyBoxes.BtnGoldPlus.ClickSound = m_sndMenuClick;
		CurrencyBoxes.BtnDiamondPlus.OnClickEvent += OnPurchaseDiamondsCurrency;
		CurrencyBoxes.BtnDiamondPlus.ClickSound = m_sndMenuClick;

		// The insight-centre button gets a handler and sound only on Android and iPhone builds.
		if (Platform.IsUnityAndroid || Platform.IsUnityIPhone)
		{
			CurrencyBoxes.BtnGameInsight.OnClickEvent += OnShowInsightCenter;
			CurrencyBoxes.BtnGameInsight.ClickSound = m_sndMenuClick;
		}

		m_goldPurchasePanel = new PurchasePanel(m_stage, CurrencyBoxes,
		                                        m_commonElements, SharedPanelsElements, ECurrency.Gold, m_timeTillTrippleOfferIsValid,
		                                        m_nDepth + 20);
		m_goldPurchasePanel.BtnClose.OnClickEvent += OnPanelCloseButtonClick;
		m_goldPurchasePanel.RelatedButtons.DefaultClickSound = m_sndMenuClick;

		m_diamondsPurchasePanel = new PurchasePanel(m_stage, CurrencyBoxes,
		                                            m_commonElements, SharedPanelsElements, ECurrency.Diamonds,
		                                            m_timeTillTrippleOfferIsValid, m_nDepth + 20);
		m_diamondsPurchasePanel.BtnClose.OnClickEvent += OnPanelCloseButtonClick;
		m_diamondsPurchasePanel.RelatedButtons.DefaultClickSound = m_sndMenuClick;

		PowerupsPanelForCampaign = new PowerupsPanelForCampaign(m_stage, commonElements, SharedPanelsElements, m_nDepth + 12);
		PowerupsPanelForCampaign.BtnClose.OnClickEvent += OnPanelCloseButtonClick;
		PowerupsPanelForCampaign.BtnNormalStart.OnClickEvent += OnNormalStartButtonClick;
		PowerupsPanelForCampaign.BtnBetterStart.OnClickEvent += OnBetterStartButtonClick;
		PowerupsPanelForCampaign.BtnBestStart.OnClickEvent += OnBestStartButtonClick;
		PowerupsPanelForCampaign.PowerupButtons.OnClickEvent += OnPowerupButtonClick;
		PowerupsPanelForCampaign.RelatedButtons.DefaultClickSound = m_sndMenuClick;
		PowerupsPanelForCampaign.PowerupButtons.DefaultClickSound = m_sndMenuClick;


		PowerupsPanelForMultiplayer = new PowerupsPanelForMultiplayer(m_stage, commonElements, SharedPanelsElements, m_nDepth + 12);
		PowerupsPanelForMultiplayer.BtnClose.OnClickEvent += OnPanelCloseButtonClick;
		PowerupsPanelForMultiplayer.BtnPrivateStart.ClickSound = m_sndMenuClick;
		PowerupsPanelForMultiplayer.BtnGlobalStart.ClickSound = m_sndMenuClick;
		PowerupsPanelForMultiplayer.BtnPrivateStart.OnClickEvent += OnPrivateGameButtonClick;
		// The public start shares the campaign's normal-start handler. That handler picks the
		// transaction label from SharedState.GameType.
		PowerupsPanelForMultiplayer.BtnPublicStart.OnClickEvent += OnNormalStartButtonClick;
		PowerupsPanelForMultiplayer.BtnGlobalStart.OnClickEvent += OnGlobalStartButtonClick;
		PowerupsPanelForMultiplayer.PowerupButtons.OnClickEvent += OnPowerupButtonClick;
		PowerupsPanelForMultiplayer.RelatedButtons.DefaultClickSound = m_sndMenuClick;
		PowerupsPanelForMultiplayer.PowerupButtons.DefaultClickSound = m_sndMenuClick;

		BattlePanel = new BattlePanel(m_stage, commonElements, m_nDepth + 12);
		BattlePanel.BtnClose.OnClickEvent += OnPanelCloseButtonClick;
		BattlePanel.BtnCreateParty.OnClickEvent += OnCreatePartyButtonClick;
		BattlePanel.BtnJoinParty.OnClickEvent += OnJoinPartyButtonClick;
		BattlePanel.RelatedButtons.DefaultClickSound = m_sndMenuClick;

		PasswordDialog = new PasswordDialog(m_stage, commonElements, m_nDepth + 12);
		PasswordDialog.BtnClose.OnClickEvent += OnPanelCloseButtonClick;
		PasswordDialog.BtnConfirm.OnClickEvent += OnPasswordDialogConfirmClick;
		PasswordDialog.RelatedButtons.DefaultClickSound = m_sndMenuClick;

		PlayerNameDialog = new PlayerNameDialog(m_stage, commonElements, m_nDepth + 12);
		PlayerNameDialog.BtnClose.OnClickEvent += OnPanelCloseButtonClick;
		PlayerNameDialog.BtnConfirm.OnClickEvent += OnPlayerNameChangeConfirm;
		PlayerNameDialog.RelatedButtons.DefaultClickSound = m_sndMenuClick;

		// Global game
		GlobalGamePanel = new GlobalGamePanel(m_stage, commonElements, m_shopElements, missionsPanelElements, m_nDepth + 20,
		                                      m_sndMenuClick);
		GlobalGamePanel.BtnClose.OnClickEvent += OnPanelCloseButtonClick;
		GlobalGamePanel.BtnPlay.OnClickEvent += OnGlobalGamePlayButtonClick;

		// This panel sits at the base depth like the shop. Choosing an item in it opens the shop
		// through OnUpgradesMarketplaceItemSelected.
		m_upgradesPanel = new UpgradesPanel(m_stage, commonElements, SharedPanelsElements, commonElements.m_texBtnX,
		                                    m_nDepth);
		m_upgradesPanel.BtnClose.OnClickEvent += OnPanelCloseButtonClick;
		m_upgradesPanel.BtnClose.ClickSound = m_sndMenuClick;
		m_upgradesPanel.MarketplaceItemSelected += OnUpgradesMarketplaceItemSelected;


		// Shop Panel
		ShopPanelCenter = new Shop(m_stage, commonElements, SharedPanelsElements, m_nDepth, m_shopElements, m_sndMenuClick);

		// Computed once. The side panes use this index minus one and plus one, so the three panes
		// show neighbouring items.
		int nShopCenterItemIndex = GetCenterShopItemIndex();

		ShopPanelCenter.SelectedItem = ShopPanelCenter.ShopInput.GetItemFromIndex(nShopCenterItemIndex);
		ShopPanelCenter.BtnClose.OnClickEvent += OnPanelCloseButtonClick;
		ShopPanelCenter.BtnClose.ClickSound = m_sndMenuClick;
		ShopPanelCenter.OutOfGoldEvent += OnOutOfGoldEvent;
		ShopPanelCenter.OutOfDiamondsEvent += OnOutOfDiamondsEvent;

		// The side panes get no click sound, and only the centre pane has its close button and
		// out-of-currency events hooked.
		ShopPanelLeft = new Shop(m_stage, commonElements, SharedPanelsElements, m_nDepth, m_shopElements, null);
		// The offset is the centre background's width plus 30 scaled units, to the left here and
		// to the right for the other pane, so the panes sit edge to edge with a gap.
		ShopPanelLeft.LockToMasterPanel(ShopPanelCenter,
		                                new FixedVector2(-ShopPanelCenter.SpritePanelBackground.Width - 30 * Stage.FixX, 0));
		ShopPanelLeft.SelectedItem = ShopPanelLeft.ShopInput.GetItemFromIndex(nShopCenterItemIndex - 1);
		// The centre pane's input keeps references to both neighbours, so it can move them along
		// with its own selection.
		ShopPanelCenter.ShopInput.LeftShop = ShopPanelLeft;

		ShopPanelRight = new Shop(m_stage, commonElements, SharedPanelsElements, m_nDepth, m_shopElements, null);
		ShopPanelRight.LockToMasterPanel(ShopPanelCenter,
		                                 new FixedVector2(ShopPanelCenter.SpritePanelBackground.Width + 30 * Stage.FixX, 0));
		ShopPanelRight.SelectedItem = ShopPanelRight.ShopInput.GetItemFromIndex(nShopCenterItemIndex + 1);
		ShopPanelCenter.ShopInput.RightShop = ShopPanelRight;

		// messages
		m_messageBoxOutOfDiamonds = new InsufficientResourcesMessageBox(m_stage, commonElements, commonElements.m_texCurrency[0],
		                                                                SharedState.Texts.GetText("NotEnoughDiamonds"),
		                                                                SharedState.Texts.GetText("WouldYouLikeToPurchaseMore"),
		                                                                SharedState.Texts.GetText("Sure"), m_nDepth + 24);
		m_messageBoxOutOfDiamonds.BtnClose.OnClickEvent += OnPanelCloseButtonClick;
		m_messageBoxOutOfDiamonds.BtnConfirm.OnClickEvent += OnDesireToPurchaseDiamondsCurrency;
		m_messageBoxOutOfDiamonds.RelatedButtons.DefaultClickSound = m_sndMenuClick;

		m_messageBoxOutOfGold = new InsufficientResourcesMessageBox(m_stage, commonElements, commonElements.m_texCurrency[1],
		                                                            SharedState.Texts.GetText("NotEnoughGold"),
		                                                            SharedState.Texts.GetText("WouldYouLikeToPurchaseMore"),
		                                                            SharedState.Texts.GetText("Sure"), m_nDepth + 24);
		m_messageBoxOutOfGold.BtnClose.OnClickEvent += OnPanelCloseButtonClick;
		m_messageBoxOutOfGold.BtnConfirm.OnClickEvent += OnDesireToPurchaseGoldCurrency;
		m_messageBoxOutOfGold.RelatedButtons.DefaultClickSound = m_sndMenuClick;

		m_messageConfirmToUnlockSpell = new UnlockSpellMessageBox(m_stage, commonElements, SharedPanelsElements,
		                                                          commonElements.m_texCurrency[0], m_nDepth + 24);
		m_messageConfirmToUnlockSpell.BtnClose.OnClickEvent += OnPanelCloseButtonClick;
		m_messageConfirmToUnlockSpell.BtnConfirm.OnClickEvent += OnPowerupUnlockButtonClick;
		// Confirming an unlock plays the upgrade sound instead of the menu click; the other
		// buttons in the box keep the click.
		m_messageConfirmToUnlockSpell.BtnConfirm.ClickSound = SharedPanelsElements.m_sndUpgrade;
		m_messageConfirmToUnlockSpell.RelatedButtons.DefaultClickSound = m_sndMenuClick;

		MessageReward = new RewardMessageBox(m_stage, commonElements, m_nDepth + 24);
		MessageReward.BtnConfirm.OnClickEvent += OnRewardButtonClick;
		MessageReward.BtnConfirm.ClickSound = SharedPanelsElements.m_sndGoldReward;
	}

	/// <summary>
	/// Any reward that is not Diamonds is cast to Gold and credited as gold. Purchased rewards are
	/// credited but not reported as earned currency; every other reason is reported.
	/// </summary>
	private void OnRewardButtonClick(object sender, EventArgs e)
	{
		if (MessageReward.Reward is Diamonds)
		{
			SharedState.PlayerDiamonds.Add((Diamonds)MessageReward.Reward);

			if(MessageReward.RewardReason != IngameResourcesIncome.EReason.Purchase)
			{
				Wrappers.OnEarningGameCurrency((Diamonds)MessageReward.Reward);
			}
		}
		else
		{
			SharedState.PlayerGold.Add((Gold)MessageReward.Reward);

			if (MessageReward.RewardReason != IngameResourcesIncome.EReason.Purchase)
			{
				Wrappers.OnEarningGameCurrency((Gold)MessageReward.Reward);
			}
		}

		m_game.OnIngameResourcesIncomeGiven();

		// With no hidden panels beneath, the panel manager's PushCurrentPanelByItself is called
		// instead of CloseCurrentPanel.
		if (m_panelManager.GetHiddenPanelsCount() == 0)
		{
			m_panelManager.PushCurrentPanelByItself();
		}
		else
		{
			m_panelManager.CloseCurrentPanel();
		}
	}

	/// <summary>
	/// Loads the chosen category's items for the player's side into the centre shop and centres it
	/// on the picked item. NextItem with -1 and +1 fills the left and right panes before the shop
	/// is shown.
	/// </summary>
	private void OnUpgradesMarketplaceItemSelected(EMarketplaceItemCategory eMarketplaceItemCategory,
	                                               EMarketplaceItem eMarketplaceItem)
	{
		ShopPanelCenter.ShopNavigation.MarketplaceItemCategory = eMarketplaceItemCategory;
		ShopPanelCenter.ShopInput.AllItems = MarketplaceItems.GetByCategory(eMarketplaceItemCategory, SharedState.Side);
		ShopPanelCenter.SelectedItem = eMarketplaceItem;
		ShopPanelLeft.SelectedItem = ShopPanelCenter.ShopInput.NextItem(eMarketplaceItem, -1);
		ShopPanelRight.SelectedItem = ShopPanelCenter.ShopInput.NextItem(eMarketplaceItem, 1);
		m_panelManager.ShowPanel(ShopPanelCenter);
	}

	/// <summary>
	/// Works as a toggle. AnimateUpgradesButton is cleared here when a panel opens and set again
	/// when the shop or upgrades panel closes, so a false flag, or the shop already being current,
	/// makes this click close the current panel.
	/// </summary>
	public void OnShowShopPanel(object sender, EventArgs e)
	{
		if(m_panelManager.CurrentPanel == ShopPanelCenter ||
		   !CurrencyBoxes.AnimateUpgradesButton)
		{
			OnPanelCloseButtonClick(sender, e);
		}
		else
		{
			RaiseOnShowPanelEvent();

			SharedState.ShowClickOnShopFirstTime = false;
			SharedState.ShowClickOnShopOffer = false;
			// The offer currently selected in the centre pane is marked as shown, so
			// GetCenterShopItemIndex will not pick it as new again.
			SharedState.ShopOffers.MarkAsShown(ShopPanelCenter.SelectedItem);
			CurrencyBoxes.AnimateUpgradesButton = false;

			// IsBattleTowers1 builds go straight to the three-pane shop; other builds open the
			// upgrades panel first.
			m_panelManager.ShowPanel(Global.Defines.IsBattleTowers1 ? ShopPanelCenter : m_upgradesPanel);
		}
	}

	/// <summary>
	/// A toggle: clicking while the gold purchase panel is current closes it instead of opening it
	/// again.
	/// </summary>
	private void OnPurchaseGoldCurrency(object sender, EventArgs e)
	{
		if (m_panelManager.CurrentPanel == m_goldPurchasePanel)
		{
			OnPanelCloseButtonClick(sender, e);
		}
		else
		{
			RaiseOnShowPanelEvent();

			m_panelManager.ShowPanel(m_goldPurchasePanel);
		}
	}

	/// <summary>
	/// Same toggle as the gold button, for the diamonds purchase panel.
	/// </summary>
	private void OnPurchaseDiamondsCurrency(object sender, EventArgs e)
	{
		if (m_panelManager.CurrentPanel == m_diamondsPurchasePanel)
		{
			OnPanelCloseButtonClick(sender, e);
		}
		else
		{
			RaiseOnShowPanelEvent();

			m_panelManager.ShowPanel(m_diamondsPurchasePanel);
		}
	}

	private void OnShowInsightCenter(object sender, EventArgs e)
	{
		// The insight centre opens only when Network.EnsureIsReachable returns true.
		if (Network.EnsureIsReachable(m_game))
		{
			Wrappers.OnShowInsightCenter();
		}
	}

	/// <summary>
	/// Runs from FadeToPlay, so a second click during the fade cannot charge diamonds or start a
	/// game twice. Within this class these handlers are subscribed only in SetupSharedPanels.
	/// </summary>
	protected void PreventStartButtonDoubleClicks()
	{
		PowerupsPanelForCampaign.BtnNormalStart.OnClickEvent -= OnNormalStartButtonClick;
		PowerupsPanelForCampaign.BtnBetterStart.OnClickEvent -= OnBetterStartButtonClick;
		PowerupsPanelForCampaign.BtnBestStart.OnClickEvent -= OnBestStartButtonClick;
		PasswordDialog.BtnConfirm.OnClickEvent -= OnPasswordDialogConfirmClick;
		GlobalGamePanel.BtnPlay.OnClickEvent -= OnGlobalGamePlayButtonClick;
	}

	/// <summary>
	/// Clears the private-password flag first. When diamonds are short, the player hears a click
	/// and sees the out-of-diamonds box. Otherwise the price is deducted, reported, and logged as a
	/// negative amount through GetInverted before the start type is set and the fade begins.
	/// </summary>
	private void OnBestStartButtonClick(object sender, EventArgs e)
	{
		SharedState.UsePrivatePassword = false;

		if (SharedState.PlayerDiamonds.IsLessThan(Global.Consts.Battle.StartBonuses.Best.PriceDiamonds))
		{
			m_game.SoundPlayer.PlayOneShot(m_sndMenuClick);
			OnOutOfDiamondsEvent(sender, e);
		}
		else
		{
			SharedState.PlayerDiamonds.Sub(Global.Consts.Battle.StartBonuses.Best.PriceDiamonds);

			Wrappers.OnSpendingGameCurrency(Global.Consts.Battle.StartBonuses.Best.PriceDiamonds);

			m_game.MainServerCommunications.SendIngameTransactionMessage(
				"Powerups",
				"Start",
				"Best",
				"-",
				Global.Consts.Battle.StartBonuses.Best.PriceDiamonds.GetInverted());

			SharedState.BattleStartType = EBattleStartType.Best;
			FadeToPlay();
		}
	}

	/// <summary>
	/// Same flow as the best start, with the Better price, label and start type.
	/// </summary>
	private void OnBetterStartButtonClick(object sender, EventArgs e)
	{
		SharedState.UsePrivatePassword = false;

		if (SharedState.PlayerDiamonds.IsLessThan(Global.Consts.Battle.StartBonuses.Better.PriceDiamonds))
		{
			m_game.SoundPlayer.PlayOneShot(m_sndMenuClick);
			OnOutOfDiamondsEvent(sender, e);
		}
		else
		{
			SharedState.PlayerDiamonds.Sub(Global.Consts.Battle.StartBonuses.Better.PriceDiamonds);

			Wrappers.OnSpendingGameCurrency(Global.Consts.Battle.StartBonuses.Better.PriceDiamonds);

			m_game.MainServerCommunications.SendIngameTransactionMessage(
				"Powerups",
				"Start",
				"Better",
				"-",
				Global.Consts.Battle.StartBonuses.Better.PriceDiamonds.GetInverted());

			SharedState.BattleStartType = EBattleStartType.Better;
			FadeToPlay();
		}
	}

	/// <summary>
	/// Mode and title must be set before the dialog is shown, because the dialog is shared with the
	/// party buttons.
	/// </summary>
	private void OnPrivateGameButtonClick(object sender, EventArgs e)
	{
		m_passwordDialogMode = EPasswordDialogMode.StartPrivateGame;

		PasswordDialog.Title = SharedState.Texts.GetText("DuelVsFriend");

		m_panelManager.ShowPanel(PasswordDialog);
	}

	/// <summary>
	/// Costs nothing. It sets public multiplayer and the normal start type, then sends an Automatch
	/// transaction in multiplayer or a Normal one otherwise, using fixed Diamonds values.
	/// </summary>
	public void OnNormalStartButtonClick(object sender, EventArgs e)
	{
		SharedState.UsePrivatePassword = false;
		SharedState.BattleStartType = EBattleStartType.Normal;
		SharedState.MultiplayerGameType = EMultiplayerGameType.Public;

		if (SharedState.GameType == EGameType.Multiplayer)
		{
			m_game.MainServerCommunications.SendIngameTransactionMessage(
				"Powerups",
				"Start",
				"Automatch",
				"-",
				new Diamonds(-6, 6, "-1", "1"));
		}
		else
		{
			m_game.MainServerCommunications.SendIngameTransactionMessage(
				"Powerups",
				"Start",
				"Normal",
				"-",
				new Diamonds(-9, 9, "-1", "1"));
		}

		FadeToPlay();
	}

	private void OnGlobalStartButtonClick(object sender, EventArgs e)
	{
		m_panelManager.ShowPanel(GlobalGamePanel);
	}

	private void OnPasswordDialogConfirmClick(object sender, EventArgs e)
	{
		// When the password is invalid nothing happens, and the dialog stays open.
		if (PasswordDialog.IsPasswordValid())
		{
			switch (m_passwordDialogMode)
			{
				case EPasswordDialogMode.StartPrivateGame:
					StartPrivateGame();
					break;

				// Party modes only prepare the battle panel and close the dialog. Only the
				// private-game mode starts play.
				case EPasswordDialogMode.CreateParty:
					BattlePanel.SetupForCreatedParty();
					m_panelManager.CloseCurrentPanel();
					break;

				case EPasswordDialogMode.JoinParty:
					BattlePanel.SetupForJoinedParty();
					m_panelManager.CloseCurrentPanel();
					break;
			}
		}
	}

	/// <summary>
	/// Starts a private multiplayer game that uses SharedState.PrivatePassword, and logs it as a
	/// Private transaction without deducting diamonds.
	/// </summary>
	private void StartPrivateGame()
	{
		SharedState.UsePrivatePassword = true;
		SharedState.BattleStartType = EBattleStartType.Normal;
		SharedState.MultiplayerGameType = EMultiplayerGameType.Private;

		var actionServerInfo = m_game.MainServerCommunications.GetActionServerInfo();

		// If the server info exists and was obtained for a different password, it is force-reset.
		// A null info is left alone.
		if (actionServerInfo != null
		    && !string.Equals(actionServerInfo.CompatiblePassword, SharedState.PrivatePassword))
		{
			m_game.MainServerCommunications.ForceResetActionServerInfo();
		}

		m_game.MainServerCommunications.SendIngameTransactionMessage(
			"Powerups",
			"Start",
			"Private",
			"-",
			new Diamonds(-6, 6, "-1", "1"));

		FadeToPlay();
	}

	/// <summary>
	/// TempPlayerName holds the edited text, filled by ShowPlayerNameDialog. It is copied to
	/// PlayerName only when valid, but the dialog closes either way, so an invalid edit is dropped.
	/// </summary>
	private void OnPlayerNameChangeConfirm(object sender, EventArgs e)
	{
		if (PlayerNameDialog.IsPlayerNameValid())
		{
			SharedState.PlayerName = SharedState.TempPlayerName;
		}

		m_panelManager.CloseCurrentPanel();
	}

	private void OnGlobalGamePlayButtonClick(object sender, EventArgs e)
	{
		// IsGreaterOrEqualTo lets a balance exactly equal to the cost pay for the game; anything
		// less opens the out-of-diamonds box.
		if (SharedState.PlayerDiamonds.IsGreaterOrEqualTo(Global.Consts.Multiplayer.GlobalGame.CostInDiamonds))
		{
			SharedState.UsePrivatePassword = false;
			SharedState.BattleStartType = EBattleStartType.Normal;
			SharedState.MultiplayerGameType = EMultiplayerGameType.Global;

			Game.Wrappers.OnSpendingGameCurrency(Global.Consts.Multiplayer.GlobalGame.CostInDiamonds);

			SharedState.PlayerDiamonds.Sub(Global.Consts.Multiplayer.GlobalGame.CostInDiamonds);

			m_game.MainServerCommunications.SendIngameTransactionMessage(
				"Powerups",
				"Start",
				"Global",
				"-",
				Global.Consts.Multiplayer.GlobalGame.CostInDiamonds.GetInverted());

			FadeToPlay();
		}
		else
		{
			OnOutOfDiamondsEvent(sender, e);
		}
	}

	/// <summary>
	/// The multiplayer panel is chosen when GameType is Multiplayer and the campaign panel
	/// otherwise. Every selection, unlock and close handler acts on this choice.
	/// </summary>
	private PowerupsPanel GetActivePowerupsPanel()
	{
		var ppn = SharedState.GameType == EGameType.Multiplayer
		          	? (PowerupsPanel)PowerupsPanelForMultiplayer
		          	: PowerupsPanelForCampaign;
		return ppn;
	}

	private void FadeToPlay()
	{
		var ppn = GetActivePowerupsPanel();

		// Send unlocked & used powerups to insight
		foreach (var powerup in ppn.Powerups)
		{
			// Sold is set only when OnPowerupButtonClick actually took gold, so free selections
			// are not logged as purchases.
			if (powerup.Selected && powerup.Sold)
			{
				m_game.MainServerCommunications.SendIngameTransactionMessage(
					"Powerups",
					"Bought",
					"Spell",
					powerup.GetName(),
					powerup.CostGold.GetInverted());
			}
		}

		RaiseOnFadeEvent();

		PreventStartButtonDoubleClicks();

		// Insight-centre pushes and global notifications are switched off as the game starts.
		Wrappers.OnInsightCenterPushesEnabled(false);
		Wrappers.OnInsightCenterGlobalNotificationsEnabled(false);
	}

	private void OnOutOfGoldEvent(object sender, EventArgs e)
	{
		m_panelManager.ShowPanel(m_messageBoxOutOfGold);
	}

	private void OnOutOfDiamondsEvent(object sender, EventArgs e)
	{
		m_panelManager.ShowPanel(m_messageBoxOutOfDiamonds);
	}

	/// <summary>
	/// Handles clicks on powerup buttons, where the button's FloatValue indexes the active panel's
	/// powerups. A spell needing no stars is toggled, and gold is charged or refunded as it
	/// changes. A spell still needing stars goes to the unlock confirmation instead.
	/// </summary>
	private void OnPowerupButtonClick(object sender, EventArgs e)
	{
		var eventArgs = (RelatedButtons.ButtonSelectedEventArgs)e;
		var button = eventArgs.Button;

		var ppn = GetActivePowerupsPanel();
		var powerup = ppn.Powerups[(int)button.FloatValue];
		if (powerup.StarsRequired.IsZero())
		{
			if (powerup.Selected)
			{
				// Deselecting undoes the charge. For example, with gold 70 and a cost of 30, the
				// player is back at 100, GoldSpentOnPowerups drops by 30, and Sold is cleared.
				powerup.Selected = false;

				if (powerup.CostGold.IsPositiveNonZero())
				{
					SharedState.PlayerGold.Add(powerup.CostGold);

					Wrappers.OnEarningGameCurrency(powerup.CostGold);

					SharedState.GoldSpentOnPowerups.Sub(powerup.CostGold);
					powerup.Sold = false;
				}

				SharedState.SelectedSpellsWithCostsInGold.Remove(powerup.EMarketItem);
			}
			else
			{
				// Selecting with too little gold opens the out-of-gold box and leaves the spell
				// unselected.
				if (SharedState.PlayerGold.IsLessThan(powerup.CostGold))
				{
					OnOutOfGoldEvent(sender, e);
				}
				else
				{
					powerup.Selected = true;

					if (powerup.CostGold.IsPositiveNonZero())
					{
						SharedState.PlayerGold.Sub(powerup.CostGold);

						Wrappers.OnSpendingGameCurrency(powerup.CostGold);

						SharedState.GoldSpentOnPowerups.Add(powerup.CostGold);
						powerup.Sold = true;
					}

					// The cost recorded for the battle is a fixed Gold value when the panel
					// reports the spell as free, and CostGold otherwise.
					var cost = ppn.IsSpellFree(powerup.EMarketItem)
						? new Gold(-10, 10, "-1", "1")
							: powerup.CostGold;

					SharedState.SelectedSpellsWithCostsInGold.Add(powerup.EMarketItem, cost);
				}
			}

			// Runs after every toggle, including a failed purchase, so the start buttons reflect
			// the current selection and balance.
			ppn.UpdateStartButtonsAvailability();
		}
		else // Attempt to Unlock
		{
			OnAttemptToUnlockSpell(powerup);
		}
	}

	/// <summary>
	/// The box is filled with this powerup before it is shown. Its confirm button leads to
	/// OnPowerupUnlockButtonClick.
	/// </summary>
	private void OnAttemptToUnlockSpell(Powerup powerup)
	{
		m_messageConfirmToUnlockSpell.SetupSpell(powerup);

		m_panelManager.ShowPanel(m_messageConfirmToUnlockSpell);
	}

	private void OnCreatePartyButtonClick(object sender, EventArgs e)
	{
		m_passwordDialogMode = EPasswordDialogMode.CreateParty;

		PasswordDialog.Title = SharedState.Texts.GetText("CreateParty");

		m_panelManager.ShowPanel(PasswordDialog);
	}

	private void OnJoinPartyButtonClick(object sender, EventArgs e)
	{
		m_passwordDialogMode = EPasswordDialogMode.JoinParty;

		PasswordDialog.Title = SharedState.Texts.GetText("JoinParty");

		m_panelManager.ShowPanel(PasswordDialog);
	}

	private void OnDesireToPurchaseGoldCurrency(object sender, EventArgs e)
	{
		m_panelManager.ShowPanel(m_goldPurchasePanel);
	}

	private void OnDesireToPurchaseDiamondsCurrency(object sender, EventArgs e)
	{
		m_panelManager.ShowPanel(m_diamondsPurchasePanel);
	}

	/// <summary>
	/// The powerup index comes from rounding the confirm button's FloatValue, and it is looked up
	/// in the same active panel the selection came from.
	/// </summary>
	private void OnPowerupUnlockButtonClick(object sender, EventArgs e)
	{
		var eventArgs = (RelatedButtons.ButtonSelectedEventArgs)e;
		var index = MathFixed.RoundToInt(eventArgs.Button.FloatValue);

		var ppn = GetActivePowerupsPanel();
		var powerup = ppn.Powerups[index];

		if (SharedState.PlayerDiamonds.IsGreaterOrEqualTo(powerup.CostDiamonds))
		{
			SharedState.PlayerDiamonds.Sub(powerup.CostDiamonds);

			Wrappers.OnSpendingGameCurrency(powerup.CostDiamonds);

			// The deduction and this message both read CostDiamonds before UnlockAndZeroOutCost
			// runs.
			m_game.MainServerCommunications.SendIngameTransactionMessage(
				"Powerups",
				"Unlock",
				"Spell",
				powerup.GetName(),
				powerup.CostDiamonds.GetInverted());

			powerup.UnlockAndZeroOutCost();
			// An unlocked spell is selected at once and recorded with its gold cost, or with a
			// fixed value when the panel reports it as free.
			powerup.Selected = true;

			var cost = ppn.IsSpellFree(powerup.EMarketItem)
				? new Gold(-3, 3, "-1", "1")
					: powerup.CostGold;

			SharedState.SelectedSpellsWithCostsInGold.Add(powerup.EMarketItem, cost);

			var spell = (SpellItemData)SharedState.ItemManager.GetItemData(ppn.Powerups[index].EMarketItem);
			spell.Available = true;
			// Besides marking the item available, its last use is set seven days back from now.
			spell.LastUseDateTime = DateTime.Now - TimeSpan.FromDays(7);

			m_panelManager.CloseCurrentPanel();
		}
		else
		{
			// A short balance shows the out-of-diamonds box on top, without closing the unlock
			// confirmation.
			OnOutOfDiamondsEvent(this, null);
		}
	}

	/// <summary>
	/// The common close path: a back or close request with nothing open asks to quit. Closing the
	/// shop re-animates the upgrades button and sends a progress update. Closing the active
	/// powerups panel returns sold spells and refreshes timers. After those checks, the current
	/// panel closes.
	/// </summary>
	public void OnPanelCloseButtonClick(object sender, EventArgs e)
	{
		if (QuittingGame)
		{
			// Game is quitting, ignore panel closing
			return;
		}

		if (m_panelManager.CurrentPanel == null)
		{
			RaiseOnShowQuitMessageEvent();
			return;
		}

		if (m_panelManager.CurrentPanel == ShopPanelCenter)
		{
			CurrencyBoxes.AnimateUpgradesButton = true;
			m_game.MainServerCommunications.SendProgressUpdate();
		}

		if (m_panelManager.CurrentPanel == m_upgradesPanel)
		{
			CurrencyBoxes.AnimateUpgradesButton = true;
		}

		// Only the panel for the current game type is checked here, matching the one the selection
		// handlers changed.
		var ppn = GetActivePowerupsPanel();
		if (m_panelManager.CurrentPanel == ppn)
		{
			ppn.ReturnAllSoldSpells();
			ppn.UpdatePowerupTimers();
		}

		m_panelManager.CloseCurrentPanel();
	}

	/// <summary>
	/// Once the offer expiry has passed, offers are disabled on every update, except while a
	/// purchase panel is current. This keeps them from vanishing from an open panel until it
	/// closes.
	/// </summary>
	public void UpdateSharedPanels(FixedPoint fDeltaTime)
	{
		// Check if odds are outdated
		if (m_timeTillTrippleOfferIsValid < DateTime.Now
		    && m_panelManager.CurrentPanel != m_diamondsPurchasePanel
		    && m_panelManager.CurrentPanel != m_goldPurchasePanel)
		{
			m_goldPurchasePanel.DisableTrippleOffers();
			m_diamondsPurchasePanel.DisableTrippleOffers();
			CurrencyBoxes.DisableTrippleOffers();
		}

		// Every panel is ticked each frame, whether it is showing or not.
		PowerupsPanelForCampaign.Update(fDeltaTime);
		PowerupsPanelForMultiplayer.Update(fDeltaTime);
		BattlePanel.Update(fDeltaTime);
		PasswordDialog.Update(fDeltaTime);
		PlayerNameDialog.Update(fDeltaTime);
		GlobalGamePanel.Update(fDeltaTime);

		m_goldPurchasePanel.Update(fDeltaTime);
		m_diamondsPurchasePanel.Update(fDeltaTime);

		m_upgradesPanel.Update(fDeltaTime);
		ShopPanelCenter.Update(fDeltaTime);
		ShopPanelLeft.Update(fDeltaTime);
		ShopPanelRight.Update(fDeltaTime);

		CurrencyBoxes.Update(fDeltaTime);

		m_messageBoxOutOfDiamonds.Update(fDeltaTime);
		m_messageBoxOutOfGold.Update(fDeltaTime);
		m_messageConfirmToUnlockSpell.Update(fDeltaTime);

		MessageReward.Update(fDeltaTime);
	}

	/// <summary>
	/// Only the two text-entry dialogs take part in the GUI pass. The null checks let this run
	/// before SetupSharedPanels has created them.
	/// </summary>
	public void OnGUI()
	{
		if (PasswordDialog != null)
		{
			PasswordDialog.OnGUI();
		}

		if (PlayerNameDialog != null)
		{
			PlayerNameDialog.OnGUI();
		}
	}

	// The letters EndGame (A code) calls the shared panels by: E (the fade to play), C (set up,
	// update) and I (the GUI pass).
	public event EventHandler E
	{
		// Handlers are stored on OnFadeEvent itself, so removing one through OnFadeEvent also
		// removes it from E.
		add { OnFadeEvent += value; }
		remove { OnFadeEvent -= value; }
	}

	/// <summary>
	/// Forwards to SetupSharedPanels, and so carries the same rule of running before any update.
	/// </summary>
	public void C(CommonElements commonElements, MissionsPanelElements missionsPanelElements)
	{
		SetupSharedPanels(commonElements, missionsPanelElements);
	}

	public void C(FixedPoint fDeltaTime)
	{
		UpdateSharedPanels(fDeltaTime);
	}

	/// <summary>
	/// Forwards to OnGUI, so it is safe to call before setup, just as OnGUI is.
	/// </summary>
	public void I()
	{
		OnGUI();
	}

	/// <summary>K: start a normal game (EndGame, first map); Z: the close handler (EndGame's back button).</summary>
	public void K(object sender, EventArgs e)
	{
		OnNormalStartButtonClick(sender, e);
	}

	/// <summary>
	/// Goes through the same quitting and empty-stack checks as every panel's close button.
	/// </summary>
	public void Z(object sender, EventArgs e)
	{
		OnPanelCloseButtonClick(sender, e);
	}

	/// <summary>
	/// Seeds TempPlayerName from the current name, so the dialog edits the copy and
	/// OnPlayerNameChangeConfirm decides whether to commit it.
	/// </summary>
	public void ShowPlayerNameDialog()
	{
		// we dont want to change players name until he presses confirm button
		m_game.SharedState.TempPlayerName = m_game.SharedState.PlayerName;

		m_panelManager.ShowPanel(PlayerNameDialog);
	}
}
