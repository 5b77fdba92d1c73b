using UnityEngine;

/// <summary>
/// Art of the shop and upgrade panels, filled by the scene.
/// </summary>
public class ShopElements : MonoBehaviour
{
	public FastTexture[] m_texBigUpgradeIcons;
	public FastTexture[] m_texShopItemPics;
	public FastTexture[] m_texShopTextures;
	public FastTexture[] m_texSmallUpgradeIcons;
}
