/*
 * Models one slot of the battle marketplace strip. It owns four display objects taken from the
 * world: the item sprite, a price-tag sprite, a locked overlay and the price text. The constructor
 * runs SetupItem, which picks the category, textures and price from the item enum and works out
 * availability. Each frame Update moves the slot through a small Normal, FadeOut, Respawn and Dead
 * state machine and places the images along a curved strip from a normalized horizontal position.
 * Buying goes through PayAndConsumeAtScreenPos, which charges the shared resource store and hands
 * a copy sprite to the marketplace. DestroyImages returns the display objects to the world when
 * the slot is dropped.
 */
using System.Collections.Generic;
using UnityEngine;
using static Global.Consts;

public class MarketplaceItem
{
    /// <summary>
    /// Normal redraws at full alpha every frame. FadeOut fades the slot out and ends in Dead.
    /// Respawn fades the item picture back in and returns to Normal. In Dead, Update does nothing.
    /// </summary>
    public enum EState
    {
        Normal,
        FadeOut,
        Respawn,
        Dead,
    }

    protected Marketplace m_marketplace;
    protected MarketplaceElements m_elements;
    protected Game m_game;
    protected ItemDataManager m_itemManager;
    protected EMarketplaceItemType m_eItemType;
    protected EMarketplaceItem m_eItem;
    protected EBattleResource m_eResource;
    /// <summary>
    /// Holds the resource kind and amount charged on purchase. SetupItemPrice fills it, and Pay,
    /// CanPay, GetCurrentResource and the price text all read it.
    /// </summary>
    protected BattleResource m_nFinalPrice;
    protected EState m_eState;
    protected Sprite2D m_itemPic;
    protected Sprite2D m_priceTagPic;
    protected Sprite2D m_lockedPic;
    protected FastTexture m_itemTexEnabled;
    protected FastTexture m_itemTexDisabled;
    protected FastTexture m_priceTagTexEnabled;
    protected FastTexture m_priceTagTexDisabled;
    protected Text m_priceText;
    /// <summary>
    /// Normalized place along the strip: 0 maps to ItemPosFromX and 1 to ItemPosToX. HorizontalMove
    /// wraps it into the range 0 to the marketplace's spacing-plus-holes total, which can go past
    /// 1.
    /// </summary>
    protected float m_fHorizontalPosition;
    protected Battle m_battle;
    protected Shop m_shop;
    protected World m_world;
    /// <summary>
    /// Shared resource store used both to charge purchases and to check whether the player can
    /// afford this item.
    /// </summary>
    protected BattleResources m_currentResource;
    /// <summary>
    /// Taken from the LevelObjData of the prefab whose level object matches this item. It keeps its
    /// earlier value when no prefab matches.
    /// </summary>
    protected FixedPoint m_fLevelObjRadius;
    /// <summary>
    /// While set, UpdateImages draws the item picture at GrabbedItemAlpha instead of the alpha it
    /// was given.
    /// </summary>
    protected bool m_bSemiTransparent;
    /// <summary>
    /// Progress of the fade-out or respawn animation. It is reset to Phase.MIN whenever either
    /// animation starts, so Update's increments begin from the start.
    /// </summary>
    protected Phase m_animationPhase = new Phase(Phase.MIN);
    protected List<EMarketplaceItem> m_AvailableItems;
    /// <summary>
    /// Texture tables indexed in enabled/disabled pairs. SetupItemType and SetupItemPrice pick
    /// fixed indices from them.
    /// </summary>
    protected FastTexture[] m_texAllMarketplaceItems;
    protected FastTexture[] m_texAllMarketplacePriceTags;
    protected bool m_bCanUseInMap = true; // can use building if player still has a non-max level version
    protected bool m_bAvailable; // can build within player key upgrade
    /// <summary>
    /// While the marketplace is locked, only items with this flag can be grabbed, show enabled
    /// textures and get full price-text alpha. Reset clears it whenever a battle is present.
    /// </summary>
    protected bool m_bAvailableForTutorial;
    /// <summary>
    /// Read by PayAndConsumeAtScreenPos to choose between Respawn and FadeOut after a purchase.
    /// FadeOut() clears it.
    /// </summary>
    protected bool m_bRespawnAfterConsumption = true;
    /// <summary>
    /// Set by UpdateItemAvailability for a spell or enchantment whose item data says available
    /// while this slot is not. It hides the price tag, the price text and the lock overlay.
    /// </summary>
    protected bool m_bDisabledSpell;

    /// <summary>
    /// Draw order puts the item picture at nDepth, the price tag and lock overlay one level above
    /// it, and the text two above, so the text draws over the tag. The tag, lock and text start
    /// fully transparent until SetupItem decides what to show.
    /// </summary>
    public MarketplaceItem(Battle battle, World world, Marketplace marketplace, BattleResources currentResource, float fHorisontalPos, EMarketplaceItem eItem, List<EMarketplaceItem> availableItems, int nDepth)
    {
        m_battle = battle;
        m_elements = battle.MarketElements;
        m_game = m_battle.Game;
        m_world = world;
        m_marketplace = marketplace;
        m_currentResource = currentResource;
        m_itemManager = m_game.SharedState.ItemManager;

        m_itemPic = m_world.Sprites.Create();
        m_itemPic.Depth = nDepth;

        m_priceTagPic = m_world.Sprites.Create();
        m_priceTagPic.Depth = nDepth + 1;
        m_priceTagPic.Alpha = (FixedPoint)0.0f;

        m_lockedPic = m_world.Sprites.Create();
        m_lockedPic.Texture = m_elements.m_texMarketplaceItemLocked;
        m_lockedPic.Depth = nDepth + 1;
        m_lockedPic.Alpha = (FixedPoint)0.0f;
        
        m_priceText = world.Texts.Create();
        m_priceText.Font = m_battle.CommonElements.FontResources;
		m_priceText.Depth = nDepth + 2;
        m_priceText.Alpha = (FixedPoint)0.0f;

        m_fHorizontalPosition = fHorisontalPos;
        m_AvailableItems = availableItems;
        // Must be set before SetupItem runs, because Reset, UpdateItemAvailability and the alpha
        // choices in SetupItem all read it.
        m_bAvailable = m_AvailableItems.Contains(eItem);

        m_texAllMarketplaceItems = m_elements.m_texAllMarketplaceItems;
        m_texAllMarketplacePriceTags = m_elements.m_texAllMarketplacePriceTags;

        // Runs last because it needs the texture tables and the availability flag assigned above.
        SetupItem(eItem);
    }

    public EMarketplaceItemType ItemType
    {
        get { return m_eItemType; }
        set { m_eItemType = value; }
    }

    public EMarketplaceItem Item
    {
        get { return m_eItem; }
        set { m_eItem = value; }
    }

    public EBattleResource Resource
    {
        get { return m_eResource; }
    }

    public BattleResource FinalPrice
    {
        get { return m_nFinalPrice; }
    }

    public EState State
    {
        get { return m_eState; }
        set { m_eState = value; }
    }

    public Sprite2D ItemPic
    {
        get { return m_itemPic; }
        set { m_itemPic = value; }
    }

    public Sprite2D PriceTagPic
    {
        get { return m_priceTagPic; }
        set { m_priceTagPic = value; }
    }

    public Sprite2D LockedPic
    {
        get { return m_lockedPic; }
        set { m_lockedPic = value; }
    }

    public FastTexture ItemTexEnabled
    {
        get { return m_itemTexEnabled; }
        set { m_itemTexEnabled = value; }
    }

    public Text PriceText
    {
        get { return m_priceText; }
        set { m_priceText = value; }
    }

    public float HorizontalPosition
    {
        get { return m_fHorizontalPosition; }
        set { m_fHorizontalPosition = value; }
    }

    public FixedPoint LevelObjRadius
    {
        get { return m_fLevelObjRadius; }
        set { m_fLevelObjRadius = value; }
    }

    public bool IsSemiTransparent
    {
        get { return m_bSemiTransparent; }
        set { m_bSemiTransparent = value; }
    }

    public bool Available { get { return m_bAvailable; } set { m_bAvailable = value; } }
    public bool AvailableForTutorial { get { return m_bAvailableForTutorial; } set { m_bAvailableForTutorial = value; } }
    public bool CanUseInMap { get { return m_bCanUseInMap; } }

    /// <summary>
    /// The item sprite's center. SetupItem places the lock overlay here when the item is
    /// unavailable.
    /// </summary>
    public FixedVector2 Position 
    {
        get { return m_itemPic.CenterPos; }
        set { m_itemPic.CenterPos = value; }
    }

    /// <summary>
    /// Horizontal gap between the item and tag centers, divided by Stage.FixX. This undoes the
    /// scaling GetItemPosX applies, giving the gap in the unscaled UI units used by ItemPosFromX
    /// and ItemPosToX.
    /// </summary>
    public float GetItemPicAndTagOffetXIn800()
    {
        return (m_itemPic.CenterPos.x - m_priceTagPic.CenterPos.x).ToFloat() / Stage.FixX.ToFloat();
    }

    /// <summary>
    /// Resets the phase first so the next Update starts the chosen animation from the beginning.
    /// The state becomes Respawn unless FadeOut() has cleared respawning, and the full price is
    /// then debited from the shared store.
    /// </summary>
    public void PayAndConsumeAtScreenPos(FixedVector2 vScreenPos)
    {
        m_animationPhase.Value = Phase.MIN;
        m_eState = m_bRespawnAfterConsumption ? EState.Respawn : EState.FadeOut;
        m_currentResource.Pay(m_nFinalPrice);
        
        // Makes a copy sprite with the same texture, size, depth and center. The slot's own
        // picture can then respawn or fade in place while the copy, wrapped in a ConsumedItem and
        // owned by the marketplace, moves from the item's position toward vScreenPos.
        Sprite2D sprite = m_world.Sprites.Create();
        sprite.Texture = m_itemPic.Texture;
        sprite.ResizeToTextureFixNoStretch();
        sprite.Depth = m_itemPic.Depth;
        sprite.CenterPos = m_itemPic.CenterPos;

        ConsumedItem item = new ConsumedItem(sprite, m_itemPic.CenterPos, vScreenPos);

        m_marketplace.AddConsumedItem(item);
    }

    /// <summary>
    /// True only when a battle exists, the item is not blocked by the tutorial lock, it is in
    /// Normal or Respawn (so a respawning item can already be grabbed), and it is available.
    /// Affordability is not part of this test.
    /// </summary>
    public bool CanBeGrabbed()
    {
        if (m_battle != null)
        {
            bool bLockedForTutorial = m_battle.GUI.Marketplace.LockMarketplaceItems && !AvailableForTutorial;
            bool bNormalState = m_eState == EState.Normal || m_eState == EState.Respawn;
            return !bLockedForTutorial && bNormalState && m_bAvailable;
        }

        return false;
    }

    public bool DoesPlayerHaveEnoughResourceToBuy()
    {
        return m_currentResource.CanPay(m_nFinalPrice);
    }

    /// <summary>
    /// Looks up the store's entry that matches the price's type, so callers can compare what the
    /// player holds with FinalPrice.
    /// </summary>
    public BattleResource GetCurrentResource()
    {
        return m_currentResource.Find(m_nFinalPrice.GetType());
    }

    /// <summary>
    /// Puts the slot back in Normal with the phase at its start and the item picture opaque. With a
    /// battle present, it also clears the tutorial flag and shows the tag and text only for
    /// available items.
    /// </summary>
    protected void Reset()
    {
        m_eState = EState.Normal;
        m_animationPhase.Value = Phase.MIN;
        m_itemPic.Alpha = (FixedPoint)1.0f;
        
        if (m_battle != null)
        {
            m_bAvailableForTutorial = false;

            if (m_bAvailable)
            {
                m_priceTagPic.Alpha = (FixedPoint)1.0f;
                m_priceText.Alpha = GetTextAlpha();
            }
            else
            {
                m_priceTagPic.Alpha = (FixedPoint)0.0f;
                m_priceText.Alpha = (FixedPoint)0.0f;
            }
        }
    }

    /// <summary>
    /// Recomputes the cost from the item manager and rewrites the text. Call it when costs may have
    /// changed after construction.
    /// </summary>
    public void UpdateItemPrice()
    {
        SetupItemPrice(Item);
        UpdatePriceValueText();
    }

    /// <summary>
    /// The label is fitted to its text before the fixed 0.575 scale is applied. Without the resize,
    /// a longer number would keep the previous text's size.
    /// </summary>
    public void UpdatePriceValueText()
    {
        m_priceText.Value = (m_nFinalPrice.GetSaferInt()).ToString();      
        m_priceText.ResizeToFitTextFixNoStretch();
        m_priceText.Scale = (FixedPoint)0.575f;
    }

    /// <summary>
    /// The order of steps matters here. Reset comes first, then the category and textures, then the
    /// price (battle only), and then availability. The availability step picks textures and needs
    /// the price for the affordability check. Sprites are resized last so they match whichever
    /// texture was chosen.
    /// </summary>
    protected void SetupItem(EMarketplaceItem eItem)
    {
        Reset();

        SetupItemType(eItem);
        if (m_battle != null)
        {
            SetupItemPrice(eItem);
        }

        UpdateItemAvailability();

        // Puts the lock overlay over the item so an unavailable slot shows as locked from the
        // start.
        if(m_bAvailable == false)
        {
            m_lockedPic.Alpha = (FixedPoint)1.0f;
            m_lockedPic.CenterPos = this.Position;
        }

        if (m_battle != null)
        {
            if (m_bAvailable)
            {
                m_priceTagPic.Alpha = (FixedPoint)1.0f;
                m_priceText.Alpha = GetTextAlpha();
            }
            else
            {
                m_priceTagPic.Alpha = (FixedPoint)0.0f;
                m_priceText.Alpha = (FixedPoint)0.0f;
            }

            // Resized only in battle, because only there does SetupItemPrice set the tag textures.
            m_priceTagPic.ResizeToTextureFixNoStretch();
            UpdatePriceValueText();

            // Scans only the current side's level-object prefabs. Each prefab without LevelObjData
            // is skipped. If several prefabs match the item's level object, the last one's radius
            // wins.
            if(m_battle.Game.SharedState.Side == ESide.Order)
            {
                for (int i = 0; i < m_battle.m_prfbOrderLevelObjs.Length; ++i)
                {
                    var levelObject = m_battle.m_prfbOrderLevelObjs[i];
                    LevelObjData levelObjData = levelObject.GetComponent<LevelObjData>();

                    if (levelObjData == null) continue;

                    var eLevelObj = levelObjData.m_levelObj;
                    if (eLevelObj == Marketplace.GetLevelObjType(eItem)) m_fLevelObjRadius = (FixedPoint)levelObjData.m_radius;
                }
            }
            else
            {
                 for (int i = 0; i < m_battle.m_prfbChaosLevelObjs.Length; ++i)
                {
                    var levelObject = m_battle.m_prfbChaosLevelObjs[i];
                    LevelObjData levelObjData = levelObject.GetComponent<LevelObjData>();

                    if (levelObjData == null) continue;

                    var eLevelObj = levelObjData.m_levelObj;
                    if (eLevelObj == Marketplace.GetLevelObjType(eItem)) m_fLevelObjRadius = (FixedPoint)levelObjData.m_radius;
                }
            }
        }

        m_lockedPic.ResizeToTextureFixNoStretch();
        m_itemPic.ResizeToTextureFixNoStretch();
    }

    /// <summary>
    /// Maps each item to its category, its stored enum value and a pair of textures at indices 2k
    /// and 2k+1. Order and Chaos items share index pairs, for example Building_Castle and
    /// Building_MainCamp both use 0 and 1. Enchantment_Repair takes 22/23 while Explosives takes
    /// 20/21. An enum value with no case leaves every field as it was.
    /// </summary>
    protected void SetupItemType(EMarketplaceItem eItem)
    {
        switch (eItem)
        {
            case EMarketplaceItem.Building_Castle:
				m_eItemType = EMarketplaceItemType.Building;
                m_eItem = EMarketplaceItem.Building_Castle;
                m_itemTexEnabled = m_texAllMarketplaceItems[0];
                m_itemTexDisabled = m_texAllMarketplaceItems[1];
                break;
            case EMarketplaceItem.Building_Cottage:
				m_eItemType = EMarketplaceItemType.Building;
                m_eItem = EMarketplaceItem.Building_Cottage;
                m_itemTexEnabled = m_texAllMarketplaceItems[2];
                m_itemTexDisabled = m_texAllMarketplaceItems[3];
                break;
            case EMarketplaceItem.Building_Temple:
				m_eItemType = EMarketplaceItemType.Building;
                m_eItem = EMarketplaceItem.Building_Temple;
                m_itemTexEnabled = m_texAllMarketplaceItems[4];
                m_itemTexDisabled = m_texAllMarketplaceItems[5];
                break;
            case EMarketplaceItem.Building_GuardTower:
				m_eItemType = EMarketplaceItemType.Building;
                m_eItem = EMarketplaceItem.Building_GuardTower;
                m_itemTexEnabled = m_texAllMarketplaceItems[6];
                m_itemTexDisabled = m_texAllMarketplaceItems[7];
                break;
            case EMarketplaceItem.Building_CannonTower:
				m_eItemType = EMarketplaceItemType.Building;
                m_eItem = EMarketplaceItem.Building_CannonTower;
                m_itemTexEnabled = m_texAllMarketplaceItems[8];
                m_itemTexDisabled = m_texAllMarketplaceItems[9];
                break;
            case EMarketplaceItem.Warrior_Mercenary:
				m_eItemType = EMarketplaceItemType.Warrior;
                m_eItem = EMarketplaceItem.Warrior_Mercenary;
                m_itemTexEnabled = m_texAllMarketplaceItems[10];
                m_itemTexDisabled = m_texAllMarketplaceItems[11];
                break;
            case EMarketplaceItem.Warrior_Knight:
				m_eItemType = EMarketplaceItemType.Warrior;
                m_eItem = EMarketplaceItem.Warrior_Knight;
                m_itemTexEnabled = m_texAllMarketplaceItems[12];
                m_itemTexDisabled = m_texAllMarketplaceItems[13];
                break;
            case EMarketplaceItem.Warrior_Paladin:
				m_eItemType = EMarketplaceItemType.Warrior;
                m_eItem = EMarketplaceItem.Warrior_Paladin;
                m_itemTexEnabled = m_texAllMarketplaceItems[14];
                m_itemTexDisabled = m_texAllMarketplaceItems[15];
                break;
            case EMarketplaceItem.Warrior_ChiefPaladin:
				m_eItemType = EMarketplaceItemType.Warrior;
                m_eItem = EMarketplaceItem.Warrior_ChiefPaladin;
                m_itemTexEnabled = m_texAllMarketplaceItems[16];
                m_itemTexDisabled = m_texAllMarketplaceItems[17];
                break;
            case EMarketplaceItem.Enchantment_Armour:
				m_eItemType = EMarketplaceItemType.Enchantment;
                m_eItem = EMarketplaceItem.Enchantment_Armour;
                m_itemTexEnabled = m_texAllMarketplaceItems[18];
                m_itemTexDisabled = m_texAllMarketplaceItems[19];
                break;
            case EMarketplaceItem.Enchantment_Repair:
				m_eItemType = EMarketplaceItemType.Enchantment;
                m_eItem = EMarketplaceItem.Enchantment_Repair;
                m_itemTexEnabled = m_texAllMarketplaceItems[22];
                m_itemTexDisabled = m_texAllMarketplaceItems[23];
                break;
            case EMarketplaceItem.Enchantment_Explosives:
				m_eItemType = EMarketplaceItemType.Enchantment;
                m_eItem = EMarketplaceItem.Enchantment_Explosives;
                m_itemTexEnabled = m_texAllMarketplaceItems[20];
                m_itemTexDisabled = m_texAllMarketplaceItems[21];
                break;
            case EMarketplaceItem.Enchantment_DoubleEffort:
				m_eItemType = EMarketplaceItemType.Enchantment;
                m_eItem = EMarketplaceItem.Enchantment_DoubleEffort;
                m_itemTexEnabled = m_texAllMarketplaceItems[24];
                m_itemTexDisabled = m_texAllMarketplaceItems[25];
                break;
            case EMarketplaceItem.Spell_Heal:
                m_eItemType = EMarketplaceItemType.Spell;
                m_eItem = EMarketplaceItem.Spell_Heal;
                m_itemTexEnabled = m_texAllMarketplaceItems[26];
                m_itemTexDisabled = m_texAllMarketplaceItems[27];
                break;
            case EMarketplaceItem.Spell_Sprint:
                m_eItemType = EMarketplaceItemType.Spell;
                m_eItem = EMarketplaceItem.Spell_Sprint;
                m_itemTexEnabled = m_texAllMarketplaceItems[28];
                m_itemTexDisabled = m_texAllMarketplaceItems[29];
                break;
            case EMarketplaceItem.Spell_Might:
                m_eItemType = EMarketplaceItemType.Spell;
                m_eItem = EMarketplaceItem.Spell_Might;
                m_itemTexEnabled = m_texAllMarketplaceItems[30];
                m_itemTexDisabled = m_texAllMarketplaceItems[31];
                break;
            case EMarketplaceItem.Spell_Duplicate:
                m_eItemType = EMarketplaceItemType.Spell;
                m_eItem = EMarketplaceItem.Spell_Duplicate;
                m_itemTexEnabled = m_texAllMarketplaceItems[32];
                m_itemTexDisabled = m_texAllMarketplaceItems[33];
                break;
            case EMarketplaceItem.Building_MainCamp:
				m_eItemType = EMarketplaceItemType.Building;
                m_eItem = EMarketplaceItem.Building_MainCamp;
                m_itemTexEnabled = m_texAllMarketplaceItems[0];
                m_itemTexDisabled = m_texAllMarketplaceItems[1];
                break;
            case EMarketplaceItem.Building_Trap:
				m_eItemType = EMarketplaceItemType.Building;
                m_eItem = EMarketplaceItem.Building_Trap;
                m_itemTexEnabled = m_texAllMarketplaceItems[4];
                m_itemTexDisabled = m_texAllMarketplaceItems[5];
                break;
            case EMarketplaceItem.Building_Butchery:
				m_eItemType = EMarketplaceItemType.Building;
                m_eItem = EMarketplaceItem.Building_Butchery;
                m_itemTexEnabled = m_texAllMarketplaceItems[2];
                m_itemTexDisabled = m_texAllMarketplaceItems[3];
                break;
            case EMarketplaceItem.Building_ScoutTower:
				m_eItemType = EMarketplaceItemType.Building;
                m_eItem = EMarketplaceItem.Building_ScoutTower;
                m_itemTexEnabled = m_texAllMarketplaceItems[6];
                m_itemTexDisabled = m_texAllMarketplaceItems[7];
                break;
            case EMarketplaceItem.Building_PoisonTower:
				m_eItemType = EMarketplaceItemType.Building;
                m_eItem = EMarketplaceItem.Building_PoisonTower;
                m_itemTexEnabled = m_texAllMarketplaceItems[8];
                m_itemTexDisabled = m_texAllMarketplaceItems[9];
                break;
            case EMarketplaceItem.Warrior_Goblin:
				m_eItemType = EMarketplaceItemType.Warrior;
                m_eItem = EMarketplaceItem.Warrior_Goblin;
                m_itemTexEnabled = m_texAllMarketplaceItems[10];
                m_itemTexDisabled = m_texAllMarketplaceItems[11];
                break;
            case EMarketplaceItem.Warrior_Orc:
				m_eItemType = EMarketplaceItemType.Warrior;
                m_eItem = EMarketplaceItem.Warrior_Orc;
                m_itemTexEnabled = m_texAllMarketplaceItems[12];
                m_itemTexDisabled = m_texAllMarketplaceItems[13];
                break;
            case EMarketplaceItem.Warrior_Mutant:
				m_eItemType = EMarketplaceItemType.Warrior;
                m_eItem = EMarketplaceItem.Warrior_Mutant;
                m_itemTexEnabled = m_texAllMarketplaceItems[14];
                m_itemTexDisabled = m_texAllMarketplaceItems[15];
                break;
            case EMarketplaceItem.Warrior_SuperMutant:
				m_eItemType = EMarketplaceItemType.Warrior;
                m_eItem = EMarketplaceItem.Warrior_SuperMutant;
                m_itemTexEnabled = m_texAllMarketplaceItems[16];
                m_itemTexDisabled = m_texAllMarketplaceItems[17];
                break;
            case EMarketplaceItem.Enchantment_PatchUp:
				m_eItemType = EMarketplaceItemType.Enchantment;
                m_eItem = EMarketplaceItem.Enchantment_PatchUp;
                m_itemTexEnabled = m_texAllMarketplaceItems[18];
                m_itemTexDisabled = m_texAllMarketplaceItems[19];
                break;
            case EMarketplaceItem.Enchantment_Fear:
				m_eItemType = EMarketplaceItemType.Enchantment;
                m_eItem = EMarketplaceItem.Enchantment_Fear;
                m_itemTexEnabled = m_texAllMarketplaceItems[20];
                m_itemTexDisabled = m_texAllMarketplaceItems[21];
                break;
            case EMarketplaceItem.Enchantment_Overwork:
				m_eItemType = EMarketplaceItemType.Enchantment;
                m_eItem = EMarketplaceItem.Enchantment_Overwork;
                m_itemTexEnabled = m_texAllMarketplaceItems[22];
                m_itemTexDisabled = m_texAllMarketplaceItems[23];
                break;
            case EMarketplaceItem.Enchantment_Spikes:
				m_eItemType = EMarketplaceItemType.Enchantment;
                m_eItem = EMarketplaceItem.Enchantment_Spikes;
                m_itemTexEnabled = m_texAllMarketplaceItems[24];
                m_itemTexDisabled = m_texAllMarketplaceItems[25];
                break;
            case EMarketplaceItem.Spell_Berserker:
                m_eItemType = EMarketplaceItemType.Spell;
                m_eItem = EMarketplaceItem.Spell_Berserker;
                m_itemTexEnabled = m_texAllMarketplaceItems[26];
                m_itemTexDisabled = m_texAllMarketplaceItems[27];
                break;
            case EMarketplaceItem.Spell_StoneSkin:
                m_eItemType = EMarketplaceItemType.Spell;
                m_eItem = EMarketplaceItem.Spell_StoneSkin;
                m_itemTexEnabled = m_texAllMarketplaceItems[28];
                m_itemTexDisabled = m_texAllMarketplaceItems[29];
                break;
            case EMarketplaceItem.Spell_Reanimate:
                m_eItemType = EMarketplaceItemType.Spell;
                m_eItem = EMarketplaceItem.Spell_Reanimate;
                m_itemTexEnabled = m_texAllMarketplaceItems[30];
                m_itemTexDisabled = m_texAllMarketplaceItems[31];
                break;
            case EMarketplaceItem.Spell_Invisibility:
                m_eItemType = EMarketplaceItemType.Spell;
                m_eItem = EMarketplaceItem.Spell_Invisibility;
                m_itemTexEnabled = m_texAllMarketplaceItems[32];
                m_itemTexDisabled = m_texAllMarketplaceItems[33];
                break;
        }
    }

    /// <summary>
    /// Chooses the resource kind, the price-tag texture pair and the cost. Order items are paid in
    /// OrderFood or Faith and Chaos items in ChaosFood or Rage. Buildings use tags 0/1 and basic
    /// warriors 4/1, so both share disabled tag 1. The top warrior uses 5/6, and enchantments and
    /// spells use 2/3. An item with no case keeps its previous price.
    /// </summary>
    protected void SetupItemPrice(EMarketplaceItem eItem)
    {
        switch (eItem)
        {
            case EMarketplaceItem.Building_Castle:
            case EMarketplaceItem.Building_Cottage:
            case EMarketplaceItem.Building_Temple:
            case EMarketplaceItem.Building_GuardTower:
            case EMarketplaceItem.Building_CannonTower:
                m_eResource = EBattleResource.OrderFood;
                m_priceTagTexEnabled = m_texAllMarketplacePriceTags[0];
                m_priceTagTexDisabled = m_texAllMarketplacePriceTags[1];
                m_nFinalPrice = m_itemManager.GetBuildingCost(Marketplace.GetLevelObjType(eItem));
                break;
            case EMarketplaceItem.Warrior_Mercenary:
            case EMarketplaceItem.Warrior_Knight:
            case EMarketplaceItem.Warrior_Paladin:
                m_eResource = EBattleResource.OrderFood;
                m_priceTagTexEnabled = m_texAllMarketplacePriceTags[4];
                m_priceTagTexDisabled = m_texAllMarketplacePriceTags[1];
                m_nFinalPrice = m_itemManager.GetWarriorCost(Marketplace.GetWarriorType(eItem));
                break;
            case EMarketplaceItem.Warrior_ChiefPaladin:
                m_eResource = EBattleResource.Faith;
                m_priceTagTexEnabled = m_texAllMarketplacePriceTags[5];
                m_priceTagTexDisabled = m_texAllMarketplacePriceTags[6];
                m_nFinalPrice = m_itemManager.GetWarriorCost(Marketplace.GetWarriorType(eItem));
                break;
            case EMarketplaceItem.Enchantment_Armour:
            case EMarketplaceItem.Enchantment_Repair:
            case EMarketplaceItem.Enchantment_Explosives:
            case EMarketplaceItem.Enchantment_DoubleEffort:
                m_eResource = EBattleResource.Faith;
                m_priceTagTexEnabled = m_texAllMarketplacePriceTags[2];
                m_priceTagTexDisabled = m_texAllMarketplacePriceTags[3];
                m_nFinalPrice = m_itemManager.GetEnchantmentCost(Marketplace.GetEnchantmentType(eItem));
                break;
            case EMarketplaceItem.Spell_Heal:
            case EMarketplaceItem.Spell_Sprint:
            case EMarketplaceItem.Spell_Might:
            case EMarketplaceItem.Spell_Duplicate:
                m_eResource = EBattleResource.Faith;
                m_priceTagTexEnabled = m_texAllMarketplacePriceTags[2];
                m_priceTagTexDisabled = m_texAllMarketplacePriceTags[3];
                m_nFinalPrice = m_itemManager.GetSpellCost(Marketplace.GetSpellType(eItem));
                break;
            case EMarketplaceItem.Building_MainCamp:
            case EMarketplaceItem.Building_Butchery:
            case EMarketplaceItem.Building_Trap:
            case EMarketplaceItem.Building_ScoutTower:
            case EMarketplaceItem.Building_PoisonTower:
                m_eResource = EBattleResource.ChaosFood;
                m_priceTagTexEnabled = m_texAllMarketplacePriceTags[0];
                m_priceTagTexDisabled = m_texAllMarketplacePriceTags[1];
                m_nFinalPrice = m_itemManager.GetBuildingCost(Marketplace.GetLevelObjType(eItem));
                break;
            case EMarketplaceItem.Warrior_Goblin:
            case EMarketplaceItem.Warrior_Orc:
            case EMarketplaceItem.Warrior_Mutant:
                m_eResource = EBattleResource.ChaosFood;
                m_priceTagTexEnabled = m_texAllMarketplacePriceTags[4];
                m_priceTagTexDisabled = m_texAllMarketplacePriceTags[1];
                m_nFinalPrice = m_itemManager.GetWarriorCost(Marketplace.GetWarriorType(eItem));
                break;
            case EMarketplaceItem.Warrior_SuperMutant:
                m_eResource = EBattleResource.Rage;
                m_priceTagTexEnabled = m_texAllMarketplacePriceTags[5];
                m_priceTagTexDisabled = m_texAllMarketplacePriceTags[6];
                m_nFinalPrice = m_itemManager.GetWarriorCost(Marketplace.GetWarriorType(eItem));
                break;
            case EMarketplaceItem.Enchantment_PatchUp:
            case EMarketplaceItem.Enchantment_Fear:
            case EMarketplaceItem.Enchantment_Overwork:
            case EMarketplaceItem.Enchantment_Spikes:
                m_eResource = EBattleResource.Rage;
                m_priceTagTexEnabled = m_texAllMarketplacePriceTags[2];
                m_priceTagTexDisabled = m_texAllMarketplacePriceTags[3];
                m_nFinalPrice = m_itemManager.GetEnchantmentCost(Marketplace.GetEnchantmentType(eItem));
                break;
            case EMarketplaceItem.Spell_Berserker:
            case EMarketplaceItem.Spell_StoneSkin:
            case EMarketplaceItem.Spell_Reanimate:
            case EMarketplaceItem.Spell_Invisibility:
                m_eResource = EBattleResource.Rage;
                m_priceTagTexEnabled = m_texAllMarketplacePriceTags[2];
                m_priceTagTexDisabled = m_texAllMarketplacePriceTags[3];
                m_nFinalPrice = m_itemManager.GetSpellCost(Marketplace.GetSpellType(eItem));
                break;
        }
    }

    /// <summary>
    /// Turns the drag distance into normalized units by dividing it by the UI range. With a range
    /// of 0.8, a move of 0.2 adds 0.25.
    /// </summary>
    public void HorizontalMove(float fMovePx)
    {
        float fRange = Global.Consts.UI.Marketplace.ItemPosToX - Global.Consts.UI.Marketplace.ItemPosFromX;
        float fUIMove = fMovePx/fRange;
        m_fHorizontalPosition += fUIMove;

        // Upper end of the wrap range: the summed item spacing plus the width of any holes left by
        // removed items.
        float fMax = m_marketplace.ItemSpacingSum + m_marketplace.GetTotalHolesSize();

        // Wraps only when the position leaves the range. With fMax 3.0, -0.25 becomes 2.75 and
        // 3.25 becomes 0.25, while exactly 3.0 is kept as it is.
        if(m_fHorizontalPosition < 0 || m_fHorizontalPosition > fMax)
        {
            m_fHorizontalPosition = Mathf.Repeat(m_fHorizontalPosition, fMax);
        }
    }

    /// <summary>
    /// Linear map from normalized position to UI x, then scaled by Stage.FixX. Position 0 gives
    /// ItemPosFromX times FixX and 1 gives ItemPosToX times FixX. Values above 1 extend past
    /// ItemPosToX.
    /// </summary>
    public float GetItemPosX()
    {
        float fRange = Global.Consts.UI.Marketplace.ItemPosToX - Global.Consts.UI.Marketplace.ItemPosFromX;
        float fUIToX = Global.Consts.UI.Marketplace.ItemPosFromX + fRange * m_fHorizontalPosition;

        return fUIToX * Stage.FixX.ToFloat();
    }

    /// <summary>
    /// Same mapping in FixedPoint but without the Stage.FixX scale, giving the UI-space x.
    /// </summary>
    public FixedPoint GetItemPosXUnscaled()
    {
        FixedPoint fRange = (FixedPoint)(Global.Consts.UI.Marketplace.ItemPosToX - Global.Consts.UI.Marketplace.ItemPosFromX);
        FixedPoint fUIToX = (FixedPoint)Global.Consts.UI.Marketplace.ItemPosFromX + fRange * (FixedPoint)m_fHorizontalPosition;

        return fUIToX;
    }

    /// <summary>
    /// Turns a screen x back into a normalized position and lifts the item along a sine-shaped arc.
    /// Chaos strips are first shifted by their phase offset. At position 0.5 the wave is 1, the
    /// phase is 0.15 + 0.85 = 1.0 and the lift is sin(pi/2) * 68 = 68. At position 0 the phase is
    /// 0.15 and the lift is about 15.9. The lift is scaled by FixNoStretch and subtracted from
    /// ScreenHeight plus the offset.
    /// </summary>
    public static FixedPoint GetItemPicPosY(FixedPoint fPosX, FixedPoint fMarketplaceOffsetY, bool bChaos)
    {
        FixedPoint fRange = (FixedPoint)(Global.Consts.UI.Marketplace.ItemPosToX - Global.Consts.UI.Marketplace.ItemPosFromX);
        FixedPoint fHorizontalPosition = (fPosX / Stage.FixX - (FixedPoint)Global.Consts.UI.Marketplace.ItemPosFromX) / fRange;

        if (bChaos)
        {
            fHorizontalPosition -= Global.Consts.UI.Marketplace.ChaosMarketplaceHorizontalPhaseOffset;
        }

        FixedPoint fTrapezoidSize = ((FixedPoint)0.5f - MathFixed.Abs( fHorizontalPosition - (FixedPoint)0.5f )) * (FixedPoint)2.0f; // "saw wave": 0.0f -> 1.0f -> 0.0f -> etc...
        FixedPoint fTrapezoidSinePhase = (FixedPoint)0.85f;
        FixedPoint fTrapezoidFinalSinePhase = (FixedPoint)1.0f - fTrapezoidSinePhase + fTrapezoidSinePhase*fTrapezoidSize;
        FixedPoint fYMove = MathFixed.Sin(fTrapezoidFinalSinePhase * MathFixed.PI / (FixedPoint)2.0f) * (FixedPoint)68.0f;

        FixedPoint fResult = (FixedPoint)Stage.ScreenHeight + fMarketplaceOffsetY - fYMove * Stage.FixNoStretch;
        return fResult;
    }

    /// <summary>
    /// Uses the same side test as GetItemPicPosY, so Chaos slots follow the shifted arc.
    /// </summary>
    protected FixedVector2 GetItemPicPos(FixedPoint fMarketplaceOffsetY)
    {
        FixedPoint fPosX = (FixedPoint)GetItemPosX();
        FixedPoint fPosY = GetItemPicPosY(fPosX, fMarketplaceOffsetY, m_game.SharedState.Side == ESide.Chaos);

        return new FixedVector2(fPosX, fPosY);
    }

    /// <summary>
    /// Hit test around the computed resting position, not the sprite's current center. A point
    /// counts as inside if it lies strictly within 48 * ItemSensitiveAreaMult * FixNoStretch of
    /// that position, or inside the price tag's area.
    /// </summary>
    public bool IsPointWithinItem(FixedPoint fMarketplaceOffsetY, int nX, int nY)
    {
        FixedVector2 vItemPicPos = GetItemPicPos(fMarketplaceOffsetY);
        FixedVector2 vPointPos = new FixedVector2((FixedPoint)nX, (FixedPoint)nY);

        FixedPoint fLength = (vItemPicPos - vPointPos).Magnitude();
        FixedPoint fSensitiveSize = (FixedPoint)48.0f * Global.Consts.UI.Marketplace.ItemSensitiveAreaMult * Stage.FixNoStretch;

        return (fLength < fSensitiveSize) || PriceTagPic.IsPointWithinArea(nX, nY);
    }

    /// <summary>
    /// Shares the item's x, but its y sits a fixed 17 scaled units above ScreenHeight plus the
    /// offset, so tags stay on a straight line while the pictures follow the arc.
    /// </summary>
    protected FixedVector2 GetPriceTagPos(FixedPoint fMarketplaceOffsetY)
    {
        FixedPoint fPosX = (FixedPoint)GetItemPosX();
        FixedPoint fPosY = (FixedPoint)Stage.ScreenHeight + fMarketplaceOffsetY - (FixedPoint)17.0f * Stage.FixNoStretch;

        return new FixedVector2(fPosX, fPosY);
    }

    /// <summary>
    /// The text sits on the tag with a side-specific nudge: (12, 0) for Order and (-11, 5) for
    /// Chaos, both scaled by FixNoStretch.
    /// </summary>
    protected FixedVector2 GetPriceTextPos(FixedPoint fMarketplaceOffsetY)
    {
        FixedVector2 vTextOffset = FixedVector2.zero;
        vTextOffset = m_battle.Game.SharedState.Side == ESide.Order ? new FixedVector2((FixedPoint)12.0f, (FixedPoint)0.0f) * Stage.FixNoStretch : new FixedVector2((FixedPoint)(-11.0f), (FixedPoint)5.0f) * Stage.FixNoStretch;

        return GetPriceTagPos(fMarketplaceOffsetY) + vTextOffset;
    }

    /// <summary>
    /// The condition reduces to "not locked, or available for the tutorial", which gives full
    /// alpha. Otherwise the text uses the alpha of the side's CantAfford colour.
    /// </summary>
    public FixedPoint GetTextAlpha()
    {
        if (!m_battle.GUI.Marketplace.LockMarketplaceItems || m_battle.GUI.Marketplace.LockMarketplaceItems && m_bAvailableForTutorial)
        {
            return (FixedPoint)1.0f;
        }

        return (FixedPoint)(m_battle.Game.SharedState.Side == ESide.Order 
            ? UI.FontColour.CantAffordOrder 
            : UI.FontColour.CantAffordChaos).a;
    }

    public static int GetTier(EMarketplaceItem eItem)
    {
        int nResult = 1;
        return nResult;
    }

    /// <summary>
    /// Only spells are marked usable here. Every other type leaves m_bCanUseInMap as it was.
    /// </summary>
    public void UpdateCanUseWarriorsSpellItemInMap()
    {
        EMarketplaceItemType type = Marketplace.GetMarketplaceItemType(m_eItem);
        switch (type)
        {
            case EMarketplaceItemType.Spell:
                m_bCanUseInMap = true;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Applies to buildings only. For anything except Castle and MainCamp, any BuildingPlace of the
    /// item's side makes the item usable at once. Otherwise, and always for Castle and MainCamp
    /// (whose cap becomes LevelCap), the item is usable only if some existing object of that type
    /// is below the cap. With nMaxLevel 3 and no free place, two cottages at level 3 give false,
    /// while one at level 2 gives true.
    /// </summary>
    public void UpdateCanUseBuildingItemInMap(int nMaxLevel)
    {
        EMarketplaceItemType type = Marketplace.GetMarketplaceItemType(m_eItem);
        switch (type)
        {
            case EMarketplaceItemType.Building:
                {
                    ELevelObj eLevelObj = Marketplace.GetLevelObjType(m_eItem);

                    switch (eLevelObj)
                    {
                        case ELevelObj.Castle:
                        case ELevelObj.MainCamp:
                            break;
                        default:
                            {
                                ESide side = Marketplace.GetMarketplaceItemSide(m_eItem);
                                foreach (LevelObjModel lvlObj in m_game.World.LevelObjs.List(ELevelObj.BuildingPlace))
                                {
                                    if (lvlObj.Side == side)
                                    {
                                        m_bCanUseInMap = true;
                                        return;
                                    }
                                }
                            }
                            break;
                    }

                    if (eLevelObj == ELevelObj.Castle || eLevelObj == ELevelObj.MainCamp)
                        nMaxLevel = Global.Consts.Battle.LevelObjs.LevelUp.LevelCap;

                    foreach (LevelObjModel levelObj in m_game.World.LevelObjs.List(eLevelObj))
                    {
                        if (levelObj.Soul.Level < nMaxLevel)
                        {
                            m_bCanUseInMap = true;
                            return;
                        }
                    }

                    m_bCanUseInMap = false;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The spell-or-enchantment check reads the item manager's data for this item alongside the
    /// slot's own availability. In battle, an item counts as enabled when it is available,
    /// affordable and not blocked by the tutorial lock. Update calls this after UpdateImages, so
    /// the alphas set here override the ones UpdateImages just applied.
    /// </summary>
    public void UpdateItemAvailability()
    {
        bool bIsSpell = m_eItemType == EMarketplaceItemType.Spell;
        bool bIsEnchantment = m_eItemType == EMarketplaceItemType.Enchantment;

        ItemData itemData = m_game.SharedState.ItemManager.GetItemData(m_eItem);
        bool bItemAvailable = itemData.Available;

        m_bDisabledSpell = bItemAvailable && !m_bAvailable && (bIsSpell || bIsEnchantment);
        
        if(m_battle != null)
        {            
            bool bEnabled = m_bAvailable
                            && DoesPlayerHaveEnoughResourceToBuy()
                            && (!m_battle.GUI.Marketplace.LockMarketplaceItems || m_bAvailableForTutorial);

            // An enabled item that can't be used in the map still gets the disabled textures and
            // the can't-afford colour.
            if (bEnabled && m_bCanUseInMap)
            {
                m_itemPic.Texture = m_itemTexEnabled;
                m_priceTagPic.Texture = m_priceTagTexEnabled;
                m_priceText.Colour = (m_battle.Game.SharedState.Side == ESide.Order ? UI.FontColour.DefaultOrder : UI.FontColour.DefaultChaos);
                m_lockedPic.Alpha = (FixedPoint)0.0f;
            }
            else
            {
                m_itemPic.Texture = m_itemTexDisabled;
                m_priceTagPic.Texture = m_priceTagTexDisabled;
                m_priceText.Colour = (m_battle.Game.SharedState.Side == ESide.Order ? UI.FontColour.CantAffordOrder : UI.FontColour.CantAffordChaos);
            }

            // A disabled spell shows neither price nor lock, unlike other unavailable items, which
            // show the lock overlay below.
            if (m_bDisabledSpell)
            {
                m_priceText.Alpha = (FixedPoint)0;
                m_priceTagPic.Alpha = (FixedPoint)0;

                if (m_lockedPic != null)
                {
                    m_lockedPic.Alpha = (FixedPoint)0.0f;
                }
            }
            else
            {
                if (m_bAvailable)
                {
                    m_priceText.Alpha = GetTextAlpha();
                    m_priceTagPic.Alpha = (FixedPoint)1.0f;

                    if (m_lockedPic != null)
                    {
                        m_lockedPic.Alpha = (FixedPoint)0.0f;
                    }
                }
                else
                {
                    m_itemPic.Texture = m_itemTexDisabled;
                    m_priceTagPic.Texture = m_priceTagTexDisabled;
                    m_priceText.Alpha = (FixedPoint)0.0f;
                    m_priceTagPic.Alpha = (FixedPoint)0.0f;
                    m_lockedPic.Alpha = (FixedPoint)1.0f;
                }
            }
        }
        else
        {
            // Outside a battle there is no price or affordability check, so only the item texture
            // and the lock overlay follow availability.
            if (m_bAvailable)
            {
                m_itemPic.Texture = m_itemTexEnabled;
                m_lockedPic.Alpha = (FixedPoint)0.0f;
            }
            else
            {
                m_itemPic.Texture = m_itemTexDisabled;
                m_lockedPic.Alpha = (FixedPoint)1.0f;
            }
        }
    }

    /// <summary>
    /// Returns all four display objects to the world and nulls the fields. Any later Update,
    /// UpdateImages or availability refresh on this slot would use null references, so call this
    /// only when the slot is discarded.
    /// </summary>
    public void DestroyImages()
    {
        m_world.Sprites.Destroy(m_itemPic);
        m_itemPic = null;

        m_world.Sprites.Destroy(m_priceTagPic);
        m_priceTagPic = null;

        m_world.Sprites.Destroy(m_lockedPic);
        m_lockedPic = null;

        m_world.Texts.Destroy(m_priceText);
        m_priceText = null;
    }

    /// <summary>
    /// Normal and Respawn refresh availability every frame, so affordability changes show up at
    /// once. FadeOut skips that refresh.
    /// </summary>
    public void Update(FixedPoint fDeltaTime, FixedPoint fMarketplaceOffsetY)
    {
        switch (m_eState)
        {
            case EState.Normal:
                {
                    UpdateImages(fMarketplaceOffsetY, (FixedPoint)1.0f, (FixedPoint)1.0f);
                    UpdateItemAvailability();
                }
                break;
            case EState.FadeOut:
                m_animationPhase.Increment(fDeltaTime, UI.Marketplace.ItemFadeOutTime);
                // Squaring gives an eased fade, and item and price fade together. An InvValue of
                // 0.5 gives alpha 0.25.
                FixedPoint fFadeAlpha = m_animationPhase.InvValue * m_animationPhase.InvValue;
                UpdateImages(fMarketplaceOffsetY, fFadeAlpha, fFadeAlpha);

                // Once the fade completes, the slot goes to Dead so later Updates do nothing, and
                // the marketplace replaces it with a shrinking hole.
                if (m_animationPhase.IsAtMax())
                {
                    State = EState.Dead;
                    m_marketplace.ReplaceWithShrinkingHole(this);
                }
                break;
            case EState.Respawn:
                m_animationPhase.Increment(fDeltaTime, UI.Marketplace.ItemRespawnTime);
                // Only the item picture fades in, with a Value of 0.5 giving 0.25, while the price
                // stays fully shown.
                FixedPoint fRespawnAlpha = m_animationPhase.Value * m_animationPhase.Value;
                UpdateImages(fMarketplaceOffsetY, fRespawnAlpha, (FixedPoint)1.0f);
                UpdateItemAvailability();
                if (m_animationPhase.IsAtMax()) m_eState = EState.Normal;
                break;
            case EState.Dead:
                break;
        }
    }

    /// <summary>
    /// The price tag and text are repositioned every call. The item picture is not moved while it
    /// is the marketplace's selected item, so a dragged item is not pulled back onto the strip.
    /// </summary>
    protected void UpdateImages(FixedPoint fMarketplaceOffsetY, FixedPoint fItemPicAlpha, FixedPoint fPriceAlpha)
    {
        m_itemPic.Alpha = IsSemiTransparent ? UI.Marketplace.GrabbedItemAlpha : fItemPicAlpha;
        if (m_marketplace.SelectedItem != this) m_itemPic.CenterPos = GetItemPicPos(fMarketplaceOffsetY);
        m_priceTagPic.CenterPos = GetPriceTagPos(fMarketplaceOffsetY);
        m_priceText.CenterPos = GetPriceTextPos(fMarketplaceOffsetY);

        // Unavailable items never show a price, whatever alpha is passed in.
        if(m_bAvailable)
        {
            m_priceTagPic.Alpha = fPriceAlpha;
            m_priceText.Alpha = fPriceAlpha;
        }
        else
        {
            m_priceTagPic.Alpha = (FixedPoint)0.0f;
            m_priceText.Alpha = (FixedPoint)0.0f;
        }

        // Keeps the lock overlay on the item picture as it moves.
        if(!m_bAvailable)
        {
            m_lockedPic.CenterPos = m_itemPic.CenterPos;
        }
    }

    /// <summary>
    /// Turns off respawning for good, since nothing in this class sets it back to true, restarts
    /// the phase and starts fading. The next Updates fade the slot and end in Dead.
    /// </summary>
    public void FadeOut()
    {
        m_bRespawnAfterConsumption = false;
        m_animationPhase.Value = Phase.MIN;
        m_eState = EState.FadeOut;
    }
}
