/*
 * Wraps a TextPool for text labels: the creation aliases all lead to Acquire, and every removal
 * name (C with an argument, Free, Destroy) ends in Release.
 */
namespace App.Battle2
{
    public sealed class TextLayer
    {
        readonly TextPool textsPool;

        public TextLayer(World2 gameAccess, int initialPoolCapacity)
        {
            textsPool = new TextPool(gameAccess, initialPoolCapacity);
        }

        public TextLabel Acquire()
        {
            return textsPool.GetFree();
        }

        public void Release(TextLabel text)
        {
            // ScreenArea is detached before the label goes back to the pool, so a label handed out
            // again starts without the old area.
            text.ScreenArea = null;
            textsPool.Release(text);
        }

        public void Clear()
        {
            // Hands the pool back to its capacity through RestoreFreeUpToCapacity.
            textsPool.RestoreFreeUpToCapacity();
        }

        public TextLabel C()
        {
            return Acquire();
        }

        public TextLabel Create()
        {
            return Acquire();
        }

        public TextLabel Add()
        {
            return Acquire();
        }

        public T C<T>() where T : class
        {
            // The detour through object lets any reference type be named; the cast succeeds only
            // when the label's runtime type is assignable to T, and throws InvalidCastException
            // otherwise.
            return (T)(object)Acquire();
        }

        /// <summary>C(text): Destroy under its letter.</summary>
        public void C(TextLabel element)
        {
            this.Destroy(element);
        }

        /// <summary>The HUD's name for Destroy.</summary>
        public void Free(TextLabel element)
        {
            this.Destroy(element);
        }

        public void Destroy(TextLabel element)
        {
            Release(element);
        }
    }
}
