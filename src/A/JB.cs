/*
 * Abstract base for areas answering an integer point query C(x, y).
 */
namespace A
{
    public abstract class JB
    {

        protected JB ()
        {
        }

        public abstract bool C (int x, int y);
    }
}
