/// <summary>
/// The names the warrior soul and the targeting manager use for the spell list's members.
/// </summary>
public partial class SpellsManager
{
    public void C(Spell spell)
    {
        Add(spell);
    }

    public FixedPoint C(ESpell eSpell)
    {
        return GetSpellsEffect(eSpell);
    }

    public void D()
    {
        EndAllSpells();
    }
}
