/// <summary>
/// Battle HUD, market and tutorial-highlight members under the letter names the tutorial and the
/// input controller use for them.
/// </summary>
public static class BattleLetters
{
	extension(MarketplaceItem item)
	{
		public EMarketplaceItem C { get { return item.Item; } }

		public bool E
		{
			get { return item.AvailableForTutorial; }
			set { item.AvailableForTutorial = value; }
		}
	}

	extension(BattleGUI gui)
	{
		/// <summary>
		/// Whether the market shelf may show.
		/// </summary>
		public bool I
		{
			get { return gui.MarketplaceCanBeVisible; }
			set { gui.MarketplaceCanBeVisible = value; }
		}

		/// <summary>
		/// Whether the top panels may show.
		/// </summary>
		public bool J
		{
			get { return gui.TopGuiCanBeVisible; }
			set { gui.TopGuiCanBeVisible = value; }
		}
	}

	extension(A.TutorialOverlay highlight)
	{
		/// <summary>
		/// Whether the cinematic strips are shown.
		/// </summary>
		public bool C
		{
			get { return highlight.IsOn; }
			set { highlight.IsOn = value; }
		}

		/// <summary>
		/// Whether the battle runs fast-forward.
		/// </summary>
		public bool D
		{
			get { return highlight.IsFastForward; }
			set { highlight.IsFastForward = value; }
		}

		public FixedPoint tr
		{
			get { return highlight.BarAlpha; }
			set { highlight.BarAlpha = value; }
		}
	}
}

public static class MarketItemLetters
{
	public static void D(this MarketplaceItem item, FixedVector2 screenPos) { item.PayAndConsumeAtScreenPos(screenPos); }
}

public static class MissionLetters
{
	extension(A.PJ missions)
	{
		public System.Collections.Generic.List<A.VJ> C { get { return missions.Missions; } }
	}

	extension(A.VJ mission)
	{
		public bool C
		{
			get { return mission.Completed; }
			set { mission.Completed = value; }
		}
	}
}

public static class MissionMethodLetters
{
}

/// <summary>
/// The battle input switches under the letters the tutorial sets them by.
/// </summary>
public static class BattleInputLetters
{
	extension(A.BattleInputController input)
	{
		public bool C
		{
			get { return input.Suspended; }
			set { input.Suspended = value; }
		}

		public bool D
		{
			get { return input.AutoScrollEnabled; }
			set { input.AutoScrollEnabled = value; }
		}

		public bool E
		{
			get { return input.DragLocked; }
			set { input.DragLocked = value; }
		}

		public bool F
		{
			get { return input.Enabled; }
			set { input.Enabled = value; }
		}
	}
}

/// <summary>
/// A spell item's save data under the letters EndGame uses (EndGame's ItemEntry).
/// </summary>
public static class SpellItemLetters
{
	extension(SpellItemData spell)
	{
		/// <summary>
		/// When the spell was last used.
		/// </summary>
		public System.DateTime E
		{
			get { return spell.LastUseDateTime; }
			set { spell.LastUseDateTime = value; }
		}

		/// <summary>
		/// The stars needed to unlock the spell.
		/// </summary>
		public int G
		{
			get { return spell.StarsRequired.GetUnsafeInt(); }
		}
	}
}

/// <summary>
/// What SpellItemData.get_E() gives: read as a time it is the last use, read as a number the
/// minutes the spell takes to become free again.
/// </summary>
public struct SpellUseValue
{
	private readonly SpellItemData spell;

	public SpellUseValue(SpellItemData spell)
	{
		this.spell = spell;
	}

	public static implicit operator System.DateTime(SpellUseValue value) { return value.spell.LastUseDateTime; }
	public static implicit operator int(SpellUseValue value) { return value.spell.TimeTillFree; }
}

public static class SpellItemMethodLetters
{
	public static SpellUseValue get_E(this SpellItemData spell) { return new SpellUseValue(spell); }
	public static int get_F(this SpellItemData spell) { return spell.CostGold.GetUnsafeInt(); }
	public static int get_G(this SpellItemData spell) { return spell.StarsRequired.GetUnsafeInt(); }
}

