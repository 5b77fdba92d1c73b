/*
 * Creates one button and label per marketplace item of the player's side when the panel is built,
 * and adds or removes none afterwards. Update places every entry again each frame from the panel's
 * current centre and background size, so the layout follows the panel. A click goes through
 * OnEntryClick, which hands that entry's category and item to the subscribers.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The upgrades list: one named button per building (top row) and per warrior (bottom row) of the
/// player's side. A click raises MarketplaceItemSelected with the item and its category, and the
/// shared panels then open the shop on it.
/// </summary>
public class UpgradesPanel : Panel
{
	private readonly List<Entry> m_entries = new List<Entry>();

	public event Action<EMarketplaceItemCategory, EMarketplaceItem> MarketplaceItemSelected;

	public UpgradesPanel(Stage stage, CommonElements commonElements, SharedPanelsElements sharedElements, FastTexture texBtnClose, int nDepth)
		: base(stage, commonElements, (FixedPoint)600 * Stage.FixNoStretch, (FixedPoint)300 * Stage.FixNoStretch, stage.Game.SharedState.Texts.GetText("Upgrades"), texBtnClose, nDepth)
	{
		AddRow(commonElements, EMarketplaceItemCategory.Buildings, 0, nDepth);
		AddRow(commonElements, EMarketplaceItemCategory.Warriors, 1, nDepth);
	}

	private void AddRow(CommonElements commonElements, EMarketplaceItemCategory eCategory, int nRow, int nDepth)
	{
		// An empty list leaves that row without buttons. Each entry keeps its row's length for
		// spacing.
		EMarketplaceItem[] items = MarketplaceItems.GetByCategory(eCategory, SharedState.Side);
		for (int i = 0; i < items.Length; ++i)
		{
			Sprite2D sprite = World.Sprites.Create();
			sprite.Texture = commonElements.m_texBtnEmpty[(int)EButton.ColourRedActive];
			sprite.ResizeToTextureFixNoStretch();
			sprite.Depth = nDepth + 2;

			Text label = World.Texts.Create();
			label.Font = commonElements.FontSmall;
			label.Depth = nDepth + 3;
			label.Value = new ItemUpgrade(SharedState.Texts, items[i]).Name;
			label.ResizeToFitTextFixNoStretch();

			var entry = new Entry(eCategory, items[i], ButtonFactory.CreateMainMenuButton(sprite), label, nRow, i, items.Length);
			// entry is declared inside the loop body, so each lambda captures its own entry and
			// reports its own button's item.
			entry.Button.OnClickEvent += (sender, e) => OnEntryClick(entry);
			RelatedButtons.Add(entry.Button);
			m_entries.Add(entry);
		}
	}

	private void OnEntryClick(Entry entry)
	{
		// The delegate is read once, so the null check and the call use the same one. With no
		// subscriber, a click does nothing.
		Action<EMarketplaceItemCategory, EMarketplaceItem> handler = MarketplaceItemSelected;
		if (handler != null)
		{
			handler(entry.Category, entry.Item);
		}
	}

	public override void Update(FixedPoint fDeltaTime)
	{
		base.Update(fDeltaTime);

		FixedVector2 centre = CenterPos;
		FixedPoint width = SpritePanelBackground.Width;
		FixedPoint height = SpritePanelBackground.Height;
		foreach (Entry entry in m_entries)
		{
			// A row of n buttons splits the width into n + 1 gaps. With three items, step is width
			// / 4, and the buttons sit at centre.x - width/4, centre.x and centre.x + width/4. Row
			// 0 is at centre.y - 0.2 * height and row 1 at centre.y + 0.2 * height.
			FixedPoint step = width / (FixedPoint)(entry.RowLength + 1);
			FixedVector2 pos = new FixedVector2(
				centre.x - width * (FixedPoint)0.5f + step * (FixedPoint)(entry.Column + 1),
				centre.y - height * (FixedPoint)0.2f + height * (FixedPoint)0.4f * (FixedPoint)entry.Row);
			entry.Button.SetPositionForAllStates(pos);
			entry.Button.UpdateSurface();
			entry.Label.CenterPos = pos;
		}
	}

	private sealed class Entry
	{
		public readonly EMarketplaceItemCategory Category;
		public readonly EMarketplaceItem Item;
		public readonly Button Button;
		public readonly Text Label;
		public readonly int Row;
		public readonly int Column;
		public readonly int RowLength;

		public Entry(EMarketplaceItemCategory eCategory, EMarketplaceItem eItem, Button button, Text label, int nRow, int nColumn, int nRowLength)
		{
			Category = eCategory;
			Item = eItem;
			Button = button;
			Label = label;
			Row = nRow;
			Column = nColumn;
			RowLength = nRowLength;
		}
	}
}
