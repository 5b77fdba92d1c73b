using System;

namespace A
{
	/// <summary>The check box option's fields: icon, check mark, its button, the flag and the toggled event.</summary>
	public sealed partial class GF
	{
		private TB checkBoxSprite;
		private TB checkMarkSprite;
		private ZD toggleButton;
		private bool isChecked;
		private EventHandler toggled;
	}
}
