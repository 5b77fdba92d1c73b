/// <summary>
/// Maps a side (Order or Chaos) and an item category to a fixed list of marketplace items, built
/// once as static arrays. Each side has parallel lists of spells, regular and ghost warriors, and
/// buildings, and the combined lists are assembled from these during static initialization. The
/// getters switch on the side and return the stored array itself, so every caller shares one
/// instance per list. Any side or category the switches do not name yields an empty array rather
/// than null.
/// </summary>
public static class MarketplaceItems
{
    /// <summary>
    /// Shared empty result for unmatched sides and categories, so callers can iterate over it
    /// without a null check.
    /// </summary>
    private static readonly EMarketplaceItem[] NoItems = new EMarketplaceItem[]{};

    // spells
    private static readonly EMarketplaceItem[] OrderSpells = new EMarketplaceItem[] { EMarketplaceItem.Spell_Heal, EMarketplaceItem.Spell_Sprint, EMarketplaceItem.Spell_Might, EMarketplaceItem.Spell_Duplicate };
    private static readonly EMarketplaceItem[] ChaosSpells = new EMarketplaceItem[] { EMarketplaceItem.Spell_Berserker, EMarketplaceItem.Spell_StoneSkin, EMarketplaceItem.Spell_Reanimate, EMarketplaceItem.Spell_Invisibility };
    /// <summary>
    /// Taken from the Order list only, but the Chaos list also holds four entries, so the count
    /// fits either side.
    /// </summary>
    public static readonly int SpellsCount = OrderSpells.Length;

    // warriors
    private static readonly EMarketplaceItem[] OrderWarriorsRegular = new EMarketplaceItem[] { EMarketplaceItem.Warrior_Mercenary, EMarketplaceItem.Warrior_Knight, EMarketplaceItem.Warrior_Paladin };
    private static readonly EMarketplaceItem[] OrderWarriorsGhost = new EMarketplaceItem[] { EMarketplaceItem.Warrior_ChiefPaladin };
    /// <summary>
    /// Static field initializers run in source order, so this line must stay below the two arrays
    /// it combines; moved above them, it would receive null.
    /// </summary>
    private static readonly EMarketplaceItem[] OrderWarriorsAll = Global.Helper.CombineToArray(OrderWarriorsRegular, OrderWarriorsGhost);
    private static readonly EMarketplaceItem[] ChaosWarriorsRegular = new EMarketplaceItem[] { EMarketplaceItem.Warrior_Goblin, EMarketplaceItem.Warrior_Orc, EMarketplaceItem.Warrior_Mutant };
    private static readonly EMarketplaceItem[] ChaosWarriorsGhost = new EMarketplaceItem[] { EMarketplaceItem.Warrior_SuperMutant };
    private static readonly EMarketplaceItem[] ChaosWarriorsAll = Global.Helper.CombineToArray(ChaosWarriorsRegular, ChaosWarriorsGhost);
    
    /// <summary>
    /// Order and Chaos both have three regular and one ghost warrior, so these counts hold for
    /// either side, and WarriorsAllCount gives 4.
    /// </summary>
    public static readonly int WarriorsRegularCount = OrderWarriorsRegular.Length;

    public static readonly int WarriorsGhostCount = OrderWarriorsGhost.Length;

    public static readonly int WarriorsAllCount = OrderWarriorsAll.Length;

    // buildings
    private static readonly EMarketplaceItem[] OrderBuildings = new EMarketplaceItem[] { EMarketplaceItem.Building_Castle, EMarketplaceItem.Building_Cottage, EMarketplaceItem.Building_Temple, EMarketplaceItem.Building_GuardTower, EMarketplaceItem.Building_CannonTower };
    private static readonly EMarketplaceItem[] ChaosBuildings = new EMarketplaceItem[] { EMarketplaceItem.Building_MainCamp, EMarketplaceItem.Building_Butchery, EMarketplaceItem.Building_Trap, EMarketplaceItem.Building_ScoutTower, EMarketplaceItem.Building_PoisonTower };
    
    public static readonly int BuildingsCount = OrderBuildings.Length;

    /// <summary>
    /// Same ordering rule as the warrior lists: the buildings and the combined warrior array must
    /// already be initialized when this line runs.
    /// </summary>
    private static readonly EMarketplaceItem[] OrderBuildingsAndAllWarriors = Global.Helper.CombineToArray(OrderBuildings, OrderWarriorsAll);
    private static readonly EMarketplaceItem[] ChaosBuildingsAndAllWarriors = Global.Helper.CombineToArray(ChaosBuildings, ChaosWarriorsAll);

    // getter
    public static EMarketplaceItem[] Spells(ESide eSide)
    {
        switch (eSide)
        {
            case ESide.Order:
                return OrderSpells;
            case ESide.Chaos:
                return ChaosSpells;
            default:
                return NoItems;
        }
    }

    /// <summary>
    /// Returns regular and ghost warriors together; no getter returns only one kind.
    /// </summary>
    public static EMarketplaceItem[] Warriors(ESide eSide)
    {
        switch (eSide)
        {
            case ESide.Order:
                return OrderWarriorsAll;
            case ESide.Chaos:
                return ChaosWarriorsAll;
            default:
                return NoItems;
        }
    }

    public static EMarketplaceItem[] Buildings(ESide eSide)
    {
        switch (eSide)
        {
            case ESide.Order:
                return OrderBuildings;
            case ESide.Chaos:
                return ChaosBuildings;
            default:
                return NoItems;
        }
    }

    /// <summary>
    /// Not reachable through GetByCategory, which has no case for this combined list, so it must be
    /// called directly.
    /// </summary>
    public static EMarketplaceItem[] BuildingsAndWarriors(ESide eSide)
    {
        switch (eSide)
        {
            case ESide.Order:
                return OrderBuildingsAndAllWarriors;
            case ESide.Chaos:
                return ChaosBuildingsAndAllWarriors;
            default:
                return NoItems;
        }
    }
    
    /// <summary>
    /// Delegates to the per-side getters, so an unknown side gives the empty array even for a known
    /// category.
    /// </summary>
    public static EMarketplaceItem[] GetByCategory(EMarketplaceItemCategory eCategory, ESide eSide)
    {
        switch (eCategory)
        {
            case EMarketplaceItemCategory.Spells:
                return Spells(eSide);
            case EMarketplaceItemCategory.Warriors:
                return Warriors(eSide);
            case EMarketplaceItemCategory.Buildings:
                return Buildings(eSide);
            default:
                return NoItems;
        }
    }
}
