/*
 * Point-in-rectangle test for LB, measured from the rectangle's centre.
 */
namespace A
{
    public sealed partial class LB
    {
        /// <summary>Inside the rectangle, edges included.</summary>
        public override bool C (int x, int y)
        {
            ZP halfWidth = width / (ZP)2;
            ZP halfHeight = height / (ZP)2;
            // A box 10 wide centred at x=0 accepts x from -5 to 5 inclusive.
            return (ZP)x >= centerPos.x - halfWidth && (ZP)x <= centerPos.x + halfWidth
                && (ZP)y >= centerPos.y - halfHeight && (ZP)y <= centerPos.y + halfHeight;
        }
    }
}
