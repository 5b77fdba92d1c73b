namespace A
{
	/// <summary>
	/// The battle's overlay (OverlayManager): the names Battle and Tutorial use for it.
	/// </summary>
	public sealed partial class BK
	{
		/// <summary>
		/// The overlay kinds as Tutorial names them; the values are those of AK.
		/// </summary>
		public enum OverlayKind
		{
		}

		/// <summary>
		/// The timer whose progress fades the overlay in (the end-of-battle fade-out timer).
		/// </summary>
		public QM FadeTimer
		{
			get
			{
				return m_fadeSource;
			}
			set
			{
				m_fadeSource = value;
			}
		}

		public ZP Duration { get; set; }

		/// <summary>
		/// Shows the plain dimmed backdrop even while the overlay itself is off.
		/// </summary>
		public bool ForceShowBasic { get; set; }

		public bool Visible
		{
			get { return (m_enabled && !m_hidden) || ForceShowBasic; }
		}

		public void C(OverlayKind overlay)
		{
			C((AK)overlay);
		}

		/// <summary>
		/// Pushes the current alpha to the backdrop and the overlay sprite; both are clear while
		/// the overlay is disabled or hidden. Without a pulse the alpha is the fade alpha times
		/// AlphaScale.
		/// </summary>
		protected void ApplyAlpha()
		{
			ZP alpha = ZP.D(0);
			if (m_enabled && !m_hidden && m_fadeSource != null)
			{
				alpha = m_pulse != null ? GetPulsedAlpha() : ZP.C(E(), AlphaScale);
			}
			if (m_backdrop != null)
			{
				m_backdrop.set_C(ForceShowBasic && m_fadeSource != null ? ZP.C(E(), AlphaScale) : alpha);
			}
			if (m_overlaySprite != null)
			{
				m_overlaySprite.set_C(alpha);
			}
		}

		public void Refresh()
		{
			ApplyAlpha();
		}
	}
}
