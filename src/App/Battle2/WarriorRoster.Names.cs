namespace App.Battle2
{
    using System.Collections.Generic;

    /// <summary>
    /// The names the battle stage and the building soul use for the roster's members.
    /// </summary>
    public sealed partial class WarriorRoster
    {
        public int Count(EWarrior warrior)
        {
            return this.GetCount(warrior);
        }

        public List<WarriorState> List
        {
            get { return this.Warriors; }
        }

        public void C(WarriorState warrior)
        {
            this.Add(warrior);
        }

        public WarriorState C()
        {
            return this.TakeRandom();
        }
    }
}
