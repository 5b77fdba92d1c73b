/*
 * Wraps a ZG label, built from game, position, depth, value and constants, inside an HF row. C
 * passes the label's Value through, and D moves the label to offset plus rowPosition before
 * calling its D.
 */
namespace A {
    public sealed class KF : HF
    {
        private ZG valueLabel;

        public KF(Game game, VO parent, int depth, BQ position, string name, ZP value) : base(
            game.World,
            parent,
            depth,
            position,
            name
        )
        {
            this.valueLabel = new ZG(
                game,
                position,
                ZP.D(
                    XQ.C(13736)
                ),
                ZP.D(
                    XQ.C(13740)
                ),
                depth,
                ZP.D(
                    XQ.C(13744)
                ),
                ZP.D(
                    XQ.C(13748)
                ),
                value
            );
        }

        public override ZP C
        {
            get { return this.valueLabel.Value; }
        }

        public override void D(BQ offset)
        {
            base.D(offset);
            // Assigned before valueLabel.D() runs so that call works with the updated position.
            this.valueLabel.D = BQ.L(offset, this.rowPosition);
            this.valueLabel.D();
        }
    }
}
