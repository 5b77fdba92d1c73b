/*
 * Sphere hit test: takes a point above this bounds' center at the owner's height times a looked-up
 * factor, applies Position3.Cross to the offsets of pos and posOther from that point, divides the
 * result's G() by radiusOther, and compares it with the radius plus a sphere margin.
 */
namespace App.Battle2
{
    public sealed class SphereBounds : AreaBounds
    {
        public SphereBounds(Unit owner) : base(owner, (EBoundsType) ConstLookup.C(49680))
        {
        }

        public Measure Height
        {
            get
            {
                return this.owner.Height;
            }
        }

        public override bool IsInside(Position3 pos, Position3 posOther, Measure radiusOther)
        {
            Measure heightFactor = Measure.D(ConstLookup.csv(49676));
            PanelPosition center = this.Center;
            Position3 top = new Position3(center.x, this.Center.y, this.Height * heightFactor);
            Measure distance = Position3.Cross(top - pos, top - posOther).G() / radiusOther;
            Measure limit = this.Radius + Global.Consts.UI.Map.SphereSensitiveAreaAdd;
            return (distance <= limit);
        }
    }
}
