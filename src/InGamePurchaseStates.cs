/// <summary>
/// A purchase the player started without enough resources, kept while the in-game purchase panel
/// is open: whether one is waiting, and whether it is to be carried out now that the resources
/// were bought.
/// </summary>
public class InGamePurchaseStates
{
    public bool HasStatesReady { get; set; }

    public bool MakePurchases { get; set; }
}
