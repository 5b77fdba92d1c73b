/*
 * Abstract base for area shapes attached to a Unit. Each subclass passes its owner and a
 * bounds-type code, inherits Center and Radius read from that owner on every access, and supplies
 * its own IsInside test.
 */
namespace App.Battle2
{
    public abstract partial class AreaBounds
    {
        protected Unit owner;
        private EBoundsType boundType;

        /// <summary>
        /// BoundType is assigned only here, because its setter is private.
        /// </summary>
        protected AreaBounds(Unit owner, EBoundsType type)
        {
            this.owner = owner;
            this.BoundType = type;
        }

        public EBoundsType BoundType
        {
            get
            {
                return this.boundType;
            }
            private set
            {
                this.boundType = value;
            }
        }

        public PanelPosition Center
        {
            get
            {
                return PanelPosition.D(((WorldObject) this.owner).N);
            }
        }

        public Measure Radius
        {
            get
            {
                return this.owner.Radius;
            }
        }

        public abstract bool IsInside(Position3 pos, Position3 posOther, Measure radiusOther);
    }
}
