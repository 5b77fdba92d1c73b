/*
 * Shows an in-battle purchase panel with two confirm buttons, each carrying a currency icon and a
 * price, plus a picture, a title and either a description or a requirement row. Three public F
 * overloads configure it: one for a marketplace item (spell or other), one for a battle resource,
 * and one for a resource shortfall tied to a required amount. Each overload writes the shared
 * fields (prices, currencies, amounts, AlreadyUnlocked, layout), calls UpdateButtons to restyle
 * the buttons and ends with LayoutPrices. The per-frame override C(ZP) reads layout to size the
 * background, places every element relative to it and to the buttons, and then calls
 * m_lockedEntitiesManager.D().
 */
namespace A
{
    using System.Text;
    using UnityEngine;

    /// <summary>
    /// Panel derived from BG that creates all of its sprites and texts once, in the constructor,
    /// and reuses them for every kind of purchase, only reassigning their textures, strings and
    /// properties in the F overloads, UpdateButtons and C(ZP).
    /// </summary>
    public sealed class VF : BG
    {
        private readonly TB currencyIcon1;
        private readonly TB currencyIcon2;
        private readonly TB resourceIcon;
        private readonly TB itemPicture;
        private readonly TB confirmButton1Sprite;
        private readonly TB confirmButton2Sprite;
        private readonly WB confirmCaption1;
        private readonly WB confirmCaption2;
        private readonly WB price1Text;
        private readonly WB price2Text;
        private readonly WB requirementLabel;
        private readonly WB requiredAmountText;
        private readonly WB requirementNameText;
        private readonly R descriptionText;
        private readonly Battle battle;
        private readonly int depth;
        private readonly WM texts;
        private readonly CommonElements commonElements;
        private readonly SharedPanelsElements sharedPanelsElements;
        private readonly ShopElements shopElements;
        /// <summary>
        /// Set by each F overload and read by C(ZP) to choose how the background is sized. Before
        /// any overload runs it holds the enum's zero value, Description.
        /// </summary>
        protected EPanelLayout layout;
        /// <summary>
        /// The two amount labels are shown near the confirm buttons; only the resource overloads of
        /// F give them a texture and an amount through SetResource.
        /// </summary>
        private readonly PurchaseAmountLabel purchaseAmount1Label;
        private readonly PurchaseAmountLabel purchaseAmount2Label;
        /// <summary>
        /// Each F overload sets one of unlockedItem and purchasedResource from its argument and
        /// resets the other to a fixed constant value.
        /// </summary>
        private EMarketplaceItem unlockedItem;
        private EBattleResource purchasedResource;
        /// <summary>
        /// Price1 and Price2 are the numbers written into price1Text and price2Text; Currency1 and
        /// Currency2 select the icon texture and font colour in UpdateButtons.
        /// </summary>
        private int price1;
        private ECurrency currency1;
        private ECurrency currency2;
        private int price2;
        /// <summary>
        /// Only the resource overloads assign the purchase amounts. The item overload leaves them
        /// as they were, so they keep whatever a previous resource purchase stored, or 0 if none
        /// ran.
        /// </summary>
        private int purchaseAmount1;
        private int purchaseAmount2;
        private ZD btnConfirm1;
        private ZD btnConfirm2;
        /// <summary>
        /// Read by UpdateButtons, by the item overload of F for Price2 and its text, and by C(ZP)
        /// for the close button, so it has to be set before F for prices and button styling to
        /// follow it.
        /// </summary>
        private bool tutorialMode;
        private RE inGameCurrencyBoxes;
        /// <summary>
        /// Set by every F overload: from the spell's Available flag for spells, otherwise from a
        /// constant. UpdateButtons reads it to pick the second button's branch, and C(ZP) reads it
        /// to place the first button.
        /// </summary>
        private bool alreadyUnlocked;

        /// <summary>
        /// The base constructor receives two sizes built from constants and FixNoStretch, a
        /// localized key, the close-button texture and the depth; every element created here takes
        /// depth plus its own constant offset.
        /// </summary>
        public VF(Battle battle, CommonElements commonElements, SharedPanelsElements sharedPanelsElements, ShopElements shopElements, int depth, bool currencyBoxesFlag) : base(battle, commonElements, ZP.C(ZP.D(XQ.C(15760)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(15764)), Stage.FixNoStretch), WQ.C(3239), commonElements.m_texBtnX, depth)
        {
            this.battle = battle;
            this.texts = battle.Game.SharedState.Texts;
            this.commonElements = commonElements;
            this.sharedPanelsElements = sharedPanelsElements;
            this.shopElements = shopElements;
            this.depth = depth;
            // The colour depends on comparing the panel side with a constant. The same colour is
            // handed to both amount labels and both confirm captions below.
            Color fontColour = ((int) base.F.Side != XQ.C(15768)) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMenuInfoTextColour;
            // PurchaseAmount1 and PurchaseAmount2 are still 0 at this point because nothing has
            // assigned them yet. For example, the first label starts by showing 0 until a resource
            // overload of F calls SetResource with the configured Units1 value.
            this.purchaseAmount1Label = new PurchaseAmountLabel(base.F, this.texts, this.sharedPanelsElements.m_texBattleResourcesPics[XQ.C(15772)], this.commonElements.FontSmall, fontColour, this.PurchaseAmount1, this.depth + XQ.C(15776));
            this.purchaseAmount2Label = new PurchaseAmountLabel(base.F, this.texts, this.sharedPanelsElements.m_texBattleResourcesPics[XQ.C(15780)], this.commonElements.FontSmall, fontColour, this.PurchaseAmount2, this.depth + XQ.C(15784));
            // The currency boxes get the panel depth with a constant subtracted instead of added,
            // unlike every other element built here.
            this.InGameCurrencyBoxes = new RE(battle, commonElements, sharedPanelsElements, currencyBoxesFlag, depth - XQ.C(15788));
            // The description text begins empty; each F overload later passes its own string to H,
            // and the requirement overload passes string.Empty.
            this.descriptionText = new R(base.F, this.commonElements.FontSmall, ZP.D(XQ.csv(15792)), depth + XQ.C(15796), (EHorizontalAlignment) XQ.C(15800));
            this.descriptionText.I(BQ.D(new Vector2((float) (Stage.ScreenWidth / XQ.C(15804)), (float) (Stage.ScreenHeight / XQ.C(15808)))), new BQ(ZP.C(this.SpritePanelBackground.H, ZP.D(XQ.csv(15812))), ZP.D(this.SpritePanelBackground.I, ZP.D(XQ.C(15816)))), string.Empty);
            this.descriptionText.H(Global.Consts.UI.FontColour.OrderMoney);
            this.descriptionText.J = ZP.D(XQ.csv(15820));
            this.descriptionText.K(ZP.D(XQ.csv(15824)));
            // Each confirm button is a pooled sprite wrapped by AE.C and then added to
            // base.RelatedButtons. Throughout the class, a texture assignment to N on a sprite is
            // followed by P() on that same sprite, and new texture changes should keep that
            // pairing.
            this.confirmButton1Sprite = battle.Game.World.Sprites.C();
            this.confirmButton1Sprite.N = this.commonElements.m_texBtnEmpty[XQ.C(15828)];
            this.confirmButton1Sprite.P();
            this.confirmButton1Sprite.E = depth + XQ.C(15832);
            this.confirmButton1Sprite.C = ZP.D(XQ.csv(15836));
            this.BtnConfirm1 = AE.C(this.confirmButton1Sprite);
            base.RelatedButtons.C(this.BtnConfirm1);
            this.confirmButton2Sprite = battle.Game.World.Sprites.C();
            this.confirmButton2Sprite.N = commonElements.m_texBtnEmpty[XQ.C(15840)];
            this.confirmButton2Sprite.P();
            this.confirmButton2Sprite.E = depth + XQ.C(15844);
            this.confirmButton2Sprite.C = ZP.D(XQ.csv(15848));
            this.BtnConfirm2 = AE.C(this.confirmButton2Sprite);
            base.RelatedButtons.C(this.BtnConfirm2);
            // The picture, currency icons and resource icon start on textures from m_texCurrency.
            // The F overloads and UpdateButtons replace these textures before the panel is shown
            // for a purchase.
            this.itemPicture = battle.Game.World.Sprites.C();
            this.itemPicture.N = commonElements.m_texCurrency[XQ.C(15852)];
            this.itemPicture.P();
            this.itemPicture.E = depth + XQ.C(15856);
            this.itemPicture.G = ZP.D(XQ.csv(15860));
            this.currencyIcon1 = battle.Game.World.Sprites.C();
            this.currencyIcon1.N = commonElements.m_texCurrency[XQ.C(15864)];
            this.currencyIcon1.P();
            this.currencyIcon1.E = depth + XQ.C(15868);
            this.currencyIcon1.G = ZP.D(XQ.csv(15872));
            this.currencyIcon2 = battle.Game.World.Sprites.C();
            this.currencyIcon2.N = commonElements.m_texCurrency[XQ.C(15876)];
            this.currencyIcon2.P();
            this.currencyIcon2.E = depth + XQ.C(15880);
            this.currencyIcon2.G = ZP.D(XQ.csv(15884));
            // Caption and price texts all use FontSmall. The captions take the side colour, while
            // the price colours are assigned later in UpdateButtons according to the currency.
            this.confirmCaption1 = battle.Game.World.Texts.C();
            this.confirmCaption1.N = this.commonElements.FontSmall;
            this.confirmCaption1.E = depth + XQ.C(15888);
            this.confirmCaption1.F = fontColour;
            this.confirmCaption1.G = ZP.D(XQ.csv(15892));
            this.confirmCaption2 = battle.Game.World.Texts.C();
            this.confirmCaption2.N = this.commonElements.FontSmall;
            this.confirmCaption2.E = depth + XQ.C(15896);
            this.confirmCaption2.F = fontColour;
            this.confirmCaption2.G = ZP.D(XQ.csv(15900));
            this.price1Text = battle.Game.World.Texts.C();
            this.price1Text.N = this.commonElements.FontSmall;
            this.price1Text.E = depth + XQ.C(15904);
            this.price1Text.G = ZP.D(XQ.csv(15908));
            this.price2Text = battle.Game.World.Texts.C();
            this.price2Text.N = this.commonElements.FontSmall;
            this.price2Text.E = depth + XQ.C(15912);
            this.price2Text.G = ZP.D(XQ.csv(15916));
            this.resourceIcon = battle.Game.World.Sprites.C();
            this.resourceIcon.N = commonElements.m_texCurrency[XQ.C(15920)];
            this.resourceIcon.P();
            this.resourceIcon.E = depth + XQ.C(15924);
            this.resourceIcon.G = ZP.D(XQ.csv(15928));
            // The three requirement texts use the OrderMoney colour and are filled only by the
            // overload of F that takes a required amount.
            this.requirementLabel = battle.Game.World.Texts.C();
            this.requirementLabel.N = this.commonElements.FontSmall;
            this.requirementLabel.E = depth + XQ.C(15932);
            this.requirementLabel.F = Global.Consts.UI.FontColour.OrderMoney;
            this.requiredAmountText = battle.Game.World.Texts.C();
            this.requiredAmountText.N = this.commonElements.FontSmall;
            this.requiredAmountText.E = depth + XQ.C(15936);
            this.requiredAmountText.F = Global.Consts.UI.FontColour.OrderMoney;
            this.requirementNameText = battle.Game.World.Texts.C();
            this.requirementNameText.N = this.commonElements.FontSmall;
            this.requirementNameText.E = depth + XQ.C(15940);
            this.requirementNameText.F = Global.Consts.UI.FontColour.OrderMoney;
            // These C values are only initial ones. Every F overload reassigns C on the icons and
            // requirement texts for its own layout.
            this.currencyIcon1.C = ZP.D(XQ.csv(15944));
            this.currencyIcon2.C = ZP.D(XQ.csv(15948));
            this.resourceIcon.C = ZP.D(XQ.csv(15952));
            this.requirementLabel.C = ZP.D(XQ.csv(15956));
            this.requiredAmountText.C = ZP.D(XQ.csv(15960));
            this.requirementNameText.C = ZP.D(XQ.csv(15964));
            // The visible and hidden positions share the same construction from screen width and
            // FixY and differ only in their constants. The panel starts out at the hidden one.
            this.VisiblePanelPos = new BQ(ZP.D(Stage.ScreenWidth / XQ.C(15968)), ZP.C(ZP.D(XQ.C(15972)), Stage.FixY));
            this.HiddenPanelPos = new BQ(ZP.D(Stage.ScreenWidth / XQ.C(15976)), ZP.C(ZP.D(XQ.C(15980)), Stage.FixY));
            base.F = this.HiddenPanelPos;
        }

        public EMarketplaceItem UnlockedItem
        {
            get => 
                this.unlockedItem;
            private set => 
                this.unlockedItem = value;
        }

        public EBattleResource PurchasedResource
        {
            get => 
                this.purchasedResource;
            private set => 
                this.purchasedResource = value;
        }

        public int Price1
        {
            get => 
                this.price1;
            private set => 
                this.price1 = value;
        }

        public ECurrency Currency1
        {
            get => 
                this.currency1;
            private set => 
                this.currency1 = value;
        }

        public ECurrency Currency2
        {
            get => 
                this.currency2;
            private set => 
                this.currency2 = value;
        }

        public int Price2
        {
            get => 
                this.price2;
            private set => 
                this.price2 = value;
        }

        public int PurchaseAmount1
        {
            get => 
                this.purchaseAmount1;
            private set => 
                this.purchaseAmount1 = value;
        }

        public int PurchaseAmount2
        {
            get => 
                this.purchaseAmount2;
            private set => 
                this.purchaseAmount2 = value;
        }

        public ZD BtnConfirm1
        {
            get => 
                this.btnConfirm1;
            private set => 
                this.btnConfirm1 = value;
        }

        public ZD BtnConfirm2
        {
            get => 
                this.btnConfirm2;
            private set => 
                this.btnConfirm2 = value;
        }

        /// <summary>
        /// TutorialMode is the only property here with a public setter; every other value is
        /// changed only by the F overloads, UpdateButtons or the constructor.
        /// </summary>
        public bool TutorialMode
        {
            get => 
                this.tutorialMode;
            set => 
                this.tutorialMode = value;
        }

        /// <summary>
        /// Assigned once in the constructor. C(ZP) sets its E from battle.GUI.M() every frame and
        /// then passes delta to its F as its last step.
        /// </summary>
        public RE InGameCurrencyBoxes
        {
            get => 
                this.inGameCurrencyBoxes;
            private set => 
                this.inGameCurrencyBoxes = value;
        }

        public bool AlreadyUnlocked
        {
            get => 
                this.alreadyUnlocked;
            private set => 
                this.alreadyUnlocked = value;
        }

        /// <summary>
        /// Restyles both confirm buttons from TutorialMode, AlreadyUnlocked, Currency1 and
        /// Currency2, so each F overload calls it only after it has assigned those values.
        /// </summary>
        private void UpdateButtons()
        {
            // Outside tutorial mode, the first button uses the normal empty-button texture and a
            // font colour chosen by currency. In tutorial mode it uses the disabled texture and
            // the disabled gold colour whatever the currency is.
            if (!this.TutorialMode)
            {
                this.confirmButton1Sprite.N = this.commonElements.m_texBtnEmpty[XQ.C(15148)];
                // The icon index depends only on whether Currency1 is the enum's zero value; any
                // other currency takes the second index.
                this.currencyIcon1.N = this.commonElements.m_texCurrency[(this.Currency1 != 0) ? XQ.C(15156) : XQ.C(15152)];
                this.price1Text.F = ((int) this.Currency1 != XQ.C(15160)) ? Global.Consts.UI.FontColour.OrderGoldCurrency : Global.Consts.UI.FontColour.OrderDiamondsCurrency;
                this.BtnConfirm1.C = XQ.C(15164) != 0;
            }
            else
            {
                this.confirmButton1Sprite.N = this.commonElements.m_texBtnEmptyDisabled[XQ.C(15168)];
                this.currencyIcon1.N = this.commonElements.m_texCurrency[(this.Currency1 != 0) ? XQ.C(15176) : XQ.C(15172)];
                this.price1Text.F = Global.Consts.UI.FontColour.OrderGoldCurrencyDisabled;
                this.BtnConfirm1.C = XQ.C(15180) != 0;
            }
            this.confirmButton1Sprite.P();
            this.currencyIcon1.P();
            // When the item is already unlocked, the second button's elements get one set of C
            // values and no texture or colour change. Only the else branch reassigns its textures,
            // price colour and BtnConfirm2.C.
            if (this.AlreadyUnlocked)
            {
                this.confirmButton2Sprite.C = ZP.D(XQ.C(15184));
                this.currencyIcon2.C = ZP.D(XQ.C(15188));
                this.price2Text.C = ZP.D(XQ.C(15192));
                this.BtnConfirm2.E(ZP.D(XQ.C(15196)));
                this.BtnConfirm2.C = XQ.C(15200) != 0;
            }
            else
            {
                this.confirmButton2Sprite.C = ZP.D(XQ.C(15204));
                this.currencyIcon2.C = ZP.D(XQ.C(15208));
                this.price2Text.C = ZP.D(XQ.C(15212));
                this.BtnConfirm2.E(ZP.D(XQ.C(15216)));
                this.confirmButton2Sprite.N = this.commonElements.m_texBtnEmpty[XQ.C(15220)];
                this.currencyIcon2.N = this.commonElements.m_texCurrency[(this.Currency2 != 0) ? XQ.C(15228) : XQ.C(15224)];
                this.price2Text.F = ((int) this.Currency2 != XQ.C(15232)) ? Global.Consts.UI.FontColour.OrderGoldCurrency : Global.Consts.UI.FontColour.OrderDiamondsCurrency;
                this.BtnConfirm2.C = XQ.C(15236) != 0;
            }
            // P() runs on the second button sprite and icon in both branches, even when the
            // unlocked branch left their textures unchanged.
            this.confirmButton2Sprite.P();
            this.currencyIcon2.P();
        }

        /// <summary>
        /// Configures the panel for a marketplace item. It writes prices, unlock state and layout
        /// first, restyles the buttons, then fills in texts and the picture, and lays out the
        /// prices last, once their strings are final.
        /// </summary>
        public void F(TJ purchase)
        {
            this.UnlockedItem = purchase.C;
            // PurchasedResource is reset to a constant so that only UnlockedItem describes what is
            // being bought.
            this.PurchasedResource = (EBattleResource) XQ.C(15240);
            EMarketplaceItemType type = Marketplace.GetMarketplaceItemType(purchase.C);
            GJ itemInfo = new GJ(this.texts, purchase.C);
            // isSpell is true when the item type equals the second constant. When it equals the
            // first constant, the result comes from another constant instead, and any other type
            // gives false.
            bool isSpell = (((int) type == XQ.C(15244)) ? XQ.C(15252) : (((int) type == XQ.C(15248)) ? 1 : 0)) != 0;
            if (isSpell)
            {
                // The spell comes from ItemManager and is cast to PK. Its Available flag decides
                // both AlreadyUnlocked and which price goes into Price1: spell.G while still
                // locked, SpellEnablePrice once it is available.
                PK spell = (PK) base.F.ItemManager.C(purchase.C);
                this.AlreadyUnlocked = spell.Available;
                this.Price1 = !this.AlreadyUnlocked ? spell.G : Global.Consts.Battle.InGamePurchases.SpellEnablePrice;
                // For spells the second price is the fixed SpellTryPrice, whatever TutorialMode
                // is.
                this.Price2 = Global.Consts.Battle.InGamePurchases.SpellTryPrice;
            }
            else
            {
                // For other items Price1 is the item's price from GJ. Price2 is derived from
                // Price1 and TryPriceMultiplier through ZP and then EQ.D, unless tutorial mode is
                // on, where it is a constant.
                this.Price1 = itemInfo.bdf;
                this.Price2 = !this.TutorialMode ? EQ.D(ZP.C(ZP.D(this.Price1), Global.Consts.Battle.InGamePurchases.TryPriceMultiplier)) : XQ.C(15256);
                this.AlreadyUnlocked = XQ.C(15260) != 0;
            }
            this.Currency1 = (ECurrency) XQ.C(15264);
            this.Currency2 = (ECurrency) XQ.C(15268);
            // Both amount labels get their visibility from constants here. PurchaseAmount1 and
            // PurchaseAmount2 are not touched in this overload.
            this.purchaseAmount1Label.Visible = XQ.C(15272) != 0;
            this.purchaseAmount2Label.Visible = XQ.C(15276) != 0;
            this.layout = (EPanelLayout) XQ.C(15280);
            // UpdateButtons has to come after AlreadyUnlocked, Currency1 and Currency2 have been
            // assigned, because it reads all three.
            this.UpdateButtons();
            Q.P itemTexts = new Q.P(base.F.Texts, base.F.Side, purchase.C);
            this.descriptionText.H(itemTexts.C);
            this.currencyIcon1.C = ZP.D(XQ.csv(15284));
            this.confirmCaption1.C = ZP.D(XQ.csv(15288));
            // The second caption's C depends on AlreadyUnlocked, which was settled above in the
            // spell or non-spell branch.
            this.confirmCaption2.C = ZP.D(!this.AlreadyUnlocked ? XQ.C(15296) : XQ.C(15292));
            this.resourceIcon.C = ZP.D(XQ.csv(15300));
            this.requirementLabel.C = ZP.D(XQ.csv(15304));
            this.requiredAmountText.C = ZP.D(XQ.csv(15308));
            this.requirementNameText.C = ZP.D(XQ.csv(15312));
            // Non-spell pictures are looked up by Shop.F in the shop item textures; for spells
            // purchase.C is assigned directly. The picture's G differs between the two cases as
            // well.
            this.itemPicture.N = !isSpell ? Shop.F(this.shopElements.m_texShopItemPics, purchase.C, XQ.C(15316) != 0) : purchase.C;
            this.itemPicture.P();
            this.itemPicture.G = ZP.D(!isSpell ? XQ.csv(15324) : XQ.csv(15320));
            // The title comes from the item info for ordinary items and from GetSpellTitle for
            // spells.
            base.F = !isSpell ? itemInfo.bcs : this.GetSpellTitle(purchase.C);
            // The first caption's key depends on AlreadyUnlocked. S() is called after the text is
            // assigned, as it is after every text assignment in this class.
            this.confirmCaption1.N = !this.AlreadyUnlocked ? this.texts.C(WQ.C(10121)) : this.texts.C(WQ.C(10092));
            this.confirmCaption1.S();
            // After S(), the caption's H plus captionMargin is compared through ZP.H with the
            // button entity's H set against the caption's G. When the check holds, the caption's H
            // is rewritten from those same button and margin values. The second caption goes
            // through the identical check below.
            ZP captionMargin = ZP.D(XQ.csv(15328));
            if (ZP.H(ZP.D(this.confirmCaption1.H, captionMargin), ZP.D(this.BtnConfirm1.Entity.H, this.confirmCaption1.G)))
            {
                this.confirmCaption1.H = ZP.C(ZP.D(this.BtnConfirm1.Entity.H, this.confirmCaption1.G), captionMargin);
            }
            this.confirmCaption2.N = this.texts.C(WQ.C(10156));
            this.confirmCaption2.S();
            if (ZP.H(ZP.D(this.confirmCaption2.H, captionMargin), ZP.D(this.BtnConfirm2.Entity.H, this.confirmCaption2.G)))
            {
                this.confirmCaption2.H = ZP.C(ZP.D(this.BtnConfirm2.Entity.H, this.confirmCaption2.G), captionMargin);
            }
            this.price1Text.N = this.Price1.ToString();
            this.price1Text.S();
            // In tutorial mode the second price shows a localized string instead of the number
            // held in Price2.
            this.price2Text.N = !this.TutorialMode ? this.Price2.ToString() : base.F.Texts.C(WQ.C(10171));
            this.price2Text.S();
            // LayoutPrices runs last because it reads the H values of the price texts, which were
            // just set and followed by S().
            this.LayoutPrices();
        }

        /// <summary>
        /// Translates the key from GetSpellTitleKey through texts.C. Items the key switch does not
        /// list pass an empty key.
        /// </summary>
        private string GetSpellTitle(EMarketplaceItem item)
        {
            string name = this.GetSpellTitleKey(item);
            return this.texts.C(name);
        }

        /// <summary>
        /// Subtracts a constant from the item value and maps the offset to a text key. Offsets 0–7
        /// and 16–23 are listed, and offsets 8–15, negative offsets and offsets above 23 fall
        /// through to string.Empty. For example, an item whose value is that constant plus 20
        /// returns WQ.C(8396).
        /// </summary>
        private string GetSpellTitleKey(EMarketplaceItem item)
        {
            switch ((int) item - XQ.C(15332))
            {
                case 20:
                    return WQ.C(8396);
                
                case 7:
                    return WQ.C(8255);
                
                case 4:
                    return WQ.C(8236);
                
                case 23:
                    return WQ.C(8454);
                
                case 6:
                    return WQ.C(8215);
                
                case 22:
                    return WQ.C(8489);
                
                case 5:
                    return WQ.C(8192);
                
                case 21:
                    return WQ.C(8425);
                
                case 0:
                    return WQ.C(8342);
                
                case 3:
                    return WQ.C(8307);
                
                case 2:
                    return WQ.C(8365);
                
                case 17:
                    return WQ.C(8543);
                
                case 18:
                    return WQ.C(8585);
                
                case 16:
                    return WQ.C(8518);
                
                case 1:
                    return WQ.C(8284);
                
                case 19:
                    return WQ.C(8562);
            }
            return string.Empty;
        }

        /// <summary>
        /// Configures the panel to sell a battle resource. Food for either side, Faith and Rage
        /// each copy title, picture, both prices and both unit amounts from their own
        /// InGamePurchases entry.
        /// </summary>
        public void F(EBattleResource resource)
        {
            // The resource overloads set AlreadyUnlocked, both currencies and layout from
            // constants, so UpdateButtons and C(ZP) style this panel the same way for every
            // resource.
            this.AlreadyUnlocked = XQ.C(15336) != 0;
            this.Currency1 = (ECurrency) XQ.C(15340);
            this.Currency2 = (ECurrency) XQ.C(15344);
            this.PurchasedResource = resource;
            this.UnlockedItem = (EMarketplaceItem) XQ.C(15348);
            // str stays empty for a resource not handled by the switch. In that case the
            // description is cleared, while the title, picture, prices and amounts keep whatever
            // the previous configuration left.
            string str = string.Empty;
            this.layout = (EPanelLayout) XQ.C(15352);
            switch (resource)
            {
                case EBattleResource.ChaosFood:
                {
                    // ChaosFood and OrderFood share the title, the big food picture and the
                    // description key, and differ only in which InGamePurchases entry supplies
                    // prices and units.
                    base.F = this.texts.C(WQ.C(10180));
                    this.itemPicture.N = this.battle.m_texBigResourceFood;
                    this.Price1 = Global.Consts.Battle.InGamePurchases.ChaosFood.Price1;
                    this.Price2 = Global.Consts.Battle.InGamePurchases.ChaosFood.Price2;
                    this.PurchaseAmount1 = Global.Consts.Battle.InGamePurchases.ChaosFood.Units1;
                    this.PurchaseAmount2 = Global.Consts.Battle.InGamePurchases.ChaosFood.Units2;
                    str = this.texts.C(WQ.C(5109));
                    break;
                }
                case EBattleResource.OrderFood:
                {
                    base.F = this.texts.C(WQ.C(10180));
                    this.itemPicture.N = this.battle.m_texBigResourceFood;
                    this.Price1 = Global.Consts.Battle.InGamePurchases.OrderFood.Price1;
                    this.Price2 = Global.Consts.Battle.InGamePurchases.OrderFood.Price2;
                    this.PurchaseAmount1 = Global.Consts.Battle.InGamePurchases.OrderFood.Units1;
                    this.PurchaseAmount2 = Global.Consts.Battle.InGamePurchases.OrderFood.Units2;
                    str = this.texts.C(WQ.C(5109));
                    break;
                }
                case EBattleResource.Faith:
                {
                    base.F = this.texts.C(WQ.C(10195));
                    this.itemPicture.N = this.battle.m_texBigResourceSpell;
                    this.Price1 = Global.Consts.Battle.InGamePurchases.Faith.Price1;
                    this.Price2 = Global.Consts.Battle.InGamePurchases.Faith.Price2;
                    this.PurchaseAmount1 = Global.Consts.Battle.InGamePurchases.Faith.Units1;
                    this.PurchaseAmount2 = Global.Consts.Battle.InGamePurchases.Faith.Units2;
                    str = this.texts.C(WQ.C(5140));
                    break;
                }
                case EBattleResource.Rage:
                {
                    base.F = this.texts.C(WQ.C(10212));
                    this.itemPicture.N = this.battle.m_texBigResourceSpell;
                    this.Price1 = Global.Consts.Battle.InGamePurchases.Rage.Price1;
                    this.Price2 = Global.Consts.Battle.InGamePurchases.Rage.Price2;
                    this.PurchaseAmount1 = Global.Consts.Battle.InGamePurchases.Rage.Units1;
                    this.PurchaseAmount2 = Global.Consts.Battle.InGamePurchases.Rage.Units2;
                    str = this.texts.C(WQ.C(5900));
                    break;
                }
                default:
                    break;
            }
            // The resource enum value is used directly as an index into m_texBattleResourcesPics,
            // so that array needs an entry at the index of every resource passed here.
            this.purchaseAmount1Label.SetResource(this.sharedPanelsElements.m_texBattleResourcesPics[(int) resource], this.PurchaseAmount1);
            this.purchaseAmount2Label.SetResource(this.sharedPanelsElements.m_texBattleResourcesPics[(int) resource], this.PurchaseAmount2);
            this.purchaseAmount1Label.Visible = XQ.C(15356) != 0;
            this.purchaseAmount2Label.Visible = XQ.C(15360) != 0;
            this.currencyIcon1.C = ZP.D(XQ.csv(15364));
            this.currencyIcon2.C = ZP.D(XQ.csv(15368));
            this.confirmCaption1.C = ZP.D(XQ.csv(15372));
            this.confirmCaption2.C = ZP.D(XQ.csv(15376));
            this.resourceIcon.C = ZP.D(XQ.csv(15380));
            this.requirementLabel.C = ZP.D(XQ.csv(15384));
            this.requiredAmountText.C = ZP.D(XQ.csv(15388));
            this.requirementNameText.C = ZP.D(XQ.csv(15392));
            // The description is set before the prices and buttons. C(ZP) reads the description's
            // measurements on the next frame when it sizes the background.
            this.descriptionText.H(str);
            this.price1Text.N = this.Price1.ToString();
            this.price1Text.S();
            this.price2Text.N = this.Price2.ToString();
            this.price2Text.S();
            // UpdateButtons follows the price and currency assignments, and LayoutPrices comes
            // last so it measures the final price strings.
            this.UpdateButtons();
            this.itemPicture.P();
            this.itemPicture.G = ZP.D(XQ.csv(15396));
            this.LayoutPrices();
        }

        /// <summary>
        /// Configures the panel for a resource shortfall: purchase.C gives both the resource to
        /// sell and, below, the marketplace item type that decides the requirement text, and
        /// requiredAmount is the count shown in the requirement row.
        /// </summary>
        public void F(TJ purchase, int requiredAmount)
        {
            this.AlreadyUnlocked = XQ.C(15400) != 0;
            this.Currency1 = (ECurrency) XQ.C(15404);
            this.Currency2 = (ECurrency) XQ.C(15408);
            this.PurchasedResource = purchase.C;
            this.UnlockedItem = (EMarketplaceItem) XQ.C(15412);
            // This overload sets its own layout constant, and C(ZP) then positions the requirement
            // label, resource icon, amount and name texts from it.
            this.layout = (EPanelLayout) XQ.C(15416);
            // Same per-resource table as the resource overload, but no description string is
            // chosen, because the description is cleared below.
            switch (this.PurchasedResource)
            {
                case EBattleResource.ChaosFood:
                {
                    base.F = this.texts.C(WQ.C(10180));
                    this.itemPicture.N = this.battle.m_texBigResourceFood;
                    this.Price1 = Global.Consts.Battle.InGamePurchases.ChaosFood.Price1;
                    this.Price2 = Global.Consts.Battle.InGamePurchases.ChaosFood.Price2;
                    this.PurchaseAmount1 = Global.Consts.Battle.InGamePurchases.ChaosFood.Units1;
                    this.PurchaseAmount2 = Global.Consts.Battle.InGamePurchases.ChaosFood.Units2;
                    break;
                }
                case EBattleResource.OrderFood:
                {
                    base.F = this.texts.C(WQ.C(10180));
                    this.itemPicture.N = this.battle.m_texBigResourceFood;
                    this.Price1 = Global.Consts.Battle.InGamePurchases.OrderFood.Price1;
                    this.Price2 = Global.Consts.Battle.InGamePurchases.OrderFood.Price2;
                    this.PurchaseAmount1 = Global.Consts.Battle.InGamePurchases.OrderFood.Units1;
                    this.PurchaseAmount2 = Global.Consts.Battle.InGamePurchases.OrderFood.Units2;
                    break;
                }
                case EBattleResource.Faith:
                {
                    base.F = this.texts.C(WQ.C(10195));
                    this.itemPicture.N = this.battle.m_texBigResourceSpell;
                    this.Price1 = Global.Consts.Battle.InGamePurchases.Faith.Price1;
                    this.Price2 = Global.Consts.Battle.InGamePurchases.Faith.Price2;
                    this.PurchaseAmount1 = Global.Consts.Battle.InGamePurchases.Faith.Units1;
                    this.PurchaseAmount2 = Global.Consts.Battle.InGamePurchases.Faith.Units2;
                    break;
                }
                case EBattleResource.Rage:
                {
                    base.F = this.texts.C(WQ.C(10212));
                    this.itemPicture.N = this.battle.m_texBigResourceSpell;
                    this.Price1 = Global.Consts.Battle.InGamePurchases.Rage.Price1;
                    this.Price2 = Global.Consts.Battle.InGamePurchases.Rage.Price2;
                    this.PurchaseAmount1 = Global.Consts.Battle.InGamePurchases.Rage.Units1;
                    this.PurchaseAmount2 = Global.Consts.Battle.InGamePurchases.Rage.Units2;
                    break;
                }
                default:
                    break;
            }
            // As in the resource overload, the resource value indexes m_texBattleResourcesPics for
            // the amount labels and, a few lines later, for the requirement row's icon.
            this.purchaseAmount1Label.SetResource(this.sharedPanelsElements.m_texBattleResourcesPics[(int) this.PurchasedResource], this.PurchaseAmount1);
            this.purchaseAmount2Label.SetResource(this.sharedPanelsElements.m_texBattleResourcesPics[(int) this.PurchasedResource], this.PurchaseAmount2);
            this.purchaseAmount1Label.Visible = XQ.C(15420) != 0;
            this.purchaseAmount2Label.Visible = XQ.C(15424) != 0;
            this.descriptionText.H(string.Empty);
            this.currencyIcon1.C = ZP.D(XQ.csv(15428));
            this.currencyIcon2.C = ZP.D(XQ.csv(15432));
            this.confirmCaption1.C = ZP.D(XQ.csv(15436));
            this.confirmCaption2.C = ZP.D(XQ.csv(15440));
            this.resourceIcon.C = ZP.D(XQ.csv(15444));
            this.requirementLabel.C = ZP.D(XQ.csv(15448));
            this.requiredAmountText.C = ZP.D(XQ.csv(15452));
            this.requirementNameText.C = ZP.D(XQ.csv(15456));
            StringBuilder builder1 = new StringBuilder();
            // The requirement label is a localized string followed by WQ.C(3239), the same key
            // passed to the base constructor.
            this.requirementLabel.N = builder1.Append(this.texts.C(WQ.C(10227))).Append(WQ.C(3239)).ToString();
            this.requirementLabel.S();
            this.resourceIcon.N = this.sharedPanelsElements.m_texBattleResourcesPics[(int) this.PurchasedResource];
            this.resourceIcon.P();
            this.resourceIcon.G = ZP.D(XQ.csv(15460));
            EMarketplaceItemType type = Marketplace.GetMarketplaceItemType(purchase.C);
            string str = string.Empty;
            // The item type offset from a constant picks the requirement name: offsets 1 and 3
            // share one key, 0 and 2 have their own, and any other offset leaves str empty.
            switch ((int) type - XQ.C(15464))
            {
                case 2:
                    str = this.texts.C(WQ.C(10242));
                    break;

                case 0:
                    str = this.texts.C(WQ.C(10285));
                    break;

                case 1:
                case 3:
                    str = this.texts.C(WQ.C(10330));
                    break;
            }
            this.requirementNameText.N = str;
            // When the name starts with the WQ.C(7830) text, that text is moved after the number.
            // For example, with requiredAmount 12 the amount reads "12" followed by that text, and
            // the name becomes str from index XQ.C(15468) onward, trimmed.
            if (str.StartsWith(WQ.C(7830)))
            {
                StringBuilder builder2 = new StringBuilder();
                this.requiredAmountText.N = builder2.Append(requiredAmount.ToString()).Append(WQ.C(7830)).ToString();
                this.requirementNameText.N = str.Substring(XQ.C(15468)).Trim();
            }
            else
            {
                // Otherwise the amount is the plain number and the name is used unchanged.
                this.requiredAmountText.N = requiredAmount.ToString();
                this.requirementNameText.N = str;
            }
            this.requiredAmountText.S();
            this.requirementNameText.S();
            this.price1Text.N = this.Price1.ToString();
            this.price1Text.S();
            this.price2Text.N = this.Price2.ToString();
            this.price2Text.S();
            this.UpdateButtons();
            this.itemPicture.P();
            this.itemPicture.G = ZP.D(XQ.csv(15472));
            this.LayoutPrices();
        }

        /// <summary>
        /// Places each currency icon and price text against its confirm button entity. For each
        /// button, a is built from the icon's H and G, b from a constant, c from the price's H and
        /// G, and d combines all three through ZP.E; both items are then offset from the button's D
        /// by amounts derived from a, c and d.
        /// </summary>
        private void LayoutPrices()
        {
            ZP a = ZP.C(this.currencyIcon1.H, this.currencyIcon1.G);
            ZP b = ZP.C(ZP.D(XQ.C(15476)), Stage.FixNoStretch);
            ZP c = ZP.C(this.price1Text.H, this.price1Text.G);
            ZP d = ZP.E(ZP.E(a, b), c);
            this.currencyIcon1.D = BQ.L(this.BtnConfirm1.Entity.D, new BQ(ZP.D(ZP.F(a, d), ZP.D(XQ.C(15480))), ZP.C(ZP.D(XQ.C(15484)), Stage.FixNoStretch)));
            this.price1Text.D = BQ.L(this.BtnConfirm1.Entity.D, new BQ(ZP.D(ZP.F(d, c), ZP.D(XQ.C(15488))), ZP.C(ZP.D(XQ.C(15492)), Stage.FixNoStretch)));
            // Each item is first passed alone to m_lockedEntitiesManager.C and then paired with
            // its button entity. C(ZP) later calls m_lockedEntitiesManager.D() after the buttons
            // are moved.
            base.m_lockedEntitiesManager.C(this.currencyIcon1);
            base.m_lockedEntitiesManager.C(this.price1Text);
            base.m_lockedEntitiesManager.C(this.currencyIcon1, this.BtnConfirm1.Entity);
            base.m_lockedEntitiesManager.C(this.price1Text, this.BtnConfirm1.Entity);
            // The second button repeats the first one's formulas with its own constants; the same
            // a, b, c and d variables are reused.
            a = ZP.C(this.currencyIcon2.H, this.currencyIcon2.G);
            b = ZP.C(ZP.D(XQ.C(15496)), Stage.FixNoStretch);
            c = ZP.C(this.price2Text.H, this.price2Text.G);
            d = ZP.E(ZP.E(a, b), c);
            base.m_lockedEntitiesManager.C(this.currencyIcon2);
            base.m_lockedEntitiesManager.C(this.price2Text);
            this.currencyIcon2.D = BQ.L(this.BtnConfirm2.Entity.D, new BQ(ZP.D(ZP.F(a, d), ZP.D(XQ.C(15500))), ZP.C(ZP.D(XQ.C(15504)), Stage.FixNoStretch)));
            this.price2Text.D = BQ.L(this.BtnConfirm2.Entity.D, new BQ(ZP.D(ZP.F(d, c), ZP.D(XQ.C(15508))), ZP.C(ZP.D(XQ.C(15512)), Stage.FixNoStretch)));
            base.m_lockedEntitiesManager.C(this.currencyIcon2, this.BtnConfirm2.Entity);
            base.m_lockedEntitiesManager.C(this.price2Text, this.BtnConfirm2.Entity);
        }

        /// <summary>
        /// Runs every frame: base update first, then currency boxes, close button, the
        /// layout-dependent background and content, the buttons, the amount labels and captions,
        /// the locked-entity pass, and finally the currency boxes' own update with delta.
        /// </summary>
        public override void C(ZP delta)
        {
            base.C(delta);
            this.InGameCurrencyBoxes.E = this.battle.GUI.M();
            // In tutorial mode the close button gets a different value and its C flag is set from
            // comparing the tutorial flag with a constant.
            this.BtnClose.E(ZP.D(!this.TutorialMode ? XQ.C(15544) : XQ.C(15540)));
            this.BtnClose.C = (this.TutorialMode ? 1 : 0) == XQ.C(15548);
            // a and b scale constants by FixX. c, e, f and g start as constants, and each layout
            // branch overwrites the ones it uses; c is recomputed from the background after
            // UpdatePanelLayout.
            ZP a = ZP.C(ZP.D(XQ.csv(15552)), Stage.FixX);
            ZP b = ZP.C(ZP.D(XQ.csv(15556)), Stage.FixX);
            ZP c = ZP.D(XQ.C(15560));
            // d is built from the picture's H and G and is used in every branch both for the
            // background size and for the offsets to the right of the picture.
            ZP d = ZP.C(this.itemPicture.H, this.itemPicture.G);
            ZP e = ZP.D(XQ.C(15564));
            ZP f = ZP.D(XQ.C(15568));
            ZP g = ZP.D(XQ.C(15572));
            switch (this.layout)
            {
                case EPanelLayout.Description:
                {
                    // h is built from the description's measured value L(), its FontScale and its
                    // H, so a longer description gives a wider background on the next frame.
                    ZP h = ZP.C(ZP.C(this.descriptionText.L(), this.descriptionText.FontScale), this.descriptionText.H);
                    // Panel width = padding + picture + padding + scaled description width +
                    // padding. The background is resized before UpdatePanelLayout() and before anything is
                    // placed relative to it.
                    this.SpritePanelBackground.H = ZP.E(ZP.E(ZP.E(ZP.E(ZP.C(a, ZP.D(XQ.C(15576))), d), a), h), ZP.C(a, ZP.D(XQ.C(15580))));
                    this.SpritePanelBackground.I = ZP.C(ZP.D(XQ.C(15584)), Stage.FixNoStretch);
                    // UpdatePanelLayout() has to run after the background size changes, because the positions
                    // below are read from the background again.
                    this.UpdatePanelLayout();
                    c = ZP.D(this.SpritePanelBackground.H, ZP.D(XQ.C(15588)));
                    this.itemPicture.D = BQ.L(this.SpritePanelBackground.D, new BQ(ZP.E(ZP.E(ZP.D(c), ZP.C(a, ZP.D(XQ.C(15592)))), ZP.D(d, ZP.D(XQ.C(15596)))), ZP.C(ZP.D(XQ.C(15600)), Stage.FixNoStretch)));
                    this.descriptionText.I = BQ.L(this.itemPicture.D, new BQ(ZP.E(ZP.D(d, ZP.D(XQ.C(15604))), a), ZP.C(ZP.D(XQ.C(15608)), Stage.FixNoStretch)));
                    break;
                }
                // Uses the same formulas as Description, with different constants for padding,
                // height and offsets.
                case EPanelLayout.WideDescription:
                {
                    ZP h = ZP.C(ZP.C(this.descriptionText.L(), this.descriptionText.FontScale), this.descriptionText.H);
                    this.SpritePanelBackground.H = ZP.E(ZP.E(ZP.E(ZP.E(ZP.C(a, ZP.D(XQ.C(15612))), d), a), h), ZP.C(a, ZP.D(XQ.C(15616))));
                    this.SpritePanelBackground.I = ZP.C(ZP.D(XQ.C(15620)), Stage.FixNoStretch);
                    this.UpdatePanelLayout();
                    c = ZP.D(this.SpritePanelBackground.H, ZP.D(XQ.C(15624)));
                    this.itemPicture.D = BQ.L(this.SpritePanelBackground.D, new BQ(ZP.E(ZP.E(ZP.D(c), ZP.C(a, ZP.D(XQ.C(15628)))), ZP.D(d, ZP.D(XQ.C(15632)))), ZP.C(ZP.D(XQ.C(15636)), Stage.FixNoStretch)));
                    this.descriptionText.I = BQ.L(this.itemPicture.D, new BQ(ZP.E(ZP.D(d, ZP.D(XQ.C(15640))), a), ZP.C(ZP.D(XQ.C(15644)), Stage.FixNoStretch)));
                    break;
                }
                case EPanelLayout.Requirement:
                {
                    // h, i, j and k come from the requirement label, resource icon, amount text
                    // and name text. e combines the first row (label, icon, gap b, amount) and f
                    // is the name row alone; g takes e or f depending on ZP.H(e, f), and g then
                    // sets the background size.
                    ZP h = ZP.C(this.requirementLabel.H, this.requirementLabel.G);
                    ZP i = ZP.C(this.resourceIcon.H, this.resourceIcon.G);
                    ZP j = ZP.C(this.requiredAmountText.H, this.requiredAmountText.G);
                    ZP k = ZP.C(this.requirementNameText.H, this.requirementNameText.G);
                    e = ZP.E(ZP.E(ZP.E(h, i), b), j);
                    f = k;
                    g = !ZP.H(e, f) ? f : e;
                    this.SpritePanelBackground.H = ZP.E(ZP.E(ZP.E(ZP.E(ZP.C(a, ZP.D(XQ.C(15648))), d), a), g), ZP.C(a, ZP.D(XQ.C(15652))));
                    this.SpritePanelBackground.I = ZP.C(ZP.D(XQ.C(15656)), Stage.FixNoStretch);
                    this.UpdatePanelLayout();
                    c = ZP.D(this.SpritePanelBackground.H, ZP.D(XQ.C(15660)));
                    // Unlike the description layouts, the picture here is placed relative to
                    // base.F rather than the background's D.
                    this.itemPicture.D = BQ.L(base.F, new BQ(ZP.E(ZP.E(ZP.D(c), ZP.C(a, ZP.D(XQ.C(15664)))), ZP.D(d, ZP.D(XQ.C(15668)))), ZP.C(ZP.D(XQ.C(15672)), Stage.FixNoStretch)));
                    // The requirement row is chained: label from the picture, icon from the label,
                    // amount from the icon. The name text is placed from the picture on its own.
                    this.requirementLabel.D = BQ.L(this.itemPicture.D, new BQ(ZP.E(ZP.E(ZP.D(d, ZP.D(XQ.C(15676))), a), ZP.D(h, ZP.D(XQ.C(15680)))), ZP.C(ZP.D(XQ.C(15684)), Stage.FixNoStretch)));
                    this.resourceIcon.D = BQ.L(this.requirementLabel.D, new BQ(ZP.E(ZP.D(h, ZP.D(XQ.C(15688))), ZP.D(i, ZP.D(XQ.C(15692)))), ZP.C(ZP.D(XQ.C(15696)), Stage.FixNoStretch)));
                    this.requiredAmountText.D = BQ.L(this.resourceIcon.D, new BQ(ZP.E(ZP.E(ZP.D(i, ZP.D(XQ.C(15700))), b), ZP.D(j, ZP.D(XQ.C(15704)))), ZP.C(ZP.D(XQ.C(15708)), Stage.FixNoStretch)));
                    this.requirementNameText.D = BQ.L(this.itemPicture.D, new BQ(ZP.E(ZP.E(ZP.D(d, ZP.D(XQ.C(15712))), a), ZP.D(k, ZP.D(XQ.C(15716)))), ZP.C(ZP.D(XQ.C(15720)), Stage.FixNoStretch)));
                    break;
                }
                // For any other layout value the background keeps its previous size and
                // UpdatePanelLayout is not called.
                default:
                    break;
            }
            // When the item is not yet unlocked, the first button's x offset comes from the
            // background width; once unlocked it is a constant.
            ZP button1Left = !this.AlreadyUnlocked ? ZP.D(ZP.D(this.SpritePanelBackground.H), ZP.D(XQ.C(15728))) : ZP.D(XQ.C(15724));
            this.BtnConfirm1.C(BQ.L(base.F, new BQ(button1Left, ZP.D(this.SpritePanelBackground.I, ZP.D(XQ.C(15732))))));
            // Each button's D() is called right after its C(...) placement, before the labels read
            // the button entity positions.
            this.BtnConfirm1.D();
            this.BtnConfirm2.C(BQ.L(base.F, new BQ(ZP.D(this.SpritePanelBackground.H, ZP.D(XQ.C(15736))), ZP.D(this.SpritePanelBackground.I, ZP.D(XQ.C(15740))))));
            this.BtnConfirm2.D();
            // Each amount label is anchored to its button, and its caption takes the same
            // position, so caption and label share one anchor per button.
            this.purchaseAmount1Label.Position = BQ.L(this.BtnConfirm1.Entity.D, new BQ(ZP.D(XQ.C(15744)), ZP.C(ZP.D(XQ.C(15748)), Stage.FixNoStretch)));
            this.confirmCaption1.D = this.purchaseAmount1Label.Position;
            this.purchaseAmount2Label.Position = BQ.L(this.BtnConfirm2.Entity.D, new BQ(ZP.D(XQ.C(15752)), ZP.C(ZP.D(XQ.C(15756)), Stage.FixNoStretch)));
            this.confirmCaption2.D = this.purchaseAmount2Label.Position;
            // base.m_lockedEntitiesManager.D() runs after every position is set, so the attached icons and prices
            // follow the buttons' final positions.
            base.m_lockedEntitiesManager.D();
            this.InGameCurrencyBoxes.F(delta);
        }

        /// <summary>
        /// Groups a caption, resource icon and amount text that share depth and colour. Visible
        /// pushes one value into all three elements' C, and the Position setter lays the three out
        /// around the given point.
        /// </summary>
        private sealed class PurchaseAmountLabel
        {
            private readonly WB captionText;
            private readonly TB resourceIcon;
            private readonly WB amountText;
            private bool visible;
            private BQ position;

            /// <summary>
            /// The caption is a localized string followed by WQ.C(3239). The initial Position is
            /// assigned through the property, so the layout runs once here; C(ZP) assigns it again
            /// every frame.
            /// </summary>
            public PurchaseAmountLabel(DC world, WM texts, FastTexture resourceTexture, VO font, Color colour, int amount, int depth)
            {
                this.visible = XQ.C(16020) != 0;
                this.captionText = world.Texts.C();
                this.captionText.N = font;
                StringBuilder builder1 = new StringBuilder();
                this.captionText.N = builder1.Append(texts.C(WQ.C(10369))).Append(WQ.C(3239)).ToString();
                this.captionText.S();
                this.captionText.E = depth;
                this.captionText.G = ZP.D(XQ.csv(16024));
                this.captionText.F = colour;
                this.resourceIcon = world.Sprites.C();
                this.resourceIcon.N = resourceTexture;
                this.resourceIcon.P();
                this.resourceIcon.E = depth;
                this.resourceIcon.G = ZP.D(XQ.csv(16028));
                this.amountText = world.Texts.C();
                this.amountText.N = font;
                this.amountText.N = amount.ToString();
                this.amountText.S();
                this.amountText.E = depth;
                this.amountText.G = ZP.D(XQ.csv(16032));
                this.amountText.F = colour;
                this.Position = BQ.D(new Vector2((float) (Stage.ScreenWidth / XQ.C(16036)), (float) (-Stage.ScreenHeight / XQ.C(16040))));
            }

            public bool Visible
            {
                get => 
                    this.visible;
                set
                {
                    this.visible = value;
                    // The value written to all three elements depends only on the flag, using one
                    // constant for true and another for false.
                    ZP zp = ZP.D(!value ? XQ.C(15988) : XQ.C(15984));
                    this.captionText.C = zp;
                    this.resourceIcon.C = zp;
                    this.amountText.C = zp;
                }
            }

            public BQ Position
            {
                get => 
                    this.position;
                // e combines the caption, icon and amount measures with a gap. Each element is
                // then offset from the stored position by amounts derived from e and its own
                // measure, so changes to the text or icon size take effect the next time Position
                // is assigned.
                set
                {
                    this.position = value;
                    ZP a = ZP.C(ZP.D(XQ.csv(15992)), Stage.FixX);
                    ZP b = ZP.C(this.captionText.H, this.captionText.G);
                    ZP c = ZP.C(this.resourceIcon.H, this.resourceIcon.G);
                    ZP d = ZP.C(this.amountText.H, this.amountText.G);
                    ZP e = ZP.E(ZP.E(ZP.E(b, c), a), d);
                    this.captionText.D = BQ.L(this.position, new BQ(ZP.D(ZP.F(b, e), ZP.D(XQ.C(15996))), ZP.D(XQ.C(16000))));
                    this.resourceIcon.D = BQ.L(this.position, new BQ(ZP.F(ZP.F(ZP.D(ZP.F(e, c), ZP.D(XQ.C(16004))), d), a), ZP.C(ZP.D(XQ.C(16008)), Stage.FixNoStretch)));
                    this.amountText.D = BQ.L(this.position, new BQ(ZP.D(ZP.F(e, d), ZP.D(XQ.C(16012))), ZP.D(XQ.C(16016))));
                }
            }

            /// <summary>
            /// Swaps the icon texture and amount text without reassigning positions. The new sizes
            /// are used the next time C(ZP) assigns Position.
            /// </summary>
            public void SetResource(FastTexture texture, int amount)
            {
                this.resourceIcon.N = texture;
                this.resourceIcon.P();
                this.amountText.N = amount.ToString();
                this.amountText.S();
            }
        }

        /// <summary>
        /// Description is the zero value, so it is also the layout C(ZP) uses before any F overload
        /// has run.
        /// </summary>
        protected enum EPanelLayout
        {
            Description,
            WideDescription,
            Requirement
        }
    }
}
