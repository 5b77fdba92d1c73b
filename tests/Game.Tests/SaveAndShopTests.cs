using System;
using System.Collections.Generic;
using Xunit;

/// <summary>What the save keeps of the shop, the shop's price texts and the data of new warriors.</summary>
public class SaveAndShopTests
{
	/// <summary>Reaches the save's shop-offer format, which the save and load of the shared state use.</summary>
	private sealed class OfferSave : SharedStateManager
	{
		public OfferSave() : base(null) { }
		public string Save(List<A.OB> offers) { return GetShopOffersString(offers); }
		public void Load(List<A.OB> offers, string saved) { LoadShopOffersFromString(offers, saved); }
	}

	private static Game StartedGame()
	{
		StartTests.Run(2, "", "OSLogos");
		return StartTests.TheGame();
	}

	[Fact]
	public void AnOfferAlreadyShownStaysShownAfterSaveAndLoad()
	{
		A.OB shown = new A.OB(20, DateTime.Now.AddDays(1), EMarketplaceItem.Warrior_Knight, EShopOfferCurrency.Diamonds);
		shown.IsShown = true;
		OfferSave save = new OfferSave();
		List<A.OB> loaded = new List<A.OB>();
		save.Load(loaded, save.Save(new List<A.OB> { shown }));

		A.OB offer = Assert.Single(loaded);
		Assert.True(offer.IsShown);
		Assert.Equal(EShopOfferCurrency.Diamonds, offer.Currency);
	}

	[Theory]
	[InlineData("$5")]
	[InlineData("5$")]
	[InlineData("abc")]
	public void PriceTextWithoutANameComesBackUnchanged(string price)
	{
		StartedGame();
		Assert.Equal(price, PurchasePanel.PurchaseEntity.C(price));
	}

	[Fact]
	public void ANewWarriorNeedsTheFirstLevelsExperience()
	{
		ItemDataManager items = new ItemDataManager(StartedGame().SharedState.Texts);
		Assert.Equal(ItemDataManager.GetWarriorLevelUpExperience(EWarrior.Knight, 0), items.GetWarriorData(EWarrior.Knight, null).ExperienceMax);
	}
}
