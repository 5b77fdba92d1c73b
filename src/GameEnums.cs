/// <summary>
/// Holds global enums for sides, items, warriors, spells, missions, game states, locales and lists
/// of pictures. A member takes its position's number unless it is given one, so enums with Unknown
/// at -1 start their real members at 0, and a trailing MAX then equals their count: in
/// EChaosPowerup, Berserker is 0, Spikes is 7 and MAX is 8. Some enums add alias names that reuse
/// an existing value instead of adding a member. Because numbers depend on position, inserting or
/// reordering names renumbers every later member.
/// </summary>
public enum EChaosPowerup
{
    Unknown = -1,
    Berserker,
    StoneSkin,
    Reanimate,
    Invisibility,
    PatchUp,
    Fear,
    Overwork,
    Spikes,
    MAX
}

/// <summary>
/// gold and hard are aliases of 0 and 1, not new members, so Enum.GetValues lists those values
/// twice, and ToString on 0 may return either Gold or gold.
/// </summary>
public enum ECurrency
{
    Gold,
    Diamonds,
    // The purchase panels' names (PurchasePanel.cs, _.cs): soft currency and hard currency.
    gold = Gold,
    hard = Diamonds
}

public enum ECurrencyBarPic
{
    Gradient,
    EmptyBar,
    BtnShop1,
    Star,
    BtnPlus,
    BtnGI,
    Btn3x,
    Btn3xSparkle,
    BtnGradient
}

/// <summary>
/// These are not enabled and disabled pairs: Diamond is 0 and 3, Gold is 1 and 2, so no arithmetic
/// turns one state into the other.
/// </summary>
public enum ECurrencyPic
{
    DiamondEnabled,
    GoldEnabled,
    GoldDisabled,
    DiamondDisabled
}

/// <summary>
/// Unknown is 0, so a default EDayTime is Unknown. The real times run from 1 to 4, and MAX is 5,
/// one more than their count, because Unknown is counted too.
/// </summary>
public enum EDayTime
{
    Unknown,
    Morning,
    Noon,
    Evening,
    Night,
    MAX
}

/// <summary>
/// There is no Unknown member, so a default EDifficulty is Easy. MAX is 4, the count of levels from
/// Easy (0) to Impossible (3).
/// </summary>
public enum EDifficulty
{
    Easy,
    Hard,
    Unfair,
    Impossible,
    MAX
}

/// <summary>
/// Same-named members need not match EChaosPowerup. PatchUp and Fear are 4 and 5 in both, but
/// Spikes is 6 here and 7 there, and Overwork is 7 here and 6 there, so map between the two by
/// name.
/// </summary>
public enum EEnchantment
{
    Unknown = -1,
    Armour,
    Repair,
    Explosives,
    DoubleEffort,
    PatchUp,
    Fear,
    Spikes,
    Overwork,
    MAX
}

public enum EFix
{
    Order,
    ChaosLeft,
    ChaosRight
}

/// <summary>
/// Only EN to ZH_CN, numbered 0 to 10, are distinct. Every later name reuses one of those values,
/// for example DE_DE and X_German are both 4, so a switch may list only one case per value.
/// </summary>
public enum EGameLocale
{
    EN,
    LT,
    RU,
    FR,
    DE,
    IT,
    ES,
    BR_PT,
    TR_TU,
    KO_KR,
    ZH_CN,
    // The same locales under the names of the other code versions (A.WM's tables, Atlas, ELocale).
    EN_GB = EN,
    IT_TU = IT,
    DE_DE = DE,
    FR_FR = FR,
    ES_ES = ES,
    X_Lithuanian = LT,
    X_Russian = RU,
    X_French = FR,
    X_German = DE,
    X_Italian = IT,
    X_Spanish = ES,
    cn = ZH_CN
}

/// <summary>
/// A default EGameState is Unknown (0), not Playing, which is 1.
/// </summary>
public enum EGameState
{
    Unknown,
    Playing,
    Paused,
    GoToCampaignMap,
    GoToRestart,
    EndGame,
    Frozen
}

public enum EGameType
{
    Unknown,
    Campaign,
    QuickGame,
    Multiplayer,
    AIAutomatch
}

public enum EGameVersionType
{
    Full,
    Premium
}

/// <summary>
/// Numbers run in declaration order from Unknown at 0 through the EH topics. Inserting a name in
/// the middle shifts every later helper, so any helper kept as a number would then point at a
/// different entry.
/// </summary>
public enum EHelper
{
    Unknown,
    Castle,
    Cottage,
    Temple,
    GuardTower,
    CannonTower,
    MainCamp,
    Slaughterhouse,
    SlavesCage,
    ScoutTower,
    PoisonTower,
    MarketCastle,
    MarketCottage,
    MarketTemple,
    MarketGuardTower,
    MarketCannonTower,
    MarketMainCamp,
    MarketSlaughterhouse,
    MarketSlavesCage,
    MarketScoutTower,
    MarketPoisonTower,
    Mercenary,
    Knight,
    Paladin,
    Goblin,
    Orc,
    Mutant,
    DoubleEffort,
    Armour,
    Explosives,
    Repair,
    Overwork,
    Spikes,
    Fear,
    PatchUp,
    BuildingPlaceOrder,
    BuildingPlaceChaos,
    OrderFood,
    Faith,
    Mercenaries,
    Knights,
    Paladins,
    ChaosFood,
    Rage,
    Goblins,
    Orcs,
    Mutants,
    Heal,
    Sprint,
    Might,
    Duplicate,
    Berserker,
    StoneSkin,
    Reanimate,
    Invisibility,
    Clock,
    ChiefPaladin,
    SuperMutant,
    Gold,
    Diamonds,
    Stars,
    TipBuildingLevelMax,
    TipUpgradeMainBuilding,
    TipBuildingToBuildingPlaces,
    TipDontUseEnemyBuildingPlaces,
    TipBuildingSpellOnBuildings,
    TipTowerSpellOnTowers,
    TipWarriorSpellOnWarriors,
    TipWarriorSpellOnDeadWarriors,
    TipTappingMarketplace,
    TipOneMainBuilding,
    LockedItem,
    // The shop help's topics (A/ShopHelper.cs): side areas, market slots by position, catalogue,
    // shop and the sell and buy steps.
    EHSideChaos_1,
    EHSideChaos_2,
    EHSideChaos_3,
    EHSideChaos_4,
    EHSideChaos_5,
    EHSideChaos_6,
    EHSideOrder_1,
    EHSideOrder_2,
    EHSideOrder_3,
    EHSideOrder_4,
    EHSideOrder_5,
    EHSideOrder_6,
    EHMarketWarrior1,
    EHMarketWarrior2,
    EHMarketWarrior3,
    EHMarketWarrior4,
    EHMarketBuilding1,
    EHMarketBuilding2,
    EHMarketBuilding3,
    EHMarketBuilding4,
    EHMarketBuilding5,
    EHMarketPerk1,
    EHMarketPerk2,
    EHMarketPerk3,
    EHMarketPerk4,
    EHMarketWarrior5,
    EHMarketWarrior6,
    EHMarketWarrior7,
    EHMarketWarrior8,
    EHMarketBuilding6,
    EHMarketBuilding7,
    EHMarketBuilding8,
    EHMarketBuilding9,
    EHMarketBuilding10,
    EHMarketPerk5,
    EHMarketPerk6,
    EHMarketPerk7,
    EHMarketPerk8,
    EHMarketSpell1,
    EHMarketSpell2,
    EHMarketSpell3,
    EHMarketSpell4,
    EHMarketSpell5,
    EHMarketSpell6,
    EHMarketSpell7,
    EHMarketSpell8,
    EHCatalogBuilding1,
    EHCatalogBuilding2,
    EHCatalogBuilding3,
    EHCatalogBuilding4,
    EHCatalogBuilding5,
    EHCatalogBuilding6,
    EHCatalogBuilding7,
    EHCatalogBuilding8,
    EHCatalogBuilding9,
    EHCatalogBuilding10,
    EHCatalogBuildings1,
    EHCatalogBuildings2,
    EHShopOrder,
    EHShopChaos,
    EHFirstSell,
    EHFirstSellHelper,
    EHFirstBuy,
    EHSell,
    EHSellBack,
    EHSellList,
    EHSellPrice,
    EHSellInfo,
    EHSellConfirm,
    EHBuyBack,
    EHBuyMenu,
    EHBuyList,
    EHBuyPrice,
    EHBuyInfo,
    EHBuyConfirm
}

public enum EHonoursPanelPic
{
    BannerLeft,
    BannerMain,
    BannerRight,
    Frame,
    Gold,
    Diamonds,
    BannerBox,
    Complete
}

/// <summary>
/// Right is 1 and Center is 2, so the values do not run from left to right. The aliases below also
/// take 2.
/// </summary>
public enum EHorizontalAlignment
{
    Left,
    Right,
    Center,
    // The names DampishSSQFC and the one-time offer panel (A/YF.cs) use.
    CENTER = Center,
    Middle = Center
}

public enum ELastGame
{
    Unknown,
    Defeat,
    Victory
}

/// <summary>
/// MAX is 12 and counts both BuildingPlace (0) and Prop (11) along with the ten buildings from
/// Castle (1) to PoisonTower (10).
/// </summary>
public enum ELevelObj
{
    Unknown = -1,
    BuildingPlace,
    Castle,
    Cottage,
    Temple,
    GuardTower,
    CannonTower,
    MainCamp,
    Slaughterhouse,
    SlavesCage,
    ScoutTower,
    PoisonTower,
    Prop,
    MAX
}

public enum ELevelObjState
{
    Unknown,
    Building,
    Normal,
    Collapsing
}

public enum ELevelObjType
{
    Unknown,
    BuildingPlace,
    Production,
    Defense
}

/// <summary>
/// Each picture is followed by its disabled version, so an enabled one is even and its disabled one
/// is the next number. For example, Warrior_Goblin is 10 and Warrior_Goblin_Disabled is 11.
/// </summary>
public enum EMarketplaceChaosItemPic
{
    Building_MainCamp,
    Building_MainCamp_Disabled,
    Building_Slaughterhouse,
    Building_Slaughterhouse_Disabled,
    Building_SlavesCage,
    Building_SlavesCage_Disabled,
    Building_ScoutTower,
    Building_ScoutTower_Disabled,
    Building_PoisonTower,
    Building_PoisonTower_Disabled,
    Warrior_Goblin,
    Warrior_Goblin_Disabled,
    Warrior_Orc,
    Warrior_Orc_Disabled,
    Warrior_Mutant,
    Warrior_Mutant_Disabled,
    Warrior_SuperMutant,
    Warrior_SuperMutant_Disabled,
    Enchantment_PatchUp,
    Enchantment_PatchUp_Disabled,
    Enchantment_Fear,
    Enchantment_Fear_Disabled,
    Enchantment_Overwork,
    Enchantment_Overwork_Disabled,
    Enchantment_Spikes,
    Enchantment_Spikes_Disabled,
    Spell_Berserker,
    Spell_Berserker_Disabled,
    Spell_StoneSkin,
    Spell_StoneSkin_Disabled,
    Spell_Reanimate,
    Spell_Reanimate_Disabled,
    Spell_Invisibility,
    Spell_Invisibility_Disabled
}

/// <summary>
/// The +1 rule for disabled versions does not hold here: PriceTag_Food_Warrior (4) has no disabled
/// partner, so PriceTag_SuperMutant lands on 5 and its disabled version on 6.
/// </summary>
public enum EMarketplaceChaosPriceTagPic
{
    PriceTag_Food_Building,
    PriceTag_Food_Disabled,
    PriceTag_Rage,
    PriceTag_Rage_Disabled,
    PriceTag_Food_Warrior,
    PriceTag_SuperMutant,
    PriceTag_SuperMutant_Disabled
}

/// <summary>
/// Building_Castle to Spell_Duplicate are 0 to 15, Building_MainCamp to Spell_Invisibility are 16
/// to 31, and the two extra warriors are 32 and 33, so MAX is 34.
/// </summary>
public enum EMarketplaceItem
{
    Unknown = -1,
    Building_Castle,
    Building_Cottage,
    Building_Temple,
    Building_GuardTower,
    Building_CannonTower,
    Warrior_Mercenary,
    Warrior_Knight,
    Warrior_Paladin,
    Enchantment_Armour,
    Enchantment_Repair,
    Enchantment_Explosives,
    Enchantment_DoubleEffort,
    Spell_Heal,
    Spell_Sprint,
    Spell_Might,
    Spell_Duplicate,
    Building_MainCamp,
    Building_Butchery,
    Building_Trap,
    Building_ScoutTower,
    Building_PoisonTower,
    Warrior_Goblin,
    Warrior_Orc,
    Warrior_Mutant,
    Enchantment_PatchUp,
    Enchantment_Fear,
    Enchantment_Overwork,
    Enchantment_Spikes,
    Spell_Berserker,
    Spell_StoneSkin,
    Spell_Reanimate,
    Spell_Invisibility,
    Warrior_ChiefPaladin,
    Warrior_SuperMutant,
    MAX
}

public enum EMarketplaceItemCategory
{
    Unknown = -1,
    Spells,
    Warriors,
    Buildings,
    BuildingsAndWarriors,
    MAX
}

/// <summary>
/// Unknown is 0 here, unlike in EMarketplaceItemCategory where it is -1. The real types therefore
/// run from 1 to 4, and MAX is 5, counting Unknown.
/// </summary>
public enum EMarketplaceItemType
{
    Unknown,
    Building,
    Enchantment,
    Warrior,
    Spell,
    MAX
}

/// <summary>
/// Enabled and disabled versions alternate as in the Chaos list, but the order differs from
/// EMarketplaceItem. Warrior_ChiefPaladin follows Paladin at 16, and Explosives (20) comes before
/// Repair (22), so numbers do not carry over between the two enums.
/// </summary>
public enum EMarketplaceOrderItemPic
{
    Building_Castle,
    Building_Castle_Disabled,
    Building_Cottage,
    Building_Cottage_Disabled,
    Building_Temple,
    Building_Temple_Disabled,
    Building_GuardTower,
    Building_GuardTower_Disabled,
    Building_CannonTower,
    Building_CannonTower_Disabled,
    Warrior_Mercenary,
    Warrior_Mercenary_Disabled,
    Warrior_Knight,
    Warrior_Knight_Disabled,
    Warrior_Paladin,
    Warrior_Paladin_Disabled,
    Warrior_ChiefPaladin,
    Warrior_ChiefPaladin_Disabled,
    Enchantment_Armour,
    Enchantment_Armour_Disabled,
    Enchantment_Explosives,
    Enchantment_Explosives_Disabled,
    Enchantment_Repair,
    Enchantment_Repair_Disabled,
    Enchantment_DoubleEffort,
    Enchantment_DoubleEffort_Disabled,
    Spell_Heal,
    Spell_Heal_Disabled,
    Spell_Sprint,
    Spell_Sprint_Disabled,
    Spell_Might,
    Spell_Might_Disabled,
    Spell_Duplicate,
    Spell_Duplicate_Disabled
}

public enum EMarketplaceOrderPriceTagPic
{
    PriceTag_Food_Building,
    PriceTag_Food_Disabled,
    PriceTag_Faith,
    PriceTag_Faith_Disabled,
    PriceTag_Food_Warrior,
    PriceTag_ChiefPaladin,
    PriceTag_ChiefPaladin_Disabled
}

public enum EMarketplaceSelect
{
    Outside,
    Panel,
    Item
}

/// <summary>
/// Unknown is -1 and there is no MAX, so the missions start at 0 with DestroyAllBuildings, and this
/// enum has no member that gives their count.
/// </summary>
public enum EMission
{
    Unknown = -1,
    DestroyAllBuildings,
    BuyMercenaries,
    BuyKnights,
    BuyPaladins,
    BuyGoblins,
    BuyOrcs,
    BuyMutants,
    LevelUpWarriors,
    BuildCottages,
    BuildTemples,
    BuildGuardTowers,
    BuildSlaughterhouses,
    BuildSlaveCages,
    BuildScoutTowers,
    DestroyLessBuildings,
    LevelUpCottages,
    LevelUpTemples,
    LevelUpTowers,
    LevelUpSlaughterhouses,
    LevelUpSlaveCages,
    UseSpells,
    UseEnchants,
    LevelUpVillage,
    DontLoseBuildings,
    WinWithoutMercenaries,
    WinWithoutKnights,
    WinWithoutPaladins,
    WinWithoutGoblins,
    WinWithoutOrcs,
    WinWithoutMutants,
    BuyLessWarriors,
    BuildLessBuildings,
    WinFast,
    WinInOneDay,
    KillWithSlaveCages,
    DestroyFast,
    LevelUpCastle,
    LevelUpMainCamp,
    LevelUpBuildings,
    KillEnemies,
    RepairBuildings,
    DontBuyWarriors,
    DestroyWithTowers
}

public enum EMissionProgressPic
{
    Failed,
    Doable,
    Success
}

public enum EMissionsPanelPic
{
    Highlight,
    StarEmpty,
    StarFull,
    BtnSurrender,
    BtnResume,
    BtnDifficulty,
    BtnNext,
    BtnGiveUp,
    BtnRetry,
    BtnReplay,
    BtnDone,
    RewardBar,
    RespectEmpty,
    RespectFull
}

public enum EMsgBoxPic
{
    BtnCancel,
    BtnConfirm
}

public enum EMultiplayerGameType
{
    Unknown,
    Private,
    Public,
    Global
}

/// <summary>
/// As with EMission, there is no MAX member. Sage is 0, and the finished-mission entries follow the
/// named achievements in declaration order.
/// </summary>
public enum EOrderAchievementType
{
    Unknown = -1,
    Sage,
    Architect,
    Recruiter,
    Enchanter,
    Broker,
    SolarPowered,
    SafetyFirst,
    Avalanche,
    Garrison,
    Splendid,
    OneManArmy,
    Survivor,
    NightWatch,
    TowerDefence,
    SquadTactics,
    Victor,
    Phoenix,
    UltimatePower,
    Savior,
    Antidote,
    TooEasy,
    YourMajesty,
    BandOfThugs,
    KnightlyCouple,
    Hero,
    RoyalArmy,
    AFK,
    FlawlessTactics,
    YouShallNotPass,
    BringItOn,
    GrandArchitect,
    RoyalRecruiter,
    Harbinger,
    HighPriest,
    Healer,
    Tutor,
    Improver,
    Indoctrinated,
    MightyTwins,
    Liberator,
    Braveheart,
    Lucky,
    Perfectionist,
    Unstoppable,
    Immortals,
    OutOfAmmunition,
    MasterCamper,
    Protector,
    Fanatic,
    Veteran,
    FinishedMission1,
    FinishedMission2,
    FinishedMission3,
    FinishedMission4,
    FinishedMission5,
    FinishedMission6,
    FinishedMission7,
    FinishedMission8,
    FinishedMission9,
    FinishedMission10,
    FinishedMission11,
    FinishedMission12,
    FinishedMission13,
    FinishedMission14,
    FinishedMission15,
    FinishedMission16,
    FinishedMission17,
    FinishedMission18,
    FinishedMission19,
    FinishedMission20,
    FinishedMission21,
    FinishedMission22,
    FinishedMission23,
    FinishedMission24,
    FinishedMission25,
    FinishedMission26,
    FinishedMission27,
    FinishedMission28,
    FinishedMission29,
    FinishedMission30,
    FinishedMission31,
    FinishedMission32,
    FinishedMission33,
    FinishedMissionEpilog,
    FinishedMissionMeatCanon,
    FinishedMissionKrampusCake,
    FinishedMissionShakyMove,
    FinishedMissionAngryBelka,
    FinishedMissionSoaking,
    FinishedMissionFrozenFiend,
    FinishedMissionApostate,
    FinishedMissionThiefCatcher,
    FinishedMissionRunningMan,
    FinishedMissionRoll,
    FinishedMissionFugitive,
    FinishedMissionCookieShock,
    FinishedMissionOilChange,
    FinishedMissionWarmSmiley,
    FinishedMissionComingSanta,
    FinishedMissionRound
}

/// <summary>
/// EnableCombat, DisableCombat and the two switch pictures are 12 to 15 here, while
/// EChaosGameplayGUIPics has the same names at 2 to 5, so the two lists share names but not
/// numbers.
/// </summary>
public enum EOrderGameplayGUIPics
{
    TopPanelLeft,
    TopPanelRight,
    MissionsBtn,
    TimeIndicatorArrow,
    AttackBtn,
    DefenseBtn,
    AttackBtnInactive,
    DefenseBtnInactive,
    TimeIndicator,
    BtnSurrender,
    SurrenderOrder,
    ResumeOrder,
    EnableCombat,
    DisableCombat,
    DisabledCombatSwitchOn,
    DisabledCombatSwitchOff
}

/// <summary>
/// The Chaos battle HUD pictures the HUD picks by name.
/// </summary>
public enum EChaosGameplayGUIPics
{
    SurrenderChaos,
    ResumeChaos,
    EnableCombat,
    DisableCombat,
    DisabledCombatSwitchOn,
    DisabledCombatSwitchOff
}

/// <summary>
/// There are three levels per building, so a value is building × 3 + (level − 1). Temple_Level2 is
/// 2 × 3 + 1 = 7. Unknown comes last, at 15.
/// </summary>
public enum EOrderLevelObjModels
{
    Castle_Level1,
    Castle_Level2,
    Castle_Level3,
    Cottage_Level1,
    Cottage_Level2,
    Cottage_Level3,
    Temple_Level1,
    Temple_Level2,
    Temple_Level3,
    GuardTower_Level1,
    GuardTower_Level2,
    GuardTower_Level3,
    CannonTower_Level1,
    CannonTower_Level2,
    CannonTower_Level3,
    Unknown
}

/// <summary>
/// The order differs from ESpell: Sprint is 0 here but 2 there, and Heal is 2 here but 1 there. MAX
/// is 8, the count from Sprint to Explosives.
/// </summary>
public enum EOrderPowerup
{
    Unknown = -1,
    Sprint,
    Might,
    Heal,
    Duplicate,
    Repair,
    DoubleEffort,
    Armour,
    Explosives,
    MAX
}

public enum EPowerupsPanelPic
{
    BannerDisabled,
    Lock,
    BannerFront,
    BannerRear,
    Check,
    SelectionGlowyOutline,
    SelectionParticle
}

/// <summary>
/// Unknown comes last, at 4, rather than at -1 or 0, so a default EProjectile is GuardTowerArrow.
/// </summary>
public enum EProjectile
{
    GuardTowerArrow,
    CannonTowerBall,
    ScoutTowerSpear,
    PoisonTowerDart,
    Unknown
}

public enum EPurchasePanelPic
{
    Flag,
    BestValue,
    MostPopular,
    Cross,
    Free
}

/// <summary>
/// _GUI3D is set to 2, a value no other name has, so it is a third shader rather than an alias, and
/// Enum.IsDefined holds for 0, 1 and 2.
/// </summary>
public enum EShader
{
    Default,
    AlphaShift,
    // The names the atlas loader (A/AM.cs) and the GUI renderer (A/GM.cs) use: the plain GUI
    // shader and the one drawn with the 3D material.
    _GUI = Default,
    _GUI3D = 2
}

/// <summary>
/// Locked pictures exist only for some items and have no fixed offset. MainCampLocked is 9, but
/// PoisonTowerLocked is 12, because ScoutTower has no locked version.
/// </summary>
public enum EShopItemPicChaos
{
    MainCamp,
    Butchery,
    Trap,
    ScoutTower,
    PoisonTower,
    Goblin,
    Orc,
    Mutant,
    SuperMutant,
    MainCampLocked,
    ButcheryLocked,
    TrapLocked,
    PoisonTowerLocked,
    OrcLocked,
    MutantLocked
}

/// <summary>
/// Only Temple, CannonTower, Knight and Paladin have locked versions, which run from 9 to 12 after
/// the nine unlocked pictures.
/// </summary>
public enum EShopItemPicOrder
{
    Castle,
    Cottage,
    Temple,
    GuardTower,
    CannonTower,
    Mercenary,
    Knight,
    Paladin,
    ChiefPaladin,
    TempleLocked,
    CannonTowerLocked,
    KnightLocked,
    PaladinLocked
}

/// <summary>
/// Gold and Diamonds are 0 and 1, the same values as in ECurrency, and All is 2, a value ECurrency
/// does not define.
/// </summary>
public enum EShopOfferCurrency
{
    Gold,
    Diamonds,
    All
}

public enum EShopPic
{
    UpgradeSelection,
    UpgradeBarEmpty,
    UpgradeBarFull,
    UpgradePossible,
    ButtonDiamonds,
    ButtonGoldEnabled,
    ButtonGoldDisabled,
    StarsReq,
    DashedLine,
    UnlockNow,
    DotNavigationBuildingNormal,
    DotNavigationWarriorNormal,
    DotNavigationGhostNormal,
    DotNavigationBuildingSelected,
    DotNavigationWarriorSelected,
    DotNavigationGhostSelected,
    BannerMax,
    UpgradeBarHighlighted
}

/// <summary>
/// A default ESide is Unknown (0). Neutral is a separate value at 1, ahead of Order (2) and Chaos
/// (3).
/// </summary>
public enum ESide
{
    Unknown,
    Neutral,
    Order,
    Chaos
}

/// <summary>
/// Unknown is 0, and MAX is 9, counting it. Invisibility is 7 and Reanimate is 8 here, the reverse
/// of their order in EChaosPowerup.
/// </summary>
public enum ESpell
{
    Unknown,
    Heal,
    Sprint,
    Might,
    Duplicate,
    Berserker,
    StoneSkin,
    Invisibility,
    Reanimate,
    MAX
}

public enum EStartGameStage
{
    InitialWait,
    FadeInSplashScreen,
    DisplaySplashSceen,
    FadeOutSplashScreen
}

/// <summary>
/// The real stats run from WarriorHealth (0) to Price (8), so MAX is 9, the number of stats.
/// </summary>
public enum EStatType
{
    Unknown = -1,
    WarriorHealth,
    BuildingHealth,
    ProductionQuantity,
    WarriorSpeed,
    ProductionSpeed,
    FiringRange,
    TowersDamage,
    WarriorsDamage,
    Price,
    MAX
}

public enum EStoryPos
{
    Left,
    LeftCenter,
    Center,
    RightCenter,
    Right
}

public enum EStrategicOption
{
    RecruitWarrior,
    ConstructBuilding,
    UpgradeBuilding
}

public enum ETargetType
{
    None,
    Regular,
    Auto
}

public enum ETutorialNarrator
{
    OrderRecklessCommander,
    OrderExperiencedCommander,
    OrderSoldier,
    ChaosGoblin,
    ChaosCommander,
    OrderGirlScared,
    OrderGirlNormal
}

public enum EViralityPic
{
    Facebook,
    Twitter,
    Check
}

/// <summary>
/// Mercenary to Mutant are 0 to 5, ChiefPaladin is 6 and SuperMutant is 7, so MAX is 8.
/// </summary>
public enum EWarrior
{
    Unknown = -1,
    Mercenary,
    Knight,
    Paladin,
    Goblin,
    Orc,
    Mutant,
    ChiefPaladin,
    SuperMutant,
    MAX
}

public enum EWarriorState
{
    Home,
    Moving,
    Attacking,
    Prisoner,
    Dying,
    Dead
}

/// <summary>
/// There are four levels for each of the first six warriors, in EWarrior's order, so a value is
/// warrior × 4 + level. An Orc (4) at level 2 gives 18, which is Orc_Level2. ChiefPaladin and
/// SuperMutant have no entries, and Unknown is 24.
/// </summary>
public enum EWarriorTexture
{
    Mercenary_Level0,
    Mercenary_Level1,
    Mercenary_Level2,
    Mercenary_Level3,
    Knight_Level0,
    Knight_Level1,
    Knight_Level2,
    Knight_Level3,
    Paladin_Level0,
    Paladin_Level1,
    Paladin_Level2,
    Paladin_Level3,
    Goblin_Level0,
    Goblin_Level1,
    Goblin_Level2,
    Goblin_Level3,
    Orc_Level0,
    Orc_Level1,
    Orc_Level2,
    Orc_Level3,
    Mutant_Level0,
    Mutant_Level1,
    Mutant_Level2,
    Mutant_Level3,
    Unknown
}

/// <summary>
/// Title to Confirm run from 0 to 3, and Cancel (2) comes before Confirm (3), as in EMsgBoxPic,
/// where BtnCancel is 0 and BtnConfirm is 1.
/// </summary>
public enum EmsgBoxString
{
    Title,
    Description,
    Cancel,
    Confirm
}
