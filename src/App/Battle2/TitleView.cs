/*
 * Shows a title sprite centred horizontally and animates its vertical position once per reset.
 * Initialize must run before Update or ResetAnimation, since it creates the timer and the sprite.
 */
namespace App.Battle2
{
    public sealed class TitleView
    {
        protected ArrowSprite titleSprite;
        protected AnimationTimer showPhase;
        protected Measure animationTime;

        public ArrowSprite Sprite
        {
            get { return titleSprite; }
        }

        /// <summary>
        /// Moving the phase back to AnimationTimer.MIN lets Update run the slide again.
        /// </summary>
        public void ResetAnimation()
        {
            showPhase.C = AnimationTimer.MIN;
        }

        public Measure AnimationTime
        {
            get { return animationTime; }
            set { animationTime = value; }
        }

        public void Initialize(World2 world, FastTexture texture)
        {
            showPhase = new AnimationTimer();
            titleSprite = world.Sprites.C();
            titleSprite.N = texture;
            titleSprite.O();
            titleSprite.E = ConstLookup.C(46624);
            titleSprite.D = new PanelPosition(Measure.D(Stage.ScreenWidth / 2), Measure.D(titleSprite.I, Measure.D(100)));
            // The duration starts at the configured default and can be changed afterwards through
            // AnimationTime.
            animationTime = Global.Consts.UI.Title.ShowAnimationDuration.Default;
        }

        public void Update(Measure deltaTime)
        {
            // Once showPhase.D() reports true, Update leaves the sprite where it is.
            if (showPhase.D())
            {
                return;
            }
            // The phase advances without wrapping, unlike the cycled marker timers. progress then
            // blends between from and to, and only the y coordinate moves.
            showPhase.Increment(deltaTime, animationTime);
            var progress = Measure.F(Measure.D(0.5f), Measure.C(Measure.F(Measure.D(2f), showPhase.C), Measure.F(Measure.D(-1.5f), showPhase.C)));
            var from = Measure.F(Measure.D(Measure.D(titleSprite.I), Measure.D(ConstLookup.C(46648))), Measure.C(Measure.D(-8f), Stage.FixY));
            var to = Measure.D(titleSprite.I, Measure.D(128));
            var y = MathUtil.Lerp(from, to, progress);
            titleSprite.D = new PanelPosition(Measure.D(Stage.ScreenWidth / 2), y);
        }
    }
}
