/*
 * Draws a bar for a HudView as two rectangles taken from host.D.Rectangles: a fill part and a
 * shadow part placed after it. Show takes both rectangles and Hide hands them back. The visible
 * flag they write is checked by every other method, so while closed the setters only change stored
 * fields. UpdateLayout places the bar from a given origin and width. RefreshLayout reads those
 * from host.D and afterwards writes a new host.D. Both split the width using margin and anchor,
 * and choose each rectangle's C value from the size fields or from table values.
 */
namespace App.Battle2 {
    using UnityEngine;
    
    public class BarOverlay {
        protected HudView host;
        
        /// <summary>
        /// Only Show and Hide write this, and only Show assigns the rectangles, so the methods that
        /// touch them check IsOpen first.
        /// </summary>
        protected bool visible;
        
        /// <summary>
        /// Null until the first Show, and null again after Hide; the same holds for fillRect.
        /// </summary>
        protected UiRectangle shadowRect;
        
        protected UiRectangle fillRect;
        
        /// <summary>
        /// The five size fields start from table entries. The layout methods combine minSize with
        /// stepSize for the fill rectangle and baseSize with stepSize for the shadow rectangle.
        /// </summary>
        protected FixedNumber baseSize = FixedNumber.D(ConstantTable.csv(45144));
        
        protected FixedNumber minSize = FixedNumber.D(ConstantTable.csv(45148));
        
        protected FixedNumber stepSize = FixedNumber.D(ConstantTable.csv(45152));
        
        protected FixedNumber margin = FixedNumber.D(ConstantTable.csv(45156));
        
        protected FixedNumber anchor = FixedNumber.D(ConstantTable.csv(45160));
        
        protected FixedNumber barHeight = Global.Consts.UI.GUIBar.Height;
        
        /// <summary>
        /// Stored apart from fillRect so that a colour set while hidden is applied when Show
        /// creates the fill rectangle.
        /// </summary>
        private Color fillColor = Color.white;
        
        public BarOverlay(HudView host) {
            this.host = host;
        }
        
        /// <summary>
        /// The setter writes both baseSize and minSize, so the getter, which reads minSize, returns
        /// the value just set.
        /// </summary>
        public FixedNumber Size {
            get {
                return this.minSize;
            }
            set {
                this.baseSize = value;
                this.minSize = value;
            }
        }
        
        public FixedNumber StepSize {
            get {
                return this.stepSize;
            }
            set {
                this.stepSize = value;
            }
        }
        
        public FixedNumber BaseSize {
            get {
                return this.baseSize;
            }
            set {
                this.baseSize = value;
            }
        }
        
        public FixedNumber MinSize {
            get {
                return this.minSize;
            }
            set {
                this.minSize = value;
            }
        }
        
        public FixedNumber Margin {
            get {
                return this.margin;
            }
            set {
                this.margin = value;
            }
        }
        
        public FixedNumber Anchor {
            get {
                return this.anchor;
            }
            set {
                this.anchor = value;
            }
        }
        
        public FixedNumber BarHeight {
            get {
                return this.barHeight;
            }
            set {
                this.barHeight = value;
            }
        }
        
        public bool IsOpen() {
            return this.visible;
        }
        
        /// <summary>
        /// The colour is pushed to the live rectangle only while open, because fillRect can be null
        /// otherwise.
        /// </summary>
        public Color FillColor {
            get {
                return this.fillColor;
            }
            set {
                this.fillColor = value;
                if (this.IsOpen()) {
                    this.fillRect.F = this.fillColor;
                }
            }
        }
        
        /// <summary>
        /// The early return keeps a second call from taking another pair of rectangles and dropping
        /// references to the first pair.
        /// </summary>
        public void Show() {
            if (this.IsOpen()) {
                return;
            }
            FixedNumber height = FixedNumber.D(FixedMath.E(FixedNumber.C(Global.Consts.UI.GUIBar.Height, Stage.FixNoStretch)));
            this.shadowRect = this.host.D.Rectangles.C();
            this.shadowRect.E = ConstantTable.C(45036);
            this.shadowRect.F = Color.black;
            this.shadowRect.I = height;
            this.shadowRect.C = FixedNumber.D(ConstantTable.csv(45040));
            this.fillRect = this.host.D.Rectangles.C();
            this.fillRect.E = ConstantTable.C(45044);
            this.fillRect.F = this.fillColor;
            this.fillRect.I = height;
            this.fillRect.C = FixedNumber.D(ConstantTable.csv(45048));
            // visible is written only after both rectangles exist; its value comes from whether a
            // table entry is nonzero.
            this.visible = ConstantTable.C(45052) != 0;
        }
        
        /// <summary>
        /// The rectangles are handed back through host.D.Rectangles.C before the references are
        /// cleared, fill first and then shadow.
        /// </summary>
        public void Hide() {
            if ((this.IsOpen() == false)) {
                return;
            }
            this.host.D.Rectangles.C(this.fillRect);
            this.host.D.Rectangles.C(this.shadowRect);
            this.fillRect = null;
            this.shadowRect = null;
            this.visible = ConstantTable.C(45056) != 0;
        }
        
        /// <summary>
        /// Floors barHeight combined with Stage.FixNoStretch to a whole value. Both layout methods
        /// use it for the vertical extent, and RefreshLayout uses it again for the host.D update.
        /// </summary>
        public FixedNumber ComputeBarHeightPx() {
            return FixedNumber.D(FixedMath.FloorToInt(FixedNumber.C(this.barHeight, Stage.FixNoStretch)));
        }
        
        /// <summary>
        /// When host.D() is false, neither rectangle is repositioned and only their C values are
        /// set from the table. Otherwise filled is floored from width and margin, and it is
        /// replaced through FixedMath.C with anchor when margin passes the H test.
        /// </summary>
        public virtual void UpdateLayout(FixedNumber elapsed, FixedVector origin, FixedNumber width) {
            if ((this.IsOpen() == false)) {
                return;
            }
            if (this.host.D()) {
                FixedNumber filled = FixedNumber.D(FixedMath.FloorToInt(FixedNumber.E(FixedNumber.C(width, this.margin), FixedNumber.D(ConstantTable.csv(45060)))));
                if (FixedNumber.H(this.margin, FixedNumber.D(ConstantTable.csv(45064)))) {
                    filled = FixedMath.C(this.anchor, filled);
                }
                FixedNumber remaining = FixedNumber.F(width, filled);
                FixedNumber height = this.ComputeBarHeightPx();
                // left and top are floored to whole values; right and bottom are derived from them
                // without further flooring.
                FixedNumber left = FixedNumber.D(FixedMath.FloorToInt(FixedNumber.F(origin.x, FixedNumber.D(width, FixedNumber.D(ConstantTable.C(45068))))));
                FixedNumber top = FixedNumber.D(FixedMath.FloorToInt(FixedNumber.F(origin.y, height)));
                FixedNumber right = FixedNumber.E(left, width);
                FixedNumber bottom = FixedNumber.E(top, height);
                // A rectangle is only moved when its own width passes the H test. Otherwise only
                // its C value changes, and it keeps its previous bounds.
                if (FixedNumber.H(filled, FixedNumber.D(ConstantTable.csv(45072)))) {
                    this.fillRect.S(left, top, FixedNumber.E(left, filled), bottom);
                    this.fillRect.C = FixedNumber.C(this.minSize, this.stepSize);
                }
                else {
                    this.fillRect.C = FixedNumber.D(ConstantTable.csv(45076));
                }
                if (FixedNumber.H(remaining, FixedNumber.D(ConstantTable.csv(45080)))) {
                    // The shadow starts from left, filled and a table offset, so it follows the
                    // fill, and it ends at right.
                    this.shadowRect.S(FixedNumber.E(FixedNumber.E(left, filled), FixedNumber.D(ConstantTable.C(45084))), top, right, bottom);
                    this.shadowRect.C = FixedNumber.C(this.baseSize, this.stepSize);
                }
                else {
                    this.shadowRect.C = FixedNumber.D(ConstantTable.csv(45088));
                }
            }
            else {
                this.fillRect.C = FixedNumber.D(ConstantTable.csv(45092));
                this.shadowRect.C = FixedNumber.D(ConstantTable.csv(45096));
            }
        }
        
        /// <summary>
        /// Same split as UpdateLayout, but width and origin come from host.D, and filled is rounded
        /// with FixedMath.E instead of FloorToInt.
        /// </summary>
        public virtual void RefreshLayout(FixedNumber elapsed) {
            if ((this.IsOpen() == false)) {
                return;
            }
            if (this.host.D()) {
                FixedNumber filled = FixedNumber.D(FixedMath.E(FixedNumber.C(this.host.D, this.margin)));
                if (FixedNumber.H(this.margin, FixedNumber.D(ConstantTable.csv(45100)))) {
                    filled = FixedMath.C(this.anchor, filled);
                }
                FixedNumber remaining = FixedNumber.F(this.host.D, filled);
                FixedNumber height = this.ComputeBarHeightPx();
                FixedNumber left;
                FixedNumber top;
                FixedNumber right;
                FixedNumber bottom;
                FixedVector position = this.host.D;
                left = FixedNumber.D(FixedMath.FloorToInt(FixedNumber.F(position.x, FixedNumber.D(this.host.D, FixedNumber.D(ConstantTable.C(45104))))));
                top = FixedNumber.D(FixedMath.FloorToInt(FixedNumber.F(this.host.D.y, height)));
                right = FixedNumber.E(left, this.host.D);
                bottom = FixedNumber.E(top, height);
                if (FixedNumber.H(filled, FixedNumber.D(ConstantTable.csv(45108)))) {
                    this.fillRect.S(left, top, FixedNumber.E(left, filled), bottom);
                    this.fillRect.C = FixedNumber.C(this.minSize, this.stepSize);
                }
                else {
                    this.fillRect.C = FixedNumber.D(ConstantTable.csv(45112));
                }
                if (FixedNumber.H(remaining, FixedNumber.D(ConstantTable.csv(45116)))) {
                    this.shadowRect.S(FixedNumber.E(FixedNumber.E(left, filled), FixedNumber.D(ConstantTable.C(45120))), top, right, bottom);
                    this.shadowRect.C = FixedNumber.C(this.baseSize, this.stepSize);
                }
                else {
                    this.shadowRect.C = FixedNumber.D(ConstantTable.csv(45124));
                }
                // Runs only in the host.D() branch, after the rectangles are placed from the old
                // host.D. The new value combines the old one with a vector whose middle component
                // joins the bar height with host.E().
                this.host.D = FixedVector.T(this.host.D, new FixedVector(FixedNumber.D(ConstantTable.csv(45128)), FixedNumber.E(this.ComputeBarHeightPx(), this.host.E()), FixedNumber.D(ConstantTable.csv(45132))));
            }
            else {
                this.fillRect.C = FixedNumber.D(ConstantTable.csv(45136));
                this.shadowRect.C = FixedNumber.D(ConstantTable.csv(45140));
            }
        }
    }
}
