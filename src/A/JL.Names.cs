namespace A
{
    /// <summary>
    /// The names the battle stage uses for the camera controller's members.
    /// </summary>
    public sealed partial class JL
    {
        /// <summary>Centres the view on the entity at once.</summary>
        public void Follow(L leader)
        {
            E(leader);
        }

        /// <summary>Moves the view to the entity over the given time.</summary>
        public void MoveTo(L leader, ZP speed)
        {
            F(leader, speed);
        }

        public void MoveToLookAtEntity(L leader, ZP speed)
        {
            F(leader, speed);
        }

        public void Update(ZP t)
        {
            C(t);
        }
    }
}
