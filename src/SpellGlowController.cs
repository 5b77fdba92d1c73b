using System.Collections.Generic;

using App.Battle2;

/// <summary>
/// Shows the spells warriors are under on their bodies: stone skin, berserker rage, invisibility
/// (a ghost) and reanimation (a zombie). Each active spell is one entry; a warrior shows a look
/// while at least one entry of that spell is on it. Entries of warriors that left the field are
/// dropped on the next tick.
/// </summary>
public class SpellGlowController
{
	private readonly Battle battle;
	private readonly List<KeyValuePair<WarriorView, ESpell>> glows = new List<KeyValuePair<WarriorView, ESpell>>();

	public SpellGlowController(Battle battle)
	{
		this.battle = battle;
	}

	public void Add(WarriorView warrior, ESpell spell)
	{
		glows.Add(new KeyValuePair<WarriorView, ESpell>(warrior, spell));
		Show(warrior);
	}

	public void Remove(WarriorView warrior, ESpell spell)
	{
		int index = glows.FindIndex(g => g.Key == warrior && g.Value == spell);
		if (index >= 0)
		{
			glows.RemoveAt(index);
		}
		Show(warrior);
	}

	public void Tick(Measure step)
	{
		glows.RemoveAll(g => g.Key.Soul == null);
	}

	private bool Has(WarriorView warrior, ESpell spell)
	{
		return glows.Exists(g => g.Key == warrior && g.Value == spell);
	}

	private void Show(WarriorView warrior)
	{
		if (warrior.Soul == null)
		{
			return;
		}
		warrior.TexStoneSkin = battle.m_texStoneSkin;
		warrior.IsStoneSkin = Has(warrior, ESpell.StoneSkin);
		warrior.IsBerserk = Has(warrior, ESpell.Berserker);
		warrior.IsGhost = Has(warrior, ESpell.Invisibility);
		warrior.IsZombie = Has(warrior, ESpell.Reanimate);
	}
}
