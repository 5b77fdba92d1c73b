/*
 * Wraps a RectanglePool of UI rectangles: every creation alias funnels into Acquire, and Destroy
 * funnels into Release.
 */
namespace App.Battle2
{
    public sealed class RectangleLayer
    {
        readonly RectanglePool rectanglesPool;

        public RectangleLayer(World2 gameAccess, int initialPoolCapacity)
        {
            rectanglesPool = new RectanglePool(gameAccess, initialPoolCapacity);
        }

        public UiRectangle Acquire()
        {
            return rectanglesPool.GetFree();
        }

        public void Release(UiRectangle rectangle)
        {
            // ScreenArea is cleared before the rectangle goes back to the pool, so the next
            // Acquire does not receive the previous user's area.
            rectangle.ScreenArea = null;
            rectanglesPool.Release(rectangle);
        }

        public void Clear()
        {
            // Hands the pool back to its capacity through RestoreFreeUpToCapacity.
            rectanglesPool.RestoreFreeUpToCapacity();
        }

        public UiRectangle C()
        {
            return Acquire();
        }

        public UiRectangle Create()
        {
            return Acquire();
        }

        public UiRectangle Add()
        {
            return Acquire();
        }

        public UiRectangle GetRectangle()
        {
            return Acquire();
        }

        public T C<T>() where T : UiRectangle
        {
            // The cast throws InvalidCastException when the pooled rectangle is not a T.
            return (T)Acquire();
        }

        public void Destroy(UiRectangle element)
        {
            Release(element);
        }
    }
}
