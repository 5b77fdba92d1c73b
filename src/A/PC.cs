/*
 * An LD entry holding an LL target, whose Type the constructor sets from an XQ.C value.
 */
namespace A {
	using System;

	public sealed class PC : LD {
		private LL target;

		public LL Target {
			get {
				return this.target;
			}
			private set {
				this.target = value;
			}
		}

		public PC(LL target, BQ owner, ZP turn) : base(owner, turn) {
			base.Type = (LD.EType)XQ.C(4820);
			this.Target = target;
		}
	}
}
