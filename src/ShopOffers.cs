using System;
using System.Collections.Generic;

/// <summary>
/// The saved list of time-limited shop offers (SharedState.ShopOffers). The end of a battle adds new
/// ones; the shop marks an offer shown once its item has been on screen; the save drops expired
/// ones (Cleanup).
/// </summary>
public class ShopOffers
{
	// Discounts are whole tens from 10% to 50%, and an offer lasts one day.
	private const int MinDiscountTens = 1;
	private const int MaxDiscountTens = 5;
	private static readonly TimeSpan OfferDuration = TimeSpan.FromDays(1);

	public List<ShopOffer> List = new List<ShopOffer>();

	/// <summary>Drops the offers whose time has run out.</summary>
	public void Cleanup()
	{
		DateTime now = DateTime.Now;
		List.RemoveAll(offer => offer.TimeValidUntil < now);
	}

	/// <summary>The first valid offer not yet shown for an item of the side, else null.</summary>
	public ShopOffer FindFirstNewShopOffer(ESide eSide)
	{
		DateTime now = DateTime.Now;
		EMarketplaceItem[] sideItems = MarketplaceItems.BuildingsAndWarriors(eSide);
		foreach (ShopOffer offer in List)
		{
			if (!offer.IsShown && offer.TimeValidUntil >= now && Array.IndexOf(sideItems, offer.MarketplaceItem) >= 0)
			{
				return offer;
			}
		}
		return null;
	}

	public ShopOffer C(ESide eSide)
	{
		return FindFirstNewShopOffer(eSide);
	}

	/// <summary>Marks every offer for the item as shown.</summary>
	public void MarkAsShown(EMarketplaceItem eItem)
	{
		foreach (ShopOffer offer in List)
		{
			if (offer.MarketplaceItem == eItem)
			{
				offer.IsShown = true;
			}
		}
	}

	public void C(EMarketplaceItem eItem)
	{
		MarkAsShown(eItem);
	}

	/// <summary>
	/// Adds up to offerCount new gold offers on the side's available buildings and warriors that have
	/// no offer yet, each with a random discount, after dropping the expired ones.
	/// </summary>
	public void C(ItemDataManager itemManager, ESide eSide, FixedPoint offerCount)
	{
		Cleanup();

		var candidates = new List<EMarketplaceItem>();
		foreach (EMarketplaceItem eItem in MarketplaceItems.BuildingsAndWarriors(eSide))
		{
			if (itemManager.GetItemData(eItem).Available && !List.Exists(offer => offer.MarketplaceItem == eItem))
			{
				candidates.Add(eItem);
			}
		}

		for (int i = 0; i < (int)offerCount && candidates.Count > 0; ++i)
		{
			int pick = UnityEngine.Random.Range(0, candidates.Count);
			int discount = UnityEngine.Random.Range(MinDiscountTens, MaxDiscountTens + 1) * 10;
			List.Add(new ShopOffer(discount, DateTime.Now + OfferDuration, candidates[pick], EShopOfferCurrency.Gold));
			candidates.RemoveAt(pick);
		}
	}
}
