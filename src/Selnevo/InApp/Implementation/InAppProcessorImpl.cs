using System.Collections.Generic;

namespace Selnevo.InApp.Implementation
{
	/// <summary>
	/// Base of a store edition's in-app processor: whether purchasing is possible, the store's
	/// prices and status text, and the end of a purchase.
	/// </summary>
	public abstract class InAppProcessorImpl
	{
		/// <summary>Shows the player a short message.</summary>
		public sealed class Popup
		{
			public void ShowDefaultInfo(string text)
			{
				global::Game.Wrappers.OnShowToast(text);
			}
		}

		private static readonly Popup mainPopup = new Popup();

		protected global::Game game;

		protected bool purchasingEnabled;

		/// <summary>What the processor is doing, for the shop to show.</summary>
		protected string infoText = string.Empty;

		/// <summary>The store's price text for each product id.</summary>
		protected readonly Dictionary<string, string> productPriceDictionary = new Dictionary<string, string>();

		protected InAppProcessorImpl(global::Game aGame)
		{
			game = aGame;
		}

		/// <summary>Purchasing needs the internet.</summary>
		protected void checkPurchasingEnabled()
		{
			purchasingEnabled = ConnectionMonitor.IsOnline;
		}

		/// <summary>A purchase was credited: it is recorded and the state is saved.</summary>
		protected void process()
		{
			game.SharedState.PurchasedAnything = true;
			game.WriteSharedState();
		}

		/// <summary>A purchase failed or was cancelled. Nothing was credited, so nothing is undone.</summary>
		protected void cancelPurchase()
		{
		}

		protected Popup GetMainPopup()
		{
			return mainPopup;
		}

		/// <summary>The edition's product ids.</summary>
		protected abstract string[] googleStrings();

		/// <summary>Sends the purchase of a product to the store.</summary>
		protected abstract void OnConsume(string aSku, string aDeveloperPayload);
	}
}
