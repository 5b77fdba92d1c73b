/// <summary>
/// Saved state of one marketplace item: which item it is and whether the player has it. Subclasses
/// add their own data, written and read back as one string by GetDataString/SetItemData (also
/// named Serialize/Deserialize).
/// </summary>
public class ItemData
{
	public ItemData(EMarketplaceItem eMarketItem)
	{
		MarketItem = eMarketItem;
	}

	public EMarketplaceItem MarketItem
	{
		get;
		private set;
	}

	public bool Available
	{
		get;
		set;
	}

	public virtual string GetDataString()
	{
		return Serialize();
	}

	public virtual void SetItemData(string strData)
	{
		Deserialize(strData);
	}

	public virtual string Serialize()
	{
		return string.Empty;
	}

	public virtual void Deserialize(string data)
	{
	}
}
