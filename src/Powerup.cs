/*
 * Models one purchasable powerup slot in a powerups panel: it builds a stack of sprites and texts
 * at consecutive depths over the powerup picture, registers a button with the panel, and keeps a
 * gold price that falls over time. The constructor and UpdateTimer work out the starting price
 * from elapsed time, and Update moves m_priceDropPhase forward each frame and lowers CostGold by
 * one step on each completed cycle. Unlocked, Selected and Sold decide which layers are visible
 * and what the info text says. Setup places every entity relative to the picture before they are
 * locked to it; later Update calls move only the picture and then update the lock manager.
 */
using System;
using UnityEngine;
using Color = UnityEngine.Color;
using Random = System.Random;

public class Powerup
{
    readonly World m_world;
    readonly Texts m_texts;
    readonly PowerupsPanel m_powerupsPanel;
    readonly Sprite2D m_spritePowerup;
    readonly Sprite2D m_spriteLock;
    readonly Sprite2D m_spriteBannerFront;
    readonly Sprite2D m_spriteBannerRear;
    readonly Sprite2D m_spriteBannerDisabled;
    readonly Sprite2D m_spriteNowGold;
    readonly Sprite2D m_spriteCheck;
    readonly Sprite2D m_spriteSelectionGlowyOutline;
    readonly Sprite2D m_spriteSelectionParticle1;
    readonly Sprite2D m_spriteSelectionParticle2;
    readonly Text m_textNowPrice;
    readonly Text m_textUnlockStars;
    readonly Text m_textInfo;
    readonly ESide m_eSide;
    /// <summary>
    /// Offset from the picture centre to the button's hit rectangle. It is set once in Setup and
    /// reused by Update each frame.
    /// </summary>
    FixedVector2 m_vScreenAreaRectOffset;
    /// <summary>
    /// Length in seconds of the countdown after which the item costs nothing. Both the constructor
    /// and UpdateTimer overwrite it.
    /// </summary>
    int m_nTimeTillFree;
    readonly Button m_btnPowerup;
    /// <summary>
    /// Seconds per price step: countdown length divided by the full gold cost. For example, 60 s
    /// and 100 gold give 0.6 s per step.
    /// </summary>
    FixedPoint m_fPriceDropDuration;
    bool m_bSelected;
    bool m_bUnlocked;
    /// <summary>
    /// Holds the entities registered against m_spritePowerup by the constructor.
    /// UpdateGoldPricePositionsWithRelock releases and re-registers two of them.
    /// </summary>
    readonly LockedEntitiesManager m_lockedEntitiesManager = new LockedEntitiesManager();
    /// <summary>
    /// Progress toward the next price step. UpdateSelectionFX also uses it as the rotation angle,
    /// so the orbit effect turns once per step.
    /// </summary>
    readonly Phase m_priceDropPhase = new Phase();

    /// <summary>
    /// nPowerupNum indexes both the panel's picture textures and the PowerupsPos table used in
    /// Update, so it must be valid for both.
    /// </summary>
    public Powerup(Game game, CommonElements commonElements, PowerupsPanel powerupsPanel, EMarketplaceItem eMarketItem, int nPowerupNum,
                   Stars nStarsRequired, Gold nCostGold, Diamonds nCostDiamonds, int nTimeTillFree,
                   FixedPoint fSecondsSinceLastUse, int nDepth)
    {
        m_world = game.World;
        m_texts = game.SharedState.Texts;
        this.Sold = false;
        m_powerupsPanel = powerupsPanel;
        this.EMarketItem = eMarketItem;
        this.PowerupNum = nPowerupNum;
        m_nTimeTillFree = nTimeTillFree;

        this.StarsRequired = nStarsRequired;
        this.CostDiamonds = nCostDiamonds;
        // Price scales linearly with the share of the countdown still left, clamped so it never
        // goes below zero; with cost 100, a countdown of 60 and 15 seconds elapsed it gives 100 *
        // (1 - 15/60) = 75. A non-positive countdown makes the item free at once, as in
        // UpdateTimer.
        FixedPoint fNewCostGold = (nTimeTillFree <= 0 ? 0
                                     : nCostGold.GetUnsafeInt() * (1 - (MathFixed.Min(fSecondsSinceLastUse, nTimeTillFree) / nTimeTillFree)));
        this.CostGold = new Gold(2 * MathFixed.FloorToInt(fNewCostGold), -MathFixed.FloorToInt(fNewCostGold), "-1",
                                                        Global.Consts.SafeInts.Gold.PosInfinityPowerups);
        // Sets the phase to one minus the gap between the exact computed price and the integer
        // CostGold now reports, so the first drop cycle does not start from zero.
        m_priceDropPhase.Value = 1f - (fNewCostGold - this.CostGold.GetUnsafeInt());

        // FixedPoint.MaxValue is used when the cost is zero or negative, which also avoids
        // dividing by a non-positive cost.
        m_fPriceDropDuration = !nCostGold.IsPositiveNonZero() ? FixedPoint.MaxValue
                                          : ((FixedPoint)nTimeTillFree / nCostGold.GetUnsafeInt());
        // Any powerup with a zero star requirement starts unlocked. UpdateTextInfo, called below,
        // already reads this flag.
        m_bUnlocked = nStarsRequired.IsZero();
        // The side picks between the two sets of banner and info-text offsets in Setup.
        m_eSide = Marketplace.GetMarketplaceItemSide(eMarketItem);

        // Layering by depth: the rear banner is at nDepth, the picture at +1, the outline at +2,
        // the disabled banner and particles at +3, the lock and front banner at +4, and the check,
        // texts and gold icon at +5.
        m_spritePowerup = m_world.Sprites.Create();
        m_spritePowerup.Texture = powerupsPanel.TexPowerupPics[nPowerupNum];
        m_spritePowerup.ResizeToTextureFixNoStretch();
        m_spritePowerup.Scale = 0.91f;
        m_spritePowerup.Depth = nDepth + 1;

        m_spriteBannerDisabled = m_world.Sprites.Create();
        // Indices 0 to 6 of the panel's shared TexPowerupsPanelPics list are used across these
        // sprites, so that list must hold at least seven textures.
        m_spriteBannerDisabled.Texture = powerupsPanel.TexPowerupsPanelPics[0];
        m_spriteBannerDisabled.ResizeToTextureFixNoStretch();
        m_spriteBannerDisabled.Depth = nDepth + 3;

        m_spriteLock = m_world.Sprites.Create();
        m_spriteLock.Texture = powerupsPanel.TexPowerupsPanelPics[1];
        m_spriteLock.ResizeToTextureFixNoStretch();
        m_spriteLock.Depth = nDepth + 4;

        m_textUnlockStars = m_world.Texts.Create();
        m_textUnlockStars.Font = commonElements.FontSmall;
        m_textUnlockStars.Value = StarsRequired.ToString();
        m_textUnlockStars.Scale = Global.Consts.Campaign.PowerupsPanel.StarsRequiredTextScale;
        m_textUnlockStars.Colour = Global.Consts.UI.FontColour.OrderStarsRequired;
        m_textUnlockStars.ResizeToFitTextFixNoStretch();
        m_textUnlockStars.Depth = nDepth + 5;


        m_spriteBannerRear = m_world.Sprites.Create();
        m_spriteBannerRear.Texture = powerupsPanel.TexPowerupsPanelPics[3];
        m_spriteBannerRear.ResizeToTextureFixNoStretch();
        m_spriteBannerRear.Depth = nDepth;

        m_spriteSelectionGlowyOutline = m_world.Sprites.Create();
        m_spriteSelectionGlowyOutline.Texture = powerupsPanel.TexPowerupsPanelPics[5];
        m_spriteSelectionGlowyOutline.ResizeToTextureFixNoStretch();
        m_spriteSelectionGlowyOutline.Depth = nDepth + 2;

        m_spriteSelectionParticle1 = m_world.Sprites.Create();
        m_spriteSelectionParticle1.Texture = powerupsPanel.TexPowerupsPanelPics[6];
        m_spriteSelectionParticle1.ResizeToTextureFixNoStretch();
        m_spriteSelectionParticle1.Depth = nDepth + 3;

        m_spriteSelectionParticle2 = m_world.Sprites.Create();
        m_spriteSelectionParticle2.Texture = powerupsPanel.TexPowerupsPanelPics[6];
        m_spriteSelectionParticle2.ResizeToTextureFixNoStretch();
        m_spriteSelectionParticle2.Depth = nDepth + 3;

        m_spriteBannerFront = m_world.Sprites.Create();
        m_spriteBannerFront.Texture = powerupsPanel.TexPowerupsPanelPics[2];
        m_spriteBannerFront.ResizeToTextureFixNoStretch();
        m_spriteBannerFront.Depth = nDepth + 4;

        m_spriteCheck = m_world.Sprites.Create();
        m_spriteCheck.Texture = powerupsPanel.TexPowerupsPanelPics[4];
        m_spriteCheck.ResizeToTextureFixNoStretch();
        m_spriteCheck.Depth = nDepth + 5;

        m_spriteNowGold = m_world.Sprites.Create();
        m_spriteNowGold.Texture = commonElements.m_texCurrency[1];
        m_spriteNowGold.ResizeToTextureFixNoStretch();
        m_spriteNowGold.Scale = Global.Consts.Campaign.PowerupsPanel.GoldIconScale;
        m_spriteNowGold.Depth = nDepth + 5;

        m_textNowPrice = m_world.Texts.Create();
        m_textNowPrice.Font = commonElements.FontSmall;
        // The text starts as the undiscounted nCostGold. Update rewrites it from CostGold each
        // time the price drops.
        m_textNowPrice.Value = nCostGold.ToString();
        m_textNowPrice.Scale = Global.Consts.Campaign.PowerupsPanel.GoldTextScale;
        m_textNowPrice.Colour = Global.Consts.UI.FontColour.OrderGoldCurrency;
        m_textNowPrice.ResizeToFitTextFixNoStretch();
        m_textNowPrice.Depth = nDepth + 5;

        m_textInfo = m_world.Texts.Create();
        m_textInfo.Font = commonElements.FontSmall;
        m_textInfo.Scale = Global.Consts.Campaign.PowerupsPanel.SpellTextScale;
        m_textInfo.Depth = nDepth + 5;
        // Must come after m_bUnlocked is set and m_textInfo is created, because it reads both.
        UpdateTextInfo();

        m_btnPowerup = ButtonFactory.CreatePowerupButton(m_spritePowerup);
        m_btnPowerup.FloatValue = PowerupNum;
        // The button carries PowerupNum in FloatValue and joins the panel's PowerupButtons list.
        m_powerupsPanel.PowerupButtons.Add(m_btnPowerup);

        // Positions are set before the Lock calls below, so each entity is registered from its
        // final place relative to the picture.
        Setup();

        // Every overlay except the selection outline and the two particles is registered against
        // the picture; UpdateSelectionFX positions those three directly.
        m_lockedEntitiesManager.Lock(m_spriteBannerFront, m_spritePowerup);
        m_lockedEntitiesManager.Lock(m_spriteBannerRear, m_spritePowerup);
        m_lockedEntitiesManager.Lock(m_spriteBannerDisabled, m_spritePowerup);
        m_lockedEntitiesManager.Lock(m_spriteCheck, m_spritePowerup);
        m_lockedEntitiesManager.Lock(m_textUnlockStars, m_spritePowerup);
        m_lockedEntitiesManager.Lock(m_spriteNowGold, m_spritePowerup);
        m_lockedEntitiesManager.Lock(m_spriteLock, m_spritePowerup);
        m_lockedEntitiesManager.Lock(m_textNowPrice, m_spritePowerup);
        m_lockedEntitiesManager.Lock(m_textInfo, m_spritePowerup);
    }

    public EMarketplaceItem EMarketItem { get; private set; }

    public Stars StarsRequired { get; private set; }

    /// <summary>
    /// Changing the selection re-picks the info text between "Free" and "Taken".
    /// </summary>
    public bool Selected
    {
        get { return m_bSelected; }
        set
        {
            m_bSelected = value;
            UpdateTextInfo();
        }
    }

    public int PowerupNum { get; private set; }

    public Gold CostGold { get; private set; }

    public Diamonds CostDiamonds { get; set; }

    /// <summary>
    /// The setter refreshes only the info text; the alpha of each layer is refreshed by
    /// UpdateLockedState, which the Unlock methods and Update call.
    /// </summary>
    public bool Unlocked
    {
        get { return m_bUnlocked; }
        set
        {
            m_bUnlocked = value;
            UpdateTextInfo();
        }
    }

    /// <summary>
    /// Once sold, GoldPriceCanDrop returns false, which hides the price display and stops further
    /// drops.
    /// </summary>
    public bool Sold { get; set; }

    /// <summary>
    /// Spell items report their spell type name, and every other item type reports its enchantment
    /// type name.
    /// </summary>
    public string GetName()
    {
        return Marketplace.GetMarketplaceItemType(EMarketItem) == EMarketplaceItemType.Spell
                 ? Marketplace.GetSpellType(EMarketItem).ToString() : Marketplace.GetEnchantmentType(EMarketItem).ToString();
    }

    /// <summary>
    /// Locked items show "Unlock" in the diamond colour. Unlocked items show "Free", or "Taken"
    /// when selected, in the gold colour.
    /// </summary>
    protected void UpdateTextInfo()
    {
        m_textInfo.Colour = !m_bUnlocked ? Global.Consts.UI.FontColour.OrderDiamondsCurrency : Global.Consts.UI.FontColour.OrderGoldCurrency;
        m_textInfo.Value = !m_bUnlocked ? m_texts.GetText("Unlock")
                             : !m_bSelected ? m_texts.GetText("Free") : m_texts.GetText("Taken");
        m_textInfo.ResizeToFitTextFixNoStretch();
        // The text is sized to fit and then narrowed to the scaled maximum width, so long
        // translations are squeezed rather than overflowing.
        m_textInfo.Width = MathFixed.Min(m_textInfo.Width, Global.Consts.Campaign.PowerupsPanel.SpellTextMaxWidth * Stage.FixX);
    }

    /// <summary>
    /// Recomputes the price with the constructor's formula in another form, cost × (T − min(s, T))
    /// / T. For cost 100, T 60 and s 15 this gives 100 × 45 / 60 = 75.
    /// </summary>
    public void UpdateTimer(Gold   nItemGoldCost, int nTimeTillFree,
                            FixedPoint fSecondsSinceLastUse)
    {
        m_nTimeTillFree = nTimeTillFree;
        FixedPoint fNewCostGold = (nTimeTillFree <= 0 ? 0
                                     : nItemGoldCost.GetUnsafeInt() * ((nTimeTillFree - MathFixed.Min(fSecondsSinceLastUse, nTimeTillFree)) / nTimeTillFree));
        CostGold = new Gold(-MathFixed.FloorToInt(fNewCostGold), 2 * MathFixed.FloorToInt(fNewCostGold), "-1", Global.Consts.SafeInts.Gold.PosInfinity);
        m_priceDropPhase.Value = 1f - (fNewCostGold - CostGold.GetUnsafeInt());

        m_fPriceDropDuration = !nItemGoldCost.IsPositiveNonZero() ? FixedPoint.MaxValue
                                          : (FixedPoint)m_nTimeTillFree / nItemGoldCost.GetUnsafeInt();
    }

    /// <summary>
    /// Locked items show the disabled banner, the lock and the star count. Unlocked items show both
    /// banners, plus the price, outline and particles only while the price can still drop.
    /// </summary>
    protected void UpdateLockedState()
    {
        m_spriteBannerDisabled.Alpha = Unlocked ? 0 : 1;
        m_spriteLock.Alpha = Unlocked ? 0 : 1;
        m_textUnlockStars.Alpha = Unlocked ? 0 : 1;

        m_spriteBannerRear.Alpha = Unlocked ? 1 : 0;
        m_spriteBannerFront.Alpha = Unlocked ? 1 : 0;
        m_spriteNowGold.Alpha = GoldPriceCanDrop() ? Unlocked ? 1 : 0 : 0;
        m_textNowPrice.Alpha = GoldPriceCanDrop() ? Unlocked ? 1 : 0 : 0;
        // The info text and the price display are exclusive: the info text shows when locked, or
        // when unlocked but the price can no longer drop.
        m_textInfo.Alpha = !Unlocked ? 1 : GoldPriceCanDrop() ? 0 : Unlocked ? 1 : 0;

        m_spriteSelectionGlowyOutline.Alpha = GoldPriceCanDrop() ? Unlocked ? 1 : 0 : 0;
        m_spriteSelectionParticle1.Alpha = GoldPriceCanDrop() ? Unlocked ? 1 : 0 : 0;
        m_spriteSelectionParticle2.Alpha = GoldPriceCanDrop() ? Unlocked ? 1 : 0 : 0;
    }

    /// <summary>
    /// Assigning Unlocked first refreshes the info text through its setter. StarsRequired and
    /// CostGold are then replaced, and the visible layers are refreshed.
    /// </summary>
    public void UnlockAndZeroOutCost()
    {
        Unlocked = true;
        StarsRequired = new Stars(-9, 9, "-1", "1");
        CostGold = new Gold(+5, -5, "-1", "1");
        UpdateLockedState();
    }

    /// <summary>
    /// Same as UnlockAndZeroOutCost, except that CostGold is left as it was.
    /// </summary>
    public void UnlockWithNoCostChange()
    {
        Unlocked = true;
        StarsRequired = new Stars(-4, 4, "-1", "1");
        UpdateLockedState();
    }

    /// <summary>
    /// Must run after every entity exists. The front banner is placed before
    /// UpdateGoldPricePositions and the info text, because both are positioned from it.
    /// </summary>
    public void Setup()
    {
        // Every placement below is relative to this starting point, and Update later moves the
        // picture into the panel.
        m_spritePowerup.CenterPos = (FixedVector2)new Vector2(-1000, -1000);
        m_spriteCheck.CenterPos = m_spritePowerup.CenterPos + new FixedVector2(30, -19) * Stage.FixNoStretch;
        m_spriteBannerDisabled.CenterPos = m_spritePowerup.CenterPos + (m_eSide != ESide.Order ? new FixedVector2(2, 29 + 0) * Stage.FixNoStretch : new FixedVector2(+2, +16) * Stage.FixNoStretch);
        m_spriteBannerRear.CenterPos = m_spritePowerup.CenterPos + new FixedVector2(2, 11 + 0) * Stage.FixNoStretch;
        m_spriteBannerFront.CenterPos = m_spritePowerup.CenterPos + (m_eSide != ESide.Order ? new FixedVector2(+1, +50) * Stage.FixNoStretch : new FixedVector2(0, +52) * Stage.FixNoStretch);
        UpdateGoldPricePositions();
        m_textInfo.CenterPos = m_spriteBannerFront.CenterPos + (m_eSide != ESide.Order ? new FixedVector2(0, 0) * Stage.FixNoStretch
                                                                   : new FixedVector2(+0, -2 + 0) * Stage.FixNoStretch);
        m_spriteLock.CenterPos = m_spritePowerup.CenterPos + new FixedVector2(0, +5 + -10) * Stage.FixNoStretch;
        m_textUnlockStars.CenterPos = m_spritePowerup.CenterPos + new FixedVector2(0, -5 + 6) * Stage.FixNoStretch;

        m_vScreenAreaRectOffset = new FixedVector2(0, 0 + 12) * Stage.FixNoStretch;
        // The hit area is a 140 × 108 rectangle, scaled by Stage.FixNoStretch and centred at the
        // picture plus m_vScreenAreaRectOffset.
        m_btnPowerup.Entity.ScreenArea = new ScreenAreaRectangle(m_spritePowerup.CenterPos + m_vScreenAreaRectOffset, 70 * 2 * Stage.FixNoStretch, (54) * 2*Stage.FixNoStretch);
        m_lockedEntitiesManager.Update();
    }

    /// <summary>
    /// Centres the gold icon, a 3-unit gap and the price text as one group on the front banner.
    /// With an icon of width 20 and text of width 27, w = 50; the icon centre sits at −15 (spanning
    /// −25 to −5) and the text centre at 11.5 (spanning −2 to 25) before the small nudge.
    /// </summary>
    protected void UpdateGoldPricePositions()
    {
        FixedPoint xIconWidthIncludingScale = m_spriteNowGold.Width * m_spriteNowGold.Scale;
        FixedPoint fGoldIconSpacing = 3f;
        FixedPoint xPriceWidthIncludingScale = m_textNowPrice.Width * m_textNowPrice.Scale;
        FixedPoint w = xIconWidthIncludingScale + fGoldIconSpacing + xPriceWidthIncludingScale;
        m_spriteNowGold.CenterPos = m_spriteBannerFront.CenterPos + new FixedVector2((xIconWidthIncludingScale - w) / 2, -6 * Stage.FixNoStretch);
        m_textNowPrice.CenterPos = m_spriteBannerFront.CenterPos +
                                   new FixedVector2((w - xPriceWidthIncludingScale) / 2 + 2 * Stage.FixNoStretch, -1 * Stage.FixNoStretch);
    }

    /// <summary>
    /// The angle is phase × 2π. The outline turns with that angle plus 1.9 rad, and both particles
    /// sit on a circle of radius 46 × scale × 1.1 around the picture.
    /// </summary>
    protected void UpdateSelectionFX()
    {
        FixedPoint fComboScale = m_spritePowerup.Scale * 1.1f;
        FixedPoint fRadians = m_priceDropPhase.Value * 3.1415927f * 2.0f;
        m_spriteSelectionGlowyOutline.CenterPos = m_spritePowerup.CenterPos;
        m_spriteSelectionGlowyOutline.Rotation = fRadians + 1.9f;
        m_spriteSelectionGlowyOutline.Scale = fComboScale;
        FixedPoint fOrbitRadius = 46.0f;
        // The direction is (−sin, cos), so at phase 0 the particles sit straight along +y from the
        // centre.
        FixedVector2 vOrbitDir = new FixedVector2(-MathFixed.Sin(fRadians) * Stage.FixNoStretch, MathFixed.Cos(fRadians) * Stage.FixNoStretch);
        FixedVector2 vOrbitPos = m_spritePowerup.CenterPos + vOrbitDir * (fOrbitRadius * fComboScale);
        m_spriteSelectionParticle1.CenterPos = vOrbitPos;
        // Over one phase cycle, particle 1 spins 5 turns (10π) and particle 2 spins 4 turns the
        // other way (8π).
        m_spriteSelectionParticle1.Rotation = m_priceDropPhase.Value * 3.1415927f * 10;
        m_spriteSelectionParticle1.Scale = fComboScale;
        m_spriteSelectionParticle2.CenterPos = vOrbitPos;
        m_spriteSelectionParticle2.Rotation = -m_priceDropPhase.Value * 3.1415927f * 8;
        m_spriteSelectionParticle2.Scale = fComboScale;
    }

    /// <summary>
    /// Releases the gold icon and lock sprite from the manager, re-centres the price group, and
    /// registers them again against the picture.
    /// </summary>
    protected void UpdateGoldPricePositionsWithRelock()
    {
        m_lockedEntitiesManager.Unlock(m_spriteNowGold);
        m_lockedEntitiesManager.Unlock(m_spriteLock);
        UpdateGoldPricePositions();
        m_lockedEntitiesManager.Lock(m_spriteNowGold, m_spritePowerup);
        m_lockedEntitiesManager.Lock(m_spriteLock, m_spritePowerup);
    }

    /// <summary>
    /// True only while the item is unlocked, still costs gold and is not sold.
    /// </summary>
    protected bool GoldPriceCanDrop()
    {
        return m_bUnlocked && CostGold.IsPositiveNonZero() && !Sold;
    }

    /// <summary>
    /// Places the picture at the panel position plus this powerup's entry in PowerupsPos, each axis
    /// scaled by Stage.FixNoStretch.
    /// </summary>
    public void Update(FixedVector2 vPanelPos, FixedPoint fDeltaTime)
    {
        FixedVector2 tempPowerUpVector = new FixedVector2(Global.Consts.Campaign.PowerupsPanel.PowerupsPos[PowerupNum].x * Stage.FixNoStretch,
                                                          Global.Consts.Campaign.PowerupsPanel.PowerupsPos[PowerupNum].y * Stage.FixNoStretch);
        m_spritePowerup.CenterPos = vPanelPos + tempPowerUpVector;

        // With no stars required, the lock is hidden and the check mark follows selection.
        // Otherwise the lock and star count show, and the price and check are hidden.
        if (StarsRequired.IsZero())
        {
            m_spriteLock.Alpha = 0f;
            m_textUnlockStars.Alpha = 0f;
            m_spriteCheck.Alpha = !m_bSelected ? 0f : 1f;
            m_textNowPrice.Colour = Global.Consts.UI.FontColour.CampaignMapOrderText;
            m_spriteNowGold.Scale = Global.Consts.Campaign.PowerupsPanel.GoldTextScale;
        }
        else
        {
            m_spriteLock.Alpha = 1f;
            m_textUnlockStars.Alpha = 1f;

            m_spriteNowGold.Alpha = 0f;
            m_textNowPrice.Alpha = 0f;
            m_spriteCheck.Alpha = 0f;
        }

        ((ScreenAreaRectangle)m_btnPowerup.Entity.ScreenArea).CenterPos = m_spritePowerup.CenterPos + m_vScreenAreaRectOffset;

        // UpdateLockedState then reassigns the lock, star-text, gold-icon and price-text alphas
        // from Unlocked and GoldPriceCanDrop; the check-mark alpha keeps the value set above.
        UpdateLockedState();
        m_lockedEntitiesManager.Update();
        UpdateSelectionFX();

        //reduce gold price
        if (m_priceDropPhase.IncrementCycled(fDeltaTime, (FixedPoint) m_fPriceDropDuration) && GoldPriceCanDrop())
        {
            // The phase advances every frame even when no drop is allowed, which keeps the
            // selection effect turning. A drop happens only when the cycle call reports true and
            // the price can still drop, and it rebuilds and re-centres the price text.
            CostGold.Sub(new Gold(+4, -3, "0", "2"));
            m_textNowPrice.Value = CostGold.ToString();
            m_textNowPrice.ResizeToFitTextFixNoStretch();
            UpdateGoldPricePositionsWithRelock();
        }
    }
}
