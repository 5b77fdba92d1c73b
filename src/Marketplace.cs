/*
 * Runs the market shelf for the player's side. Setup builds one MarketplaceItem per item of that
 * side, at shelf fractions 0, 0.2, 0.4 and so on. Each Update moves the slider toward shown or
 * hidden and places the panel and level text by the resulting vertical offset. It then closes the
 * holes left by removed items by shifting the items after them, updates every item with that
 * offset, and advances the bought-item flights, destroying each sprite when its flight ends. The
 * static methods translate an item into its category, the building, warrior, enchantment, spell or
 * powerup it buys, its side and its cost resource, and translate back by scanning every item
 * value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A bought item's picture flying from its shelf slot to where it was dropped, shrinking and
/// fading on the way; the marketplace destroys the sprite when the flight ends.
/// </summary>
public class ConsumedItem
{
    /// <summary>
    /// Flight length, in the same time units as the fDeltaTime passed to Update.
    /// </summary>
    protected static readonly FixedPoint FlightDuration = 0.3f;

    protected Sprite2D m_sprite;
    protected FixedVector2 m_vFrom;
    protected FixedVector2 m_vTo;
    protected FixedPoint m_fStartScale;
    /// <summary>
    /// Flight progress, starting at MIN; Update advances it toward its maximum over FlightDuration.
    /// </summary>
    protected Phase m_phase = new Phase(Phase.MIN);

    public ConsumedItem(Sprite2D sprite, FixedVector2 vFrom, FixedVector2 vTo)
    {
        m_sprite = sprite;
        m_vFrom = vFrom;
        m_vTo = vTo;
        // The starting scale is captured once, so each frame scales from the original size rather
        // than from the size the previous frame already reduced.
        m_fStartScale = sprite.Scale;
    }

    public Sprite2D Sprite
    {
        get { return m_sprite; }
    }

    /// <summary>
    /// Returns true once the flight has ended.
    /// </summary>
    public bool Update(FixedPoint fDeltaTime)
    {
        m_phase.Increment(fDeltaTime, FlightDuration);
        // Moves the sprite Value of the way along the line, for example a quarter of the way from
        // m_vFrom to m_vTo when Value is 0.25.
        m_sprite.CenterPos = m_vFrom + (m_vTo - m_vFrom) * m_phase.Value;
        // Scale and alpha both follow InvValue, so the picture shrinks and fades in step.
        m_sprite.Scale = m_fStartScale * m_phase.InvValue;
        m_sprite.Alpha = m_phase.InvValue;
        // When this returns true, Marketplace.Update destroys the sprite and drops the item.
        return m_phase.IsAtMax();
    }
}

/// <summary>
/// The battle's market shelf (also named BattleMarket, MarketplaceView and EI): the player's side's
/// items on a scrolling shelf at the bottom of the screen that slides in and out, the item being
/// dragged, and the pictures of bought items on their way to the map. The static part maps
/// marketplace items to what they buy.
/// </summary>
public class Marketplace
{
    /// <summary>
    /// Shelf fraction taken by one item.
    /// </summary>
    protected const float ItemSpacing = 0.2f;
    /// <summary>
    /// Measured in unscaled pixels; GetOffsetY and IsPointOnShelf multiply it by
    /// Stage.FixNoStretch.
    /// </summary>
    protected static readonly FixedPoint ShelfHeight = 130.0f;
    protected static readonly FixedPoint SlideDuration = 0.3f;
    /// <summary>
    /// Base draw depth. Items get this value, the panel one below it and the level text three above
    /// it, so the panel sits behind the items.
    /// </summary>
    protected const int Depth = 16;

    /// <summary>
    /// Where a tutorial scroll to an item stands.
    /// </summary>
    public enum EScrollState
    {
        Idle,
        Scrolling
    }

    /// <summary>
    /// A gap left by a removed item. Position is the removed item's shelf fraction. Size starts at
    /// ItemSpacing and Update shrinks it to zero.
    /// </summary>
    protected class Hole
    {
        public float Position;
        public float Size;
    }

    protected Game m_game;
    protected Battle m_battle;
    protected BattleResources m_currentResources;
    /// <summary>
    /// Shelf items in shelf order. ReplaceWithShrinkingHole is the only method here that removes
    /// from it.
    /// </summary>
    protected List<MarketplaceItem> m_allItems = new List<MarketplaceItem>();
    /// <summary>
    /// The same list object is passed to every MarketplaceItem in Setup, so the items see any later
    /// change made to it.
    /// </summary>
    protected List<EMarketplaceItem> m_availableItemTypes = new List<EMarketplaceItem>();
    protected List<ConsumedItem> m_consumedItems = new List<ConsumedItem>();
    protected List<Hole> m_holes = new List<Hole>();
    protected Sprite2D m_panel;
    protected Text m_levelText;
    /// <summary>
    /// Set by Show; Update reads it to choose which way the slider moves.
    /// </summary>
    protected bool m_bCanBeVisible;
    /// <summary>
    /// Starts at MAX, so the shelf begins slid out and only slides in after Show(true).
    /// </summary>
    protected Phase m_slider = new Phase(Phase.MAX);
    /// <summary>
    /// Unknown means no scroll is running; ScrollState derives Idle or Scrolling from this value
    /// alone.
    /// </summary>
    protected EMarketplaceItem m_eScrollTarget = EMarketplaceItem.Unknown;

    public Marketplace(Game game, Battle battle, BattleResources currentResources)
    {
        m_game = game;
        m_battle = battle;
        m_currentResources = currentResources;
    }

    public List<MarketplaceItem> AllItems
    {
        get { return m_allItems; }
    }

    public List<EMarketplaceItem> AvailableItemTypes
    {
        get { return m_availableItemTypes; }
    }

    /// <summary>
    /// While set, only items marked AvailableForTutorial can be grabbed.
    /// </summary>
    public bool LockMarketplaceItems { get; set; }

    public MarketplaceItem SelectedItem { get; set; }

    /// <summary>
    /// Where a dragged item is led to (the tutorial's drag target).
    /// </summary>
    public FixedVector2 TargetDragPos { get; set; }

    /// <summary>
    /// 0 when the shelf is fully shown, 1 when it has slid out below the screen.
    /// </summary>
    public Phase Slider
    {
        get { return m_slider; }
    }

    public EScrollState ScrollState
    {
        get { return m_eScrollTarget == EMarketplaceItem.Unknown ? EScrollState.Idle : EScrollState.Scrolling; }
    }

    public float ItemSpacingSum
    {
        // For example, 8 items give 8 × 0.2 = 1.6. Holes are not counted.
        get { return m_allItems.Count * ItemSpacing; }
    }

    public float GetTotalHolesSize()
    {
        // Adds up the sizes still left on the closing holes; this is 0 once every hole has closed.
        float fTotal = 0.0f;
        foreach (Hole hole in m_holes)
        {
            fTotal += hole.Size;
        }
        return fTotal;
    }

    /// <summary>
    /// Puts every item of the player's side on the shelf, in item order. Items the player owns start
    /// available.
    /// </summary>
    public void Setup()
    {
        World world = m_game.World;
        ESide side = m_game.SharedState.Side;
        ItemDataManager itemManager = m_game.SharedState.ItemManager;
        // Chooses which item array counts as owned from the player's side.
        EMarketplaceItem[] ownItems = side == ESide.Order ? itemManager.GetValidOrderItemArray() : itemManager.GetValidChaosItemArray();
        m_availableItemTypes.AddRange(ownItems);

        m_panel = world.Sprites.Create();
        m_panel.Texture = m_battle.MarketElements.m_texMarketplacePanel;
        // Sizes the panel to its texture at the stage's no-stretch scale, before Update uses its
        // Height for placement.
        m_panel.ResizeToTextureFixNoStretch();
        m_panel.Depth = Depth - 1;

        m_levelText = world.Texts.Create();
        m_levelText.Font = m_battle.CommonElements.FontSmall;
        m_levelText.Depth = Depth + 3;
        // Stays empty until SetLevelText is called.
        m_levelText.Value = string.Empty;

        float fPosition = 0.0f;
        // Walks every item value below MAX. Values of another side, or of no side, are skipped
        // without taking a slot, so positions stay contiguous. For example, three Order items give
        // positions 0, 0.2 and 0.4 wherever they fall in the enum.
        for (EMarketplaceItem item = 0; item < EMarketplaceItem.MAX; item++)
        {
            if (GetMarketplaceItemSide(item) != side)
            {
                continue;
            }
            m_allItems.Add(new MarketplaceItem(m_battle, world, this, m_currentResources, fPosition, item, m_availableItemTypes, Depth));
            fPosition += ItemSpacing;
        }
    }

    public void Show(bool bCanBeVisible)
    {
        // Only records the flag; the slide happens gradually in later Update calls.
        m_bCanBeVisible = bCanBeVisible;
    }

    public void Close()
    {
        // Hides the shelf by sliding it out; the items themselves stay in place.
        Show(false);
    }

    public void RecalculateItemPrices()
    {
        // Asks each item on the shelf to recompute its own price.
        foreach (MarketplaceItem item in m_allItems)
        {
            item.UpdateItemPrice();
        }
    }

    public void RefreshInfo()
    {
        foreach (MarketplaceItem item in m_allItems)
        {
            // Asks each item on the shelf to recompute its own availability.
            item.UpdateItemAvailability();
        }
    }

    /// <summary>
    /// The player's level shown on the shelf.
    /// </summary>
    public void SetLevelText(int nLevel)
    {
        m_levelText.Value = nLevel.ToString();
        // The text is resized after each change so that Update's placement, which uses its Width
        // and Height, matches the new digits.
        m_levelText.ResizeToFitTextFixNoStretch();
    }

    /// <summary>
    /// A building item whose main building has reached the level cap is rechecked for whether the
    /// map still has a building it can raise.
    /// </summary>
    public void MarkUpgraded(EMarketplaceItem eItem)
    {
        foreach (MarketplaceItem item in m_allItems)
        {
            if (item.Item == eItem)
            {
                // Every shelf item with this type is rechecked against the level cap for the
                // player's side.
                item.UpdateCanUseBuildingItemInMap(m_battle.GetLevelCap(m_game.SharedState.Side));
            }
        }
    }

    public void AddConsumedItem(ConsumedItem item)
    {
        // Update advances this flight each frame and destroys the sprite when the flight ends.
        m_consumedItems.Add(item);
    }

    /// <summary>
    /// The item leaves the shelf; its slot stays as a hole that closes over time.
    /// </summary>
    public void ReplaceWithShrinkingHole(MarketplaceItem item)
    {
        Hole hole = new Hole();
        // The hole keeps the item's shelf position, so Update knows which items lie after it and
        // must close the gap.
        hole.Position = item.HorizontalPosition;
        hole.Size = ItemSpacing;
        m_holes.Add(hole);
        // The drag reference is cleared before removal, so no later drag keeps pointing at an item
        // that is gone.
        if (SelectedItem == item)
        {
            SelectedItem = null;
        }
        m_allItems.Remove(item);
        // The item's images are destroyed only after it has left the list.
        item.DestroyImages();
    }

    /// <summary>
    /// Scrolls the shelf by a horizontal distance in pixels.
    /// </summary>
    public void Scroll(float fMovePx)
    {
        foreach (MarketplaceItem item in m_allItems)
        {
            // Moves every shelf item by the same pixel distance.
            item.HorizontalMove(fMovePx);
        }
    }

    /// <summary>
    /// Moves the dragged item's picture to a screen point.
    /// </summary>
    public void DragTo(int nX, int nY)
    {
        if (SelectedItem != null)
        {
            // Moves the picture straight to the pointer with no easing; without a selection the
            // call does nothing.
            SelectedItem.Position = new FixedVector2((FixedPoint)nX, (FixedPoint)nY);
        }
    }

    /// <summary>
    /// The shelf position of the dragged item (its slot, not where the drag has put it).
    /// </summary>
    public FixedVector2 GetSelectedSlotPos()
    {
        if (SelectedItem == null)
        {
            // With no drag in progress, the tutorial's drag target stands in for the slot.
            return TargetDragPos;
        }
        FixedPoint fPosX = (FixedPoint)SelectedItem.GetItemPosX();
        // The slot's Y is derived from its X, the current slide offset and whether the side is
        // Chaos, the same inputs the items use for their pictures.
        return new FixedVector2(fPosX, MarketplaceItem.GetItemPicPosY(fPosX, GetOffsetY(), m_game.SharedState.Side == ESide.Chaos));
    }

    public void EndDrag()
    {
        SelectedItem = null;
    }

    /// <summary>
    /// Starts scrolling the shelf until the item sits in the middle of the screen.
    /// </summary>
    public void StartScroll(EMarketplaceItem eItem)
    {
        // Only records the target, so ScrollState reports Scrolling; the movement itself happens
        // in ScrollTo.
        m_eScrollTarget = eItem;
    }

    public void ScrollTo(FixedPoint fDeltaTime, EMarketplaceItem eItem)
    {
        m_eScrollTarget = eItem;
        foreach (MarketplaceItem item in m_allItems)
        {
            if (item.Item != eItem)
            {
                continue;
            }
            // The signed pixel distance from the item's X to the middle of the screen.
            float fDistance = Stage.ScreenWidth / 2 - item.GetItemPosX();
            // The largest move allowed this frame. With AutoScrollSpeed 1, a screen width of 1000
            // and fDeltaTime 0.02, it is 20 px.
            float fStep = Global.Consts.UI.Marketplace.AutoScrollSpeed.ToFloat() * Stage.ScreenWidth * fDeltaTime.ToFloat();
            // Within one step, the shelf snaps exactly onto the middle and the target is cleared.
            // Otherwise it moves a full step toward the middle. Continuing the example, a distance
            // of 15 scrolls 15 and stops, and a distance of -300 scrolls -20.
            if (Mathf.Abs(fDistance) <= fStep)
            {
                Scroll(fDistance);
                m_eScrollTarget = EMarketplaceItem.Unknown;
            }
            else
            {
                Scroll(Mathf.Sign(fDistance) * fStep);
            }
            return;
        }
        // If the item is not on the shelf, the target is cleared so ScrollState returns to Idle
        // instead of staying Scrolling.
        m_eScrollTarget = EMarketplaceItem.Unknown;
    }

    protected FixedPoint GetOffsetY()
    {
        // How far the shelf has slid down. It is 0 when fully shown and the full scaled shelf
        // height at 1. For example, a slider at 0.5 with FixNoStretch 1 lowers it by 65 px.
        return m_slider.Value * ShelfHeight * Stage.FixNoStretch;
    }

    public void Update(FixedPoint fDeltaTime)
    {
        if (m_bCanBeVisible)
        {
            // While the shelf may be shown, the slider moves toward 0 (shown); otherwise it moves
            // toward 1 (hidden), each over SlideDuration.
            m_slider.Decrement(fDeltaTime, SlideDuration);
        }
        else
        {
            m_slider.Increment(fDeltaTime, SlideDuration);
        }
        FixedPoint fOffsetY = GetOffsetY();

        // Centers the panel horizontally with its bottom edge at the screen bottom, pushed down by
        // the slide offset.
        m_panel.CenterPos = new FixedVector2((FixedPoint)(Stage.ScreenWidth / 2), (FixedPoint)Stage.ScreenHeight + fOffsetY - m_panel.Height / 2);
        // Puts the level text one text-width in from the left edge, near the top of the panel, so
        // it slides with the panel.
        m_levelText.CenterPos = new FixedVector2(m_levelText.Width, (FixedPoint)Stage.ScreenHeight + fOffsetY - m_panel.Height + m_levelText.Height);

        // Holes close over the fade-out time; the items after a hole move back by what it lost.
        for (int i = m_holes.Count - 1; i >= 0; i--)
        {
            Hole hole = m_holes[i];
            // Each hole closes at a steady rate, so it fully closes over ItemFadeOutTime; the
            // shrink is capped at the hole's remaining size. For example, with a fade time of 0.5
            // and fDeltaTime 0.1, each frame takes 0.04, closing a 0.2 hole in 5 frames.
            float fShrink = Mathf.Min(hole.Size, ItemSpacing * fDeltaTime.ToFloat() / Global.Consts.UI.Marketplace.ItemFadeOutTime.ToFloat());
            hole.Size -= fShrink;
            // Converts a shelf fraction into pixels, so a hole shrinking by fShrink moves the
            // items after it left by fShrink × fRange.
            float fRange = Global.Consts.UI.Marketplace.ItemPosToX - Global.Consts.UI.Marketplace.ItemPosFromX;
            foreach (MarketplaceItem item in m_allItems)
            {
                if (item.HorizontalPosition > hole.Position)
                {
                    item.HorizontalMove(-fShrink * fRange);
                }
            }
            if (hole.Size <= 0.0f)
            {
                // The loop runs backwards, so RemoveAt(i) never skips the hole that follows.
                m_holes.RemoveAt(i);
            }
        }

        // Iterates over a copy, so a change to m_allItems during an item's Update does not break
        // the enumeration.
        foreach (MarketplaceItem item in m_allItems.ToArray())
        {
            item.Update(fDeltaTime, fOffsetY);
        }

        for (int i = m_consumedItems.Count - 1; i >= 0; i--)
        {
            if (m_consumedItems[i].Update(fDeltaTime))
            {
                // The sprite is destroyed before the entry is removed; the backward loop keeps
                // RemoveAt from skipping entries.
                m_game.World.Sprites.Destroy(m_consumedItems[i].Sprite);
                m_consumedItems.RemoveAt(i);
            }
        }
    }

    #region What the items buy

    /// <summary>
    /// Any value not listed, including Unknown, gives EMarketplaceItemType.Unknown; the reverse
    /// lookups and GetMarketplaceItemSide depend on this.
    /// </summary>
    public static EMarketplaceItemType GetMarketplaceItemType(EMarketplaceItem eItem)
    {
        switch (eItem)
        {
        case EMarketplaceItem.Building_Castle:
        case EMarketplaceItem.Building_Cottage:
        case EMarketplaceItem.Building_Temple:
        case EMarketplaceItem.Building_GuardTower:
        case EMarketplaceItem.Building_CannonTower:
        case EMarketplaceItem.Building_MainCamp:
        case EMarketplaceItem.Building_Butchery:
        case EMarketplaceItem.Building_Trap:
        case EMarketplaceItem.Building_ScoutTower:
        case EMarketplaceItem.Building_PoisonTower:
            return EMarketplaceItemType.Building;
        case EMarketplaceItem.Warrior_Mercenary:
        case EMarketplaceItem.Warrior_Knight:
        case EMarketplaceItem.Warrior_Paladin:
        case EMarketplaceItem.Warrior_Goblin:
        case EMarketplaceItem.Warrior_Orc:
        case EMarketplaceItem.Warrior_Mutant:
        case EMarketplaceItem.Warrior_ChiefPaladin:
        case EMarketplaceItem.Warrior_SuperMutant:
            return EMarketplaceItemType.Warrior;
        case EMarketplaceItem.Enchantment_Armour:
        case EMarketplaceItem.Enchantment_Repair:
        case EMarketplaceItem.Enchantment_Explosives:
        case EMarketplaceItem.Enchantment_DoubleEffort:
        case EMarketplaceItem.Enchantment_PatchUp:
        case EMarketplaceItem.Enchantment_Fear:
        case EMarketplaceItem.Enchantment_Overwork:
        case EMarketplaceItem.Enchantment_Spikes:
            return EMarketplaceItemType.Enchantment;
        case EMarketplaceItem.Spell_Heal:
        case EMarketplaceItem.Spell_Sprint:
        case EMarketplaceItem.Spell_Might:
        case EMarketplaceItem.Spell_Duplicate:
        case EMarketplaceItem.Spell_Berserker:
        case EMarketplaceItem.Spell_StoneSkin:
        case EMarketplaceItem.Spell_Reanimate:
        case EMarketplaceItem.Spell_Invisibility:
            return EMarketplaceItemType.Spell;
        default:
            return EMarketplaceItemType.Unknown;
        }
    }

    /// <summary>
    /// Only building items map; all other values give ELevelObj.Unknown.
    /// </summary>
    public static ELevelObj GetLevelObjType(EMarketplaceItem eItem)
    {
        switch (eItem)
        {
        case EMarketplaceItem.Building_Castle: return ELevelObj.Castle;
        case EMarketplaceItem.Building_Cottage: return ELevelObj.Cottage;
        case EMarketplaceItem.Building_Temple: return ELevelObj.Temple;
        case EMarketplaceItem.Building_GuardTower: return ELevelObj.GuardTower;
        case EMarketplaceItem.Building_CannonTower: return ELevelObj.CannonTower;
        case EMarketplaceItem.Building_MainCamp: return ELevelObj.MainCamp;
        case EMarketplaceItem.Building_Butchery: return ELevelObj.Slaughterhouse;
        case EMarketplaceItem.Building_Trap: return ELevelObj.SlavesCage;
        case EMarketplaceItem.Building_ScoutTower: return ELevelObj.ScoutTower;
        case EMarketplaceItem.Building_PoisonTower: return ELevelObj.PoisonTower;
        default: return ELevelObj.Unknown;
        }
    }

    /// <summary>
    /// Only warrior items map; all other values give EWarrior.Unknown.
    /// </summary>
    public static EWarrior GetWarriorType(EMarketplaceItem eItem)
    {
        switch (eItem)
        {
        case EMarketplaceItem.Warrior_Mercenary: return EWarrior.Mercenary;
        case EMarketplaceItem.Warrior_Knight: return EWarrior.Knight;
        case EMarketplaceItem.Warrior_Paladin: return EWarrior.Paladin;
        case EMarketplaceItem.Warrior_Goblin: return EWarrior.Goblin;
        case EMarketplaceItem.Warrior_Orc: return EWarrior.Orc;
        case EMarketplaceItem.Warrior_Mutant: return EWarrior.Mutant;
        case EMarketplaceItem.Warrior_ChiefPaladin: return EWarrior.ChiefPaladin;
        case EMarketplaceItem.Warrior_SuperMutant: return EWarrior.SuperMutant;
        default: return EWarrior.Unknown;
        }
    }

    /// <summary>
    /// Only enchantment items map; all other values give EEnchantment.Unknown.
    /// </summary>
    public static EEnchantment GetEnchantmentType(EMarketplaceItem eItem)
    {
        switch (eItem)
        {
        case EMarketplaceItem.Enchantment_Armour: return EEnchantment.Armour;
        case EMarketplaceItem.Enchantment_Repair: return EEnchantment.Repair;
        case EMarketplaceItem.Enchantment_Explosives: return EEnchantment.Explosives;
        case EMarketplaceItem.Enchantment_DoubleEffort: return EEnchantment.DoubleEffort;
        case EMarketplaceItem.Enchantment_PatchUp: return EEnchantment.PatchUp;
        case EMarketplaceItem.Enchantment_Fear: return EEnchantment.Fear;
        case EMarketplaceItem.Enchantment_Overwork: return EEnchantment.Overwork;
        case EMarketplaceItem.Enchantment_Spikes: return EEnchantment.Spikes;
        default: return EEnchantment.Unknown;
        }
    }

    /// <summary>
    /// Only spell items map; all other values give ESpell.Unknown.
    /// </summary>
    public static ESpell GetSpellType(EMarketplaceItem eItem)
    {
        switch (eItem)
        {
        case EMarketplaceItem.Spell_Heal: return ESpell.Heal;
        case EMarketplaceItem.Spell_Sprint: return ESpell.Sprint;
        case EMarketplaceItem.Spell_Might: return ESpell.Might;
        case EMarketplaceItem.Spell_Duplicate: return ESpell.Duplicate;
        case EMarketplaceItem.Spell_Berserker: return ESpell.Berserker;
        case EMarketplaceItem.Spell_StoneSkin: return ESpell.StoneSkin;
        case EMarketplaceItem.Spell_Reanimate: return ESpell.Reanimate;
        case EMarketplaceItem.Spell_Invisibility: return ESpell.Invisibility;
        default: return ESpell.Unknown;
        }
    }

    /// <summary>
    /// The powerup a spell or enchantment item is, on the side it belongs to.
    /// </summary>
    public static EOrderPowerup GetOrderPowerup(EMarketplaceItem eItem)
    {
        // Only Order's four spells and four enchantments map; Chaos items and all others give
        // EOrderPowerup.Unknown.
        switch (eItem)
        {
        case EMarketplaceItem.Spell_Sprint: return EOrderPowerup.Sprint;
        case EMarketplaceItem.Spell_Might: return EOrderPowerup.Might;
        case EMarketplaceItem.Spell_Heal: return EOrderPowerup.Heal;
        case EMarketplaceItem.Spell_Duplicate: return EOrderPowerup.Duplicate;
        case EMarketplaceItem.Enchantment_Repair: return EOrderPowerup.Repair;
        case EMarketplaceItem.Enchantment_DoubleEffort: return EOrderPowerup.DoubleEffort;
        case EMarketplaceItem.Enchantment_Armour: return EOrderPowerup.Armour;
        case EMarketplaceItem.Enchantment_Explosives: return EOrderPowerup.Explosives;
        default: return EOrderPowerup.Unknown;
        }
    }

    /// <summary>
    /// Mirror of GetOrderPowerup for Chaos's four spells and four enchantments; everything else
    /// gives EChaosPowerup.Unknown.
    /// </summary>
    public static EChaosPowerup GetChaosPowerup(EMarketplaceItem eItem)
    {
        switch (eItem)
        {
        case EMarketplaceItem.Spell_Berserker: return EChaosPowerup.Berserker;
        case EMarketplaceItem.Spell_StoneSkin: return EChaosPowerup.StoneSkin;
        case EMarketplaceItem.Spell_Reanimate: return EChaosPowerup.Reanimate;
        case EMarketplaceItem.Spell_Invisibility: return EChaosPowerup.Invisibility;
        case EMarketplaceItem.Enchantment_PatchUp: return EChaosPowerup.PatchUp;
        case EMarketplaceItem.Enchantment_Fear: return EChaosPowerup.Fear;
        case EMarketplaceItem.Enchantment_Overwork: return EChaosPowerup.Overwork;
        case EMarketplaceItem.Enchantment_Spikes: return EChaosPowerup.Spikes;
        default: return EChaosPowerup.Unknown;
        }
    }

    /// <summary>
    /// Scans every item value and returns the first building that maps to eLevelObj. Because
    /// non-buildings are filtered out first, asking for ELevelObj.Unknown returns
    /// EMarketplaceItem.Unknown.
    /// </summary>
    public static EMarketplaceItem GetMarketplaceItem(ELevelObj eLevelObj)
    {
        for (EMarketplaceItem item = 0; item < EMarketplaceItem.MAX; item++)
        {
            if (GetMarketplaceItemType(item) == EMarketplaceItemType.Building && GetLevelObjType(item) == eLevelObj)
            {
                return item;
            }
        }
        return EMarketplaceItem.Unknown;
    }

    /// <summary>
    /// Scans every item value for the first warrior item that maps to eWarrior; returns Unknown
    /// when none does.
    /// </summary>
    public static EMarketplaceItem GetMarketplaceItem(EWarrior eWarrior)
    {
        for (EMarketplaceItem item = 0; item < EMarketplaceItem.MAX; item++)
        {
            if (GetMarketplaceItemType(item) == EMarketplaceItemType.Warrior && GetWarriorType(item) == eWarrior)
            {
                return item;
            }
        }
        return EMarketplaceItem.Unknown;
    }

    /// <summary>
    /// Scans every item value for the first enchantment item that maps to eEnchantment; returns
    /// Unknown when none does.
    /// </summary>
    public static EMarketplaceItem GetMarketplaceItem(EEnchantment eEnchantment)
    {
        for (EMarketplaceItem item = 0; item < EMarketplaceItem.MAX; item++)
        {
            if (GetMarketplaceItemType(item) == EMarketplaceItemType.Enchantment && GetEnchantmentType(item) == eEnchantment)
            {
                return item;
            }
        }
        return EMarketplaceItem.Unknown;
    }

    /// <summary>
    /// Scans every item value for the first spell item that maps to eSpell; returns Unknown when
    /// none does.
    /// </summary>
    public static EMarketplaceItem GetMarketplaceItem(ESpell eSpell)
    {
        for (EMarketplaceItem item = 0; item < EMarketplaceItem.MAX; item++)
        {
            if (GetMarketplaceItemType(item) == EMarketplaceItemType.Spell && GetSpellType(item) == eSpell)
            {
                return item;
            }
        }
        return EMarketplaceItem.Unknown;
    }

    /// <summary>
    /// The side of what the item buys; items that buy nothing belong to no side.
    /// </summary>
    public static ESide GetMarketplaceItemSide(EMarketplaceItem eItem)
    {
        // The side comes from ItemDataManager's per-category lookup on whatever the item buys.
        switch (GetMarketplaceItemType(eItem))
        {
        case EMarketplaceItemType.Building: return ItemDataManager.GetLevelObjSide(GetLevelObjType(eItem));
        case EMarketplaceItemType.Warrior: return ItemDataManager.GetWarriorSide(GetWarriorType(eItem));
        case EMarketplaceItemType.Enchantment: return ItemDataManager.GetEnchantmentSide(GetEnchantmentType(eItem));
        case EMarketplaceItemType.Spell: return ItemDataManager.GetSpellSide(GetSpellType(eItem));
        default: return ESide.Unknown;
        }
    }

    /// <summary>
    /// The battle resource an item is paid with: buildings and regular warriors cost the side's
    /// food, ghost warriors, enchantments and spells its divine resource.
    /// </summary>
    public static EBattleResource GetCostType(EMarketplaceItem eItem)
    {
        // Any item not on Order's side, including one of no side, is priced in a Chaos resource.
        bool bOrder = GetMarketplaceItemSide(eItem) == ESide.Order;
        // For example, Warrior_Knight costs food, while Warrior_ChiefPaladin skips the food branch
        // and costs Faith or Rage according to its side.
        bool bFood = GetMarketplaceItemType(eItem) == EMarketplaceItemType.Building
            || (GetMarketplaceItemType(eItem) == EMarketplaceItemType.Warrior && eItem != EMarketplaceItem.Warrior_ChiefPaladin && eItem != EMarketplaceItem.Warrior_SuperMutant);
        if (bFood)
        {
            return bOrder ? EBattleResource.OrderFood : EBattleResource.ChaosFood;
        }
        return bOrder ? EBattleResource.Faith : EBattleResource.Rage;
    }

    /// <summary>
    /// 1 for the items every player starts with, 0 for the ones to be unlocked.
    /// </summary>
    public static int GetUnlockState(EMarketplaceItem eItem)
    {
        // An item counts as a default if it appears in either side's default list.
        bool bDefault = Array.IndexOf(Global.Consts.Battle.Marketplace.OrderDefaultItems, eItem) >= 0
            || Array.IndexOf(Global.Consts.Battle.Marketplace.ChaosDefaultItems, eItem) >= 0;
        return bDefault ? 1 : 0;
    }

    #endregion

    /// <summary>
    /// The shelf item under a screen point, or null.
    /// </summary>
    public MarketplaceItem ItemAt(int nX, int nY)
    {
        // Uses the same slide offset as the drawing, so hits match what is shown; the first
        // matching item in shelf order wins.
        FixedPoint fOffsetY = GetOffsetY();
        foreach (MarketplaceItem item in m_allItems)
        {
            if (item.IsPointWithinItem(fOffsetY, nX, nY))
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Whether a screen point lies on the shelf strip at the bottom of the screen.
    /// </summary>
    public bool IsPointOnShelf(int nX, int nY)
    {
        // True at or below the shelf's top edge, which moves down as the shelf slides out. For
        // example, a screen height of 720 with offset 0 and FixNoStretch 1 gives y ≥ 590.
        return (FixedPoint)nY >= (FixedPoint)Stage.ScreenHeight + GetOffsetY() - ShelfHeight * Stage.FixNoStretch;
    }

    #region Other names

    /// <summary>
    /// These forward unchanged to the named methods above.
    /// </summary>
    public static EMarketplaceItemType GetItemType(EMarketplaceItem eItem) { return GetMarketplaceItemType(eItem); }
    public static ELevelObj GetLevelObj(EMarketplaceItem eItem) { return GetLevelObjType(eItem); }
    public static EMarketplaceItem ItemFor(ELevelObj eLevelObj) { return GetMarketplaceItem(eLevelObj); }
    public static ESide SideOf(EMarketplaceItem eItem) { return GetMarketplaceItemSide(eItem); }

    #endregion
}
