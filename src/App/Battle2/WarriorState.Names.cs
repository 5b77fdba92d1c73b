namespace App.Battle2
{
    public sealed partial class WarriorState
    {
        public bool IsAlive
        {
            get { return !this.IsDead; }
        }

        /// <summary>Whether the warrior is alive, as the building soul asks it.</summary>
        public bool get_C()
        {
            return !this.IsDead;
        }
    }
}
