/*
 * Implements the general platform wrapper interface for iPhone builds. Only the device ID is read
 * from the platform, through Unity's SystemInfo. Every other notification, analytics, social,
 * tutorial and offer-wall call has an empty body. Every query returns a fixed value: an empty
 * string for texts and zero for the offer count. No state is kept between calls, so members may be
 * called in any order. The ENABLE_YOUTUBE symbol defined here applies only within this file.
 */
#define ENABLE_YOUTUBE


using System.Security.Cryptography;
using GameServerAPIV3;

public class iPhoneGeneralWrappers : IGeneralWrappers
{
    public iPhoneGeneralWrappers()
    {
    }
    public string GetUniqueDeviceID()
    {
        // Passes Unity's device identifier through unchanged; it is the one member whose result
        // depends on the device.
        return UnityEngine.SystemInfo.deviceUniqueIdentifier;
    }
    public void OnGameStart()
    {
    }
    public void OnGameQuit()
    {
    }
    public void OnSessionStart()
    {
    }
    public void OnSessionStop()
    {
    }
    public void OnShowNotification(int nSecondsTillSpellsRecharge, string strNotificationTexts)
    {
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
    }
    public void OnNotificationsDisabled()
    {
    }
    public void OnTutorialPassed()
    {
    }
    public void OnEffectivePlaying()
    {
    }
    public void OnNewMapCompleted(int nMapCompleted)
    {
    }
    public void SendOfferWallOffersRequest(int nMapCompleted)
    {
    }
    public int GetOfferWallOffersCount()
    {
        // Always zero, so any caller that branches on the count treats the offer wall as empty.
        return 0;
    }
    public void OnLogGameEvent(string strEvent)
    {
    }
    public void OnPageView(string strPageName)
    {
    }
    public string GetDefaultLocale()
    {
        // An empty string rather than null, so callers can compare or concatenate the result
        // without a null check.
        return string.Empty;
    }
    public string GetGoogleAccountName()
    {
        return string.Empty;
    }
    public string GetCurrencyCode(string strCurrencySymbol)
    {
        // This overload and the index-based one below both answer an empty string whatever
        // argument is given.
        return string.Empty;
    }
    public string GetCurrencyCode(int nIndex)
    {
        return string.Empty;
    }
    public string GetCurrencySymbol(int nIndex)
    {
        return string.Empty;
    }
    public string GetPendingOfferWallReward()
    {
        // An empty string here means no offer-wall reward is ever reported as pending.
        return string.Empty;
    }
    public void OnOfferWallRewardReceived()
    {
    }
    public void OnDebugLog(string strMessage)
    {
    }
    public string GetWifiMacAddress()
    {
        return string.Empty;
    }
    public string GetGaleryPictureFileFullPath(string strGaleryName, string strFileName)
    {
        return string.Empty;
    }
    public void OnForceScanGaleryPicture(string strPictureFileFullPath)
    {
    }
    public void OnFacebookConnected()
    {
    }
    public void OnTwitterConnected()
    {
    }
    public void OnNewMapCompleteTwitterPost()
    {
    }
    public void OnNewMapCompleteFacebookPost()
    {
    }
    public void OnScreenshotPostToFacebook()
    {
    }
    public void OnTutorialProgress(int nStep, int nTotalSteps, bool bDone, bool bSkip)
    {
    }
    /// <summary>
    /// Payment details such as product, order, price and granted amount are accepted but not
    /// recorded anywhere.
    /// </summary>
    public void OnRealPayment(string strProductID, string strOrderID, FixedPoint fDollars, GameCurrency nAmount)
    {
    }
    public void OnEarningGameCurrency(GameCurrency nAmount)
    {
    }
    public void OnSpendingGameCurrency(GameCurrency nAmount)
    {
    }
    public void OnShowToast(string strToast)
    {
    }
    public void ShowLocationSettingsDialog(string strTitle, string strMessage, string strLeftButtonText, string strRightButtonText)
    {
    }
    public void OnShowInsightCenter()
    {
    }
    public void OnSetPlayerLevel(int nNewLevel)
    {
    }
    public void OnSetSupportID(string strAccountName)
    {
    }
    public void OnInsightCenterPushesEnabled(bool bNewEnabledState)
    {
    }
    public void OnInsightCenterGlobalNotificationsEnabled(bool bNewEnabledState)
    {
    }
}
