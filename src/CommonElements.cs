/*
 * A Unity component whose fields are assigned in the scene. ElementsManager fetches it per side
 * and runs SetupTextures on it, and from then on panels, message boxes and HUD numbers read its
 * textures and fonts.
 */
using UnityEngine;

/// <summary>
/// Art shared by every menu and panel, filled by the scene; the three fonts are built from it at run time (ElementsManager.SetupTextures).
/// </summary>
public class CommonElements : MonoBehaviour
{
	public FastTexture m_texPanelBackground;
	public FastTexture m_texTitleBackground;
	public FastTexture m_texContextHelp;
	public FastTexture m_texBtnX;
	public FastTexture m_texBtnPlay;
	public FastTexture m_texBtnPlayDisabled;
	public FastTexture m_texBtnGreat;
	public FastTexture m_texBtnDifficulty;
	public FastTexture m_texBtnFight;
	public FastTexture m_texBtnGiveUp;
	public FastTexture m_texBtnNext;
	public FastTexture m_texBtnSurrender;
	public FastTexture m_texBtnFacebookLogin;
	public FastTexture m_texBtnTwitterLogin;
	public FastTexture m_texEndInVictory;
	public FastTexture m_texEndInDefeat;
	public FastTexture m_texVerticalScrollBar;
	public FastTexture m_texVerticalScrollBarThumb;
	public FastTexture m_texRadialMenuItemIcon;
	public FastTexture m_texPriceTag;
	public FastTexture m_texWhiteLine;
	/// <summary>
	/// Each font texture pairs with the TextAsset of the same name and suffix below: resources,
	/// main and small, with RU, EU and Currency variants for main and small.
	/// </summary>
	public FastTexture m_texFontResources;
	public FastTexture m_texFontMain;
	public FastTexture m_texFontMainRU;
	public FastTexture m_texFontMainEU;
	public FastTexture m_texFontMainCurrency;
	public FastTexture m_texFontSmall;
	public FastTexture m_texFontSmallRU;
	public FastTexture m_texFontSmallEU;
	public FastTexture m_texFontSmallCurrency;
	/// <summary>
	/// This array is indexed by EButton, so index 0 is ColourRedActive.
	/// </summary>
	public FastTexture[] m_texBtnEmpty;
	public FastTexture[] m_texBtnEmptyDisabled;
	public FastTexture[] m_texCurrency;
	public TextAsset m_fontResourcesAsset;
	public TextAsset m_fontMainAsset;
	public TextAsset m_fontMainAssetRU;
	public TextAsset m_fontMainAssetEU;
	public TextAsset m_fontMainAssetCurrency;
	public TextAsset m_fontSmallAsset;
	public TextAsset m_fontSmallAssetRU;
	public TextAsset m_fontSmallAssetEU;
	public TextAsset m_fontSmallAssetCurrency;
	/// <summary>
	/// These three fonts stay null until ElementsManager.SetupTextures has run; CountText reads
	/// FontResources and the name row reads FontSmall.
	/// </summary>
	public AngelFont FontMain;
	public AngelFont FontSmall;
	public AngelFont FontResources;
}
