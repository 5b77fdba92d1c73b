namespace App.Battle2
{
    public sealed partial class Projectile
    {
        /// <summary>
        /// True only once, on the first step at which the flight reaches its target; the
        /// projectile then counts as exploded.
        /// </summary>
        public bool C()
        {
            bool impact = !this.Exploded && this.Balistics.Timer.IsAtMax();
            this.Exploded |= impact;
            return impact;
        }
    }
}
