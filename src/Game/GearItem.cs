/*
 * Abstract base for marketplace gear that fixes its item at construction, keeps a settable
 * availability flag, and leaves string serialization to subclasses.
 */
using UnityEngine;

namespace GameData
{
	public abstract class GearItem
	{
		private EMarketplaceItem marketItem;
		private bool available;
		public EMarketplaceItem MarketItem
		{
			get { return marketItem; }
			// Private setter, so only the constructor assigns the item.
			private set { marketItem = value; }
		}
		public bool Available
		{
			get { return available; }
			set { available = value; }
		}
		protected GearItem(EMarketplaceItem item)
		{
			MarketItem = item;
		}
		public abstract string Serialize();
		public abstract void Deserialize(string data);
	}
}
