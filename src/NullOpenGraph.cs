/// <summary>
/// Open Graph for platforms without Facebook: nothing is posted and no outcome is set.
/// </summary>
public class NullOpenGraph : IOpenGraph
{
	public NullOpenGraph()
	{
	}

	public void SendMessage(OpenGraphMessage message) { }

	public void PostFavouriteSpell(EMarketplaceItem eItem, int nUseCount, SharedState sharedState) { }

	public void PostRecruitedWarriors(EMarketplaceItem eItem, int nRecruitCount, SharedState sharedState) { }

	public void PostConstructedBuildings(EMarketplaceItem eItem, int nBuildCount, SharedState sharedState) { }

	public void PostUnlockedItem(EMarketplaceItem eItem, SharedState sharedState) { }

	public void PostUpgradedItems(OpenGraphItemUpgrade itemUpgrade, SharedState sharedState) { }

	public void PostCollectedStars(int nCollectedStars, SharedState sharedState) { }
}
