#if (UNITY_IPHONE)

using System;
using System.Collections;
using System.Collections.Generic;
using GameServerAPIV3;


public class iOSInAppPurchases : InAppPurchases
{
    protected bool m_bPricesReady;
    
    protected string m_strProductID;
    protected string m_strTransactionID;
    protected string m_strTransactionReceipt;


   private static readonly ILogger Logger = Loggers.Debug;

    protected static iOSInAppPurchases ms_instance = null;
    //==========================================================================================================================
    private iOSInAppPurchases( Game game ) : base( game )
    {
        PrepareForPayments();
    }
    //==========================================================================================================================
    public static iOSInAppPurchases GetInstance( Game game )
    {
        if ( ms_instance == null )
        {
            ms_instance = new iOSInAppPurchases( game );
        }
        else
        {
            ms_instance.m_game = game;
        }
        return ms_instance;
    }
    //==========================================================================================================================
    protected void PrepareForPayments()
    {
        m_game.SharedState.StartCoroutine( PrepareForPaymentsCoRoutine() );
    }
    //==========================================================================================================================
#region event handlers.
    
    protected void purchaseFailedEvent( string log )
    {
        Logger.Log( "Purchase failed: " + log );
        m_game.SharedState.PendingPurchaseItem = string.Empty;
        m_game.WriteSharedState();
    }
    //==========================================================================================================================
    protected void purchaseCancelledEvent( string log )
    {
        Logger.Log( "Purchase cancelled: " + log );
        m_game.SharedState.PendingPurchaseItem = string.Empty;
        m_game.WriteSharedState();
    }

#endregion
    //==========================================================================================================================
    protected IEnumerator PrepareForPaymentsCoRoutine()
    {
        while ( true )
        {
            QuickCheckForInternet();

            if ( m_bInternetIsAvailable )
            {
                break;
            }

            yield return new UnityEngine.WaitForSeconds(5);
            Logger.Log("InAppPurchases. No internet...");
        }


        m_bPricesReady = false;

        while ( true )
        {
            Logger.Log("StoreKitBinding.requestProductData");

            if ( m_bPricesReady )
            {
                break;
            }

            yield return new UnityEngine.WaitForSeconds(3);
            Logger.Log("InAppPurchases. Can't query normal items...");
        }
    }
    //==========================================================================================================================
    protected override string[] GetAllProductIDs()
    {
        return new string[]
        {
            "com.talritec.battletowersuni.gold2000000",          //0
            "com.talritec.battletowersuni.gold950000",           //1
            "com.talritec.battletowersuni.gold370000",           //2
            "com.talritec.battletowersuni.gold182000",           //3
            "com.talritec.battletowersuni.gold89000",            //4
            "com.talritec.battletowersuni.gold33000",            //5
            "com.talritec.battletowersuni.diamonds2400",         //6
            "com.talritec.battletowersuni.diamonds1160",         //7
            "com.talritec.battletowersuni.diamonds448",          //8
            "com.talritec.battletowersuni.diamonds220",          //9
            "com.talritec.battletowersuni.diamonds108",          //10
            "com.talritec.battletowersuni.diamonds40",           //11
            "com.talritec.battletowersuni.gold6000000",          //12
            "com.talritec.battletowersuni.gold2850000",          //13
            "com.talritec.battletowersuni.gold1110000",          //14
            "com.talritec.battletowersuni.gold546000",           //15
            "com.talritec.battletowersuni.gold267000",           //16
            "com.talritec.battletowersuni.gold99000",            //17
            "com.talritec.battletowersuni.diamonds7200",         //18
            "com.talritec.battletowersuni.diamonds3480",         //19
            "com.talritec.battletowersuni.diamonds1344",         //20
            "com.talritec.battletowersuni.diamonds660",          //21
            "com.talritec.battletowersuni.diamonds324",          //22
            "com.talritec.battletowersuni.diamonds120",          //23
            "com.talritec.battletowers.100lp099",                //24
        };
    }
    //==========================================================================================================================
    protected IEnumerator ValidatePurchaseCoroutine()
    {
        while ( true )
        {
            yield return null;
            if ( !m_game.MainServerCommunications.IsPurchaseValidationInProgress() )
            {
                break;
            }
        }

        MainServerCommunications.EPurchaseValidationResult eResults = m_game.MainServerCommunications.GetLastPurchaseValidationResult();
        if ( eResults == MainServerCommunications.EPurchaseValidationResult.Error )
        {
            Logger.LogError( "Purchase validation error: " + m_game.MainServerCommunications.GetLastPurchaseValidationError() );
        }

        if ( eResults != MainServerCommunications.EPurchaseValidationResult.Valid )
        {
            Logger.LogError( "Purchase was not confirmed to be valid." );
            Wrappers.OnShowToast( m_game.SharedState.Texts.GetText( "ErrorPurchase" ) );
            m_game.SharedState.PendingPurchaseItem = string.Empty;
            m_game.WriteSharedState();
            yield break;
        }
        
        Logger.Log("Purchase is confirmed to be valid.");
        string strPayload = Global.Helper.ConvertHexToString( m_game.SharedState.PendingPurchaseItem );
        m_game.SharedState.PendingPurchaseItem = string.Empty;
        string[] strValues = strPayload.Split( new string[]{"]!["}, StringSplitOptions.None );
        int nMapsCompleted = int.Parse( strValues[0] );
        FixedPoint fRevenue = FixedPoint.Parse( strValues[1] );
        int nItemsCountTotal = int.Parse( strValues[2] );
        int nItemsCountBonus = int.Parse( strValues[3] );
        string strCurrency = strValues[4];

        m_game.AddPendingCurrencyNotification( strCurrency[0], nItemsCountTotal );
        m_game.WriteSharedState();


        OnPurchaseDone();

        bool bDiamonds = strCurrency[0] == 'D';
        GameCurrency nAmount;
        if (bDiamonds)
        {
            nAmount = new Diamonds(nItemsCountTotal * 2, nItemsCountTotal * -1, "-1", Global.Consts.SafeInts.Diamonds.PosInfinity);
        }
        else
        {
            nAmount = new Gold(nItemsCountTotal * 2, nItemsCountTotal * -1, "-1", Global.Consts.SafeInts.Gold.PosInfinity);
        }

        m_game.MainServerCommunications.SendIngameTransactionMessage("PurchasePanel", "Purchase", "Currency", strCurrency, nAmount);
        m_game.MainServerCommunications.SendRealTransactionMessage(nMapsCompleted, fRevenue, nItemsCountTotal, nItemsCountBonus, strCurrency, m_strTransactionID, m_strTransactionReceipt, string.Empty);

        // add analytics.
        Wrappers.OnRealPayment(m_strProductID, m_strTransactionID, fRevenue, nAmount);
    }
   
    //==========================================================================================================================
    public override bool HaveAllPrices()
    {
        return m_bPricesReady;
    }
    //==========================================================================================================================
    protected override void PurchaseProduct( string strProductID, string strPayload )
    {
        m_game.SharedState.PendingPurchaseItem = strPayload;
        m_game.WriteSharedState();
    }
    //==========================================================================================================================
    protected override bool IsReadyForPurchase()
    {
        QuickCheckForInternet();
        return m_bInternetIsAvailable && HaveAllPrices() && m_game.SharedState.PendingPurchaseItem == string.Empty;
    }
    //==========================================================================================================================
}


#endif
