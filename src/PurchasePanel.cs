/*
 * Builds and runs a shop panel that sells either gold or the hard currency, with one
 * PurchaseEntity row for each entry of the matching option table and an optional limited-time
 * offer. The constructor checks the end time against the clock once to decide whether the offer is
 * active. It then creates the rows and, only for an active offer, the timer widgets, and lays
 * everything out once through C(1). Each C(ZP) update places the icons and rows at FindSlotPos
 * positions and counts the timer down. A row's buy button carries its index in FloatValue, which
 * OnRelatedButtonPressed reads back to pick the row and pass its amount and price to Purchase. F()
 * ends the offer: it rewrites every row to plain texts, hides the timer and lays the panel out
 * again with the tighter row spacing.
 */
using System;
using System.Collections.Generic;
using A;

public partial class PurchasePanel : BG {
  /// <summary>Type of currency sold in the shop</summary>
  private readonly ECurrency shopCurrencyType;
  /// <summary>
  /// True only while the offer runs: it is set at construction when the end time is still ahead and
  /// cleared only by F(). The timer fields below are created exactly when it starts true, so code
  /// that checks this flag can use them.
  /// </summary>
  private bool limitedByTimeSpecialOffer;
  private readonly DateTime limitedByTimeSpecialOfferEnds;
  
  private readonly VO m_fontMain;
  private readonly TB SpritePriceBarIcon;
  private readonly TB chaosMark;
  /// <summary>
  /// Rows in option-table order, so a row's list index equals its slot index and the value stored
  /// in its buy button's FloatValue.
  /// </summary>
  private readonly List<PurchaseEntity> buyVariants;
  /// <summary>
  /// Another panel whose visibility is copied from this panel's when OnSmartDisable runs; it may be
  /// null.
  /// </summary>
  private readonly ME panelToTurnOffOnClose;
  private readonly TB specialOfferTimerBox;
  private readonly WB specialOfferTimerTitle;
  private readonly WB specialOfferTimerPart;
  private readonly YB specialOfferTimer;

  public PurchasePanel(Stage S, ME panelToTurnOffOnClose, CommonElements CE, SharedPanelsElements SPE, ECurrency iapType, DateTime limitTime, int depth) :
    base(S, CE, (0 - Stage.ScreenWidth / 2 - SPE.m_texPurchasePanelBackground.width / 2).FixNoStretch(), (Stage.ScreenHeight / 2 - SPE.m_texPurchasePanelBackground.height / 2).FixNoStretch(), Game.Wrappers.W(3), CE.m_texBtnX, depth) {
    Title = (iapType == ECurrency.gold) ? S.Game.SharedState.Texts[403] : S.Game.SharedState.Texts[418];
    Fragile = true;
    limitedByTimeSpecialOfferEnds = limitTime;
    // The end time is compared only here, so an offer that expires while the panel is open stays
    // active until F() is called.
    limitedByTimeSpecialOffer = limitedByTimeSpecialOfferEnds > DateTime.Now;
    shopCurrencyType = iapType;
    this.panelToTurnOffOnClose = panelToTurnOffOnClose;

    m_fontMain = CE.FontMain;
    RelatedButtons.Click += OnRelatedButtonPressed;

    buyVariants = new List<PurchaseEntity>();
    // Store prices arrive as one string separated by ';', one entry per option index. When there
    // are fewer entries than options, the missing rows use the fallback built from the USD price
    // below.
    string[] pricesHKD = Background.LastPrices.Split(';');
    
    // add prices to ingame currency depending on current panel iapType
    if (iapType == ECurrency.gold) {
      // PricesUSD and PricesHKD are read with the same i, so both must be at least as long as
      // GoldOptions.
      for (int i = 0; i < Global.Consts.Campaign.PurchasePanel.GoldOptions.Length; i++) {
        int value = Global.Consts.Campaign.PurchasePanel.GoldOptions[i];
        ZP priceUsd = Global.Consts.Campaign.PurchasePanel.PricesUSD[i];
        ZP priceHKD = Global.Consts.Campaign.PurchasePanel.PricesHKD[i];
        // Outside the offer the row shows the prepared table text; during the offer it shows the
        // bare number instead.
        string valueToShow = (!limitedByTimeSpecialOffer) ? Global.Consts.Campaign.PurchasePanel.GoldTexts[i] : value.ToString();

        bool tripleOffer = true;
        
        if (tripleOffer) {
          // tripleOffer is true here, so every amount is multiplied. For example, an option of 100
          // with a multiplier of 3 becomes 300, and that is the amount the row stores and later
          // sells.
          value *= Global.Consts.Campaign.PurchasePanel.TrippleOfferMult;
          valueToShow = (!limitedByTimeSpecialOffer) ? Global.Consts.Campaign.PurchasePanel.GoldSpecialTexts[i] : value.ToString();
        }
        
        // During the offer the second label shows the amount after the extra multiplier; for
        // example, 300 with a multiplier of 2 gives "600". Otherwise it is empty.
        string specialidValue = (limitedByTimeSpecialOffer) ? (value * Global.Consts.Campaign.PurchasePanel.SpecialOfferMult).ToString() : string.Empty;
        
        string priceHKDValue = (pricesHKD.Length <= i) ? Game.Wrappers.W(338) + priceUsd.C(25) : pricesHKD[i];
        
        // The row gets the display text, the special-offer text, the multiplied amount and the
        // price string. Its index i also sets its slot and its button value.
        PurchaseEntity var = new PurchaseEntity(this, Background.Side, Background, CE, SPE, ECurrency.gold, i, valueToShow, specialidValue, value, priceHKDValue, priceUsd, priceHKD, limitedByTimeSpecialOffer, depth);
        buyVariants.Add(var);
        // Adding the button to RelatedButtons sends its clicks to OnRelatedButtonPressed, which
        // was subscribed above.
        RelatedButtons.Add(var.BtnBuy);
      }
    } else { // add prices to ingame hard currency
      // Same steps as the gold branch, using the diamond tables and ECurrency.hard. PricesUSD and
      // PricesHKD must also cover every DiamondOptions index.
      for (int i = 0; i < Global.Consts.Campaign.PurchasePanel.DiamondOptions.Length; i++) {
        int value = Global.Consts.Campaign.PurchasePanel.DiamondOptions[i];
        ZP priceUsd = Global.Consts.Campaign.PurchasePanel.PricesUSD[i];
        ZP priceHKD = Global.Consts.Campaign.PurchasePanel.PricesHKD[i];
        string valueToShow = (!limitedByTimeSpecialOffer) ? Global.Consts.Campaign.PurchasePanel.DiamondTexts[i] : value.ToString();
        
        bool tripleOffer = true;

        if (tripleOffer) {
          value *= Global.Consts.Campaign.PurchasePanel.TrippleOfferMult;
          valueToShow = (!limitedByTimeSpecialOffer) ? Global.Consts.Campaign.PurchasePanel.DiamondSpecialTexts[i] : value.ToString();
        }
        
        string specialidValue = (!limitedByTimeSpecialOffer) ? string.Empty : (value * Global.Consts.Campaign.PurchasePanel.SpecialOfferMult).ToString();
        
        string priceHKDValue = (pricesHKD.Length <= i) ? Game.Wrappers.W(338) + priceUsd.C(25) : pricesHKD[i];
        
        PurchaseEntity var = new PurchaseEntity(this, Background.Side, Background, CE, SPE, ECurrency.hard, i, valueToShow, specialidValue, value, priceHKDValue, priceUsd, priceHKD, limitedByTimeSpecialOffer, depth);
        buyVariants.Add(var);
        RelatedButtons.Add(var.BtnBuy);
      }
    }
    
    // Timer widgets exist only when the offer is active at construction. F() later hides them by
    // setting alpha instead of removing them.
    if (limitedByTimeSpecialOffer) {
      specialOfferTimerBox = Background.Sprites.Add();
      specialOfferTimerBox.Sprite = SPE.m_texSpecialOfferTimerBox;
      specialOfferTimerBox.AlignCenter();
      specialOfferTimerBox.Width = specialOfferTimerBox.Width * 80.ToZP();
      specialOfferTimerBox.Height = specialOfferTimerBox.Height * 25.ToZP();
      specialOfferTimerBox.L = depth + 7;

      specialOfferTimerTitle = Background.Texts.Add();
      specialOfferTimerTitle.Font = m_fontMain;
      specialOfferTimerTitle.DefaultColour = (S.Game.SharedState.Side == ESide.Chaos) ? Global.Consts.UI.FontColour.ChaosPanelTitleTextColour : Global.Consts.UI.FontColour.OrderPanelTitleTextColour;
      specialOfferTimerTitle.Text = string.Empty;
      specialOfferTimerTitle.Setup();
      specialOfferTimerTitle.L = depth + 8;
      specialOfferTimerTitle.Scale = 50.ToZP();

      specialOfferTimer = new YB(specialOfferTimerTitle, YB.XB.hz);
      
      specialOfferTimerPart = Background.Texts.Add();
      specialOfferTimerPart.Font = CE.FontSmall;
      specialOfferTimerPart.DefaultColour = Global.Consts.UI.FontColour.LimitedTimeOffer;
      specialOfferTimerPart.Text = S.Game.SharedState.Texts[419] + "!!!";
      specialOfferTimerPart.Setup();
      specialOfferTimerPart.L = depth + 9;
      specialOfferTimerPart.Scale = 80.ToZP();
    }

    SpritePriceBarIcon = Background.Sprites.Add();
    SpritePriceBarIcon.Sprite = SPE.m_texPurchasePanelPics[50];
    SpritePriceBarIcon.AlignBottom();
    SpritePriceBarIcon.L = depth + 4;

    chaosMark = Background.Sprites.Add();
    chaosMark.Sprite = SPE.m_texPurchasePanelPics[1];
    chaosMark.AlignBottom();
    chaosMark.L = depth + 4;
    // Both positions share the same x and differ only in y. The C(1) call below then runs one
    // layout pass so the rows are placed before the first real update.
    VisiblePanelPos = new BQ((Stage.ScreenWidth / 2).ToZP(), 10.FixY());
    HiddenPanelPos = new BQ((Stage.ScreenWidth / 2).ToZP(), 5.FixY());
    C(1.ToZP());
  }

  /// <summary>
  /// Returns a slot position relative to Background, which PurchaseEntity also uses for its initial
  /// button spot. x is 66 for the cn locale and 60 otherwise; y starts at 73, or 150 during the
  /// offer to leave room for the timer, and steps 80 per slot, all multiplied by
  /// Stage.FixNoStretch. For example, slot 2 gives y 233 normally and 310 during the offer.
  /// </summary>
  private BQ FindSlotPos(int pos) {
    ZP x = ((Global.Helper.GetCurrentGameLocale() == ELocale.cn) ? 66 : 60).ToZP();
    ZP y = (!limitedByTimeSpecialOffer ? (73 + 80 * pos) : (150 + 80 * pos)).ToZP();
    BQ pos2 = BQ.L(Background, new BQ(x * Stage.FixNoStretch, y * Stage.FixNoStretch));
    return pos2;
  }

  /// <summary>
  /// Sets the linked panel's visibility to match this panel's current Visible value.
  /// </summary>
  protected override void OnSmartDisable() {
    if (panelToTurnOffOnClose != null) {
      panelToTurnOffOnClose.Visible = (Visible == true);
    }
  }

  /// <summary>
  /// Ends the limited-time offer, and returns at once if it has already ended or never started, so
  /// repeated calls do nothing more. Each row is rewritten in place with the plain table text, an
  /// empty special-offer text and its triple flag off.
  /// </summary>
  public void F() {
    if (!limitedByTimeSpecialOffer) {
      return;
    }
    if (shopCurrencyType == ECurrency.gold) {
      for (int i = 0; i < Global.Consts.Campaign.PurchasePanel.GoldOptions.Length; i++) {
        string text = Global.Consts.Campaign.PurchasePanel.GoldTexts[i];
        buyVariants[i].C(shopCurrencyType, i, text, string.Empty, false);
      }
    } else {
      for (int j = 0; j < Global.Consts.Campaign.PurchasePanel.DiamondOptions.Length; j++) {
        string diamondText = Global.Consts.Campaign.PurchasePanel.DiamondTexts[j];
        buyVariants[j].C(shopCurrencyType, j, diamondText, string.Empty, false);
      }
    }
    // Alpha 0 hides the timer pieces. C(ZP) restores specialOfferTimerPart's alpha only while the
    // flag is set, so clearing it below keeps them all hidden.
    if(limitedByTimeSpecialOffer) {
      specialOfferTimerBox.Alpha = 0.ToZP();
      specialOfferTimerTitle.Alpha = 0.ToZP();
      specialOfferTimerPart.Alpha = 0.ToZP();
    }
    limitedByTimeSpecialOffer = false;
    // Repeats the constructor's layout step, now that FindSlotPos returns the non-offer spacing.
    VisiblePanelPos = new BQ((Stage.ScreenWidth / 2).ToZP(), 10.FixY());
    HiddenPanelPos = new BQ((Stage.ScreenWidth / 2).ToZP(), 5.FixY());
    C(1.ToZP());
  }

  /// <summary>F() under the name SharedPanels uses.</summary>
  public void DisableTrippleOffers() {
    F();
  }

  /// <summary>
  /// The clicked button's FloatValue holds the row index set by PurchaseEntity. The identity check
  /// below confirms that the event came from that row's own button before buying.
  /// </summary>
  private void OnRelatedButtonPressed(object sender, EventArgs e) {
    UG.SG sG = (UG.SG)e;
    ZD button = sG.Button;
    int num = button.FloatValue.ToInt();

    if (button == buyVariants[num].BtnBuy) {
      int ingameCurrencyAmount = buyVariants[num].IngameCurrencyAmount;
      // Passes the row's stored amount, already multiplied by the triple-offer factor, and the
      // offer flag as it stands at click time.
      Purchase(shopCurrencyType, limitedByTimeSpecialOffer, num, buyVariants[num].PriceUSD, ingameCurrencyAmount);
    }
  }

  /// <summary>
  /// The limitedByTimeSpecialOffer parameter hides the field of the same name. Both the row amount
  /// and amountToSet go to InAppPurchases.G; during the offer amountToSet is multiplied by
  /// SpecialOfferMult, so 300 becomes 600 with a factor of 2. Without a LeaderboardHelper nothing
  /// is recorded.
  /// </summary>
  private void Purchase(ECurrency iapType, bool limitedByTimeSpecialOffer, int index, ZP priceUsd, int ingameCurrencyAmount) {
    int amountToSet = ((!limitedByTimeSpecialOffer) ? (ingameCurrencyAmount) : (ingameCurrencyAmount * Global.Consts.Campaign.PurchasePanel.SpecialOfferMult));
    
    if(LeaderboardHelper != null) {
      LeaderboardHelper.InAppPurchases.G(iapType, limitedByTimeSpecialOffer, index, priceUsd, ingameCurrencyAmount, amountToSet);
    }
  }
  
  /// <summary>Updates the panel and lays out its elements.</summary>
  public override void C(ZP deltaTime) {
    base.C(deltaTime);
    // The icons take y from slots 0 and 1, so they follow the rows when the spacing changes.
    SpritePriceBarIcon.Position = new BQ(SpritePanelBackground.Position.x + SpritePriceBarIcon.Width / 2.ToZP() - 30.FixNoStretch(), FindSlotPos(0).y);
    chaosMark.Position = new BQ(SpritePanelBackground.Position.x + chaosMark.Width / 2.ToZP() - 40.FixNoStretch(), FindSlotPos(1).y);
    
    // The loop bound is GoldOptions.Length for either currency, so buyVariants must hold at least
    // that many rows.
    for (int i = 0; i < Global.Consts.Campaign.PurchasePanel.GoldOptions.Length; i++) {
      BQ u2 = FindSlotPos(i);
      buyVariants[i].C(u2);
    }

    F(deltaTime);

    // Timer pieces are touched only while the offer flag is set, which is exactly when they exist.
    // specialOfferTimerPart's alpha is set back to 1 on each update.
    if (limitedByTimeSpecialOffer) {
      specialOfferTimerBox.Position = BQ.L(Background, new BQ(8.ToZP(), -SpritePanelBackground.Height / 2.ToZP() + 110.FixY()));
      specialOfferTimerTitle.Position = BQ.L(specialOfferTimerBox.Position, new BQ(42.ToZP(), 65.FixY()));
      specialOfferTimerPart.Position = BQ.L(SpritePanelBackground.Position, new BQ(23.ToZP(), 605.FixNoStretch()));
      specialOfferTimerPart.Alpha = 1.ToZP();

      // Remaining time is computed from the clock on each update rather than built up from
      // deltaTime.
      TimeSpan time = limitedByTimeSpecialOfferEnds - DateTime.Now;
      specialOfferTimer.C(time, deltaTime);
      specialOfferTimerTitle.Setup();
    }
  }
}
