/*
 * Turns transaction and purchase events into server reports, checks store purchases with the
 * server, and handles the profile answer. Each report is a string dictionary from CreateMessage,
 * filled with fields, serialized and queued. Purchase validation runs as a coroutine on the shared
 * state and writes three static fields, which callers poll through the getters. The last members
 * forward under other names to members defined in the class's other part.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace A
{
	/// <summary>
	/// The part of the main-server communication the other versions of the game call: transaction
	/// and purchase reports, purchase validation, the Facebook profile answer, and the names the
	/// obfuscated callers use for the members of the first part.
	/// </summary>
	public sealed partial class ServerCommunication
	{
		/// <summary>
		/// Error means the check could not finish (no connection, a request error or a failed
		/// server response); Invalid means the server answered but did not confirm the purchase.
		/// </summary>
		public enum EPurchaseValidationResult
		{
			Valid,
			Invalid,
			Error
		}

		/// <summary>
		/// Static, so every instance shares one validation state.
		/// </summary>
		protected static bool purchaseValidationInProgress;

		/// <summary>Nothing is valid until the server says so.</summary>
		protected static EPurchaseValidationResult purchaseValidationResult = EPurchaseValidationResult.Invalid;

		protected static string purchaseValidationError = string.Empty;

		/// <summary>
		/// A spending or earning of game currency. The amount is sent with its sign and the
		/// currency's name.
		/// </summary>
		public void SendIngameTransactionMessage(string category, string action, string item, string detail, GameCurrency amount)
		{
			// Every currency that is not Diamonds is reported as "Gold".
			C(category, action, item, detail, amount.GetUnsafeInt(), (amount is Diamonds) ? "Diamonds" : "Gold");
		}

		public void C(string category, string action, string item, object detail, int amount, string currency)
		{
			// Dictionary.Add throws on a duplicate key, so these keys must not already be in the
			// message. A null detail throws on ToString.
			Dictionary<string, string> dictionary = this.CreateMessage("IngameTransaction");
			dictionary.Add("Category", category);
			dictionary.Add("Action", action);
			dictionary.Add("Item", item);
			dictionary.Add("Detail", detail.ToString());
			dictionary.Add("Amount", amount.ToString());
			dictionary.Add("Currency", currency);
			QueueMessage(SerializeMessage(dictionary));
		}

		/// <summary>A real-money purchase; the store's receipt strings are sent hex-encoded.</summary>
		public void SendRealTransactionMessage(int mapsCompleted, FixedPoint revenue, int itemsTotal, int itemsBonus, string currency, string orderId, string purchaseData, string signature)
		{
			Dictionary<string, string> dictionary = this.CreateMessage("RealTransaction");
			dictionary.Add("MapsCompleted", mapsCompleted.ToString());
			dictionary.Add("Revenue", revenue.ToString());
			dictionary.Add("ItemsTotal", itemsTotal.ToString());
			dictionary.Add("ItemsBonus", itemsBonus.ToString());
			dictionary.Add("Currency", currency);
			// The order id, receipt and signature go hex-encoded, like the other receipt strings
			// in this file.
			dictionary.Add("Tid", Global.Helper.ConvertStringToHex(orderId));
			dictionary.Add("Rcp", Global.Helper.ConvertStringToHex(purchaseData));
			dictionary.Add("Signature", Global.Helper.ConvertStringToHex(signature));
			QueueMessage(SerializeMessage(dictionary));
		}

		public void SetPurchaseExtraLogData(string amountLabel, string receiptHandleLabel, string receiptStateLabel, string receiptHandle, int amount, string receiptState)
		{
			Dictionary<string, string> dictionary = this.CreateMessage("PurchaseLog");
			// The keys are the caller's labels, so the three labels must differ or Add throws.
			dictionary.Add(amountLabel, amount.ToString());
			dictionary.Add(receiptHandleLabel, Global.Helper.ConvertStringToHex(receiptHandle));
			dictionary.Add(receiptStateLabel, Global.Helper.ConvertStringToHex(receiptState));
			QueueMessage(SerializeMessage(dictionary));
		}

		public void SetPurchaseResultExtraLogData(int receiptType, FixedPoint cont, int bucks, int extra, string currencyAmount, string orderId, string baseString, string signature)
		{
			Dictionary<string, string> dictionary = this.CreateMessage("PurchaseResultLog");
			dictionary.Add("ReceiptType", receiptType.ToString());
			dictionary.Add("Revenue", cont.ToString());
			dictionary.Add("Amount", bucks.ToString());
			dictionary.Add("Extra", extra.ToString());
			dictionary.Add("Currency", Global.Helper.ConvertStringToHex(currencyAmount));
			dictionary.Add("Tid", Global.Helper.ConvertStringToHex(orderId));
			dictionary.Add("Rcp", Global.Helper.ConvertStringToHex(baseString));
			dictionary.Add("Signature", Global.Helper.ConvertStringToHex(signature));
			QueueMessage(SerializeMessage(dictionary));
		}

		/// <summary>
		/// Asks the server whether a Google Play purchase is genuine. The answer comes later:
		/// IsPurchaseValidationInProgress turns false, then GetLastPurchaseValidationResult holds it.
		/// </summary>
		public void StartNewPurchaseValidationForAndroid(string purchaseData, string signature)
		{
			// The flag and fields are reset before the coroutine starts. A poll right after this
			// call then sees a run in progress, not the last run's result.
			purchaseValidationInProgress = true;
			purchaseValidationResult = EPurchaseValidationResult.Invalid;
			purchaseValidationError = string.Empty;
			game.SharedState.StartCoroutine(RunPurchaseValidation(purchaseData, signature));
		}

		protected IEnumerator RunPurchaseValidation(string purchaseData, string signature)
		{
			// Without a connection no request is made, and the run ends at once with Error.
			if (!NO.C(game))
			{
				purchaseValidationResult = EPurchaseValidationResult.Error;
				purchaseValidationError = "No internet connection";
				purchaseValidationInProgress = false;
				yield break;
			}
			Dictionary<string, string> values = new Dictionary<string, string>();
			values.Add("ClientViewFlag", "PurchaseValidation");
			values.Add("Rcp", Global.Helper.ConvertStringToHex(purchaseData));
			values.Add("Signature", Global.Helper.ConvertStringToHex(signature));
			WWW request = CreatePingpongRequest(values);
			// Yielding the WWW suspends the coroutine until the request completes.
			yield return request;
			if (!string.IsNullOrEmpty(request.error))
			{
				purchaseValidationResult = EPurchaseValidationResult.Error;
				purchaseValidationError = request.error;
			}
			else
			{
				ServerResponse response = ParseResponse(request);
				if (response.Failed)
				{
					purchaseValidationResult = EPurchaseValidationResult.Error;
					purchaseValidationError = response.Text;
				}
				else if (response.Values.ContainsKey("PurchaseValidation") && response.Values["PurchaseValidation"].Equals("Valid"))
				{
					purchaseValidationResult = EPurchaseValidationResult.Valid;
				}
				else
				{
					purchaseValidationResult = EPurchaseValidationResult.Invalid;
				}
			}
			// The flag is cleared only after the result and error are written, so a caller that
			// sees false reads this run's final values.
			purchaseValidationInProgress = false;
		}

		public bool IsPurchaseValidationInProgress()
		{
			return purchaseValidationInProgress;
		}

		public EPurchaseValidationResult GetLastPurchaseValidationResult()
		{
			return purchaseValidationResult;
		}

		public string GetLastPurchaseValidationError()
		{
			return purchaseValidationError;
		}

		/// <summary>
		/// The answer to RequestFacebookProfile: on success the player's Facebook id is stored and
		/// reported.
		/// </summary>
		protected void C(string error, object result)
		{
			// An error is only logged, and nothing is stored.
			if (error != null)
			{
				Log.D(error);
				return;
			}
			Dictionary<string, object> profile = result as Dictionary<string, object>;
			// A result that is not a dictionary, or has no "id", is ignored.
			if (profile != null && profile.ContainsKey("id"))
			{
				game.SharedState.FacebookID = profile["id"].ToString();
				ReportFacebookConnected();
			}
		}

		// Other versions' names for the members of the first part.
		public bool CanPublishOnFacebook() { return HasPublishPermission(); }
		public void ConnectToFacebook(Action callback) { LoginToFacebook(callback); }
		public ServerInfo GetActionServerInfo() { return GetServerInfo(); }
		public void ForceResetActionServerInfo() { ResetServerInfo(); }
		public void SendProgressUpdate() { ReportClientEnded(); }
	}
}
