/*
 * Forwards game events and queries from Unity to a Java object built around the current Android
 * activity, and reads results back through JNI. The constructor gets the activity from the Unity
 * player class and passes it to the Java wrapper's constructor. Most methods then call a Java
 * method by string name on that wrapper, while the Insight group calls the activity directly.
 * Every Java call is wrapped in JavaAttachThreadIfNeeded and JavaDetachThreadIfNeeded, which share
 * one thread-static flag so that a thread is detached only if this class attached it. The Insight
 * setters cache the last value sent and skip calls that repeat it.
 */
using UnityEngine;

public class AndroidGeneralWrappers : IGeneralWrappers
	{
    /// <summary>
    /// Receives most calls below. It is created once in the constructor, with the activity as its
    /// only constructor argument, and is never replaced.
    /// </summary>
    private readonly AndroidJavaObject m_androidNativeWrappers;
	/// <summary>
	/// Unity's current activity. Besides being handed to the wrapper, it is the direct target of
	/// the Insight calls at the end of the class.
	/// </summary>
	private readonly AndroidJavaObject m_androidNativeActivity;
 
	/// <summary>
	/// Last state sent to the activity. It defaults to false, so a first call with false is skipped
	/// and never reaches Java.
	/// </summary>
	private bool m_bLastPushesEnabled;
	private bool m_bLastGlobalNotificationsEnabled;
	/// <summary>
	/// Starts at -1 so that the first level sent differs from the cache, unless that level is
	/// itself -1.
	/// </summary>
	private int m_nLastPlayerLevel = -1;
	/// <summary>
	/// Starts empty, so a first OnSetSupportID call with an empty string is treated as a repeat and
	/// skipped.
	/// </summary>
	private string m_strLastPlayerID = string.Empty;
	
	public AndroidGeneralWrappers()
		{
		// Attaches before any Java class or object is touched, because the constructor may run on
		// a thread that has no JNI environment yet.
		JavaAttachThreadIfNeeded();
		
        AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		m_androidNativeActivity = ajc.GetStatic<AndroidJavaObject>("currentActivity"); 
        m_androidNativeWrappers = new AndroidJavaObject(
			"com.talritec.battletowersandroid.Wrappers", 
			new object[] { m_androidNativeActivity });
		
		// Detaches only if this object did the attaching. The flag is thread-static, so it is shared
		// by all instances but kept separately for each thread.
		JavaDetachThreadIfNeeded();
		}
	
	public static readonly int JNI_VERSION = 0x00010000;
	/// <summary>
	/// Each thread sees its own copy, and the default is false on every thread. It is true only
	/// between an attach done by this class and the matching detach on the same thread.
	/// </summary>
	[System.ThreadStatic]
	private static bool ms_bJavaThreadAttached = false;
	
	private bool JavaVMNeedsToAttachThreads()
		{
		// A version of zero or less is taken to mean the current thread cannot make JNI calls
		// until it is attached.
		bool bNeedToAttachThreads = AndroidJNI.GetVersion() <= 0;
		return bNeedToAttachThreads;
		}
		
	private void JavaAttachThreadIfNeeded()
		{
		if(JavaVMNeedsToAttachThreads())
			{
			AndroidJNI.AttachCurrentThread();
			// Set only when this class did the attach. A thread that was already attached keeps
			// the flag false, so the paired detach leaves it attached.
			ms_bJavaThreadAttached = true;
			}
		}
	
	private void JavaDetachThreadIfNeeded()
		{
		if(ms_bJavaThreadAttached)
			{
			AndroidJNI.DetachCurrentThread();
			// Cleared so that a second detach call on the same thread does nothing.
			ms_bJavaThreadAttached = false;
			}
		}
	
	#region IGeneralWrappers implementation	
	// Device
	public string GetUniqueDeviceID()
		{
		// Comes from Unity's SystemInfo rather than the Java wrapper, so no thread attach is
		// needed.
		return SystemInfo.deviceUniqueIdentifier;
		}

	// Game Lifecycle
	public void OnGameStart()
		{
		JavaAttachThreadIfNeeded();
		m_androidNativeWrappers.Call("onGameStart");		
		JavaDetachThreadIfNeeded();
		}

	public void OnGameQuit()
		{
		JavaAttachThreadIfNeeded();
		m_androidNativeWrappers.Call("onGameQuit");
		JavaDetachThreadIfNeeded();
		}

	public void OnSessionStart()
		{
		JavaAttachThreadIfNeeded();
		m_androidNativeWrappers.Call("onSessionStart");
		JavaDetachThreadIfNeeded();
		}

	public void OnSessionStop()
		{
		JavaAttachThreadIfNeeded();
		m_androidNativeWrappers.Call("onSessionStop");
		JavaDetachThreadIfNeeded();
		}

	// Notifications
	public void OnShowNotification(int nSecondsTillSpellsRecharge, string strNotificationTexts)
		{
		JavaAttachThreadIfNeeded();
		// The Java method name is plural, unlike this method's name. It takes the seconds count
		// first, then the text.
		m_androidNativeWrappers.Call("onShowNotifications", nSecondsTillSpellsRecharge, strNotificationTexts);
		JavaDetachThreadIfNeeded();
		}

	public void ScheduleLocalNotification(int secondsFromNow, string message)
		{
		
		}

	public void CancelAllLocalNotifications()
		{
		
		}

	public void ClearLocalNotifications()
		{
		
		}

	public void RegisterForRemoteNotifications()
		{
		
		}

	public void OnNotificationsEnabled()
		{
		JavaAttachThreadIfNeeded();
		m_androidNativeWrappers.Call("onNotificationsEnabled");
		JavaDetachThreadIfNeeded();
		}

	public void OnNotificationsDisabled()
		{
		JavaAttachThreadIfNeeded();
		m_androidNativeWrappers.Call("onNotificationsDisabled");
		JavaDetachThreadIfNeeded();
		}

	// In-game events
	public void OnTutorialPassed()
		{
		JavaAttachThreadIfNeeded();
		m_androidNativeWrappers.Call("onTutorialPassed");
		JavaDetachThreadIfNeeded();
		}

	public void OnEffectivePlaying()
		{
		JavaAttachThreadIfNeeded();
		m_androidNativeWrappers.Call("onEffectivePlaying");
		JavaDetachThreadIfNeeded();
		}

	public void OnNewMapCompleted(int nMapCompleted)
		{
		JavaAttachThreadIfNeeded();
		m_androidNativeWrappers.Call("onNewMapCompleted", nMapCompleted);
		JavaDetachThreadIfNeeded();
		}

	// Offer Wall
	public void SendOfferWallOffersRequest(int nMapCompleted)
		{
		JavaAttachThreadIfNeeded();
		m_androidNativeWrappers.Call("sendOfferWallOffersRequest", nMapCompleted);
		JavaDetachThreadIfNeeded();
		}

	public int GetOfferWallOffersCount()
		{
		JavaAttachThreadIfNeeded();
		// The int result is read before the detach, because the Java call must complete while the
		// thread is still attached.
		int nResult = m_androidNativeWrappers.Call<int>("getOfferWallOffersCount");
		JavaDetachThreadIfNeeded();

		return nResult;
		}

	// Log and anaylitics
	public void OnLogGameEvent(string strEvent)
		{
		JavaAttachThreadIfNeeded();
		m_androidNativeWrappers.Call("onLogGameEvent", strEvent);
		JavaDetachThreadIfNeeded();
		}
		
	public void OnPageView(string strPageName)
		{
		JavaAttachThreadIfNeeded();
		m_androidNativeWrappers.Call("onPageView", strPageName);
		JavaDetachThreadIfNeeded();
		}
	
	// Localization	
	public string GetDefaultLocale() //specific
		{
		JavaAttachThreadIfNeeded();
		string strResult = m_androidNativeWrappers.Call<string>("getDefaultLocale");
		JavaDetachThreadIfNeeded();

		return strResult;
		}
		
	public string GetGoogleAccountName() //specific
		{
		JavaAttachThreadIfNeeded();
		string strResult = m_androidNativeWrappers.Call<string>("getGoogleAccountName");
		JavaDetachThreadIfNeeded();

		return strResult;
		}
		
	public string GetCurrencyCode(string strCurrencySymbol)
		{
		JavaAttachThreadIfNeeded();
		// Looks up a code by currency symbol. The int overload below calls a different Java method
		// that takes an index.
		string strResult = m_androidNativeWrappers.Call<string>("getCurrencyCode", strCurrencySymbol);
		JavaDetachThreadIfNeeded();

		return strResult;
		}
		
	public string GetCurrencyCode(int nIndex)
		{
		JavaAttachThreadIfNeeded();
		// Same index convention as GetCurrencySymbol, so a given index refers to the same entry
		// for both the code and the symbol.
		string strResult = m_androidNativeWrappers.Call<string>("getCurrencyData_Code", nIndex);
		JavaDetachThreadIfNeeded();

		return strResult;
		}
		
	public string GetCurrencySymbol(int nIndex)
		{
		JavaAttachThreadIfNeeded();
		string strResult = m_androidNativeWrappers.Call<string>("getCurrencyData_Symbol", nIndex);
		JavaDetachThreadIfNeeded();

		return strResult;
		}

	// Native implementation
	public string GetPendingOfferWallReward()
		{
		JavaAttachThreadIfNeeded();
		string strResult = m_androidNativeWrappers.Call<string>("getPendingOfferWallReward");
		JavaDetachThreadIfNeeded();

		return strResult;
		}
		
	public void OnOfferWallRewardReceived()
		{
		JavaAttachThreadIfNeeded();
		m_androidNativeWrappers.Call("onOfferWallRewardReceived");
		JavaDetachThreadIfNeeded();
		}
	
	public void OnDebugLog(string strMessage)
		{
		JavaAttachThreadIfNeeded();
		m_androidNativeWrappers.Call("onDebugLog", strMessage);
		JavaDetachThreadIfNeeded();
		}

	// Additional hardware comands
	public string GetWifiMacAddress()
		{
		JavaAttachThreadIfNeeded();
		string strResult = m_androidNativeWrappers.Call<string>("getWifiMacAddress");
		JavaDetachThreadIfNeeded();

		return strResult;
		}

	public string GetGaleryPictureFileFullPath(string strGaleryName, string strFileName)
		{
		JavaAttachThreadIfNeeded();
		string strResult = m_androidNativeWrappers.Call<string>("getGaleryPictureFileFullPath", strGaleryName, strFileName);
		JavaDetachThreadIfNeeded();

		return strResult;
		}
	
	public void OnForceScanGaleryPicture(string strPictureFileFullPath)
		{
		JavaAttachThreadIfNeeded();
		m_androidNativeWrappers.Call("onForceScanGaleryPicture", strPictureFileFullPath);
		JavaDetachThreadIfNeeded();
		}

	// Social Networks
	public void OnFacebookConnected()
		{
		JavaAttachThreadIfNeeded();
		m_androidNativeWrappers.Call("onFacebookConnected");
		JavaDetachThreadIfNeeded();
		}
		
	public void OnTwitterConnected()
		{
		JavaAttachThreadIfNeeded();
		m_androidNativeWrappers.Call("onTwitterConnected");
		JavaDetachThreadIfNeeded();
		}
	
	public void OnNewMapCompleteTwitterPost()
		{
		JavaAttachThreadIfNeeded();
		m_androidNativeWrappers.Call("onNewMapCompleteTwitterPost");
		JavaDetachThreadIfNeeded();
		}
		
	public void OnNewMapCompleteFacebookPost()
		{
		JavaAttachThreadIfNeeded();
		m_androidNativeWrappers.Call("onNewMapCompleteFacebookPost");
		JavaDetachThreadIfNeeded();
		}
		
	public void OnScreenshotPostToFacebook()
		{
		JavaAttachThreadIfNeeded();
		m_androidNativeWrappers.Call("onScreenshotPostToFacebook");
		JavaDetachThreadIfNeeded();
		}

	// Flurry analytics
	public void OnTutorialProgress(int nStep, int nTotalSteps, bool bDone, bool bSkip)
		{
		JavaAttachThreadIfNeeded();
		m_androidNativeWrappers.Call("onTutorialProgress", nStep, nTotalSteps, bDone, bSkip);
		JavaDetachThreadIfNeeded();
		}

	public void OnRealPayment(string strProductID, string strOrderID, FixedPoint fDollars, GameCurrency nAmount)
		{
		JavaAttachThreadIfNeeded();
		// Converts dollars to whole cents by rounding. For example, 4.99 times 100 is 499 and is
		// sent as the int 499.
		int nCents = MathFixed.RoundToInt(fDollars * (FixedPoint)100);
		// Product and order IDs are joined into one string, for example "p1|o1". The final flag
		// tells Java whether the amount is in Diamonds rather than another currency.
		m_androidNativeWrappers.Call("onRealPayment", strProductID + "|" + strOrderID, nCents, nAmount.GetUnsafeInt(), nAmount is Diamonds);
		JavaDetachThreadIfNeeded();
		}

	public void OnEarningGameCurrency(GameCurrency nAmount)
		{
		JavaAttachThreadIfNeeded();
		// Sends the amount's plain cached int together with the same Diamonds flag used by the
		// payment and spending calls.
		m_androidNativeWrappers.Call("onEarningGameCurrency", nAmount.GetUnsafeInt(), nAmount is Diamonds);
		JavaDetachThreadIfNeeded();
		}
	
	public void OnSpendingGameCurrency(GameCurrency nAmount)
		{
		JavaAttachThreadIfNeeded();
		m_androidNativeWrappers.Call("onSpendingGameCurrency", nAmount.GetUnsafeInt(), nAmount is Diamonds);
		JavaDetachThreadIfNeeded();
		}

	public void OnShowToast(string strToast)
		{
		JavaAttachThreadIfNeeded();
		m_androidNativeWrappers.Call("onShowToast", strToast);
		JavaDetachThreadIfNeeded();
		}

	public void ShowLocationSettingsDialog(string strTitle, string strMessage, string strLeftButtonText, string strRightButtonText)
		{
		JavaAttachThreadIfNeeded();
		m_androidNativeWrappers.Call("showLocationSettingsDialog", strTitle, strMessage, strLeftButtonText, strRightButtonText);
		JavaDetachThreadIfNeeded();
		}
		
	// Insight
	public void OnShowInsightCenter()
		{
		JavaAttachThreadIfNeeded();
		// From here on, calls go to the activity object rather than the wrapper.
		m_androidNativeActivity.Call("onShowInsightCenter");
		JavaDetachThreadIfNeeded();
		}
	
	public void OnSetPlayerLevel(int nNewLevel)
		{
		// Sends only on change. Calling with 5 twice in a row sends 5 once, and the cache is
		// updated before the Java call is made.
		if(m_nLastPlayerLevel == nNewLevel)
			{
			return;
			}
		
		m_nLastPlayerLevel = nNewLevel;
		
		JavaAttachThreadIfNeeded();
		m_androidNativeActivity.Call("onSetPlayerLevel", nNewLevel);
		JavaDetachThreadIfNeeded();
		}
	
	public void OnSetSupportID(string strAccountName)
		{
		// Calls Equals on the argument, so a null account name throws before anything is sent.
		if(strAccountName.Equals(m_strLastPlayerID))
			{
			return;
			}
		
		m_strLastPlayerID = strAccountName;
		
		JavaAttachThreadIfNeeded();
		m_androidNativeActivity.Call("onSetSupportID", strAccountName);
		JavaDetachThreadIfNeeded();
		}

	public void OnInsightCenterPushesEnabled(bool bNewEnabledState)
		{
		// A repeat of the last state sent returns early without attaching the thread.
		if(m_bLastPushesEnabled == bNewEnabledState)
			{
			return;
			}
		
		m_bLastPushesEnabled = bNewEnabledState;
		
		JavaAttachThreadIfNeeded();
		m_androidNativeActivity.Call("onInsightCenterPushesEnabled", bNewEnabledState);
		JavaDetachThreadIfNeeded();
		}

	public void OnInsightCenterGlobalNotificationsEnabled(bool bNewEnabledState)
		{
		if(m_bLastGlobalNotificationsEnabled == bNewEnabledState)
			{
			return;		
			}
		
		m_bLastGlobalNotificationsEnabled = bNewEnabledState;
		
		JavaAttachThreadIfNeeded();
		m_androidNativeActivity.Call("onInsightCenterGlobalNotificationsEnabled", bNewEnabledState);
		JavaDetachThreadIfNeeded();
		}

	#endregion
	}
