/*
 * Runs Android in-app billing as a single instance. It subscribes to GoogleIABManager events and
 * drives setup from one coroutine. The coroutine waits until purchasing is enabled, sets up
 * billing, queries inventory for the first product list, consumes any owned purchases, then
 * queries the second list. It repeats those last steps until a consume succeeds or there is
 * nothing to consume. The coroutine and the event handlers talk through flag pairs: the coroutine
 * sets a waiting flag and polls it, and a handler clears it, also setting the matching result flag
 * on success. A successful purchase credits currency from its payload and restarts the sequence.
 */
using System.Collections;
using System.Collections.Generic;
using Selnevo.Core.Client;
using NativeCodeFile;

namespace Selnevo.InApp.Implementation.Android
{
    public sealed partial class InAppProcessor : Implementation.InAppProcessorImpl
    {
        #region Construction

        /// <summary>
        /// Stays true once set, so later runs of the coroutine skip billing setup.
        /// </summary>
        private bool billingSupportedCallbackReceived;
        private bool inventoryQueried;
        private bool inventoryRefreshed;
        private bool pendingPurchasesConsumed;
        private bool initInProgress;
        /// <summary>
        /// Every inventory success callback appends to this list, and only a successful consume
        /// clears it.
        /// </summary>
        private readonly List<GooglePurchase> purchasedProducts;
        private bool waitingForBillingSetup;
        private bool waitingForInventory;
        private bool waitingForInventoryRefresh;
        private bool waitingForConsume;
        /// <summary>
        /// Holds the signature from the awaiting-verification event and is later sent with the
        /// purchase result log data.
        /// </summary>
        private string baseString;

        /// <summary>
        /// The handlers are subscribed before initConnection starts the coroutine, so early
        /// callbacks reach them. The constructor runs once, through Instance.
        /// </summary>
        private InAppProcessor(global::Game aGame) : base(aGame)
        {
            purchasedProducts = new List<GooglePurchase>();
            baseString = string.Empty;

            GoogleIABManager.billingSupportedEvent += onBillingSupportedEvent;
            GoogleIABManager.billingNotSupportedEvent += onBillingNotSupportedEvent;
            GoogleIABManager.queryInventorySucceededEvent += onQueryInventorySucceededEvent;
            GoogleIABManager.queryInventoryFailedEvent += onQueryInventoryFailedEvent;
            GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += updateBaseString;
            GoogleIABManager.consumePurchaseSucceededEvent += onConsumePurchaseSucceededEvent;
            GoogleIABManager.consumePurchaseFailedEvent += onConsumePurchaseFailedEvent;
            GoogleIABManager.purchaseSucceededEvent += onPurchaseSucceededEvent;
            GoogleIABManager.purchaseFailedEvent += onPurchaseFailedEvent;

            initConnection(false);
        }

        private static InAppProcessor mInstance = null;

        /// <summary>
        /// The first call builds the processor and starts setup. Later calls only swap game and
        /// never re-subscribe or restart.
        /// </summary>
        public static InAppProcessor Instance(global::Game aGame)
        {
            if (mInstance == null)
            {
                mInstance = new InAppProcessor(aGame);
            }
            else
            {
                mInstance.game = aGame;
            }

            return mInstance;
        }

        #endregion Construction

        #region Edition specific methods

        private static readonly InApp.Log log = Global.Log;

        /// <summary>
        /// Only aBaseSignature is kept; aBaseString is just logged.
        /// </summary>
        private void updateBaseString(string aBaseSignature, string aBaseString)
        {
            log.Debug("updateBaseString: " + aBaseSignature + ", " + aBaseString);
            baseString = aBaseSignature;
        }

        /// <summary>
        /// Holds 12 IDs and feeds the first inventory query.
        /// </summary>
        private string[] googleStringsFullunknown()
        {
            string[] lPurchasesListPart1 = new string[12];
            lPurchasesListPart1[0] = "com.pritevik.heroes.info.two.gold.100pcs";
            lPurchasesListPart1[1] = "com.pritevik.heroes.info.two.gold.450pcs";
            lPurchasesListPart1[2] = "com.pritevik.heroes.info.two.gold.1150pcs";
            lPurchasesListPart1[3] = "com.pritevik.heroes.info.two.gold.2450pcs";
            lPurchasesListPart1[4] = "com.pritevik.heroes.info.two.gold.3850pcs";
            lPurchasesListPart1[5] = "com.pritevik.heroes.info.two.gold.6000pcs";
            lPurchasesListPart1[6] = "com.pritevik.heroes.info.two.gold.12000pcs";
            lPurchasesListPart1[7] = "com.pritevik.heroes.info.two.itempack.defensepotion";
            lPurchasesListPart1[8] = "com.pritevik.heroes.info.two.itempack.inferno";
            lPurchasesListPart1[9] = "com.pritevik.heroes.info.two.itempack.galaxystriker";
            lPurchasesListPart1[10] = "com.pritevik.heroes.info.two.itempack.freeze";
            lPurchasesListPart1[11] = "com.pritevik.heroes.info.two.itempack.thunderstorm";
            return lPurchasesListPart1;
        }

        /// <summary>
        /// Holds 13 IDs and feeds the refresh query; its five item-pack IDs also appear in the
        /// first list.
        /// </summary>
        protected string[] googleStringsEngland()
        {
            string[] lPurchasesListPart2 = new string[13];
            lPurchasesListPart2[0] = "com.pritevik.heroes.info.two.gold100pcs";
            lPurchasesListPart2[1] = "com.pritevik.heroes.info.two.gold450pcs";
            lPurchasesListPart2[2] = "com.pritevik.heroes.info.two.gold1150pcs";
            lPurchasesListPart2[3] = "com.pritevik.heroes.info.two.gold2450pcs";
            lPurchasesListPart2[4] = "com.pritevik.heroes.info.two.gold3850pcs";
            lPurchasesListPart2[5] = "com.pritevik.heroes.info.two.gold6000pcs";
            lPurchasesListPart2[6] = "com.pritevik.heroes.info.two.gold12000pcs";
            lPurchasesListPart2[7] = "com.pritevik.heroes.info.two.gold.48000pcs";
            lPurchasesListPart2[8] = "com.pritevik.heroes.info.two.itempack.defensepotion";
            lPurchasesListPart2[9] = "com.pritevik.heroes.info.two.itempack.inferno";
            lPurchasesListPart2[10] = "com.pritevik.heroes.info.two.itempack.galaxystriker";
            lPurchasesListPart2[11] = "com.pritevik.heroes.info.two.itempack.freeze";
            lPurchasesListPart2[12] = "com.pritevik.heroes.info.two.itempack.thunderstorm";
            return lPurchasesListPart2;
        }

        /// <summary>
        /// Concatenates both lists into 25 entries and keeps the five repeated item-pack IDs.
        /// </summary>
        protected override string[] googleStrings()
        {
            string[] part1 = googleStringsFullunknown();
            string[] part2 = googleStringsEngland();

            List<string> lAllProducts = new List<string>();
            lAllProducts.AddRange(part1);
            lAllProducts.AddRange(part2);
            return lAllProducts.ToArray();
        }

        /// <summary>
        /// Starts a purchase flow for aSku. onPurchaseSucceededEvent parses the resulting
        /// purchase's developerPayload as hex-encoded, underscore-separated fields.
        /// </summary>
        protected override void OnConsume(string aSku, string aDeveloperPayload)
        {
            GoogleIAB.purchaseProduct (aSku, aDeveloperPayload);
        }

        /// <summary>
        /// A call made while a run is active is ignored completely, including the reset of
        /// pendingPurchasesConsumed.
        /// </summary>
        private void initConnection(bool aResetConsumed)
        {
            if (initInProgress)
            {
                return;
            }

            if (aResetConsumed)
            {
                pendingPurchasesConsumed = false;
            }

            // Unity runs the coroutine up to its first yield inside StartCoroutine, so
            // initInProgress is already true when this returns.
            game.SharedState.StartCoroutine(initConnectionAsync());
        }

        #endregion Edition specific methods

        private IEnumerator initConnectionAsync()
        {
            initInProgress = true;
            log.Debug("InApp func: Started & waiting...");

            // checkPurchasingEnabled is re-run on each pass, and the wait between passes comes
            // from the constant table.
            while (true)
            {
                checkPurchasingEnabled();
                if (purchasingEnabled)
                {
                    break;
                }
                yield return new UnityEngine.WaitForSeconds(EncryptedConstants.GetSingle(71710));
                log.Debug("InApp func: waiting for purchasing");
                if (purchasingEnabled)
                {
                    break;
                }
            }

            // Both billing handlers clear waitingForBillingSetup, but only the supported one ends
            // this loop, so a not-supported result retries after a delay.
            while (!billingSupportedCallbackReceived)
            {
                infoText = game.SharedState.Texts.Get("InAppConnecting");
                waitingForBillingSetup = true;
                string lKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
                log.Debug("StartSetup");
                GoogleIAB.init(lKey);

                while (waitingForBillingSetup)
                {
                    yield return new UnityEngine.WaitForSeconds(EncryptedConstants.GetSingle(71722));
                    log.Debug("Waiting for billing setup");
                }

                if (!billingSupportedCallbackReceived)
                {
                    yield return new UnityEngine.WaitForSeconds(EncryptedConstants.GetSingle(71730));
                    log.Debug("Billing setup failed, retrying");
                }
            }

            infoText = game.SharedState.Texts.Get("InAppConnected");

            // Repeats query, consume and refresh until pendingPurchasesConsumed becomes true.
            do
            {
                inventoryQueried = false;

                // The success handler sets inventoryQueried only while waitingForInventory is set.
                // The failure handler only clears the waiting flags, which makes this loop retry.
                while (!inventoryQueried)
                {
                    waitingForInventory = true;
                    log.Debug("Check inventory");
                    string[] googlePurchasesList = googleStringsFullunknown();
                    GoogleIAB.queryInventory(googlePurchasesList);

                    while (waitingForInventory)
                    {
                        yield return new UnityEngine.WaitForSeconds(EncryptedConstants.GetSingle(71746));
                        log.Debug("Waiting for inventory");
                    }

                    if (!inventoryQueried)
                    {
                        yield return new UnityEngine.WaitForSeconds(EncryptedConstants.GetSingle(71754));
                        log.Debug("Inventory query failed, retrying");
                    }
                }

                // An empty list means nothing to consume, so the do-while ends after the refresh
                // below.
                pendingPurchasesConsumed = purchasedProducts.Count == 0;

                if (!pendingPurchasesConsumed)
                {
                    waitingForConsume = true;

                    // With two owned purchases, for example, both product IDs go to
                    // consumeProducts in one call.
                    if (purchasedProducts.Count == 1)
                    {
                        log.Debug("Consume one: " + purchasedProducts[0].productId);
                        GoogleIAB.consumeProduct(purchasedProducts[0].productId);
                    }
                    else
                    {
                        string[] lProducts = new string[purchasedProducts.Count];

                        for (int i = 0; i < purchasedProducts.Count; i++)
                        {
                            lProducts[i] = purchasedProducts[i].productId;
                        }

                        log.Debug("Consume many: " + string.Join(", ", lProducts));
                        GoogleIAB.consumeProducts(lProducts);
                    }

                    // A failed consume leaves pendingPurchasesConsumed false and purchasedProducts
                    // unchanged. The outer loop then queries again and appends to what is left.
                    while (waitingForConsume)
                    {
                        yield return new UnityEngine.WaitForSeconds(EncryptedConstants.GetSingle(71794));
                        log.Debug("Waiting for consume");
                    }
                }

                // waitingForInventory is false during this query, so the success handler sets the
                // refresh flags instead. Purchases found here are added to purchasedProducts too.
                inventoryRefreshed = false;

                while (!inventoryRefreshed)
                {
                    waitingForInventoryRefresh = true;
                    log.Debug("Refresh inventory");
                    string[] googlePurchasedListPart2 = googleStringsEngland();
                    GoogleIAB.queryInventory(googlePurchasedListPart2);

                    while (waitingForInventoryRefresh)
                    {
                        yield return new UnityEngine.WaitForSeconds(EncryptedConstants.GetSingle(71810));
                        log.Debug("Waiting for inventory refresh");
                    }

                    if (!inventoryRefreshed)
                    {
                        yield return new UnityEngine.WaitForSeconds(EncryptedConstants.GetSingle(71818));
                        log.Debug("Inventory refresh failed, retrying");
                    }
                }
            }
            while (!pendingPurchasesConsumed);

            // Allows later initConnection calls to start a new run.
            initInProgress = false;
            yield return null;
        }

        #region Google edition methods

        private void onBillingSupportedEvent()
        {
            log.Debug("onBillingSupportedEvent");
            billingSupportedCallbackReceived = true;
            waitingForBillingSetup = false;
        }

        private void onBillingNotSupportedEvent(string error)
        {
            log.Error("onBillingNotSupportedEvent " + error);
            waitingForBillingSetup = false;
        }

        /// <summary>
        /// Decides which query this answers from waitingForInventory alone, so a callback while
        /// neither query waits sets the refresh flags.
        /// </summary>
        protected void onQueryInventorySucceededEvent(List<GooglePurchase> aPurchases, List<GoogleSkuInfo> aSkuInfos)
        {
            if (waitingForInventory)
            {
                log.Debug(waitingForInventory ? "waitingForInventory == true" : "waitingForInventory == false");
            }

            foreach (GoogleSkuInfo lGoogleSkuInfo in aSkuInfos)
            {
                // Prices are upserted, so a repeated productId keeps the last price seen.
                if (productPriceDictionary.ContainsKey(lGoogleSkuInfo.productId))
                {
                    productPriceDictionary[lGoogleSkuInfo.productId] = lGoogleSkuInfo.price;
                }
                else
                {
                    productPriceDictionary.Add(lGoogleSkuInfo.productId, lGoogleSkuInfo.price);
                }
                log.Debug("Purchased product: " + lGoogleSkuInfo.productId + " price=" + lGoogleSkuInfo.price);
            }

            foreach (GooglePurchase lGooglePurchase in aPurchases)
            {
                purchasedProducts.Add(lGooglePurchase);
            }

            if (waitingForInventory)
            {
                waitingForInventory = false;
                inventoryQueried = true;
            }
            else
            {
                waitingForInventoryRefresh = false;
                inventoryRefreshed = true;
            }
        }

        /// <summary>
        /// Clears both waiting flags without setting a result flag, so whichever query loop is
        /// polling retries.
        /// </summary>
        private void onQueryInventoryFailedEvent(string error)
        {
            log.Error("onQueryInventoryFailedEvent :" + error);
            waitingForInventory = false;
            waitingForInventoryRefresh = false;
        }

        /// <summary>
        /// A single success callback clears the whole list and ends the consume wait, even after a
        /// multi-product consume.
        /// </summary>
        private void onConsumePurchaseSucceededEvent(GooglePurchase aPurchase)
        {
            log.Debug("onConsumePurchaseSucceededEvent:" + aPurchase);
            purchasedProducts.Clear();
            pendingPurchasesConsumed = true;
            waitingForConsume = false;
        }

        private void onConsumePurchaseFailedEvent(string error)
        {
            log.Error("onConsumePurchaseFailedEvent" + error);
            waitingForConsume = false;
        }

        /// <summary>
        /// The decoded payload must have at least five underscore-separated fields, or indexing
        /// throws. Fields 0, 2 and 3 must parse as int, or int.Parse throws FormatException.
        /// </summary>
        private void onPurchaseSucceededEvent(GooglePurchase aPurchase)
        {
            log.Debug("onPurchaseSucceededEvent:" + aPurchase);
            string lHexString = Global.Helper.ConvertHexToString(aPurchase.developerPayload);
            // Fields: 0 receipt type, 1 FixedPoint value, 2 currency amount, 3 extra parameter, 4
            // a string whose first two characters are used below.
            string[] lProductInParts = lHexString.Split(new string[] { "_" }, System.StringSplitOptions.None);

            int lReceiptType = int.Parse(lProductInParts[0]);
            FixedPoint lCont = FixedPoint.Parse(lProductInParts[1]);
            int lBucks = int.Parse(lProductInParts[2]);
            int lExtraParameter = int.Parse(lProductInParts[3]);
            string lPurchaseCurrencyAmount = lProductInParts[4];
            // The first character of field 4 selects the currency, and field 2 is the amount
            // added.
            game.AddCurrency(lPurchaseCurrencyAmount[0], lBucks);
            base.process();

            game.MainServerCommunications.SetPurchaseExtraLogData("PurchasedBucks", "LogReceiptHandle", "LogReceiptState", lPurchaseCurrencyAmount, lBucks, lPurchaseCurrencyAmount);
            game.MainServerCommunications.SetPurchaseResultExtraLogData(lReceiptType, lCont, lBucks, lExtraParameter, lPurchaseCurrencyAmount, aPurchase.orderId, baseString, aPurchase.signature);

            // The char is compared as its numeric code against an int from the constant table.
            bool lDone = lPurchaseCurrencyAmount[1] == EncryptedConstants.GetInt32(232);
            global::Game.Wrappers.ProcessReceiptOlder(aPurchase.productId, aPurchase.orderId, lCont, lBucks, lDone);
            // Restarts with a reset so the new purchase is picked up and consumed. This is ignored
            // if a run is still in progress.
            initConnection(true);
        }

        /// <summary>
        /// Cancels the purchase, shows the error popup and restarts setup with a reset.
        /// </summary>
        private void onPurchaseFailedEvent(string error, int response)
        {
            log.Warning("OnPurchaseFailedEvent" + error);
            cancelPurchase();
            GetMainPopup().ShowDefaultInfo(game.SharedState.Texts.Get("InAppPurchaseError"));
            initConnection(true);
        }

        #endregion Google edition methods
    }
}
