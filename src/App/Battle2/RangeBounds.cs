/*
 * Supplies the four values that base class SH reads: two fixed looked-up constants, plus a minimum
 * and a maximum set by the caller.
 */
namespace App.Battle2
{
    public sealed class RangeBounds : SH
    {
        /// <summary>
        /// Until SetRange or G runs, E and F return default Measure values.
        /// </summary>
        private Measure min;
        private Measure max;

        public RangeBounds()
        {
        }

        protected override Measure C
        {
            get
            {
                return Measure.D(ConstLookup.C(49620));
            }
        }
        protected override Measure D
        {
            get
            {
                return Measure.D(ConstLookup.C(49624));
            }
        }

        protected override Measure E
        {
            get
            {
                return this.min;
            }
        }
        protected override Measure F
        {
            get
            {
                return this.max;
            }
        }

        /// <summary>
        /// Stores the values as given; nothing checks that minValue does not exceed maxValue.
        /// </summary>
        public void SetRange(Measure minValue, Measure maxValue)
        {
            this.min = minValue;
            this.max = maxValue;
        }

        /// <summary>EL.G(max, min): SetRange with the bounds in the other order.</summary>
        public void G(Measure maxValue, Measure minValue)
        {
            this.SetRange(minValue, maxValue);
        }
    }
}
