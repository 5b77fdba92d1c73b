/*
 * Do-nothing implementation of IGeneralWrappers. Event methods are empty, numeric queries return 0
 * and string queries return an empty string. The one exception is GetUniqueDeviceID, which still
 * reads Unity's device identifier, so callers get a working object without any native calls.
 */
using UnityEngine;

public class NullGeneralWrappers : IGeneralWrappers
	{
	public NullGeneralWrappers()
		{
		}
		
	#region IGeneralWrappers implementation	
	// Device
	public string GetUniqueDeviceID()
		{
		// The only member with a real result: it matches the Android version because it needs no
		// native code.
		return SystemInfo.deviceUniqueIdentifier;
		}
	
	// Game Lifecycle
	public void OnGameStart()	{	}

	public void OnGameQuit()	{	}

	public void OnSessionStart()	{	}

	public void OnSessionStop()	{	}

	// Notifications
	public void OnShowNotification(int nSecondsTillSpellsRecharge, string strNotificationTexts)	{	}
	
	public void ScheduleLocalNotification(int secondsFromNow, string message)	{	}

	public void CancelAllLocalNotifications()	{	}

	public void ClearLocalNotifications()	{	}

	public void RegisterForRemoteNotifications()	{	}

	public void OnNotificationsEnabled()	{	}

	public void OnNotificationsDisabled()	{	}

	// In-game events
	public void OnTutorialPassed()	{	}

	public void OnEffectivePlaying()	{	}

	public void OnNewMapCompleted(int nMapCompleted)	{	}

	// Offer Wall
	public void SendOfferWallOffersRequest(int nMapCompleted)	{	}
	
	/// <summary>
	/// Reports zero offers, so offer-wall flows see nothing to show.
	/// </summary>
	public int GetOfferWallOffersCount()	{	return 0;	}

	// Log and anaylitics
	public void OnLogGameEvent(string strEvent)	{	}
	
	public void OnPageView(string strPageName)	{	}
	
	// Localization	
	public string GetDefaultLocale()	{	return string.Empty;	}
	
	/// <summary>
	/// Callers get an empty string rather than null from every string query here.
	/// </summary>
	public string GetGoogleAccountName()	{	return string.Empty;	}
	
	public string GetCurrencyCode(string strCurrencySymbol)	{	return string.Empty;	}
	
	public string GetCurrencyCode(int nIndex)	{	return string.Empty;	}

	public string GetCurrencySymbol(int nIndex)	{	return string.Empty;	}

	// Native implementation
	public string GetPendingOfferWallReward()	{	return string.Empty;	}
	
	public void OnOfferWallRewardReceived()	{	}
	
	public void OnDebugLog(string strMessage)	{	}

	// Additional hardware comands
	public string GetWifiMacAddress()	{	return string.Empty;	}

	public string GetGaleryPictureFileFullPath(string strGaleryName, string strFileName)	{	return string.Empty;	}
	
	public void OnForceScanGaleryPicture(string strPictureFileFullPath)	{	}

	// Social Networks
	public void OnFacebookConnected()	{	}
	
	public void OnTwitterConnected()	{	}
	
	public void OnNewMapCompleteTwitterPost()	{	}
	
	public void OnNewMapCompleteFacebookPost()	{	}
	
	public void OnScreenshotPostToFacebook()	{	}

	// Flurry analytics
	public void OnTutorialProgress(int nStep, int nTotalSteps, bool bDone, bool bSkip)	{	}

	/// <summary>
	/// Payment details are dropped; no rounding or currency handling takes place.
	/// </summary>
	public void OnRealPayment(string strProductID, string strOrderID, FixedPoint fDollars, GameCurrency nAmount)	{	}

	public void OnEarningGameCurrency(GameCurrency nAmount)	{	}
	
	public void OnSpendingGameCurrency(GameCurrency nAmount)	{	}

	public void OnShowToast(string strToast)	{	}

	public void ShowLocationSettingsDialog(string strTitle, string strMessage, string strLeftButtonText, string strRightButtonText)	{	}

	// Insight
	public void OnShowInsightCenter()	{	}
	
	/// <summary>
	/// Unlike the Android version, there is no last-value cache, so repeated calls behave the same.
	/// </summary>
	public void OnSetPlayerLevel(int nNewLevel)	{	}
	
	public void OnSetSupportID(string strAccountName)	{	}
	
	public void OnInsightCenterPushesEnabled(bool bNewEnabledState)	{	}

	public void OnInsightCenterGlobalNotificationsEnabled(bool bNewEnabledState)	{	}
	#endregion
	}
