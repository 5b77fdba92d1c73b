/*
 * Stores a rectangle as centre, width and height; it can be built empty, from ready values, or
 * from edge coordinates.
 */
using UnityEngine;
namespace A
{
    public sealed partial class LB : JB
    {
        private BQ centerPos;
        private ZP width;
        private ZP height;

        public LB ()
        {
        }

        public LB (int left, int top, int right, int bottom)
        {
            // Edges convert by midpoint and absolute difference, so their order does not matter:
            // left 10, right 30, top 5, bottom 25 give centre (20, 15), width 20 and height 20.
            D (BQ.D (new UnityEngine.Vector2 ((right + left) * 0.5f, (top + bottom) * 0.5f)), ZP.D (UnityEngine.Mathf.Abs (right - left)), ZP.D (UnityEngine.Mathf.Abs (top - bottom)));
        }

        public LB (BQ centerPos, ZP width, ZP height)
        {
            D (centerPos, width, height);
        }

        public BQ CenterPos {
            get { return centerPos; }
            set { centerPos = value; }
        }

        public ZP Width {
            get { return width; }
            set { width = value; }
        }

        public ZP Height {
            get { return height; }
            set { height = value; }
        }

        public void D (BQ centerPos, ZP width, ZP height)
        {
            CenterPos = centerPos;
            Width = width;
            Height = height;
        }
    }
}
