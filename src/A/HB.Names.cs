namespace A
{
    public sealed partial class HB
    {
        /// <summary>The battle stage draws the projectile tails through this name.</summary>
        public void Render(HK projectiles, CQ origin, ZP brightness)
        {
            C(projectiles, origin, brightness);
        }
    }
}
