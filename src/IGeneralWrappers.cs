/// <summary>
/// Contract for calls from game code into device-specific services. No member reports failure
/// through a return code. Only GetWifiMacAddress documents null for a value that cannot be
/// determined. The other string getters give no rule for an empty or missing result, so callers
/// should handle null from any of them. The two GetCurrencyCode overloads differ only by argument
/// type: one takes a symbol string, the other an index into the App Store currency array. This
/// contract sets no valid range for that index.
/// </summary>
public interface IGeneralWrappers
{
	/// <summary>
	/// Returns a globally unique ID for this device, if available
	/// </summary>
	string GetUniqueDeviceID();
	
	/// <summary>
	/// The game is being started: Called once for an entire game session.
	/// </summary>
	void OnGameStart();
	
	/// <summary>
	/// The game is being shut down: Called once for an entire game session.
	/// </summary>
	void OnGameQuit();

	/// <summary>
	/// A game session is being started: Resume point when iOS will relaunch the app
	/// </summary>
	void OnSessionStart();

	/// <summary>
	/// A game session is being stopped: Pause point for when connectivity goes offline or iOS wants to close down the app.
	/// </summary>
	void OnSessionStop();		

	/// <summary>
	/// Show a notification to the player, telling him needed stats (e.g. spell recharge) have been
	/// depleted if no further Spells are casted for the next N seconds.
	/// </summary>
	/// <param name="nSecondsTillSpellsRecharge">Time in seconds it will take till spells are charged again</param>
	/// <param name="strNotificationTexts">Notification text to show</param>
	void OnShowNotification(int nSecondsTillSpellsRecharge, string strNotificationTexts);
	
	/// <summary>
	/// Takes no argument and ScheduleLocalNotification returns no handle, so one scheduled
	/// notification cannot be singled out. Removal is all or nothing through this call.
	/// </summary>
	void CancelAllLocalNotifications();

	/// <summary>
	/// Kept separate from CancelAllLocalNotifications, and the contract gives no rule that they do
	/// the same thing. Callers should not swap one for the other.
	/// </summary>
	void ClearLocalNotifications();
	
	/// <summary>
	/// The delay is relative to the moment of the call and counted in whole seconds, for example 90
	/// for a minute and a half. No range is set here, so what zero or a negative value does is left
	/// to each implementation.
	/// </summary>
	void ScheduleLocalNotification(int secondsFromNow, string message);
	
	/// <summary>
	/// Returns nothing, so the outcome of the registration is not reported through this call.
	/// </summary>
	void RegisterForRemoteNotifications();
	
	/// <summary>
	/// Paired with OnNotificationsDisabled. The new state is carried by which member is called
	/// rather than by an argument, unlike OnInsightCenterPushesEnabled, which takes a bool.
	/// </summary>
	void OnNotificationsEnabled();
	
	void OnNotificationsDisabled();
	
	/// <summary>
	/// The player is just done with the initial tutorial
	/// </summary>
	void OnTutorialPassed();
	
	/// <summary>
	/// The player is effectively playing the game
	/// </summary>
	void OnEffectivePlaying();
	
	/// <summary>
	/// The player is just done with completing a map
	/// </summary>
	/// <param name="nMapCompleted">The i.d. of the map done</param>
	void OnNewMapCompleted(int nMapCompleted);
	
	/// <summary>
	/// Send a request to the offer wall (Chartboost). Tell them the player just finished a map.
	/// </summary>
	/// <param name="nMapCompleted">The i.d. of the map done</param>
	void SendOfferWallOffersRequest(int nMapCompleted);
	
	/// <summary>
	/// Get the number of offers in the offer wall.
	/// </summary>
	int GetOfferWallOffersCount();
	
	/// <summary>
	/// Track a game event to chartboost.
	/// </summary>
	/// <param name="strEvent">The event to track</param>
	void OnLogGameEvent(string strEvent);
	
	/// <summary>
	/// Tell FoxMetrics to track a page view.
	/// This will help them (for example) know how many people actually land on the MOTD.
	/// </summary>
	void OnPageView(string strPageName);
	
	/// <summary>
	/// Return the default locale of the device. English is returned if the device Locale is not supported by the game.
	/// </summary>
	string GetDefaultLocale();
	
	/// <summary>
	/// Return the primary google account name on the device
	/// </summary>
	string GetGoogleAccountName();
	
	/// <summary>
	/// Return a currency code (e.g. USD) from a currency symbol (e.g. $)
	/// </summary>
	string GetCurrencyCode(string strCurrencySymbol);
	
	/// <summary>
	/// Return a currency code (e.g. USD) from an index in the App Store locale currency array
	/// </summary>
	string GetCurrencyCode(int nIndex);
	
	/// <summary>
	/// Return a currency symbol (e.g. $) from an index in the App Store locale currency array.
	/// </summary>
	string GetCurrencySymbol(int nIndex);
	
	/// <summary>
	/// Returns the pending offer wall reward as passed to the callback by the native code
	/// </summary>
	string GetPendingOfferWallReward();
	
	/// <summary>
	/// Tell the native code it can resume offer wall reward check. That is, it can consider its callback payload consumed.
	/// </summary>
	void OnOfferWallRewardReceived();
	
	/// <summary>
	/// Native code wrapper for also log debug messages in a debug file in the SD card main folder.
	/// </summary>
	void OnDebugLog(string strMessage);
	
	/// <summary>
	/// Wrapper for native code to get the WiFi MAC adress of the device.
	/// This is a fast call: no browser request for the device id style of CloudMine.
	/// </summary>
	/// <returns>The WiF MAC address or null if can not be determined</returns>
	string GetWifiMacAddress();
	
	/// <summary>
	/// Native code wrapper to get the full file name of a picture taken (after force media scanning).
	/// </summary>
	/// <param name="strGaleryName">Name of the image gallery, e.g. /Camera</param>
	/// <param name="strFileName">The file name of the screenshot</param>
	string GetGaleryPictureFileFullPath(string strGaleryName, string strFileName);
	
	/// <summary>
	/// Native code wrapper to tell Android to scan for a file in the Galery (e.g show a screenshot from the just taken screenshot)
	/// For the native code to work, remember you need to configure AndroidManifest.xml to allow WRITE_EXTERNAL_STORAGE permissions
	/// </summary>
	/// <param name="strPictureFileFullPath">Full path to the picture to scan for in the Galery</param>
	void OnForceScanGaleryPicture(string strPictureFileFullPath);
	
	/// <summary>
	/// The player just connected to Facebook
	/// </summary>
	void OnFacebookConnected();
	
	/// <summary>
	/// The player just connected to twitter
	/// </summary>
	void OnTwitterConnected();
	
	/// <summary>
	/// The player just completed a map and decided to post this to twitter.
	/// </summary>
	void OnNewMapCompleteTwitterPost();
	
	/// <summary>
	/// The player just completed a map and decided to post this to facebook.
	/// </summary>
	void OnNewMapCompleteFacebookPost();
	
	/// <summary>
	/// Takes no file name or path, unlike GetGaleryPictureFileFullPath, so the picture to post is
	/// not passed through this call.
	/// </summary>
	void OnScreenshotPostToFacebook();
	
	/// <summary>
	/// Notify the native code about the current tutorial's step which is played by the player.
	/// </summary>
	/// <param name="nStep">The step being played</param>
	/// <param name="nTotalSteps">The total number of steps of the tutorial</param>
	/// <param name="bDone">Was the step just done</param>
	/// <param name="bSkip">Was the step just skipped</param>
	void OnTutorialProgress(int nStep, int nTotalSteps, bool bDone, bool bSkip);
	
	/// <summary>
	/// Notify the native code a player has made a real payment
	/// </summary>
	/// <param name="strProductID">The store's product ID</param>
	/// <param name="strOrderID">The store's order ID</param>
	/// <param name="fDollars">The amount of the payment in USD</param>
	/// <param name="nAmount">The amount of game currency awarded</param>
	void OnRealPayment(string strProductID, string strOrderID, FixedPoint fDollars, GameCurrency nAmount);
	
	/// <summary>
	/// Notify the native code the player has earned nAmount game currency
	/// </summary>
	void OnEarningGameCurrency(GameCurrency nAmount);
	
	/// <summary>
	/// Notify the native code the player has spent nAmount game currency
	/// </summary>
	void OnSpendingGameCurrency(GameCurrency nAmount);
	
	/// <summary>
	/// Tell the native code we want to show a toast in the UI
	/// </summary>
	void OnShowToast(string strToast);
	
	/// <summary>
	/// Tell the native code to show the location settings dialog in the UI
	/// </summary>
	void ShowLocationSettingsDialog(string strTitle, string strMessage, string strLeftButtonText, string strRightButtonText);
	
	/// <summary>
	/// Tell the native code to show the insight center in the UI
	/// </summary>
	void OnShowInsightCenter();
	
	/// <summary>
	/// Tell native code that the player level has changed
	/// </summary>
	void OnSetPlayerLevel(int nNewLevel);
	
	/// <summary>
	/// Set the support account to use for Open Source contributions
	/// </summary>
	void OnSetSupportID(string strAccountName);
	
	/// <summary>
	/// Tell the native code push notifications have been disabled/enabled in in-game settings
	/// </summary>
	/// <param name="bNewEnabledState">The new state: true if enabled, false if disabled</param>
	void OnInsightCenterPushesEnabled(bool bNewEnabledState);
	
	/// <summary>
	/// Tell the native code global notifications have been disabled/enabled in in-game settings
	/// </summary>
	/// <param name="bNewEnabledState">The new state: true if enabled, false if disabled</param>
	void OnInsightCenterGlobalNotificationsEnabled(bool bNewEnabledState);

	// The obfuscated copy of this interface (A.HQ) declares the same members in the same order
	// under short names; these are the ones the code calls. Its currency calls pass the amount and
	// whether it is diamonds.
	void O() { OnEffectivePlaying(); }
	void N() { OnTutorialPassed(); }
	void P(int value) { OnNewMapCompleted(value); }
	void Q(int value) { SendOfferWallOffersRequest(value); }
	void S(string text) { OnLogGameEvent(text); }
	void T(string text) { OnPageView(text); }
	string V() { return GetGoogleAccountName(); }
	string W(string key) { return GetCurrencyCode(key); }
	string W(int index) { return GetCurrencyCode(index); }
	string EB() { return GetWifiMacAddress(); }
	void HB() { OnFacebookConnected(); }
	void IB() { OnTwitterConnected(); }
	void JB() { OnNewMapCompleteTwitterPost(); }
	void KB() { OnNewMapCompleteFacebookPost(); }
	void OB(int value, bool flag) { OnEarningGameCurrency(flag ? new Diamonds(value * 2, value * -1, "-1", Global.Consts.SafeInts.Diamonds.PosInfinity) : new Gold(value * 2, value * -1, "-1", Global.Consts.SafeInts.Gold.PosInfinity)); }
	void QB(string text) { OnShowToast(text); }
	void RB(string first, string second, string third, string fourth) { ShowLocationSettingsDialog(first, second, third, fourth); }
	void TB(int value) { OnSetPlayerLevel(value); }
	void VB(bool enabled) { OnInsightCenterPushesEnabled(enabled); }

	/// <summary>
	/// The in-app layer's name for OnRealPayment, with the amount in gold; whether the store's
	/// receipt is finished has no counterpart here.
	/// </summary>
	void ProcessReceiptOlder(string strProductID, string strOrderID, FixedPoint fDollars, int nAmount, bool bDone) { OnRealPayment(strProductID, strOrderID, fDollars, new Gold(nAmount * 2, nAmount * -1, "-1", Global.Consts.SafeInts.Gold.PosInfinity)); }
}
