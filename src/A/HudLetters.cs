namespace A
{
	/// <summary>
	/// The level-object GUI parts (WE) under the letter names KL, NL and WE call them by.
	/// </summary>
	public static class HudLetters
	{
		// EK (ProgressBar) and OE (HealthBar)
		public static void F(this ProgressBar bar) { bar.Hide(); }
		public static void D(this ProgressBar bar, ZP deltaTime) { bar.Update(deltaTime); }

		// HJ (LevelObjEnchantment)
		public static void D(this LevelObjEnchantment enchantment) { enchantment.Hide(); }
		public static void C(this LevelObjEnchantment enchantment, ZP alpha) { enchantment.SetTransparency(alpha); }
		public static void D(this LevelObjEnchantment enchantment, ZP deltaTime) { enchantment.Update(deltaTime); }

		// IJ (LevelObjSlave)
		public static void D(this LevelObjSlave slave) { slave.Hide(); }
		public static void D(this LevelObjSlave slave, ZP alpha) { slave.SetTransparency(alpha); }
		public static void E(this LevelObjSlave slave, ZP deltaTime) { slave.Update(deltaTime); }

		// VG (SellButton)
		public static void C(this SellButton button) { button.Hide(); }
		public static void C(this SellButton button, ZP deltaTime) { button.Update(deltaTime); }
	}
}
