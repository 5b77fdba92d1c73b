using System;
using System.Collections.Generic;
using UnityEngine;
using App.Battle2;

/// <summary>
/// The upgrades shop: one marketplace item per page (picture, name, its stats with their levels, a
/// description and a buy button). The centre shop pages through its ShopInput items by swipes or by
/// the navigation row; the left and right shops are locked to it and show the neighbouring items.
/// The buy button unlocks a locked item for diamonds, or buys the next level of the selected stat
/// for gold; when the balance is short it raises OutOfDiamondsEvent or OutOfGoldEvent instead.
/// </summary>
public class Shop : Panel
{
	private readonly ShopElements m_shopElements;
	private readonly Sprite2D m_spriteItem;
	private readonly List<Text> m_textStats = new List<Text>();
	private readonly InfoText m_textDescription;
	private readonly Sprite2D m_spriteBuy;
	private readonly Text m_textPrice;
	private readonly int m_nDepth;
	private readonly FixedVector2 m_homePos;

	private Shop m_master;
	private FixedVector2 m_masterOffset;
	private EMarketplaceItem m_selectedItem = EMarketplaceItem.Unknown;

	public event EventHandler OutOfGoldEvent;
	public event EventHandler OutOfDiamondsEvent;

	/// <summary>
	/// Depths: the picture, stats and buy button at +2, the price and navigation at +3. A null click
	/// sound leaves the buttons silent (the side shops).
	/// </summary>
	public Shop(Stage stage, CommonElements commonElements, SharedPanelsElements sharedElements, int nDepth, ShopElements shopElements, AudioClip sndClick)
		: base(stage, commonElements, (FixedPoint)600 * Stage.FixNoStretch, (FixedPoint)340 * Stage.FixNoStretch, " ", commonElements.m_texBtnX, nDepth)
	{
		m_shopElements = shopElements;
		m_nDepth = nDepth;

		m_spriteItem = World.Sprites.Create();
		m_spriteItem.Depth = nDepth + 2;

		for (int i = 0; i < 4; ++i)
		{
			Text text = World.Texts.Create();
			text.Font = commonElements.FontSmall;
			text.Depth = nDepth + 2;
			text.Colour = InfoColour;
			m_textStats.Add(text);
		}

		m_textDescription = new InfoText(World, commonElements.FontSmall, (FixedPoint)0.8f, nDepth + 2, EHorizontalAlignment.Left);
		m_textDescription.SetColour(InfoColour);

		m_spriteBuy = World.Sprites.Create();
		m_spriteBuy.Texture = commonElements.m_texBtnEmpty[(int)EButton.ColourRedActive];
		m_spriteBuy.ResizeToTextureFixNoStretch();
		m_spriteBuy.Depth = nDepth + 2;
		BtnBuy = ButtonFactory.CreateMainMenuButton(m_spriteBuy);
		BtnBuy.OnClickEvent += OnBuyClick;
		RelatedButtons.Add(BtnBuy);
		RelatedButtons.DefaultClickSound = sndClick;

		m_textPrice = World.Texts.Create();
		m_textPrice.Font = commonElements.FontSmall;
		m_textPrice.Depth = nDepth + 3;

		m_homePos = VisiblePanelPos;
		ShopInput = new ShopSwipeController(this, m_game, m_game.Stylus, MarketplaceItems.BuildingsAndWarriors(SharedState.Side));
		ShopNavigation = new Navigation(this);
		SelectedStatNum = -1;
	}

	public Button BtnBuy { get; private set; }

	public ShopSwipeController ShopInput { get; private set; }

	public Navigation ShopNavigation { get; private set; }

	/// <summary>The row of the selected stat, or a negative number when none is selected.</summary>
	public int SelectedStatNum { get; set; }

	/// <summary>The item on show (F under the letter name).</summary>
	public EMarketplaceItem SelectedItem
	{
		get { return m_selectedItem; }
		set
		{
			m_selectedItem = value;
			M();
		}
	}

	public new EMarketplaceItem F
	{
		get { return m_selectedItem; }
		set { m_selectedItem = value; }
	}

	/// <summary>The show duration, which the swipe shortens while paging over near items.</summary>
	public FixedPoint G
	{
		get { return ShowPanelDuration; }
		set { ShowPanelDuration = value; }
	}

	public ItemData SelectedItemData
	{
		get { return SharedState.ItemManager.GetItemData(m_selectedItem); }
	}

	private Color InfoColour
	{
		get { return SharedState.Side == ESide.Order ? Global.Consts.UI.FontColour.OrderMenuInfoTextColour : Global.Consts.UI.FontColour.ChaosMenuInfoTextColour; }
	}

	/// <summary>
	/// The item picture from the shop's picture table: two pictures per item (enabled, then
	/// disabled), in the order of the item's side list of buildings and warriors.
	/// </summary>
	public static FastTexture GetItemMainTexture(FastTexture[] texPics, EMarketplaceItem eItem, bool bEnabled)
	{
		int index = Array.IndexOf(MarketplaceItems.BuildingsAndWarriors(ESide.Order), eItem);
		if (index < 0)
		{
			index = Array.IndexOf(MarketplaceItems.BuildingsAndWarriors(ESide.Chaos), eItem);
		}
		return texPics[index * 2 + (bEnabled ? 0 : 1)];
	}

	/// <summary>Keeps this shop at the master's centre plus the offset (the side shops).</summary>
	public void LockToMasterPanel(Shop master, FixedVector2 offset)
	{
		m_master = master;
		m_masterOffset = offset;
		RelatedButtons.Active = false;
	}

	/// <summary>The shop's own visible position, where a drag or a page shift settles.</summary>
	public FixedVector2 GetHomePanelPos()
	{
		return m_homePos;
	}

	/// <summary>The stat row under the point, or -1.</summary>
	public int GetStatNumAt(FixedVector2 point)
	{
		for (int i = 0; i < m_textStats.Count; ++i)
		{
			Text text = m_textStats[i];
			if (text.Alpha > (FixedPoint)0
			    && MathFixed.Abs(point.x - text.CenterPos.x) <= text.Width * (FixedPoint)0.5f
			    && MathFixed.Abs(point.y - text.CenterPos.y) <= text.Height * (FixedPoint)0.5f)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>Whether the point lies on the item picture.</summary>
	public bool IsPointOnItem(FixedVector2 point)
	{
		return m_spriteItem.IsPointWithinArea((int)point.x, (int)point.y);
	}

	/// <summary>Shows the selected stat's description, or the item's when no stat is selected.</summary>
	public void ShowSelectedDescription()
	{
		var upgrade = new ItemUpgrade(SharedState.Texts, m_selectedItem);
		bool bStat = SelectedStatNum >= 0 && SelectedStatNum < upgrade.StatDescriptions.Count;
		m_textDescription.SetText(bStat ? upgrade.StatDescriptions[SelectedStatNum] : upgrade.DescriptionsText);
		UpdateLayout();
	}

	/// <summary>Fills the page from the selected item: picture, name, stat rows, description and price.</summary>
	public void M()
	{
		ItemData data = SelectedItemData;
		var upgrade = new ItemUpgrade(SharedState.Texts, m_selectedItem);
		var upgradable = data as UpgradableItemData;

		m_spriteItem.Texture = GetItemMainTexture(m_shopElements.m_texShopItemPics, m_selectedItem, data.Available);
		m_spriteItem.ResizeToTextureFixNoStretch();

		if (m_textTitle != null)
		{
			Title = upgrade.Name;
		}

		for (int i = 0; i < m_textStats.Count; ++i)
		{
			Text text = m_textStats[i];
			if (i < upgrade.StatTitles.Count)
			{
				UpgradableItemData.StatEntry entry = GetStatEntry(upgrade, upgradable, i);
				int level = entry != null ? entry.Level : 0;
				text.Value = upgrade.StatTitles[i] + " " + (level + 1);
				text.Alpha = (FixedPoint)(i == SelectedStatNum ? 1f : 0.6f);
			}
			else
			{
				text.Value = string.Empty;
				text.Alpha = (FixedPoint)0;
			}
			text.ResizeToFitTextFixNoStretch();
		}

		GameCurrency price = GetPrice(data, upgrade, upgradable);
		m_textPrice.Value = price != null ? price.GetUnsafeInt().ToString() : string.Empty;
		m_textPrice.ResizeToFitTextFixNoStretch();
		BtnBuy.Active = Visible && m_master == null && price != null;

		m_textDescription.SetText(upgrade.DescriptionsText);
		ShopNavigation.Refresh();
		UpdateLayout();
	}

	/// <summary>
	/// The price of the buy button: the diamond unlock price of a locked item, else the gold price of
	/// the selected stat's next level; null when there is nothing to buy.
	/// </summary>
	private GameCurrency GetPrice(ItemData data, ItemUpgrade upgrade, UpgradableItemData upgradable)
	{
		if (!data.Available)
		{
			return upgrade.UnlockPriceDiamonds;
		}
		UpgradableItemData.StatEntry entry = GetStatEntry(upgrade, upgradable, SelectedStatNum);
		if (entry == null)
		{
			return null;
		}
		Gold[] prices = upgrade.StatPricesGold[SelectedStatNum];
		return entry.Level < prices.Length ? prices[entry.Level] : null;
	}

	/// <summary>The item's level entry for stat row n, or null (no upgradable item, no such row or stat).</summary>
	private static UpgradableItemData.StatEntry GetStatEntry(ItemUpgrade upgrade, UpgradableItemData upgradable, int n)
	{
		if (upgradable == null || n < 0 || n >= upgrade.StatTypes.Count)
		{
			return null;
		}
		return upgradable.GetStat(upgrade.StatTypes[n]);
	}

	private void OnBuyClick(object sender, EventArgs e)
	{
		ItemData data = SelectedItemData;
		var upgrade = new ItemUpgrade(SharedState.Texts, m_selectedItem);
		var upgradable = data as UpgradableItemData;

		if (!data.Available)
		{
			Diamonds price = upgrade.UnlockPriceDiamonds;
			if (SharedState.PlayerDiamonds.IsLessThan(price))
			{
				OutOfDiamondsEvent.SafeRaise(this);
				return;
			}
			SharedState.PlayerDiamonds.Sub(price);
			Wrappers.OnSpendingGameCurrency(price);
			m_game.MainServerCommunications.SendIngameTransactionMessage("Shop", "Unlock", "Item", upgrade.Name, price.GetInverted());
			data.Available = true;
		}
		else
		{
			Gold price = GetPrice(data, upgrade, upgradable) as Gold;
			if (price == null)
			{
				return;
			}
			if (SharedState.PlayerGold.IsLessThan(price))
			{
				OutOfGoldEvent.SafeRaise(this);
				return;
			}
			SharedState.PlayerGold.Sub(price);
			Wrappers.OnSpendingGameCurrency(price);
			m_game.MainServerCommunications.SendIngameTransactionMessage("Shop", "Upgrade", upgrade.Name, upgrade.StatTitles[SelectedStatNum], price.GetInverted());
			GetStatEntry(upgrade, upgradable, SelectedStatNum).Level++;
		}

		M();
	}

	/// <summary>Places the page's parts around the panel centre.</summary>
	private void UpdateLayout()
	{
		FixedVector2 centre = CenterPos;
		FixedPoint width = SpritePanelBackground.Width;
		FixedPoint height = SpritePanelBackground.Height;

		m_spriteItem.CenterPos = new FixedVector2(centre.x - width * (FixedPoint)0.25f, centre.y - height * (FixedPoint)0.1f);

		for (int i = 0; i < m_textStats.Count; ++i)
		{
			m_textStats[i].CenterPos = new FixedVector2(centre.x + width * (FixedPoint)0.2f, centre.y - height * (FixedPoint)0.35f + height * (FixedPoint)0.12f * (FixedPoint)i);
		}

		m_textDescription.Position = new FixedVector2(centre.x + width * (FixedPoint)0.2f, centre.y + height * (FixedPoint)0.15f);

		FixedVector2 buyPos = new FixedVector2(centre.x + width * (FixedPoint)0.2f, centre.y + height * (FixedPoint)0.38f);
		BtnBuy.SetPositionForAllStates(buyPos);
		BtnBuy.UpdateSurface();
		m_textPrice.CenterPos = buyPos;

		ShopNavigation.Layout(new FixedVector2(centre.x, centre.y + height * (FixedPoint)0.5f));
	}

	protected override void OnVisibilityChanged()
	{
		base.OnVisibilityChanged();
		M();
	}

	public override void Update(FixedPoint fDeltaTime)
	{
		if (m_master != null)
		{
			// A locked shop only follows its master; the master pages it.
			CenterPos = m_master.CenterPos + m_masterOffset;
		}
		else
		{
			base.Update(fDeltaTime);
			if (Visible)
			{
				ShopInput.HandleInput(fDeltaTime);
			}
		}
		UpdateLayout();
	}

	/// <summary>
	/// The row of item thumbnails under the shop (one per ShopInput item, the shown one opaque). A
	/// tap on a thumbnail sets D, the index the swipe controller then pages to.
	/// </summary>
	public sealed class Navigation
	{
		private readonly Shop m_shop;
		private readonly List<Sprite2D> m_thumbnails = new List<Sprite2D>();

		internal Navigation(Shop shop)
		{
			m_shop = shop;
			MarketplaceItemCategory = EMarketplaceItemCategory.BuildingsAndWarriors;
		}

		public EMarketplaceItemCategory MarketplaceItemCategory { get; set; }

		/// <summary>The index of the item to page to.</summary>
		public int D { get; private set; }

		/// <summary>Whether the point is on a thumbnail; if so, D becomes its index.</summary>
		public bool C(FixedVector2 point)
		{
			if (m_shop.m_master != null)
			{
				return false;
			}
			for (int i = 0; i < m_thumbnails.Count; ++i)
			{
				if (m_thumbnails[i].IsPointWithinArea((int)point.x, (int)point.y))
				{
					D = i;
					return true;
				}
			}
			return false;
		}

		internal void Refresh()
		{
			if (m_shop.m_master != null)
			{
				return;
			}
			EMarketplaceItem[] items = m_shop.ShopInput.AllItems;
			while (m_thumbnails.Count > items.Length)
			{
				m_shop.World.Sprites.Destroy(m_thumbnails[m_thumbnails.Count - 1]);
				m_thumbnails.RemoveAt(m_thumbnails.Count - 1);
			}
			while (m_thumbnails.Count < items.Length)
			{
				Sprite2D sprite = m_shop.World.Sprites.Create();
				sprite.Depth = m_shop.m_nDepth + 3;
				m_thumbnails.Add(sprite);
			}
			for (int i = 0; i < items.Length; ++i)
			{
				bool bAvailable = m_shop.SharedState.ItemManager.GetItemData(items[i]).Available;
				m_thumbnails[i].Texture = GetItemMainTexture(m_shop.m_shopElements.m_texShopItemPics, items[i], bAvailable);
				m_thumbnails[i].ResizeToTextureFixNoStretch();
				m_thumbnails[i].Scale = (FixedPoint)0.3f;
				m_thumbnails[i].Alpha = (FixedPoint)(items[i] == m_shop.m_selectedItem ? 1f : 0.5f);
			}
		}

		internal void Layout(FixedVector2 centre)
		{
			FixedPoint step = m_shop.SpritePanelBackground.Width / (FixedPoint)(m_thumbnails.Count + 1);
			for (int i = 0; i < m_thumbnails.Count; ++i)
			{
				m_thumbnails[i].CenterPos = new FixedVector2(centre.x - m_shop.SpritePanelBackground.Width * (FixedPoint)0.5f + step * (FixedPoint)(i + 1), centre.y);
			}
		}
	}
}

/// <summary>
/// The shop's letter methods F() and F(Point), which C# cannot declare beside its property F.
/// </summary>
public static class ShopLetters
{
	/// <summary>Shows the selected stat's (or the item's) description.</summary>
	public static void F(this Shop shop)
	{
		shop.ShowSelectedDescription();
	}

	/// <summary>Whether the point lies on the item picture.</summary>
	public static bool F(this Shop shop, FixedVector2 point)
	{
		return shop.IsPointOnItem(point);
	}
}
