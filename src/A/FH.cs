namespace A
{
    /// <summary>
    /// Per-warrior overlay: a health bar and an experience bar above the warrior, shown while the
    /// warrior is on the field. The warrior twin of the level objects' WE, with the same width.
    /// </summary>
    public sealed class FH : DF
    {
        private OE healthBar;
        private EK experienceBar;

        public FH(Battle battle, DC world, W warrior) : base(battle, world, warrior, ZP.C(Global.Consts.UI.HealthBar.LevelObjGUIBarWidthMax, Stage.FixNoStretch))
        {
            this.HealthBar = new OE(this);
            this.HealthBar.MinimumPixels = ZP.C(Global.Consts.UI.HealthBar.MinimumPixelsIfAlive, Stage.FixNoStretch);
            this.ExperienceBar = new EK(this);
        }

        public OE HealthBar
        {
            get { return this.healthBar; }
            private set { this.healthBar = value; }
        }

        public EK ExperienceBar
        {
            get { return this.experienceBar; }
            private set { this.experienceBar = value; }
        }

        /// <summary>Per-frame update: the panel first, then both bars.</summary>
        public override void C(ZP delta)
        {
            base.C(delta);
            this.HealthBar.D(delta);
            this.ExperienceBar.D(delta);
        }
    }
}
