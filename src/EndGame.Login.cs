public partial class EndGame
{
    /// <summary>
    /// Whether leaving or continuing first goes through the social login panel: the panel exists
    /// (device builds, after a qualifying result) and the player cannot publish to Facebook yet.
    /// </summary>
    private bool ShouldShowLoginPanel()
    {
        return loginPanel != null && !Game.MainServerCommunications.HasPublishPermission();
    }
}
