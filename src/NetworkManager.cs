/*
 * Relays multiplayer battle commands as text. Local actions are encoded by the Add*Command methods
 * into one pending string, which Update hands to the action server. In the same call, Update reads
 * incoming data, and ParseMessage files each received item under the frame number of the latest
 * "Frame" marker. ExecuteCommands advances one frame per call and runs that frame's items through
 * ExecuteCommand, which dispatches on prefix or suffix into Battle and Game calls. Start must run
 * first, since most methods read m_game or m_battle. Adding a command only queues it for sending:
 * ExecuteCommand runs only items that arrive in received data.
 */
using System.Collections.Generic;
using UnityEngine;

public class NetworkManager {
	/// <summary>
	/// 通讯延时的最大允许时间，超过这个时间之后会强行退出对战
	/// </summary>
	protected static readonly FixedPoint MAX_PING_TIME = (FixedPoint)1f;

	/* Data */
	public static readonly string	COMMAND_SEPARATOR = "]![";
	/// <summary>
	/// Index of the last executed frame; it stays -1 until the first ExecuteCommands call, which
	/// makes it 0.
	/// </summary>
	public int CurrentFrame {
		get {
			return m_nCurrentFrame;
		}
	}

	/* Members */
	protected Battle		m_battle		= null;
	protected Game			m_game			= null;
	/// <summary>
	/// Part of CanPlay's condition; while it is true, CanPlay reports false.
	/// </summary>
	protected bool			m_bForceStop	= false;			// used for normal closses

	protected FixedPoint	m_fLastCheckTime	= (FixedPoint)0.0f;	// last update

	/// <summary>
	/// Commands joined by COMMAND_SEPARATOR, with no leading or trailing separator; Update empties
	/// it once the string is handed to the action server.
	/// </summary>
	protected string		m_strCommandsForSending		= string.Empty;	// commands that will be send to the server
	protected int						m_nCurrentFrame				= -1;		// last game frame (executed), -1 = start frame

	// movie
	protected int							m_nMovieLastFrame			= -1;		// the last movie frame
	/// <summary>
	/// Received items keyed by the value m_nMovieLastFrame had when they were parsed;
	/// ExecuteCommands removes each frame's entry after running it.
	/// </summary>
	protected Dictionary<int, List<string>>	m_strCommandsQueue			= new Dictionary<int, List<string>>();
	


	/* Functions */
	public FixedPoint GetMovieAvailableInSeconds() {
		// Received frames not yet executed, times the per-frame step; for example, last frame 10
		// and current frame 7 give three steps.
		int nFramesLeft = m_nMovieLastFrame - m_nCurrentFrame;
		FixedPoint fSecondsLeft = (FixedPoint)nFramesLeft * Global.Consts.Battle.Physics.FixedUpdateStep.MultiplayerMovieFrames;
		return fSecondsLeft;
	}

	public FixedPoint GetMovieTotalLengthInSeconds() {
		FixedPoint fLengthInSeconds = (FixedPoint)0;
		// Stays 0 until a frame above 0 has arrived, including while the starting value is -1.
		if (m_nMovieLastFrame > 0)
		{
			fLengthInSeconds = (FixedPoint)m_nMovieLastFrame * Global.Consts.Battle.Physics.FixedUpdateStep.MultiplayerMovieFrames;
		}
		return fLengthInSeconds;
	}

	/// <summary>
	/// The separator goes only between entries: adding "A" then "B" leaves "A]![B". A command that
	/// itself contains the separator text would be split into two items by ParseMessage.
	/// </summary>
	public void AddCommand(string strData) {
		if (m_strCommandsForSending.Length > 0) {
			m_strCommandsForSending += COMMAND_SEPARATOR;
		}
		m_strCommandsForSending += strData;
	}

	/// <summary>
	/// Produces "Hire", the enum name, '@' and the encoded position; the Hire branch of
	/// ExecuteCommand splits this at the first '@'.
	/// </summary>
	public void AddHireWarriorCommand(EWarrior eWarrior, FixedVector3 vPosition) {
		string strEncodedPosition = Global.Math.GetEncodedPositionTo16bitInt(vPosition);
		AddCommand("Hire" + eWarrior + '@' + strEncodedPosition);
	}

	/// <summary>
	/// Same layout with "Buy"; on execution the position must fall near an existing level object to
	/// be accepted.
	/// </summary>
	public void AddBuyBuildingCommand(ELevelObj eLevelObj, FixedVector3 vPosition) {
		string strEncodedPosition = Global.Math.GetEncodedPositionTo16bitInt(vPosition);
		AddCommand("Buy" + eLevelObj + '@' + strEncodedPosition);
	}

	public void AddEnchantBuildingCommand(EEnchantment eUpgrade, FixedVector3 vPosition) {
		string strEncodedPosition = Global.Math.GetEncodedPositionTo16bitInt(vPosition);
		AddCommand("Enchant" + eUpgrade + '@' + strEncodedPosition);
	}

	public void AddCastSpellCommand(ESpell eSpell, FixedVector3 vPosition) {
		string strEncodedPosition = Global.Math.GetEncodedPositionTo16bitInt(vPosition);
		AddCommand("Spell" + eSpell + '@' + strEncodedPosition);
	}

	/// <summary>
	/// Between "Sell" and '@' goes the local player's side name, not a building type; the Sell
	/// branch reads it as exactly five characters.
	/// </summary>
	public void AddSellBuildingCommand(FixedVector3 vPosition) {
		string strEncodedPosition = Global.Math.GetEncodedPositionTo16bitInt(vPosition);
		AddCommand("Sell" + m_game.SharedState.Side + '@' + strEncodedPosition);
	}

	/// <summary>
	/// Encodes the enemy of the local side, then '-' and the ID, for example "Target" + enemy side
	/// name + "-42".
	/// </summary>
	public void AddTargetBuildingCommand(bool bShouldTarget, int nUniqueID) {
		ESide eTargetSide = ItemDataManager.GetEnemySide(m_game.SharedState.Side);
		string strAction = bShouldTarget ? "Target" : "Untarget";
		AddCommand(strAction + eTargetSide + '-' + nUniqueID);
	}

	/// <summary>
	/// Must be called before commands are added or executed, since the Sell and Target builders and
	/// every ExecuteCommand branch dereference these.
	/// </summary>
	public void Start(Battle match, Game game) {
		m_battle = match;											// remember the battle instance (so we could execute the commands)
		m_game = game;												// remember the game instance
	}

	public void StopLogging() {
	}



	/// <summary>
	/// True only while the action server is playing, at least one received frame is unexecuted, and
	/// no forced stop is set; with last frame 5 and current frame 5 it stays false until a later
	/// Frame marker arrives.
	/// </summary>
	public bool CanPlay() {
		return m_game.ActionServer.Playing && m_nMovieLastFrame > m_nCurrentFrame && !m_bForceStop;
	}



	/* Helper functions */
	protected bool PayForItem(EMarketplaceItem eItem) {
		// Items of the local side are treated as already paid and nothing is charged. For any
		// other item, the item manager's price is taken from m_battle.Resources, and the result of
		// Pay decides whether the caller acts.
		ESide eItemSide = Marketplace.GetMarketplaceItemSide(eItem);
		if (eItemSide == m_game.SharedState.Side) {
			// if it's our side then we already paid for this item (in the marketplace at the shop)
			return true;
		}
		else {
			BattleResource resPrice = m_battle.ItemManager.GetItemResourcePrice(eItem);
			return m_battle.Resources.Pay(resPrice);
		}
	}



	// Executes a single command
	protected void ExecuteCommand(string strCommand) {
		// Prefix branches come before the suffix checks for Surrender, Won, Lost and Disconnect,
		// so an item matching an earlier prefix never reaches them. Unrecognised items, including
		// empty ones, fall through with no effect. The length guard requires at least three
		// characters after "Hire".
		if (strCommand.StartsWith("Hire") && strCommand.Length > "Hire".Length + 2) {
			int nSeparatorIndex = strCommand.IndexOf('@');					// @ sign marks the position when the name ends, and the coordinates start
			// A missing '@' gives -1 and returns here, as does an '@' inside the prefix.
			if (nSeparatorIndex < "Hire".Length) {
				return;
			}
			string strWarrior = strCommand.Substring("Hire".Length, nSeparatorIndex - "Hire".Length);	// name

			string strEncodedPosition = strCommand.Substring(nSeparatorIndex + 1);				// encoded position
			FixedVector2 vDecodedPosition = Global.Math.GetDecodedPositionFrom16bitInt(strEncodedPosition);	// decoded position
			FixedVector3 vDecodedPosition3 = new FixedVector3(vDecodedPosition.x, vDecodedPosition.y, (FixedPoint)0);

			// Only names from Mercenary to SuperMutant in enum order are matched; any other name
			// leaves the loop with no effect.
			for (int n = (int)EWarrior.Mercenary; n <= (int)EWarrior.SuperMutant; n++) {	// look for the enum value for the type of the warrior
				EWarrior eWarrior = (EWarrior)n;
				if (strWarrior.Equals(eWarrior.ToString())) {
					ESide eSide = ItemDataManager.GetWarriorSide(eWarrior);

					// Order warriors spawn from the Castle and all others from the MainCamp; if
					// that object is absent, nothing is charged or spawned.
					ELevelObj eSource = (eSide == ESide.Order) ? ELevelObj.Castle : ELevelObj.MainCamp;
					LevelObjModel lomSource = m_battle.Game.World.LevelObjs.FindFirstLevelObj(eSource);	// find the castle

					if (lomSource != null) {
						EMarketplaceItem eItem = Marketplace.GetMarketplaceItem(eWarrior);
						bool bPaid = PayForItem(eItem);
						if (bPaid) {
							m_battle.TryToSpawnNewWarrior(eWarrior, vDecodedPosition3, lomSource);	// spawn the warrior
						}
					}

					break;	// found the matching type, don't need to iterate anymore
				}
			}
		}
		else if (strCommand.StartsWith("Buy") && strCommand.Length > "Buy".Length) {
			int nSeparatorIndex = strCommand.IndexOf('@');					// @ sign marks the position when the name ends, and the coordinates start
			if (nSeparatorIndex < "Buy".Length) {
				return;
			}
			string strLevelObj = strCommand.Substring("Buy".Length, nSeparatorIndex - "Buy".Length);	// name

			string strEncodedPosition = strCommand.Substring(nSeparatorIndex + 1);				// encoded position
			
			for (int n = (int)ELevelObj.BuildingPlace; n <= (int)ELevelObj.Prop; n++) {	// look for the enum value of type of the level object
				ELevelObj eLevelObj = (ELevelObj)n;
				if (strLevelObj.Equals(eLevelObj.ToString())) {
					FixedVector2 vDecodedPosition = Global.Math.GetDecodedPositionFrom16bitInt(strEncodedPosition);	// decoded position
					ESide eObjSide = ItemDataManager.GetLevelObjSide(eLevelObj);
					// Castle and MainCamp are found by type alone. Any other building uses the
					// level object of its own side nearest the decoded position as the build site.
					LevelObjModel lomSource = (eLevelObj == ELevelObj.Castle || eLevelObj == ELevelObj.MainCamp) ?
						m_game.World.LevelObjs.FindFirstLevelObj(eLevelObj) : m_game.World.LevelObjs.FindAnyNearestLevelObjToPos(vDecodedPosition, eObjSide);
					
					if (lomSource != null) {
						// Squared distances avoid a square root. With radius 2 and drop distance 1
						// the limit is 9, so a point 2.5 away (6.25) is accepted and one 3.5 away
						// (12.25) is ignored.
						FixedPoint fDiff = (vDecodedPosition - (FixedVector2)lomSource.Position).SqrMagnitude();				// check that the sent position is UNDER the icon of the source level object
						FixedPoint nRadius = lomSource.Radius + Global.Consts.Battle.LevelObjs.LevelUp.IconDropDistance;
						if (fDiff <= nRadius * nRadius) {
							GameObject prefab = m_battle.GetLevelObjPrefab(eLevelObj);
							EMarketplaceItem eItem = Marketplace.GetMarketplaceItem(eLevelObj);
							bool bPaid = PayForItem(eItem);				// pay for the object
							// Short-circuit: TryBuild runs only if payment succeeded.
							bool bBuilt = bPaid && m_battle.TryBuild(prefab, lomSource);
							if (bBuilt) {
								// Only local-side purchases are registered with BattleInput; trap
								// targeting is refreshed for either side.
								if (eObjSide == m_battle.SharedState.Side) {
									m_battle.BattleInput.RegisterBuildingPurchased(eLevelObj, lomSource);
								}
								m_battle.TargetingManager.UpdateTrapsVisualAutoTargeting();
								m_battle.TargetingManager.UpdateTrapsEffectiveAutoTargeting();
							}
							else if (bPaid) {
								EMarketplaceItem eMarketplceItem = Marketplace.GetMarketplaceItem(eLevelObj);
								foreach (var item in m_battle.GUI.Marketplace.AllItems) {
									if (item.Item == eMarketplceItem) {										
										m_battle.Resources.Gain(item.FinalPrice);				// return the money back
										break;
									}
								}
							}
						}
					}
					break;	// found the matching type, don't need to iterate anymore
				}
			}
		}
		else if (strCommand.StartsWith("Enchant") && strCommand.Length > "Enchant".Length + 2) {
			int nSeparatorIndex = strCommand.IndexOf('@');					// @ sign marks the position when the name ends, and the coordinates start
			if (nSeparatorIndex < "Enchant".Length) {
				return;
			}
			string strEnchant = strCommand.Substring("Enchant".Length, nSeparatorIndex - "Enchant".Length);	// name

			string strEncodedPosition = strCommand.Substring(nSeparatorIndex + 1);				// encoded position
			
			// Same name lookup as Hire; payment comes before decoding, so an unpaid enchantment is
			// never placed.
			for (int n = (int)EEnchantment.Armour; n <= (int)EEnchantment.Overwork; n++) {	// look for the enum value for the type of the enchantment
				EEnchantment eEnchant = (EEnchantment)n;
				if (strEnchant.Equals(eEnchant.ToString())) {
					EMarketplaceItem eItem = Marketplace.GetMarketplaceItem(eEnchant);
					bool bPaid = PayForItem(eItem);
					if (bPaid) {
						// spawn the object
						FixedVector2 vDecodedPosition = Global.Math.GetDecodedPositionFrom16bitInt(strEncodedPosition);	// decoded position
						m_battle.ApplyEnchantAtPosition(vDecodedPosition, eEnchant);
					}
					break;	// found the matching type, don't need to iterate anymore
				}
			}
		}
		else if (strCommand.StartsWith("Spell") && strCommand.Length > "Spell".Length + 2) {
			int nSeparatorIndex = strCommand.IndexOf('@');					// @ sign marks the position when the name ends, and the coordinates start
			if (nSeparatorIndex < "Spell".Length) {
				return;
			}
			string strSpell = strCommand.Substring("Spell".Length, nSeparatorIndex - "Spell".Length);		// name

			string strEncodedPosition = strCommand.Substring(nSeparatorIndex + 1);				// encoded position

			// Spells from Heal to Reanimate, handled the same way as enchantments.
			for (int n = (int)ESpell.Heal; n <= (int)ESpell.Reanimate; n++) {	// look for the enum value for the type of the spell
				ESpell eSpell = (ESpell)n;
				if (strSpell.Equals(eSpell.ToString())) {
					EMarketplaceItem eItem = Marketplace.GetMarketplaceItem(eSpell);
					bool bPaid = PayForItem(eItem);
					if (bPaid) {
						// spawn the object
						FixedVector2 vDecodedPosition = Global.Math.GetDecodedPositionFrom16bitInt(strEncodedPosition);	// decoded position
						m_battle.ApplySpellAtPosition(vDecodedPosition, eSpell);
					}
					break;	// found the matching type, don't need to iterate anymore
				}
			}
		}
		else if (strCommand == "OrderAttack") {
			m_battle.SetSpawningWarriors(ESide.Order, true);
		}
		else if (strCommand == "OrderDefend") {
			m_battle.SetSpawningWarriors(ESide.Order, false);
		}
		else if (strCommand.StartsWith("Sell") && strCommand.Length > "Sell".Length + 8) {
			// Any five characters other than "Order" count as Chaos. The position starts one
			// character past the side name, which skips the '@'.
			ESide eSellSide = strCommand.Substring("Sell".Length, 5).Equals(ESide.Order.ToString()) ? ESide.Order : ESide.Chaos;
			string strEncodedPosition = strCommand.Substring("Sell".Length + eSellSide.ToString().Length + 1);
			FixedVector2 vDecodedPosition = Global.Math.GetDecodedPositionFrom16bitInt(strEncodedPosition);			// decode the position
			// The building sold is whichever object of that side lies nearest the decoded
			// position.
			LevelObjModel lomSelectedBuilding = m_game.World.LevelObjs.FindAnyNearestLevelObjToPos(vDecodedPosition, eSellSide);
			m_battle.TrySellBuilding(lomSelectedBuilding);
		}
		else if (strCommand.StartsWith("Target") || strCommand.StartsWith("Untarget")) {
			// "Untarget" does not start with "Target", so the two prefixes are told apart here.
			bool bShouldTarget = strCommand.StartsWith("Target");
			string strTmp = bShouldTarget ? strCommand.Substring("Target".Length) : strCommand.Substring("Untarget".Length);
			// Needs more than the five-character side name. The ID starts one character later,
			// skipping the '-', and a non-numeric ID is ignored.
			if (strTmp.Length <= ESide.Order.ToString().Length) {
				return;
			}
			ESide eSide = (strTmp.Substring(0, 5).Equals(ESide.Order.ToString())) ? ESide.Order : ESide.Chaos;
			string strUniqueID = strTmp.Substring(ESide.Order.ToString().Length + 1);
			int nUniqueID;
			if (!int.TryParse(strUniqueID, out nUniqueID)) {
				return;
			}
			
			// Searches, in order, level objects of the named side, neutral level objects, warriors
			// of the named side, then neutral warriors; the first match wins.
			Model levelObjToTarget = null;
			foreach (var lom in m_game.World.LevelObjs.List(eSide)) {
				if (lom.UniqueID == nUniqueID) {
					levelObjToTarget = lom;
					break;
				}
			}
			if (levelObjToTarget == null) {
				foreach (var lom in m_game.World.LevelObjs.List(ESide.Neutral)) {
					if (lom.UniqueID == nUniqueID) {
						levelObjToTarget = lom;
						break;
					}
				}
			}
			if (levelObjToTarget == null) {
				foreach (var wm in m_game.World.Warriors.List(eSide)) {
					if (wm.UniqueID == nUniqueID) {
						levelObjToTarget = wm;
						break;
					}
				}
			}
			if (levelObjToTarget == null) {
				foreach (var wm in m_game.World.Warriors.List(ESide.Neutral)) {
					if (wm.UniqueID == nUniqueID) {
						levelObjToTarget = wm;
						break;
					}
				}
			}
			
			if (levelObjToTarget !=  null) {
				m_battle.TargetingManager.SetEffectiveTargeting(levelObjToTarget, bShouldTarget);
			}
		}
		else if (strCommand == "ChaosAttack") {
			m_battle.SetSpawningWarriors(ESide.Chaos, true);
		}
		else if (strCommand == "ChaosDefend") {
			m_battle.SetSpawningWarriors(ESide.Chaos, false);
		}
		else if (strCommand.StartsWith("Random")) {
			// The seed is everything after the six letters of "Random"; a non-numeric seed leaves
			// NetRandom unchanged.
			string strSeed = strCommand.Substring(6);
			int nSeed;
			if (int.TryParse(strSeed, out nSeed)) {
				Global.NetRandom.Seed = nSeed;
			}
		}
		else if (strCommand.StartsWith("ShopData")) {
			// Layout: "ShopData", a five-character side at index 8, one skipped character at 13,
			// then hex-encoded data from index 14. Only the opponent's shop data is applied.
			if (strCommand.Length < 14) {
				return;
			}
			ESide eSide = strCommand.Substring(8, 5).Equals(ESide.Order.ToString()) ? ESide.Order : ESide.Chaos;
			if (eSide !=  m_game.SharedState.Side) {
				string strShopData = Global.Helper.ConvertHexToString(strCommand.Substring(14));
				m_battle.LateInitEverythingForMultiplayer(strShopData);
			}
		}
		else if (strCommand.StartsWith("Flag")) {
			// Layout: "Flag", a five-character side at index 4, one skipped character at 9, then
			// two flag characters at 10 and 11; a length of 12 ensures both exist.
			if (strCommand.Length < 12) {
				return;
			}
			ESide eSide = strCommand.Substring(4, 5).Equals(ESide.Order.ToString()) ? ESide.Order : ESide.Chaos;
			string strFlags = strCommand.Substring(10, 2);
			if (strFlags.Length == 2) {
				switch(eSide) {
					case ESide.Order:
						m_game.SharedState.OrderFlag = strFlags;
						break;
					case ESide.Chaos:
						m_game.SharedState.ChaosFlag = strFlags;
						break;
				}
			}
		}
		else if (strCommand.EndsWith("Surrender")) {
			// A surrender names the side that gave up; if that is not the local side, the local
			// player wins. Playing is cleared first, so CanPlay turns false.
			if (!strCommand.Substring(0, 5).Equals(m_game.SharedState.Side.ToString())) {
				m_game.ActionServer.Playing = false;
				m_battle.EndGameInVictory(true);
			}
		}
		else if (strCommand.EndsWith("Won")) {
			// Won acts only when it names the local side; the length guard keeps Substring from
			// throwing on a bare "Won".
			if (strCommand.Length >= 5 && strCommand.Substring(0, 5).Equals(m_game.SharedState.Side.ToString())) {
				m_game.ActionServer.Playing = false;
				m_battle.EndGameInVictory(true);
			}
		}
		else if (strCommand.EndsWith("Lost") || strCommand.EndsWith("Disconnect")) {
			// Lost or Disconnect naming the local side ends the game in defeat; naming the other
			// side does nothing here.
			if (strCommand.Length >= 5 && strCommand.Substring(0, 5).Equals(m_game.SharedState.Side.ToString())) {
				m_game.ActionServer.Playing = false;
				m_battle.EndGameInDefeat(true);
			}
		}
	}



	protected void ParseMessage(string strMessage) {
		// Empty entries are kept, so an empty item (for example from a trailing separator) is
		// queued and later ignored by ExecuteCommand.
		string[] items = strMessage.Split(new string[]{COMMAND_SEPARATOR}, System.StringSplitOptions.None);
		foreach (var item in items) {
			// A Frame marker changes the key for every later item, in this message and the ones
			// after it: "Frame5]![HireX@p]![Frame6" queues HireX@p under 5 and leaves the last
			// frame at 6. A non-numeric frame keeps the previous value.
			if (item.StartsWith("Frame") && item.Length > "Frame".Length) {
				string strFrame = item.Substring("Frame".Length);		// skip the prefix
				int nFrame;
				if (int.TryParse(strFrame, out nFrame)) {				// and parse the rest
					m_nMovieLastFrame = nFrame;
				}
			}
			else if (item.EndsWith("TimeOut")) {
				// TimeOut is handled at once rather than queued, and ends in defeat only when it
				// names the local side.
				if (item.Substring(0, 5).Equals(m_game.SharedState.Side.ToString())) {
					m_game.ActionServer.Playing = false;
					m_battle.EndGameInDefeat(true);
				}
			}
			else {
				// Items take the key of the last Frame marker seen, so each command must follow
				// the marker of its own frame.
				if (!m_strCommandsQueue.ContainsKey(m_nMovieLastFrame)) {
					m_strCommandsQueue.Add(m_nMovieLastFrame, new List<string>());
				}
				m_strCommandsQueue[m_nMovieLastFrame].Add(item);
			}
		}
	}



	public void ExecuteCommands() {
		// Each call runs exactly one frame, incrementing first, so the first call runs frame 0.
		m_nCurrentFrame++;

		// commands for the current frame
		if (m_strCommandsQueue.ContainsKey(m_nCurrentFrame)) {
			List<string> items = m_strCommandsQueue[m_nCurrentFrame];
			foreach (var item in items) {
				ExecuteCommand(item);
			}
		}
		// Removing the entry keeps the queue from growing; Remove on a missing key changes
		// nothing.
		m_strCommandsQueue.Remove(m_nCurrentFrame);		// remove from dictionary
	}



	/* The names Battle calls this session by (Battle.NetworkManager is a NetworkSession) */
	public void Send(string strData) { AddCommand(strData); }
	public void SendTarget(bool bShouldTarget, int nUniqueID) { AddTargetBuildingCommand(bShouldTarget, nUniqueID); }
	/// <summary>
	/// One tick executes the next frame's queued commands.
	/// </summary>
	public void SendTick() { ExecuteCommands(); }
	public bool IsReady() { return CanPlay(); }
	public FixedPoint BufferedTime() { return GetMovieAvailableInSeconds(); }
	public FixedPoint ElapsedTime() { return GetMovieTotalLengthInSeconds(); }

	/// <summary>Both players once the action server has started the game, else only this one.</summary>
	public int ConnectedPlayers {
		get { return m_game.ActionServer.Playing ? 2 : 1; }
	}



	/* AI */
	public void Update(FixedPoint fDeltaTime) {
		// receive data
		string receivedData = m_game.ActionServer.GetReceivedData();
		// Received data is only queued here; nothing runs until ExecuteCommands.
		if (receivedData.Length > 0)
			ParseMessage(receivedData);

		// send data
		if (m_strCommandsForSending.Length > 0) {
			m_game.ActionServer.SendData(m_strCommandsForSending);
			// Cleared right after it is handed over, so each pending command is sent once.
			m_strCommandsForSending = string.Empty;
		}
	}
}
