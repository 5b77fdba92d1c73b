/*
 * Gives DampishPanel extra names: getters for its world, battle and model, a read-write screen
 * position, and one-line forwards to SupplyPos, HasScreenPos and DistFromPanelEdge.
 */
namespace ChaosCB
{
    /// <summary>
    /// DampishPanel under the names of the other code versions (ModelGUI, HudView, A.DF).
    /// </summary>
    public partial class DampishPanel
    {
        /// <summary>
        /// This is virtual, so an override in a subclass replaces this forward to SupplyPos.
        /// </summary>
        public virtual void C(ZP t)
        {
            SupplyPos(t);
        }

        public Battle get_D()
        {
            return battle;
        }

        public DC World
        {
            get { return world; }
        }

        public Battle Battle
        {
            get { return battle; }
        }

        public W Model
        {
            get { return model; }
        }

        /// <summary>
        /// This is true exactly when HasScreenPos is.
        /// </summary>
        public bool IsVisible()
        {
            return HasScreenPos();
        }

        /// <summary>
        /// This returns extraSmallerDist unchanged.
        /// </summary>
        public ZP TotalBarWidth
        {
            get { return extraSmallerDist; }
        }

        public CQ ScreenPos
        {
            get { return absolutePos; }
            set { absolutePos = value; }
        }

        public ZP GetScaledPixelsBetweenElements()
        {
            return DistFromPanelEdge();
        }
    }
}
