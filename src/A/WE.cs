/*
 * Per-object overlay for a level object in battle. The constructor creates a health bar, a sell
 * button, two EK bars set up from the reload-weapons and resource-production constants, an
 * enchantment display and a caged-slave display, each given this overlay as owner. Every C pass
 * runs the base update first and then hands the active camera's GUIAlphaMult to each part that
 * takes an alpha. Only after that is each part advanced with the frame delta. The parts are
 * created once and exposed through properties whose setters are private.
 */
namespace A

{
    public sealed class WE : DF
    {
        private OE healthBar;
        private HJ levelObjEnchantment;
        private VG sellButton;
        private EK reloadBar;
        private EK productionBar;
        private IJ slaveInCage;

        /// <summary>
        /// The base gets its width from the health bar's maximum level-object width, scaled with
        /// Stage.FixNoStretch.
        /// </summary>
        public WE(Battle battle, DC world, W levelObject) : base(battle, world, levelObject, ZP.C(Global.Consts.UI.HealthBar.LevelObjGUIBarWidthMax, Stage.FixNoStretch))
        {
            this.HealthBar = new OE(this);
            // The health bar's MinimumPixels comes from the constant named for live objects, also
            // scaled with Stage.FixNoStretch.
            this.HealthBar.MinimumPixels = ZP.C(Global.Consts.UI.HealthBar.MinimumPixelsIfAlive, Stage.FixNoStretch);
            this.SellButton = new VG(this);
            // ReloadBar and ProductionBar share the EK type; only the colour and alpha constants
            // set below tell them apart.
            this.ReloadBar = new EK(this);
            this.ReloadBar.Colour = Global.Consts.UI.ReloadWeaponsBar.Colour;
            this.ReloadBar.FrontAlpha = Global.Consts.UI.ReloadWeaponsBar.FrontAlpha;
            this.ReloadBar.BackAlpha = Global.Consts.UI.ReloadWeaponsBar.BackAlpha;
            this.ProductionBar = new EK(this);
            this.ProductionBar.Colour = Global.Consts.UI.ResourceProductionBar.DefaultColour;
            this.ProductionBar.FrontAlpha = Global.Consts.UI.ResourceProductionBar.FrontAlpha;
            this.ProductionBar.BackAlpha = Global.Consts.UI.ResourceProductionBar.BackAlpha;
            this.LevelObjEnchantment = new HJ(this);
            this.SlaveInCage = new IJ(this);
        }

        public OE HealthBar
        {
            get
            {
                return this.healthBar;
            }
            private set
            {
                this.healthBar = value;
            }
        }

        public HJ LevelObjEnchantment
        {
            get
            {
                return this.levelObjEnchantment;
            }
            private set
            {
                this.levelObjEnchantment = value;
            }
        }

        public VG SellButton
        {
            get
            {
                return this.sellButton;
            }
            private set
            {
                this.sellButton = value;
            }
        }

        public EK ReloadBar
        {
            get
            {
                return this.reloadBar;
            }
            private set
            {
                this.reloadBar = value;
            }
        }

        public EK ProductionBar
        {
            get
            {
                return this.productionBar;
            }
            private set
            {
                this.productionBar = value;
            }
        }

        public IJ SlaveInCage
        {
            get
            {
                return this.slaveInCage;
            }
            private set
            {
                this.slaveInCage = value;
            }
        }

        public override void C(ZP delta)
        {
            base.C(delta);
            // Every alpha-taking part gets this value before any part is updated, so all updates
            // below see this pass's camera alpha. SellButton is the only part given no alpha.
            ZP cameraScale = base.get_D().Game.World.ActiveCamera.GUIAlphaMult;
            this.HealthBar.AlphaMult = cameraScale;
            this.SlaveInCage.D(cameraScale);
            this.ReloadBar.AlphaMult = cameraScale;
            this.ProductionBar.AlphaMult = cameraScale;
            this.LevelObjEnchantment.C(cameraScale);
            // Each part then advances with the same delta, in a fixed order: health, cage, sell
            // button, reload, production, enchantment.
            this.HealthBar.D(delta);
            this.SlaveInCage.E(delta);
            this.SellButton.C(delta);
            this.ReloadBar.D(delta);
            this.ProductionBar.D(delta);
            this.LevelObjEnchantment.D(delta);
        }
    }
}
