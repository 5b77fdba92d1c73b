/*
 * Drives in-app purchases on Android through the GoogleIAB plugin, using one shared instance built
 * by GetInstance. The constructor subscribes to plugin events and starts
 * PrepareForPaymentsCoRoutine, which waits for internet, initialises billing, queries the normal
 * product list, consumes any owned purchases and then queries the bonus product list. The event
 * handlers clear the waiting flags that this coroutine polls every few seconds. PurchaseProduct
 * stores the payload in shared state, and the purchase success event then starts server validation
 * and ValidatePurchaseCoroutine, which decodes that payload, reports the transaction and restarts
 * preparation. IsReadyForPurchase allows buying only when every readiness flag set along this path
 * is true.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class AndroidInAppPurchases : InAppPurchases {

	private bool m_bBillingIsSupported;
	/// <summary>
	/// Record whether the normal and the bonus inventory query succeeded; the preparation coroutine
	/// resets each one to false while it retries that query.
	/// </summary>
	private bool m_bCanConnectToGoogle1;
	private bool m_bCanConnectToGoogle2;
	/// <summary>
	/// False while owned purchases remain unconsumed, and IsReadyForPurchase blocks buying until
	/// the preparation coroutine or a consume success sets it.
	/// </summary>
	private bool m_bAllItemsConsumed;

	private bool m_bPreparingForPayments;
	/// <summary>
	/// Each waiting flag is set before a plugin call and cleared by that call's success or failure
	/// handler, so the coroutine's poll loop ends whichever way the call goes.
	/// </summary>
	private bool m_bWaitingForBillingSupportedEvent;
	private bool m_bWaitingForQueryNormalItemsEvent;
	private bool m_bWaitingForQueryBonusItemsEvent;
	private bool m_bWaitingForProductConsumption;

	/// <summary>
	/// Filled by every successful inventory query and emptied only when a consume succeeds.
	/// </summary>
	private readonly List<GooglePurchase> m_currentPurchasesList = new List<GooglePurchase>();

	/// <summary>
	/// Purchase data and signature from the awaiting-verification event; they are later sent for
	/// server validation and in the real transaction report.
	/// </summary>
	private string m_strPurchaseData = string.Empty;
	private string m_strPurchaseSignature = string.Empty;

	private string m_strProductID = string.Empty;
	private string m_strOrderID = string.Empty;

	private static readonly ILogger Logger = Loggers.Null;

	private static AndroidInAppPurchases ms_instance = null;

	private AndroidInAppPurchases( Game game )
		: base( game )
	{

        GoogleIABManager.billingSupportedEvent += onBillingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += onBillingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent += onQueryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += onQueryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += onAwaitingVerificationEvent;
        GoogleIABManager.consumePurchaseSucceededEvent += onConsumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent += onConsumePurchaseFailedEvent;
        GoogleIABManager.purchaseSucceededEvent += onPurchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += onPurchaseFailedEvent;

        // Starts the readiness checks without forcing a consumption recheck; m_bAllItemsConsumed
        // starts false in any case.
        PrepareForPayments( false );

	}

	/// <summary>
	/// Creates the instance on the first call; later calls only swap the game reference, so plugin
	/// events are subscribed and preparation is started once, by the constructor.
	/// </summary>
	public static AndroidInAppPurchases GetInstance( Game game ){

		if( ms_instance == null ){

			ms_instance = new AndroidInAppPurchases( game );

		}else{

			ms_instance.m_game = game;

		}
	
		return ms_instance;

	}

	/// <summary>
	/// True after both inventory queries have succeeded, since those responses fill
	/// m_itemPricesDict.
	/// </summary>
	public override bool HaveAllPrices(){

		return m_bCanConnectToGoogle1 && m_bCanConnectToGoogle2;

	}

	 #region Get Notifications

	// Called when purchase is complete and transaction id is returned
	void onAwaitingVerificationEvent ( string strPurchaseData, string strSignature ){

		Logger.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + strPurchaseData + ", signature: " + strSignature );

		// Stored for onPurchaseSucceededEvent, which reads these fields when it starts validation.
		m_strPurchaseData = strPurchaseData;
		m_strPurchaseSignature = strSignature;

	}

	#endregion Google Consumeable Purchase related stuffs

	#region Purchase boilerplat - Relies on Wrappers and Game singletons to always exists

	/// <summary>
	/// Runs after onPurchaseSucceededEvent starts server validation, then polls once per frame
	/// until the check finishes and either rejects the purchase or credits and reports it.
	/// </summary>
	protected IEnumerator ValidatePurchaseCoroutine(){

		// Wait for verification request to return something
		do{
			// The do-while yields at least one frame before the first progress check.
			yield return null; 
		}while( m_game.MainServerCommunications.IsPurchaseValidationInProgress() );
		
		MainServerCommunications.EPurchaseValidationResult eResults = m_game.MainServerCommunications.GetLastPurchaseValidationResult();
		
		if( eResults == MainServerCommunications.EPurchaseValidationResult.Error ){
			
			Logger.LogError( "Purchase validation error: " + m_game.MainServerCommunications.GetLastPurchaseValidationError() );
			
		}
		
		// Any result other than Valid, Error included, takes the rejection path: the pending
		// payload is cleared and preparation restarts without forcing a consumption recheck.
		if( eResults != MainServerCommunications.EPurchaseValidationResult.Valid ){
			
			Logger.LogError( "Purchase was not confirmed to be valid." );
			Wrappers.OnShowToast( m_game.SharedState.Texts.GetText( "ErrorPurchase" ) );
			
			// Очищаем и переходим к ожиданию следующих оплат
			PrepareForPayments( false );
			
			m_game.SharedState.PendingPurchaseItem = string.Empty;
			m_game.WriteSharedState();
			
			yield break;
			
		}
		
		Logger.Log( "Purchase is confirmed to be valid." );
		
		// The pending payload is stored as hex and decodes to five fields joined by ]![, in order:
		// maps completed, revenue, total item count, bonus item count and currency code; for
		// example 3]![1.99]![500]![100]![Diamonds gives 3 maps, revenue 1.99, 500 items of which
		// 100 are bonus, and diamonds.
		string strPayload = Global.Helper.ConvertHexToString( m_game.SharedState.PendingPurchaseItem );
		// Cleared before parsing so a later purchase event cannot reuse this payload.
		m_game.SharedState.PendingPurchaseItem = string.Empty;
		
		string[] strValues = strPayload.Split( new [] { "]![" }, StringSplitOptions.None );
		
		int nMapsCompleted = int.Parse( strValues[ 0 ] );
		FixedPoint fRevenue = FixedPoint.Parse( strValues[ 1 ] );
		int nItemsCountTotal = int.Parse( strValues[ 2 ] );
		int nItemsCountBonus = int.Parse( strValues[ 3 ] );
		string strCurrency = strValues[ 4 ];
		
		// Only the first character of the currency code is passed on, and the same character
		// chooses diamonds or gold below.
		m_game.AddPendingCurrencyNotification( strCurrency[ 0 ], nItemsCountTotal );
		m_game.WriteSharedState();
		
		OnPurchaseDone();
		
		// Any currency code that does not start with 'D' is treated as gold.
		bool bDiamonds = strCurrency[0] == 'D';
		GameCurrency nAmount;

		if (bDiamonds) {
			nAmount = new Diamonds (
				nItemsCountTotal * 2,
				nItemsCountTotal * -1,
				"-1",
				Global.Consts.SafeInts.Diamonds.PosInfinity
			);
		} else {
			nAmount = new Gold(
				nItemsCountTotal * 2,
				nItemsCountTotal * -1,
				"-1",
				Global.Consts.SafeInts.Gold.PosInfinity
			);
		}
		m_game.MainServerCommunications.SendIngameTransactionMessage( "PurchasePanel", "Purchase", "Currency", strCurrency, nAmount );
		
		// Uses the order and product IDs saved by onPurchaseSucceededEvent and the data and
		// signature saved by onAwaitingVerificationEvent.
		m_game.MainServerCommunications.SendRealTransactionMessage( nMapsCompleted, fRevenue, nItemsCountTotal, nItemsCountBonus, strCurrency, m_strOrderID, m_strPurchaseData, m_strPurchaseSignature );
		
		Game.Wrappers.OnRealPayment( m_strProductID, m_strOrderID, fRevenue, nAmount );
		
		// Unless preparation is already running, passing true sets m_bAllItemsConsumed to false,
		// so IsReadyForPurchase blocks further buying until the preparation coroutine has consumed
		// this product.
		PrepareForPayments( true );

	}
	protected override bool IsReadyForPurchase(){

        // Refreshes m_bInternetIsAvailable before the flags are combined.
        QuickCheckForInternet();

		return m_bInternetIsAvailable && m_bBillingIsSupported && m_bCanConnectToGoogle1 && m_bCanConnectToGoogle2 && m_bAllItemsConsumed;

	}

	#endregion Purchase boilerplat

	#region InAppPurchases Overrides

	/// <summary>
	/// Queried first by the preparation coroutine; its success sets m_bCanConnectToGoogle1.
	/// </summary>
	private string[] GetAllGoogleNormalProductIDs(){

		return new string[]{
			"com.talritec.battletowers.gold01x2",
			"com.talritec.battletowers.gold02x2",
			"com.talritec.battletowers.gold03x2",
			"com.talritec.battletowers.gold04x2",
			"com.talritec.battletowers.gold05x2",
			"com.talritec.battletowers.gold06x2",
			"com.talritec.battletowers.diamonds01x2",
			"com.talritec.battletowers.diamonds02x2",
			"com.talritec.battletowers.diamonds03x2",
			"com.talritec.battletowers.diamonds04x2",
			"com.talritec.battletowers.diamonds05x2",
			"com.talritec.battletowers.diamonds06x2",
		};

	}

	/// <summary>
	/// Queried after the consumption step; its success sets m_bCanConnectToGoogle2.
	/// </summary>
	protected string[] GetAllGoogleBonusProductIDs(){
		
		return new string[]{
			"com.talritec.battletowers.gold01x6",
			"com.talritec.battletowers.gold02x6",
			"com.talritec.battletowers.gold03x6",
			"com.talritec.battletowers.gold04x6",
			"com.talritec.battletowers.gold05x6",
			"com.talritec.battletowers.gold06x6",
			"com.talritec.battletowers.diamonds01x6",
			"com.talritec.battletowers.diamonds02x6",
			"com.talritec.battletowers.diamonds03x6",
			"com.talritec.battletowers.diamonds04x6",
			"com.talritec.battletowers.diamonds05x6",
			"com.talritec.battletowers.diamonds06x6",
			"com.talritec.battletowers.100lp099.android",
		};

	}

	/// <summary>
	/// Returns the 12 normal IDs followed by the 13 bonus IDs, 25 in total.
	/// </summary>
	protected override string[] GetAllProductIDs(){

		string[] strAllGoogleDiamondProductIDs = GetAllGoogleNormalProductIDs();
		string[] strAllGoogleGoldProductIDs = GetAllGoogleBonusProductIDs();

		List<string> productList = new List<string>();
		productList.AddRange( strAllGoogleDiamondProductIDs );
		productList.AddRange( strAllGoogleGoldProductIDs );
		
		return productList.ToArray();

	}

	protected override void PurchaseProduct( string strProductID, string strPayload ){

		// The payload is saved and written to shared state before the store call, so
		// onPurchaseSucceededEvent can tell a purchase started here (non-empty payload) from one
		// with no pending record.
		m_game.SharedState.PendingPurchaseItem = strPayload;
		m_game.WriteSharedState();
		
		GoogleIAB.purchaseProduct( strProductID, strPayload );

	}

	#endregion InAppPurchases Overrides

	#region Connectiong & Consume Reset

	/// <summary>
	/// Does nothing while a preparation run is active, so repeated calls from event handlers never
	/// start parallel coroutines; the consumption reset is skipped along with the start.
	/// </summary>
	private void PrepareForPayments( bool bForceCheckItemConsumption ){

		if( !m_bPreparingForPayments ){

			if( bForceCheckItemConsumption ){

				m_bAllItemsConsumed = false;

			}

			m_game.SharedState.StartCoroutine( PrepareForPaymentsCoRoutine() );

		}

	}

	/// <summary>
	/// Runs its stages in order, each retrying until it succeeds: wait for internet, initialise
	/// billing, query normal items and consume owned purchases, then query bonus items; the last
	/// two stages repeat together while m_bAllItemsConsumed is false.
	/// </summary>
	private IEnumerator PrepareForPaymentsCoRoutine(){

		// Unity runs a coroutine synchronously inside StartCoroutine up to its first yield, so the
		// guard in PrepareForPayments sees this flag at once.
		m_bPreparingForPayments = true;

		Logger.Log( "InAppPurchases. Started checking..." );

		do{

            QuickCheckForInternet();
			if( !m_bInternetIsAvailable ){

				yield return new WaitForSeconds( 5.0f );

				Logger.Log( "InAppPurchases. No internet..." );

			}

		}while( !m_bInternetIsAvailable );

		while( !m_bBillingIsSupported ){

			// m_strLastErrorMsg is set at the start of each stage to the text for the step that is
			// still pending.
			m_strLastErrorMsg = m_game.SharedState.Texts.GetText( "ErrorBillingIssue" );

			m_bWaitingForBillingSupportedEvent = true;
			string key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
			Logger.Log("Call GoogleIAB.init()");
			GoogleIAB.init(key);
			// Either billing handler clears the waiting flag, but only the supported handler sets
			// m_bBillingIsSupported, so a not-supported reply leads to a 10 second wait and
			// another init.
			while( m_bWaitingForBillingSupportedEvent ){

				yield return new WaitForSeconds( 2.0f );

				Logger.Log( "m_bWaitingForBillingSupportedEvent" );

			}

			if( !m_bBillingIsSupported ){

				// Будем пытаться снова, пока таки не ответит
				yield return new WaitForSeconds( 10.0f );

				Logger.Log( "InAppPurchases. Billing is not supported..." );

			}

		}

		m_strLastErrorMsg = m_game.SharedState.Texts.GetText( "ErrorGoogleConnection" );

		do{

			// Reset so that HaveAllPrices and IsReadyForPurchase read false while the normal query
			// is retried.
			m_bCanConnectToGoogle1 = false;
			do{

				m_bWaitingForQueryNormalItemsEvent = true;

				Logger.Log ("GoogleIAB.queryNormalInventory");
				string[] allGoogleProductIds = GetAllGoogleNormalProductIDs();
				GoogleIAB.queryInventory(allGoogleProductIds);

				while ( m_bWaitingForQueryNormalItemsEvent ){

					yield return new WaitForSeconds (2.0f);

					Logger.Log ("m_bWaitingForQueryNormalItemsEvent");

				}

				if( !m_bCanConnectToGoogle1 ){

					yield return new WaitForSeconds( 3.0f );

					Logger.Log ("InAppPurchases. Can't query normal items...");

				}
				
			}while( !m_bCanConnectToGoogle1 );

			// The list holds purchases returned by the inventory queries, and an empty list means
			// nothing needs consuming.
			m_bAllItemsConsumed = m_currentPurchasesList.Count == 0;
			if( !m_bAllItemsConsumed ){

				m_bWaitingForProductConsumption = true;

				// Сбрасываем купленные, но не потребленные продукты
				if( m_currentPurchasesList.Count == 1 ){
				
					Logger.Log ("Call GoogleIAB.consumeProduct('"+m_currentPurchasesList[0].productId+"')");
					GoogleIAB.consumeProduct( m_currentPurchasesList[0].productId );

				}else{

					string[] strAllPurchasedProducts = new string[ m_currentPurchasesList.Count ];
					for( int nPurchase = 0; nPurchase < m_currentPurchasesList.Count; ++nPurchase ){
					
						strAllPurchasedProducts[ nPurchase ] = m_currentPurchasesList[ nPurchase ].productId;
					
					}

					Logger.Log ("Call GoogleIAB.consumeProducts(" + strAllPurchasedProducts + ")");
					GoogleIAB.consumeProducts( strAllPurchasedProducts );

				}


				// A failed consume clears the waiting flag but leaves m_bAllItemsConsumed false,
				// so the outer loop runs the queries and the consumption again.
				while ( m_bWaitingForProductConsumption ){

					yield return new WaitForSeconds (2.0f);

					Logger.Log ("m_bWaitingForProductConsumption");

				}

			}

			// 2nd part reset
			m_bCanConnectToGoogle2 = false;
			// Retried every 3 seconds until onQueryInventorySucceededEvent answers while the
			// normal waiting flag is clear.
			do{

				m_bWaitingForQueryBonusItemsEvent = true;

				Logger.Log ("GoogleIAB.queryBonusInventory");
				string[] allGoogleProductIds = GetAllGoogleBonusProductIDs();
				GoogleIAB.queryInventory(allGoogleProductIds);
				
				while ( m_bWaitingForQueryBonusItemsEvent ){

					yield return new WaitForSeconds (2.0f);

					Logger.Log ("m_bWaitingForQueryBonusItemsEvent");

				}

				if( !m_bCanConnectToGoogle2 ){

					yield return new WaitForSeconds( 3.0f );

					Logger.Log ("InAppPurchases. Can't query bonus items...");

				}
				
			}while( !m_bCanConnectToGoogle2 );

		}while( !m_bAllItemsConsumed );

		// Cleared only after every stage has succeeded; until then PrepareForPayments ignores new
		// requests.
		m_bPreparingForPayments = false;

		yield return null;

	}

	#endregion Connectiong & Consume Reset

	#region GoogleIAB Event Handlers 

	void onBillingSupportedEvent(){

		Logger.Log ("onBillingSupportedEvent");

		m_bBillingIsSupported = true;
		
		m_bWaitingForBillingSupportedEvent = false;

	}

	void onBillingNotSupportedEvent( string strError ){

		Logger.LogError( "onBillingNotSupportedEvent: " + strError );

		m_bWaitingForBillingSupportedEvent = false;

	}

	/// <summary>
	/// The value of m_bWaitingForQueryNormalItemsEvent decides which query this answers: the
	/// coroutine runs the normal and bonus queries one at a time, so the normal flag is true only
	/// while the normal query is outstanding.
	/// </summary>
	protected void onQueryInventorySucceededEvent( List<GooglePurchase> purchasesList, List<GoogleSkuInfo> productInfoList ){

		if( m_bWaitingForQueryNormalItemsEvent ){

			Logger.Log( !m_bWaitingForQueryNormalItemsEvent ? "onQueryInventorySucceededEvent (bonus items)" : "onQueryInventorySucceededEvent (normal items)" );

		}

		// Prices are added or overwritten per product ID, so both queries feed the same
		// dictionary.
		foreach( GoogleSkuInfo ProductInfo in productInfoList ){

			if( m_itemPricesDict.ContainsKey( ProductInfo.productId ) ){

				m_itemPricesDict[ ProductInfo.productId ] = ProductInfo.price;

			}else{

				m_itemPricesDict.Add( ProductInfo.productId, ProductInfo.price );

			}
			Logger.Log( "onQueryInventorySucceededEvent ProductInfo: '" + ProductInfo.productId + "', price: '" + ProductInfo.price + "'" );

		}
		
		// Purchases are appended, not replaced; only a consume success empties the list.
		foreach( GooglePurchase purchase in purchasesList ){

			m_currentPurchasesList.Add( purchase );

		}

		if( m_bWaitingForQueryNormalItemsEvent ){

			m_bWaitingForQueryNormalItemsEvent = false;

			m_bCanConnectToGoogle1 = true;

		}else{

			m_bWaitingForQueryBonusItemsEvent = false;
			
			m_bCanConnectToGoogle2 = true;

		}

	}

	/// <summary>
	/// Clears both waiting flags without setting either connect flag, so whichever query was
	/// pending is retried after 3 seconds.
	/// </summary>
	void onQueryInventoryFailedEvent( string strError ){

		Logger.LogError( "onQueryInventoryFailedEvent: " + strError );

		m_bWaitingForQueryNormalItemsEvent = false;
		m_bWaitingForQueryBonusItemsEvent = false;

	}

	/// <summary>
	/// One success event clears the whole list and marks all items consumed, even when
	/// consumeProducts was called for several products.
	/// </summary>
	void onConsumePurchaseSucceededEvent( GooglePurchase purchase ){

		Logger.Log( "onConsumePurchaseSucceededEvent: " + purchase );

		m_currentPurchasesList.Clear();
		m_bAllItemsConsumed = true;
		m_bWaitingForProductConsumption = false;

	}

	void onConsumePurchaseFailedEvent( string strError ){

		Logger.LogError( "onConsumePurchaseFailedEvent: " + strError );

		m_bWaitingForProductConsumption = false;

	}

	/// <summary>
	/// Relies on onAwaitingVerificationEvent having stored the purchase data and signature, and on
	/// PurchaseProduct having stored a payload.
	/// </summary>
	void onPurchaseSucceededEvent( GooglePurchase purchase ){

		Logger.Log( "onPurchaseSucceededEvent: " + purchase );

		// With no pending payload the purchase cannot be credited, so it is reported as failed and
		// preparation restarts without validation.
		if( m_game.SharedState.PendingPurchaseItem == string.Empty ){

			RaisePurchaseFailed();

			Wrappers.OnShowToast( m_game.SharedState.Texts.GetText( "ErrorPurchase" ) );
			PrepareForPayments( false );

			return;

		}

		m_strOrderID = purchase.orderId;
		m_strProductID = purchase.productId;

		// Инициализируем проверку покупки
		m_game.MainServerCommunications.StartNewPurchaseValidationForAndroid( m_strPurchaseData, m_strPurchaseSignature );

		// Запускаем процесс ожидания проверки и дальнейшие действия
		m_game.SharedState.StartCoroutine( ValidatePurchaseCoroutine() );

	}

	void onPurchaseFailedEvent( string strError, int nMessage ){

		Logger.LogWarning( "onPurchaseFailedEvent: " + strError );

		RaisePurchaseFailed();

		Wrappers.OnShowToast( m_game.SharedState.Texts.GetText( "ErrorPurchase" ) );
		PrepareForPayments( false );

	}

	#endregion GoogleIAB Event Handlers

}
