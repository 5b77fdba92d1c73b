using System;
using System.Collections.Generic;
using UnityEngine;
namespace A
{
    /// <summary>
    /// Generic object pool. The last item returned is the next one handed out, so the free list
    /// works as a stack. createdCount counts only items built on demand in F(), not those from
    /// AllocateMax().
    /// </summary>
    public abstract class EB<T> where T : class
    {
        protected System.Collections.Generic.LinkedList<T> pool;
        protected int createdCount, capacity;
        protected ZP screenWidth;
        protected ZP screenHeight;
        public abstract T C ();

        public abstract void D (T item);

        public abstract void E (T item);

        public EB (int capacity)
        {
            pool = new System.Collections.Generic.LinkedList<T> ();
            this.capacity = capacity;
            screenWidth = ZP.D (Stage.ScreenWidth);
            screenHeight = ZP.D (Stage.ScreenHeight);
        }

        protected void F (T item)
        {
            pool.AddLast (item);
        }

        /// <summary>
        /// Reuses a pooled item when there is one, otherwise builds a new one. D runs in both
        /// cases, so it must suit fresh and reused items alike.
        /// </summary>
        public T F ()
        {
            T item = null;
            if (pool.Count > 0) {
                item = pool.Last.Value;
                pool.RemoveLast ();
            } else {
                item = C ();
                createdCount += 1;
            }
            D (item);
            return item;
        }

        /// <summary>
        /// Nothing stops the same item from being returned twice, which would put it in the pool
        /// twice.
        /// </summary>
        public void G (T item)
        {
            E (item);
            pool.AddLast (item);
        }

        /// <summary>
        /// Fills the pool up to capacity ahead of time. Items added here skip E and D, and the call
        /// does nothing if the pool already holds capacity or more.
        /// </summary>
        public void AllocateMax ()
        {
            while (pool.Count < capacity) {
                this.F (C ());
            }
        }
    }
}
