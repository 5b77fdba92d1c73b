/*
 * Holds a battle, world and model and, on each SupplyPos call, projects a point above the model
 * through the world's active camera to get a whole-pixel screen position. IsPos records whether
 * the projection gave a value, and HasScreenPos reports it. A failed projection leaves
 * m_absolutePos at its previous value.
 */
namespace ChaosCB
{
    public partial class DampishPanel
    {
        protected bool IsPos;

        protected Battle m_battle;
        protected DC m_world;
        protected W m_model;

        // world position
        protected CQ m_absolutePos;

        protected ZP m_extraSmallerDist;

        public DampishPanel(Battle battle, DC world, W model, ZP pD)
        {
            m_battle = battle;
            m_world = world;
            m_model = model;
            // The distance is floored before storing, so 7.8 becomes 7.
            m_extraSmallerDist = ZP.D(EQ.FloorToInt(pD));
        }

        #region accessors
        public Battle battle
        {
            get
            {
                return m_battle;
            }
        }

        public DC world
        {
            get
            {
                return m_world;
            }
        }

        public W model
        {
            get
            {
                return m_model;
            }
        }

        public CQ absolutePos
        {
            get
            {
                return m_absolutePos;
            }
            set
            {
                m_absolutePos = value;
            }
        }

        public ZP extraSmallerDist
        {
            get
            {
                return m_extraSmallerDist;
            }
        }

        // Could the model position be projected onto the screen?
        public bool HasScreenPos()
        {
            return IsPos;
        }

        public ZP DistFromPanelEdge()
        {
            // This is rounded to a whole number of pixels, like the positions below.
            return ZP.D(EQ.RoundToInt(ZP.C(Global.Consts.UI.ModelGUI.PixelsBetweenElements, Stage.FixNoStretch)));
        }
        #endregion

        public virtual void SupplyPos(ZP timeElapsed)
        {
            // model height values
            var measurement1 = ZP.E(ZP.C(model.Height, model.ScaleZ), Global.Consts.UI.ModelGUI.MetersAboveModel);

            // The height of the point is built from the model's Height, ScaleZ and
            // MetersAboveModel.
            var pos = CQ.U(model.Position, new CQ(ZP.D(XQ.C(13416)), ZP.D(XQ.C(13420)), measurement1));
            var worldPos = world.ActiveCamera.N(pos);

            // When the projection has no value, m_absolutePos is left unchanged, so callers should
            // check HasScreenPos before using absolutePos.
            IsPos = worldPos.HasValue;

            if (IsPos)
            {
                // Get world position from the position in the model
                m_absolutePos = CQ.C(CQ.D(worldPos.Value));

                // Pixel correction
                m_absolutePos.x = ZP.D(EQ.RoundToInt(m_absolutePos.x));
                m_absolutePos.y = ZP.D(EQ.RoundToInt(m_absolutePos.y));
            }
        }
    }
}
