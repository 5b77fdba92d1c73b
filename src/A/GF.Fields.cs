using System;

namespace A
{
	/// <summary>The check box option's fields: icon, check mark, its button, the flag and the toggled event.</summary>
	public sealed partial class GF
	{
		private TB aad;
		private TB aae;
		private ZD aaf;
		private bool aag;
		private EventHandler aah;
	}
}
