/*
 * Builds the side's menu hub in C and drives it each frame in E. C loads the common,
 * missions-panel and achievements element sets for the current side, creates the shared panels,
 * the campaign buttons, the player name row, the settings and achievements panels and the quit
 * prompt, and wires their click events to the handlers below. Every panel opens through the one
 * PanelManager, and every panel's close button, like the back key, goes through
 * SharedPanels.OnPanelCloseButtonClick. Scene changes set the SharedState fields for the next
 * stage before calling LoadStage. E and OnGUI use the objects that C creates, so C must run first.
 */
using System;
using UnityEngine;

using App.Battle2;

/// <summary>
/// The side's main menu stage ("Main_Towers1" / "Main_Support", and the faction menus): the shared
/// menu hub and the campaign menu buttons.
/// </summary>
public class CampaignMap : Stage
{
	public FastTexture m_texOptionsCheckbox;
	public FastTexture m_texOptionsCheck;
	/// <summary>
	/// These four textures are passed in this order to CampaignMenus, for the change-side,
	/// multiplayer, options and achievements buttons.
	/// </summary>
	public FastTexture m_texBtnChangeSide;
	public FastTexture m_texBtnMultiplayer;
	public FastTexture m_texBtnOptions;
	public FastTexture m_texBtnAchievements;
	/// <summary>
	/// Given to SharedPanels and set as the default click sound of each panel's button group.
	/// </summary>
	public AudioClip m_sndMenuClick;
	/// <summary>The battle map scene that a start button loads.</summary>
	public string m_strBattleSceneName;

	/// <summary>Depths: campaign buttons and the name row, then the shared panels (+4 … +24 inside), then the settings and achievements panels, then the quit prompt.</summary>
	private const int MenuDepth = 5, SharedPanelsDepth = 10, PanelDepth = 40, QuitMessageDepth = 50;

	/// <summary>
	/// Created with the stage, before C, and handed to SharedPanels, so this stage and the shared
	/// panels open panels through the same manager.
	/// </summary>
	private readonly PanelManager m_panelManager = new PanelManager();
	private SharedPanels m_sharedPanels;
	private A.CampaignMenus m_campaignMenus;
	private A.TabSetting m_settings;
	private AchievementsPanel m_achievementsPanel;
	private MessageBox m_quitMessage;
	private ChaosCB.PlayerNameRow m_playerNameRow;

	public override void C(World world)
	{
		base.C(world);

		// Each element set is fetched for the current side, and its textures are set up before any
		// panel that draws with it is created.
		CommonElements commonElements = ElementsManager.GetElements<CommonElements>(ResourceText.ReadString(268045), SharedState.Side);
		ElementsManager.SetupTextures(commonElements);
		MissionsPanelElements missionsPanelElements = ElementsManager.GetElements<MissionsPanelElements>(ResourceText.ReadString(267965), SharedState.Side);
		ElementsManager.SetupTextures(missionsPanelElements);
		AchievementsElements achievementsElements = ElementsManager.GetElements<AchievementsElements>(typeof(AchievementsElements).Name, SharedState.Side);
		ElementsManager.SetupTextures(achievementsElements);

		m_sharedPanels = new SharedPanels(this, m_panelManager, m_sndMenuClick, SharedPanelsDepth);
		m_sharedPanels.OnShowQuitMessageEvent += OnShowQuitMessage;
		m_sharedPanels.OnFadeEvent += OnFadeToPlay;
		m_sharedPanels.SetupSharedPanels(commonElements, missionsPanelElements);

		m_campaignMenus = new A.CampaignMenus(this, commonElements, m_texBtnChangeSide, m_texBtnMultiplayer, m_texBtnOptions, m_texBtnAchievements, MenuDepth);
		m_campaignMenus.BtnChangeSide.OnClickEvent += OnChangeSideClicked;
		m_campaignMenus.BtnMultiplayer.OnClickEvent += OnMultiplayerClicked;
		m_campaignMenus.BtnAchievements.OnClickEvent += OnAchievementsClicked;
		m_campaignMenus.BtnOptions.OnClickEvent += OnOptionsClicked;
		m_campaignMenus.RelatedButtons.DefaultClickSound = m_sndMenuClick;
		// Only the campaign menus are switched on here; the other panels appear when a handler
		// passes them to ShowPanel.
		m_campaignMenus.IsOn = true;

		// Placed at the origin here; E moves it every frame.
		m_playerNameRow = new ChaosCB.PlayerNameRow(Game, m_campaignMenus.RelatedButtons, commonElements.m_texBtnEmpty[(int)EButton.ColourRedActive], commonElements.FontSmall, MenuDepth, new FixedVector2((FixedPoint)0, (FixedPoint)0));
		m_playerNameRow.EditClicked += OnPlayerNameEditClicked;

		m_settings = new A.TabSetting(this, commonElements, PanelDepth);
		m_settings.BtnClose.OnClickEvent += m_sharedPanels.OnPanelCloseButtonClick;
		m_settings.RelatedButtons.DefaultClickSound = m_sndMenuClick;

		m_achievementsPanel = new AchievementsPanel(this, commonElements, achievementsElements, PanelDepth);
		m_achievementsPanel.F(this, null, null, achievementsElements.m_texGroups);
		m_achievementsPanel.BtnClose.OnClickEvent += m_sharedPanels.OnPanelCloseButtonClick;
		m_achievementsPanel.RelatedButtons.DefaultClickSound = m_sndMenuClick;

		m_quitMessage = new MessageBox(this, commonElements, 480 * Stage.FixNoStretch, 120 * Stage.FixNoStretch,
		                               commonElements.m_texBtnEmpty[0], commonElements.m_texBtnX, QuitMessageDepth,
		                               SharedState.Texts.GetText("AreYouSure"), string.Empty, SharedState.Texts.GetText("Sure"));
		m_quitMessage.BtnConfirm.OnClickEvent += OnQuitConfirmed;
		m_quitMessage.BtnClose.OnClickEvent += m_sharedPanels.OnPanelCloseButtonClick;
		m_quitMessage.RelatedButtons.DefaultClickSound = m_sndMenuClick;
	}

	/// <summary>The button is labelled with the other side: it switches to that side's main menu.</summary>
	private void OnChangeSideClicked(object sender, EventArgs e)
	{
		// Any side other than Chaos switches to Chaos. The next stage name is the resource prefix
		// followed by the enum name, so leaving Chaos gives the prefix plus "Order".
		ESide side = SharedState.Side == ESide.Chaos ? ESide.Order : ESide.Chaos;
		SharedState.NextSide = side;
		SharedState.NextStageName = ResourceText.ReadString(268727) + side;
		Game.SetSceneChange();
		Game.LoadStage(ResourceText.ReadString(268727) + side);
	}

	/// <summary>A start button of the spells panel (SharedPanels.FadeToPlay): the battle scene, whose stage is named as EndGame's replay names it.</summary>
	private void OnFadeToPlay(object sender, EventArgs e)
	{
		// The stage name is built from the current side, while the scene loaded is the one set in
		// m_strBattleSceneName.
		SharedState.NextStageName = ResourceText.ReadString(40660) + SharedState.Side;
		Game.SetSceneChange();
		Game.LoadStage(m_strBattleSceneName);
	}

	private void OnMultiplayerClicked(object sender, EventArgs e)
	{
		// The game type is set before the multiplayer power-ups panel opens.
		SharedState.GameType = EGameType.Multiplayer;
		Game.MainServerCommunications.ResetServerInfoTimer();
		m_panelManager.ShowPanel(m_sharedPanels.PowerupsPanelForMultiplayer);
	}

	private void OnAchievementsClicked(object sender, EventArgs e)
	{
		// Sides other than Chaos use the Order group.
		m_achievementsPanel.G(SharedState.Side == ESide.Chaos ? SharedState.CurrentChaosAchievementsGroup : SharedState.CurrentOrderAchievementsGroup);
		m_panelManager.ShowPanel(m_achievementsPanel);
	}

	private void OnOptionsClicked(object sender, EventArgs e)
	{
		m_panelManager.ShowPanel(m_settings);
	}

	private void OnPlayerNameEditClicked(object sender, EventArgs e)
	{
		m_sharedPanels.ShowPlayerNameDialog();
	}

	/// <summary>Close with no panel open (the back key): are you sure?</summary>
	private void OnShowQuitMessage(object sender, EventArgs e)
	{
		m_panelManager.ShowPanel(m_quitMessage);
	}

	private void OnQuitConfirmed(object sender, EventArgs e)
	{
		m_sharedPanels.QuittingGame = true;
		// Application.Quit does nothing in the Unity editor, so there the stage keeps running with
		// QuittingGame set.
		Application.Quit();
	}

	public override void E(World world, FixedPoint deltaTime)
	{
		base.E(world, deltaTime);

		// The back key closes the open panel, or asks to quit when none is open.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			m_sharedPanels.OnPanelCloseButtonClick(this, EventArgs.Empty);
		}

		m_sharedPanels.UpdateSharedPanels(deltaTime);
		m_campaignMenus.Update(deltaTime);
		// The position is recomputed every frame, so the row stays centred if the screen width
		// changes.
		m_playerNameRow.UpdatePos(new FixedVector2((FixedPoint)(Stage.ScreenWidth / 2), 40 * Stage.FixY));
		m_settings.Update(deltaTime);
		m_achievementsPanel.Update(deltaTime);
		m_quitMessage.Update(deltaTime);
	}

	public void OnGUI()
	{
		// Draws nothing until C has created the shared panels.
		if (m_sharedPanels != null)
		{
			m_sharedPanels.OnGUI();
		}
	}
}
