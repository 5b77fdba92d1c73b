/// <summary>
/// Every member returns void. The result of a post, closed or continued, is only seen through the
/// SharedState passed in, so callers must keep that object to learn the outcome. SendMessage takes
/// no SharedState and gives no outcome at all. Counts are plain ints, so the signatures do not
/// block zero or negative values. The eligibility rules in the member docs, such as stars in
/// multiples of 3 or only listed upgrade items, are not enforced by these types.
/// </summary>
public interface IOpenGraph
{
	/// <summary>
	/// Sends a request for a dialog box where the player can send a message through Facebook.
	/// </summary>
    void SendMessage(OpenGraphMessage message);
    /// <summary>
    /// Post a favourite spell message. 
    /// </summary>
    /// <param name="eItem">The spell that is your favourire.</param>
    /// <param name="nUseCount">The number of times you've used that spell.</param>
    /// <param name="sharedState">A state for determining if the message box was closed, continued.</param>
    void PostFavouriteSpell(EMarketplaceItem eItem, int nUseCount, SharedState sharedState);
    /// <summary>
    /// Post a message that you recruited n warriors.
    /// </summary>
    /// <param name="eItem">The warrior type you recruited.</param>
    /// <param name="nRecruitCount">The number of warriors recruited.</param>
    /// <param name="sharedState">A state for determining if the message box was closed, continued.</param>
    void PostRecruitedWarriors(EMarketplaceItem eItem, int nRecruitCount, SharedState sharedState);
    /// <summary>
    /// Post a message that you constructed n buildings.
    /// </summary>
    /// <param name="eItem">The building type.</param>
    /// <param name="nBuildCount">The number of buildings constructed.</param>
    /// <param name="sharedState">A state for determining if the message box was closed, continued.</param>
    void PostConstructedBuildings(EMarketplaceItem eItem, int nBuildCount, SharedState sharedState);
    /// <summary>
    /// Post an unlocked item. Only works for allies, archers and guardian warriors, if you haven't unlocked 
    /// any of these 3 before.
    /// </summary>
    /// <param name="eItem">The item to post about.</param>
    /// <param name="sharedState">A state for determining if the message box was closed, continued.</param>
    void PostUnlockedItem(EMarketplaceItem eItem, SharedState sharedState);
    /// <summary>
    /// Post an upgraded item. Only allowed for 1 building (arcane tower), 2 spells (thunder, firestorm) and
    /// 2 warrior types (fire breath dragons, ice golems).
    /// </summary>
    /// <param name="itemUpgrade">The item type and its upgrade level.</param>
    /// <param name="sharedState">A state for determining if the message box was closed, continued.</param>
    void PostUpgradedItems(OpenGraphItemUpgrade itemUpgrade, SharedState sharedState);
    /// <summary>
    /// Post a message that you collected n stars. Must be at least 3 stars!
    /// </summary>
    /// <param name="nCollectedStars">The number of stars collected. Only multiples of 3 will succeed.</param>
    /// <param name="sharedState">A state for determining if the message box was closed, continued.</param>
    void PostCollectedStars(int nCollectedStars, SharedState sharedState);

    // The obfuscated copy of this interface (A.GH) names the members C to I in the same order.
    void C(OpenGraphMessage message) { SendMessage(message); }
    void D(EMarketplaceItem eItem, int nUseCount, SharedState sharedState) { PostFavouriteSpell(eItem, nUseCount, sharedState); }
    void E(EMarketplaceItem eItem, int nRecruitCount, SharedState sharedState) { PostRecruitedWarriors(eItem, nRecruitCount, sharedState); }
    void F(EMarketplaceItem eItem, int nBuildCount, SharedState sharedState) { PostConstructedBuildings(eItem, nBuildCount, sharedState); }
    void I(int nCollectedStars, SharedState sharedState) { PostCollectedStars(nCollectedStars, sharedState); }
}
