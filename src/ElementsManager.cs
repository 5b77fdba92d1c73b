/*
 * Looks up UI element components on named scene objects and prepares their textures and fonts.
 * GetElements finds a GameObject by name, optionally prefixed with a side name, and returns its
 * component of the requested type, or null when either the object or the component is absent. Each
 * SetupTextures overload takes one element holder and calls Setup or FastTexture.SetupFastTextures
 * on its textures with a scale factor of 1f or 2f/3f. The CommonElements overload also builds its
 * three fonts. The C methods pass their arguments through to these unchanged.
 */
using UnityEngine;


public class ElementsManager
{
    public static T GetElements<T>( string strGOname ) where T : Component
    {
		// GameObject.Find matches the full object name and finds only active objects, so an
		// inactive holder also yields null here.
		GameObject go = GameObject.Find( strGOname );
        if ( go == null ) {
            return null;
        }
        
        T elements = go.GetComponent<T>();
        if ( elements == null ) {
            return null;
        }
        
        return elements;
    }

    // gets a side-specific game object
    public static T GetElements<T>( string strGOname, ESide side ) where T : Component
    {
        // ESide.Unknown falls back to Order-side objects.
        if ( side == ESide.Unknown ) {
            side = ESide.Order;
        }
		
		// Concatenating the enum uses its name as a prefix, so side Order with the name "Shop"
		// searches for "OrderShop"; after the fallback above, Unknown searches with that same
		// Order prefix.
		GameObject go = GameObject.Find( side + strGOname );

        if ( go == null ) {
            return null;
        }

        T elements = go.GetComponent<T>();
        if ( elements == null ) {
            return null;
        }
        
        return elements;
    }

    /// <summary>
    /// Scale factors take two values here: 1f for backgrounds, end banners and font textures, and
    /// 2f/3f for buttons, scroll bars and small icons.
    /// </summary>
    public static void SetupTextures( CommonElements elements )
    {
        if ( elements == null ) {
            return;
        }

        elements.m_texPanelBackground.Setup( 1f );
        elements.m_texTitleBackground.Setup( 1f );
        elements.m_texContextHelp.Setup( 1f );
        elements.m_texBtnX.Setup( 2f / 3f );
        elements.m_texBtnPlay.Setup( 2f / 3f );
        elements.m_texBtnPlayDisabled.Setup( 2f / 3f );
        FastTexture.SetupFastTextures( elements.m_texBtnEmpty, 2f/3f );
        FastTexture.SetupFastTextures( elements.m_texBtnEmptyDisabled, 2f / 3f );
        FastTexture.SetupFastTextures( elements.m_texCurrency, 1f );
        elements.m_texBtnGreat.Setup( 2f / 3f );
        elements.m_texBtnDifficulty.Setup( 2f / 3f );
        elements.m_texBtnFight.Setup( 2f / 3f );
        elements.m_texBtnGiveUp.Setup( 2f / 3f );
        elements.m_texBtnNext.Setup( 2f / 3f );
        elements.m_texBtnSurrender.Setup( 2f / 3f );
        elements.m_texBtnFacebookLogin.Setup( 2f / 3f );
        elements.m_texBtnTwitterLogin.Setup( 2f / 3f );
        elements.m_texEndInVictory.Setup( 1f );
        elements.m_texEndInDefeat.Setup( 1f );
        elements.m_texVerticalScrollBar.Setup( 2f / 3f );
        elements.m_texVerticalScrollBarThumb.Setup( 2f / 3f );
        elements.m_texRadialMenuItemIcon.Setup( 2f / 3f );
        elements.m_texPriceTag.Setup( 2f / 3f );
        elements.m_texWhiteLine.Setup( 2f / 3f );
        elements.m_texFontResources.Setup( 1f );

        // The font textures are set up here, before they are handed to Load and LoadWithOffset
        // below.
        elements.m_texFontMain.Setup( 1f );
        elements.m_texFontMainRU.Setup( 1f );
        elements.m_texFontMainEU.Setup( 1f );
        elements.m_texFontMainCurrency.Setup( 1f );

        elements.m_texFontSmall.Setup( 1f );
        elements.m_texFontSmallRU.Setup( 1f );
        elements.m_texFontSmallEU.Setup( 1f );
        elements.m_texFontSmallCurrency.Setup( 1f );

        // Each font is created only while its property is null, so calling this again re-runs the
        // texture Setup calls but keeps the fonts already built.
        if ( elements.FontResources == null ) {
            elements.FontResources = new AngelFont();
            elements.FontResources.Load( elements.m_fontResourcesAsset, elements.m_texFontResources);
        }

        if ( elements.FontMain == null ) {
            elements.FontMain = new AngelFont();
            elements.FontMain.Load( elements.m_fontMainAsset, elements.m_texFontMain );
			// The RU, EU and currency assets are added to the same FontMain object rather than to
			// separate fonts; each call gets the main texture plus its own extra texture.
			elements.FontMain.LoadWithOffset( elements.m_fontMainAssetRU, elements.m_texFontMain, elements.m_texFontMainRU );
			elements.FontMain.LoadWithOffset( elements.m_fontMainAssetEU, elements.m_texFontMain, elements.m_texFontMainEU );
			elements.FontMain.LoadWithOffset( elements.m_fontMainAssetCurrency, elements.m_texFontMain, elements.m_texFontMainCurrency );
        }

        if ( elements.FontSmall == null ) {
            elements.FontSmall = new AngelFont();
            // FontSmall follows the same steps as FontMain, using the small-size assets and
            // textures.
            elements.FontSmall.Load( elements.m_fontSmallAsset, elements.m_texFontSmall );
			elements.FontSmall.LoadWithOffset( elements.m_fontSmallAssetRU, elements.m_texFontSmall, elements.m_texFontSmallRU );
			elements.FontSmall.LoadWithOffset( elements.m_fontSmallAssetEU, elements.m_texFontSmall, elements.m_texFontSmallEU );
			elements.FontSmall.LoadWithOffset( elements.m_fontSmallAssetCurrency, elements.m_texFontSmall, elements.m_texFontSmallCurrency );
        }
		
    }
	
	
	public static void SetupTextures( LoginPanelElements elements )
	{
		if (elements == null)
		{
			return;
		}
		
		// Every login panel texture uses the same 2f/3f factor.
		elements.m_texConnectedFacebook.Setup( 2f / 3f );
		elements.m_texConnectedTwitter.Setup( 2f / 3f );
		elements.m_texDiamond.Setup( 2f / 3f );
		elements.m_texLoginFacebook.Setup( 2f / 3f );
		elements.m_texLoginTwitter.Setup( 2f / 3f );
		elements.m_texPic.Setup( 2f / 3f );
		elements.m_texShield.Setup( 2f / 3f );
		elements.m_texSmile.Setup( 2f / 3f );
	}

    public static void SetupTextures( DailyRewardPanelElements elements )
    {
        if ( elements == null ) {
            return;
        }

        // The day markers are an array, and SetupFastTextures applies one factor to every element;
        // the reward picture is a single texture.
        FastTexture.SetupFastTextures( elements.m_texDayMarkers, 2f / 3f );
        elements.m_texRewardGirl.Setup( 2f / 3f );
    }


    public static void SetupTextures( AchievementsElements elements )
    {
		// The group icons go through the array helper, and the remaining three are single
		// textures, all at 2f/3f.
		FastTexture.SetupFastTextures( elements.m_texGroups, 2f / 3f );
		elements.m_texEmpty.Setup( 2f / 3f );
		elements.m_texProgress.Setup( 2f / 3f );
		elements.m_texFlag.Setup( 2f / 3f );
    }

    public static void SetupTextures( ShopElements elements )
    {
        if ( elements == null ) {
            return;
        }

        FastTexture.SetupFastTextures( elements.m_texBigUpgradeIcons, 1f );
        FastTexture.SetupFastTextures( elements.m_texShopItemPics, 1f );
        FastTexture.SetupFastTextures( elements.m_texShopTextures, 2f / 3f );
        // Index 9 gets its own size multiplier after the whole array was set up at 2f/3f. The
        // array needs at least ten entries, or this line throws IndexOutOfRangeException.
        elements.m_texShopTextures[ 9 ].SetSizeMult( 0.8f );
        FastTexture.SetupFastTextures( elements.m_texSmallUpgradeIcons, 2f / 3f );
    }
    public static void SetupTextures( MissionsPanelElements elements )
    {
        if ( elements == null ) {
            return;
        }

        FastTexture.SetupFastTextures( elements.m_texMissionsPanelPics, 2f / 3f );
        FastTexture.SetupFastTextures( elements.m_texMissionProgressPics, 2f / 3f );
    }


    public static void SetupTextures( SharedPanelsElements elements )
    {
        if ( elements == null ) {
            return;
        }

        FastTexture.SetupFastTextures( elements.m_texBattleResourcesPics, 2f/3f );
        FastTexture.SetupFastTextures( elements.m_texCurrencyBarPics, 2f / 3f );
        FastTexture.SetupFastTextures( elements.m_texPowerupPics, 2f / 3f );
        FastTexture.SetupFastTextures( elements.m_texPowerupsPanelPics, 2f / 3f );
        FastTexture.SetupFastTextures( elements.m_texPurchasePanelPics, 1f );
        // The purchase panel pictures are set up at 1f, and then entry 3 alone is given a 2f/3f
        // size multiplier. The array must hold at least four entries.
        elements.m_texPurchasePanelPics[ 3 ].SetSizeMult( 2f / 3f );
		elements.m_texGiftPic.Setup( 2f / 3f );
		elements.m_texSpecialOfferTimerBox.Setup(1f);		// not my bug, the PSD is set to 100%
    }
    public static void SetupTextures( MarketplaceElements elements )
    {
        if ( elements == null ) {
            return;
        }

        // Item pictures and price tags are arrays set at 2f/3f, while the panel itself stays at
        // 1f.
        FastTexture.SetupFastTextures( elements.m_texAllMarketplaceItems, 2f / 3f );
        FastTexture.SetupFastTextures( elements.m_texAllMarketplacePriceTags, 2f / 3f );
        elements.m_texMarketplaceItemLocked.Setup( 2f / 3f );
        elements.m_texMarketplacePanel.Setup( 1f );
    }

    public static void SetupTextures( TutorialElements elements )
    {
        if ( elements == null ) {
            return;
        }

        FastTexture.SetupFastTextures( elements.m_texNarrators, 2f / 3f );
        // Text boxes use 1f, while the narrators, hands, arrow and buttons use 2f/3f.
        FastTexture.SetupFastTextures( elements.m_texTextBoxes, 1f );
        elements.m_texHandFloating.Setup( 2f / 3f );
        elements.m_texHandTouching.Setup( 2f / 3f );
        elements.m_texOrderArrow.Setup( 2f / 3f );
        elements.m_texSkip.Setup( 2f / 3f );
        elements.m_texFastFwd.Setup( 2f / 3f );
    }
    /// <summary>The names the other code versions (A.MD, ElementLoader) give to GetElements and SetupTextures.</summary>
    public static T C<T>( string strGOname, ESide side ) where T : Component
    {
        // The arguments pass through unchanged, so the Unknown-to-Order fallback and the null
        // results apply here too.
        return GetElements<T>( strGOname, side );
    }

    /// <summary>
    /// In this class these overloads cover only CommonElements, LoginPanelElements and
    /// MissionsPanelElements, and each forwards to the matching SetupTextures.
    /// </summary>
    public static void C( CommonElements elements )
    {
        SetupTextures( elements );
    }

    public static void C( LoginPanelElements elements )
    {
        SetupTextures( elements );
    }

    public static void C( MissionsPanelElements elements )
    {
        SetupTextures( elements );
    }
}
