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

        /// <summary>
        /// ScreenArea is cleared before pooling, so a reacquired text starts without an area.
        /// </summary>
        public void Release(TextLabel text)
        {
            text.ScreenArea = null;
            textsPool.Release(text);
        }

        public void Clear()
        {
            textsPool.RestoreFreeUpToCapacity();
        }
    }
}
