namespace App.Battle2
{
    /// <summary>
    /// The tail drawer samples the arc at a share of the fly time through this name.
    /// </summary>
    public sealed partial class ProjectileFlight
    {
        public Position3 C(Measure progress)
        {
            return this.ComputePosition(progress);
        }
    }
}
