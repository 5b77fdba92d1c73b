using UnityEngine;

/// <summary>
/// Art of the shared menu panels (currency bar, spells, purchase panel), filled by the scene.
/// </summary>
public class SharedPanelsElements : MonoBehaviour
{
	public FastTexture[] m_texBattleResourcesPics;
	public FastTexture[] m_texCurrencyBarPics;
	public FastTexture[] m_texPowerupPics;
	public FastTexture[] m_texPowerupsPanelPics;
	public FastTexture[] m_texPurchasePanelPics;
	public FastTexture m_texGiftPic;
	public FastTexture m_texSpecialOfferTimerBox;
	public Texture2D m_texPurchasePanelBackground;
	public AudioClip m_sndGoldReward;
	public AudioClip m_sndUpgrade;
}
