/// <summary>
/// Shows an in-battle purchase dialog with two confirm buttons. It has three modes, chosen by which
/// Setup overload ran last: unlocking or trying a marketplace item, buying one of two amounts of a
/// battle resource, or buying a resource that an item needs. The constructor creates every sprite
/// and text once, with several hidden at alpha 0. Each Setup fills prices, texts and textures,
/// toggles which elements show, calls UpdateButtonAvailability to style the buttons and
/// SetupButtons to lock the price labels onto them. Update runs each frame: it sizes the background
/// for the current m_ePanelType, places the icon and texts, positions both buttons with their
/// caption rows, then refreshes locked entities and the currency boxes. TutorialMode should be set
/// before Setup, because Setup reads it when choosing the second price.
/// </summary>
public class InGamePurchasePanel : Panel
{
    /// <summary>
    /// Currency icon drawn on confirm button 1 next to its price; SetupButtons centres the icon and
    /// price together on the button and locks both to it.
    /// </summary>
    private readonly Sprite2D m_spriteConfirmCurrency1;

    private readonly Sprite2D m_spriteConfirmCurrency2;

    /// <summary>
    /// Resource icon in the "you need" row; it is visible only in ResourceForItem mode, and every
    /// other Setup sets its alpha to 0.
    /// </summary>
    private readonly Sprite2D m_spriteResIcon;
    private readonly Sprite2D m_spriteIcon;
    private readonly Sprite2D m_spriteConfirm1;
    private readonly Sprite2D m_spriteConfirm2;

    /// <summary>
    /// Caption above confirm button 1 in Item mode; it shares its position with m_purchaseInfo1,
    /// and each mode makes only one of the two visible.
    /// </summary>
    private readonly Text m_textPurchasePermanently;
    private readonly Text m_textPurchaseForOneBattle;
    private readonly Text m_textConfirm1Price;
    private readonly Text m_textConfirm2Price;

    /// <summary>
    /// The next three texts form the two-row message shown only by the Setup overload that takes a
    /// required amount; Update chains their positions off the main icon.
    /// </summary>
    private readonly Text m_textYouNeedAdditional;
    private readonly Text m_textNeedResCount;
    private readonly Text m_textNeedResReason;

    /// <summary>
    /// Description text beside the main icon; in Item and Resource modes its measured width sets
    /// the background width in Update.
    /// </summary>
    private readonly InfoText m_textResourceInfo;

    private readonly Battle m_battle;

    /// <summary>
    /// Base depth for this panel; children are drawn at offsets from it: +2 for buttons, icon and
    /// labels, +3 for price parts, +4 for the info rows, and -3 for the currency boxes.
    /// </summary>
    private readonly int m_nDepth;
    private readonly Texts m_texts;
    private readonly CommonElements m_commonElements;
    private readonly SharedPanelsElements m_sharedElements;
    private readonly ShopElements m_shopElements;

    /// <summary>
    /// Set by each Setup overload and read by Update to pick a layout. Until any Setup runs it
    /// holds the enum default, Item.
    /// </summary>
    protected EPanelType m_ePanelType;

    /// <summary>
    /// "Buy &lt;icon&gt; &lt;amount&gt;" rows above the two buttons, visible only in the two
    /// resource modes; their icon and number are replaced through ReSetup.
    /// </summary>
    private readonly PurchaseInfo m_purchaseInfo1;
    private readonly PurchaseInfo m_purchaseInfo2;

    public InGamePurchasePanel(Battle battle, CommonElements commonElements, SharedPanelsElements sharedElements, ShopElements shopElements,
                               int nDepth, bool bTrippleOfferIsValid)
      : base(
          battle, commonElements, (FixedPoint)540 * Stage.FixNoStretch, (FixedPoint)170 * Stage.FixNoStretch, " ",
          commonElements.m_texBtnX, nDepth)
    {
        m_battle = battle;
        m_texts = battle.Game.SharedState.Texts;
        m_commonElements = commonElements;
        m_sharedElements = sharedElements;
        m_shopElements = shopElements;
        m_nDepth = nDepth;

        // Text colour depends on the player's side and is shared by both PurchaseInfo rows and
        // both button captions.
        var color = SharedState.Side == ESide.Order
                        ? Global.Consts.UI.FontColour.OrderMenuInfoTextColour
                        : Global.Consts.UI.FontColour.ChaosMenuInfoTextColour;

        // Both rows start with the Faith picture; the resource Setup overloads swap in the right
        // picture through ReSetup.
        m_purchaseInfo1 = new PurchaseInfo(
            World, m_texts, m_sharedElements.m_texBattleResourcesPics[(int)EBattleResource.Faith], m_commonElements.FontSmall,
            color, m_nDepth + 4);

        m_purchaseInfo2 = new PurchaseInfo(
            World, m_texts, m_sharedElements.m_texBattleResourcesPics[(int)EBattleResource.Faith], m_commonElements.FontSmall,
            color, m_nDepth + 4);

        // The currency boxes sit three depth steps below the panel; Update toggles their
        // visibility each frame.
        InGameCurrencyBoxes = new InGameCurrencyBoxes(battle, commonElements, sharedElements, bTrippleOfferIsValid, nDepth - 3);

        // Created with left alignment; Update later moves it beside the icon, so the position
        // passed here is only a starting point.
        m_textResourceInfo = new InfoText(
            World, m_commonElements.FontSmall, (FixedPoint)0.9f, nDepth + 4, EHorizontalAlignment.Left);
        // The area is 65% of the background width by half its height, centred on the screen, with
        // no text yet.
        m_textResourceInfo.SetText(
            (FixedVector2)new UnityEngine.Vector2(Stage.ScreenWidth / 2, Stage.ScreenHeight / 2),
            new FixedVector2(
                SpritePanelBackground.Width * (FixedPoint)0.65f, SpritePanelBackground.Height / (FixedPoint)2),
            string.Empty);
        m_textResourceInfo.SetColour(Global.Consts.UI.FontColour.OrderMoney);
        m_textResourceInfo.RowSpacingMult = (FixedPoint)1f;
        m_textResourceInfo.SetAlpha((FixedPoint)1f);

        // Confirm button 1 starts with the active red texture; UpdateButtonAvailability swaps it
        // for the disabled one in tutorial mode.
        m_spriteConfirm1 = battle.Game.World.Sprites.Create();
        m_spriteConfirm1.Texture = m_commonElements.m_texBtnEmpty[(int)EButton.ColourRedActive];
        m_spriteConfirm1.ResizeToTextureFixNoStretch();
        m_spriteConfirm1.Depth = nDepth + 2;
        m_spriteConfirm1.Alpha = (FixedPoint)1f;

        // Adding to RelatedButtons ties the button to this panel alongside the base class's close
        // button.
        BtnConfirm1 = ButtonFactory.CreateMainMenuButton(m_spriteConfirm1);
        RelatedButtons.Add(BtnConfirm1);

        m_spriteConfirm2 = battle.Game.World.Sprites.Create();
        m_spriteConfirm2.Texture = commonElements.m_texBtnEmpty[(int)EButton.ColourRedActive];
        m_spriteConfirm2.ResizeToTextureFixNoStretch();
        m_spriteConfirm2.Depth = nDepth + 2;
        m_spriteConfirm2.Alpha = (FixedPoint)1f;

        BtnConfirm2 = ButtonFactory.CreateMainMenuButton(m_spriteConfirm2);
        RelatedButtons.Add(BtnConfirm2);

        m_spriteIcon = battle.Game.World.Sprites.Create();
        // The main icon starts with a placeholder currency texture; each Setup replaces it with an
        // item, spell or resource picture.
        m_spriteIcon.Texture = commonElements.m_texCurrency[0];
        m_spriteIcon.ResizeToTextureFixNoStretch();
        m_spriteIcon.Depth = nDepth + 2;
        m_spriteIcon.Scale = (FixedPoint) 0.72f;

        // Price icons start with index 0; UpdateButtonAvailability re-picks the index from the
        // price type.
        m_spriteConfirmCurrency1 = battle.Game.World.Sprites.Create();
        m_spriteConfirmCurrency1.Texture = commonElements.m_texCurrency[0];
        m_spriteConfirmCurrency1.ResizeToTextureFixNoStretch();
        m_spriteConfirmCurrency1.Depth = nDepth + 3;
        m_spriteConfirmCurrency1.Scale = (FixedPoint)0.4f;

        m_spriteConfirmCurrency2 = battle.Game.World.Sprites.Create();
        m_spriteConfirmCurrency2.Texture = commonElements.m_texCurrency[0];
        m_spriteConfirmCurrency2.ResizeToTextureFixNoStretch();
        m_spriteConfirmCurrency2.Depth = nDepth + 3;
        m_spriteConfirmCurrency2.Scale = (FixedPoint)0.4f;

        m_textPurchasePermanently = battle.Game.World.Texts.Create();
        m_textPurchasePermanently.Font = m_commonElements.FontSmall;
        m_textPurchasePermanently.Depth = nDepth + 2;
        m_textPurchasePermanently.Colour = color;
        m_textPurchasePermanently.Scale = (FixedPoint)0.6f;

        m_textPurchaseForOneBattle = battle.Game.World.Texts.Create();
        m_textPurchaseForOneBattle.Font = m_commonElements.FontSmall;
        m_textPurchaseForOneBattle.Depth = nDepth + 2;
        m_textPurchaseForOneBattle.Colour = color;
        m_textPurchaseForOneBattle.Scale = (FixedPoint)0.6f;

        // Price texts have no colour here; UpdateButtonAvailability colours them by currency and
        // tutorial state.
        m_textConfirm1Price = battle.Game.World.Texts.Create();
        m_textConfirm1Price.Font = m_commonElements.FontSmall;
        m_textConfirm1Price.Depth = nDepth + 3;
        m_textConfirm1Price.Scale = (FixedPoint)0.9f;

        m_textConfirm2Price = battle.Game.World.Texts.Create();
        m_textConfirm2Price.Font = m_commonElements.FontSmall;
        m_textConfirm2Price.Depth = nDepth + 3;
        m_textConfirm2Price.Scale = (FixedPoint)0.9f;

        m_spriteResIcon = battle.Game.World.Sprites.Create();
        m_spriteResIcon.Texture = commonElements.m_texCurrency[0];
        m_spriteResIcon.ResizeToTextureFixNoStretch();
        m_spriteResIcon.Depth = nDepth + 2;
        m_spriteResIcon.Scale = (FixedPoint)1f;

        m_textYouNeedAdditional = battle.Game.World.Texts.Create();
        m_textYouNeedAdditional.Font = m_commonElements.FontSmall;
        m_textYouNeedAdditional.Depth = nDepth + 2;
        m_textYouNeedAdditional.Colour = Global.Consts.UI.FontColour.OrderMoney;

        m_textNeedResCount = battle.Game.World.Texts.Create();
        m_textNeedResCount.Font = m_commonElements.FontSmall;
        m_textNeedResCount.Depth = nDepth + 2;
        m_textNeedResCount.Colour = Global.Consts.UI.FontColour.OrderMoney;

        m_textNeedResReason = battle.Game.World.Texts.Create();
        m_textNeedResReason.Font = m_commonElements.FontSmall;
        m_textNeedResReason.Depth = nDepth + 2;
        m_textNeedResReason.Colour = Global.Consts.UI.FontColour.OrderMoney;

        // Set them invisible as initially we'll be showing Item purchase screens.
        m_spriteConfirmCurrency1.Alpha = (FixedPoint)0f;
        m_spriteConfirmCurrency2.Alpha = (FixedPoint)0f;
        m_spriteResIcon.Alpha = (FixedPoint)0f;
        m_textYouNeedAdditional.Alpha = (FixedPoint)0f;
        m_textNeedResCount.Alpha = (FixedPoint)0f;
        m_textNeedResReason.Alpha = (FixedPoint)0f;

        // The panel rests at HiddenPanelPos, 800 scaled units below the top, until the base Panel
        // moves it to VisiblePanelPos.
        VisiblePanelPos = new FixedVector2(
            (FixedPoint)(Stage.ScreenWidth / 2), (FixedPoint)245 * Stage.FixY);
        HiddenPanelPos = new FixedVector2((FixedPoint)(Stage.ScreenWidth / 2), (FixedPoint)(-800) * Stage.FixY);
        CenterPos = HiddenPanelPos;
    }

    /// <summary>
    /// The item the panel was last set up for; both resource overloads reset it to Unknown.
    /// </summary>
    public EMarketplaceItem UnlockedItem { get; private set; }

    public GameCurrency Price1 { get; private set; }
    public GameCurrency Price2 { get; private set; }

    /// <summary>
    /// Units bought by each button; only the two resource Setup overloads assign these, so in Item
    /// mode they keep whatever the last resource setup left.
    /// </summary>
    public BattleResource PurchaseAmount1 { get; private set; }
    public BattleResource PurchaseAmount2 { get; private set; }

    public Button BtnConfirm1 { get; private set; }
    public Button BtnConfirm2 { get; private set; }

    /// <summary>
    /// When true, confirm button 1 is disabled, the close button is hidden, and item setup shows a
    /// fixed second price labelled free.
    /// </summary>
    public bool TutorialMode { get; set; }

    public InGameCurrencyBoxes InGameCurrencyBoxes { get; private set; }

    /// <summary>
    /// True only when a spell or enchantment is already available; then button 2 and its caption
    /// are hidden and button 1 is centred.
    /// </summary>
    public bool AlreadyUnlocked { get; private set; }

    /// <summary>
    /// Styles both confirm buttons from TutorialMode, AlreadyUnlocked and the current prices, so it
    /// must run after Setup has assigned Price1, Price2 and AlreadyUnlocked. Currency texture index
    /// 1 is picked for Gold and 0 otherwise; price text is coloured as diamonds only for Diamonds
    /// prices.
    /// </summary>
    private void UpdateButtonAvailability()
    {
        if (!TutorialMode)
        {
            m_spriteConfirm1.Texture = m_commonElements.m_texBtnEmpty[(int)EButton.ColourRedActive];
            m_spriteConfirmCurrency1.Texture = m_commonElements.m_texCurrency[Price1 is Gold ? 1 : 0];
            m_textConfirm1Price.Colour = Price1 is Diamonds
                                             ? Global.Consts.UI.FontColour.OrderDiamondsCurrency
                                             : Global.Consts.UI.FontColour.OrderGoldCurrency;
            BtnConfirm1.Active = true;
        }
        else
        {
            // In tutorial mode button 1 gets its disabled background, the currency texture moves
            // to index 2 for Gold or 3 otherwise, and the price is greyed out.
            m_spriteConfirm1.Texture = m_commonElements.m_texBtnEmptyDisabled[(int)EButton.ColourRedActive];
            m_spriteConfirmCurrency1.Texture = m_commonElements.m_texCurrency[Price1 is Gold ? 2 : 3];
            m_textConfirm1Price.Colour = Global.Consts.UI.FontColour.OrderGoldCurrencyDisabled;
            BtnConfirm1.Active = false;
        }

        // The textures just assigned may differ in size, so both sprites are resized before
        // SetupButtons measures them.
        m_spriteConfirm1.ResizeToTextureFixNoStretch();
        m_spriteConfirmCurrency1.ResizeToTextureFixNoStretch();

        // Button 2 is hidden and disabled, not just deactivated, so an unlocked spell shows one
        // centred button.
        if (AlreadyUnlocked)
        {
            m_spriteConfirm2.Alpha = (FixedPoint)0;
            m_spriteConfirmCurrency2.Alpha = (FixedPoint)0;
            m_textConfirm2Price.Alpha = (FixedPoint)0;
            BtnConfirm2.SetAlphaForAllStates((FixedPoint)0);
            BtnConfirm2.Active = false;
        }
        else
        {
            m_spriteConfirm2.Alpha = (FixedPoint)1;
            m_spriteConfirmCurrency2.Alpha = (FixedPoint)1;
            m_textConfirm2Price.Alpha = (FixedPoint)1;
            BtnConfirm2.SetAlphaForAllStates((FixedPoint)1);
            m_spriteConfirm2.Texture = m_commonElements.m_texBtnEmpty[(int)EButton.ColourRedActive];
            m_spriteConfirmCurrency2.Texture = m_commonElements.m_texCurrency[Price2 is Gold ? 1 : 0];
            m_textConfirm2Price.Colour = Price2 is Diamonds
                                             ? Global.Consts.UI.FontColour.OrderDiamondsCurrency
                                             : Global.Consts.UI.FontColour.OrderGoldCurrency;
            BtnConfirm2.Active = true;
        }

        m_spriteConfirm2.ResizeToTextureFixNoStretch();
        m_spriteConfirmCurrency2.ResizeToTextureFixNoStretch();
    }

    /// <summary>
    /// Item mode. Sets prices from the item type: spells and enchantments use their availability
    /// and star requirement; other items use the item upgrade's diamond unlock price and a scaled
    /// try price. It then sets visibility, icon, title and captions, and finishes with
    /// SetupButtons. The steps run in that order because button styling needs the prices and layout
    /// needs the final text widths.
    /// </summary>
    public void Setup(MarketplaceItem marketItem)
    {
        UnlockedItem = marketItem.Item;

        var itemType = Marketplace.GetMarketplaceItemType(marketItem.Item);

        var itemUpgrade = new ItemUpgrade(m_texts, marketItem.Item);

        // Enchantments take the same path as spells: data from the item manager, spell title keys
        // and the item's enabled texture.
        var isSpell = itemType == EMarketplaceItemType.Spell || itemType == EMarketplaceItemType.Enchantment;

        if (isSpell)
        {
            // The cast assumes the item manager returns SpellItemData for every spell and
            // enchantment item.
            var spellData = (SpellItemData)SharedState.ItemManager.GetItemData(marketItem.Item);
            AlreadyUnlocked = spellData.Available;

            var stars = spellData.StarsRequired.GetSaferInt();

            // An available spell costs the fixed enable price. Otherwise a Diamonds value is built
            // from the star requirement; stars 3 gives arguments 6 and -3.
            Price1 = AlreadyUnlocked
                         ? Global.Consts.Battle.InGamePurchases.SpellEnablePrice
                         : new Diamonds(
                               stars * 2,
                               stars * -1,
                               "-1",
                               Global.Consts.SafeInts.Diamonds.PosInfinity);

            // The spell try price is fixed and does not depend on stars.
            Price2 = Global.Consts.Battle.InGamePurchases.SpellTryPrice;
        }
        else
        {
            Price1 = itemUpgrade.UnlockPriceDiamonds;

            // The try price is the unlock price times TryPriceMultiplier, rounded up. With a price
            // of 25 and a multiplier of 0.3, 7.5 rounds up to 8.
            var multipliedPriceRounded = MathFixed.CeilToInt(
                (FixedPoint)Price1.GetSaferInt() * Global.Consts.Battle.InGamePurchases.TryPriceMultiplier);

            // In tutorial mode the second price is a fixed Diamonds value, and its label is later
            // replaced by the "Free" text.
            Price2 = TutorialMode
                         ? new Diamonds(-9, 9, "-1", "1")
                         : new Diamonds(
                               multipliedPriceRounded * 2,
                               multipliedPriceRounded * -1,
                               "-1",
                               Global.Consts.SafeInts.Diamonds.PosInfinity);
            // Non-spell items are always offered with both buttons, so AlreadyUnlocked is cleared
            // even if a previous spell setup set it.
            AlreadyUnlocked = false;
        }

        // Item mode uses the caption texts instead of the PurchaseInfo rows, which share their
        // positions.
        m_purchaseInfo1.Visible = false;
        m_purchaseInfo2.Visible = false;
        m_ePanelType = EPanelType.Item;

        // Called only after AlreadyUnlocked and both prices are set, because it reads all three.
        UpdateButtonAvailability();

        A.ShopHelper.HelperText helperStrings = new A.ShopHelper.HelperText(SharedState.Texts, SharedState.Side,
                                                                      marketItem.Item);
        m_textResourceInfo.SetText(helperStrings.Text);

        m_spriteConfirmCurrency1.Alpha = (FixedPoint)1f;
        m_textPurchasePermanently.Alpha = (FixedPoint)1f;
        // The "try once" caption hides along with button 2 when the spell is already available.
        m_textPurchaseForOneBattle.Alpha = AlreadyUnlocked ? (FixedPoint)0f : (FixedPoint)1f;

        m_spriteResIcon.Alpha = (FixedPoint)0f;
        m_textYouNeedAdditional.Alpha = (FixedPoint)0f;
        m_textNeedResCount.Alpha = (FixedPoint)0f;
        m_textNeedResReason.Alpha = (FixedPoint)0f;

        // Spells and enchantments use the marketplace item's enabled texture at full scale; other
        // items use their shop picture at half scale.
        m_spriteIcon.Texture = isSpell
                                   ? marketItem.ItemTexEnabled
                                   : Shop.GetItemMainTexture(m_shopElements.m_texShopItemPics, marketItem.Item, true);
        m_spriteIcon.ResizeToTextureFixNoStretch();
        m_spriteIcon.Scale = isSpell ? (FixedPoint)1f : (FixedPoint)0.5f;

        Title = isSpell ? GetSpellTitle(marketItem.Item) : itemUpgrade.Name;

        // The caption offers enabling for the current battle if the spell is already available,
        // otherwise a permanent unlock.
        m_textPurchasePermanently.Value = AlreadyUnlocked
                                              ? m_texts.GetText("EnableInBattle")
                                              : m_texts.GetText("UnlockPermanently");
        m_textPurchasePermanently.ResizeToFitTextFixNoStretch();
        // Captions may be at most 1.2 times the button's width once drawn. With a button 100 wide
        // and caption scale 0.6, the unscaled width is capped at 100 / 0.6 * 1.2 = 200, which
        // draws as 120.
        FixedPoint maxWidth = (FixedPoint)1.2f;

        if (m_textPurchasePermanently.Width / maxWidth
            > BtnConfirm1.Entity.Width / m_textPurchasePermanently.Scale)
        {
            m_textPurchasePermanently.Width = BtnConfirm1.Entity.Width / m_textPurchasePermanently.Scale
                                              * maxWidth;
        }

        m_textPurchaseForOneBattle.Value = m_texts.GetText("TryOnce");
        m_textPurchaseForOneBattle.ResizeToFitTextFixNoStretch();

        if (m_textPurchaseForOneBattle.Width / maxWidth
            > BtnConfirm2.Entity.Width / m_textPurchaseForOneBattle.Scale)
        {
            m_textPurchaseForOneBattle.Width = BtnConfirm2.Entity.Width
                                               / m_textPurchaseForOneBattle.Scale * maxWidth;
        }

        // Price texts are measured here because SetupButtons lays them out by their widths.
        m_textConfirm1Price.Value = Price1.ToString();
        m_textConfirm1Price.ResizeToFitTextFixNoStretch();
        // In tutorial mode the second label shows the localized "Free" text instead of Price2.
        m_textConfirm2Price.Value = TutorialMode ? SharedState.Texts.GetText("Free") : Price2.ToString();
        m_textConfirm2Price.ResizeToFitTextFixNoStretch();

        // Layout of the price parts comes last, once textures and text widths are final.
        SetupButtons();
    }

    /// <summary>
    /// Returns the localized title for a spell or enchantment through the key table below.
    /// </summary>
    private string GetSpellTitle(EMarketplaceItem eItem)
    {
        var key = GetSpellTitleKey(eItem);
        return m_texts.GetText(key);
    }

    /// <summary>
    /// Maps each spell and enchantment item to its title text key; any other item falls to the
    /// default case.
    /// </summary>
    private string GetSpellTitleKey(EMarketplaceItem eItem)
    {
        switch (eItem)
        {
            case EMarketplaceItem.Spell_Berserker:
                return "BerserkerSpell";
            case EMarketplaceItem.Spell_Duplicate:
                return "DuplicateSpell";
            case EMarketplaceItem.Spell_Heal:
                return "HealSpell";
            case EMarketplaceItem.Spell_Invisibility:
                return "InvisibilitySpell";
            case EMarketplaceItem.Spell_Might:
                return "MightSpell";
            case EMarketplaceItem.Spell_Reanimate:
                return "ReanimateSpell";
            case EMarketplaceItem.Spell_Sprint:
                return "SprintSpell";
            case EMarketplaceItem.Spell_StoneSkin:
                return "StoneSkinSpell";
            case EMarketplaceItem.Enchantment_Armour:
                return "ArmourSpell";
            case EMarketplaceItem.Enchantment_DoubleEffort:
                return "DoubleEffortSpell";
            case EMarketplaceItem.Enchantment_Explosives:
                return "ExplosivesSpell";
            case EMarketplaceItem.Enchantment_Fear:
                return "FearSpell";
            case EMarketplaceItem.Enchantment_Overwork:
                return "OverworkSpell";
            case EMarketplaceItem.Enchantment_PatchUp:
                return "PatchUpSpell";
            case EMarketplaceItem.Enchantment_Repair:
                return "RepairSpell";
            case EMarketplaceItem.Enchantment_Spikes:
                return "SpikesSpell";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Resource mode: two buttons that each buy a fixed amount of the given resource at a fixed
    /// price, with a description beside the big resource icon. Only the four handled resources set
    /// the title, icon, prices and amounts; any other value leaves them as the previous setup left
    /// them.
    /// </summary>
    public void Setup(EBattleResource eResource)
    {
        AlreadyUnlocked = false;
        UnlockedItem = EMarketplaceItem.Unknown;
        var text = string.Empty;

        m_ePanelType = EPanelType.Resource;

        // Chaos and Order food share a title, icon and description, but each has its own prices
        // and amounts.
        switch (eResource)
        {
            case EBattleResource.ChaosFood:
                Title = m_texts.GetText("BuyFood");
                m_spriteIcon.Texture = m_battle.m_texBigResourceFood;
                Price1 = Global.Consts.Battle.InGamePurchases.BuyChaosFood.Price1;
                Price2 = Global.Consts.Battle.InGamePurchases.BuyChaosFood.Price2;
                PurchaseAmount1 = Global.Consts.Battle.InGamePurchases.BuyChaosFood.Units1;
                PurchaseAmount2 = Global.Consts.Battle.InGamePurchases.BuyChaosFood.Units2;
                text = m_texts.GetText("FoodDescription");
                break;
            case EBattleResource.OrderFood:
                Title = m_texts.GetText("BuyFood");
                m_spriteIcon.Texture = m_battle.m_texBigResourceFood;
                Price1 = Global.Consts.Battle.InGamePurchases.BuyOrderFood.Price1;
                Price2 = Global.Consts.Battle.InGamePurchases.BuyOrderFood.Price2;
                PurchaseAmount1 = Global.Consts.Battle.InGamePurchases.BuyOrderFood.Units1;
                PurchaseAmount2 = Global.Consts.Battle.InGamePurchases.BuyOrderFood.Units2;
                text = m_texts.GetText("FoodDescription");
                break;
            case EBattleResource.Faith:
                Title = m_texts.GetText("BuyFaith");
                m_spriteIcon.Texture = m_battle.m_texBigResourceSpell;
                Price1 = Global.Consts.Battle.InGamePurchases.BuyFaith.Price1;
                Price2 = Global.Consts.Battle.InGamePurchases.BuyFaith.Price2;
                PurchaseAmount1 = Global.Consts.Battle.InGamePurchases.BuyFaith.Units1;
                PurchaseAmount2 = Global.Consts.Battle.InGamePurchases.BuyFaith.Units2;
                text = m_texts.GetText("FaithDescription");
                break;
            case EBattleResource.Rage:
                Title = m_texts.GetText("BuyRage");
                m_spriteIcon.Texture = m_battle.m_texBigResourceSpell;
                Price1 = Global.Consts.Battle.InGamePurchases.BuyRage.Price1;
                Price2 = Global.Consts.Battle.InGamePurchases.BuyRage.Price2;
                PurchaseAmount1 = Global.Consts.Battle.InGamePurchases.BuyRage.Units1;
                PurchaseAmount2 = Global.Consts.Battle.InGamePurchases.BuyRage.Units2;
                text = m_texts.GetText("RageDescription");
                break;
        }

        // The PurchaseInfo rows take the resource picture indexed by the enum value and show each
        // amount as a plain integer.
        m_purchaseInfo1.ReSetup(
            m_sharedElements.m_texBattleResourcesPics[(int)eResource], PurchaseAmount1.GetUnsafeInt());
        m_purchaseInfo2.ReSetup(
            m_sharedElements.m_texBattleResourcesPics[(int)eResource], PurchaseAmount2.GetUnsafeInt());

        m_purchaseInfo1.Visible = true;
        m_purchaseInfo2.Visible = true;

        // Both price icons are shown and both captions hidden; the need-resource row stays hidden
        // in this mode.
        m_spriteConfirmCurrency1.Alpha = (FixedPoint)1f;
        m_spriteConfirmCurrency2.Alpha = (FixedPoint)1f;
        m_textPurchasePermanently.Alpha = (FixedPoint)0f;
        m_textPurchaseForOneBattle.Alpha = (FixedPoint)0f;

        m_spriteResIcon.Alpha = (FixedPoint)0f;
        m_textYouNeedAdditional.Alpha = (FixedPoint)0f;
        m_textNeedResCount.Alpha = (FixedPoint)0f;
        m_textNeedResReason.Alpha = (FixedPoint)0f;

        m_textResourceInfo.SetText(text);

        m_textConfirm1Price.Value = Price1.ToString();
        m_textConfirm1Price.ResizeToFitTextFixNoStretch();

        m_textConfirm2Price.Value = Price2.ToString();
        m_textConfirm2Price.ResizeToFitTextFixNoStretch();

        // AlreadyUnlocked is false here, so this always shows and enables button 2.
        UpdateButtonAvailability();

        m_spriteIcon.ResizeToTextureFixNoStretch();
        // Resized after the switch assigned the texture, then scaled to 0.8 for the Resource
        // layout in Update.
        m_spriteIcon.Scale = (FixedPoint)0.8f;

        SetupButtons();
    }

    /// <summary>
    /// ResourceForItem mode: offers the resource that marketItem costs, in the same two amounts as
    /// Setup(EBattleResource), and explains that nRequiredAmount of it is needed for this item. The
    /// description text is cleared, and the two-row need-resource message takes its place.
    /// </summary>
    public void Setup(MarketplaceItem marketItem, int nRequiredAmount)
    {
        AlreadyUnlocked = false;
        UnlockedItem = EMarketplaceItem.Unknown;
        m_ePanelType = EPanelType.ResourceForItem;

        // The resource comes from the item's cost, not from a separate argument, so prices and
        // amounts match the resource-mode offer for that resource.
        switch (marketItem.Resource)
        {
            case EBattleResource.ChaosFood:
                Title = m_texts.GetText("BuyFood");
                m_spriteIcon.Texture = m_battle.m_texBigResourceFood;
                Price1 = Global.Consts.Battle.InGamePurchases.BuyChaosFood.Price1;
                Price2 = Global.Consts.Battle.InGamePurchases.BuyChaosFood.Price2;
                PurchaseAmount1 = Global.Consts.Battle.InGamePurchases.BuyChaosFood.Units1;
                PurchaseAmount2 = Global.Consts.Battle.InGamePurchases.BuyChaosFood.Units2;
                break;
            case EBattleResource.OrderFood:
                Title = m_texts.GetText("BuyFood");
                m_spriteIcon.Texture = m_battle.m_texBigResourceFood;
                Price1 = Global.Consts.Battle.InGamePurchases.BuyOrderFood.Price1;
                Price2 = Global.Consts.Battle.InGamePurchases.BuyOrderFood.Price2;
                PurchaseAmount1 = Global.Consts.Battle.InGamePurchases.BuyOrderFood.Units1;
                PurchaseAmount2 = Global.Consts.Battle.InGamePurchases.BuyOrderFood.Units2;
                break;
            case EBattleResource.Faith:
                Title = m_texts.GetText("BuyFaith");
                m_spriteIcon.Texture = m_battle.m_texBigResourceSpell;
                Price1 = Global.Consts.Battle.InGamePurchases.BuyFaith.Price1;
                Price2 = Global.Consts.Battle.InGamePurchases.BuyFaith.Price2;
                PurchaseAmount1 = Global.Consts.Battle.InGamePurchases.BuyFaith.Units1;
                PurchaseAmount2 = Global.Consts.Battle.InGamePurchases.BuyFaith.Units2;
                break;
            case EBattleResource.Rage:
                Title = m_texts.GetText("BuyRage");
                m_spriteIcon.Texture = m_battle.m_texBigResourceSpell;
                Price1 = Global.Consts.Battle.InGamePurchases.BuyRage.Price1;
                Price2 = Global.Consts.Battle.InGamePurchases.BuyRage.Price2;
                PurchaseAmount1 = Global.Consts.Battle.InGamePurchases.BuyRage.Units1;
                PurchaseAmount2 = Global.Consts.Battle.InGamePurchases.BuyRage.Units2;
                break;
        }

        m_purchaseInfo1.ReSetup(
            m_sharedElements.m_texBattleResourcesPics[(int)marketItem.Resource], PurchaseAmount1.GetUnsafeInt());
        m_purchaseInfo2.ReSetup(
            m_sharedElements.m_texBattleResourcesPics[(int)marketItem.Resource], PurchaseAmount2.GetUnsafeInt());

        m_purchaseInfo1.Visible = true;
        m_purchaseInfo2.Visible = true;

        // The description is emptied because this mode lays out the need-resource rows instead,
        // and its width plays no part in this layout.
        m_textResourceInfo.SetText(string.Empty);

        m_spriteConfirmCurrency1.Alpha = (FixedPoint)1f;
        m_spriteConfirmCurrency2.Alpha = (FixedPoint)1f;
        m_textPurchasePermanently.Alpha = (FixedPoint)0f;
        m_textPurchaseForOneBattle.Alpha = (FixedPoint)0f;

        m_spriteResIcon.Alpha = (FixedPoint)1f;
        m_textYouNeedAdditional.Alpha = (FixedPoint)1f;
        m_textNeedResCount.Alpha = (FixedPoint)1f;
        m_textNeedResReason.Alpha = (FixedPoint)1f;

        // The trailing space separates "you need" from the resource icon that follows it in the
        // row.
        m_textYouNeedAdditional.Value = m_texts.GetText("YouNeed") + " ";
        m_textYouNeedAdditional.ResizeToFitTextFixNoStretch();

        m_spriteResIcon.Texture = m_sharedElements.m_texBattleResourcesPics[(int)marketItem.Resource];
        m_spriteResIcon.ResizeToTextureFixNoStretch();
        m_spriteResIcon.Scale = (FixedPoint)0.8f;


        // The reason text depends on the item type; warriors, buildings and spells or enchantments
        // each have a key, and any other type leaves the text empty.
        var marketplaceItemType = Marketplace.GetMarketplaceItemType(marketItem.Item);

        var text = string.Empty;

        switch (marketplaceItemType)
        {
            case EMarketplaceItemType.Warrior:
                text = m_texts.GetText("ToPurchaseThisWarrior");
                break;
            case EMarketplaceItemType.Building:
                text = m_texts.GetText("ToPurchaseThisBuilding");
                break;
            case EMarketplaceItemType.Enchantment:
            case EMarketplaceItemType.Spell:
                text = m_texts.GetText("ToPurchaseThisSpell");
                break;
        }

        m_textNeedResReason.Value = text;
        // Some localized texts begin with a comma that belongs after the number. With
        // nRequiredAmount 5 and text ", to buy this", the count becomes "5," and the reason "to
        // buy this".
        if (text.StartsWith(","))
        {
            m_textNeedResCount.Value = nRequiredAmount + ",";
            m_textNeedResReason.Value = text.Substring(1).Trim();
        }
        else
        {
            m_textNeedResCount.Value = nRequiredAmount.ToString();
            m_textNeedResReason.Value = text;
        }

        m_textNeedResCount.ResizeToFitTextFixNoStretch();
        m_textNeedResReason.ResizeToFitTextFixNoStretch();

        m_textConfirm1Price.Value = Price1.ToString();
        m_textConfirm1Price.ResizeToFitTextFixNoStretch();

        m_textConfirm2Price.Value = Price2.ToString();
        m_textConfirm2Price.ResizeToFitTextFixNoStretch();

        // Runs after the prices are set; AlreadyUnlocked is false, so both buttons show.
        UpdateButtonAvailability();

        m_spriteIcon.ResizeToTextureFixNoStretch();
        m_spriteIcon.Scale = (FixedPoint)0.8f;

        SetupButtons();
    }

    /// <summary>
    /// Centres each currency icon and price text as one group on its button, 5 scaled units apart.
    /// With icon width 20 and price width 30 the group is 55 wide: the icon centre sits at -17.5
    /// and the price centre at +12.5, leaving a 5-unit gap.
    /// </summary>
    private void SetupButtons()
    {
        // Confirm1
        FixedPoint width = m_spriteConfirmCurrency1.Width * m_spriteConfirmCurrency1.Scale;
        FixedPoint between = (FixedPoint)5 * Stage.FixNoStretch;
        FixedPoint width2 = m_textConfirm1Price.Width * m_textConfirm1Price.Scale;

        FixedPoint totalWidth = width + between + width2;

        // The price text sits 4 units lower than the icon on the y axis.
        m_spriteConfirmCurrency1.CenterPos = BtnConfirm1.Entity.CenterPos
                                             + new FixedVector2(
                                                 (width - totalWidth) / (FixedPoint)2,
                                                 (FixedPoint)0 * Stage.FixNoStretch);
        m_textConfirm1Price.CenterPos = BtnConfirm1.Entity.CenterPos
                                        + new FixedVector2(
                                            (totalWidth - width2) / (FixedPoint)2,
                                            (FixedPoint)4 * Stage.FixNoStretch);

        // Each Setup calls this again, so any earlier lock of these entities is released before
        // they are locked to the button entity again.
        m_lockedEntitiesManager.Unlock(m_spriteConfirmCurrency1);
        m_lockedEntitiesManager.Unlock(m_textConfirm1Price);
        m_lockedEntitiesManager.Lock(m_spriteConfirmCurrency1, BtnConfirm1.Entity);
        m_lockedEntitiesManager.Lock(m_textConfirm1Price, BtnConfirm1.Entity);

        // Confirm2
        width = m_spriteConfirmCurrency2.Width * m_spriteConfirmCurrency2.Scale;
        between = (FixedPoint)5 * Stage.FixNoStretch;
        width2 = m_textConfirm2Price.Width * m_textConfirm2Price.Scale;

        totalWidth = width + between + width2;

        m_lockedEntitiesManager.Unlock(m_spriteConfirmCurrency2);
        m_lockedEntitiesManager.Unlock(m_textConfirm2Price);

        m_spriteConfirmCurrency2.CenterPos = BtnConfirm2.Entity.CenterPos
                                             + new FixedVector2(
                                                 (width - totalWidth) / (FixedPoint)2,
                                                 (FixedPoint)0 * Stage.FixNoStretch);
        m_textConfirm2Price.CenterPos = BtnConfirm2.Entity.CenterPos
                                        + new FixedVector2(
                                            (totalWidth - width2) / (FixedPoint)2,
                                            (FixedPoint)4 * Stage.FixNoStretch);

        m_lockedEntitiesManager.Lock(m_spriteConfirmCurrency2, BtnConfirm2.Entity);
        m_lockedEntitiesManager.Lock(m_textConfirm2Price, BtnConfirm2.Entity);
    }

    /// <summary>
    /// Lays out the panel every frame from current sizes, so text or texture changes made by Setup
    /// take effect on the next Update without any extra call.
    /// </summary>
    public override void Update(FixedPoint fDeltaTime)
    {
        base.Update(fDeltaTime);
        // The currency boxes show whenever any currency dialog in the GUI is visible, not only
        // this panel.
        InGameCurrencyBoxes.Visible = m_battle.GUI.IsAnyCurrencyDialogVisible();

        // The close button is hidden and disabled for as long as TutorialMode is set.
        BtnClose.SetAlphaForAllStates(TutorialMode ? (FixedPoint)0 : (FixedPoint)1);
        BtnClose.Active = !TutorialMode;

        // panelOffset is the spacing unit for margins: two units on each outer side and one
        // between the icon and the text.
        FixedPoint panelOffset = 25 * Stage.FixX;
        FixedPoint spriteTextOffset = 3 * Stage.FixX;
        FixedPoint widthTitle = 0;
        FixedPoint width = m_spriteIcon.Width * m_spriteIcon.Scale;

        FixedPoint widthForSizebackground;
        FixedPoint widthForContainers;
        FixedPoint widthForSizebackgroundContainers;

        switch (m_ePanelType)
        {
            // Item layout: the background is 200 units tall, and its width is five panelOffsets
            // plus the icon and description widths. With panelOffset 25, icon 100 and text 200 it
            // is 425 wide.
            case EPanelType.Item:
                FixedPoint width2 = m_textResourceInfo.GetWidth() * m_textResourceInfo.FontScale
                                    * m_textResourceInfo.OverallScale;

                SpritePanelBackground.Width = panelOffset * 2 + /*icon*/width + panelOffset + /*text*/width2
                                              + panelOffset * 2;
                SpritePanelBackground.Height = (FixedPoint)200 * Stage.FixNoStretch;

                // The title background is resized after the background width changes so that the
                // two match.
                UpdateTitleBackgroundWidth();

                widthTitle = SpritePanelBackground.Width / (FixedPoint)2;
                // The icon's left edge sits two panelOffsets inside the background's left edge, 15
                // units off the centre line. With the 425 example the icon centre is at -212.5 +
                // 50 + 50 = -112.5.
                m_spriteIcon.CenterPos = SpritePanelBackground.CenterPos
                                         + new FixedVector2(
                    /*outerleftborder*/-widthTitle + panelOffset * 2 + /*iconhalfwidth*/width / (FixedPoint)2,
                    /*offsetfromtoptoiconhalfheight*/ (FixedPoint)(-15) * Stage.FixNoStretch);

                // The description starts one panelOffset to the right of the icon's right edge,
                // level with the icon's centre.
                m_textResourceInfo.CenterPos =
                    m_spriteIcon.CenterPos
                    +
                    new FixedVector2(
                        /*wallsize*/width / (FixedPoint)2 + panelOffset,
                     /*offsetfromictonhalfheight*/0 * Stage.FixNoStretch);

                break;

            case EPanelType.Resource:
                // Resource layout matches Item except for a 170-unit height and a 20-unit vertical
                // icon offset.
                width2 = m_textResourceInfo.GetWidth() * m_textResourceInfo.FontScale * m_textResourceInfo.OverallScale;

                SpritePanelBackground.Width = panelOffset * 2 + /*icon*/width + panelOffset + /*text*/width2
                                              + panelOffset * 2;
                SpritePanelBackground.Height = (FixedPoint)170 * Stage.FixNoStretch;

                UpdateTitleBackgroundWidth();

                widthTitle = SpritePanelBackground.Width / (FixedPoint)2;
                m_spriteIcon.CenterPos = SpritePanelBackground.CenterPos
                                         + new FixedVector2(
                    /*outerleftborder*/-widthTitle + panelOffset * 2 + /*iconhalfwidth*/width / (FixedPoint)2,
                    /*offsetfromtoptoiconhalfheight*/ (FixedPoint)(-20) * Stage.FixNoStretch);

                m_textResourceInfo.CenterPos =
                    m_spriteIcon.CenterPos
                    +
                    new FixedVector2(
                        width / (FixedPoint)2 + panelOffset,
                        /*offsetfromictonhalfheight*/0 * Stage.FixNoStretch);
                break;

            // ResourceForItem layout: the content width is the wider of the "you need, icon,
            // count" row and the reason row.
            case EPanelType.ResourceForItem:
                FixedPoint width3 = m_textYouNeedAdditional.Width * m_textYouNeedAdditional.Scale;
                FixedPoint width4 = m_spriteResIcon.Width * m_spriteResIcon.Scale;
                FixedPoint width5 = m_textNeedResCount.Width * m_textNeedResCount.Scale;
                FixedPoint width6 = m_textNeedResReason.Width * m_textNeedResReason.Scale;

                widthForContainers = width3 + width4 + spriteTextOffset + width5;
                widthForSizebackground = width6;

                widthForSizebackgroundContainers = widthForContainers > widthForSizebackground
                                                       ? widthForContainers
                                                       : widthForSizebackground;

                SpritePanelBackground.Width = panelOffset * 2 + width + panelOffset + widthForSizebackgroundContainers
                                              + panelOffset * 2;
                SpritePanelBackground.Height = (FixedPoint)170 * Stage.FixNoStretch;

                UpdateTitleBackgroundWidth();

                widthTitle = SpritePanelBackground.Width / (FixedPoint)2;
                // This layout positions the icon from the panel's CenterPos rather than the
                // background's centre.
                m_spriteIcon.CenterPos = CenterPos
                                         + new FixedVector2(
                    /*outerleftborder*/-widthTitle + panelOffset * 2 + /*iconhalfwidth*/width / (FixedPoint)2,
                    /*offsetfromtoptoiconhalfheight*/ (FixedPoint)(-20) * Stage.FixNoStretch);

                // Each element of the first row is placed from the previous one's centre: half its
                // neighbour's width plus half its own. The icon and count are nudged -7 and +7 on
                // the y axis relative to each other.
                m_textYouNeedAdditional.CenterPos =
                    m_spriteIcon.CenterPos
                    +
                    new FixedVector2(
                        width / (FixedPoint)2 + panelOffset + /*youneedwidth*/width3 / (FixedPoint)2,
                        /*offsetfromictonhalfheight*/ -15 * Stage.FixNoStretch);

                m_spriteResIcon.CenterPos =
                    m_textYouNeedAdditional.CenterPos
                    +
                    new FixedVector2(
                        /*youneedwidthhalf*/width3 / (FixedPoint)2 + width4 / (FixedPoint)2,
                        /*offsetfromictonhalfheight*/ -7 * Stage.FixNoStretch);

                m_textNeedResCount.CenterPos =
                    m_spriteResIcon.CenterPos
                    +
                    new FixedVector2(
                        /*wallsize*/width4 / (FixedPoint)2 + spriteTextOffset + /*textwidth*/width5 / (FixedPoint)2,
                        /*offsetfromictonhalfheight*/7 * Stage.FixNoStretch);

                // The reason row starts at the same x as the "you need" text and sits 25 units
                // from the main icon's centre line.
                m_textNeedResReason.CenterPos =
                    m_spriteIcon.CenterPos
                    +
                    new FixedVector2(
                        width / (FixedPoint)2 + panelOffset + /*textwidth*/width6 / (FixedPoint)2,
                        /*offsetfromictonhalfheight*/25 * Stage.FixNoStretch);
                break;
        }

        // When button 2 is hidden, button 1 moves to the centre; otherwise the buttons sit a
        // quarter of the background width either side of centre.
        FixedPoint fOffsetConfirm1 = AlreadyUnlocked ? (FixedPoint)0 : -SpritePanelBackground.Width / (FixedPoint)4;

        // Both buttons sit half the background height from CenterPos, so they move as the
        // background is resized.
        BtnConfirm1.SetPositionForAllStates(
            CenterPos + new FixedVector2(fOffsetConfirm1, SpritePanelBackground.Height / (FixedPoint)2));
        BtnConfirm1.UpdateSurface();
        BtnConfirm2.SetPositionForAllStates(
            CenterPos + new FixedVector2(SpritePanelBackground.Width / (FixedPoint)4, SpritePanelBackground.Height / (FixedPoint)2));
        BtnConfirm2.UpdateSurface();

        // The caption rows sit 30 units from each button's centre; each caption text takes the
        // same position as its PurchaseInfo row, since only one of the two is visible at a time.
        m_purchaseInfo1.CenterPos = BtnConfirm1.Entity.CenterPos
                                    + new FixedVector2(
                                        (FixedPoint)0, (FixedPoint)(-30) * Stage.FixNoStretch);
        m_textPurchasePermanently.CenterPos = m_purchaseInfo1.CenterPos;

        m_purchaseInfo2.CenterPos = BtnConfirm2.Entity.CenterPos
                                    + new FixedVector2(
                                        (FixedPoint)0, (FixedPoint)(-30) * Stage.FixNoStretch);
        m_textPurchaseForOneBattle.CenterPos = m_purchaseInfo2.CenterPos;

        // Runs after the buttons move, so the price icons and texts locked to them follow.
        m_lockedEntitiesManager.Update();

        InGameCurrencyBoxes.Update(fDeltaTime);
    }

    /// <summary>
    /// One "Buy &lt;icon&gt; &lt;number&gt;" row. Setting CenterPos lays out its three parts, and
    /// Visible shows or hides them together.
    /// </summary>
    private class PurchaseInfo
    {
        private readonly Text m_textBuy;
        private readonly Sprite2D m_spriteIcon;
        private readonly Text m_textNumber;
        private FixedVector2 m_vCenterPos;

        /// <summary>
        /// Starts true to match the alpha the new elements begin with.
        /// </summary>
        private bool m_bVisible = true;

        public PurchaseInfo(
            World world, Texts texts, FastTexture texIcon, AngelFont font, UnityEngine.Color textColour, int nDepth)
        {
            m_textBuy = world.Texts.Create();
            m_textBuy.Font = font;
            // The trailing space separates the word from the icon that follows.
            m_textBuy.Value = texts.GetText("Buy") + " ";
            m_textBuy.ResizeToFitTextFixNoStretch();
            m_textBuy.Depth = nDepth;
            m_textBuy.Scale = (FixedPoint)0.6f;
            m_textBuy.Colour = textColour;

            m_spriteIcon = world.Sprites.Create();
            m_spriteIcon.Texture = texIcon;
            m_spriteIcon.ResizeToTextureFixNoStretch();
            m_spriteIcon.Depth = nDepth;
            m_spriteIcon.Scale = (FixedPoint)0.5f;

            m_textNumber = world.Texts.Create();
            m_textNumber.Font = font;
            // Placeholder until ReSetup writes the real amount.
            m_textNumber.Value = "0";
            m_textNumber.ResizeToFitTextFixNoStretch();
            m_textNumber.Depth = nDepth;
            m_textNumber.Scale = (FixedPoint)0.6f;
            m_textNumber.Colour = textColour;

            // The row starts at a negative y of half the screen height until the owning panel's
            // Update positions it.
            CenterPos = (FixedVector2)new UnityEngine.Vector2(Stage.ScreenWidth / 2, -Stage.ScreenHeight / 2);
        }

        /// <summary>
        /// Visibility is stored and applied as alpha 1 or 0 to all three parts.
        /// </summary>
        public bool Visible
        {
            get
            {
                return m_bVisible;
            }
            set
            {
                m_bVisible = value;
                FixedPoint fAlpha = value ? (FixedPoint)1 : (FixedPoint)0;
                m_textBuy.Alpha = fAlpha;
                m_spriteIcon.Alpha = fAlpha;
                m_textNumber.Alpha = fAlpha;
            }
        }

        /// <summary>
        /// Centres the three parts as one row, with a separator only between the icon and the
        /// number. With widths 30, 10 and 8 and a separator of 2, the total is 50: "Buy" spans
        /// -25..5, the icon 5..15 and the number 17..25.
        /// </summary>
        public FixedVector2 CenterPos
        {
            get
            {
                return m_vCenterPos;
            }
            set
            {
                m_vCenterPos = value;

                FixedPoint seperatorSize = 2 * Stage.FixX;
                FixedPoint width1 = m_textBuy.Width * m_textBuy.Scale;
                FixedPoint width2 = m_spriteIcon.Width * m_spriteIcon.Scale;
                FixedPoint width3 = m_textNumber.Width * m_textNumber.Scale;

                FixedPoint width = width1 + width2 + seperatorSize + width3;

                m_textBuy.CenterPos = m_vCenterPos + new FixedVector2((width1 - width) / (FixedPoint)2, (FixedPoint)0);
                // The icon's x places its right edge one separator before the number, which puts
                // its left edge exactly at the end of the "Buy" text; it is also 3 units lower.
                m_spriteIcon.CenterPos = m_vCenterPos
                                         + new FixedVector2(
                                             (width - width2) / (FixedPoint)2 - width3 - seperatorSize, (FixedPoint)(-3) * Stage.FixNoStretch);
                m_textNumber.CenterPos = m_vCenterPos + new FixedVector2((width - width3) / (FixedPoint)2, (FixedPoint)0);
            }
        }

        /// <summary>
        /// Replaces the icon and number and resizes both, but does not re-lay out the row; the next
        /// CenterPos assignment, made each frame by Update, uses the new widths.
        /// </summary>
        public void ReSetup(FastTexture texIcon, int nNumber)
        {
            m_spriteIcon.Texture = texIcon;
            m_spriteIcon.ResizeToTextureFixNoStretch();

            m_textNumber.Value = nNumber.ToString();
            m_textNumber.ResizeToFitTextFixNoStretch();
        }
    }

    /// <summary>
    /// Layout modes for Update, one per Setup overload: Item for the marketplace item, Resource for
    /// a battle resource, ResourceForItem for an item plus a required amount.
    /// </summary>
    protected enum EPanelType
    {
        Item,
        Resource,
        ResourceForItem,
    }
}
