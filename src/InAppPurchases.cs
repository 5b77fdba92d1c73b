using System;
using System.Collections.Generic;

/// <summary>
/// Real-money purchases of gold and diamonds through a platform store. A purchase is started
/// only when the store is ready; the subclass talks to the store, and the outcome is raised as
/// the succeeded (G) or failed (H) event.
/// </summary>
public abstract class InAppPurchases
{
	/// <summary>Products per currency in each of the store's lists.</summary>
	private const int ProductsPerCurrency = 6;

	protected Game m_game;

	protected bool m_bInternetIsAvailable;

	/// <summary>Shown when a purchase cannot start; the subclass sets it for the step it waits on.</summary>
	protected string m_strLastErrorMsg = string.Empty;

	/// <summary>The store's price text for each product id.</summary>
	protected readonly Dictionary<string, string> m_itemPricesDict = new Dictionary<string, string>();

	private event EventHandler purchaseSucceeded;

	private event EventHandler purchaseFailed;

	protected InAppPurchases(Game game)
	{
		m_game = game;
	}

	protected IGeneralWrappers Wrappers
	{
		get { return Game.Wrappers; }
	}

	public void add_G(EventHandler value)
	{
		purchaseSucceeded += value;
	}

	public void remove_G(EventHandler value)
	{
		purchaseSucceeded -= value;
	}

	public void add_H(EventHandler value)
	{
		purchaseFailed += value;
	}

	public void remove_H(EventHandler value)
	{
		purchaseFailed -= value;
	}

	public abstract bool HaveAllPrices();

	protected void QuickCheckForInternet()
	{
		m_bInternetIsAvailable = ConnectionMonitor.IsOnline;
	}

	protected void OnPurchaseDone()
	{
		m_game.SharedState.PurchasedAnything = true;
		if (purchaseSucceeded != null)
		{
			purchaseSucceeded(this, EventArgs.Empty);
		}
	}

	protected void RaisePurchaseFailed()
	{
		if (purchaseFailed != null)
		{
			purchaseFailed(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// Buys one of the shop's packs. The product lists hold the gold packs, then the diamond
	/// packs, first at the normal amount and then at the special-offer amount.
	/// </summary>
	public void G(ECurrency eCurrency, bool bSpecialOffer, int nIndex, FixedPoint fPriceUSD, int nAmount, int nAmountToSet)
	{
		int nProduct = (bSpecialOffer ? 2 * ProductsPerCurrency : 0) + (eCurrency == ECurrency.Diamonds ? ProductsPerCurrency : 0) + nIndex;
		Purchase(nProduct, eCurrency, fPriceUSD, nAmountToSet, nAmountToSet - nAmount);
	}

	/// <summary>
	/// Buys the one-time offer of diamonds, the last product of the store's lists.
	/// </summary>
	public void G(FixedPoint fPriceUSD, int nDiamonds)
	{
		Purchase(GetAllProductIDs().Length - 1, ECurrency.Diamonds, fPriceUSD, nDiamonds, 0);
	}

	/// <summary>
	/// The payload (maps won, price, amount, bonus part of it, currency) is what the subclass
	/// credits once the store and the server confirm the purchase.
	/// </summary>
	private void Purchase(int nProduct, ECurrency eCurrency, FixedPoint fPriceUSD, int nItemsCountTotal, int nItemsCountBonus)
	{
		string[] astrProductIDs = GetAllProductIDs();
		if (!IsReadyForPurchase() || nProduct < 0 || nProduct >= astrProductIDs.Length)
		{
			Wrappers.OnShowToast(m_strLastErrorMsg);
			RaisePurchaseFailed();
			return;
		}
		int nMapsCompleted = m_game.SharedState.WonOrderMaps + m_game.SharedState.WonChaosMaps;
		string strPayload = nMapsCompleted + "]![" + fPriceUSD + "]![" + nItemsCountTotal + "]![" + nItemsCountBonus + "]![" + eCurrency;
		PurchaseProduct(astrProductIDs[nProduct], Global.Helper.ConvertStringToHex(strPayload));
	}

	protected abstract bool IsReadyForPurchase();

	protected abstract string[] GetAllProductIDs();

	protected abstract void PurchaseProduct(string strProductID, string strPayload);
}
