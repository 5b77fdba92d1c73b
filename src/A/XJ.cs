using System.Collections.Generic;

namespace A
{
    /// <summary>
    /// The mission rows of a missions panel (also named MissionBars): for each mission of the
    /// current map a star, full once the mission is completed, and the mission's text. The rows are
    /// laid out around the panel centre given to the per-frame update.
    /// </summary>
    public sealed class XJ
    {
        /// <summary>
        /// Which panel the rows are laid out for.
        /// </summary>
        public enum WJ
        {
        }

        private static readonly ZP RowHeight = 60.0f;
        private static readonly ZP TextOffsetX = 50.0f;
        private static readonly ZP BumpDuration = 0.5f;

        private readonly Game game;
        private readonly FastTexture[] pics;
        private readonly WJ spacing;
        private readonly TB[] stars;
        private readonly WB[] texts;
        private readonly QM[] bumps;

        public XJ(Game game, FastTexture[] pics, VO font, WJ spacing, int depth)
        {
            this.game = game;
            this.pics = pics;
            this.spacing = spacing;
            int count = Global.Consts.Battle.Missions.MissionsPerBattle;
            stars = new TB[count];
            texts = new WB[count];
            bumps = new QM[count];
            for (int i = 0; i < count; i++)
            {
                stars[i] = game.World.Sprites.Create();
                stars[i].Depth = depth;
                texts[i] = game.World.Texts.Create();
                texts[i].Font = font;
                texts[i].Depth = depth;
                bumps[i] = new QM(QM.MAX);
            }
            ReloadMissions();
        }

        public WJ Spacing
        {
            get { return spacing; }
        }

        public TB[] get_C()
        {
            return stars;
        }

        private List<VJ> Missions
        {
            get
            {
                SharedState state = game.SharedState;
                List<PJ> lists = state.Side == ESide.Chaos ? state.ChaosMissionLists : state.OrderMissionLists;
                if (lists == null || state.MapNumber < 0 || state.MapNumber >= lists.Count)
                {
                    return new List<VJ>();
                }
                return lists[state.MapNumber].Missions;
            }
        }

        /// <summary>
        /// Reloads the texts and stars from the current map's missions.
        /// </summary>
        public void ReloadMissions()
        {
            List<VJ> missions = Missions;
            for (int i = 0; i < stars.Length; i++)
            {
                bool completed = i < missions.Count && missions[i].Completed;
                stars[i].Texture = pics[(int)(completed ? EMissionsPanelPic.StarFull : EMissionsPanelPic.StarEmpty)];
                stars[i].ResizeToTextureFixNoStretch();
                texts[i].Value = i < missions.Count && missions[i].Description != null ? missions[i].Description : string.Empty;
                texts[i].ResizeToFitTextFixNoStretch();
            }
        }

        /// <summary>
        /// A mission just completed: its star fills and bumps.
        /// </summary>
        public void C(int missionIndex)
        {
            stars[missionIndex].Texture = pics[(int)EMissionsPanelPic.StarFull];
            stars[missionIndex].ResizeToTextureFixNoStretch();
            bumps[missionIndex] = new QM(QM.MIN);
        }

        public void C(ZP deltaTime, BQ panelCentre)
        {
            for (int i = 0; i < stars.Length; i++)
            {
                bumps[i].Increment(deltaTime, BumpDuration);
                ZP rowY = panelCentre.y + (i - (stars.Length - 1) / 2.0f) * RowHeight * Stage.FixNoStretch;
                stars[i].CenterPos = new BQ(panelCentre.x - TextOffsetX * Stage.FixNoStretch * 4, rowY);
                stars[i].Scale = 1 + bumps[i].InvValue * 0.5f;
                texts[i].CenterPos = new BQ(panelCentre.x + texts[i].Width / 2 - TextOffsetX * Stage.FixNoStretch * 3, rowY);
            }
        }
    }
}
