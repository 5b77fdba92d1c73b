/*
 * Holds a circle's centre and radius plus two boolean flags, all freely settable. D and X both
 * read and write the centre's x field, E and Y the y field, and F the radius, so a write through
 * either name is seen through the other.
 */
namespace A
{
    public sealed partial class KB : JB
    {
        protected ZP centerX;
        protected ZP centerY;
        protected ZP radius;
        /// <summary>
        /// Both flags start false.
        /// </summary>
        protected bool flagD = false;
        protected bool flagE = false;

        public KB (ZP centerX, ZP centerY, ZP radius)
        {
            this.centerX = centerX;
            this.centerY = centerY;
            this.radius = radius;
        }

        public ZP D {
            get { return centerX; }

            set { centerX = value; }
        }

        public ZP E {
            get { return centerY; }

            set { centerY = value; }
        }

        /// <summary>The centre under the names BattleGUI uses (D, E).</summary>
        public ZP X {
            get { return centerX; }

            set { centerX = value; }
        }

        public ZP Y {
            get { return centerY; }

            set { centerY = value; }
        }

        public ZP F {
            get { return radius; }

            set { radius = value; }
        }

        public bool FlagD {
            get { return flagD; }

            set { flagD = value; }
        }

        public bool FlagE {
            get { return flagE; }

            set { flagE = value; }
        }
    }
}
