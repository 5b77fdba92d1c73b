/*
 * Adds a Facebook and a Twitter check box to an RF panel, each built from a pair of login
 * textures. Both sit on one row a scaled distance below the visible panel position and are offset
 * sideways by their own constant. CreateCheckBox decides from the last game, the side and a
 * per-map lock flag whether to cap a box's width.
 */
using UnityEngine;

namespace A
{
    public sealed class PF : RF
    {
        private readonly WG label_;
        private BH facebookCheckBox_;
        private BH twitterCheckBox_;
        /// <summary>
        /// These constants are scaled with Stage.FixNoStretch and added to the row's X, one for
        /// each box.
        /// </summary>
        private static readonly ZP firstOffset = ZP.D(XQ.csv(14516));
        private static readonly ZP secondOffset = ZP.D(XQ.csv(14520));
        /// <summary>
        /// The share boxes sit side by side below the rewards, Facebook first; each shows the
        /// network's login picture while unticked and its connected picture while ticked.
        /// </summary>
        public PF(EndGame game, MissionsPanelElements missionsPanelElements, CommonElements commonElements, FastTexture texBlur, int layer)
            : base(game, missionsPanelElements, commonElements, texBlur, layer)
        {
            SharedState state = game.Game.SharedState;
            LoginPanelElements login = game.LoginPanelElements;
            // The array is freshly allocated, so every flag is false. It is passed as both lock
            // arrays, and a MapNumber outside BattleMap.Count would throw when indexed.
            bool[] noLock = new bool[Global.Consts.Campaign.BattleMap.Count];
            ZP maxWidth = ZP.C(ZP.D(120), Stage.FixNoStretch);
            // VisiblePanelPos is read here as the base constructor left it.
            BQ row = new BQ(VisiblePanelPos.x, ZP.E(VisiblePanelPos.y, ZP.C(ZP.D(150), Stage.FixNoStretch)));
            FacebookCheckBox = CreateCheckBox(new FastTexture[] { login.m_texLoginFacebook, login.m_texConnectedFacebook }, state, default(BH.AH), new BQ(ZP.E(row.x, ZP.C(firstOffset, Stage.FixNoStretch)), row.y), layer + 12, noLock, noLock, maxWidth);
            TwitterCheckBox = CreateCheckBox(new FastTexture[] { login.m_texLoginTwitter, login.m_texConnectedTwitter }, state, default(BH.AH), new BQ(ZP.E(row.x, ZP.C(secondOffset, Stage.FixNoStretch)), row.y), layer + 12, noLock, noLock, maxWidth);
        }

        public BH FacebookCheckBox
        {
            get
            {
                return facebookCheckBox_;
            }
            private set
            {
                facebookCheckBox_ = value;
            }
        }
        public BH TwitterCheckBox
        {
            get
            {
                return twitterCheckBox_;
            }
            private set
            {
                twitterCheckBox_ = value;
            }
        }
        /// <summary>
        /// The side picks which lock array to read, indexed by MapNumber. If LastGame differs from
        /// the constant, a nonzero constant decides fitWidth; otherwise the lock flag, as 0 or 1,
        /// must equal a constant. With the all-false array the flag reads 0, so fitWidth is whether
        /// that constant is 0.
        /// </summary>
        private BH CreateCheckBox(FastTexture[] textures, SharedState state, BH.AH scale, BQ postition, int depth, bool[] robotMapsLockProorder, bool[] humanMapsLockProorder, ZP maxWidth)
        {
            BH checkBox = new BH(state, get_F(), this, textures, scale, postition, depth);
            bool[] locked = (int)state.Side != XQ.C(14452) ? humanMapsLockProorder : robotMapsLockProorder;
            bool isMapLockMatching = (locked[state.MapNumber] ? 1 : 0) == XQ.C(14456);
            bool fitWidth = (int)state.LastGame != XQ.C(14460) ? XQ.C(14464) != 0 : isMapLockMatching;
            if (fitWidth)
            {
                checkBox.C(maxWidth);
            }
            return checkBox;
        }
    }
}
