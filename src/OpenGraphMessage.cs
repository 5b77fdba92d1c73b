/// <summary>
/// A Facebook message waiting in SharedState.UnsentOpenGraphMessages until the server
/// communication hands it to IOpenGraph.SendMessage.
/// </summary>
public class OpenGraphMessage
{
}

/// <summary>
/// An item and its upgrade level, as posted by IOpenGraph.PostUpgradedItems.
/// </summary>
public class OpenGraphItemUpgrade
{
}
