namespace A
{
    public sealed partial class KB
    {
        /// <summary>Inside the circle, its edge included.</summary>
        public override bool C (int x, int y)
        {
            ZP dx = (ZP)x - centerX;
            ZP dy = (ZP)y - centerY;
            return dx * dx + dy * dy <= radius * radius;
        }
    }
}
