/*
 * Keeps a list of warrior states and a count for each warrior kind. Add and TakeAt update both
 * together, and TakeRandom removes a random entry through TakeAt.
 */
namespace App.Battle2
{
    using System;
    using System.Collections.Generic;

    public sealed partial class WarriorRoster
    {
        protected List<WarriorState> warriors = new List<WarriorState>();
        /// <summary>
        /// Seeded in the constructor for a looked-up range of warrior codes. GetCount, Add and
        /// TakeAt index it directly, so a kind outside that range throws KeyNotFoundException.
        /// </summary>
        protected Dictionary<EWarrior, int> warriorCounts = new Dictionary<EWarrior, int>(ConstLookup.C(49600));

        public WarriorRoster()
        {
            for (int i = ConstLookup.C(49604); i < ConstLookup.C(49616); i += ConstLookup.C(49612))
            {
                this.warriorCounts[(EWarrior) i] = ConstLookup.C(49608);
            }
        }

        /// <summary>
        /// Returns the live list, so changes made through it are not reflected in warriorCounts.
        /// </summary>
        public List<WarriorState> Warriors
        {
            get
            {
                return this.warriors;
            }
        }

        public int GetCount(EWarrior warrior)
        {
            return this.warriorCounts[warrior];
        }

        public void Add(WarriorState warrior)
        {
            this.warriors.Add(warrior);
            Dictionary<EWarrior, int> dictionary = this.warriorCounts;
            int count = dictionary[warrior.Warrior];
            dictionary[warrior.Warrior] = count + ConstLookup.C(49588);
        }

        protected WarriorState TakeAt(int index)
        {
            WarriorState item = this.warriors[index];
            Dictionary<EWarrior, int> dictionary = this.warriorCounts;
            int count = dictionary[item.Warrior];
            dictionary[item.Warrior] = count - ConstLookup.C(49592);
            this.warriors.RemoveAt(index);
            return item;
        }

        public WarriorState TakeRandom()
        {
            if (this.warriors.Count == 0)
            {
                return null;
            }
            // Draws the index from Global.NetRandom using a looked-up lower bound, the current
            // count and a resource-string tag.
            int index = Global.NetRandom.Range(ConstLookup.C(49596), this.warriors.Count, ResourceText.ReadString(35478));
            return this.TakeAt(index);
        }
    }
}
