/*
 * Shows one powerup slot of a marketplace panel. The constructor creates the icon, frame, badges,
 * glow, sparkles, price tag, selection mark and three texts, and registers a button built on the
 * icon with the panel. It then lays the parts out with G() and attaches most of them to the icon.
 * The gold price is derived from costGold, steps and discount, both here and in C(int, int, ZP).
 * Each frame, C(BQ, ZP) moves the icon with the panel and refreshes alphas and the glow animation
 * driven by m_costCounter. On each counter cycle while a gold cost remains, it lowers CostGold and
 * lays the price out again. DKGold, DKDiamonds and DKStars wrap the int fields behind the cost and
 * star properties.
 */
using UnityEngine;

namespace A
{
	public sealed class DK
	{
		private readonly DC m_world;

		private readonly WM m_texts;

		private readonly DG m_panel;

		private readonly TB m_icon;

		private readonly TB m_starsBadge;

		private readonly TB m_priceTag;

		private readonly TB m_frame;

		private readonly TB m_background;

		private readonly TB m_goldIcon;

		private readonly TB m_selection;

		private readonly TB m_glow;

		private readonly TB m_sparkleLeft;

		private readonly TB m_sparkleRight;

		private readonly WB m_goldText;

		private readonly WB m_starsText;

		private readonly WB m_spellText;

		private readonly ESide m_side;

		private BQ m_buttonOffset;

		/// <summary>
		/// Holds the parts registered against m_icon at the end of the constructor; G() and C(BQ,
		/// ZP) call its D() after moving m_icon.
		/// </summary>
		private readonly OJ m_attachments = new OJ();

		private int m_stepCount;

		private readonly ZD m_button;

		/// <summary>
		/// Its C value is seeded from the cost and drives the glow rotation and sparkle animation;
		/// IncrementCycled in C(BQ, ZP) paces the price step-down.
		/// </summary>
		private readonly QM m_costCounter = new QM();

		/// <summary>
		/// Interval handed to IncrementCycled; it is ZP.MaxValue when the gold cost it was built
		/// from is zero.
		/// </summary>
		private ZP m_costTickInterval;

		private bool m_selected;

		private bool m_unlocked;

		private EMarketplaceItem m_marketItem;

		private int m_starsRequired;

		private int m_powerupNum;

		private int m_costGold;

		private int m_costDiamonds;

		private bool m_sold;

		public EMarketplaceItem EMarketItem
		{
			get
			{
				return m_marketItem;
			}
			private set
			{
				m_marketItem = value;
			}
		}

		public DKStars StarsRequired
		{
			get
			{
				return m_starsRequired;
			}
			private set
			{
				m_starsRequired = value;
			}
		}

		public bool IsSelected
		{
			get
			{
				return m_selected;
			}
			set
			{
				m_selected = value;
				UpdateSpellText();
			}
		}

		/// <summary>IsSelected under the name SharedPanels uses.</summary>
		public bool Selected
		{
			get { return IsSelected; }
			set { IsSelected = value; }
		}

		/// <summary>C() (the spell's name) under the name SharedPanels uses.</summary>
		public string GetName()
		{
			return C();
		}

		/// <summary>E() (unlock, no stars, no gold cost) under the name SharedPanels uses.</summary>
		public void UnlockAndZeroOutCost()
		{
			E();
		}

		public int PowerupNum
		{
			get
			{
				return m_powerupNum;
			}
			private set
			{
				m_powerupNum = value;
			}
		}

		public DKGold CostGold
		{
			get
			{
				return m_costGold;
			}
			private set
			{
				m_costGold = value;
			}
		}

		public DKDiamonds CostDiamonds
		{
			get
			{
				return m_costDiamonds;
			}
			set
			{
				m_costDiamonds = value;
			}
		}

		public bool IsUnlocked
		{
			get
			{
				return m_unlocked;
			}
			set
			{
				m_unlocked = value;
				UpdateSpellText();
			}
		}

		public bool Sold
		{
			get
			{
				return m_sold;
			}
			set
			{
				m_sold = value;
			}
		}

		public DK(Game game, CommonElements common, DG panel, EMarketplaceItem item, int powerupNum, int starsRequired, int costGold, int costDiamonds, int steps, ZP discount, int layer)
		{
			m_world = game.World;
			m_texts = game.SharedState.Texts;
			Sold = (XQ.C(44932) != 0);
			m_panel = panel;
			EMarketItem = item;
			PowerupNum = powerupNum;
			m_stepCount = steps;
			StarsRequired = starsRequired;
			CostDiamonds = costDiamonds;
			// Zero or fewer steps give a zero cost; otherwise the cost comes from costGold, with
			// the discount capped at steps through EQ.Min. CostGold keeps its floor, 12 for a cost
			// of 12.7, and m_costCounter starts from the cost and that floor.
			ZP cost = (steps <= 0) ? ZP.D(0) : ZP.C(ZP.D(costGold), ZP.F(ZP.D(XQ.C(44936)), ZP.D(EQ.Min(discount, ZP.D(steps)), ZP.D(steps))));
			CostGold = EQ.FloorToInt(cost);
			m_costCounter.C = ZP.F(ZP.D(XQ.csv(44940)), ZP.F(cost, ZP.D(CostGold)));
			m_costTickInterval = ((costGold == 0) ? ZP.MaxValue : ZP.D(ZP.D(steps), ZP.D(costGold)));
			// Assigned to the field rather than IsUnlocked, because that setter calls
			// UpdateSpellText, which uses m_spellText before it is created further down.
			m_unlocked = (starsRequired == XQ.C(44944));
			m_side = Marketplace.GetMarketplaceItemSide(item);
			m_icon = m_world.Sprites.C<TB>();
			// panel.TexPowerupPics must have an entry at powerupNum.
			m_icon.Texture = panel.TexPowerupPics[powerupNum];
			m_icon.P();
			m_icon.set_G(ZP.D(XQ.csv(44948)));
			m_icon.set_E(layer + XQ.C(44952));
			m_background = m_world.Sprites.C<TB>();
			m_background.Texture = panel.TexPowerupsPanelPics[XQ.C(44956)];
			m_background.P();
			m_background.set_E(layer + XQ.C(44960));
			m_starsBadge = m_world.Sprites.C<TB>();
			m_starsBadge.Texture = panel.TexPowerupsPanelPics[XQ.C(44964)];
			m_starsBadge.P();
			m_starsBadge.set_E(layer + XQ.C(44968));
			m_starsText = m_world.Texts.C<WB>();
			m_starsText.Font = common.FontSmall;
			m_starsText.Text = StarsRequired.ToString();
			m_starsText.set_G(Global.Consts.Campaign.PowerupsPanel.StarsRequiredTextScale);
			m_starsText.set_F(Global.Consts.UI.FontColour.OrderStarsRequired);
			m_starsText.S();
			m_starsText.set_E(layer + XQ.C(44972));
			m_frame = m_world.Sprites.C<TB>();
			m_frame.Texture = panel.TexPowerupsPanelPics[XQ.C(44976)];
			m_frame.P();
			m_frame.set_E(layer);
			m_glow = m_world.Sprites.C<TB>();
			m_glow.Texture = panel.TexPowerupsPanelPics[XQ.C(44980)];
			m_glow.P();
			m_glow.set_E(layer + XQ.C(44984));
			m_sparkleLeft = m_world.Sprites.C<TB>();
			m_sparkleLeft.Texture = panel.TexPowerupsPanelPics[XQ.C(44988)];
			m_sparkleLeft.P();
			m_sparkleLeft.set_E(layer + XQ.C(44992));
			m_sparkleRight = m_world.Sprites.C<TB>();
			m_sparkleRight.Texture = panel.TexPowerupsPanelPics[XQ.C(44996)];
			m_sparkleRight.P();
			m_sparkleRight.set_E(layer + XQ.C(45000));
			m_priceTag = m_world.Sprites.C<TB>();
			m_priceTag.Texture = panel.TexPowerupsPanelPics[XQ.C(45004)];
			m_priceTag.P();
			m_priceTag.set_E(layer + XQ.C(45008));
			m_selection = m_world.Sprites.C<TB>();
			m_selection.Texture = panel.TexPowerupsPanelPics[XQ.C(45012)];
			m_selection.P();
			m_selection.set_E(layer + XQ.C(45016));
			m_goldIcon = m_world.Sprites.C<TB>();
			m_goldIcon.Texture = common.m_texCurrency[XQ.C(45020)];
			m_goldIcon.P();
			m_goldIcon.set_G(Global.Consts.Campaign.PowerupsPanel.GoldIconScale);
			m_goldIcon.set_E(layer + XQ.C(45024));
			m_goldText = m_world.Texts.C<WB>();
			m_goldText.Font = common.FontSmall;
			m_goldText.Text = costGold.ToString();
			m_goldText.set_G(Global.Consts.Campaign.PowerupsPanel.GoldTextScale);
			m_goldText.set_F(Global.Consts.UI.FontColour.OrderGoldCurrency);
			m_goldText.S();
			m_goldText.set_E(layer + XQ.C(45028));
			m_spellText = m_world.Texts.C<WB>();
			m_spellText.Font = common.FontSmall;
			m_spellText.set_G(Global.Consts.Campaign.PowerupsPanel.SpellTextScale);
			m_spellText.set_E(layer + XQ.C(45032));
			// Now that m_spellText exists, its text and colour can be set for the initial unlock
			// and selection state.
			UpdateSpellText();
			m_button = AE.E(m_icon);
			// The button carries PowerupNum in FloatValue.
			m_button.FloatValue = ZP.D(PowerupNum);
			m_panel.PowerupButtons.C(m_button);
			// G() places every part before the parts are attached. m_glow and both sparkles are
			// never attached, because UpdateGlow places them each frame.
			G();
			m_attachments.C(m_priceTag, m_icon);
			m_attachments.C(m_frame, m_icon);
			m_attachments.C(m_background, m_icon);
			m_attachments.C(m_selection, m_icon);
			m_attachments.C(m_starsText, m_icon);
			m_attachments.C(m_goldIcon, m_icon);
			m_attachments.C(m_starsBadge, m_icon);
			m_attachments.C(m_goldText, m_icon);
			m_attachments.C(m_spellText, m_icon);
		}

		/// <summary>
		/// Picks the name by item type: one table-selected type gives the spell type's name, and
		/// every other type gives the enchantment type's name.
		/// </summary>
		public string C()
		{
			EMarketplaceItemType itemType = Marketplace.GetMarketplaceItemType(EMarketItem);
			string result = ((int)itemType != XQ.C(44620)) ? Marketplace.GetEnchantmentType(EMarketItem).ToString() : Marketplace.GetSpellType(EMarketItem).ToString();
			return result;
		}

		/// <summary>
		/// Locked slots get the diamond colour and one fixed text; unlocked slots get the gold
		/// colour and a text that depends on m_selected. Both the IsSelected and IsUnlocked setters
		/// run this.
		/// </summary>
		private void UpdateSpellText()
		{
			m_spellText.set_F((!m_unlocked) ? Global.Consts.UI.FontColour.OrderDiamondsCurrency : Global.Consts.UI.FontColour.OrderGoldCurrency);
			m_spellText.Text = (!m_unlocked) ? m_texts.C(WQ.C(7604)) : ((!m_selected) ? m_texts.C(WQ.C(10171)) : m_texts.C(WQ.C(33129)));
			m_spellText.S();
			// The value read through get_H is capped by EQ.Min at SpellTextMaxWidth adjusted by
			// Stage.FixX, after S() has run on the new text.
			m_spellText.set_H(EQ.Min(m_spellText.get_H(), ZP.C(Global.Consts.Campaign.PowerupsPanel.SpellTextMaxWidth, Stage.FixX)));
		}

		/// <summary>
		/// Recomputes the price from the new costGold, steps and discount and reseeds
		/// m_costCounter. m_goldText is not touched here; the shown number changes when C(BQ, ZP)
		/// next lowers CostGold.
		/// </summary>
		public void C(int costGold, int steps, ZP discount)
		{
			m_stepCount = steps;
			ZP cost = (steps <= XQ.C(44624)) ? ZP.D(XQ.C(44628)) : ZP.C(ZP.D(costGold), ZP.D(ZP.F(ZP.D(steps), EQ.Min(discount, ZP.D(steps))), ZP.D(steps)));
			CostGold = EQ.FloorToInt(cost);
			m_costCounter.C = ZP.F(ZP.D(XQ.csv(44632)), ZP.F(cost, ZP.D(CostGold)));
			// A costGold at or below the threshold gets ZP.MaxValue, which avoids dividing by zero.
			m_costTickInterval = ((costGold <= XQ.C(44636)) ? ZP.MaxValue : ZP.D(ZP.D(m_stepCount), ZP.D(costGold)));
		}

		/// <summary>
		/// Locked and unlocked states take different table alphas: one set for the backdrop parts
		/// and one for the cost parts. The gold icon, gold text, glow and sparkles use their own
		/// table values when HasGoldCost is false, and m_spellText uses the backdrop alpha while
		/// locked.
		/// </summary>
		private void UpdateAlphas()
		{
			ZP alpha = ZP.D((!IsUnlocked) ? XQ.C(44644) : XQ.C(44640));
			ZP costAlpha = ZP.D((!IsUnlocked) ? XQ.C(44652) : XQ.C(44648));
			m_background.set_C(alpha);
			m_starsBadge.set_C(alpha);
			m_starsText.set_C(alpha);
			m_frame.set_C(costAlpha);
			m_priceTag.set_C(costAlpha);
			m_goldIcon.set_C((!HasGoldCost()) ? ZP.D(XQ.C(44656)) : costAlpha);
			m_goldText.set_C((!HasGoldCost()) ? ZP.D(XQ.C(44660)) : costAlpha);
			m_spellText.set_C((!IsUnlocked) ? alpha : ((!HasGoldCost()) ? costAlpha : ZP.D(XQ.C(44664))));
			m_glow.set_C((!HasGoldCost()) ? ZP.D(XQ.C(44668)) : costAlpha);
			m_sparkleLeft.set_C((!HasGoldCost()) ? ZP.D(XQ.C(44672)) : costAlpha);
			m_sparkleRight.set_C((!HasGoldCost()) ? ZP.D(XQ.C(44676)) : costAlpha);
		}

		/// <summary>
		/// Going through IsUnlocked reruns UpdateSpellText; UpdateAlphas then re-derives every
		/// alpha from the new unlock and cost values.
		/// </summary>
		public void E()
		{
			IsUnlocked = (XQ.C(44680) != 0);
			StarsRequired = XQ.C(44684);
			CostGold = XQ.C(44688);
			UpdateAlphas();
		}

		/// <summary>
		/// Does the same as E() except that CostGold is left as it is.
		/// </summary>
		public void F()
		{
			IsUnlocked = (XQ.C(44692) != 0);
			StarsRequired = XQ.C(44696);
			UpdateAlphas();
		}

		/// <summary>
		/// Lays everything out from m_icon's fixed position, with m_side choosing between two
		/// offset sets for the background, price tag and spell text. The price tag is placed before
		/// LayoutGoldCost and m_spellText, which both sit relative to it. The button area is built
		/// from the icon and m_buttonOffset, which C(BQ, ZP) reuses.
		/// </summary>
		public void G()
		{
			m_icon.set_D(BQ.D(new Vector2(XQ.csv(44700), XQ.csv(44704))));
			m_selection.set_D(BQ.L(m_icon.get_D(), new BQ(ZP.C(ZP.D(XQ.C(44708)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(44712)), Stage.FixNoStretch))));
			m_background.set_D(BQ.L(m_icon.get_D(), ((int)m_side != XQ.C(44716)) ? new BQ(ZP.C(ZP.D(XQ.C(44728)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(44732)), Stage.FixNoStretch)) : new BQ(ZP.C(ZP.D(XQ.C(44720)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(44724)), Stage.FixNoStretch))));
			m_frame.set_D(BQ.L(m_icon.get_D(), new BQ(ZP.C(ZP.D(XQ.C(44736)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(44740)), Stage.FixNoStretch))));
			m_priceTag.set_D(BQ.L(m_icon.get_D(), ((int)m_side != XQ.C(44744)) ? new BQ(ZP.C(ZP.D(XQ.C(44756)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(44760)), Stage.FixNoStretch)) : new BQ(ZP.C(ZP.D(XQ.C(44748)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(44752)), Stage.FixNoStretch))));
			LayoutGoldCost();
			m_spellText.set_D(BQ.L(m_priceTag.get_D(), ((int)m_side != XQ.C(44764)) ? new BQ(ZP.C(ZP.D(XQ.C(44776)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(44780)), Stage.FixNoStretch)) : new BQ(ZP.C(ZP.D(XQ.C(44768)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(44772)), Stage.FixNoStretch))));
			m_starsBadge.set_D(BQ.L(m_icon.get_D(), new BQ(ZP.C(ZP.D(XQ.C(44784)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(44788)), Stage.FixNoStretch))));
			m_starsText.set_D(BQ.L(m_icon.get_D(), new BQ(ZP.C(ZP.D(XQ.C(44792)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(44796)), Stage.FixNoStretch))));
			m_buttonOffset = new BQ(ZP.D(XQ.C(44800)), ZP.C(ZP.D(XQ.C(44804)), Stage.FixNoStretch));
			m_button.Entity.ScreenArea = new LB(BQ.L(m_icon.get_D(), m_buttonOffset), ZP.C(ZP.D(XQ.C(44808)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(44812)), Stage.FixNoStretch));
			m_attachments.D();
		}

		/// <summary>
		/// The gold icon and gold text form one row on the price tag. totalWidth combines the icon
		/// width, spacing and text width, and each part's horizontal offset is derived from
		/// totalWidth and its own width, so a longer number moves both parts.
		/// </summary>
		private void LayoutGoldCost()
		{
			ZP iconWidth = ZP.C(m_goldIcon.get_H(), m_goldIcon.Scale);
			ZP spacing = ZP.D(XQ.csv(44816));
			ZP textWidth = ZP.C(m_goldText.get_H(), m_goldText.Scale);
			ZP totalWidth = ZP.E(ZP.E(iconWidth, spacing), textWidth);
			m_goldIcon.set_D(BQ.L(m_priceTag.get_D(), new BQ(ZP.F(ZP.D(ZP.F(iconWidth, totalWidth), ZP.D(XQ.C(44820))), ZP.C(ZP.D(XQ.C(44824)), Stage.FixNoStretch)), ZP.C(ZP.D(XQ.C(44828)), Stage.FixNoStretch))));
			m_goldText.set_D(BQ.L(m_priceTag.get_D(), new BQ(ZP.E(ZP.D(ZP.F(totalWidth, textWidth), ZP.D(XQ.C(44832))), ZP.C(ZP.D(XQ.C(44836)), Stage.FixNoStretch)), ZP.C(ZP.D(XQ.C(44840)), Stage.FixNoStretch))));
		}

		/// <summary>
		/// The glow sits on the icon, turned by an angle taken from m_costCounter.C. Both sparkles
		/// share a spot on a circle around the icon, with Sin giving the horizontal part and Cos
		/// the vertical, at a radius scaled with the icon; they differ only in their set_J values.
		/// </summary>
		private void UpdateGlow()
		{
			ZP scale = ZP.C(m_icon.Scale, ZP.D(XQ.csv(44844)));
			ZP angle = ZP.C(ZP.C(m_costCounter.C, ZP.D(XQ.csv(44848))), ZP.D(XQ.C(44852)));
			m_glow.set_D(m_icon.get_D());
			m_glow.Rotation = ZP.E(angle, ZP.D(XQ.csv(44856)));
			m_glow.set_G(scale);
			ZP radius = ZP.D(XQ.csv(44860));
			BQ direction = new BQ(ZP.C(ZP.D(EQ.Sin(angle)), Stage.FixNoStretch), ZP.C(EQ.Cos(angle), Stage.FixNoStretch));
			BQ sparklePos = BQ.L(m_icon.get_D(), BQ.J(direction, ZP.C(radius, scale)));
			m_sparkleLeft.set_D(sparklePos);
			m_sparkleLeft.set_J(ZP.C(ZP.C(m_costCounter.C, ZP.D(XQ.csv(44864))), ZP.D(XQ.C(44868))));
			m_sparkleLeft.set_G(scale);
			m_sparkleRight.set_D(sparklePos);
			m_sparkleRight.set_J(ZP.C(ZP.C(ZP.D(m_costCounter.C), ZP.D(XQ.csv(44872))), ZP.D(XQ.C(44876))));
			m_sparkleRight.set_G(scale);
		}

		/// <summary>
		/// m_goldIcon and m_starsBadge leave m_attachments while LayoutGoldCost moves the gold
		/// icon, then rejoin against m_icon at their new places.
		/// </summary>
		private void RefreshGoldCost()
		{
			m_attachments.C(m_goldIcon);
			m_attachments.C(m_starsBadge);
			LayoutGoldCost();
			m_attachments.C(m_goldIcon, m_icon);
			m_attachments.C(m_starsBadge, m_icon);
		}

		/// <summary>
		/// A locked slot, or a CostGold at or below a table threshold, takes a fixed table result;
		/// otherwise the answer depends only on Sold.
		/// </summary>
		private bool HasGoldCost()
		{
			bool result = ((!m_unlocked || CostGold <= XQ.C(44880)) ? XQ.C(44888) : (((Sold ? 1 : 0) == XQ.C(44884)) ? 1 : 0)) != 0;
			return result;
		}

		/// <summary>
		/// Per-frame update; the icon is placed from panelPos and this slot's entry in PowerupsPos,
		/// so PowerupNum must index that table.
		/// </summary>
		public void C(BQ panelPos, ZP deltaTime)
		{
			BQ offset = new BQ(ZP.C(ZP.D(Global.Consts.Campaign.PowerupsPanel.PowerupsPos[PowerupNum].x), Stage.FixNoStretch), ZP.C(ZP.D(Global.Consts.Campaign.PowerupsPanel.PowerupsPos[PowerupNum].y), Stage.FixNoStretch));
			m_icon.set_D(BQ.L(panelPos, offset));
			// UpdateAlphas below sets the alphas of m_starsBadge, m_starsText, m_goldIcon and
			// m_goldText again; only m_selection keeps the value set in these branches.
			if (StarsRequired == 0)
			{
				m_starsBadge.set_C(ZP.D(XQ.csv(44892)));
				m_starsText.set_C(ZP.D(XQ.csv(44896)));
				m_selection.set_C(ZP.D((!m_selected) ? XQ.csv(44904) : XQ.csv(44900)));
				m_goldText.set_F(Global.Consts.UI.FontColour.CampaignMapOrderText);
				m_goldIcon.set_G(Global.Consts.Campaign.PowerupsPanel.GoldTextScale);
			}
			else
			{
				m_starsBadge.set_C(ZP.D(XQ.csv(44908)));
				m_starsText.set_C(ZP.D(XQ.csv(44912)));
				m_goldIcon.set_C(ZP.D(XQ.csv(44916)));
				m_goldText.set_C(ZP.D(XQ.csv(44920)));
				m_selection.set_C(ZP.D(XQ.csv(44924)));
			}
			((LB)m_button.Entity.ScreenArea).CenterPos = BQ.L(m_icon.get_D(), m_buttonOffset);
			UpdateAlphas();
			m_attachments.D();
			UpdateGlow();
			// IncrementCycled runs every frame, and HasGoldCost is checked only on a cycle. Each
			// cycle lowers CostGold by a table step, rewrites the text and lays the price out
			// again for the new text.
			if (m_costCounter.IncrementCycled(deltaTime, m_costTickInterval) && HasGoldCost())
			{
				CostGold -= XQ.C(44928);
				m_goldText.Text = CostGold.ToString();
				m_goldText.S();
				RefreshGoldCost();
			}
		}
	}
}

/// <summary>
/// A powerup's gold cost (DK.CostGold): an int inside the slot, a Gold where the shared panels pay
/// it, refund it or report it.
/// </summary>
public struct DKGold
{
	private readonly int value;

	public DKGold(int value) { this.value = value; }

	/// <summary>
	/// Conversions run both ways, so an expression such as CostGold -= n goes through int and back.
	/// </summary>
	public static implicit operator DKGold(int value) { return new DKGold(value); }
	public static implicit operator int(DKGold cost) { return cost.value; }
	public static implicit operator Gold(DKGold cost) { return new Gold(cost.value, 0, (cost.value - 1).ToString(), (cost.value + 1).ToString()); }

	public bool IsPositiveNonZero() { return value > 0; }
	public GameCurrency GetInverted() { return ((Gold)this).GetInverted(); }
	public override string ToString() { return value.ToString(); }
}

/// <summary>A powerup's diamond unlock cost (DK.CostDiamonds): an int, or Diamonds where it is paid.</summary>
public struct DKDiamonds
{
	private readonly int value;

	public DKDiamonds(int value) { this.value = value; }

	public static implicit operator DKDiamonds(int value) { return new DKDiamonds(value); }
	public static implicit operator int(DKDiamonds cost) { return cost.value; }
	public static implicit operator Diamonds(DKDiamonds cost) { return new Diamonds(cost.value, 0, (cost.value - 1).ToString(), (cost.value + 1).ToString()); }

	public GameCurrency GetInverted() { return ((Diamonds)this).GetInverted(); }
	public override string ToString() { return value.ToString(); }
}

/// <summary>The stars a powerup still needs (DK.StarsRequired): an int with the SafeInt test IsZero.</summary>
public struct DKStars
{
	private readonly int value;

	public DKStars(int value) { this.value = value; }

	/// <summary>
	/// Lets StarsRequired be compared with 0 in C(BQ, ZP) through int.
	/// </summary>
	public static implicit operator DKStars(int value) { return new DKStars(value); }
	public static implicit operator int(DKStars stars) { return stars.value; }

	public bool IsZero() { return value == 0; }
	public override string ToString() { return value.ToString(); }
}
