/*
 * Drives a panel with a location-verification status line, two score boards, a list of labels and
 * values, and a play button. Events from DeviceLocationRefresher and GlobalScoreTracker only
 * record state: flags, the verified entry and the status text. The per-frame C then acts on that
 * state in a fixed order: failure dialog, automatic selection, tracker update, layout. The top
 * board's selection event sets selectedReputation, and the bottom board and the tracker then key
 * their data on it. The play button's texture, label and enabled state are all taken from
 * IsFullyShown() each frame.
 */
using static Global;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.Campaign
{
	public sealed partial class SF : BG
	{

		private readonly CommonElements Elements;

		private readonly TB BackPic;

		private readonly UB BtnPlayEMPTY;

		private readonly WB TextLocationTitle;

		private readonly WB TextLocation;

		private readonly WB TextDeviceVerified;

		private readonly TB LocationVerifierLoading;

		private readonly WB TextScoreTitle;

		private readonly NB TextAndValueHolder;

		private readonly WB TextNormalAndValue;

		private readonly WB TextAdditionalAndValue;

		private readonly WB TextWarning;

		private readonly WB TextInvalid;

		private readonly EF BoardTop;

		private readonly EF BoardBot;

		private readonly AudioClip SoundButtonClicked;

		private readonly YO GlobalScoreTracker;

		private static readonly JM Logger = OM.Null;

		/// <summary>
		/// Set by OnScoresChanged. It lets UpdateTracker ask the tracker for data about the
		/// verified entry.
		/// </summary>
		private bool scoresChanged;

		/// <summary>
		/// Set only when an updated score entry's Country matches the verified entry. It adds a
		/// second, two-argument tracker call in UpdateTracker.
		/// </summary>
		private bool entryUpdated;

		/// <summary>
		/// Null until OnLocationVerified runs, and null again after OnLocationReset.
		/// SelectVerifiedLocation and UpdateTracker do nothing while it is null.
		/// </summary>
		private WL verifiedEntry;

		/// <summary>
		/// Starts empty at the end of the constructor. While it is empty, SelectVerifiedLocation
		/// may choose the verified entry on its own.
		/// </summary>
		private string selectedReputation;

		/// <summary>
		/// Copied in the E override and cleared after the failure dialog is shown. The dialog
		/// therefore needs a fresh E call before it can appear again.
		/// </summary>
		private bool panelShown;

		/// <summary>
		/// Set by OnLocationFailed but acted on only in C. The dialog waits until panelShown is
		/// also true.
		/// </summary>
		private bool showFailureDialog;

		private ZD btnPlay;

		public ZD BtnPlay
		{
			get
			{
				return btnPlay;
			}
			private set
			{
				btnPlay = value;
			}
		}

		/// <summary>
		/// Used both when the board is built and every frame in UpdateTopBoard, so the board tracks
		/// the panel position.
		/// </summary>
		private BQ GetTopBoardPosition()
		{
			return BQ.L(get_F(), new BQ(ZP.C(ZP.D(XQ.C(14728)), Stage.FixNoStretch), ZP.D(ZP.C(ZP.D(XQ.C(14732)), Stage.FixNoStretch))));
		}

		private BQ GetBottomBoardPosition()
		{
			return BQ.L(get_F(), new BQ(ZP.C(ZP.D(XQ.C(14736)), Stage.FixNoStretch), ZP.D(ZP.C(ZP.D(XQ.C(14740)), Stage.FixNoStretch))));
		}

		/// <summary>
		/// GetSideText is static because the base constructor's arguments are evaluated before any
		/// instance exists.
		/// </summary>
		public SF(Stage stage, CommonElements elements, ShopElements shopElements, MissionsPanelElements settingsElements, int layer, AudioClip buttonSound) : base(stage, elements, ZP.C(ZP.D(XQ.C(14960)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(14964)), Stage.FixNoStretch), GetSideText(stage.Game, WQ.C(9937), WQ.C(9960)), elements.m_texBtnX, layer)
		{
			Elements = elements;
			BackPic = get_F().Sprites.C();
			BackPic.Texture = shopElements.m_texShopTextures[XQ.C(14968)];
			BackPic.P();
			BackPic.set_E(layer + XQ.C(14972));
			TB tB = BackPic;
			tB.set_I(ZP.C(tB.get_I(), ZP.D(XQ.csv(14976))));
			BtnPlayEMPTY = new UB(get_F(), elements.m_texBtnEmptyDisabled[XQ.C(14980)], elements.FontMain);
			// The play button text depends on IsFullyShown(), so it is set here and refreshed every frame
			// in Refresh.
			BtnPlayEMPTY.Text = GetPlayButtonText(m_game);
			BtnPlayEMPTY.FontScale = ZP.D(XQ.csv(14984));
			BtnPlayEMPTY.set_E(layer + XQ.C(14988));
			BtnPlayEMPTY.set_F(GetTitleColour());
			BtnPlayEMPTY.set_C(ZP.D(XQ.C(14992)));
			TextNormalAndValue = get_F().Texts.C();
			TextNormalAndValue.Font = elements.FontSmall;
			TextNormalAndValue.Text = WQ.C(9983);
			TextNormalAndValue.S();
			TextNormalAndValue.set_E(layer + XQ.C(14996));
			TextNormalAndValue.set_G(ZP.D(XQ.csv(15000)));
			TextNormalAndValue.set_F(GetInfoColour());
			TextAdditionalAndValue = get_F().Texts.C();
			TextAdditionalAndValue.Font = elements.FontSmall;
			TextAdditionalAndValue.set_E(layer + XQ.C(15004));
			TextAdditionalAndValue.set_G(ZP.D(XQ.csv(15008)));
			TextAdditionalAndValue.set_F(GetInfoColour());
			TextLocationTitle = get_F().Texts.C();
			TextLocationTitle.Font = elements.FontSmall;
			TextLocationTitle.Text = get_F().Texts.C(WQ.C(9996));
			TextLocationTitle.S();
			TextLocationTitle.set_E(layer + XQ.C(15012));
			TextLocationTitle.set_G(ZP.D(XQ.csv(15016)));
			TextLocationTitle.set_F(GetInfoColour());
			TextScoreTitle = get_F().Texts.C();
			TextScoreTitle.Font = elements.FontSmall;
			TextScoreTitle.Text = get_F().Texts.C(WQ.C(9996));
			TextScoreTitle.S();
			TextScoreTitle.set_E(layer + XQ.C(15020));
			TextScoreTitle.set_G(ZP.D(XQ.csv(15024)));
			TextScoreTitle.set_F(GetInfoColour());
			TextDeviceVerified = get_F().Texts.C();
			TextDeviceVerified.Font = elements.FontSmall;
			TextDeviceVerified.Text = string.Empty;
			TextDeviceVerified.S();
			TextDeviceVerified.set_E(layer + XQ.C(15028));
			TextDeviceVerified.set_G(ZP.D(XQ.csv(15032)));
			TextDeviceVerified.set_F(GetInfoColour());
			TextLocation = get_F().Texts.C();
			TextLocation.Font = elements.FontSmall;
			TextLocation.Text = get_F().Texts.C(WQ.C(10011));
			TextLocation.S();
			TextLocation.set_E(layer + XQ.C(15036));
			TextLocation.set_G(ZP.D(XQ.csv(15040)));
			TextLocation.set_F(GetInfoColour());
			LocationVerifierLoading = get_F().Sprites.C();
			LocationVerifierLoading.Texture = settingsElements.m_texMissionsPanelPics[XQ.C(15044)];
			LocationVerifierLoading.P();
			TB tB2 = LocationVerifierLoading;
			tB2.set_H(ZP.C(tB2.get_H(), ZP.D(XQ.csv(15048))));
			LocationVerifierLoading.set_E(layer + XQ.C(15052));
			// The holder collects the labels and values in the order they are added below.
			// TextWarning and TextInvalid are kept so that ShowScores can later overwrite their
			// text with the verified scores.
			TextAndValueHolder = new NB();
			AddLabel(elements, get_F().Texts.C(WQ.C(10046)) + WQ.C(7916));
			AddValue(elements, XQ.C(15056));
			AddLabel(elements, WQ.C(10053));
			TextWarning = AddLabel(elements, WQ.C(10060));
			AddValue(elements, XQ.C(15060));
			AddLabel(elements, WQ.C(10053));
			TextInvalid = AddLabel(elements, WQ.C(10079));
			AddValue(elements, XQ.C(15064));
			// The shared layer is set once, after every entry has been added.
			TextAndValueHolder.SharedE = layer + XQ.C(15068);
			BoardTop = new EF(m_game, elements, GetTopBoardPosition(), ZP.C(ZP.D(XQ.C(15072)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(15076)), Stage.FixNoStretch), layer + XQ.C(15080), ZP.C(ZP.D(XQ.C(15084)), Stage.FixNoStretch), ZP.D(XQ.C(15088)), ZP.D(XQ.C(15092)), XQ.C(15096) != 0);
			// Only the top board raises a selection event. The bottom board is refreshed through
			// SelectReputation.
			BoardTop.add_D(OnReputationSelected);
			BoardBot = new EF(m_game, elements, GetBottomBoardPosition(), ZP.C(ZP.D(XQ.C(15100)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(15104)), Stage.FixNoStretch), layer + XQ.C(15108), ZP.C(ZP.D(XQ.C(15112)), Stage.FixNoStretch), ZP.D(XQ.C(15116)), ZP.D(XQ.C(15120)), XQ.C(15124) != 0);
			HiddenPanelPos = new BQ(ZP.D(Stage.ScreenWidth * XQ.csv(15128)), ZP.C(ZP.D(XQ.C(15132)), Stage.FixY));
			VisiblePanelPos = new BQ(ZP.D(Stage.ScreenWidth / XQ.C(15136)), ZP.C(ZP.D(XQ.C(15140)), Stage.FixY));
			// BtnPlay wraps BtnPlayEMPTY. Refresh changes the inner button's texture and label and
			// the wrapper's Active state.
			BtnPlay = AE.C(BtnPlayEMPTY);
			BtnPlay.Active = XQ.C(15144) != 0;
			RelatedButtons.C(BtnPlay);
			base.BtnClose.ClickSound = buttonSound;
			BtnPlay.ClickSound = buttonSound;
			SoundButtonClicked = buttonSound;
			PL dR = m_game.DeviceLocationRefresher;
			// The countdown handlers and the result handlers all end up in SetStatusText, which
			// switches the status layout.
			dR.add_C(OnLocationReset);
			dR.add_D(OnLocationPending);
			dR.add_E(OnVerificationPending);
			dR.add_F(OnVerificationRetry);
			dR.add_C(OnLocationVerified);
			dR.add_C(OnLocationFailed);
			GlobalScoreTracker = m_game.GlobalScoreTracker;
			// Two handlers are attached to GlobalScoreTracker. One runs for any score change. The
			// other receives a ZO carrying the Country of the updated entry.
			GlobalScoreTracker.add_C(new System.EventHandler(OnScoresChanged));
			GlobalScoreTracker.add_C(new System.EventHandler<ZO>(OnScoreEntryUpdated));
			selectedReputation = string.Empty;
		}

		/// <summary>
		/// Returns the created text so that a caller can keep a reference for later edits, as with
		/// TextWarning and TextInvalid.
		/// </summary>
		private WB AddLabel(CommonElements elements, string text)
		{
			WB tT = get_F().Texts.C();
			tT.Font = elements.FontSmall;
			tT.set_G(ZP.D(XQ.csv(14744)));
			tT.Text = text;
			tT.S();
			tT.set_F(Global.Consts.UI.FontColour.OrderGoldCurrency);
			TextAndValueHolder.D(tT);
			return tT;
		}

		/// <summary>
		/// Formats the integer with the WM.C format text and appends it to the holder without
		/// returning it.
		/// </summary>
		private void AddValue(CommonElements elements, int value)
		{
			WB tT = get_F().Texts.C();
			tT.Font = elements.FontSmall;
			tT.set_G(ZP.D(XQ.csv(14748)));
			tT.Text = WM.C(WQ.C(9129), value);
			tT.S();
			tT.set_F(Global.Consts.UI.FontColour.OrderDiamondsCurrency);
			TextAndValueHolder.D(tT);
		}

		private static string GetSideText(global::Game game, string orderTextId, string chaosTextId)
		{
			string txtID = (int)game.SharedState.Side != XQ.C(14752) ? chaosTextId : orderTextId;
			return game.SharedState.Texts.C(txtID);
		}

		private UnityEngine.Color GetTitleColour()
		{
			return (int)get_F().Side != XQ.C(14756) ? Global.Consts.UI.FontColour.ChaosPanelTitleTextColour : Global.Consts.UI.FontColour.OrderPanelTitleTextColour;
		}

		private UnityEngine.Color GetInfoColour()
		{
			return (int)get_F().Side != XQ.C(14760) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMoney;
		}

		private string GetPlayButtonText(global::Game game)
		{
			// Both the text id and the button state come from IsFullyShown(), so the label always matches
			// whether play is enabled.
			string txtID = (!IsFullyShown()) ? WQ.C(9302) : WQ.C(9295);
			return WM.D(WQ.C(9309), game.SharedState.Texts.C(txtID), XQ.C(14764), game.SharedState.Texts.C(WQ.C(9166)));
		}

		private void OnScoresChanged(object sender, System.EventArgs args)
		{
			scoresChanged = XQ.C(14768) != 0;
		}

		private void OnScoreEntryUpdated(object sender, ZO args)
		{
			// The null check comes first, so updates that arrive before verification are ignored
			// instead of throwing.
			if (verifiedEntry != null && args.Country == verifiedEntry.get_C())
			{
				entryUpdated = XQ.C(14772) != 0;
			}
		}

		/// <summary>
		/// Both score texts get a suffix and a capped size. The holder is laid out again with D()
		/// before TotalHeight is read, so the loading sprite is sized from the new layout.
		/// </summary>
		private void ShowScores(string normalScore, string additionalScore)
		{
			TextWarning.Text = normalScore + WQ.C(7916);
			TextWarning.S();
			TextWarning.set_H(EQ.Min(TextWarning.get_H(), ZP.C(ZP.D(XQ.C(14776)), Stage.FixNoStretch)));
			TextInvalid.Text = additionalScore + WQ.C(7916);
			TextInvalid.S();
			TextInvalid.set_H(EQ.Min(TextInvalid.get_H(), ZP.C(ZP.D(XQ.C(14780)), Stage.FixNoStretch)));
			TextAndValueHolder.D();
			LocationVerifierLoading.set_H(ZP.E(TextAndValueHolder.TotalHeight, ZP.C(ZP.D(XQ.C(14784)), Stage.FixNoStretch)));
		}

		private void OnReputationSelected(string reputation)
		{
			// The click sound plays only on this user path. The automatic SelectReputation call in
			// SelectVerifiedLocation is silent.
			m_game.SoundPlayer.PlayOneShot(SoundButtonClicked);
			SelectReputation(reputation);
		}

		/// <summary>
		/// The selection is stored and passed to the tracker, BoardBot.D() is called, and the
		/// bottom label is rebuilt from the new value.
		/// </summary>
		private void SelectReputation(string reputation)
		{
			selectedReputation = reputation;
			GlobalScoreTracker.C(reputation);
			BoardBot.D();
			TextAdditionalAndValue.Text = selectedReputation + WQ.C(9211);
			TextAdditionalAndValue.S();
		}

		private void OnLocationReset(ZP dtTime)
		{
			ShowCountdownMessage(WQ.C(9330), dtTime);
			// Clearing the entry stops UpdateTracker and SelectVerifiedLocation from using the old
			// location until the next verification.
			verifiedEntry = null;
		}

		private void OnLocationPending(ZP dtTime)
		{
			ShowCountdownMessage(WQ.C(9330), dtTime);
		}

		private void OnVerificationPending(ZP dtTime)
		{
			ShowCountdownMessage(WQ.C(9387), dtTime);
		}

		private void OnVerificationRetry(ZP dtTime)
		{
			ShowCountdownMessage(WQ.C(9387), dtTime);
		}

		/// <summary>
		/// An empty status text switches the layout from the status message to the location and
		/// score widgets.
		/// </summary>
		private void OnLocationVerified(WL entry, UL scoreData)
		{
			SetStatusText(string.Empty);
			ShowScores(entry.get_C(), entry.get_D());
			verifiedEntry = entry;
		}

		protected override void E()
		{
			panelShown = get_F();
		}

		private void OnLocationFailed(SL source, string title)
		{
			string text = get_F().Texts.C(WQ.C(9434));
			SetStatusText(text);
			// The dialog is requested only for one source value. Every failure still sets the
			// status text, writes the log and passes the retry delay to the refresher.
			showFailureDialog = (int)source == XQ.C(14788);
			JM anyAuthLog = Logger;
			anyAuthLog.D(WQ.C(9493) + source + WQ.C(9612) + title + WQ.C(7159));
			m_game.DeviceLocationRefresher.C(Global.Consts.Multiplayer.GlobalGame.DelayBeforeLocationRefreshRetry);
		}

		/// <summary>
		/// string.Replace swaps every occurrence of the placeholder for the wait value from
		/// timeToWait.C().
		/// </summary>
		private void ShowCountdownMessage(string textID, ZP timeToWait)
		{
			string format = get_F().Texts.C(textID);
			string canvasText = format.Replace(WQ.C(9653), timeToWait.C().ToString());
			SetStatusText(canvasText);
		}

		/// <summary>
		/// Each of the four elements gets one of two values from the same flag. The status message
		/// and the location and score widgets therefore always switch together, on whether text is
		/// empty.
		/// </summary>
		private void SetStatusText(string text)
		{
			TextDeviceVerified.Text = text;
			TextDeviceVerified.S();
			bool flag = (string.IsNullOrEmpty(text) ? 1 : 0) == XQ.C(14816);
			TextDeviceVerified.set_C(ZP.D((!flag) ? XQ.C(14824) : XQ.C(14820)));
			TextLocation.set_C(ZP.D((!flag) ? XQ.C(14832) : XQ.C(14828)));
			LocationVerifierLoading.set_C(ZP.D((!flag) ? XQ.C(14840) : XQ.C(14836)));
			TextAndValueHolder.SharedC = ZP.D((!flag) ? XQ.C(14848) : XQ.C(14844));
		}

		private bool IsGlobalBoardReady()
		{
			return GlobalScoreTracker.AreCountriesReady();
		}

		private bool IsLocalBoardReady()
		{
			return GlobalScoreTracker.AreCitiesReady(selectedReputation);
		}

		/// <summary>
		/// SelectVerifiedLocation runs before Refresh, so a reputation chosen automatically is used
		/// by both boards in the same frame.
		/// </summary>
		public override void C(ZP dtTime)
		{
			base.C(dtTime);
			ShowLocationFailureDialog();
			SelectVerifiedLocation();
			UpdateTracker();
			Refresh(dtTime);
		}

		private void ShowLocationFailureDialog()
		{
			// Both flags are cleared after the dialog is shown, so one failure produces at most
			// one dialog.
			if (panelShown && showFailureDialog)
			{
				Logger.C(WQ.C(9672));
				global::Game.Wrappers.RB(get_F().Texts.C(WQ.C(9797)), get_F().Texts.C(WQ.C(9846)), get_F().Texts.C(WQ.C(9907)), get_F().Texts.C(WQ.C(9920)));
				panelShown = XQ.C(14852) != 0;
				showFailureDialog = XQ.C(14856) != 0;
			}
		}

		private void SelectVerifiedLocation()
		{
			// A selection is made automatically only when none exists, the countries are ready and
			// an entry has been verified. A choice the user has already made is never overridden.
			if (string.IsNullOrEmpty(selectedReputation) && GlobalScoreTracker.AreCountriesReady() && verifiedEntry != null)
			{
				SelectReputation(verifiedEntry.get_C());
			}
		}

		private void UpdateTracker()
		{
			if (verifiedEntry != null && scoresChanged)
			{
				// The one-argument call runs whenever scores change. The call with both entry
				// values is added only when that entry itself was updated.
				GlobalScoreTracker.E(verifiedEntry.get_C());
				if (entryUpdated)
				{
					GlobalScoreTracker.E(verifiedEntry.get_C(), verifiedEntry.get_D());
				}
			}
		}

		private void Refresh(ZP dtTime)
		{
			BackPic.set_D(BQ.L(get_F(), new BQ(ZP.D(XQ.C(14860)), ZP.C(ZP.D(XQ.C(14864)), Stage.FixNoStretch))));
			// Both title positions come from this one value, derived from SpritePanelBackground's
			// size, so they move together when that size changes.
			ZP vector = ZP.D(SpritePanelBackground.get_H(), ZP.D(XQ.C(14868)));
			TextLocationTitle.set_D(BQ.L(get_F(), new BQ(ZP.D(vector), ZP.C(ZP.D(XQ.C(14872)), Stage.FixNoStretch))));
			TextScoreTitle.set_D(BQ.L(get_F(), new BQ(ZP.F(vector), ZP.C(ZP.D(XQ.C(14876)), Stage.FixNoStretch))));
			// Each title takes one of two values from its board's readiness. The location title
			// follows the countries check, and the score title follows the cities check for the
			// selected reputation.
			TextLocationTitle.set_C(ZP.D((!IsGlobalBoardReady()) ? XQ.C(14884) : XQ.C(14880)));
			TextScoreTitle.set_C(ZP.D((!IsLocalBoardReady()) ? XQ.C(14892) : XQ.C(14888)));
			ZP vector2 = ZP.D(SpritePanelBackground.get_I(), ZP.D(XQ.C(14896)));
			TextLocation.set_D(BQ.L(get_F(), new BQ(ZP.D(XQ.C(14900)), ZP.F(vector2, ZP.C(ZP.D(XQ.C(14904)), Stage.FixNoStretch)))));
			LocationVerifierLoading.set_D(BQ.L(get_F(), new BQ(ZP.D(XQ.C(14908)), ZP.F(vector2, ZP.C(ZP.D(XQ.C(14912)), Stage.FixNoStretch)))));
			TextAndValueHolder.C = BQ.L(get_F(), new BQ(ZP.D(XQ.C(14916)), ZP.F(vector2, ZP.C(ZP.D(XQ.C(14920)), Stage.FixNoStretch))));
			// This reads the positions of TextLocation and LocationVerifierLoading, which must
			// already be set earlier in this frame.
			TextDeviceVerified.set_D(BQ.K(BQ.L(TextLocation.get_D(), LocationVerifierLoading.get_D()), ZP.D(XQ.C(14924))));
			UpdateTopBoard(dtTime);
			UpdateBottomBoard(dtTime);
			// The play button uses the same vertical value, vector2, as the location and score
			// widgets.
			BQ offset = BQ.L(get_F(), new BQ(ZP.D(XQ.C(14928)), vector2));
			BtnPlay.C(offset);
			BtnPlay.D();
			// IsFullyShown() is read once so the texture, the label and the enabled state stay consistent
			// within a frame.
			bool flag = IsFullyShown();
			BtnPlayEMPTY.set_N((!flag) ? Elements.m_texBtnEmptyDisabled[XQ.C(14936)] : Elements.m_texBtnEmpty[XQ.C(14932)]);
			BtnPlayEMPTY.Text = GetPlayButtonText(m_game);
			BtnPlay.Active = flag;
		}

		private void UpdateTopBoard(ZP dtTime)
		{
			// The entries are fetched fresh every frame. The current selection is passed together
			// with them.
			List<AP> topEntries = GlobalScoreTracker.GetCountriesWithScores();
			BoardTop.D(dtTime, GetTopBoardPosition(), topEntries, selectedReputation);
			// The label is placed after BoardTop.D so it reads this frame's board position.
			TextNormalAndValue.set_D(BQ.K(BoardTop.get_D(), new BQ(ZP.D(XQ.C(14944)), ZP.C(ZP.D(XQ.C(14948)), Stage.FixNoStretch))));
		}

		private void UpdateBottomBoard(ZP dtTime)
		{
			// An empty selectedReputation is passed as it stands, before any reputation is chosen.
			List<AP> bottomEntries = GlobalScoreTracker.GetCitiesWithScores(selectedReputation);
			BoardBot.D(dtTime, GetBottomBoardPosition(), bottomEntries);
			TextAdditionalAndValue.set_D(BQ.K(BoardBot.get_D(), new BQ(ZP.D(XQ.C(14952)), ZP.C(ZP.D(XQ.C(14956)), Stage.FixNoStretch))));
		}
	}
}
