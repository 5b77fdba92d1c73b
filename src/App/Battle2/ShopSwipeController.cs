/*
 * Turns touches on the shop into a carousel of three Shop panels. The current shop sits between
 * LeftShop and RightShop, which show neighbouring items of a wrapped list. HandleInput runs a
 * state machine: on press it checks related buttons, then follows drags with the panel or steps
 * through ShopNavigation. On release it selects a stat, shifts one item, or settles the panel
 * home. LeftShop and RightShop must be assigned before any shift.
 */
namespace App.Battle2 {
    using System;
    using UnityEngine;
    
    public sealed class ShopSwipeController {
        private readonly Shop shop;
        
        private readonly Game game;
        
        private readonly TouchInput input;
        
        /// <summary>
        /// Starts as Idle, the zero value. Other transitions store and compare table values, which
        /// must match the enum's numbers.
        /// </summary>
        private SwipeState state;
        
        /// <summary>
        /// Set when a press starts in Idle; drag and swipe distances are measured from it.
        /// </summary>
        private Vector2 pressPosition;
        
        /// <summary>
        /// The panel centre captured when a drag begins, so the panel moves relative to its own
        /// position.
        /// </summary>
        private FixedNumber dragStartX;
        
        private EMarketplaceItem[] allItems;
        
        private Shop leftShop;
        
        private Shop rightShop;
        
        public ShopSwipeController(Shop shop, Game game, TouchInput input, EMarketplaceItem[] items) {
            this.shop = shop;
            this.game = game;
            this.input = input;
            this.AllItems = items;
        }
        
        public EMarketplaceItem[] AllItems {
            get {
                return this.allItems;
            }
            set {
                this.allItems = value;
            }
        }
        
        public Shop LeftShop {
            get {
                return this.leftShop;
            }
            set {
                this.leftShop = value;
            }
        }
        
        public Shop RightShop {
            get {
                return this.rightShop;
            }
            set {
                this.rightShop = value;
            }
        }
        
        /// <summary>
        /// Searches linearly. A missing item returns a table value, which GetNeighbor then treats
        /// as an index.
        /// </summary>
        public int IndexOf(EMarketplaceItem item) {
            for (int index = ConstantTable.C(45300); (index < this.AllItems.Length); index = (index + ConstantTable.C(45304))) {
                if ((this.AllItems[index] == item)) {
                    return index;
                }
            }
            return ConstantTable.C(45308);
        }
        
        /// <summary>
        /// Adding Length lets small negatives wrap: with 5 items, -1 gives 4 and 5 gives 0. -6
        /// gives -1, and the array access throws; an empty array throws on the modulo.
        /// </summary>
        public EMarketplaceItem GetItemWrapped(int index) {
            int wrapped = ((index + this.AllItems.Length) 
                        % this.AllItems.Length);
            EMarketplaceItem item = this.AllItems[wrapped];
            return item;
        }
        
        public EMarketplaceItem GetNeighbor(EMarketplaceItem item, int offset) {
            int index = this.IndexOf(item);
            EMarketplaceItem neighbor = this.GetItemWrapped((index + offset));
            return neighbor;
        }
        
        public int GetIndexOfItem(EMarketplaceItem item) { return this.IndexOf(item); }
        
        public EMarketplaceItem GetItemFromIndex(int index) { return this.GetItemWrapped(index); }
        
        public EMarketplaceItem NextItem(EMarketplaceItem item, int offset) { return this.GetNeighbor(item, offset); }
        
        private void RecordOffer() {
            this.game.SharedState.ShopOffers.C(this.shop.F);
        }
        
        public void HandleInput(FixedNumber elapsed) {
            Vector2 touchPos = new Vector2(input.PosX, input.PosY);
            if (this.input.IsDown) {
                Vector2 delta = (touchPos - this.pressPosition);
                FixedNumber dragDistance = FixedNumber.D(delta.magnitude);
                FixedNumber activationDistance = FixedNumber.C(Global.Consts.UI.Drag.ActivationDistance, Stage.FixX);
                bool withinActivation = FixedNumber.G(dragDistance, activationDistance);
                if (this.state == SwipeState.Idle) {
                    this.pressPosition.x = this.input.PosX;
                    this.pressPosition.y = this.input.PosY;
                    // Any related button whose D check accepts the touch picks the state; the loop
                    // stops at the first hit.
                    bool onButton = ((byte)(ConstantTable.C(45312))) != 0;
                    foreach (HitArea button in this.shop.RelatedButtons.C) {
                        if (button.D(this.input.PosX, this.input.PosY)) {
                            onButton = ((byte)(ConstantTable.C(45316))) != 0;
                            break;
                        }
                    }
                    this.state = ((SwipeState)((onButton ? ConstantTable.C(45320) : ConstantTable.C(45324))));
                }
                else if (((int)this.state == ConstantTable.C(45328))) {
                    if ((withinActivation == false)) {
                        this.dragStartX = ((PanelBase)this.shop).F.CenterX;
                        this.state = ((SwipeState)(ConstantTable.C(45332)));
                    }
                }
                else if (((int)this.state == ConstantTable.C(45336))) {
                    // The panel follows the finger's horizontal travel since the press and keeps
                    // its y.
                    this.shop.VisiblePanelPos = new Point(FixedNumber.F(FixedNumber.E(this.dragStartX, FixedNumber.D(touchPos.x)), FixedNumber.D(this.pressPosition.x)), this.shop.VisiblePanelPos.y);
                }
                else if (((int)this.state == ConstantTable.C(45340))) {
                    // Each call shifts at most one item toward the index ShopNavigation reports,
                    // and only when F.D() passes, so long jumps take several calls.
                    this.shop.ShopNavigation.C(Point.D(touchPos));
                    int currentIndex = this.IndexOf(this.shop.F);
                    if (((currentIndex != this.shop.ShopNavigation.D) 
                                && ((PanelBase)this.shop).F.D())) {
                        // isNear compares a table value with whether the index gap is under a
                        // threshold. Near moves use the fast duration and skip RecordOffer.
                        bool isNear = ((System.Math.Abs((currentIndex - this.shop.ShopNavigation.D)) < ConstantTable.C(45344) ? 1 : 0) 
                                    == ConstantTable.C(45348));
                        this.shop.G = (isNear ? Global.Consts.Campaign.Panel.ShowDurationFast : Global.Consts.Campaign.Panel.ShowDurationNormal);
                        if ((currentIndex < this.shop.ShopNavigation.D)) {
                            this.ShiftFromRight();
                        }
                        else {
                            this.ShiftFromLeft();
                        }
                        if ((isNear == false)) {
                            this.RecordOffer();
                        }
                    }
                }
            }
            else if (((int)this.state == ConstantTable.C(45352))) {
                // A stat hit is selected only if the item is available. Otherwise a ShopNavigation
                // hit starts stepping. Any other touch may reset the stat when shop.F accepts it.
                int statNum = this.shop.GetStatNumAt(Point.D(touchPos));
                if (((statNum != ConstantTable.C(45356)) 
                            && this.shop.SelectedItemData.Available)) {
                    this.shop.SelectedStatNum = statNum;
                    this.shop.M();
                    this.shop.F();
                    this.state = ((SwipeState)(ConstantTable.C(45360)));
                }
                else if (this.shop.ShopNavigation.C(Point.D(touchPos))) {
                    this.state = ((SwipeState)(ConstantTable.C(45364)));
                }
                else {
                    if ((this.shop.F(Point.D(touchPos)) && this.shop.SelectedItemData.Available)) {
                        this.shop.SelectedStatNum = ConstantTable.C(45368);
                        this.shop.F();
                        this.shop.M();
                    }
                    this.state = ((SwipeState)(ConstantTable.C(45372)));
                }
            }
            else if (((int)this.state == ConstantTable.C(45376))) {
                // On swipe release, dragX is checked against a table threshold scaled by
                // Stage.FixX. It chooses a right shift, a left shift, or none; each shift records
                // the offer.
                FixedNumber threshold = FixedNumber.C(FixedNumber.D(ConstantTable.C(45380)), Stage.FixX);
                FixedNumber dragX = FixedNumber.D((touchPos.x - this.pressPosition.x));
                if (FixedNumber.G(dragX, FixedNumber.D(threshold))) {
                    this.ShiftFromRight();
                    this.RecordOffer();
                }
                else if (FixedNumber.H(dragX, threshold)) {
                    this.ShiftFromLeft();
                    this.RecordOffer();
                }
                else {
                    ((PanelBase)this.shop).F = ((PanelBase.PanelMode)(ConstantTable.C(45384)));
                    // The dragged position is kept in CustomPanelPos before VisiblePanelPos
                    // returns home.
                    this.shop.CustomPanelPos = this.shop.VisiblePanelPos;
                }
                this.shop.VisiblePanelPos = this.shop.GetHomePanelPos();
                ((PanelBase)this.shop).F.C = LayoutMetrics.MIN;
                this.state = ((SwipeState)(ConstantTable.C(45388)));
            }
            else if (((int)this.state == ConstantTable.C(45392))) {
                // Keeps stepping toward ShopNavigation.D after release. The index is re-read after
                // a shift, so the state can change in the same call.
                int currentIndex = this.IndexOf(this.shop.F);
                if ((currentIndex != this.shop.ShopNavigation.D)) {
                    if (((PanelBase)this.shop).F.D()) {
                        bool isNear = ((System.Math.Abs((currentIndex - this.shop.ShopNavigation.D)) < ConstantTable.C(45396) ? 1 : 0) 
                                    == ConstantTable.C(45400));
                        this.shop.G = (isNear ? Global.Consts.Campaign.Panel.ShowDurationFast : Global.Consts.Campaign.Panel.ShowDurationNormal);
                        if ((currentIndex < this.shop.ShopNavigation.D)) {
                            this.ShiftFromRight();
                        }
                        else {
                            this.ShiftFromLeft();
                        }
                    }
                    if ((this.IndexOf(this.shop.F) == this.shop.ShopNavigation.D)) {
                        this.state = ((SwipeState)(ConstantTable.C(45404)));
                        this.shop.G = Global.Consts.Campaign.Panel.ShowDurationNormal;
                    }
                }
                else {
                    ((PanelBase)this.shop).F = ((PanelBase.PanelMode)(ConstantTable.C(45408)));
                    this.shop.CustomPanelPos = ((PanelBase)this.shop).F;
                    this.shop.VisiblePanelPos = this.shop.GetHomePanelPos();
                    ((PanelBase)this.shop).F.C = LayoutMetrics.MIN;
                    this.state = ((SwipeState)(ConstantTable.C(45412)));
                    this.shop.G = Global.Consts.Campaign.Panel.ShowDurationNormal;
                }
            }
            else {
                this.state = ((SwipeState)(ConstantTable.C(45416)));
            }
        }
        
        /// <summary>
        /// RightShop takes the current item and stat before they are overwritten. The current shop
        /// then takes LeftShop's, and LeftShop moves to its neighbour by a table offset.
        /// CustomPanelPos comes from LeftShop's F. All three shops run M() afterwards.
        /// </summary>
        private void ShiftFromLeft() {
            this.RightShop.F = this.shop.F;
            this.RightShop.SelectedStatNum = this.shop.SelectedStatNum;
            this.shop.F = this.LeftShop.F;
            this.shop.SelectedStatNum = this.LeftShop.SelectedStatNum;
            this.LeftShop.F = this.GetNeighbor(this.LeftShop.F, ConstantTable.C(45420));
            this.LeftShop.SelectedStatNum = ConstantTable.C(45424);
            ((PanelBase)this.shop).F = ((PanelBase.PanelMode)(ConstantTable.C(45428)));
            this.shop.CustomPanelPos = ((PanelBase)this.LeftShop).F;
            ((PanelBase)this.shop).F.C = LayoutMetrics.MIN;
            this.shop.M();
            this.LeftShop.M();
            this.RightShop.M();
        }
        
        /// <summary>
        /// Mirrors ShiftFromLeft. Swapping the first two assignment pairs would lose the current
        /// item.
        /// </summary>
        private void ShiftFromRight() {
            this.LeftShop.F = this.shop.F;
            this.LeftShop.SelectedStatNum = this.shop.SelectedStatNum;
            this.shop.F = this.RightShop.F;
            this.shop.SelectedStatNum = this.RightShop.SelectedStatNum;
            this.RightShop.F = this.GetNeighbor(this.RightShop.F, ConstantTable.C(45432));
            this.RightShop.SelectedStatNum = ConstantTable.C(45436);
            ((PanelBase)this.shop).F = ((PanelBase.PanelMode)(ConstantTable.C(45440)));
            this.shop.CustomPanelPos = ((PanelBase)this.RightShop).F;
            ((PanelBase)this.shop).F.C = LayoutMetrics.MIN;
            this.shop.M();
            this.LeftShop.M();
            this.RightShop.M();
        }
        
        private enum SwipeState {
            
            Idle = 0,
            
            Pressed = 1,
            
            Dragging = 2,
            
            Scrolling = 3,
            
            Settling = 4,
        }
    }
}
