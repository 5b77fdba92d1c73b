/// <summary>
/// One spell on one warrior. It lasts the spell's duration; while it lasts the warrior's stats are
/// figured with it (the soul reads the spells when it refreshes its stats) and the glow controller
/// shows it on the warrior's body. A spell without a duration ends on its first update.
/// </summary>
public class Spell
{
	private readonly SpellGlowController glow;
	private readonly WarriorSoul soul;
	private readonly Phase phase = new Phase();
	private readonly FixedPoint duration;

	public Spell(SpellGlowController glow, WarriorSoul soul, ESpell type)
	{
		this.glow = glow;
		this.soul = soul;
		this.Type = type;
		this.duration = soul.Battle.ItemManager.GetSpellDuration(type);
	}

	public ESpell Type
	{
		get;
		private set;
	}

	public void ApplyInitialEffect()
	{
		soul.Refresh();
		glow.Add(soul.Warrior, Type);
	}

	public void Update(FixedPoint deltaTime)
	{
		if (duration > FixedPoint.Zero)
		{
			phase.Increment(deltaTime, duration);
		}
		else
		{
			phase.Value = Phase.MAX;
		}
	}

	public bool Expired()
	{
		return phase.IsAtMax();
	}

	public void AfterExpireEffect()
	{
		glow.Remove(soul.Warrior, Type);
		soul.Refresh();
	}
}
