/// <summary>
/// The battle's statistics panel; the battle keeps a slot for it and nothing in this version shows
/// it.
/// </summary>
public class StatsPanel
{
}
