namespace A
{
	public sealed class UnitHealthBar : EK
	{
		public UnitHealthBar(DF owner) : base(owner)
		{
			this.H = Global.Consts.UI.HealthBar.FrontAlpha;
			this.G = Global.Consts.UI.HealthBar.BackAlpha;
		}

		/// <summary>
		/// The colour is refreshed before drawing so that a unit changing faction shows at once.
		/// </summary>
		public override void C(ZP layer, CQ batch, ZP timeIntoLastTick)
		{
			if (!base.E())
			{
				return;
			}
			this.UpdateColour();
			base.C(layer, batch, timeIntoLastTick);
		}

		public override void D(ZP elapsed)
		{
			if (!base.E())
			{
				return;
			}
			ZP healthNow = ZP.D(EQ.E(this.bjn.D.HealthNow));
			ZP healthMax = ZP.D(EQ.E(this.bjn.D.HealthMax));
			// A health maximum that fails the threshold check gives a fixed ratio instead of
			// dividing by it. This avoids a zero or negative maximum.
			this.I = ((!ZP.H(healthMax, ZP.D(XQ.csv(11852)))) ? ZP.D(XQ.csv(11856)) : EQ.Clamp01(ZP.D(healthNow, healthMax)));
			this.UpdateColour();
			base.D(elapsed);
			// Below the threshold, both inner sprites are forced to a fixed value.
			if (ZP.F(this.I, ZP.D(XQ.csv(11860))))
			{
				this.bjq.C = ZP.D(XQ.csv(11864));
				this.bjp.C = ZP.D(XQ.csv(11868));
			}
		}

		private void UpdateColour()
		{
			this.E = (((int)this.bjn.D.N != XQ.C(11872)) ? Global.Consts.UI.HealthBar.ChaosHealthColour : Global.Consts.UI.HealthBar.OrderHealthColour);
		}
	}
}
