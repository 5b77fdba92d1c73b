/*
 * Circle hit test: compares a value derived from this bounds' center and the other position's x
 * and y against the radius plus a configured circle margin; pos, the other z and radiusOther are
 * not used.
 */
namespace App.Battle2
{
    public sealed class CircleBounds : AreaBounds
    {
        public CircleBounds(Unit owner) : base(owner, (EBoundsType) ConstLookup.C(49672))
        {
        }

        public override bool IsInside(Position3 pos, Position3 posOther, Measure radiusOther)
        {
            Measure distance = PanelPosition.K(this.Center, new PanelPosition(posOther.x, posOther.y)).G();
            Measure limit = this.Radius + Global.Consts.UI.Map.CircleSensitiveAreaAdd;
            return (distance <= limit);
        }
    }
}
