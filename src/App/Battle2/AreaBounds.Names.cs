namespace App.Battle2
{
    public abstract partial class AreaBounds
    {
        /// <summary>The hit test, as the input controller's picking names it.</summary>
        public bool C(Position3 pos, Position3 posOther, Measure radiusOther)
        {
            return this.IsInside(pos, posOther, radiusOther);
        }
    }
}
