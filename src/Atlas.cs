/*
 * Holds per-locale atlas textures and data assets set on the component, and lazily builds one
 * atlas object from the set that matches the current game locale. C(texture, duration) makes sure
 * the atlas exists before forwarding to it, so the first call fixes which locale's assets are
 * used.
 */
using UnityEngine;

public class Atlas : MonoBehaviour
{
	

	public Atlas()
	{
	}

	public void C(FastTexture texture, float duration)
	{
		this.C();
		this.m_loadedAtlas.C(texture, this.m_bDualTexture, duration);
	}

	/// <summary>
	/// Builds only when nothing is loaded yet and both assets are present, so a locale with a
	/// missing texture or data asset falls through to the default pair.
	/// </summary>
	protected void Map(Texture2D tex, TextAsset Sprite)
	{
		if (this.m_loadedAtlas == null && tex != null && Sprite != null)
		{
			this.m_loadedAtlas = new A.AM(tex, Sprite);
		}
	}
	
	/// <summary>
	/// Locales without a case, and locales whose assets are missing, use m_texAtlas and m_texData.
	/// Once built, the atlas is not replaced even if the locale changes later.
	/// </summary>
	protected void C()
	{

		if (this.m_loadedAtlas == null)
		{
			EGameLocale currentGameLocale = Global.Helper.GetCurrentGameLocale();
			switch (currentGameLocale)
			{
			case EGameLocale.X_Lithuanian:
				this.Map(this.m_texAtlasLT, this.m_texDataLT);
				break;
			case EGameLocale.X_Russian:
				this.Map(this.m_texAtlasRU, this.m_texDataRU);
				break;
			case EGameLocale.X_French:
				this.Map(this.m_texAtlasFR, this.m_texDataFR);
				break;
			case EGameLocale.X_German:
				this.Map(this.m_texAtlasDE, this.m_texDataDE);
				break;
			case EGameLocale.X_Italian:
				this.Map(this.m_texAtlasIT, this.m_texDataIT);
				break;
			case EGameLocale.X_Spanish:
				this.Map(this.m_texAtlasES, this.m_texDataES);
				break;
			}
			if (this.m_loadedAtlas == null)
			{
				this.m_loadedAtlas = new A.AM(this.m_texAtlas, this.m_texData);
			}
		}
	}

	public Texture2D	m_texAtlas;

	public TextAsset
	m_texData;

	public Texture2D m_texAtlasLT;

	public TextAsset m_texDataLT;

	public Texture2D m_texAtlasRU;

	public TextAsset m_texDataRU;

	public Texture2D m_texAtlasFR;

	public TextAsset m_texDataFR;
	
	public Texture2D m_texAtlasDE;
	
	public TextAsset m_texDataDE;
	
	public Texture2D m_texAtlasIT;
	
	public TextAsset m_texDataIT;

	public Texture2D m_texAtlasES;

	public TextAsset m_texDataES;

	/// <summary>
	/// Passed along with each C(texture, duration) call rather than used when the atlas is built.
	/// </summary>
	public bool m_bDualTexture = false;
	
	protected A.AM m_loadedAtlas;
}
