using System.Collections.Generic;

namespace A
{
    /// <summary>
    /// The missions of one campaign map (also named MapMissions and MissionList), in mission order.
    /// </summary>
    public sealed class PJ
    {
        private readonly List<VJ> missions = new List<VJ>();

        public List<VJ> Missions
        {
            get { return missions; }
        }

        public List<VJ> AllMissionsList
        {
            get { return missions; }
        }
    }

    /// <summary>
    /// One mission (also named Mission): what is to be done, how many times, its text, and whether
    /// the player has already completed it.
    /// </summary>
    public sealed class VJ
    {
        public VJ(EMission mission, int count)
        {
            Mission = mission;
            Count = count;
        }

        public EMission Mission { get; private set; }

        public int Count { get; private set; }

        public string Description { get; set; }

        public bool Completed { get; set; }
    }
}
