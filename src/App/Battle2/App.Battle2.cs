namespace App.Battle2 {
    public sealed class ElementPositioner {
        /// <summary>
        /// Kept across Arrange calls, so each call continues the timer from where the previous call
        /// left it.
        /// </summary>
        private readonly AnimationTimer timer = new AnimationTimer();
        public ElementPositioner() {
        }
        public void Arrange(ArrowSprite element, Measure value) {
            // Advanced before the cosine is taken, so this call's position already includes this
            // call's value.
            timer.IncrementCycled(value, Measure.D(ConstLookup.csv(45536)));
            // Taking a cosine of a timer-derived value makes this term swing back and forth as the
            // timer advances.
            Measure scale = Measure.C(Measure.C(MathUtil.Cos(Measure.C(Measure.C(timer.C, MathUtil.PI), Measure.D(ConstLookup.csv(45540)))), Measure.F(element.H, Measure.D(Stage.ScreenWidth))), Measure.D(ConstLookup.csv(45544)));
            // Only the horizontal coordinate uses the swinging term; the vertical coordinate comes
            // from screen height alone.
            element.D = new PanelPosition(Measure.E(Measure.D(Stage.ScreenWidth / ConstLookup.C(45548)), scale), Measure.D(Stage.ScreenHeight / ConstLookup.C(45552)));
        }
    }
}
