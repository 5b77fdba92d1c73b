using System;
using UnityEngine;

/// <summary>
/// The pre-battle offer to supercharge one item for diamonds: the item's picture, name and
/// description, and a buy button with the diamond price (Global.Consts.SuperOfferPanel.PriceDiamonds).
/// The battle GUI wires the buy and close buttons; Update lays the parts out around the panel.
/// </summary>
public class SuperchargedOfferPanel : Panel
{
	private readonly ShopElements m_shopElements;
	private readonly Texts m_texts;
	private readonly Sprite2D m_spriteItem;
	private readonly InfoText m_textDescription;
	private EMarketplaceItem m_selectedItem;

	/// <summary>Depths: picture and button at +2, the price and description at +3.</summary>
	public SuperchargedOfferPanel(Stage stage, CommonElements commonElements, int nDepth, ShopElements shopElements, EMarketplaceItem eItem)
		: base(stage, commonElements, (FixedPoint)540 * Stage.FixNoStretch, (FixedPoint)300 * Stage.FixNoStretch, " ", commonElements.m_texBtnX, nDepth)
	{
		m_shopElements = shopElements;
		m_texts = SharedState.Texts;

		m_spriteItem = World.Sprites.Create();
		m_spriteItem.Depth = nDepth + 2;

		Color colour = SharedState.Side == ESide.Order ? Global.Consts.UI.FontColour.OrderMenuInfoTextColour : Global.Consts.UI.FontColour.ChaosMenuInfoTextColour;
		m_textDescription = new InfoText(World, commonElements.FontSmall, (FixedPoint)0.8f, nDepth + 3, EHorizontalAlignment.Left);
		m_textDescription.SetColour(colour);

		BtnBuyWithDiamonds = new PriceButton(World, commonElements, Global.Consts.SuperOfferPanel.PriceDiamonds.GetUnsafeInt(), nDepth + 2);
		RelatedButtons.Add(BtnBuyWithDiamonds.Button);

		SelectedItem = eItem;
	}

	public PriceButton BtnBuyWithDiamonds { get; private set; }

	/// <summary>The offered item; setting it shows its picture, name and description.</summary>
	public EMarketplaceItem SelectedItem
	{
		get { return m_selectedItem; }
		set
		{
			m_selectedItem = value;
			var upgrade = new ItemUpgrade(m_texts, value);
			Title = upgrade.Name;
			m_spriteItem.Texture = Shop.GetItemMainTexture(m_shopElements.m_texShopItemPics, value, true);
			m_spriteItem.ResizeToTextureFixNoStretch();
			m_textDescription.SetText(
				CenterPos,
				new FixedVector2(SpritePanelBackground.Width * (FixedPoint)0.5f, SpritePanelBackground.Height * (FixedPoint)0.6f),
				upgrade.DescriptionsText);
		}
	}

	public override void Update(FixedPoint fDeltaTime)
	{
		base.Update(fDeltaTime);

		FixedVector2 centre = CenterPos;
		FixedPoint width = SpritePanelBackground.Width;
		FixedPoint height = SpritePanelBackground.Height;
		m_spriteItem.CenterPos = new FixedVector2(centre.x - width * (FixedPoint)0.25f, centre.y);
		m_textDescription.Position = new FixedVector2(centre.x + width * (FixedPoint)0.2f, centre.y - height * (FixedPoint)0.1f);
		BtnBuyWithDiamonds.Place(new FixedVector2(centre.x + width * (FixedPoint)0.2f, centre.y + height * (FixedPoint)0.3f));
	}

	/// <summary>A button on the empty button background with the diamond icon and the price.</summary>
	public sealed class PriceButton
	{
		private readonly LabelWithPrice m_price;

		public PriceButton(World world, CommonElements commonElements, int nPrice, int nDepth)
		{
			Sprite2D sprite = world.Sprites.Create();
			sprite.Texture = commonElements.m_texBtnEmpty[(int)EButton.ColourRedActive];
			sprite.ResizeToTextureFixNoStretch();
			sprite.Depth = nDepth;
			Button = ButtonFactory.CreateMainMenuButton(sprite);
			m_price = new LabelWithPrice(world, commonElements.m_texCurrency[(int)ECurrency.Diamonds], commonElements.FontSmall, Color.white, nPrice, nDepth + 1);
		}

		public Button Button { get; private set; }

		internal void Place(FixedVector2 position)
		{
			Button.SetPositionForAllStates(position);
			Button.UpdateSurface();
			m_price.CenterPos = position;
		}
	}
}
