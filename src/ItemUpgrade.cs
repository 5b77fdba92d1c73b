/*
 * Builds the upgrade catalogue for one marketplace item: its localized name and description, three
 * unlock costs, and a set of stat slots, each with texts, per-level price tables and value
 * settings. The data sits in parallel lists that share one index per slot, so slot a is the same
 * stat in StatTypes, every text list, all three price tables and all three value lists. The
 * constructor creates each list empty, sets the text source and then calls SetupItem. SetupItem
 * picks a switch case by item and appends exactly one entry to every list for each of the four
 * slots it adds. The Get methods scan StatTypes for the first slot holding a requested EStatType
 * and, for the three price getters, return the array entry at the requested level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each instance describes a single item. Nothing is static, so two instances built for the same
/// item hold separate lists, each filled from the same literals by its own SetupItem run.
/// </summary>
public class ItemUpgrade
{
  /// <summary>
  /// Set once by the matching switch case through m_texts.GetText. It stays null if SetupItem gets
  /// an item that has no case, because the switch has no default branch.
  /// </summary>
  public string Name;
  /// <summary>
  /// One text for the whole item, read in each case with a key made of the item key plus
  /// "Description"; the per-slot texts live in StatDescriptions instead.
  /// </summary>
  public string DescriptionsText;
  /// <summary>
  /// Short per-slot label. It is also the text placed in front of ": {0}" in StatDescriptionsFinal
  /// for the same slot, because both are read with the same key.
  /// </summary>
  public List < string > StatNames;
  /// <summary>
  /// Per-slot heading text, read with the stat key plus "Upgrade", for example "StrengthUpgrade"
  /// for a BuildingHealth slot.
  /// </summary>
  public List < string > StatTitles;
  /// <summary>
  /// Per-slot longer text, read with the stat key plus "UpgradeDescription". Its index has to match
  /// StatTypes like every other slot list.
  /// </summary>
  public List < string > StatDescriptions;
  /// <summary>
  /// Per-slot label followed by ": {0}". The {0} is a .NET composite-format placeholder, so the
  /// string suits string.Format with the stat value as the single argument, giving something like
  /// "Label: 42".
  /// </summary>
  public List < string > StatDescriptionsFinal;

  /// <summary>
  /// Key list for all lookups. GetStatPriceGold, GetStatPriceDiamonds, GetStatLvlRequirement and
  /// GetStatNum scan it and use the found index in the other lists. An entry added here without a
  /// matching entry in each other list shifts every later slot and makes lookups return another
  /// stat's data.
  /// </summary>
  public List < EStatType > StatTypes;
  /// <summary>
  /// One Gold array per slot, indexed by level. Every array built in SetupItem holds five entries,
  /// so valid levels are 0 to 4; GetStatPriceGold returns StatPricesGold[slot][nLevel].
  /// </summary>
  public List < Gold[] > StatPricesGold;
  /// <summary>
  /// One Diamonds array per slot, built and read exactly like StatPricesGold. GetStatPriceDiamonds
  /// indexes it with the slot found in StatTypes and the caller's level.
  /// </summary>
  public List < Diamonds[] > StatPricesDiamonds;
  /// <summary>
  /// One Stars array per slot, again five entries for levels 0 to 4, returned by
  /// GetStatLvlRequirement. It uses the same Stars type as the item-wide UnlockStarRequirement.
  /// </summary>
  public List < Stars[] > StatLvlRequirements;

  /// <summary>
  /// Starting value per slot, read from Global.Consts. Health, damage, speed, range and
  /// production-time defaults are added as read, while production-quantity and cost defaults go
  /// through GetSaferInt first.
  /// </summary>
  public List < FixedPoint > StatDefaultValues;
  /// <summary>
  /// Per-slot factor. In SetupItem it is 1 for every health, production-quantity and Price slot and
  /// for the CannonTower damage slot, above 1 for other damage, speed and range slots, and below 1
  /// for production-speed slots.
  /// </summary>
  public List < FixedPoint > StatMultipliers;
  /// <summary>
  /// Per-slot addend. In SetupItem every slot keeps one of multiplier and add neutral: where the
  /// multiplier is not 1 the add is 0, and where the multiplier is 1 the add is nonzero, positive
  /// for health, quantity and CannonTower damage and negative for every Price slot.
  /// </summary>
  public List < FixedPoint > StatAdds;

  /// <summary>
  /// Item-wide Gold cost, set once by the matching case. It is a single value, not a per-level
  /// array, and is left unassigned when SetupItem finds no case.
  /// </summary>
  public Gold UnlockPriceGold;
  /// <summary>
  /// Item-wide Diamonds cost, set beside UnlockPriceGold in each case, with the same unassigned
  /// result when no case matches.
  /// </summary>
  public Diamonds UnlockPriceDiamonds;
  /// <summary>
  /// Item-wide Stars value, set in each case next to the two unlock prices.
  /// </summary>
  public Stars UnlockStarRequirement;

  /// <summary>
  /// Text source for every GetText call in SetupItem. It must be assigned before SetupItem runs,
  /// and being protected lets derived types reach it too.
  /// </summary>
  protected Texts m_texts;

  /// <summary>
  /// Order matters here: m_texts is stored first and all eleven lists are created before SetupItem
  /// runs, since SetupItem calls GetText on m_texts and Add on every list. Running SetupItem
  /// earlier would throw a NullReferenceException on the first such call.
  /// </summary>
  public ItemUpgrade( Texts texts, EMarketplaceItem eMarketItem )
  {
    // Stored before any GetText call in SetupItem; a null texts argument would make the first
    // GetText call in a matching case throw.
    m_texts = texts;
    // Created empty so SetupItem can append; after a matching case it holds four entries, and for
    // an item with no case it stays empty, so every lookup then fails.
    StatTypes = new List < EStatType >();
    StatNames = new List < string >();
    StatTitles = new List < string >();
    StatDescriptions = new List < string >();
    StatDescriptionsFinal = new List < string >();
    StatPricesGold = new List < Gold[] >();
    StatPricesDiamonds = new List < Diamonds[] >();
    StatLvlRequirements = new List < Stars[] >();
    StatDefaultValues = new List < FixedPoint >();
    StatMultipliers = new List < FixedPoint >();
    StatAdds = new List < FixedPoint >();
    // Runs last, after every list exists. It fills the lists for eMarketItem, and the instance is
    // usable for lookups only once it returns.
    SetupItem( eMarketItem );
  }

  /// <summary>
  /// Scans StatTypes from slot 0 and returns from the first match, so only the first slot of a type
  /// is ever read. Example: for Building_Castle, GetStatPriceGold(EStatType.ProductionSpeed, 2)
  /// passes slots 0 and 1, matches slot 2 and returns StatPricesGold[2][2], the third Gold in that
  /// slot's array. An nLevel below 0 or above 4 makes the array index throw
  /// IndexOutOfRangeException after the match.
  /// </summary>
  public Gold GetStatPriceGold( EStatType eType, int nLevel )
  {
    for ( int a = 0; a < StatTypes.Count; a++ )
    {
      if ( StatTypes[ a ] == eType )
        return StatPricesGold[ a ][ nLevel ];
    }

    // Reached only when no slot has eType, for example ProductionSpeed on a warrior item, or on
    // any item whose SetupItem call matched no case and left StatTypes empty.
    throw new System.Exception( "Item not found when looking for Gold counts." );
  }

  /// <summary>
  /// Same scan as GetStatPriceGold but reads StatPricesDiamonds. Example: for Warrior_Mercenary,
  /// GetStatPriceDiamonds(EStatType.WarriorSpeed, 0) matches slot 2 and returns the first Diamonds
  /// of that slot's array.
  /// </summary>
  public Diamonds GetStatPriceDiamonds( EStatType eType, int nLevel )
  {
    for ( int a = 0; a < StatTypes.Count; a++ )
    {
      if ( StatTypes[ a ] == eType )
        return StatPricesDiamonds[ a ][ nLevel ];
    }

    // Thrown after the whole scan fails; it is a plain System.Exception, so a caller catching a
    // narrower type will not see it.
    throw new System.Exception( "Item not found when looking for Diamonds counts." );
  }

  /// <summary>
  /// Same first-match scan over StatLvlRequirements. Example: for Warrior_Goblin,
  /// GetStatLvlRequirement(EStatType.Price, 4) skips slots 0 to 2, matches slot 3 and returns the
  /// fifth and last Stars in that slot's array.
  /// </summary>
  public Stars GetStatLvlRequirement( EStatType eType, int nLevel )
  {
    for ( int a = 0; a < StatTypes.Count; a++ )
    {
      if ( StatTypes[ a ] == eType )
        return StatLvlRequirements[ a ][ nLevel ];
    }

    // Thrown when eType is absent, under the same conditions as the two price getters.
    throw new System.Exception( "Item not found when looking for Stars counts." );
  }

  /// <summary>
  /// Returns the slot index of the first match. Example: for Warrior_Knight, WarriorSpeed gives 2
  /// and Price gives 3. Unlike the three getters it does not throw on a miss: it returns 0, the
  /// same value as a real match in the health slot, so a caller cannot tell a missing type from
  /// slot 0.
  /// </summary>
  public int GetStatNum( EStatType eType )
  {
    for ( int a = 0; a < StatTypes.Count; a++ )
    {
      if ( StatTypes[ a ] == eType )
        return a;
    }

    // A miss lands here after the whole scan, including the empty-list case, and the result points
    // at slot 0.
    return 0;
  }

  /// <summary>
  /// Appends to the lists without clearing them. A second call adds another four slots, leaving
  /// eight; the Get methods still return data from the first set, because their scans stop at the
  /// first match. Unlike the constructor it can be called from outside, but it relies on the lists
  /// and m_texts already being in place.
  /// </summary>
  public void SetupItem( EMarketplaceItem eItem )
  {
    // Each case sets Name, DescriptionsText and the three unlock values, then adds four slots in a
    // fixed order: a health type at slot 0, two item-specific types at slots 1 and 2, and Price at
    // slot 3. No default branch exists, so an item without a case leaves the instance with empty
    // lists and null texts.
    switch( eItem )
    {
    // Castle layout: slot 0 BuildingHealth, 1 ProductionQuantity, 2 ProductionSpeed, 3 Price.
    // Building_Cottage, Building_Temple, Building_MainCamp, Building_Butchery and Building_Trap
    // add the same four types in the same order, so a slot index found for one of these items is
    // valid for the others.
    case EMarketplaceItem.Building_Castle:
      {
        // Name and description come from keys read here, so changing the Texts content changes
        // what is shown without touching this code.
        Name = m_texts.GetText( "Castle" );
        DescriptionsText = m_texts.GetText( "CastleDescription" );

        // The unlock values are single constructor calls, separate from the per-slot level tables;
        // each case builds its own three.
        UnlockPriceGold = new Gold( 7, -7, "-1", "1" );
        UnlockPriceDiamonds = new Diamonds( -6, 6, "-1", "1" );
        UnlockStarRequirement = new Stars( -4, 4, "-1", "1" );

        // Slot 0 for this item. Adding a type here needs one Add to every other slot list before
        // the next StatTypes.Add, or later indices drift.
        StatTypes.Add( EStatType.BuildingHealth );
        StatNames.Add( m_texts.GetText( "Strength" ) );
        StatTitles.Add( m_texts.GetText( "StrengthUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "StrengthUpgradeDescription" ) );
        // Built by concatenation at setup time, so the label is fixed when the item is built; only
        // the {0} value is filled in later.
        StatDescriptionsFinal.Add( m_texts.GetText( "Strength" ) + ": {0}" );
        // Five Gold entries, levels 0 to 4 of slot 0; GetStatPriceGold(BuildingHealth, n) returns
        // the entry at index n.
        StatPricesGold.Add( new Gold[] { new Gold( -2995, 4495, "1499", "1501" ),
          new Gold( -12009, 16009, "3999", "4001" ), new Gold( 39991, -29991, "9999", "10001" ),
          new Gold( 103996, -77996, "25999", "26001" ), new Gold( 400003, -360003, "39999", "40001" ) } );
        // Diamonds table for slot 0 in the same level order as the Gold table above it.
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -9, 11, "1", "3" ), new Diamonds( -35, 39, "3", "5" ),
          new Diamonds( -70, 78, "7", "9" ), new Diamonds( 147, -130, "16", "18" ),
          new Diamonds( 241, -216, "24", "26" ) } );
        // Stars table for slot 0, again five entries, read by GetStatLvlRequirement.
        StatLvlRequirements.Add( new Stars[] { new Stars( -21, 24, "2", "4" ), new Stars( 62, -47, "14", "16" ),
          new Stars( -146, 181, "34", "36" ), new Stars( 622, -552, "69", "71" ),
          new Stars( -460, 550, "89", "91" ) } );

        // Health default taken straight from the LevelObjs.HP constant with no GetSaferInt call,
        // unlike the production-quantity and cost defaults further down in this case.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.HP.Castle );
        // The int literal becomes a FixedPoint entry, so FixedPoint takes an implicit conversion
        // from it; the float literals in later slots rely on the same kind of conversion.
        StatMultipliers.Add( 1 );
        // Health slot: multiplier 1 with a nonzero add of 100.
        StatAdds.Add( 100 );

        // Slot 1. ProductionQuantity is labeled with the "Food" texts for this item.
        StatTypes.Add( EStatType.ProductionQuantity );
        StatNames.Add( m_texts.GetText( "Food" ) );
        StatTitles.Add( m_texts.GetText( "FoodUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "FoodUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Food" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -5992, 6992, "999", "1001" ), new Gold( -24994, 27494, "2499", "2501" ),
          new Gold( 49003, -42003, "6999", "7001" ), new Gold( 111998, -95998, "15999", "16001" ),
          new Gold( 110009, -88009, "21999", "22001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 0, 1, "0", "2" ), new Diamonds( 8, -5, "2", "4" ),
          new Diamonds( 14, -8, "5", "7" ), new Diamonds( 103, -91, "11", "13" ),
          new Diamonds( -81, 96, "14", "16" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 3, -3, "-1", "1" ), new Stars( 23, -16, "6", "8" ),
          new Stars( 173, -153, "19", "21" ), new Stars( 138, -93, "44", "46" ),
          new Stars( -531, 591, "59", "61" ) } );

        // The production-quantity constant goes through GetSaferInt before being stored as a
        // FixedPoint, the same way the Price default does at the end of this case.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.Production.Resources.Castle.GetSaferInt() );
        StatMultipliers.Add( 1 );
        StatAdds.Add( 3 );

        // Slot 2; ProductionSpeed pairs with a production-time constant as its default.
        StatTypes.Add( EStatType.ProductionSpeed );
        StatNames.Add( m_texts.GetText( "Production" ) );
        StatTitles.Add( m_texts.GetText( "ProductionUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "ProductionUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Production" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -9002, 10002, "999", "1001" ), new Gold( 14993, -11993, "2999", "3001" ),
          new Gold( -63996, 71996, "7999", "8001" ), new Gold( -180008, 198008, "17999", "18001" ),
          new Gold( -99993, 124993, "24999", "25001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -2, 3, "0", "2" ), new Diamonds( -17, 20, "2", "4" ),
          new Diamonds( 33, -26, "6", "8" ), new Diamonds( 86, -73, "12", "14" ),
          new Diamonds( -61, 78, "16", "18" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 9, -9, "-1", "1" ), new Stars( 22, -12, "9", "11" ),
          new Stars( -192, 217, "24", "26" ), new Stars( -310, 370, "59", "61" ),
          new Stars( -567, 647, "79", "81" ) } );

        // Default read from Production.Time, stored without conversion.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.Production.Time.Castle );
        // A multiplier below 1 with a zero add, the pattern every ProductionSpeed slot in
        // SetupItem follows.
        StatMultipliers.Add( 0.95f );
        StatAdds.Add( 0 );

        // Slot 3, Price, the last slot of every case, so GetStatNum(EStatType.Price) returns 3 for
        // each item set up here.
        StatTypes.Add( EStatType.Price );
        StatNames.Add( m_texts.GetText( "Price" ) );
        StatTitles.Add( m_texts.GetText( "PriceUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "PriceUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Price" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( 7205, -6005, "1199", "1201" ), new Gold( -19995, 23995, "3999", "4001" ),
          new Gold( -69995, 79995, "9999", "10001" ), new Gold( 129990, -103990, "25999", "26001" ),
          new Gold( 119995, -79995, "39999", "40001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -20, 22, "1", "3" ), new Diamonds( -9, 13, "3", "5" ),
          new Diamonds( 69, -61, "7", "9" ), new Diamonds( -100, 115, "14", "16" ),
          new Diamonds( -152, 172, "19", "21" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 7, -7, "-1", "1" ), new Stars( 28, -22, "5", "7" ),
          new Stars( -103, 119, "15", "17" ), new Stars( 244, -208, "35", "37" ),
          new Stars( 427, -379, "47", "49" ) } );

        // Cost default goes through GetSaferInt, like every Price default in SetupItem.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.Cost.Castle.GetSaferInt() );
        StatMultipliers.Add( 1 );
        // Price slot: multiplier 1 with a negative add, here -60.
        StatAdds.Add( -60 );
        // Each case section ends in break, because C# does not let control fall into the next
        // case.
        break;
      }

    // Cottage uses the Castle layout: BuildingHealth, ProductionQuantity, ProductionSpeed, Price
    // at slots 0 to 3. Only texts, tables and constants differ.
    case EMarketplaceItem.Building_Cottage:
      {
        // The key is the plural "Cottages", and the description key follows from it.
        Name = m_texts.GetText( "Cottages" );
        DescriptionsText = m_texts.GetText( "CottagesDescription" );
        
        // Unlock values for this item, independent of the Castle ones.
        UnlockPriceGold = new Gold( -2, 2, "-1", "1" );
        UnlockPriceDiamonds = new Diamonds( -5, 5, "-1", "1" );
        UnlockStarRequirement = new Stars( 8, -8, "-1", "1" );

        // Slot 0, labeled with the same "Strength" texts as every BuildingHealth slot in
        // SetupItem.
        StatTypes.Add( EStatType.BuildingHealth );
        StatNames.Add( m_texts.GetText( "Strength" ) );
        StatTitles.Add( m_texts.GetText( "StrengthUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "StrengthUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Strength" ) + ": {0}" );
        // Gold table for slot 0, five levels, used by GetStatPriceGold(BuildingHealth, n).
        StatPricesGold.Add( new Gold[] { new Gold( -2498, 2998, "499", "501" ), new Gold( 2390, -1190, "1199", "1201" ),
          new Gold( 23995, -20995, "2999", "3001" ), new Gold( -42003, 49003, "6999", "7001" ),
          new Gold( -90003, 100003, "9999", "10001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 2, -1, "0", "2" ), new Diamonds( 13, -11, "1", "3" ),
          new Diamonds( -22, 26, "3", "5" ), new Diamonds( 76, -68, "7", "9" ),
          new Diamonds( 95, -85, "9", "11" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -10, 10, "-1", "1" ), new Stars( 16, -6, "9", "11" ),
          new Stars( 259, -234, "24", "26" ), new Stars( 417, -357, "59", "61" ),
          new Stars( 638, -558, "79", "81" ) } );

        // Default read from LevelObjs.HP.Cottage without GetSaferInt.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.HP.Cottage );
        StatMultipliers.Add( 1 );
        // Health add of 10, with multiplier 1.
        StatAdds.Add( 10 );

        // Slot 1, again the "Food" texts.
        StatTypes.Add( EStatType.ProductionQuantity );
        StatNames.Add( m_texts.GetText( "Food" ) );
        StatTitles.Add( m_texts.GetText( "FoodUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "FoodUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Food" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -3010, 4010, "999", "1001" ), new Gold( -4999, 7499, "2499", "2501" ),
          new Gold( 21006, -14006, "6999", "7001" ), new Gold( -127995, 143995, "15999", "16001" ),
          new Gold( -176004, 198004, "21999", "22001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -15, 16, "0", "2" ), new Diamonds( 33, -30, "2", "4" ),
          new Diamonds( 14, -8, "5", "7" ), new Diamonds( -29, 41, "11", "13" ),
          new Diamonds( -80, 95, "14", "16" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 4, -4, "-1", "1" ), new Stars( -33, 40, "6", "8" ),
          new Stars( -147, 167, "19", "21" ), new Stars( 320, -275, "44", "46" ),
          new Stars( -177, 237, "59", "61" ) } );

        // Quantity default via GetSaferInt, as in the Castle case.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.Production.Resources.Cottage.GetSaferInt() );
        StatMultipliers.Add( 1 );
        // Quantity add of 1, with multiplier 1.
        StatAdds.Add( 1 );

        // Slot 2, production speed.
        StatTypes.Add( EStatType.ProductionSpeed );
        StatNames.Add( m_texts.GetText( "Production" ) );
        StatTitles.Add( m_texts.GetText( "ProductionUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "ProductionUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Production" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -6002, 7002, "999", "1001" ), new Gold( -27006, 30006, "2999", "3001" ),
          new Gold( 63995, -55995, "7999", "8001" ), new Gold( -35999, 53999, "17999", "18001" ),
          new Gold( 175009, -150009, "24999", "25001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 3, -2, "0", "2" ), new Diamonds( 29, -26, "2", "4" ),
          new Diamonds( 25, -18, "6", "8" ), new Diamonds( 95, -82, "12", "14" ),
          new Diamonds( -111, 128, "16", "18" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -3, 3, "-1", "1" ), new Stars( 91, -81, "9", "11" ),
          new Stars( 209, -184, "24", "26" ), new Stars( 367, -307, "59", "61" ),
          new Stars( 566, -486, "79", "81" ) } );

        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.Production.Time.Cottage );
        // Multiplier 0.95 and add 0, the same pair as the Castle speed slot.
        StatMultipliers.Add( 0.95f );
        StatAdds.Add( 0 );

        // Slot 3, Price.
        StatTypes.Add( EStatType.Price );
        StatNames.Add( m_texts.GetText( "Price" ) );
        StatTitles.Add( m_texts.GetText( "PriceUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "PriceUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Price" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -10804, 12004, "1199", "1201" ), new Gold( 11995, -7995, "3999", "4001" ),
          new Gold( -99992, 109992, "9999", "10001" ), new Gold( -259994, 285994, "25999", "26001" ),
          new Gold( 399990, -359990, "39999", "40001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 10, -8, "1", "3" ), new Diamonds( -35, 39, "3", "5" ),
          new Diamonds( 29, -21, "7", "9" ), new Diamonds( 152, -137, "14", "16" ),
          new Diamonds( -190, 210, "19", "21" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -10, 10, "-1", "1" ), new Stars( -25, 31, "5", "7" ),
          new Stars( -56, 72, "15", "17" ), new Stars( 331, -295, "35", "37" ),
          new Stars( 152, -104, "47", "49" ) } );

        // Cost default via GetSaferInt from LevelObjs.Cost.Cottage.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.Cost.Cottage.GetSaferInt() );
        StatMultipliers.Add( 1 );
        // Price add of -15.
        StatAdds.Add( -15 );
        break;
      }

    // Temple uses the Castle slot order, but slot 1 is shown with the "Faith" texts.
    case EMarketplaceItem.Building_Temple:
      {
        Name = m_texts.GetText( "Temples" );
        DescriptionsText = m_texts.GetText( "TemplesDescription" );

        // Unlock values for the Temple; each case builds all three from its own arguments.
        UnlockPriceGold = new Gold( -240010, 270010, "29999", "30001" );
        UnlockPriceDiamonds = new Diamonds( 230, -205, "24", "26" );
        UnlockStarRequirement = new Stars( -45, 50, "4", "6" );

        // Slot 0, BuildingHealth.
        StatTypes.Add( EStatType.BuildingHealth );
        StatNames.Add( m_texts.GetText( "Strength" ) );
        StatTitles.Add( m_texts.GetText( "StrengthUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "StrengthUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Strength" ) + ": {0}" );
        // Gold levels 0 to 4 for the Temple health slot.
        StatPricesGold.Add( new Gold[] { new Gold( 6304, -5604, "699", "701" ), new Gold( 3993, -1993, "1999", "2001" ),
          new Gold( -24007, 30007, "5999", "6001" ), new Gold( -29992, 44992, "14999", "15001" ),
          new Gold( 74992, -49992, "24999", "25001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 12, -11, "0", "2" ), new Diamonds( -7, 10, "2", "4" ),
          new Diamonds( -22, 28, "5", "7" ), new Diamonds( -101, 113, "11", "13" ),
          new Diamonds( 144, -129, "14", "16" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 3, -3, "-1", "1" ), new Stars( 23, -13, "9", "11" ),
          new Stars( 145, -120, "24", "26" ), new Stars( 542, -482, "59", "61" ),
          new Stars( 471, -391, "79", "81" ) } );

        // Health default from LevelObjs.HP.Temple.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.HP.Temple );
        StatMultipliers.Add( 1 );
        // Health add of 20.
        StatAdds.Add( 20 );

        // Slot 1 keeps the ProductionQuantity type, so lookups use that type, while the texts
        // shown are "Faith" and "FaithUpgrade".
        StatTypes.Add( EStatType.ProductionQuantity );
        StatNames.Add( m_texts.GetText( "Faith" ) );
        StatTitles.Add( m_texts.GetText( "FaithUpgrade" ) );
        // The description is read with the "FoodUpgradeDescription" key, the same key the Food
        // slots use.
        StatDescriptions.Add( m_texts.GetText( "FoodUpgradeDescription" ) );
        // The final string uses the "Faith" label in front of ": {0}".
        StatDescriptionsFinal.Add( m_texts.GetText( "Faith" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( 6004, -5004, "999", "1001" ), new Gold( 22496, -19996, "2499", "2501" ),
          new Gold( -63004, 70004, "6999", "7001" ), new Gold( -47992, 63992, "15999", "16001" ),
          new Gold( 198008, -176008, "21999", "22001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -11, 12, "0", "2" ), new Diamonds( -19, 22, "2", "4" ),
          new Diamonds( 50, -44, "5", "7" ), new Diamonds( 22, -10, "11", "13" ),
          new Diamonds( -40, 55, "14", "16" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 5, -5, "-1", "1" ), new Stars( 19, -12, "6", "8" ),
          new Stars( -196, 216, "19", "21" ), new Stars( -413, 458, "44", "46" ),
          new Stars( -115, 175, "59", "61" ) } );

        // Quantity default via GetSaferInt from Production.Resources.Temple.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.Production.Resources.Temple.GetSaferInt() );
        StatMultipliers.Add( 1 );
        // Quantity add of 2.
        StatAdds.Add( 2 );

        // Slot 2, production speed, default read from Production.Time.Temple.
        StatTypes.Add( EStatType.ProductionSpeed );
        StatNames.Add( m_texts.GetText( "Production" ) );
        StatTitles.Add( m_texts.GetText( "ProductionUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "ProductionUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Production" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -8002, 9002, "999", "1001" ), new Gold( -29993, 32993, "2999", "3001" ),
          new Gold( 16001, -8001, "7999", "8001" ), new Gold( 36007, -18007, "17999", "18001" ),
          new Gold( 99997, -74997, "24999", "25001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -12, 13, "0", "2" ), new Diamonds( -24, 27, "2", "4" ),
          new Diamonds( 22, -15, "6", "8" ), new Diamonds( 98, -85, "12", "14" ),
          new Diamonds( 174, -157, "16", "18" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 1, -1, "-1", "1" ), new Stars( 75, -65, "9", "11" ),
          new Stars( 146, -121, "24", "26" ), new Stars( -539, 599, "59", "61" ),
          new Stars( 470, -390, "79", "81" ) } );

        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.Production.Time.Temple );
        // Multiplier 0.95, add 0.
        StatMultipliers.Add( 0.95f );
        StatAdds.Add( 0 );

        // Slot 3, Price.
        StatTypes.Add( EStatType.Price );
        StatNames.Add( m_texts.GetText( "Price" ) );
        StatTitles.Add( m_texts.GetText( "PriceUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "PriceUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Price" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -5998, 7198, "1199", "1201" ), new Gold( -19999, 23999, "3999", "4001" ),
          new Gold( 49996, -39996, "9999", "10001" ), new Gold( -51993, 77993, "25999", "26001" ),
          new Gold( 200007, -160007, "39999", "40001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 23, -21, "1", "3" ), new Diamonds( -44, 48, "3", "5" ),
          new Diamonds( 49, -41, "7", "9" ), new Diamonds( 143, -128, "14", "16" ),
          new Diamonds( 118, -98, "19", "21" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 1, -1, "-1", "1" ), new Stars( 14, -8, "5", "7" ),
          new Stars( -126, 142, "15", "17" ), new Stars( -213, 249, "35", "37" ),
          new Stars( -102, 150, "47", "49" ) } );

        // Cost default via GetSaferInt.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.Cost.Temple.GetSaferInt() );
        StatMultipliers.Add( 1 );
        // Price add of -30.
        StatAdds.Add( -30 );
        break;
      }

    // Mercenary is the first warrior layout: slot 0 WarriorHealth, 1 WarriorsDamage, 2
    // WarriorSpeed, 3 Price. Knight, Paladin, ChiefPaladin, Goblin, Orc, Mutant and SuperMutant
    // follow it, so a building type such as ProductionSpeed makes the price getters throw for
    // these items.
    case EMarketplaceItem.Warrior_Mercenary:
      {
        // Warrior names and descriptions use the same key pattern as buildings.
        Name = m_texts.GetText( "Mercenaries" );
        DescriptionsText = m_texts.GetText( "MercenariesDescription" );

        // Unlock values for the Mercenary.
        UnlockPriceGold = new Gold( 6, -6, "-1", "1" );
        UnlockPriceDiamonds = new Diamonds( -6, 6, "-1", "1" );
        UnlockStarRequirement = new Stars( 6, -6, "-1", "1" );

        // Slot 0 uses WarriorHealth with the "Health" texts, not BuildingHealth.
        StatTypes.Add( EStatType.WarriorHealth );
        StatNames.Add( m_texts.GetText( "Health" ) );
        StatTitles.Add( m_texts.GetText( "HealthUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "HealthUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Health" ) + ": {0}" );
        // Gold levels 0 to 4 for the Mercenary health slot.
        StatPricesGold.Add( new Gold[] { new Gold( 4509, -4009, "499", "501" ), new Gold( 9994, -8994, "999", "1001" ),
          new Gold( 14993, -11993, "2999", "3001" ), new Gold( 49007, -42007, "6999", "7001" ),
          new Gold( -20010, 30010, "9999", "10001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -14, 15, "0", "2" ), new Diamonds( -19, 21, "1", "3" ),
          new Diamonds( 30, -26, "3", "5" ), new Diamonds( -12, 20, "7", "9" ),
          new Diamonds( 23, -13, "9", "11" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -7, 7, "-1", "1" ), new Stars( 34, -29, "4", "6" ),
          new Stars( -92, 107, "14", "16" ), new Stars( 231, -201, "29", "31" ),
          new Stars( -159, 199, "39", "41" ) } );

        // Warrior defaults come from Global.Consts.Battle.Warriors, not LevelObjs.
        StatDefaultValues.Add( Global.Consts.Battle.Warriors.HP.Mercenary );
        StatMultipliers.Add( 1 );
        // Health add of 2, with multiplier 1.
        StatAdds.Add( 2 );

        // Slot 1. The type name is WarriorsDamage, plural, unlike WarriorHealth and WarriorSpeed.
        StatTypes.Add( EStatType.WarriorsDamage );
        StatNames.Add( m_texts.GetText( "Damage" ) );
        StatTitles.Add( m_texts.GetText( "DamageUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "DamageUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Damage" ) + ": {0}" );
        // Gold levels 0 to 4 for the damage slot.
        StatPricesGold.Add( new Gold[] { new Gold( -49997, 54997, "4999", "5001" ), new Gold( 23992, -11992, "11999", "12001" ),
          new Gold( -50005, 75005, "24999", "25001" ), new Gold( -450006, 495006, "44999", "45001" ),
          new Gold( 110001, -55001, "54999", "55001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -22, 25, "2", "4" ), new Diamonds( 36, -31, "4", "6" ),
          new Diamonds( -82, 90, "7", "9" ), new Diamonds( -178, 195, "16", "18" ),
          new Diamonds( 76, -56, "19", "21" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -20, 23, "2", "4" ), new Stars( -82, 92, "9", "11" ),
          new Stars( 163, -143, "19", "21" ), new Stars( -295, 345, "49", "51" ),
          new Stars( -271, 341, "69", "71" ) } );

        // Damage default is read from MercenaryMax under Weapons.Damage, added without conversion.
        StatDefaultValues.Add( Global.Consts.Battle.Warriors.Weapons.Damage.MercenaryMax );
        // Damage grows through a multiplier, 1.05, with add 0.
        StatMultipliers.Add( 1.05f );
        StatAdds.Add( 0 );

        // Slot 2, WarriorSpeed.
        StatTypes.Add( EStatType.WarriorSpeed );
        StatNames.Add( m_texts.GetText( "Speed" ) );
        StatTitles.Add( m_texts.GetText( "SpeedUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "SpeedUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Speed" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -10497, 11997, "1499", "1501" ), new Gold( -20008, 25008, "4999", "5001" ),
          new Gold( -119995, 131995, "11999", "12001" ), new Gold( 135004, -108004, "26999", "27001" ),
          new Gold( 349997, -314997, "34999", "35001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 1, 1, "1", "3" ), new Diamonds( -55, 60, "4", "6" ),
          new Diamonds( 108, -98, "9", "11" ), new Diamonds( -31, 51, "19", "21" ),
          new Diamonds( -81, 106, "24", "26" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 8, -8, "-1", "1" ), new Stars( 84, -74, "9", "11" ),
          new Stars( 57, -32, "24", "26" ), new Stars( 354, -294, "59", "61" ),
          new Stars( -360, 430, "69", "71" ) } );

        // Speed default from Warriors.Speed.Mercenary.
        StatDefaultValues.Add( Global.Consts.Battle.Warriors.Speed.Mercenary );
        // Speed multiplier 1.06 with add 0.
        StatMultipliers.Add( 1.06f );
        StatAdds.Add( 0 );

        // Slot 3, Price.
        StatTypes.Add( EStatType.Price );
        StatNames.Add( m_texts.GetText( "Price" ) );
        StatTitles.Add( m_texts.GetText( "PriceUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "PriceUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Price" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( 4205, -3505, "699", "701" ), new Gold( 14004, -12004, "1999", "2001" ),
          new Gold( -28008, 32008, "3999", "4001" ), new Gold( -71994, 79994, "7999", "8001" ),
          new Gold( -60009, 72009, "11999", "12001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 3, -2, "0", "2" ), new Diamonds( 22, -20, "1", "3" ),
          new Diamonds( -48, 53, "4", "6" ), new Diamonds( 31, -21, "9", "11" ),
          new Diamonds( -144, 159, "14", "16" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -10, 10, "-1", "1" ), new Stars( 49, -43, "5", "7" ),
          new Stars( 39, -23, "15", "17" ), new Stars( 357, -321, "35", "37" ),
          new Stars( 135, -87, "47", "49" ) } );

        // Cost default via GetSaferInt from Warriors.Cost.Mercenary.
        StatDefaultValues.Add( Global.Consts.Battle.Warriors.Cost.Mercenary.GetSaferInt() );
        StatMultipliers.Add( 1 );
        // Price add of -16.
        StatAdds.Add( -16 );
        break;
      }

    // Knight uses the warrior layout. GetStatNum(EStatType.WarriorsDamage) returns 1 here, and
    // GetStatNum(EStatType.ProductionSpeed) returns 0 because the type is missing.
    case EMarketplaceItem.Warrior_Knight:
      {
        Name = m_texts.GetText( "Knights" );
        DescriptionsText = m_texts.GetText( "KnightsDescription" );

        // Unlock values for the Knight.
        UnlockPriceGold = new Gold( -239996, 279996, "39999", "40001" );
        UnlockPriceDiamonds = new Diamonds( 141, -91, "49", "51" );
        UnlockStarRequirement = new Stars( -329, 369, "39", "41" );

        // Slot 0, WarriorHealth.
        StatTypes.Add( EStatType.WarriorHealth );
        StatNames.Add( m_texts.GetText( "Health" ) );
        StatTitles.Add( m_texts.GetText( "HealthUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "HealthUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Health" ) + ": {0}" );
        // Gold levels 0 to 4 for the health slot.
        StatPricesGold.Add( new Gold[] { new Gold( 4208, -3508, "699", "701" ), new Gold( 16007, -14007, "1999", "2001" ),
          new Gold( 35990, -29990, "5999", "6001" ), new Gold( -89999, 104999, "14999", "15001" ),
          new Gold( 224998, -199998, "24999", "25001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -1, 2, "0", "2" ), new Diamonds( -27, 30, "2", "4" ),
          new Diamonds( -53, 59, "5", "7" ), new Diamonds( -78, 90, "11", "13" ),
          new Diamonds( 87, -72, "14", "16" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -4, 4, "-1", "1" ), new Stars( 35, -25, "9", "11" ),
          new Stars( -85, 110, "24", "26" ), new Stars( 129, -69, "59", "61" ),
          new Stars( 247, -167, "79", "81" ) } );

        // Health default from Warriors.HP.Knight.
        StatDefaultValues.Add( Global.Consts.Battle.Warriors.HP.Knight );
        StatMultipliers.Add( 1 );
        // Health add of 5.
        StatAdds.Add( 5 );

        // Slot 1, WarriorsDamage.
        StatTypes.Add( EStatType.WarriorsDamage );
        StatNames.Add( m_texts.GetText( "Damage" ) );
        StatTitles.Add( m_texts.GetText( "DamageUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "DamageUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Damage" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( 27993, -20993, "6999", "7001" ), new Gold( -200008, 220008, "19999", "20001" ),
          new Gold( -80002, 120002, "39999", "40001" ), new Gold( -324996, 389996, "64999", "65001" ),
          new Gold( 159997, -79997, "79999", "80001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 16, -13, "2", "4" ), new Diamonds( -31, 38, "6", "8" ),
          new Diamonds( 98, -86, "11", "13" ), new Diamonds( -162, 184, "21", "23" ),
          new Diamonds( 206, -181, "24", "26" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 46, -41, "4", "6" ), new Stars( 73, -61, "11", "13" ),
          new Stars( 153, -123, "29", "31" ), new Stars( -578, 643, "64", "66" ),
          new Stars( -685, 770, "84", "86" ) } );

        // Damage default from KnightMax.
        StatDefaultValues.Add( Global.Consts.Battle.Warriors.Weapons.Damage.KnightMax );
        // Damage multiplier 1.05, add 0.
        StatMultipliers.Add( 1.05f );
        StatAdds.Add( 0 );

        // Slot 2, WarriorSpeed.
        StatTypes.Add( EStatType.WarriorSpeed );
        StatNames.Add( m_texts.GetText( "Speed" ) );
        StatTitles.Add( m_texts.GetText( "SpeedUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "SpeedUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Speed" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -18003, 20003, "1999", "2001" ), new Gold( -40008, 45008, "4999", "5001" ),
          new Gold( 36002, -24002, "11999", "12001" ), new Gold( -135010, 162010, "26999", "27001" ),
          new Gold( -174992, 209992, "34999", "35001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 6, -4, "1", "3" ), new Diamonds( 33, -28, "4", "6" ),
          new Diamonds( 51, -41, "9", "11" ), new Diamonds( 130, -110, "19", "21" ),
          new Diamonds( -132, 157, "24", "26" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -10, 10, "-1", "1" ), new Stars( -63, 73, "9", "11" ),
          new Stars( -94, 119, "24", "26" ), new Stars( -357, 417, "59", "61" ),
          new Stars( -567, 637, "69", "71" ) } );

        // Speed default from Warriors.Speed.Knight.
        StatDefaultValues.Add( Global.Consts.Battle.Warriors.Speed.Knight );
        // Speed multiplier 1.06, add 0.
        StatMultipliers.Add( 1.06f );
        StatAdds.Add( 0 );

        // Slot 3, Price.
        StatTypes.Add( EStatType.Price );
        StatNames.Add( m_texts.GetText( "Price" ) );
        StatTitles.Add( m_texts.GetText( "PriceUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "PriceUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Price" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -14997, 16497, "1499", "1501" ), new Gold( -24004, 28004, "3999", "4001" ),
          new Gold( -80996, 89996, "8999", "9001" ), new Gold( -182004, 208004, "25999", "26001" ),
          new Gold( 319998, -279998, "39999", "40001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 12, -11, "0", "2" ), new Diamonds( 6, -3, "2", "4" ),
          new Diamonds( 10, -3, "6", "8" ), new Diamonds( -92, 107, "14", "16" ),
          new Diamonds( -124, 144, "19", "21" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -9, 9, "-1", "1" ), new Stars( -12, 18, "5", "7" ),
          new Stars( 97, -81, "15", "17" ), new Stars( 187, -151, "35", "37" ),
          new Stars( 343, -295, "47", "49" ) } );

        // Cost default via GetSaferInt.
        StatDefaultValues.Add( Global.Consts.Battle.Warriors.Cost.Knight.GetSaferInt() );
        StatMultipliers.Add( 1 );
        // Price add of -32.
        StatAdds.Add( -32 );
        break;
      }

    // Paladin, warrior layout.
    case EMarketplaceItem.Warrior_Paladin:
      {
        Name = m_texts.GetText( "Paladins" );
        DescriptionsText = m_texts.GetText( "PaladinsDescription" );

        // Unlock values for the Paladin.
        UnlockPriceGold = new Gold( 400004, -320004, "79999", "80001" );
        UnlockPriceDiamonds = new Diamonds( 620, -550, "69", "71" );
        UnlockStarRequirement = new Stars( 637, -557, "79", "81" );

        // Slot 0, WarriorHealth.
        StatTypes.Add( EStatType.WarriorHealth );
        StatNames.Add( m_texts.GetText( "Health" ) );
        StatTitles.Add( m_texts.GetText( "HealthUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "HealthUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Health" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( 2992, -1492, "1499", "1501" ), new Gold( -22491, 26991, "4499", "4501" ),
          new Gold( -69992, 79992, "9999", "10001" ), new Gold( 180002, -162002, "17999", "18001" ),
          new Gold( 219998, -197998, "21999", "22001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -3, 4, "0", "2" ), new Diamonds( 56, -51, "4", "6" ),
          new Diamonds( 81, -71, "9", "11" ), new Diamonds( 45, -25, "19", "21" ),
          new Diamonds( 129, -104, "24", "26" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -2, 2, "-1", "1" ), new Stars( 95, -85, "9", "11" ),
          new Stars( 240, -215, "24", "26" ), new Stars( -423, 483, "59", "61" ),
          new Stars( -358, 428, "69", "71" ) } );

        // Health default from Warriors.HP.Paladin.
        StatDefaultValues.Add( Global.Consts.Battle.Warriors.HP.Paladin );
        StatMultipliers.Add( 1 );
        // Health add of 20.
        StatAdds.Add( 20 );

        // Slot 1, WarriorsDamage.
        StatTypes.Add( EStatType.WarriorsDamage );
        StatNames.Add( m_texts.GetText( "Damage" ) );
        StatTitles.Add( m_texts.GetText( "DamageUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "DamageUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Damage" ) + ": {0}" );
        // Gold levels 0 to 4 for the damage slot; as with every table, a level outside 0 to 4
        // throws on lookup.
        StatPricesGold.Add( new Gold[] { new Gold( 47994, -39994, "7999", "8001" ), new Gold( -179995, 199995, "19999", "20001" ),
          new Gold( 319997, -279997, "39999", "40001" ), new Gold( -225009, 300009, "74999", "75001" ),
          new Gold( -799991, 899991, "99999", "100001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 8, -5, "2", "4" ), new Diamonds( -46, 54, "7", "9" ),
          new Diamonds( 68, -53, "14", "16" ), new Diamonds( 155, -130, "24", "26" ),
          new Diamonds( -248, 278, "29", "31" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 27, -22, "4", "6" ), new Stars( -42, 57, "14", "16" ),
          new Stars( 201, -161, "39", "41" ), new Stars( -489, 559, "69", "71" ),
          new Stars( -362, 452, "89", "91" ) } );

        // Damage default from PaladinMax.
        StatDefaultValues.Add( Global.Consts.Battle.Warriors.Weapons.Damage.PaladinMax );
        // Damage multiplier 1.05, add 0.
        StatMultipliers.Add( 1.05f );
        StatAdds.Add( 0 );

        // Slot 2, WarriorSpeed.
        StatTypes.Add( EStatType.WarriorSpeed );
        StatNames.Add( m_texts.GetText( "Speed" ) );
        StatTitles.Add( m_texts.GetText( "SpeedUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "SpeedUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Speed" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( 14007, -12007, "1999", "2001" ), new Gold( 15007, -10007, "4999", "5001" ),
          new Gold( -119997, 131997, "11999", "12001" ), new Gold( 108008, -81008, "26999", "27001" ),
          new Gold( 105004, -70004, "34999", "35001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -13, 15, "1", "3" ), new Diamonds( 32, -27, "4", "6" ),
          new Diamonds( 16, -6, "9", "11" ), new Diamonds( 35, -15, "19", "21" ),
          new Diamonds( -170, 195, "24", "26" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -10, 10, "-1", "1" ), new Stars( 34, -24, "9", "11" ),
          new Stars( -171, 196, "24", "26" ), new Stars( 532, -472, "59", "61" ),
          new Stars( 704, -634, "69", "71" ) } );

        // Speed default from Warriors.Speed.Paladin.
        StatDefaultValues.Add( Global.Consts.Battle.Warriors.Speed.Paladin );
        // Speed multiplier 1.06, add 0.
        StatMultipliers.Add( 1.06f );
        StatAdds.Add( 0 );

        // Slot 3, Price.
        StatTypes.Add( EStatType.Price );
        StatNames.Add( m_texts.GetText( "Price" ) );
        StatTitles.Add( m_texts.GetText( "PriceUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "PriceUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Price" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -12007, 14007, "1999", "2001" ), new Gold( 24990, -19990, "4999", "5001" ),
          new Gold( -69997, 79997, "9999", "10001" ), new Gold( -199999, 219999, "19999", "20001" ),
          new Gold( 50002, -25002, "24999", "25001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -6, 8, "1", "3" ), new Diamonds( 5, -1, "3", "5" ),
          new Diamonds( 39, -31, "7", "9" ), new Diamonds( -44, 61, "16", "18" ),
          new Diamonds( -145, 170, "24", "26" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -9, 9, "-1", "1" ), new Stars( 46, -40, "5", "7" ),
          new Stars( 116, -98, "17", "19" ), new Stars( -80, 116, "35", "37" ),
          new Stars( 100, -52, "47", "49" ) } );

        // Cost default via GetSaferInt.
        StatDefaultValues.Add( Global.Consts.Battle.Warriors.Cost.Paladin.GetSaferInt() );
        StatMultipliers.Add( 1 );
        // Price add of -40.
        StatAdds.Add( -40 );
        break;
      }

    // ChiefPaladin, warrior layout.
    case EMarketplaceItem.Warrior_ChiefPaladin:
      {
        Name = m_texts.GetText( "ChiefPaladins" );
        DescriptionsText = m_texts.GetText( "ChiefPaladinsDescription" );

        // Unlock values for the ChiefPaladin.
        UnlockPriceGold = new Gold( -9, 9, "-1", "1" );
        UnlockPriceDiamonds = new Diamonds( -3, 3, "-1", "1" );
        UnlockStarRequirement = new Stars( -4, 4, "-1", "1" );

        // Slot 0, WarriorHealth.
        StatTypes.Add( EStatType.WarriorHealth );
        StatNames.Add( m_texts.GetText( "Health" ) );
        StatTitles.Add( m_texts.GetText( "HealthUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "HealthUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Health" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -30008, 33008, "2999", "3001" ), new Gold( -81002, 90002, "8999", "9001" ),
          new Gold( 79996, -59996, "19999", "20001" ), new Gold( 143991, -107991, "35999", "36001" ),
          new Gold( -270003, 315003, "44999", "45001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 3, -1, "1", "3" ), new Diamonds( -104, 114, "9", "11" ),
          new Diamonds( -168, 188, "19", "21" ), new Diamonds( 169, -129, "39", "41" ),
          new Diamonds( -104, 154, "49", "51" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 37, -32, "4", "6" ), new Stars( 126, -111, "14", "16" ),
          new Stars( 164, -124, "39", "41" ), new Stars( 533, -443, "89", "91" ),
          new Stars( 1116, -976, "139", "141" ) } );

        // Health default from Warriors.HP.ChiefPaladin.
        StatDefaultValues.Add( Global.Consts.Battle.Warriors.HP.ChiefPaladin );
        StatMultipliers.Add( 1 );
        // Health add of 50.
        StatAdds.Add( 50 );

        // Slot 1, WarriorsDamage.
        StatTypes.Add( EStatType.WarriorsDamage );
        StatNames.Add( m_texts.GetText( "Damage" ) );
        StatTitles.Add( m_texts.GetText( "DamageUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "DamageUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Damage" ) + ": {0}" );
        // Gold levels 0 to 4 for the damage slot.
        StatPricesGold.Add( new Gold[] { new Gold( -143996, 159996, "15999", "16001" ), new Gold( 79998, -39998, "39999", "40001" ),
          new Gold( -319996, 399996, "79999", "80001" ), new Gold( -1349996, 1499996, "149999", "150001" ),
          new Gold( -2000009, 2200009, "199999", "200001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -48, 54, "5", "7" ), new Diamonds( 161, -145, "15", "17" ),
          new Diamonds( -185, 215, "29", "31" ), new Diamonds( -295, 345, "49", "51" ),
          new Diamonds( 422, -362, "59", "61" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 25, -17, "7", "9" ), new Stars( 177, -152, "24", "26" ),
          new Stars( -419, 479, "59", "61" ), new Stars( 835, -730, "104", "106" ),
          new Stars( -404, 539, "134", "136" ) } );

        // Damage default from ChiefPaladinMax.
        StatDefaultValues.Add( Global.Consts.Battle.Warriors.Weapons.Damage.ChiefPaladinMax );
        // Damage multiplier 1.1, above the 1.05 used by the Mercenary, Knight and Paladin damage
        // slots.
        StatMultipliers.Add( 1.1f );
        StatAdds.Add( 0 );

        // Slot 2, WarriorSpeed.
        StatTypes.Add( EStatType.WarriorSpeed );
        StatNames.Add( m_texts.GetText( "Speed" ) );
        StatTitles.Add( m_texts.GetText( "SpeedUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "SpeedUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Speed" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( 11996, -7996, "3999", "4001" ), new Gold( 29991, -19991, "9999", "10001" ),
          new Gold( 95994, -71994, "23999", "24001" ), new Gold( -237991, 271991, "33999", "34001" ),
          new Gold( -420004, 490004, "69999", "70001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -19, 23, "3", "5" ), new Diamonds( 65, -55, "9", "11" ),
          new Diamonds( 175, -155, "19", "21" ), new Diamonds( -129, 169, "39", "41" ),
          new Diamonds( -145, 195, "49", "51" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -26, 31, "4", "6" ), new Stars( 52, -37, "14", "16" ),
          new Stars( -327, 367, "39", "41" ), new Stars( -904, 994, "89", "91" ),
          new Stars( 205, -100, "104", "106" ) } );

        // Speed default from Warriors.Speed.ChiefPaladin.
        StatDefaultValues.Add( Global.Consts.Battle.Warriors.Speed.ChiefPaladin );
        // Speed multiplier 1.1, add 0.
        StatMultipliers.Add( 1.1f );
        StatAdds.Add( 0 );

        // Slot 3, Price.
        StatTypes.Add( EStatType.Price );
        StatNames.Add( m_texts.GetText( "Price" ) );
        StatTitles.Add( m_texts.GetText( "PriceUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "PriceUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Price" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -16003, 20003, "3999", "4001" ), new Gold( -40003, 50003, "9999", "10001" ),
          new Gold( 179991, -159991, "19999", "20001" ), new Gold( -399997, 439997, "39999", "40001" ),
          new Gold( -100003, 150003, "49999", "50001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -44, 48, "3", "5" ), new Diamonds( 42, -34, "7", "9" ),
          new Diamonds( 46, -30, "15", "17" ), new Diamonds( 99, -65, "33", "35" ),
          new Diamonds( -394, 444, "49", "51" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -35, 41, "5", "7" ), new Stars( -16, 25, "8", "10" ),
          new Stars( 50, -23, "26", "28" ), new Stars( -94, 142, "47", "49" ),
          new Stars( -374, 449, "74", "76" ) } );

        // Cost default via GetSaferInt.
        StatDefaultValues.Add( Global.Consts.Battle.Warriors.Cost.ChiefPaladin.GetSaferInt() );
        StatMultipliers.Add( 1 );
        // Price add of -125, the largest negative add in SetupItem.
        StatAdds.Add( -125 );

        // Ends the ChiefPaladin case.
        break;
      }

    // Tower layout: slot 0 BuildingHealth, 1 TowersDamage, 2 FiringRange, 3 Price. CannonTower,
    // ScoutTower and PoisonTower share it, and their defaults come from LevelObjs like other
    // buildings.
    case EMarketplaceItem.Building_GuardTower:
      {
        Name = m_texts.GetText( "GuardTowers" );
        DescriptionsText = m_texts.GetText( "GuardTowersDescription" );
        
        // Unlock values for the GuardTower.
        UnlockPriceGold = new Gold( -8, 8, "-1", "1" );
        UnlockPriceDiamonds = new Diamonds( -9, 9, "-1", "1" );
        UnlockStarRequirement = new Stars( 6, -6, "-1", "1" );
        
        // Slot 0, BuildingHealth, the same type as the production buildings.
        StatTypes.Add( EStatType.BuildingHealth );
        StatNames.Add( m_texts.GetText( "Strength" ) );
        StatTitles.Add( m_texts.GetText( "StrengthUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "StrengthUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Strength" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -1503, 2003, "499", "501" ), new Gold( -7995, 8995, "999", "1001" ),
          new Gold( -11998, 14998, "2999", "3001" ), new Gold( -41997, 48997, "6999", "7001" ),
          new Gold( 80003, -70003, "9999", "10001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -13, 14, "0", "2" ), new Diamonds( -24, 26, "1", "3" ),
          new Diamonds( -39, 43, "3", "5" ), new Diamonds( 41, -33, "7", "9" ),
          new Diamonds( 104, -94, "9", "11" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 8, -8, "-1", "1" ), new Stars( 21, -16, "4", "6" ),
          new Stars( -159, 174, "14", "16" ), new Stars( -245, 275, "29", "31" ),
          new Stars( 249, -209, "39", "41" ) } );

        // Health default from LevelObjs.HP.GuardTower.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.HP.GuardTower );
        StatMultipliers.Add( 1 );
        // Health add of 30.
        StatAdds.Add( 30 );

        // Slot 1 uses TowersDamage, a type separate from the warriors' WarriorsDamage, though both
        // use the "Damage" texts.
        StatTypes.Add( EStatType.TowersDamage );
        StatNames.Add( m_texts.GetText( "Damage" ) );
        StatTitles.Add( m_texts.GetText( "DamageUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "DamageUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Damage" ) + ": {0}" );
        // Gold levels 0 to 4 for the tower damage slot.
        StatPricesGold.Add( new Gold[] { new Gold( 30002, -27002, "2999", "3001" ), new Gold( -22499, 29999, "7499", "7501" ),
          new Gold( -118995, 135995, "16999", "17001" ), new Gold( 320002, -280002, "39999", "40001" ),
          new Gold( -299999, 349999, "49999", "50001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -13, 17, "3", "5" ), new Diamonds( -24, 32, "7", "9" ),
          new Diamonds( -87, 104, "16", "18" ), new Diamonds( -104, 131, "26", "28" ),
          new Diamonds( -207, 242, "34", "36" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 4, -4, "-1", "1" ), new Stars( -69, 79, "9", "11" ),
          new Stars( 206, -181, "24", "26" ), new Stars( 118, -58, "59", "61" ),
          new Stars( -625, 695, "69", "71" ) } );

        // Damage default from LevelObjs.Weapons.Damage.GuardTowerMax.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.Weapons.Damage.GuardTowerMax );
        // Damage multiplier 1.05, add 0.
        StatMultipliers.Add( 1.05f );
        StatAdds.Add( 0 );

        // Slot 2, FiringRange, with the "Range" texts.
        StatTypes.Add( EStatType.FiringRange );
        StatNames.Add( m_texts.GetText( "Range" ) );
        StatTitles.Add( m_texts.GetText( "RangeUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "RangeUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Range" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( 12001, -10001, "1999", "2001" ), new Gold( 35004, -30004, "4999", "5001" ),
          new Gold( -60010, 72010, "11999", "12001" ), new Gold( 215991, -188991, "26999", "27001" ),
          new Gold( 245003, -210003, "34999", "35001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 7, -5, "1", "3" ), new Diamonds( 29, -24, "4", "6" ),
          new Diamonds( -64, 74, "9", "11" ), new Diamonds( -68, 88, "19", "21" ),
          new Diamonds( -153, 178, "24", "26" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 3, -3, "-1", "1" ), new Stars( 37, -27, "9", "11" ),
          new Stars( 101, -76, "24", "26" ), new Stars( -112, 172, "59", "61" ),
          new Stars( -568, 638, "69", "71" ) } );

        // Range default from LevelObjs.Weapons.Range.GuardTower.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.Weapons.Range.GuardTower );
        // Range multiplier 1.05, add 0.
        StatMultipliers.Add( 1.05f );
        StatAdds.Add( 0 );

        // Slot 3, Price.
        StatTypes.Add( EStatType.Price );
        StatNames.Add( m_texts.GetText( "Price" ) );
        StatTitles.Add( m_texts.GetText( "PriceUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "PriceUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Price" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -11995, 13195, "1199", "1201" ), new Gold( 24004, -20004, "3999", "4001" ),
          new Gold( 80004, -70004, "9999", "10001" ), new Gold( 234009, -208009, "25999", "26001" ),
          new Gold( 359998, -319998, "39999", "40001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -10, 12, "1", "3" ), new Diamonds( -21, 25, "3", "5" ),
          new Diamonds( -40, 48, "7", "9" ), new Diamonds( 115, -100, "14", "16" ),
          new Diamonds( -145, 165, "19", "21" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -3, 3, "-1", "1" ), new Stars( -55, 61, "5", "7" ),
          new Stars( 120, -104, "15", "17" ), new Stars( -367, 403, "35", "37" ),
          new Stars( 197, -149, "47", "49" ) } );

        // Cost default via GetSaferInt.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.Cost.GuardTower.GetSaferInt() );
        StatMultipliers.Add( 1 );
        // Price add of -20.
        StatAdds.Add( -20 );

        // Ends the GuardTower case.
        break;
      }

    // CannonTower, tower layout.
    case EMarketplaceItem.Building_CannonTower:
      {
        Name = m_texts.GetText( "CannonTowers" );
        DescriptionsText = m_texts.GetText( "CannonTowersDescription" );
        
        // Unlock values for the CannonTower.
        UnlockPriceGold = new Gold( -599997, 699997, "99999", "100001" );
        UnlockPriceDiamonds = new Diamonds( 355, -235, "119", "121" );
        UnlockStarRequirement = new Stars( -415, 475, "59", "61" );
        
        // Slot 0, BuildingHealth.
        StatTypes.Add( EStatType.BuildingHealth );
        StatNames.Add( m_texts.GetText( "Strength" ) );
        StatTitles.Add( m_texts.GetText( "StrengthUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "StrengthUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Strength" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -13504, 15004, "1499", "1501" ), new Gold( -23997, 27997, "3999", "4001" ),
          new Gold( -30004, 40004, "9999", "10001" ), new Gold( 234004, -208004, "25999", "26001" ),
          new Gold( 319991, -279991, "39999", "40001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -19, 21, "1", "3" ), new Diamonds( -43, 47, "3", "5" ),
          new Diamonds( 62, -53, "8", "10" ), new Diamonds( 137, -120, "16", "18" ),
          new Diamonds( -217, 242, "24", "26" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -18, 21, "2", "4" ), new Stars( 79, -64, "14", "16" ),
          new Stars( 113, -73, "39", "41" ), new Stars( 428, -358, "69", "71" ),
          new Stars( -535, 625, "89", "91" ) } );

        // Health default from LevelObjs.HP.CannonTower.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.HP.CannonTower );
        StatMultipliers.Add( 1 );
        // Health add of 100.
        StatAdds.Add( 100 );

        // Slot 1, TowersDamage.
        StatTypes.Add( EStatType.TowersDamage );
        StatNames.Add( m_texts.GetText( "Damage" ) );
        StatTitles.Add( m_texts.GetText( "DamageUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "DamageUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Damage" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( 20991, -17991, "2999", "3001" ), new Gold( 39993, -31993, "7999", "8001" ),
          new Gold( -30007, 45007, "14999", "15001" ), new Gold( -120010, 160010, "39999", "40001" ),
          new Gold( 500003, -450003, "49999", "50001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -28, 31, "2", "4" ), new Diamonds( 48, -39, "8", "10" ),
          new Diamonds( -121, 139, "17", "19" ), new Diamonds( -60, 87, "26", "28" ),
          new Diamonds( -72, 107, "34", "36" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 5, -5, "-1", "1" ), new Stars( 62, -52, "9", "11" ),
          new Stars( 50, -20, "29", "31" ), new Stars( 604, -544, "59", "61" ),
          new Stars( -570, 640, "69", "71" ) } );

        // Damage default from CannonTowerMax.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.Weapons.Damage.CannonTowerMax );
        // Unlike every other damage slot in SetupItem, this one has multiplier 1.
        StatMultipliers.Add( 1f );
        // Damage add of 50, which gives this damage slot the multiplier-1, nonzero-add pattern of
        // the health slots.
        StatAdds.Add( 50 );
        
        // Slot 2, FiringRange.
        StatTypes.Add( EStatType.FiringRange );
        StatNames.Add( m_texts.GetText( "Range" ) );
        StatTitles.Add( m_texts.GetText( "RangeUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "RangeUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Range" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -6008, 7508, "1499", "1501" ), new Gold( -11006, 16506, "5499", "5501" ),
          new Gold( 107997, -95997, "11999", "12001" ), new Gold( 269993, -242993, "26999", "27001" ),
          new Gold( 69996, -34996, "34999", "35001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 14, -12, "1", "3" ), new Diamonds( -47, 53, "5", "7" ),
          new Diamonds( -35, 46, "10", "12" ), new Diamonds( 73, -53, "19", "21" ),
          new Diamonds( 178, -153, "24", "26" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -5, 5, "-1", "1" ), new Stars( 101, -91, "9", "11" ),
          new Stars( -122, 152, "29", "31" ), new Stars( -364, 424, "59", "61" ),
          new Stars( -133, 203, "69", "71" ) } );

        // Range default from LevelObjs.Weapons.Range.CannonTower.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.Weapons.Range.CannonTower );
        // Range multiplier 1.06, higher than the 1.05 of the other tower range slots.
        StatMultipliers.Add( 1.06f );
        StatAdds.Add( 0 );
        
        // Slot 3, Price.
        StatTypes.Add( EStatType.Price );
        StatNames.Add( m_texts.GetText( "Price" ) );
        StatTitles.Add( m_texts.GetText( "PriceUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "PriceUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Price" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -4492, 5992, "1499", "1501" ), new Gold( -19997, 23997, "3999", "4001" ),
          new Gold( 109994, -98994, "10999", "11001" ), new Gold( 156004, -130004, "25999", "26001" ),
          new Gold( 319993, -279993, "39999", "40001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -3, 4, "0", "2" ), new Diamonds( 31, -28, "2", "4" ),
          new Diamonds( -39, 47, "7", "9" ), new Diamonds( -85, 100, "14", "16" ),
          new Diamonds( 97, -77, "19", "21" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 8, -8, "-1", "1" ), new Stars( -54, 60, "5", "7" ),
          new Stars( -58, 75, "16", "18" ), new Stars( 146, -110, "35", "37" ),
          new Stars( -428, 476, "47", "49" ) } );

        // Cost default via GetSaferInt.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.Cost.CannonTower.GetSaferInt() );
        StatMultipliers.Add( 1 );
        // Price add of -60.
        StatAdds.Add( -60 );

        break;
      }

    // MainCamp uses the Castle layout with "Food" as slot 1.
    case EMarketplaceItem.Building_MainCamp:
      {
        Name = m_texts.GetText( "MainCamp" );
        DescriptionsText = m_texts.GetText( "MainCampDescription" );
        
        // Unlock values for the MainCamp.
        UnlockPriceGold = new Gold( -315009, 350009, "34999", "35001" );
        UnlockPriceDiamonds = new Diamonds( -307, 337, "29", "31" );
        UnlockStarRequirement = new Stars( 279, -249, "29", "31" );
        
        // Slot 0, BuildingHealth.
        StatTypes.Add( EStatType.BuildingHealth );
        StatNames.Add( m_texts.GetText( "Strength" ) );
        StatTitles.Add( m_texts.GetText( "StrengthUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "StrengthUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Strength" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -17503, 20003, "2499", "2501" ), new Gold( -34993, 41993, "6999", "7001" ),
          new Gold( 34005, -17005, "16999", "17001" ), new Gold( -240009, 280009, "39999", "40001" ),
          new Gold( -420004, 490004, "69999", "70001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -23, 27, "3", "5" ), new Diamonds( -48, 56, "7", "9" ),
          new Diamonds( -136, 152, "15", "17" ), new Diamonds( -135, 169, "33", "35" ),
          new Diamonds( 441, -391, "49", "51" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -36, 41, "4", "6" ), new Stars( -158, 183, "24", "26" ),
          new Stars( -357, 417, "59", "61" ), new Stars( -667, 777, "109", "111" ),
          new Stars( -567, 707, "139", "141" ) } );

        // Health default from LevelObjs.HP.MainCamp.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.HP.MainCamp );
        StatMultipliers.Add( 1 );
        // Health add of 100.
        StatAdds.Add( 100 );

        // Slot 1, ProductionQuantity.
        StatTypes.Add( EStatType.ProductionQuantity );
        StatNames.Add( m_texts.GetText( "Food" ) );
        StatTitles.Add( m_texts.GetText( "FoodUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "FoodUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Food" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -10505, 12005, "1499", "1501" ), new Gold( -12010, 16010, "3999", "4001" ),
          new Gold( -66005, 77005, "10999", "11001" ), new Gold( 71991, -47991, "23999", "24001" ),
          new Gold( 175009, -140009, "34999", "35001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 10, -8, "1", "3" ), new Diamonds( -3, 9, "5", "7" ),
          new Diamonds( 99, -87, "11", "13" ), new Diamonds( 176, -152, "23", "25" ),
          new Diamonds( -214, 244, "29", "31" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 6, -6, "-1", "1" ), new Stars( -76, 87, "10", "12" ),
          new Stars( -87, 117, "29", "31" ), new Stars( 535, -475, "59", "61" ),
          new Stars( -173, 263, "89", "91" ) } );

        // Quantity default via GetSaferInt.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.Production.Resources.MainCamp.GetSaferInt() );
        StatMultipliers.Add( 1 );
        // Quantity add of 2.
        StatAdds.Add( 2 );

        // Slot 2, ProductionSpeed.
        StatTypes.Add( EStatType.ProductionSpeed );
        StatNames.Add( m_texts.GetText( "Production" ) );
        StatTitles.Add( m_texts.GetText( "ProductionUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "ProductionUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Production" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( 5107, -3407, "1699", "1701" ), new Gold( 35991, -31491, "4499", "4501" ),
          new Gold( -129991, 142991, "12999", "13001" ), new Gold( -224004, 252004, "27999", "28001" ),
          new Gold( 245001, -210001, "34999", "35001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 1, 1, "1", "3" ), new Diamonds( -49, 55, "5", "7" ),
          new Diamonds( -50, 64, "13", "15" ), new Diamonds( 96, -70, "25", "27" ),
          new Diamonds( -171, 206, "34", "36" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 7, -7, "-1", "1" ), new Stars( -26, 41, "14", "16" ),
          new Stars( 348, -313, "34", "36" ), new Stars( 401, -321, "79", "81" ),
          new Stars( 593, -493, "99", "101" ) } );

        // Default from Production.Time.MainCamp.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.Production.Time.MainCamp );
        // Multiplier 0.94, the only production-speed factor in SetupItem not equal to 0.95.
        StatMultipliers.Add( 0.94f );
        StatAdds.Add( 0 );
        
        // Slot 3, Price.
        StatTypes.Add( EStatType.Price );
        StatNames.Add( m_texts.GetText( "Price" ) );
        StatTitles.Add( m_texts.GetText( "PriceUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "PriceUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Price" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -16194, 17994, "1799", "1801" ), new Gold( 29990, -24990, "4999", "5001" ),
          new Gold( -96008, 108008, "11999", "12001" ), new Gold( -209993, 239993, "29999", "30001" ),
          new Gold( -100006, 150006, "49999", "50001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -11, 14, "2", "4" ), new Diamonds( 73, -66, "6", "8" ),
          new Diamonds( 126, -111, "14", "16" ), new Diamonds( 185, -165, "19", "21" ),
          new Diamonds( -146, 171, "24", "26" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 5, -5, "-1", "1" ), new Stars( -44, 53, "8", "10" ),
          new Stars( 94, -74, "19", "21" ), new Stars( 70, -30, "39", "41" ),
          new Stars( 365, -305, "59", "61" ) } );

        // Cost default via GetSaferInt.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.Cost.MainCamp.GetSaferInt() );
        StatMultipliers.Add( 1 );
        // Price add of -90.
        StatAdds.Add( -90 );

        // Ends the MainCamp case.
        break;
      }

    // Butchery uses the Castle layout. Its texts use the "Butcheries" keys, while its constants
    // are read from the Slaughterhouse entries.
    case EMarketplaceItem.Building_Butchery:
      {
        Name = m_texts.GetText( "Butcheries" );
        DescriptionsText = m_texts.GetText( "ButcheriesDescription" );
        
        // Unlock values for the Butchery.
        UnlockPriceGold = new Gold( -60008, 80008, "19999", "20001" );
        UnlockPriceDiamonds = new Diamonds( -163, 187, "23", "25" );
        UnlockStarRequirement = new Stars( -274, 314, "39", "41" );
        
        // Slot 0, BuildingHealth.
        StatTypes.Add( EStatType.BuildingHealth );
        StatNames.Add( m_texts.GetText( "Strength" ) );
        StatTitles.Add( m_texts.GetText( "StrengthUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "StrengthUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Strength" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( 2502, -2002, "499", "501" ), new Gold( -11998, 13198, "1199", "1201" ),
          new Gold( -11998, 14998, "2999", "3001" ), new Gold( -69993, 76993, "6999", "7001" ),
          new Gold( 29992, -19992, "9999", "10001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 5, -4, "0", "2" ), new Diamonds( -10, 12, "1", "3" ),
          new Diamonds( -17, 21, "3", "5" ), new Diamonds( -39, 47, "7", "9" ),
          new Diamonds( 55, -45, "9", "11" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -2, 2, "-1", "1" ), new Stars( -100, 115, "14", "16" ),
          new Stars( 282, -242, "39", "41" ), new Stars( -458, 548, "89", "91" ),
          new Stars( -367, 487, "119", "121" ) } );
        
        // Health default from LevelObjs.HP.Slaughterhouse.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.HP.Slaughterhouse );
        StatMultipliers.Add( 1 );
        // Health add of 25.
        StatAdds.Add( 25 );

        // Slot 1, ProductionQuantity with the "Food" texts.
        StatTypes.Add( EStatType.ProductionQuantity );
        StatNames.Add( m_texts.GetText( "Food" ) );
        StatTitles.Add( m_texts.GetText( "FoodUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "FoodUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Food" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -4004, 5004, "999", "1001" ), new Gold( 12491, -9991, "2499", "2501" ),
          new Gold( 27998, -20998, "6999", "7001" ), new Gold( 112009, -96009, "15999", "16001" ),
          new Gold( -219999, 241999, "21999", "22001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -19, 20, "0", "2" ), new Diamonds( -1, 4, "2", "4" ),
          new Diamonds( -44, 50, "5", "7" ), new Diamonds( -62, 74, "11", "13" ),
          new Diamonds( 83, -68, "14", "16" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 27, -22, "4", "6" ), new Stars( -150, 164, "13", "15" ),
          new Stars( 293, -263, "29", "31" ), new Stars( -112, 172, "59", "61" ),
          new Stars( -366, 456, "89", "91" ) } );

        // Quantity default via GetSaferInt from Production.Resources.Slaughterhouse.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.Production.Resources.Slaughterhouse.GetSaferInt() );
        StatMultipliers.Add( 1 );
        // Quantity add of 3.
        StatAdds.Add( 3 );

        // Slot 2, ProductionSpeed.
        StatTypes.Add( EStatType.ProductionSpeed );
        StatNames.Add( m_texts.GetText( "Production" ) );
        StatTitles.Add( m_texts.GetText( "ProductionUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "ProductionUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Production" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( 6997, -5997, "999", "1001" ), new Gold( 14994, -11994, "2999", "3001" ),
          new Gold( 24001, -16001, "7999", "8001" ), new Gold( -71996, 89996, "17999", "18001" ),
          new Gold( -249997, 274997, "24999", "25001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 5, -4, "0", "2" ), new Diamonds( 16, -13, "2", "4" ),
          new Diamonds( 33, -26, "6", "8" ), new Diamonds( -70, 83, "12", "14" ),
          new Diamonds( 53, -36, "16", "18" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -45, 50, "4", "6" ), new Stars( -68, 83, "14", "16" ),
          new Stars( 150, -110, "39", "41" ), new Stars( 264, -174, "89", "91" ),
          new Stars( -1192, 1312, "119", "121" ) } );

        // Default from Production.Time.Slaughterhouse.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.Production.Time.Slaughterhouse );
        // Multiplier 0.95, add 0.
        StatMultipliers.Add( 0.95f );
        StatAdds.Add( 0 );

        // Slot 3, Price.
        StatTypes.Add( EStatType.Price );
        StatNames.Add( m_texts.GetText( "Price" ) );
        StatTitles.Add( m_texts.GetText( "PriceUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "PriceUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Price" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -17994, 19794, "1799", "1801" ), new Gold( 23997, -17997, "5999", "6001" ),
          new Gold( 150002, -135002, "14999", "15001" ), new Gold( -190005, 228005, "37999", "38001" ),
          new Gold( -239998, 299998, "59999", "60001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -14, 17, "2", "4" ), new Diamonds( -20, 26, "5", "7" ),
          new Diamonds( 33, -21, "11", "13" ), new Diamonds( 141, -119, "21", "23" ),
          new Diamonds( 247, -217, "29", "31" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 22, -19, "2", "4" ), new Stars( 24, -15, "8", "10" ),
          new Stars( 74, -50, "23", "25" ), new Stars( -404, 454, "49", "51" ),
          new Stars( 493, -423, "69", "71" ) } );
        
        // Cost default via GetSaferInt from Cost.Slaughterhouse.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.Cost.Slaughterhouse.GetSaferInt() );
        StatMultipliers.Add( 1 );
        // Price add of -30.
        StatAdds.Add( -30 );

        // Ends the Butchery case.
        break;
      }

    // Trap uses the Castle layout; its texts use the "Traps" keys and its constants come from the
    // SlavesCage entries.
    case EMarketplaceItem.Building_Trap:
      {
        Name = m_texts.GetText( "Traps" );
        DescriptionsText = m_texts.GetText( "TrapsDescription" );
        
        // Unlock values for the Trap.
        UnlockPriceGold = new Gold( -337509, 375009, "37499", "37501" );
        UnlockPriceDiamonds = new Diamonds( 154, -129, "24", "26" );
        UnlockStarRequirement = new Stars( 172, -147, "24", "26" );
        
        // Slot 0, BuildingHealth.
        StatTypes.Add( EStatType.BuildingHealth );
        StatNames.Add( m_texts.GetText( "Strength" ) );
        StatTitles.Add( m_texts.GetText( "StrengthUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "StrengthUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Strength" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( 7002, -6302, "699", "701" ), new Gold( 16002, -14002, "1999", "2001" ),
          new Gold( -60009, 66009, "5999", "6001" ), new Gold( -104996, 119996, "14999", "15001" ),
          new Gold( 49991, -24991, "24999", "25001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 5, -4, "0", "2" ), new Diamonds( 15, -12, "2", "4" ),
          new Diamonds( -64, 70, "5", "7" ), new Diamonds( -46, 58, "11", "13" ),
          new Diamonds( 69, -54, "14", "16" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -3, 3, "-1", "1" ), new Stars( -61, 71, "9", "11" ),
          new Stars( -42, 67, "24", "26" ), new Stars( 305, -245, "59", "61" ),
          new Stars( -649, 729, "79", "81" ) } );

        // Health default from LevelObjs.HP.SlavesCage.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.HP.SlavesCage );
        StatMultipliers.Add( 1 );
        // Health add of 15.
        StatAdds.Add( 15 );

        // Slot 1 keeps ProductionQuantity but is labeled with the "Rage" texts.
        StatTypes.Add( EStatType.ProductionQuantity );
        StatNames.Add( m_texts.GetText( "Rage" ) );
        StatTitles.Add( m_texts.GetText( "RageUpgrade" ) );
        // The description is read with the "FoodUpgradeDescription" key, as in the Temple case.
        StatDescriptions.Add( m_texts.GetText( "FoodUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Rage" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -2997, 3497, "499", "501" ), new Gold( 2402, -1202, "1199", "1201" ),
          new Gold( 28009, -24509, "3499", "3501" ), new Gold( 64009, -56009, "7999", "8001" ),
          new Gold( -98995, 109995, "10999", "11001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 2, -1, "0", "2" ), new Diamonds( 6, -4, "1", "3" ),
          new Diamonds( 17, -14, "2", "4" ), new Diamonds( 15, -9, "5", "7" ),
          new Diamonds( -25, 33, "7", "9" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -8, 8, "-1", "1" ), new Stars( 19, -12, "6", "8" ),
          new Stars( -129, 149, "19", "21" ), new Stars( -269, 314, "44", "46" ),
          new Stars( -482, 542, "59", "61" ) } );

        // Quantity default via GetSaferInt from SlavesCageNoPrisoner, a different entry from the
        // SlavesCage ones used by the other slots.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.Production.Resources.SlavesCageNoPrisoner.GetSaferInt() );
        StatMultipliers.Add( 1 );
        // Quantity add of 1.
        StatAdds.Add( 1 );

        // Slot 2, ProductionSpeed.
        StatTypes.Add( EStatType.ProductionSpeed );
        StatNames.Add( m_texts.GetText( "Production" ) );
        StatTitles.Add( m_texts.GetText( "ProductionUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "ProductionUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Production" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -3009, 4009, "999", "1001" ), new Gold( 15008, -12008, "2999", "3001" ),
          new Gold( 79993, -71993, "7999", "8001" ), new Gold( -36006, 54006, "17999", "18001" ),
          new Gold( 99997, -74997, "24999", "25001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -3, 4, "0", "2" ), new Diamonds( 19, -16, "2", "4" ),
          new Diamonds( -55, 62, "6", "8" ), new Diamonds( -24, 37, "12", "14" ),
          new Diamonds( -111, 128, "16", "18" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 5, -5, "-1", "1" ), new Stars( 43, -33, "9", "11" ),
          new Stars( -205, 230, "24", "26" ), new Stars( 418, -358, "59", "61" ),
          new Stars( -564, 644, "79", "81" ) } );

        // Default from Production.Time.SlavesCage.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.Production.Time.SlavesCage );
        // Multiplier 0.95, add 0.
        StatMultipliers.Add( 0.95f );
        StatAdds.Add( 0 );
        
        // Slot 3, Price.
        StatTypes.Add( EStatType.Price );
        StatNames.Add( m_texts.GetText( "Price" ) );
        StatTitles.Add( m_texts.GetText( "PriceUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "PriceUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Price" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -9609, 12009, "2399", "2401" ), new Gold( 39990, -31990, "7999", "8001" ),
          new Gold( 99994, -79994, "19999", "20001" ), new Gold( 149995, -99995, "49999", "50001" ),
          new Gold( 160005, -80005, "79999", "80001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -37, 41, "3", "5" ), new Diamonds( -58, 66, "7", "9" ),
          new Diamonds( 39, -23, "15", "17" ), new Diamonds( -113, 143, "29", "31" ),
          new Diamonds( 121, -81, "39", "41" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -8, 8, "-1", "1" ), new Stars( -26, 32, "5", "7" ),
          new Stars( -170, 186, "15", "17" ), new Stars( -210, 246, "35", "37" ),
          new Stars( -151, 199, "47", "49" ) } );

        // Cost default via GetSaferInt.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.Cost.SlavesCage.GetSaferInt() );
        StatMultipliers.Add( 1 );
        // Price add of -60.
        StatAdds.Add( -60 );

        // Ends the Trap case.
        break;
      }

    // Goblin, warrior layout.
    case EMarketplaceItem.Warrior_Goblin:
      {
        Name = m_texts.GetText( "Goblins" );
        DescriptionsText = m_texts.GetText( "GoblinsDescription" );
        
        // Unlock values for the Goblin.
        UnlockPriceGold = new Gold( -6, 6, "-1", "1" );
        UnlockPriceDiamonds = new Diamonds( 3, -3, "-1", "1" );
        UnlockStarRequirement = new Stars( 3, -3, "-1", "1" );
        
        // Slot 0, WarriorHealth.
        StatTypes.Add( EStatType.WarriorHealth );
        StatNames.Add( m_texts.GetText( "Health" ) );
        StatTitles.Add( m_texts.GetText( "HealthUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "HealthUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Health" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( 5251, -4501, "749", "751" ), new Gold( -4504, 6004, "1499", "1501" ),
          new Gold( -40504, 45004, "4499", "4501" ), new Gold( 29992, -19992, "9999", "10001" ),
          new Gold( -104996, 119996, "14999", "15001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -19, 21, "1", "3" ), new Diamonds( -16, 19, "2", "4" ),
          new Diamonds( -49, 55, "5", "7" ), new Diamonds( -28, 40, "11", "13" ),
          new Diamonds( -156, 171, "14", "16" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -36, 41, "4", "6" ), new Stars( -84, 92, "7", "9" ),
          new Stars( -192, 217, "24", "26" ), new Stars( 409, -364, "44", "46" ),
          new Stars( 181, -121, "59", "61" ) } );
        
        // Health default from Warriors.HP.Goblin.
        StatDefaultValues.Add( Global.Consts.Battle.Warriors.HP.Goblin );
        StatMultipliers.Add( 1 );
        // Health add of 2.
        StatAdds.Add( 2 );

        // Slot 1, WarriorsDamage.
        StatTypes.Add( EStatType.WarriorsDamage );
        StatNames.Add( m_texts.GetText( "Damage" ) );
        StatTitles.Add( m_texts.GetText( "DamageUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "DamageUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Damage" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( 37496, -29996, "7499", "7501" ), new Gold( -126007, 144007, "17999", "18001" ),
          new Gold( 359993, -323993, "35999", "36001" ), new Gold( -120009, 180009, "59999", "60001" ),
          new Gold( 319997, -239997, "79999", "80001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 14, -10, "3", "5" ), new Diamonds( -18, 25, "6", "8" ),
          new Diamonds( -15, 27, "11", "13" ), new Diamonds( 142, -119, "22", "24" ),
          new Diamonds( -267, 297, "29", "31" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 35, -30, "4", "6" ), new Stars( -39, 54, "14", "16" ),
          new Stars( 118, -88, "29", "31" ), new Stars( 520, -445, "74", "76" ),
          new Stars( -954, 1059, "104", "106" ) } );

        // Damage default from GoblinMax.
        StatDefaultValues.Add( Global.Consts.Battle.Warriors.Weapons.Damage.GoblinMax );
        // Damage multiplier 1.05, add 0.
        StatMultipliers.Add( 1.05f );
        StatAdds.Add( 0 );
        
        // Slot 2, WarriorSpeed.
        StatTypes.Add( EStatType.WarriorSpeed );
        StatNames.Add( m_texts.GetText( "Speed" ) );
        StatTitles.Add( m_texts.GetText( "SpeedUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "SpeedUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Speed" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( 10005, -8005, "1999", "2001" ), new Gold( -75009, 82509, "7499", "7501" ),
          new Gold( 143996, -125996, "17999", "18001" ), new Gold( -175009, 210009, "34999", "35001" ),
          new Gold( -350006, 400006, "49999", "50001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 10, -7, "2", "4" ), new Diamonds( 25, -17, "7", "9" ),
          new Diamonds( 26, -11, "14", "16" ), new Diamonds( 207, -177, "29", "31" ),
          new Diamonds( -409, 449, "39", "41" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 30, -20, "9", "11" ), new Stars( -131, 146, "14", "16" ),
          new Stars( 76, -36, "39", "41" ), new Stars( 908, -818, "89", "91" ),
          new Stars( 313, -208, "104", "106" ) } );

        // Speed default from Warriors.Speed.Goblin.
        StatDefaultValues.Add( Global.Consts.Battle.Warriors.Speed.Goblin );
        // Speed multiplier 1.06, add 0.
        StatMultipliers.Add( 1.06f );
        StatAdds.Add( 0 );

        // Slot 3, Price.
        StatTypes.Add( EStatType.Price );
        StatNames.Add( m_texts.GetText( "Price" ) );
        StatTitles.Add( m_texts.GetText( "PriceUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "PriceUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Price" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -6991, 7991, "999", "1001" ), new Gold( -21004, 24004, "2999", "3001" ),
          new Gold( -23996, 29996, "5999", "6001" ), new Gold( 107995, -95995, "11999", "12001" ),
          new Gold( -108003, 126003, "17999", "18001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -5, 6, "0", "2" ), new Diamonds( 8, -5, "2", "4" ),
          new Diamonds( -13, 21, "7", "9" ), new Diamonds( -152, 167, "14", "16" ),
          new Diamonds( 107, -85, "21", "23" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 33, -27, "5", "7" ), new Stars( 76, -67, "8", "10" ),
          new Stars( -197, 221, "23", "25" ), new Stars( -99, 149, "49", "51" ),
          new Stars( -308, 383, "74", "76" ) } );
        
        // Cost default via GetSaferInt.
        StatDefaultValues.Add( Global.Consts.Battle.Warriors.Cost.Goblin.GetSaferInt() );
        StatMultipliers.Add( 1 );
        // Price add of -15.
        StatAdds.Add( -15 );

        // Ends the Goblin case.
        break;
      }

    // Orc, warrior layout.
    case EMarketplaceItem.Warrior_Orc:
      {
        Name = m_texts.GetText( "Orcs" );
        DescriptionsText = m_texts.GetText( "OrcsDescription" );
        
        // Unlock values for the Orc.
        UnlockPriceGold = new Gold( -675010, 750010, "74999", "75001" );
        UnlockPriceDiamonds = new Diamonds( 537, -447, "89", "91" );
        UnlockStarRequirement = new Stars( -448, 523, "74", "76" );
        
        // Slot 0, WarriorHealth.
        StatTypes.Add( EStatType.WarriorHealth );
        StatNames.Add( m_texts.GetText( "Health" ) );
        StatTitles.Add( m_texts.GetText( "HealthUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "HealthUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Health" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( 3998, -2998, "999", "1001" ), new Gold( -30009, 33009, "2999", "3001" ),
          new Gold( -89991, 98991, "8999", "9001" ), new Gold( -154002, 176002, "21999", "22001" ),
          new Gold( 160005, -120005, "39999", "40001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 2, -1, "0", "2" ), new Diamonds( -35, 39, "3", "5" ),
          new Diamonds( 61, -52, "8", "10" ), new Diamonds( 121, -103, "17", "19" ),
          new Diamonds( -174, 199, "24", "26" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 17, -7, "9", "11" ), new Stars( 141, -126, "14", "16" ),
          new Stars( -250, 290, "39", "41" ), new Stars( -819, 909, "89", "91" ),
          new Stars( 245, -125, "119", "121" ) } );
        
        // Health default from Warriors.HP.Orc.
        StatDefaultValues.Add( Global.Consts.Battle.Warriors.HP.Orc );
        StatMultipliers.Add( 1 );
        // Health add of 5.
        StatAdds.Add( 5 );

        // Slot 1, WarriorsDamage.
        StatTypes.Add( EStatType.WarriorsDamage );
        StatNames.Add( m_texts.GetText( "Damage" ) );
        StatTitles.Add( m_texts.GetText( "DamageUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "DamageUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Damage" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( 99997, -89997, "9999", "10001" ), new Gold( -240006, 270006, "29999", "30001" ),
          new Gold( -119994, 179994, "59999", "60001" ), new Gold( 179990, -89990, "89999", "90001" ),
          new Gold( -600007, 720007, "119999", "120001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -26, 30, "3", "5" ), new Diamonds( 93, -83, "9", "11" ),
          new Diamonds( -98, 116, "17", "19" ), new Diamonds( -146, 176, "29", "31" ),
          new Diamonds( 230, -190, "39", "41" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -37, 45, "7", "9" ), new Stars( 56, -38, "17", "19" ),
          new Stars( -279, 324, "44", "46" ), new Stars( 172, -82, "89", "91" ),
          new Stars( 1391, -1251, "139", "141" ) } );
        
        // Damage default from OrcMax.
        StatDefaultValues.Add( Global.Consts.Battle.Warriors.Weapons.Damage.OrcMax );
        // Damage multiplier 1.05, add 0.
        StatMultipliers.Add( 1.05f );
        StatAdds.Add( 0 );

        // Slot 2, WarriorSpeed.
        StatTypes.Add( EStatType.WarriorSpeed );
        StatNames.Add( m_texts.GetText( "Speed" ) );
        StatTitles.Add( m_texts.GetText( "SpeedUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "SpeedUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Speed" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( 11991, -8991, "2999", "3001" ), new Gold( 37493, -29993, "7499", "7501" ),
          new Gold( 125990, -107990, "17999", "18001" ), new Gold( 139997, -104997, "34999", "35001" ),
          new Gold( 399992, -349992, "49999", "50001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 5, -2, "2", "4" ), new Diamonds( -44, 52, "7", "9" ),
          new Diamonds( -149, 164, "14", "16" ), new Diamonds( 87, -57, "29", "31" ),
          new Diamonds( -204, 244, "39", "41" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 29, -19, "9", "11" ), new Stars( -130, 145, "14", "16" ),
          new Stars( -156, 196, "39", "41" ), new Stars( -263, 353, "89", "91" ),
          new Stars( -837, 942, "104", "106" ) } );
        
        // Speed default from Warriors.Speed.Orc.
        StatDefaultValues.Add( Global.Consts.Battle.Warriors.Speed.Orc );
        // Speed multiplier 1.06, add 0.
        StatMultipliers.Add( 1.06f );
        StatAdds.Add( 0 );

        // Slot 3, Price.
        StatTypes.Add( EStatType.Price );
        StatNames.Add( m_texts.GetText( "Price" ) );
        StatTitles.Add( m_texts.GetText( "PriceUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "PriceUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Price" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -12002, 14002, "1999", "2001" ), new Gold( 47993, -41993, "5999", "6001" ),
          new Gold( 116990, -103990, "12999", "13001" ), new Gold( -194999, 233999, "38999", "39001" ),
          new Gold( 180007, -120007, "59999", "60001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 22, -20, "1", "3" ), new Diamonds( -45, 49, "3", "5" ),
          new Diamonds( 68, -58, "9", "11" ), new Diamonds( 79, -57, "21", "23" ),
          new Diamonds( -234, 264, "29", "31" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -57, 63, "5", "7" ), new Stars( 26, -17, "8", "10" ),
          new Stars( -170, 194, "23", "25" ), new Stars( -437, 485, "47", "49" ),
          new Stars( -599, 674, "74", "76" ) } );
        
        // Cost default via GetSaferInt.
        StatDefaultValues.Add( Global.Consts.Battle.Warriors.Cost.Orc.GetSaferInt() );
        StatMultipliers.Add( 1 );
        // Price add of -32.
        StatAdds.Add( -32 );

        // Ends the Orc case.
        break;
      }

    // Mutant, warrior layout.
    case EMarketplaceItem.Warrior_Mutant:
      {
        Name = m_texts.GetText( "Mutants" );
        DescriptionsText = m_texts.GetText( "MutantsDescription" );
        
        // Unlock values for the Mutant.
        UnlockPriceGold = new Gold( -1399995, 1599995, "199999", "200001" );
        UnlockPriceDiamonds = new Diamonds( 1201, -1051, "149", "151" );
        UnlockStarRequirement = new Stars( 1193, -1043, "149", "151" );
        
        // Slot 0, WarriorHealth.
        StatTypes.Add( EStatType.WarriorHealth );
        StatNames.Add( m_texts.GetText( "Health" ) );
        StatTitles.Add( m_texts.GetText( "HealthUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "HealthUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Health" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -8008, 10008, "1999", "2001" ), new Gold( 48007, -42007, "5999", "6001" ),
          new Gold( 75004, -60004, "14999", "15001" ), new Gold( 135007, -108007, "26999", "27001" ),
          new Gold( -230993, 263993, "32999", "33001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -19, 21, "1", "3" ), new Diamonds( -46, 52, "5", "7" ),
          new Diamonds( -111, 126, "14", "16" ), new Diamonds( 160, -133, "26", "28" ),
          new Diamonds( 193, -160, "32", "34" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 46, -36, "9", "11" ), new Stars( -115, 130, "14", "16" ),
          new Stars( -207, 247, "39", "41" ), new Stars( -897, 987, "89", "91" ),
          new Stars( -632, 737, "104", "106" ) } );
        
        // Health default from Warriors.HP.Mutant.
        StatDefaultValues.Add( Global.Consts.Battle.Warriors.HP.Mutant );
        StatMultipliers.Add( 1 );
        // Health add of 20.
        StatAdds.Add( 20 );

        // Slot 1, WarriorsDamage.
        StatTypes.Add( EStatType.WarriorsDamage );
        StatNames.Add( m_texts.GetText( "Damage" ) );
        StatTitles.Add( m_texts.GetText( "DamageUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "DamageUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Damage" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( 48009, -36009, "11999", "12001" ), new Gold( -59995, 89995, "29999", "30001" ),
          new Gold( 360003, -300003, "59999", "60001" ), new Gold( 1000007, -900007, "99999", "100001" ),
          new Gold( 300002, -150002, "149999", "150001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 15, -10, "4", "6" ), new Diamonds( 89, -77, "11", "13" ),
          new Diamonds( -184, 206, "21", "23" ), new Diamonds( 135, -99, "35", "37" ),
          new Diamonds( 182, -137, "44", "46" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -65, 73, "7", "9" ), new Stars( 245, -220, "24", "26" ),
          new Stars( 181, -121, "59", "61" ), new Stars( -1057, 1162, "104", "106" ),
          new Stars( -1346, 1481, "134", "136" ) } );
        
        // Damage default from MutantMax.
        StatDefaultValues.Add( Global.Consts.Battle.Warriors.Weapons.Damage.MutantMax );
        // Damage multiplier 1.06, the value most other warriors use for speed.
        StatMultipliers.Add( 1.06f );
        StatAdds.Add( 0 );

        // Slot 2, WarriorSpeed.
        StatTypes.Add( EStatType.WarriorSpeed );
        StatNames.Add( m_texts.GetText( "Speed" ) );
        StatTitles.Add( m_texts.GetText( "SpeedUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "SpeedUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Speed" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -12006, 15006, "2999", "3001" ), new Gold( -22497, 29997, "7499", "7501" ),
          new Gold( -72008, 90008, "17999", "18001" ), new Gold( -319994, 359994, "39999", "40001" ),
          new Gold( -399992, 449992, "49999", "50001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 16, -13, "2", "4" ), new Diamonds( -71, 79, "7", "9" ),
          new Diamonds( 109, -94, "14", "16" ), new Diamonds( 145, -115, "29", "31" ),
          new Diamonds( 87, -47, "39", "41" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 72, -62, "9", "11" ), new Stars( -84, 99, "14", "16" ),
          new Stars( -208, 248, "39", "41" ), new Stars( 181, -91, "89", "91" ),
          new Stars( -530, 635, "104", "106" ) } );
        
        // Speed default from Warriors.Speed.Mutant.
        StatDefaultValues.Add( Global.Consts.Battle.Warriors.Speed.Mutant );
        // Speed multiplier 1.05, swapped with the damage factor compared with the Mercenary,
        // Knight, Paladin, Goblin and Orc cases.
        StatMultipliers.Add( 1.05f );
        StatAdds.Add( 0 );

        // Slot 3, Price.
        StatTypes.Add( EStatType.Price );
        StatNames.Add( m_texts.GetText( "Price" ) );
        StatTitles.Add( m_texts.GetText( "PriceUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "PriceUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Price" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -21003, 24003, "2999", "3001" ), new Gold( 52502, -45002, "7499", "7501" ),
          new Gold( -74995, 89995, "14999", "15001" ), new Gold( -210007, 240007, "29999", "30001" ),
          new Gold( 359991, -319991, "39999", "40001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -32, 35, "2", "4" ), new Diamonds( -64, 70, "5", "7" ),
          new Diamonds( 66, -54, "11", "13" ), new Diamonds( 46, -21, "24", "26" ),
          new Diamonds( 178, -143, "34", "36" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -64, 70, "5", "7" ), new Stars( -61, 70, "8", "10" ),
          new Stars( 266, -239, "26", "28" ), new Stars( 156, -106, "49", "51" ),
          new Stars( -381, 456, "74", "76" ) } );
        
        // Cost default via GetSaferInt.
        StatDefaultValues.Add( Global.Consts.Battle.Warriors.Cost.Mutant.GetSaferInt() );
        StatMultipliers.Add( 1 );
        // Price add of -50.
        StatAdds.Add( -50 );

        // Ends the Mutant case.
        break;
      }

    // SuperMutant, warrior layout.
    case EMarketplaceItem.Warrior_SuperMutant:
      {
        Name = m_texts.GetText( "SuperMutants" );
        DescriptionsText = m_texts.GetText( "SuperMutantsDescription" );
        
        // Unlock values for the SuperMutant.
        UnlockPriceGold = new Gold( 8, -8, "-1", "1" );
        UnlockPriceDiamonds = new Diamonds( 1, -1, "-1", "1" );
        UnlockStarRequirement = new Stars( 9, -9, "-1", "1" );
        
        // Slot 0, WarriorHealth.
        StatTypes.Add( EStatType.WarriorHealth );
        StatNames.Add( m_texts.GetText( "Health" ) );
        StatTitles.Add( m_texts.GetText( "HealthUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "HealthUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Health" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( 17505, -14005, "3499", "3501" ), new Gold( -26998, 40498, "13499", "13501" ),
          new Gold( -209995, 239995, "29999", "30001" ), new Gold( 400001, -350001, "49999", "50001" ),
          new Gold( 559996, -489996, "69999", "70001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 20, -17, "2", "4" ), new Diamonds( 50, -35, "14", "16" ),
          new Diamonds( -279, 309, "29", "31" ), new Diamonds( -249, 309, "59", "61" ),
          new Diamonds( -599, 674, "74", "76" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 90, -80, "9", "11" ), new Stars( -64, 84, "19", "21" ),
          new Stars( 393, -343, "49", "51" ), new Stars( 353, -233, "119", "121" ),
          new Stars( -423, 563, "139", "141" ) } );
        
        // Health default from Warriors.HP.SuperMutant.
        StatDefaultValues.Add( Global.Consts.Battle.Warriors.HP.SuperMutant );
        StatMultipliers.Add( 1 );
        // Health add of 66.
        StatAdds.Add( 66 );

        // Slot 1, WarriorsDamage.
        StatTypes.Add( EStatType.WarriorsDamage );
        StatNames.Add( m_texts.GetText( "Damage" ) );
        StatTitles.Add( m_texts.GetText( "DamageUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "DamageUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Damage" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -96006, 120006, "23999", "24001" ), new Gold( -480007, 540007, "59999", "60001" ),
          new Gold( 599994, -479994, "119999", "120001" ), new Gold( 400006, -200006, "199999", "200001" ),
          new Gold( -2100002, 2400002, "299999", "300001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 67, -58, "8", "10" ), new Diamonds( -80, 104, "23", "25" ),
          new Diamonds( -94, 139, "44", "46" ), new Diamonds( 676, -601, "74", "76" ),
          new Diamonds( -905, 995, "89", "91" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -47, 57, "9", "11" ), new Stars( 52, -22, "29", "31" ),
          new Stars( -127, 187, "59", "61" ), new Stars( 703, -563, "139", "141" ),
          new Stars( 1809, -1629, "179", "181" ) } );
        
        // Damage default from SuperMutantMax.
        StatDefaultValues.Add( Global.Consts.Battle.Warriors.Weapons.Damage.SuperMutantMax );
        // Damage multiplier 1.1, the same as the ChiefPaladin damage slot.
        StatMultipliers.Add( 1.1f );
        StatAdds.Add( 0 );

        // Slot 2, WarriorSpeed.
        StatTypes.Add( EStatType.WarriorSpeed );
        StatNames.Add( m_texts.GetText( "Speed" ) );
        StatTitles.Add( m_texts.GetText( "SpeedUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "SpeedUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Speed" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -60005, 66005, "5999", "6001" ), new Gold( 74990, -59990, "14999", "15001" ),
          new Gold( 359998, -323998, "35999", "36001" ), new Gold( 162009, -81009, "80999", "81001" ),
          new Gold( -359999, 479999, "119999", "120001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -15, 21, "5", "7" ), new Diamonds( -127, 143, "15", "17" ),
          new Diamonds( 65, -35, "29", "31" ), new Diamonds( 543, -483, "59", "61" ),
          new Diamonds( -158, 233, "74", "76" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 75, -65, "9", "11" ), new Stars( 104, -84, "19", "21" ),
          new Stars( 402, -352, "49", "51" ), new Stars( 597, -477, "119", "121" ),
          new Stars( -279, 419, "139", "141" ) } );
        
        // Speed default from Warriors.Speed.SuperMutant.
        StatDefaultValues.Add( Global.Consts.Battle.Warriors.Speed.SuperMutant );
        // Speed multiplier 1.1, add 0.
        StatMultipliers.Add( 1.1f );
        StatAdds.Add( 0 );

        // Slot 3, Price.
        StatTypes.Add( EStatType.Price );
        StatNames.Add( m_texts.GetText( "Price" ) );
        StatTitles.Add( m_texts.GetText( "PriceUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "PriceUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Price" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -71995, 79995, "7999", "8001" ), new Gold( -119997, 139997, "19999", "20001" ),
          new Gold( 359997, -319997, "39999", "40001" ), new Gold( -159995, 239995, "79999", "80001" ),
          new Gold( -899995, 999995, "99999", "100001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 74, -66, "7", "9" ), new Diamonds( -47, 63, "15", "17" ),
          new Diamonds( 311, -279, "31", "33" ), new Diamonds( -229, 284, "54", "56" ),
          new Diamonds( 707, -607, "99", "101" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -32, 38, "5", "7" ), new Stars( 89, -77, "11", "13" ),
          new Stars( 99, -63, "35", "37" ), new Stars( -430, 478, "47", "49" ),
          new Stars( -380, 455, "74", "76" ) } );
        
        // Cost default via GetSaferInt.
        StatDefaultValues.Add( Global.Consts.Battle.Warriors.Cost.SuperMutant.GetSaferInt() );
        StatMultipliers.Add( 1 );
        // Price add of -100.
        StatAdds.Add( -100 );

        // Ends the SuperMutant case.
        break;
      }

    // ScoutTower, tower layout.
    case EMarketplaceItem.Building_ScoutTower:
      {
        Name = m_texts.GetText( "ScoutTowers" );
        DescriptionsText = m_texts.GetText( "ScoutTowersDescription" );
        
        // Unlock values for the ScoutTower.
        UnlockPriceGold = new Gold( 5, -5, "-1", "1" );
        UnlockPriceDiamonds = new Diamonds( 9, -9, "-1", "1" );
        UnlockStarRequirement = new Stars( -9, 9, "-1", "1" );
        
        // Slot 0, BuildingHealth.
        StatTypes.Add( EStatType.BuildingHealth );
        StatNames.Add( m_texts.GetText( "Strength" ) );
        StatTitles.Add( m_texts.GetText( "StrengthUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "StrengthUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Strength" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( 6741, -5991, "749", "751" ), new Gold( 11995, -10495, "1499", "1501" ),
          new Gold( 35992, -31492, "4499", "4501" ), new Gold( -30006, 40006, "9999", "10001" ),
          new Gold( -45007, 60007, "14999", "15001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -3, 4, "0", "2" ), new Diamonds( 16, -13, "2", "4" ),
          new Diamonds( 58, -52, "5", "7" ), new Diamonds( -70, 82, "11", "13" ),
          new Diamonds( -127, 142, "14", "16" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 43, -38, "4", "6" ), new Stars( -59, 66, "6", "8" ),
          new Stars( 66, -41, "24", "26" ), new Stars( 311, -266, "44", "46" ),
          new Stars( -412, 472, "59", "61" ) } );

        // Health default from LevelObjs.HP.ScoutTower.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.HP.ScoutTower );
        StatMultipliers.Add( 1 );
        // Health add of 18.
        StatAdds.Add( 18 );

        // Slot 1, TowersDamage.
        StatTypes.Add( EStatType.TowersDamage );
        StatNames.Add( m_texts.GetText( "Damage" ) );
        StatTitles.Add( m_texts.GetText( "DamageUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "DamageUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Damage" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( 45003, -40503, "4499", "4501" ), new Gold( 79994, -69994, "9999", "10001" ),
          new Gold( 199995, -174995, "24999", "25001" ), new Gold( 240009, -180009, "59999", "60001" ),
          new Gold( 225005, -150005, "74999", "75001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 41, -35, "5", "7" ), new Diamonds( -102, 114, "11", "13" ),
          new Diamonds( -70, 95, "24", "26" ), new Diamonds( -89, 129, "39", "41" ),
          new Diamonds( 104, -54, "49", "51" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -99, 109, "9", "11" ), new Stars( -108, 123, "14", "16" ),
          new Stars( -444, 489, "44", "46" ), new Stars( -623, 713, "89", "91" ),
          new Stars( 638, -533, "104", "106" ) } );

        // Damage default from ScoutTowerMax.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.Weapons.Damage.ScoutTowerMax );
        // Damage multiplier 1.05, add 0.
        StatMultipliers.Add( 1.05f );
        StatAdds.Add( 0 );

        // Slot 2, FiringRange.
        StatTypes.Add( EStatType.FiringRange );
        StatNames.Add( m_texts.GetText( "Range" ) );
        StatTitles.Add( m_texts.GetText( "RangeUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "RangeUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Range" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -24007, 27007, "2999", "3001" ), new Gold( 45003, -37503, "7499", "7501" ),
          new Gold( 162004, -144004, "17999", "18001" ), new Gold( 240002, -200002, "39999", "40001" ),
          new Gold( -385003, 440003, "54999", "55001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -7, 10, "2", "4" ), new Diamonds( -25, 32, "6", "8" ),
          new Diamonds( -149, 164, "14", "16" ), new Diamonds( -179, 209, "29", "31" ),
          new Diamonds( 393, -353, "39", "41" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -12, 22, "9", "11" ), new Stars( -53, 68, "14", "16" ),
          new Stars( 154, -114, "39", "41" ), new Stars( -261, 351, "89", "91" ),
          new Stars( -553, 693, "139", "141" ) } );

        // Range default from LevelObjs.Weapons.Range.ScoutTower.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.Weapons.Range.ScoutTower );
        // Range multiplier 1.05, add 0.
        StatMultipliers.Add( 1.05f );
        StatAdds.Add( 0 );

        // Slot 3, Price.
        StatTypes.Add( EStatType.Price );
        StatNames.Add( m_texts.GetText( "Price" ) );
        StatTitles.Add( m_texts.GetText( "PriceUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "PriceUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Price" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -5398, 7198, "1799", "1801" ), new Gold( 35992, -29992, "5999", "6001" ),
          new Gold( -105006, 120006, "14999", "15001" ), new Gold( -227997, 265997, "37999", "38001" ),
          new Gold( 119996, -59996, "59999", "60001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -23, 26, "2", "4" ), new Diamonds( -59, 65, "5", "7" ),
          new Diamonds( -123, 135, "11", "13" ), new Diamonds( -193, 216, "22", "24" ),
          new Diamonds( 81, -51, "29", "31" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -40, 46, "5", "7" ), new Stars( -71, 80, "8", "10" ),
          new Stars( 170, -146, "23", "25" ), new Stars( 189, -141, "47", "49" ),
          new Stars( 454, -379, "74", "76" ) } );

        // Cost default via GetSaferInt.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.Cost.ScoutTower.GetSaferInt() );
        StatMultipliers.Add( 1 );
        // Price add of -20.
        StatAdds.Add( -20 );
        // Ends the ScoutTower case.
        break;
      }

    // PoisonTower, tower layout.
    case EMarketplaceItem.Building_PoisonTower:
      {
        Name = m_texts.GetText( "PoisonTowers" );
        DescriptionsText = m_texts.GetText( "PoisonTowersDescription" );
        
        // Unlock values for the PoisonTower.
        UnlockPriceGold = new Gold( -600005, 750005, "149999", "150001" );
        UnlockPriceDiamonds = new Diamonds( 872, -747, "124", "126" );
        UnlockStarRequirement = new Stars( -491, 616, "124", "126" );
        
        // Slot 0, BuildingHealth.
        StatTypes.Add( EStatType.BuildingHealth );
        StatNames.Add( m_texts.GetText( "Strength" ) );
        StatTitles.Add( m_texts.GetText( "StrengthUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "StrengthUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Strength" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( 8004, -7004, "999", "1001" ), new Gold( 13997, -11997, "1999", "2001" ),
          new Gold( 12001, -6001, "5999", "6001" ), new Gold( -41996, 55996, "13999", "14001" ),
          new Gold( -119994, 139994, "19999", "20001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 12, -10, "1", "3" ), new Diamonds( -16, 20, "3", "5" ),
          new Diamonds( -8, 16, "7", "9" ), new Diamonds( 37, -21, "15", "17" ),
          new Diamonds( -48, 68, "19", "21" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -33, 38, "4", "6" ), new Stars( 22, -14, "7", "9" ),
          new Stars( 229, -204, "24", "26" ), new Stars( -264, 309, "44", "46" ),
          new Stars( 187, -127, "59", "61" ) } );

        // Health default from LevelObjs.HP.PoisonTower.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.HP.PoisonTower );
        StatMultipliers.Add( 1 );
        // Health add of 25.
        StatAdds.Add( 25 );

        // Slot 1, TowersDamage.
        StatTypes.Add( EStatType.TowersDamage );
        StatNames.Add( m_texts.GetText( "Damage" ) );
        StatTitles.Add( m_texts.GetText( "DamageUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "DamageUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Damage" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -42002, 48002, "5999", "6001" ), new Gold( 149991, -134991, "14999", "15001" ),
          new Gold( -68005, 102005, "33999", "34001" ), new Gold( 160005, -80005, "79999", "80001" ),
          new Gold( -300004, 400004, "99999", "100001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 60, -52, "7", "9" ), new Diamonds( -26, 42, "15", "17" ),
          new Diamonds( -297, 331, "33", "35" ), new Diamonds( 438, -384, "53", "55" ),
          new Diamonds( -559, 629, "69", "71" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( 98, -88, "9", "11" ), new Stars( -122, 137, "14", "16" ),
          new Stars( 158, -118, "39", "41" ), new Stars( -175, 265, "89", "91" ),
          new Stars( 219, -114, "104", "106" ) } );

        // Damage default from PoisonTowerMax.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.Weapons.Damage.PoisonTowerMax );
        // Damage multiplier 1.05, add 0.
        StatMultipliers.Add( 1.05f );
        StatAdds.Add( 0 );

        // Slot 2, FiringRange.
        StatTypes.Add( EStatType.FiringRange );
        StatNames.Add( m_texts.GetText( "Range" ) );
        StatTitles.Add( m_texts.GetText( "RangeUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "RangeUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Range" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( 35994, -31994, "3999", "4001" ), new Gold( -39999, 49999, "9999", "10001" ),
          new Gold( 95998, -71998, "23999", "24001" ), new Gold( 378006, -324006, "53999", "54001" ),
          new Gold( -700009, 770009, "69999", "70001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( -29, 33, "3", "5" ), new Diamonds( -85, 95, "9", "11" ),
          new Diamonds( 150, -130, "19", "21" ), new Diamonds( -78, 118, "39", "41" ),
          new Diamonds( 193, -143, "49", "51" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -32, 42, "9", "11" ), new Stars( 122, -107, "14", "16" ),
          new Stars( 121, -81, "39", "41" ), new Stars( -446, 536, "89", "91" ),
          new Stars( -953, 1058, "104", "106" ) } );

        // Range default from LevelObjs.Weapons.Range.PoisonTower.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.Weapons.Range.PoisonTower );
        // Range multiplier 1.05, add 0.
        StatMultipliers.Add( 1.05f );
        StatAdds.Add( 0 );

        // Slot 3, Price.
        StatTypes.Add( EStatType.Price );
        StatNames.Add( m_texts.GetText( "Price" ) );
        StatTitles.Add( m_texts.GetText( "PriceUpgrade" ) );
        StatDescriptions.Add( m_texts.GetText( "PriceUpgradeDescription" ) );
        StatDescriptionsFinal.Add( m_texts.GetText( "Price" ) + ": {0}" );
        StatPricesGold.Add( new Gold[] { new Gold( -9591, 11991, "2399", "2401" ), new Gold( 48003, -40003, "7999", "8001" ),
          new Gold( -120010, 140010, "19999", "20001" ), new Gold( -520006, 572006, "51999", "52001" ),
          new Gold( 240006, -160006, "79999", "80001" ) } );
        StatPricesDiamonds.Add( new Diamonds[] { new Diamonds( 25, -21, "3", "5" ), new Diamonds( -64, 72, "7", "9" ),
          new Diamonds( 54, -38, "15", "17" ), new Diamonds( 152, -122, "29", "31" ),
          new Diamonds( -142, 172, "29", "31" ) } );
        StatLvlRequirements.Add( new Stars[] { new Stars( -58, 64, "5", "7" ), new Stars( 71, -62, "8", "10" ),
          new Stars( -94, 118, "23", "25" ), new Stars( 282, -234, "47", "49" ),
          new Stars( -518, 593, "74", "76" ) } );

        // Cost default via GetSaferInt.
        StatDefaultValues.Add( Global.Consts.Battle.LevelObjs.Cost.PoisonTower.GetSaferInt() );
        StatMultipliers.Add( 1 );
        // Price add of -30.
        StatAdds.Add( -30 );

        // Last case. Any other EMarketplaceItem value passes through the switch without adding
        // anything, leaving the instance with empty lists and unassigned texts and unlock values.
        break;
      }

    }
  }
}
