/*
 * Wraps a SpritePool: the creation aliases all lead to Acquire, and Free and Destroy both lead to
 * Release, which detaches the sprite's screen area before pooling it.
 */
namespace App.Battle2
{
    public sealed class SpriteLayer
    {
        readonly SpritePool spritesPool;

        public SpriteLayer(World2 gameAccess, int initialPoolCapacity)
        {
            spritesPool = new SpritePool(gameAccess, initialPoolCapacity);
        }

        public Element Acquire()
        {
            return spritesPool.GetFree();
        }

        public void Release(Element sprite)
        {
            // Clearing ScreenArea first means a sprite handed out again starts without the
            // previous user's area.
            sprite.ScreenArea = null;
            spritesPool.Release(sprite);
        }

        public void Clear()
        {
            spritesPool.RestoreFreeUpToCapacity();
        }

        public Element C()
        {
            return Acquire();
        }

        public Element Create()
        {
            return Acquire();
        }

        public Element Add()
        {
            return Acquire();
        }

        public Element GetSprite()
        {
            return Acquire();
        }

        public T C<T>() where T : Element
        {
            // The cast throws InvalidCastException when the pooled element is not a T.
            return (T)Acquire();
        }

        /// <summary>The HUD's name for Destroy.</summary>
        public void Free(Element element)
        {
            this.Destroy(element);
        }

        public void Destroy(Element element)
        {
            Release(element);
        }
    }
}
