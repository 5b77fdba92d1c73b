/*
 * Holds marketplace FastTextures: panel and locked-item textures plus item and price-tag arrays.
 */
using UnityEngine;

public class MarketplaceElements : MonoBehaviour 
{
	public FastTexture m_texMarketplacePanel;
	public FastTexture m_texMarketplaceItemLocked;
	public FastTexture[] m_texAllMarketplaceItems;
	public FastTexture[] m_texAllMarketplacePriceTags;
}
