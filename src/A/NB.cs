/*
 * Stacks K items in insertion order, starting from the position held in C. It sums each item's H
 * and G product plus Spacing into TotalHeight. Setting C stores the position and runs D, which
 * starts half of TotalHeight away from it and places each item at its centre. Changes to items or
 * Spacing take effect only on the next D call.
 */
using System.Collections.Generic;
namespace A
{
    public sealed class NB
    {
        private System.Collections.Generic.LinkedList<K> items = new System.Collections.Generic.LinkedList<K> ();
        private ZP spacing = ZP.D (0);
        private BQ position;

        public NB ()
        {
        }

        public System.Collections.Generic.LinkedList<K> Items {
            get { return items; }
        }

        public void D (K item)
        {
            items.AddLast (item);
        }

        public void E (K item)
        {
            items.Remove (item);
        }

        public ZP Spacing {
            get { return spacing; }

            set { spacing = value; }
        }

        /// <summary>
        /// Is zero for an empty list. Spacing is counted once fewer than the item count, so three
        /// items add two spacings.
        /// </summary>
        public ZP TotalHeight {
            get {
                ZP height = ZP.D (0);
                if (items.Count > 0) {
                    foreach (K item in items) {
                        height = ZP.E (height, ZP.C (item.H, item.G));
                    }
                    height = ZP.E (height, ZP.C (ZP.D (items.Count - 1), Spacing));
                }
                return height;
            }
        }

        /// <summary>
        /// Is the smallest I-and-G value across items, keeping a value whenever ZP.H(value, min)
        /// holds. The seed 1.001 is returned for an empty list.
        /// </summary>
        public ZP F {
            get {
                ZP min = ZP.D (1.001f);
                foreach (K item in items) {
                    var value = ZP.C (item.I, item.G);
                    min = (ZP.H (value, min)) ? value : min;
                }
                return min;
            }
        }

        /// <summary>
        /// Is write-only and reaches only the items present now. Items added later keep their own
        /// E.
        /// </summary>
        public int SharedE {
            set {
                foreach (K item in items) {
                    item.E = value;
                }
            }
        }

        public ZP SharedC {
            set {
                foreach (K item in items) {
                    item.C = value;
                }
            }
        }

        public BQ C {
            get { return position; }

            set {
                position = value;
                D ();
            }
        }

        public void D ()
        {
            // Offsets from position by half of TotalHeight. Each item then advances half its size
            // to reach its centre, and half its size plus Spacing to reach the next item's start.
            BQ current = BQ.K (position, new BQ (ZP.D (TotalHeight, ZP.D (2)), ZP.D (0.0f)));
            foreach (K item in items) {
                ZP halfSize = ZP.C (ZP.C (item.H, item.G), ZP.D (0.5f));
                current = BQ.L (current, new BQ (halfSize, ZP.D (0)));
                item.D = current;
                current = BQ.L (current, new BQ (ZP.E (halfSize, Spacing), ZP.D (-1)));
            }
        }
    }
}

/// <summary>NB under the letters the leaderboard panel (SF) calls: depth (D), width (E), alpha (E) and position (C).</summary>
public static class NBLetters
{
}
