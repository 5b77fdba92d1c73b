/*
 * Defines the nested PurchaseEntity row: one buy button plus its icons and labels, created on the
 * panel's background and laid out by PurchasePanel through C(BQ) on each update. A static
 * dictionary shared by all rows maps the non-digit text around a number to a replacement name. The
 * first constructor loads it once from a text asset, and C(string) reads and extends it when
 * formatting the price label. The second C overload rewrites a row's texts and flag in place;
 * PurchasePanel.F() uses it when the offer ends. The button's FloatValue is set to the row index
 * so the panel's click handler can find the row.
 */
using System;
using System.Collections.Generic;
using A;
using UnityEngine;

public partial class PurchasePanel
{
public sealed class PurchaseEntity
{
	#region special offer (for new languages - chinese)
	/// <summary>
	/// Shared by every row for as long as the process runs. Keys are text found around a number and
	/// values are the names that replace it; C(string) adds each new name it resolves.
	/// </summary>
	private static readonly Dictionary<string, string> SpecialOfferDayNames = new Dictionary<string, string>();
	/// <summary>
	/// Set once the text asset has been read, so rows built later skip the file.
	/// </summary>
	private static bool IsSpecialOfferDayNamesWereParsed = false;
	#endregion


	/// <summary>
	/// Taken from the owning panel's LeaderboardHelper; used for shared texts and for the side
	/// check in C(BQ).
	/// </summary>
	private Game mGame;
	private SharedPanelsElements SPE;
  
	/// <summary>Button to purchase</summary>
	private ZD btnBuy;
	private UB btnBuyView;
  
	private TB imgLineIcon;
	private TB specialOfferPic;
	private TB imgCoinsAmountPic;
	private TB imgCurrencyPic;
	private WB lblInGameCurrncyValue;
	private WB lblRealMoneyValue;
	private WB lblSpecialOfferValue;

	private ECurrency ingameCurrency;
	private int ingameCurrencyAmount;
	private ZP priceUSD;
	private bool tripleOffer = false;
  
	/// <summary>Button to purchase</summary>
	public ZD BtnBuy
	{
		get { return btnBuy; }
		private set { btnBuy = value; }
	}
  
	/// <summary>In game currency</summary>
	public ECurrency IngameCurrency
	{
		get { return ingameCurrency; }
		private set { ingameCurrency = value; }
	}
  
  /// <summary>In game currency that player will recieve as a result of purchasing</summary>
	public int IngameCurrencyAmount
	{
		get { return ingameCurrencyAmount; }
		private set { ingameCurrencyAmount = value; }
	}
  
  /// <summary>Price in devises currency</summary>
	public ZP PriceUSD
	{
		get { return priceUSD; }
		private set { priceUSD = value; }
	}
  
	/// <summary>
	/// Controls specialOfferPic's alpha; it is set by the constructor and by the second C overload.
	/// </summary>
	public bool TrippleOffer
	{
		get { return tripleOffer; }
		set { tripleOffer = value; }
  }

	/// <summary>
	/// PurchasePanel passes its display text as lblInGameCurrncyValueStr, the special-offer amount
	/// as lblRealMoneyValueStr and the store price string as lblRealMoneyValueStrCN. IngameCItype
	/// is the row index, used for the slot and the button value, and IngameCIam is the amount sold.
	/// </summary>
	public PurchaseEntity(PurchasePanel S,
	                                        ESide side,
	                                        DC D,
	                                        CommonElements CE,
	                                        SharedPanelsElements SPE,
	                                        ECurrency IngameCurrency,
	                                        int IngameCItype,
	                                        string lblInGameCurrncyValueStr,
	                                        string lblRealMoneyValueStr,
	                                        int IngameCIam,
	                                        string lblRealMoneyValueStrCN,
	                                        ZP PriceUsd,
	                                        ZP oldPrice,
	                                        bool TrippleOffer,
	                                        int depth)
	{
    // Seeded with one entry only while the dictionary is empty.
    if(SpecialOfferDayNames.Count == 0) {
      SpecialOfferDayNames.Add(Game.Wrappers.W(2), "");
    }
		if (IsSpecialOfferDayNamesWereParsed == false) {
			ParseHumanSpecialOfferName();
		}
		
    mGame = S.LeaderboardHelper;
    
		IngameCurrencyAmount = IngameCIam;
		PriceUSD = PriceUsd;
		this.IngameCurrency = IngameCurrency;
		this.TrippleOffer = TrippleOffer;
		
		this.SPE = SPE;

		btnBuyView = new UB(D, CE.m_texBtnEmpty, CE.FontMain);
		btnBuyView.Text = mGame.SharedState.Texts[51];
		btnBuyView.FontScale = 20.ToZP();
		btnBuyView.L = depth + 1;
		btnBuyView.Alpha = 1.ToZP();
		// Sets only the starting spot, because C(BQ) moves the button entity on every layout.
		btnBuyView.Position = S.FindSlotPos(IngameCItype);

		imgLineIcon = D.Sprites.Add();
		imgLineIcon.Sprite = this.SPE.m_texPurchasePanelPics[35];
		imgLineIcon.AlignBottom();
		imgLineIcon.L = depth + 3;
		imgLineIcon.Alpha = 1.ToZP();

		specialOfferPic = D.Sprites.Add();
		specialOfferPic.Sprite = this.SPE.m_texPurchasePanelPics[36];
		specialOfferPic.AlignBottom();
		specialOfferPic.L = depth + 4;
		specialOfferPic.Scale = 1.ToZP();
		// The second C overload applies the same flag-based rule when the flag changes.
		specialOfferPic.Alpha = ((!this.TrippleOffer) ? 79 : 37).ToZP();

		imgCoinsAmountPic = D.Sprites.Add();
		imgCoinsAmountPic.Sprite = CE.m_texCurrency[(IngameCurrency != ECurrency.gold) ? 1 : 0];
		imgCoinsAmountPic.AlignBottom();
		imgCoinsAmountPic.L = depth + 5;
		imgCoinsAmountPic.Scale = 25.ToZP();
		imgCoinsAmountPic.Alpha = 1.ToZP();

		imgCurrencyPic = D.Sprites.Add();
		imgCurrencyPic.Sprite = this.SPE.m_texPurchasePanelPics[10];
		imgCurrencyPic.AlignBottom();
		imgCurrencyPic.L = depth + 6;
		// The second C overload later replaces this with a rule based on the triple flag and the
		// row index.
		imgCurrencyPic.Alpha = ((lblInGameCurrncyValueStr.IndexOf('$') >= 0) ? 10 : 11).ToZP();
		imgCurrencyPic.Rotation = 1.ToZP();

		lblInGameCurrncyValue = D.Texts.Add();
		lblInGameCurrncyValue.Font = CE.FontSmall;
		lblInGameCurrncyValue.L = btnBuyView.L + 2;
		lblInGameCurrncyValue.Scale = 50.ToZP();
		lblInGameCurrncyValue.DefaultColour = (ESide.Chaos == side) ? Global.Consts.UI.FontColour.ChaosRealMoney : Global.Consts.UI.FontColour.OrderRealMoney;
		lblInGameCurrncyValue.Alpha = 1.ToZP();

		lblRealMoneyValue = D.Texts.Add();
		lblRealMoneyValue.Font = CE.FontSmall;
		lblRealMoneyValue.L = btnBuyView.L + 2;
		lblRealMoneyValue.Scale = 65.ToZP();
		lblRealMoneyValue.DefaultColour = ((ESide.Chaos == side) ? Global.Consts.UI.FontColour.ChaosRealMoney : Global.Consts.UI.FontColour.OrderRealMoney);
		lblRealMoneyValue.Alpha = 1.ToZP();

		lblSpecialOfferValue = D.Texts.Add();
		lblSpecialOfferValue.Font = CE.FontSmall;
		lblSpecialOfferValue.L = btnBuyView.L + 3;
		lblSpecialOfferValue.Scale = 50.ToZP();
		lblSpecialOfferValue.DefaultColour = ((ESide.Chaos == side) ? Global.Consts.UI.FontColour.ChaosRealMoney : Global.Consts.UI.FontColour.OrderRealMoney);
		lblSpecialOfferValue.Alpha = 1.ToZP();
    
		// The price string goes through C(string) into lblSpecialOfferValue, while the two amount
		// strings fill the other two labels.
		SetupSpecialOfferValue(lblRealMoneyValueStrCN);
		SetupNumbersFields(lblInGameCurrncyValueStr, lblRealMoneyValueStr);
		
		BtnBuy = AE.C(btnBuyView);
		// Every button state except Off has its scale multiplied by the same factor; Off keeps its
		// original scale.
		foreach (ZD.EStableState value in Enum.GetValues(typeof(ZD.EStableState))) {
      if (value != ZD.EStableState.Off) {
        BE item = BtnBuy.C(value);
        item.Scale = item.Scale * 70.ToZP();
      }
		}
		// OnRelatedButtonPressed turns this back into an int to index buyVariants, so it must
		// equal the row's position in that list.
		BtnBuy.FloatValue = IngameCItype.ToZP();
	}
  
	
	#region special offer (for new languages - chinese)
	/// <summary>
	/// Reads the file as alternating key and value lines, starting at index 2 and stopping before
	/// the last two lines. For example, with 8 lines it takes the pairs at 2–3 and 4–5. A key
	/// already present keeps its first value, and the flag is set even when no pair was read.
	/// </summary>
	private void ParseHumanSpecialOfferName() {
		TextAsset file = Global.Helper.GetTextAsset(Game.Wrappers.W(28));
		List<string> lines = Global.Helper.GetUTF8TextFields(file);
		for(int i = 2; i < lines.Count - 2; i += 2) {
			string key = lines[i];
			string val = lines[i+1];
			if(SpecialOfferDayNames.ContainsKey(key) == false) {
				SpecialOfferDayNames.Add(key, val);
			}
		}
		
		IsSpecialOfferDayNamesWereParsed = true;
	}
	
	/// <summary>Shows the price together with its translated name</summary>
	public void SetupSpecialOfferValue(string text)
	{
		lblSpecialOfferValue.Text = C(text);
		FitSpecialOfferValue();
	}

	/// <summary>
	/// Measures the text, caps the width at 150 scaled units and then keeps 90% of it. For example,
	/// a width of 200 becomes 150 and then 135, and a width of 100 becomes 90.
	/// </summary>
	private void FitSpecialOfferValue()
	{
		lblSpecialOfferValue.Setup();
		ZP maxWidth = 150.FixNoStretch();
		lblSpecialOfferValue.Width = EQ.Min(lblSpecialOfferValue.Width, maxWidth);
		lblSpecialOfferValue.Width = lblSpecialOfferValue.Width * 0.9f.ToZP();
	}

	#endregion
  
  
	#region general methods
	/// <summary>Splits the number from the surrounding text and puts the translated text after the number</summary>
	public static string C(string orig)
	{
		// Finds the digit run in the middle: pos ends the leading non-digits and pos1 starts the
		// trailing ones. The text on both sides is joined into one key and then looked up. An
		// existing value is used as is, a key is mapped, and otherwise Game.Wrappers.W resolves it
		// and a non-empty result is cached. For example, "HK$120" gives pos 3, pos1 6, key "HK$"
		// and number "120"; if a name is found, the result is "120", then W(3), then the name.
		string dayName = string.Empty;
		string number = orig;

		// Empty input skips the parse and is returned unchanged, because dayName stays empty.
		if(orig.Length > 0)
		{
			int pos = 0;
			int pos1 = orig.Length;
			for(int i = 0; i < orig.Length; i++) {
				if(char.IsDigit(orig[i]) == false) {
					pos = i + 1;
				}
				else {
					break;
				}
			}
			// The scan stops at index 1, so index 0 is never counted as trailing text.
			for(int i = orig.Length - 1; i > 0; i--) {
				if(char.IsDigit(orig[i]) == false) {
					pos1 = i;
				} else {
					break;
				}
			}
			
			// For text with no digits pos reaches the length, so pos1 is raised to match and
			// number comes out empty.
			if(pos1 < pos) {
				pos1 = pos;
			}
			string val = orig.Substring(0, pos);
			if(val.Length > 0) {
				// Drops the prefix's last character when it is '-' or when the character before it
				// is a space.
				if(val[val.Length - 0x1] == '-' || (val.Length > 0x1 && val[val.Length - 0x2] == ' ')) {
					val = orig.Substring(0x0, pos - 0x1);
				}
			}
			
			string val1 = orig.Substring(pos1);
			if(val1.Length > 0x0) {
				// Skips two characters of the suffix when either of its first two characters is a
				// space.
				if(val1[0x0] == ' ' || (val1.Length > 0x1 && val1[0x1] == ' ')) {
					val1 = orig.Substring(Math.Min(pos1 + 0x2, orig.Length));
				}
			}
			string val2 = val + val1;
			
			if(SpecialOfferDayNames.ContainsValue(val2)) {
				dayName = val2;
			} else if(SpecialOfferDayNames.ContainsKey(val2)) {
				dayName = SpecialOfferDayNames[val2];
			} else {
				dayName = Game.Wrappers.W(val2);
				if(dayName.Length > 0) {
					SpecialOfferDayNames.Add(val2, dayName);
				}
			}
			number = orig.Substring(pos, pos1 - pos);
		}
		
		// Without a resolved name the original string is returned untouched.
		if(dayName.Length > 0) {
			orig = number + Game.Wrappers.W(3) + dayName;
		}
		return orig;
	}
	#endregion

	
	/// <summary>
	/// Places each element relative to the previous one: the button is offset from pos, the line
	/// icon sits at a side- and locale-dependent x, and the coins, amount label and price label
	/// follow. The special-offer picture takes the amount label's scaled size. For example, Chaos
	/// on the cn locale gives lineIconX 176, while Order elsewhere gives 165. All sizes are read
	/// before anything moves.
	/// </summary>
	public void C(BQ pos)
	{
		ZP lineIconWidth = imgLineIcon.Width * imgLineIcon.Scale;
		ZP inGameValueWidth = lblInGameCurrncyValue.Width * lblInGameCurrncyValue.Scale;
		ZP inGameValueHeight = lblInGameCurrncyValue.Height * lblInGameCurrncyValue.Scale;
		ZP realMoneyWidth = lblRealMoneyValue.Width * lblRealMoneyValue.Scale;
		ZP realMoneyHeight = lblRealMoneyValue.Height * lblRealMoneyValue.Scale;
		ZP coinsWidth = imgCoinsAmountPic.Width * imgCoinsAmountPic.Scale;
		ZP specialOfferWidth = lblSpecialOfferValue.Width * lblSpecialOfferValue.Scale;
		ZP lineIconX = (((mGame.SharedState.Side == ESide.Chaos) ? 170 : 165) + ((Global.Helper.GetCurrentGameLocale() == ELocale.cn) ? 6 : 0)).ToZP();

		BtnBuy.Entity.Position = BQ.L(pos, new BQ(0.ToZP(), 20.FixNoStretch()));
		imgLineIcon.Position = BQ.K(pos, new BQ(lineIconX * Stage.FixNoStretch + lineIconWidth / 2.ToZP(), 0.ToZP()));
		imgCoinsAmountPic.Position = BQ.L(imgLineIcon.Position, new BQ(5.FixNoStretch() - lineIconWidth / 2.ToZP() + coinsWidth / 2.ToZP(), 0.ToZP()));
		lblInGameCurrncyValue.Position = BQ.L(imgCoinsAmountPic.Position, new BQ(5.FixNoStretch() + inGameValueWidth / 2.ToZP(), 2.FixNoStretch()));
		lblRealMoneyValue.Position = BQ.L(lblInGameCurrncyValue.Position, new BQ(5.FixNoStretch() + inGameValueWidth / 2.ToZP() + realMoneyWidth / 2.ToZP(), 0.ToZP()));
		specialOfferPic.Position = BQ.L(lblInGameCurrncyValue.Position, new BQ(0.ToZP(), 0.FixNoStretch()));
		specialOfferPic.Width = inGameValueWidth;
		specialOfferPic.Height = inGameValueHeight;
		lblSpecialOfferValue.Position = BQ.L(imgLineIcon.Position, new BQ(15.FixNoStretch() - specialOfferWidth / 2.ToZP(), 15.FixNoStretch()));
		imgCurrencyPic.Position = BQ.L(lblRealMoneyValue.Position, new BQ(realMoneyWidth / 2.ToZP() - 5.FixNoStretch(), -realMoneyHeight / 2.ToZP() - 5.FixNoStretch()));
	}

	/// <summary>
	/// Used by PurchasePanel.F(). It sets the flag first so both alphas follow it, with
	/// imgCurrencyPic also depending on whether this is row 0, then replaces both amount texts. The
	/// price label and the stored amount keep their values.
	/// </summary>
	public void C(ECurrency IngameCurrency, int IngameCItype, string lblInGameCurrncyValueStr, string lblRealMoneyValueStr, bool TrippleOffer)
	{
		this.TrippleOffer = TrippleOffer;
		
		specialOfferPic.Alpha = ((!this.TrippleOffer) ? 79 : 37).ToZP();
		imgCurrencyPic.Alpha = ((!this.TrippleOffer && IngameCItype != 0) ? 3450 : 80).ToZP();

		SetupNumbersFields(lblInGameCurrncyValueStr, lblRealMoneyValueStr);
		this.IngameCurrency = IngameCurrency;
	}

  /// <summary>Just puts the numbers (or other stuff) to number size fields, shows it and setups the position.
  /// NOTE: This method will never modify the numbers values itself.</summary>
  /// <param name="lblInGameCurrncyValueStr">a string or a number of diamonds or gold coins that player will recieve as a result of purchase.</param>
  /// <param name="lblRealMoneyValueStr">a string or a number of diamonds or gold coins of the special offer.</param>
	private void SetupNumbersFields(string lblInGameCurrncyValueStr, string lblRealMoneyValueStr)
	{
		// Setup is called after each text assignment, as FitSpecialOfferValue does before reading
		// Width, so C(BQ) reads sizes that match the new text.
		lblInGameCurrncyValue.Text = Global.Helper.GetSeparatedNumbers(lblInGameCurrncyValueStr);
		lblInGameCurrncyValue.Setup();
    
		lblRealMoneyValue.Text = Global.Helper.GetSeparatedNumbers(lblRealMoneyValueStr);
		lblRealMoneyValue.Setup();
	}
}
}
