/*
 * Shows the side-specific list of spells and enchantments for the player to choose from. It builds
 * one Powerup per slot from the item manager's data and slides in from the right of the screen.
 * Two extra button groups (start gameplay and powerups) follow the panel's visibility. A click in
 * either group resets both groups. Timers, selection state and gold refunds are kept in step with
 * SharedState, and each Update moves every Powerup along with the panel.
 */
using System;
using System.Collections.Generic;

public class PowerupsPanel : Panel
{
	protected readonly CommonElements m_commonElements;
	
	protected PowerupsPanel( Stage stage, CommonElements commonElements, SharedPanelsElements sharedPanelElements, int nDepth )
		: base( stage, commonElements, (FixedPoint)( 670 ) * Stage.FixNoStretch, (FixedPoint)( 338 ) * Stage.FixNoStretch, stage.Game.SharedState.Texts.GetText( "ChooseYourSpells" ), commonElements.m_texBtnX, nDepth )
	{
		m_commonElements = commonElements;
		
		StartGameplayButtons = new RelatedButtons( m_game.Stylus, m_game.SoundPlayer );
		StartGameplayButtons.OnClickEvent += ResetRelatedButtons;
		stage.UpdateEvent += StartGameplayButtons.Update;
		
		PowerupButtons = new RelatedButtons( m_game.Stylus, m_game.SoundPlayer );
		PowerupButtons.OnClickEvent += ResetRelatedButtons;
		stage.UpdateEvent += PowerupButtons.Update;
		
		TexPowerupPics = sharedPanelElements.m_texPowerupPics;
		TexPowerupsPanelPics = sharedPanelElements.m_texPowerupsPanelPics;

		Powerups = new List<Powerup>();

		// Order and the other side each get their own item order. Slot index i picks spellList[i],
		// so MaxPowerups must not exceed the array length.
		EMarketplaceItem[] spellList = SharedState.Side == ESide.Order ?
			new EMarketplaceItem[]{
				EMarketplaceItem.Spell_Sprint,
				EMarketplaceItem.Spell_Might,
				EMarketplaceItem.Spell_Heal,
				EMarketplaceItem.Spell_Duplicate,
				EMarketplaceItem.Enchantment_Repair,
				EMarketplaceItem.Enchantment_DoubleEffort,
				EMarketplaceItem.Enchantment_Armour,
				EMarketplaceItem.Enchantment_Explosives } :
			new EMarketplaceItem[]{
				EMarketplaceItem.Spell_Berserker,
				EMarketplaceItem.Spell_StoneSkin,
				EMarketplaceItem.Spell_Invisibility,
				EMarketplaceItem.Spell_Reanimate,
				EMarketplaceItem.Enchantment_PatchUp,
				EMarketplaceItem.Enchantment_Fear,
				EMarketplaceItem.Enchantment_Spikes,
				EMarketplaceItem.Enchantment_Overwork };

		for( int i = 0; i < Global.Consts.Campaign.MaxPowerups; ++i )
		{
			var spellItem = spellList[ i ];
			
			var spellData = (SpellItemData)SharedState.ItemManager.GetItemData( spellItem );
			Gold cost = spellData.CostGold;
			int costTimeMinutes = spellData.TimeTillFree;
			Stars starsRequired = spellData.StarsRequired;
			
			Diamonds diamondCost = new Diamonds( -starsRequired.GetUnsafeInt(), 2*starsRequired.GetUnsafeInt(), "-1", Global.Consts.SafeInts.Stars.PosInfinity );
			
			// Available items replace the stars requirement and diamond cost with fixed values.
			if ( SharedState.ItemManager.GetItemData( spellItem ).Available )
			{
				starsRequired = new Stars( 4, -4, "-1", "1" );
				diamondCost = new Diamonds( 8, -8, "-1", "1" );
			}
			
			// Clamps to FixedPoint.MaxValue so a very old last-use time cannot overflow the
			// FixedPoint conversion.
			TimeSpan secondsSinceLastBought = DateTime.Now - spellData.LastUseDateTime;
			FixedPoint secondsSinceLastBought2 = ( secondsSinceLastBought.TotalSeconds <= FixedPoint.MaxValue.ToDouble() ) ? (FixedPoint)secondsSinceLastBought.TotalSeconds : FixedPoint.MaxValue;
			Powerup powerup = new Powerup( m_game, m_commonElements, this, spellItem, i, starsRequired, cost, diamondCost, costTimeMinutes, secondsSinceLastBought2, nDepth + 2 );
			Powerups.Add( powerup );
		}
		
		// These replace the positions the base constructor set. The sprite, already placed at the
		// base hidden position, moves to the new path on the next Update.
		HiddenPanelPos = new FixedVector2( (FixedPoint)( Stage.ScreenWidth * 1.5f ), (FixedPoint)( 270 ) * Stage.FixY );
		VisiblePanelPos = new FixedVector2( (FixedPoint)( Stage.ScreenWidth / 2 ), (FixedPoint)( 270 ) * Stage.FixY );
	}
	
	public RelatedButtons PowerupButtons { get; private set; }
	
	public RelatedButtons StartGameplayButtons { get; private set; }
	
	public FastTexture[] TexPowerupPics { get; private set; }
	
	public FastTexture[] TexPowerupsPanelPics { get; private set; }
	
	public List<Powerup> Powerups { get; private set; }
	
	/// <summary>
	/// True only for the Order side on map 1 outside multiplayer; in that case Repair is treated as
	/// free by IsSpellFree.
	/// </summary>
	protected bool ForceRepairSelect
	{
		get
		{
			return
				SharedState.Side == ESide.Order &&
				SharedState.MapNumber == 1 &&
				SharedState.GameType != EGameType.Multiplayer;
		}
	}
	
	public void UpdateStartButtonsAvailability()
	{
		StartGameplayButtons.Active = Visible;
	}
	
	public bool IsSpellFree( EMarketplaceItem eSpell )
	{
		return ForceRepairSelect && eSpell == EMarketplaceItem.Enchantment_Repair;
	}
	
	public void ReturnAllSoldSpells()
	{
		RefundAndClearSelectedSpells(SharedState);
		
		ResetAllPowerupSelectedAndSoldFlags();
	}
	
	/// <summary>
	/// Static, so the refund can run from SharedState alone. Each entry with a positive gold cost
	/// is returned to PlayerGold, reported as earned currency and taken off GoldSpentOnPowerups.
	/// Zero-cost entries are skipped but still cleared.
	/// </summary>
	public static void RefundAndClearSelectedSpells(SharedState sharedState)
	{
		foreach( var kp in sharedState.SelectedSpellsWithCostsInGold )
		{
			Gold goldCost = kp.Value;
			if( goldCost.IsPositiveNonZero() )
			{
				sharedState.PlayerGold.Add( goldCost );
				Game.Wrappers.OnEarningGameCurrency( goldCost );
				sharedState.GoldSpentOnPowerups.Sub( goldCost );
			}
		}
		
		sharedState.SelectedSpellsWithCostsInGold.Clear();
	}
	
	void ResetAllPowerupSelectedAndSoldFlags()
	{
		for ( int i = 0; i < Global.Consts.Campaign.MaxPowerups; ++i )
		{
			Powerups[ i ].Selected = false;
			Powerups[ i ].Sold = false;
		}
	}
	
	/// <summary>
	/// Only slots whose StarsRequired is zero are refreshed. A free Repair uses a fixed gold value
	/// and no wait.
	/// </summary>
	public void UpdatePowerupTimers()
	{
		for ( int i = 0; i < Global.Consts.Campaign.MaxPowerups; ++i )
		{
			if ( Powerups[ i ].StarsRequired.IsZero() )
			{
				bool bFree = IsSpellFree( Powerups[ i ].EMarketItem );
				var spellData = (SpellItemData)SharedState.ItemManager.GetItemData( Powerups[ i ].EMarketItem );
				Gold cost = !bFree ? spellData.CostGold : new Gold( 6, -6, "-1", "1" );
				int costTimeMinutes = !bFree ? spellData.TimeTillFree : 0;
				
				// A selection that has not yet been paid for is dropped once the spell carries a
				// positive cost or a waiting time.
				if ( Powerups[ i ].Selected && !Powerups[ i ].Sold )
				{
					if ( cost.IsPositiveNonZero() || costTimeMinutes != 0 )
					{
						Powerups[ i ].Selected = false;
					}
				}
				
				TimeSpan secondsSinceLastBought = DateTime.Now - spellData.LastUseDateTime;
				FixedPoint secondsSinceLastBought2 = ( secondsSinceLastBought.TotalSeconds <= FixedPoint.MaxValue.ToDouble() ) ? (FixedPoint)secondsSinceLastBought.TotalSeconds : FixedPoint.MaxValue;
				Powerups[ i ].UpdateTimer( cost, costTimeMinutes, secondsSinceLastBought2 );
			}
		}
	}
	
	void ResetRelatedButtons(object sender, EventArgs e)
	{
		StartGameplayButtons.Reset();
		PowerupButtons.Reset();
	}
	
	/// <summary>
	/// Does not call the base version, so only these steps run on a visibility change. The Visible
	/// setter still toggles RelatedButtons itself.
	/// </summary>
	protected override void OnVisibilityChanged()
	{
		PowerupButtons.Active = Visible;
		
		UpdateStartButtonsAvailability();
		
		UnlockAvailableSpells();
	}
	
	/// <summary>
	/// Runs on every show and hide, so items that became Available since the panel was built get
	/// unlocked without their costs being recalculated.
	/// </summary>
	void UnlockAvailableSpells()
	{
		foreach ( var spellLocked in Powerups )
		{
			if( SharedState.ItemManager.GetItemData( spellLocked.EMarketItem ).Available )
			{
				spellLocked.UnlockWithNoCostChange();
			}
		}
	}

	public bool IsRepairSelected()
	{
		foreach ( var powerup in Powerups )
		{
			if ( powerup.EMarketItem == EMarketplaceItem.Enchantment_Repair && powerup.Selected )
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The base update moves the panel first, so each Powerup is laid out against this frame's
	/// CenterPos.
	/// </summary>
	public override void Update( FixedPoint fDeltaTime )
	{
		base.Update( fDeltaTime );
		for ( int i = 0; i < Global.Consts.Campaign.MaxPowerups; ++i )
		{
			Powerups[ i ].Update( CenterPos, fDeltaTime );
		}
	}
}
