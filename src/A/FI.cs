namespace A
{
    /// <summary>
    /// Whether a flying resource text is shown to a player: each side sees only its own
    /// resources (Order food and faith, Chaos food and rage).
    /// </summary>
    public static class FI
    {
        public static bool C(EBattleResource resource, ESide side)
        {
            ESide owner = resource == EBattleResource.OrderFood || resource == EBattleResource.Faith ? ESide.Order : ESide.Chaos;
            return owner == side;
        }
    }
}
