/*
 * Keeps a two-axis scroll position with momentum, clamped to bounds that subclasses supply: C and
 * D for x, E and F for y. G(ZP, BQ) applies a direct offset and blends it into the velocity. G(ZP,
 * RH) accumulates time and moves the position in fixed-size steps, updating velocity each step.
 * Reset clears the time, velocity and position.
 */
using UnityEngine;



namespace A {
    public abstract class SH {
        /// <summary>
        /// Time not yet used by fixed steps; the remainder carries into the next call.
        /// </summary>
        private ZP elapsed;
        private BQ velocity;
        private BQ scrollPos;

        public BQ ScrollPos {
            get {
                return this.scrollPos;
            }



            set {
                this.scrollPos = value;
            }
        }
        /// <summary>
        /// Every position change goes through ClampPos, so ScrollPos stays inside the C..D by E..F
        /// box.
        /// </summary>
        protected void G(BQ a, BQ b) {
            this.ScrollPos = this.ClampPos(a, b);
        }



        #region Properties

        protected abstract ZP C { get; }



        protected abstract ZP D { get; }



        protected abstract ZP E {
            get;
        }



        protected abstract ZP F {
            get;
        }

        #endregion

        private BQ ClampPos(BQ a, BQ b) {
            var sum = BQ.L(a, b);
            // Each axis is clamped on its own, so hitting one bound doesn't stop movement on the
            // other.
            var x = EQ.Clamp(sum.x, this.C, this.D);
            var y = EQ.Clamp(sum.y, this.E, this.F);
            return new BQ(x, y);
        }



        #region Methods

        public void G(ZP a, SH.RH b) {
            // Mode RH.C leaves position, velocity and elapsed time untouched.
            if (b == RH.C) {
                return;
            }
            var step = Global.Consts.Battle.Physics.FixedUpdateStep.Default;
            this.elapsed = (this.elapsed + a);
            // Each pass uses up one step, so a large a runs several passes and time below one step
            // waits in elapsed.
            while (this.elapsed.F(step)) {
                G(ScrollPos, BQ.J(velocity, step));
                // Mode b picks one of two constants that weight the velocity-dependent term below.
                var direction = ZP.D(((int)b != XQ.C(25940)) ? XQ.csv(25948) : XQ.csv(25944));
                velocity = BQ.J(velocity, XQ.csv(25952).D() * (XQ.csv(25956).D() + velocity.G() * direction));
                this.elapsed = (this.elapsed - step);
            }
        }

        public void G(ZP a, BQ b) {
            this.G(this.ScrollPos, b);
            // Velocity is blended only when a passes this check: a weighted mix of the old
            // velocity and b combined with a through K.
            if (a.H(XQ.csv(25960).D())) {
                velocity = BQ.L(BQ.J(velocity, XQ.csv(25964).D()), BQ.J(BQ.K(b, a), XQ.csv(25968).D()));
            }
        }

        /// <summary>
        /// Returns the position with x scaled by Stage.FixX and y by Stage.FixY.
        /// </summary>
        public BQ H() {
            var a = this.ScrollPos;
            return new BQ(a.x.C(Stage.FixX), this.ScrollPos.y.C(Stage.FixY));
        }



        public void Reset() {
            this.elapsed = XQ.C(25972).D();
            velocity = BQ.zero;
            this.ScrollPos = BQ.zero;
        }

        #endregion

        // Nested Types

        public enum RH {
            C, D, E
        }
    }
}
