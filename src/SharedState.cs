/*
 * Holds the player's progress, wallets, offer timers, settings and per-side score caches as public
 * fields on a Unity component that other code reads and writes directly. The CurrentSide
 * properties route each read or write to the Order or Chaos copy of a cache according to Side.
 * One-time offer status is worked out on every read from a stored binary start time, a one-day
 * length and the local clock. Pay spends from gold or diamonds, picking the wallet from the
 * price's runtime type, and the notification methods only forward to the platform wrappers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's state shared by every stage: saved and loaded field by field by the shared-state
/// manager, and the host of the coroutines that the server and purchase code start.
/// </summary>
public class SharedState : MonoBehaviour
{
	// Stage flow
	public string NextStageName = string.Empty;
	public ESide NextSide = ESide.Unknown;
	public Measure SecondsBeforeSplashScreen;

	// Current game
	public int MapNumber;
	public FixedPoint Difficulty;
	public ELastGame LastGame;
	public bool UsePrivatePassword;
	public EMultiplayerGameType MultiplayerGameType;
	public string OrderFlag = string.Empty;
	public string ChaosFlag = string.Empty;
	public string TenukiCookie = string.Empty;
	public FixedPoint TotalSecondsPlayed;
	public List<OpenGraphMessage> UnsentOpenGraphMessages = new List<OpenGraphMessage>();
	public EGameType GameType;
	public ItemDataManager NetworkItemManager;
	public string TempPlayerName = string.Empty;
	public Dictionary<EMarketplaceItem, Gold> SelectedSpellsWithCostsInGold = new Dictionary<EMarketplaceItem, Gold>();
	/// <summary>
	/// One use counter per marketplace item, indexed by the item's enum value; sizing by
	/// EMarketplaceItem.MAX gives every value below MAX a slot, so an index at or above MAX throws.
	/// </summary>
	public int[] LastBattleMarketItemUses = new int[(int)EMarketplaceItem.MAX];
	public List<int> CompletedMissionsList = new List<int>();
	public Gold RewardGold = new Gold(0, 0, "-1", Global.Consts.SafeInts.Gold.PosInfinity);
	public Diamonds RewardDiamonds = new Diamonds(0, 0, "-1", Global.Consts.SafeInts.Diamonds.PosInfinity);
	public float DamageDoneByPlayerWarriors;
	public float DamageDoneByPlayerBuildings;
	public int BuildingsLost;
	public int TotalFramesRendered;
	public FixedPoint TotalSecondsMainMenu;
	public FixedPoint TotalSecondsStory;
	public int OrderUpgradesItemIndex;
	public int ChaosUpgradesItemIndex;
	public EAchievmentGroup CurrentOrderAchievementsGroup;
	public EAchievmentGroup CurrentChaosAchievementsGroup;
	public bool OneTimeOfferPurchaseInProgress;
	public bool CheckForRewards;
	public bool CheckForUpdates;

	// Saved state
	public Texts Texts;
	public Gold PlayerGold = new Gold(0, 0, "-1", Global.Consts.SafeInts.Gold.PosInfinity);
	public Stars PlayerStars = new Stars(0, 0, "-1", Global.Consts.SafeInts.Stars.PosInfinity);
	public Diamonds PlayerDiamonds = new Diamonds(0, 0, "-1", Global.Consts.SafeInts.Diamonds.PosInfinity);
	public Gold GoldSpentOnPowerups = new Gold(0, 0, "-1", Global.Consts.SafeInts.Gold.PosInfinityPowerups);
	public LinkedList<string> UnsentServerMessagesList = new LinkedList<string>();
	public int WonOrderMaps;
	public int WonChaosMaps;
	public bool CompletedLastOrderBattle;
	public bool CompletedLastChaosBattle;
	public EDifficulty LastDifficulty;
	public List<MapMissions> OrderMissionLists = new List<MapMissions>();
	public List<MapMissions> ChaosMissionLists = new List<MapMissions>();
	public bool CompletedTutorial;
	public EBattleStartType BattleStartType;
	public ESide Side;
	public ItemDataManager ItemManager;
	public bool FacebookLoginRewarded;
	public bool TwitterLoginRewarded;
	public bool LastFacebookBoxChecked;
	public bool LastTwitterBoxChecked;
	/// <summary>
	/// These four arrays hold one flag per campaign battle map, for each side and each social
	/// network, all false until set.
	/// </summary>
	public bool[] OrderFacebookRewardedMapsArray = new bool[Global.Consts.Campaign.BattleMap.Count];
	public bool[] ChaosFacebookRewardedMapsArray = new bool[Global.Consts.Campaign.BattleMap.Count];
	public bool[] OrderTwitterRewardedMapsArray = new bool[Global.Consts.Campaign.BattleMap.Count];
	public bool[] ChaosTwitterRewardedMapsArray = new bool[Global.Consts.Campaign.BattleMap.Count];
	public long LastVersionCheckTime;
	public long BinaryDailyRewardStartLocalTime;
	public long BinaryDailyRewardStartServerTime;
	public bool PlayedSeriouslySinceLastBonus;
	public int DailyRewardDaysCompleted;
	public string OneTimeOfferLastPrice = string.Empty;
	/// <summary>
	/// Holds a DateTime in the form DateTime.FromBinary reads below; zero marks that no offer has
	/// started.
	/// </summary>
	public long RawOneTimeOfferStartLocalTime;
	public ESide OneTimeOfferStartSide;
	public bool OneTimeOfferEnded;
	public bool DontAskToRateAgain;
	public long LastAskedToRateTime;
	public string SpecialOfferAppUrl = string.Empty;
	public int SpecialOfferShowCount;
	public int NextSendMessageID;
	public int ServerReceivedMessagesCount;
	public string UnsentServerMessages = string.Empty;
	public string FacebookID = string.Empty;
	public string FacebookEmail = string.Empty;
	public string PlayerID = string.Empty;
	public string PlayerName = string.Empty;
	public bool NotificationsEnabled;
	public FixedPoint MasterMusicVolume;
	public FixedPoint MasterSoundVolume;
	public int[] TotalMarketplaceItemUses = new int[(int)EMarketplaceItem.MAX];
	public long LastSpecialOfferTime;
	public string PendingPurchaseNotifications = string.Empty;
	public string ReceivedGifts = string.Empty;
	public string LastPrices = string.Empty;
	public long TrippleOfferValidUntil;
	public bool ShowShareWithFriends;
	public bool ShowSelectDifficulty;
	public bool ShowClickOnShopFirstTime;
	public bool ShowClickOnShopOffer;
	public ShopOffers ShopOffers = new ShopOffers();
	public string PrivatePassword = string.Empty;
	public int TotalAutomatchVictories;
	public int TotalAutomatchDefeats;
	public int TotalPrivateVictories;
	public int TotalPrivateDefeats;
	public bool PurchasedAnything;
	public string PendingPurchaseItem = string.Empty;
	public AchievementsCollection Achievements;
	public bool RewardForPreviousAchievements;
	public FixedPoint AverageFramesPerSecond;
	public FixedPoint AverageFPSWeight;
	public FixedPoint LastKnownDeviceLocationLatitude;
	public FixedPoint LastKnownDeviceLocationLongitude;
	public string LastKnownDeviceLocationCountry = string.Empty;
	public string LastKnownDeviceLocationCity = string.Empty;
	public string OrderLastKnownCountriesWithScores = string.Empty;
	public string OrderLastKnownCountryCitiesWithScores = string.Empty;
	public string OrderPlayerContributionCountriesWithScores = string.Empty;
	public string OrderPlayerContributionCountryCitiesWithScores = string.Empty;
	public long OrderLastRefreshTimeForAllCountries;
	public string OrderLastRefreshTimesByCountries = string.Empty;
	public string ChaosLastKnownCountriesWithScores = string.Empty;
	public string ChaosLastKnownCountryCitiesWithScores = string.Empty;
	public string ChaosPlayerContributionCountriesWithScores = string.Empty;
	public string ChaosPlayerContributionCountryCitiesWithScores = string.Empty;
	public long ChaosLastRefreshTimeForAllCountries;
	public string ChaosLastRefreshTimesByCountries = string.Empty;
	public string DeviceCheckSum = string.Empty;
	public string DefaultPlayerFlag = string.Empty;

	public A.WL LastKnownDeviceLocation
	{
		// The getter builds a new location from the two saved strings on every read, and the
		// setter copies only its two parts back into them.
		get { return A.WL.C(LastKnownDeviceLocationCountry, LastKnownDeviceLocationCity); }
		set { LastKnownDeviceLocationCountry = value.get_C(); LastKnownDeviceLocationCity = value.get_D(); }
	}

	public A.ZL LastKnownDeviceCoordinates
	{
		// A fresh value is built on each read, so changing the returned coordinates does not touch
		// the saved latitude and longitude; assign the property to store them.
		get { return new A.ZL(LastKnownDeviceLocationLatitude, LastKnownDeviceLocationLongitude); }
		set { LastKnownDeviceLocationLatitude = value.Latitude; LastKnownDeviceLocationLongitude = value.Longitude; }
	}

	// The score caches of the current side.
	public string CurrentSideLastKnownCountriesWithScores
	{
		// Only Side == Chaos selects the Chaos cache; Order and any other value, Unknown included,
		// read and write the Order cache. The setter changes the selected field alone, and the
		// five properties below follow the same rule.
		get { return Side == ESide.Chaos ? ChaosLastKnownCountriesWithScores : OrderLastKnownCountriesWithScores; }
		set { if (Side == ESide.Chaos) ChaosLastKnownCountriesWithScores = value; else OrderLastKnownCountriesWithScores = value; }
	}

	public string CurrentSideLastKnownCountryCitiesWithScores
	{
		get { return Side == ESide.Chaos ? ChaosLastKnownCountryCitiesWithScores : OrderLastKnownCountryCitiesWithScores; }
		set { if (Side == ESide.Chaos) ChaosLastKnownCountryCitiesWithScores = value; else OrderLastKnownCountryCitiesWithScores = value; }
	}

	public string CurrentSidePlayerContributionCountriesWithScores
	{
		get { return Side == ESide.Chaos ? ChaosPlayerContributionCountriesWithScores : OrderPlayerContributionCountriesWithScores; }
		set { if (Side == ESide.Chaos) ChaosPlayerContributionCountriesWithScores = value; else OrderPlayerContributionCountriesWithScores = value; }
	}

	public string CurrentSidePlayerContributionCountryCitiesWithScores
	{
		get { return Side == ESide.Chaos ? ChaosPlayerContributionCountryCitiesWithScores : OrderPlayerContributionCountryCitiesWithScores; }
		set { if (Side == ESide.Chaos) ChaosPlayerContributionCountryCitiesWithScores = value; else OrderPlayerContributionCountryCitiesWithScores = value; }
	}

	public long CurrentSideLastRefreshTimeForAllCountries
	{
		get { return Side == ESide.Chaos ? ChaosLastRefreshTimeForAllCountries : OrderLastRefreshTimeForAllCountries; }
		set { if (Side == ESide.Chaos) ChaosLastRefreshTimeForAllCountries = value; else OrderLastRefreshTimeForAllCountries = value; }
	}

	public string CurrentSideLastRefreshTimesByCountries
	{
		get { return Side == ESide.Chaos ? ChaosLastRefreshTimesByCountries : OrderLastRefreshTimesByCountries; }
		set { if (Side == ESide.Chaos) ChaosLastRefreshTimesByCountries = value; else OrderLastRefreshTimesByCountries = value; }
	}

	/// <summary>How long a one-time offer runs from its start.</summary>
	private static readonly TimeSpan OneTimeOfferLength = TimeSpan.FromDays(1);

	public bool OneTimeOfferInProgress
	{
		// The zero check comes first, so with no offer started the remaining time is never
		// computed. An offer begun 30 hours ago gives -6 hours remaining, so this is false even
		// while OneTimeOfferEnded is still false.
		get { return RawOneTimeOfferStartLocalTime != 0 && !OneTimeOfferEnded && OneTimeOfferRemainingTime > TimeSpan.Zero; }
	}

	public TimeSpan OneTimeOfferRemainingTime
	{
		// Start plus one day minus the current local time. For an offer that began 10 hours ago
		// this gives 14 hours, and the result turns negative once the day has passed. Both ends
		// use local time, so a change of the device clock moves the result.
		get { return DateTime.FromBinary(RawOneTimeOfferStartLocalTime) + OneTimeOfferLength - DateTime.Now; }
	}

	/// <summary>Takes the price from the player's gold or diamonds; false when there is not enough.</summary>
	public bool Pay(GameCurrency price)
	{
		// A Diamonds price draws on PlayerDiamonds, and any other currency on PlayerGold. Gold and
		// Diamonds derive from SafeInt, so it is a class and wallet refers to the player's own
		// field object, which Sub below changes in place.
		SafeInt wallet = price is Diamonds ? PlayerDiamonds : PlayerGold;
		// The balance is checked before anything is taken, so a short wallet is left as it was:
		// with 50 gold and a price of 80 this returns false and nothing is subtracted.
		if (wallet.IsLessThan(price))
		{
			return false;
		}
		wallet.Sub(price);
		return true;
	}

	// The notification switches, as the settings tab names them.
	public void L()
	{
		// These three methods only forward to the wrappers; none of them writes the
		// NotificationsEnabled field.
		Game.Wrappers.OnNotificationsEnabled();
	}

	public void M()
	{
		Game.Wrappers.OnNotificationsDisabled();
	}

	public void WB(bool enabled)
	{
		// The flag passes straight through, so the same method serves both switching on and
		// switching off.
		Game.Wrappers.OnInsightCenterGlobalNotificationsEnabled(enabled);
	}
}
