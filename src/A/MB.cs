/*
 * A K whose N is set to 1100 on construction.
 */
namespace A
{
    public class MB : K
    {
        public MB ()
        {
            N = 1100;
        }
    }
}
