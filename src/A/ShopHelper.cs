/*
 * Drives the shop's hover help. ShopHelper builds six hover areas for the player's side, reports
 * which area a position falls in, and shows or hides one popup whose position is kept within
 * bounds derived from the screen size and the popup's own width. HelperText turns a marketplace
 * item, a level object or an EHelper value into a localization key, using a different key table
 * when the side is not Order. The visible flag is the shared state: Show lays out the popup only
 * when going from hidden to visible, and Hide hides it only on the reverse change. Both end with a
 * zero-time Tick, and the ShopHelperLetters C overloads simply forward to Show, Hide and Tick.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A
{
    /// <summary>
    /// One instance owns a single popup, so at most one help text is shown through a given helper
    /// at a time, and every layout and hide call acts on that same popup.
    /// </summary>
    public sealed class ShopHelper
    {
        protected Shop shop;
        protected DC owner;
        /// <summary>
        /// Created once in the constructor and never replaced; SetInfos, SetPosition, Update and
        /// Hide are all sent to this one instance.
        /// </summary>
        protected PE popup;
        /// <summary>
        /// Filled in the constructor with exactly six entries for the current side; FindArea scans
        /// them in insertion order and returns the first match.
        /// </summary>
        protected List<HelperArea> areas;
        /// <summary>
        /// Bounds recomputed by each Show that makes the helper visible; it keeps the last layout
        /// until the next such Show.
        /// </summary>
        protected AQ shopRect;
        /// <summary>
        /// Read once from the shared game state at construction, so a later change of side is not
        /// seen by this helper or by the areas it built.
        /// </summary>
        protected ESide side;
        /// <summary>
        /// Picked per side in the constructor: x 336 with the Order offset constant, or x 116 with
        /// the Chaos one.
        /// </summary>
        protected BQ textPosition;

        /// <summary>
        /// Gates Show and Hide so that each does its popup work only on a real change of state; the
        /// Visible setter writes it without touching the popup.
        /// </summary>
        protected bool visible;

        /// <summary>
        /// Needs stage.Game.SharedState to be set, because the side is read from it here; the popup
        /// is built first from the stage, texture, sound, font and depth arguments.
        /// </summary>
        public ShopHelper(DC owner, Stage stage, FastTexture texture, AudioClip sound, VO font, int depth)
        {
            popup = new PE(stage, texture, sound, font, depth);

            this.owner = owner;
            side = stage.Game.SharedState.Side;

            areas = new List<HelperArea>();
            // This test checks for Order, while the area choice below checks for Chaos; the two
            // agree whenever the side is one of those two values.
            textPosition = side == ESide.Order ? new BQ(336.Z(), Global.Consts.UI.Helper.Shop_TextPosOrder.Fix(Stage.FixNoStretch)) : new BQ(116.Z(), Global.Consts.UI.Helper.Shop_TextPosChaos.Fix(Stage.FixNoStretch));

            // The Chaos areas use first and third values from 28 to 690 and are fixed with
            // EFix.Order, which puts those values through FixX. The other side's areas use 1209 to
            // 1874 and EFix.ChaosLeft, which puts every value through FixNoStretch.
            if (side == ESide.Chaos)
            {
                // Three columns by two rows: the first three entries share 757 and 432 as their
                // second and fourth values, and the last three share 646 and 320. If a position
                // matches entries from both rows, FindArea returns the earlier, first-row entry.
                areas.Add(new HelperArea(new AQ(28.Z(), 757.Z(), 231.Z(), 432.Z()), EHelper.EHSideChaos_1, EFix.Order));
                areas.Add(new HelperArea(new AQ(257.Z(), 757.Z(), 462.Z(), 432.Z()), EHelper.EHSideChaos_2, EFix.Order));
                areas.Add(new HelperArea(new AQ(486.Z(), 757.Z(), 690.Z(), 432.Z()), EHelper.EHSideChaos_3, EFix.Order));
                areas.Add(new HelperArea(new AQ(28.Z(), 646.Z(), 231.Z(), 320.Z()), EHelper.EHSideChaos_4, EFix.Order));
                areas.Add(new HelperArea(new AQ(257.Z(), 646.Z(), 462.Z(), 320.Z()), EHelper.EHSideChaos_5, EFix.Order));
                areas.Add(new HelperArea(new AQ(486.Z(), 646.Z(), 690.Z(), 320.Z()), EHelper.EHSideChaos_6, EFix.Order));
            }
            else
            {
                // Same two-row, three-column pattern as the Chaos set, shifted to first and third
                // values between 1209 and 1874, with each entry tagged by the matching EHSideOrder
                // value.
                areas.Add(new HelperArea(new AQ(1209.Z(), 757.Z(), 1412.Z(), 432.Z()), EHelper.EHSideOrder_1, EFix.ChaosLeft));
                areas.Add(new HelperArea(new AQ(1441.Z(), 757.Z(), 1642.Z(), 432.Z()), EHelper.EHSideOrder_2, EFix.ChaosLeft));
                areas.Add(new HelperArea(new AQ(1673.Z(), 757.Z(), 1874.Z(), 432.Z()), EHelper.EHSideOrder_3, EFix.ChaosLeft));
                areas.Add(new HelperArea(new AQ(1209.Z(), 646.Z(), 1412.Z(), 320.Z()), EHelper.EHSideOrder_4, EFix.ChaosLeft));
                areas.Add(new HelperArea(new AQ(1441.Z(), 646.Z(), 1642.Z(), 320.Z()), EHelper.EHSideOrder_5, EFix.ChaosLeft));
                areas.Add(new HelperArea(new AQ(1673.Z(), 646.Z(), 1874.Z(), 320.Z()), EHelper.EHSideOrder_6, EFix.ChaosLeft));
            }
        }
        /// <summary>
        /// Setting this only changes the flag. Setting it to true without Show leaves the popup
        /// unlaid and makes the next Show skip its setup. Setting it to false without Hide leaves
        /// the popup up, but lets the next Show lay it out again.
        /// </summary>
        public bool Visible { get => visible; set { visible = value; } }

        /// <summary>Visible under the letter EndGame reads (C); its letter methods are in ShopHelperLetters.</summary>
        public bool C { get => visible; }

        /// <summary>
        /// Linear scan returning the first area whose Rect.C accepts the position, in list order.
        /// It returns null when none does or when the list is null, so callers must handle a null
        /// result.
        /// </summary>
        public HelperArea FindArea(BQ position)
        {
            if (areas != null)
            {
                foreach (HelperArea area in areas)
                {
                    if (area.Rect.C(position))
                    {
                        return area;
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// Builds a test rectangle from target.D and the target's H and I, then asks it whether the
        /// position, after position.C() and BQ.D, falls inside. Example: with target.D at (100,
        /// 50), H = 30 and I = 20, left is 100 - (2 + 30) = 68 and bottom is 50 - (10 + 20) = 20,
        /// so the rectangle is built as (68, 20, 30, 20).
        /// </summary>
        public bool IsOver(TB target, BQ position)
        {
            BQ anchor = target.D;
            ZP left = anchor.x - (2.Z() + target.H), bottom = target.D.y - (10.Z() + target.I);
            AQ bounds = new AQ(left, bottom, target.H, target.I);
            return bounds.C(BQ.D(position.C()));
        }

        /// <summary>
        /// Lays out and positions the popup only when it was hidden. While it is already visible, a
        /// second Show with other text or another position changes nothing except running Tick, so
        /// a caller must Hide first to switch texts.
        /// </summary>
        public void Show(HelperText helperText, BQ position, bool fullHeight)
        {
            if (!visible)
            {
                visible = true;

                // The text and the raw position go to the popup before its background width is
                // read on the next line.
                popup.SetInfos(position, helperText.Text);

                // Popup width plus a margin of 5; it sets how far in from each screen edge the
                // horizontal bounds start.
                ZP width = popup.SpriteBackground.H + 5.Z();
                ZP left, right, areaLeft, areaRight, areaBottom, areaTop;

                // Left and right are computed the same way in both branches. Only the vertical
                // bounds differ: fullHeight keeps the whole screen height, otherwise the top is
                // lowered by the bottom GUI height. Example: on a 1920-wide screen with width 300
                // and the side offset fixed to 20, left is 300 + 20 = 320 and right is 1920 - 300
                // - 20 = 1600.
                if (fullHeight)
                {
                    left = width + Global.Consts.UI.Helper.SideOffset.Fix(Stage.FixX);
                    right = Stage.ScreenWidth.Z() - width - Global.Consts.UI.Helper.SideOffset.Fix(Stage.FixX);
                    shopRect = new AQ(left, 0.Z(), right, Stage.ScreenHeight.Z());
                }
                else
                {
                    areaLeft = width + Global.Consts.UI.Helper.SideOffset.Fix(Stage.FixX);
                    areaRight = Stage.ScreenWidth.Z() - width - Global.Consts.UI.Helper.SideOffset.Fix(Stage.FixX);
                    // The bottom bound here goes through Fix with FixNoStretch and the top is
                    // lowered by BottomGUIHeight fixed with FixY, while the fullHeight branch uses
                    // a plain zero and the full screen height.
                    areaBottom = 0.Fix(Stage.FixNoStretch);
                    areaTop = Stage.ScreenHeight.Z() - Global.Consts.UI.Helper.BottomGUIHeight.Fix(Stage.FixY);
                    shopRect = new AQ(areaLeft, areaBottom, areaRight, areaTop);
                }

                // The x of the requested position goes to EQ.Clamp with shopRect.C and shopRect.D,
                // and y goes with shopRect.E and shopRect.F.
                ZP relativeX = EQ.Clamp(position.x, shopRect.C, shopRect.D), relativeY = EQ.Clamp(position.y, shopRect.E, shopRect.F);
                BQ relative = new BQ(relativeX, relativeY);
                // Only the adjusted position reaches SetPosition; the unadjusted one was already
                // given to SetInfos above.
                popup.SetPosition(relative);
            }

            // Runs on every call, including when the helper was already visible, giving the popup
            // a zero-time Update right after any change.
            Tick(0.Z());
        }
        /// <summary>
        /// Forwards the elapsed time to the popup's Update; Show and Hide call it with zero.
        /// </summary>
        public void Tick(ZP time)
        {
            popup.Update(time);
        }
        /// <summary>
        /// Mirror of Show: it hides the popup only if the flag was set, so repeated Hide calls do
        /// nothing more than repeat the zero-time Tick.
        /// </summary>
        public void Hide()
        {
            if (visible)
            {
                visible = false;
                popup.Hide();
            }

            Tick(0.Z());
        }

        /// <summary>
        /// A rectangle tagged with the EHelper value whose text belongs to it; its coordinates go
        /// through Fix once, when it is constructed.
        /// </summary>
        public sealed class HelperArea
        {
            protected AQ rect;
            protected EHelper helper;

            /// <summary>
            /// The EFix value picks how each coordinate goes through Fix. Order puts C and D
            /// through FixX and E and F through FixNoStretch. ChaosLeft puts all four through
            /// FixNoStretch, and ChaosRight does the same but measures C and D back from the screen
            /// width. Any other value keeps the rectangle as given.
            /// </summary>
            public HelperArea(AQ rect, EHelper helper, EFix fix)
            {
                this.rect = rect;
                this.helper = helper;

                switch (fix)
                {
                    case EFix.Order:
                        this.rect.C = this.rect.C.Fix(Stage.FixX);
                        this.rect.E = this.rect.E.Fix(Stage.FixNoStretch);
                        this.rect.D = this.rect.D.Fix(Stage.FixX);
                        this.rect.F = this.rect.F.Fix(Stage.FixNoStretch);
                        break;
                    case EFix.ChaosLeft:
                        this.rect.C = this.rect.C.Fix(Stage.FixNoStretch);
                        this.rect.E = this.rect.E.Fix(Stage.FixNoStretch);
                        this.rect.D = this.rect.D.Fix(Stage.FixNoStretch);
                        this.rect.F = this.rect.F.Fix(Stage.FixNoStretch);
                        break;
                    case EFix.ChaosRight:
                        // Example: if C fixes to 28 and D to 231 on a 1920-wide screen, they
                        // become 1892 and 1689, so C ends up greater than D after the mirroring.
                        this.rect.C = Stage.ScreenWidth.Z() - this.rect.C.Fix(Stage.FixNoStretch);
                        this.rect.E = this.rect.E.Fix(Stage.FixNoStretch);
                        this.rect.D = Stage.ScreenWidth.Z() - this.rect.D.Fix(Stage.FixNoStretch);
                        this.rect.F = this.rect.F.Fix(Stage.FixNoStretch);
                        break;
                }
            }
            /// <summary>
            /// The setter stores the rectangle exactly as given, with no Fix step, unlike the
            /// constructor.
            /// </summary>
            public AQ Rect { get => rect; set { rect = value; } }
            /// <summary>
            /// Changing the tag leaves the rectangle and its already fixed coordinates as they are.
            /// </summary>
            public EHelper Helper { get => helper; set { helper = value; } }
        }
        /// <summary>
        /// Holds one resolved help string. The constructors reach it only through SetText, and Text
        /// stays null when the input matches no case.
        /// </summary>
        public sealed class HelperText
        {
            /// <summary>
            /// Null until a SetText case matches; the level-object constructor may then rewrite it
            /// with the object's level.
            /// </summary>
            protected string text;
            /// <summary>
            /// Kept so that later SetText calls can read every key through localization.C.
            /// </summary>
            protected WM localization;

            /// <summary>
            /// Maps each marketplace item to a market EHelper value, then lets SetText choose the
            /// key for the side; an item outside the listed cases leaves Text null.
            /// </summary>
            public HelperText(WM localization, ESide side, EMarketplaceItem item)
            {
                this.localization = localization;

                switch (item)
                {
                    // Warriors map to EHMarketWarrior1 to 8, buildings to EHMarketBuilding1 to 10,
                    // enchantments to EHMarketPerk1 to 8 and spells to EHMarketSpell1 to 8,
                    // numbered in the order their cases appear for each kind.
                    case EMarketplaceItem.Warrior_Mercenary:
                        SetText(side, EHelper.EHMarketWarrior1);
                        break;
                    case EMarketplaceItem.Warrior_Knight:
                        SetText(side, EHelper.EHMarketWarrior2);
                        break;
                    case EMarketplaceItem.Warrior_Paladin:
                        SetText(side, EHelper.EHMarketWarrior3);
                        break;
                    case EMarketplaceItem.Warrior_ChiefPaladin:
                        SetText(side, EHelper.EHMarketWarrior4);
                        break;
                    case EMarketplaceItem.Building_Castle:
                        SetText(side, EHelper.EHMarketBuilding1);
                        break;
                    case EMarketplaceItem.Building_Cottage:
                        SetText(side, EHelper.EHMarketBuilding2);
                        break;
                    case EMarketplaceItem.Building_Temple:
                        SetText(side, EHelper.EHMarketBuilding3);
                        break;
                    case EMarketplaceItem.Building_GuardTower:
                        SetText(side, EHelper.EHMarketBuilding4);
                        break;
                    case EMarketplaceItem.Building_CannonTower:
                        SetText(side, EHelper.EHMarketBuilding5);
                        break;
                    case EMarketplaceItem.Enchantment_Armour:
                        SetText(side, EHelper.EHMarketPerk1);
                        break;
                    case EMarketplaceItem.Enchantment_Repair:
                        SetText(side, EHelper.EHMarketPerk2);
                        break;
                    case EMarketplaceItem.Enchantment_Explosives:
                        SetText(side, EHelper.EHMarketPerk3);
                        break;
                    case EMarketplaceItem.Enchantment_DoubleEffort:
                        SetText(side, EHelper.EHMarketPerk4);
                        break;
                    case EMarketplaceItem.Warrior_Goblin:
                        SetText(side, EHelper.EHMarketWarrior5);
                        break;
                    case EMarketplaceItem.Warrior_Orc:
                        SetText(side, EHelper.EHMarketWarrior6);
                        break;
                    case EMarketplaceItem.Warrior_Mutant:
                        SetText(side, EHelper.EHMarketWarrior7);
                        break;
                    case EMarketplaceItem.Warrior_SuperMutant:
                        SetText(side, EHelper.EHMarketWarrior8);
                        break;
                    case EMarketplaceItem.Building_MainCamp:
                        SetText(side, EHelper.EHMarketBuilding6);
                        break;
                    case EMarketplaceItem.Building_Butchery:
                        SetText(side, EHelper.EHMarketBuilding7);
                        break;
                    case EMarketplaceItem.Building_Trap:
                        SetText(side, EHelper.EHMarketBuilding8);
                        break;
                    case EMarketplaceItem.Building_ScoutTower:
                        SetText(side, EHelper.EHMarketBuilding9);
                        break;
                    case EMarketplaceItem.Building_PoisonTower:
                        SetText(side, EHelper.EHMarketBuilding10);
                        break;
                    case EMarketplaceItem.Enchantment_Fear:
                        SetText(side, EHelper.EHMarketPerk5);
                        break;
                    case EMarketplaceItem.Enchantment_Overwork:
                        SetText(side, EHelper.EHMarketPerk6);
                        break;
                    case EMarketplaceItem.Enchantment_PatchUp:
                        SetText(side, EHelper.EHMarketPerk7);
                        break;
                    case EMarketplaceItem.Enchantment_Spikes:
                        SetText(side, EHelper.EHMarketPerk8);
                        break;
                    case EMarketplaceItem.Spell_Heal:
                        SetText(side, EHelper.EHMarketSpell1);
                        break;
                    case EMarketplaceItem.Spell_Sprint:
                        SetText(side, EHelper.EHMarketSpell2);
                        break;
                    case EMarketplaceItem.Spell_Might:
                        SetText(side, EHelper.EHMarketSpell3);
                        break;
                    case EMarketplaceItem.Spell_Duplicate:
                        SetText(side, EHelper.EHMarketSpell4);
                        break;
                    case EMarketplaceItem.Spell_Berserker:
                        SetText(side, EHelper.EHMarketSpell5);
                        break;
                    case EMarketplaceItem.Spell_StoneSkin:
                        SetText(side, EHelper.EHMarketSpell6);
                        break;
                    case EMarketplaceItem.Spell_Reanimate:
                        SetText(side, EHelper.EHMarketSpell7);
                        break;
                    case EMarketplaceItem.Spell_Invisibility:
                        SetText(side, EHelper.EHMarketSpell8);
                        break;

                }
            }
            /// <summary>
            /// Maps the object's N kind to a catalog EHelper value and then fills in its level;
            /// kinds outside the listed cases leave Text null.
            /// </summary>
            public HelperText(WM localization, ESide side, V levelObject)
            {
                this.localization = localization;

                switch (levelObject.N)
                {
                    case ELevelObj.Castle:
                        SetText(side, EHelper.EHCatalogBuilding1);
                        break;
                    case ELevelObj.Cottage:
                        SetText(side, EHelper.EHCatalogBuilding2);
                        break;
                    case ELevelObj.Temple:
                        SetText(side, EHelper.EHCatalogBuilding3);
                        break;
                    case ELevelObj.GuardTower:
                        SetText(side, EHelper.EHCatalogBuilding4);
                        break;
                    case ELevelObj.CannonTower:
                        SetText(side, EHelper.EHCatalogBuilding5);
                        break;
                    case ELevelObj.MainCamp:
                        SetText(side, EHelper.EHCatalogBuilding6);
                        break;
                    case ELevelObj.Slaughterhouse:
                        SetText(side, EHelper.EHCatalogBuilding7);
                        break;
                    case ELevelObj.SlavesCage:
                        SetText(side, EHelper.EHCatalogBuilding8);
                        break;
                    case ELevelObj.ScoutTower:
                        SetText(side, EHelper.EHCatalogBuilding9);
                        break;
                    case ELevelObj.PoisonTower:
                        SetText(side, EHelper.EHCatalogBuilding10);
                        break;
                    case ELevelObj.BuildingPlace:
                        // The cast throws InvalidCastException if an object of kind BuildingPlace
                        // is not a W. A W whose own N is 0 selects EHCatalogBuildings1, and any
                        // other value selects EHCatalogBuildings2.
                        if (((W)levelObject).N == 0)
                        {
                            SetText(side, EHelper.EHCatalogBuildings1);
                        }
                        else
                        {
                            SetText(side, EHelper.EHCatalogBuildings2);
                        }

                        break;
                }

                // The "[X]" placeholder is replaced only when the kind is not the enum's zero
                // value and some text was set, so Replace is never called on null. Example: for an
                // object whose Soul.Level is 3, each "[X]" in the text reads "3".
                if (levelObject.N != 0 && text != null)
                {
                    text = text.Replace("[X]", levelObject.Soul.Level.ToString());
                }
            }
            /// <summary>
            /// Takes the EHelper value directly, such as one of the side-area values held by a
            /// HelperArea, and resolves it with the given side.
            /// </summary>
            public HelperText(WM localization, ESide side, EHelper helper)
            {
                this.localization = localization;
                SetText(side, helper);
            }
            public string Text { get => text; set { text = value; } }

            /// <summary>
            /// Works in two passes. The first switch covers the shop, sell and buy keys, which do
            /// not depend on side; the second covers side areas and market items from a table
            /// chosen by side. A value matched by neither leaves text unchanged, so calling SetText
            /// again with such a value keeps the previous string.
            /// </summary>
            public void SetText(ESide side, EHelper helper)
            {
                // Values such as EHShopOrder and EHShopChaos are matched here whatever side is
                // passed in.
                switch (helper)
                {
                    case EHelper.EHShopOrder:
                        text = localization.C("shop_order");
                        break;
                    case EHelper.EHShopChaos:
                        text = localization.C("shop_chaos");
                        break;
                    case EHelper.EHFirstSell:
                        text = localization.C("help_sell");
                        break;
                    case EHelper.EHFirstSellHelper:
                        text = localization.C("help_sell_helper");
                        break;
                    case EHelper.EHFirstBuy:
                        text = localization.C("help_buy");
                        break;
                    case EHelper.EHSell:
                        text = localization.C("help_sell_heading");
                        break;
                    case EHelper.EHSellBack:
                        text = localization.C("sell_back");
                        break;
                    case EHelper.EHSellList:
                        text = localization.C("help_sell_scroll");
                        break;
                    case EHelper.EHSellPrice:
                        text = localization.C("help_sell_price");
                        break;
                    case EHelper.EHSellInfo:
                        text = localization.C("help_sell_info");
                        break;
                    case EHelper.EHSellConfirm:
                        text = localization.C("help_sell_confirm");
                        break;
                    case EHelper.EHBuyBack:
                        text = localization.C("buy_back");
                        break;
                    case EHelper.EHBuyMenu:
                        text = localization.C("help_buy_squares");
                        break;
                    case EHelper.EHBuyList:
                        text = localization.C("help_buy_scroll");
                        break;
                    case EHelper.EHBuyPrice:
                        text = localization.C("help_buy_price");
                        break;
                    case EHelper.EHBuyInfo:
                        text = localization.C("help_buy_info");
                        break;
                    case EHelper.EHBuyConfirm:
                        text = localization.C("help_buy_confirm");
                        break;
                }

                // Only Order uses this table; every other side value falls to the else table.
                if (side == ESide.Order)
                {
                    // The side-area cases here cover only EHSideOrder_1 to 6, so an EHSideChaos
                    // value passed with Order sets no text.
                    switch (helper)
                    {
                        case EHelper.EHSideOrder_1:
                            text = localization.C("side_order_1");
                            break;
                        case EHelper.EHSideOrder_2:
                            text = localization.C("side_order_2");
                            break;
                        case EHelper.EHSideOrder_3:
                            text = localization.C("side_order_3");
                            break;
                        case EHelper.EHSideOrder_4:
                            text = localization.C("side_order_4");
                            break;
                        case EHelper.EHSideOrder_5:
                            text = localization.C("side_order_5");
                            break;
                        case EHelper.EHSideOrder_6:
                            text = localization.C("side_order_6");
                            break;
                        case EHelper.EHMarketWarrior1:
                            text = localization.C("p1_catapult");
                            break;
                        case EHelper.EHMarketWarrior2:
                            text = localization.C("p1_knight");
                            break;
                        case EHelper.EHMarketWarrior3:
                            text = localization.C("p1_paladin");
                            break;
                        case EHelper.EHMarketWarrior4:
                            text = localization.C("p1_archon");
                            break;
                        case EHelper.EHMarketWarrior5:
                            text = localization.C("p2_gremlin");
                            break;
                        case EHelper.EHMarketWarrior6:
                            text = localization.C("p2_ogre");
                            break;
                        case EHelper.EHMarketWarrior7:
                            text = localization.C("p2_boss");
                            break;
                        case EHelper.EHMarketWarrior8:
                            text = localization.C("shop_w8_shortname");
                            break;
                        case EHelper.EHMarketBuilding1:
                            text = localization.C("p1_castle");
                            break;
                        case EHelper.EHMarketBuilding2:
                            text = localization.C("p1_cottage");
                            break;
                        case EHelper.EHMarketBuilding3:
                            text = localization.C("p1_temple");
                            break;
                        case EHelper.EHMarketBuilding4:
                            text = localization.C("p1_watchtower");
                            break;
                        case EHelper.EHMarketBuilding5:
                            text = localization.C("shop_b5_shortname");
                            break;
                        case EHelper.EHMarketBuilding6:
                            text = localization.C("p2_castle");
                            break;
                        case EHelper.EHMarketBuilding7:
                            text = localization.C("p2_slaughterhouse");
                            break;
                        case EHelper.EHMarketBuilding8:
                            text = localization.C("p2_slavecage");
                            break;
                        case EHelper.EHMarketBuilding9:
                            text = localization.C("p2_watchtower");
                            break;
                        case EHelper.EHMarketBuilding10:
                            text = localization.C("shop_b10_shortname");
                            break;
                        case EHelper.EHMarketPerk1:
                            text = localization.C("enchant_o_boostdef");
                            break;
                        case EHelper.EHMarketPerk2:
                            text = localization.C("enchant_o_efficiency");
                            break;
                        case EHelper.EHMarketPerk3:
                            text = localization.C("enchant_o_boostatk");
                            break;
                        case EHelper.EHMarketPerk4:
                            text = localization.C("p3_duplicate");
                            break;
                        case EHelper.EHMarketPerk5:
                            text = localization.C("enchant_o_fear");
                            break;
                        case EHelper.EHMarketPerk6:
                            text = localization.C("enchant_o_overwork");
                            break;
                        case EHelper.EHMarketPerk7:
                            text = localization.C("enchant_o_patchup");
                            break;
                        case EHelper.EHMarketPerk8:
                            text = localization.C("enchant_o_spikes");
                            break;
                        case EHelper.EHMarketSpell1:
                            text = localization.C("p4_heal");
                            break;
                        case EHelper.EHMarketSpell2:
                            text = localization.C("p4_sprint");
                            break;
                        case EHelper.EHMarketSpell3:
                            text = localization.C("p4_highenergy");
                            break;
                        case EHelper.EHMarketSpell4:
                            text = localization.C("p4_duplicate");
                            break;
                        case EHelper.EHMarketSpell5:
                            text = localization.C("shop_s5_shortname");
                            break;
                        case EHelper.EHMarketSpell6:
                            text = localization.C("shop_s6_shortname");
                            break;
                        case EHelper.EHMarketSpell7:
                            text = localization.C("p4_reanimate");
                            break;
                        case EHelper.EHMarketSpell8:
                            text = localization.C("shop_s8_shortname");
                            break;
                    }
                }
                else
                {
                    // This table reverses the warrior and building numbering: Warrior1 to 4 here
                    // give the keys that Order gives for Warrior5 to 8 and the reverse, and
                    // Building1 to 5 swap with Building6 to 10 the same way. For example,
                    // EHMarketWarrior1 reads "p2_gremlin" here, the key that EHMarketWarrior5
                    // reads under Order.
                    switch (helper)
                    {
                        case EHelper.EHSideChaos_1:
                            text = localization.C("side_chaos_1");
                            break;
                        case EHelper.EHSideChaos_2:
                            text = localization.C("side_chaos_2");
                            break;
                        case EHelper.EHSideChaos_3:
                            text = localization.C("side_chaos_3");
                            break;
                        case EHelper.EHSideChaos_4:
                            text = localization.C("side_chaos_4");
                            break;
                        case EHelper.EHSideChaos_5:
                            text = localization.C("side_chaos_5");
                            break;
                        case EHelper.EHSideChaos_6:
                            text = localization.C("side_chaos_6");
                            break;
                        case EHelper.EHMarketWarrior1:
                            text = localization.C("p2_gremlin");
                            break;
                        case EHelper.EHMarketWarrior2:
                            text = localization.C("p2_ogre");
                            break;
                        case EHelper.EHMarketWarrior3:
                            text = localization.C("p2_boss");
                            break;
                        case EHelper.EHMarketWarrior4:
                            text = localization.C("shop_w8_shortname");
                            break;
                        case EHelper.EHMarketWarrior5:
                            text = localization.C("p1_catapult");
                            break;
                        case EHelper.EHMarketWarrior6:
                            text = localization.C("p1_knight");
                            break;
                        case EHelper.EHMarketWarrior7:
                            text = localization.C("p1_paladin");
                            break;
                        case EHelper.EHMarketWarrior8:
                            text = localization.C("p1_archon");
                            break;
                        case EHelper.EHMarketBuilding1:
                            text = localization.C("p2_castle");
                            break;
                        case EHelper.EHMarketBuilding2:
                            text = localization.C("p2_slaughterhouse");
                            break;
                        case EHelper.EHMarketBuilding3:
                            text = localization.C("p2_slavecage");
                            break;
                        case EHelper.EHMarketBuilding4:
                            text = localization.C("p2_watchtower");
                            break;
                        case EHelper.EHMarketBuilding5:
                            text = localization.C("shop_b10_shortname");
                            break;
                        case EHelper.EHMarketBuilding6:
                            text = localization.C("p1_castle");
                            break;
                        case EHelper.EHMarketBuilding7:
                            text = localization.C("p1_cottage");
                            break;
                        case EHelper.EHMarketBuilding8:
                            text = localization.C("p1_temple");
                            break;
                        case EHelper.EHMarketBuilding9:
                            text = localization.C("p1_watchtower");
                            break;
                        case EHelper.EHMarketBuilding10:
                            text = localization.C("shop_b5_shortname");
                            break;
                        // Perks use the enchant_d_ keys where Order uses enchant_o_, except Perk4,
                        // which reads "p3_decoy" instead of "p3_duplicate".
                        case EHelper.EHMarketPerk1:
                            text = localization.C("enchant_d_boostdef");
                            break;
                        case EHelper.EHMarketPerk2:
                            text = localization.C("enchant_d_efficiency");
                            break;
                        case EHelper.EHMarketPerk3:
                            text = localization.C("enchant_d_boostatk");
                            break;
                        case EHelper.EHMarketPerk4:
                            text = localization.C("p3_decoy");
                            break;
                        case EHelper.EHMarketPerk5:
                            text = localization.C("enchant_d_fear");
                            break;
                        case EHelper.EHMarketPerk6:
                            text = localization.C("enchant_d_overwork");
                            break;
                        case EHelper.EHMarketPerk7:
                            text = localization.C("enchant_d_patchup");
                            break;
                        case EHelper.EHMarketPerk8:
                            text = localization.C("enchant_d_spikes");
                            break;
                        // Spells do not follow a simple swap. Only some keys recur from the Order
                        // table, and at different numbers, such as "p4_duplicate" at Spell5 here
                        // against Spell4 under Order.
                        case EHelper.EHMarketSpell1:
                            text = localization.C("p4_decay");
                            break;
                        case EHelper.EHMarketSpell2:
                            text = localization.C("p4_summon");
                            break;
                        case EHelper.EHMarketSpell3:
                            text = localization.C("shop_s5_shortname");
                            break;
                        case EHelper.EHMarketSpell4:
                            text = localization.C("shop_s6_shortname");
                            break;
                        case EHelper.EHMarketSpell5:
                            text = localization.C("p4_duplicate");
                            break;
                        case EHelper.EHMarketSpell6:
                            text = localization.C("p4_lowenergy");
                            break;
                        case EHelper.EHMarketSpell7:
                            text = localization.C("shop_s8_shortname");
                            break;
                        case EHelper.EHMarketSpell8:
                            text = localization.C("p4_kamikaze");
                            break;
                    }
                }
            }
        }
    }
}

/// <summary>The shop help's letter methods (EndGame, where it is named HelpOverlay): show, hide and tick.</summary>
public static class ShopHelperLetters
{
    /// <summary>
    /// Three-argument overload with the same effect as Show, including doing nothing but Tick when
    /// the helper is already visible.
    /// </summary>
    public static void C(this A.ShopHelper helper, A.ShopHelper.HelperText text, FixedVector2 position, bool fullHeight) { helper.Show(text, position, fullHeight); }

    /// <summary>
    /// Overload with no extra argument; it resolves to Hide.
    /// </summary>
    public static void C(this A.ShopHelper helper) { helper.Hide(); }

    /// <summary>
    /// Time overload; it resolves to Tick, so the popup's Update receives this time.
    /// </summary>
    public static void C(this A.ShopHelper helper, FixedPoint time) { helper.Tick(time); }
}
