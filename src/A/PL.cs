/*
 * Coordinates a full device-location lookup: RL supplies coordinates, and when needed VL turns
 * them into a WL country, with results cached in SharedState. PL forwards the start and progress
 * events of both stages to its own listeners and raises locationResolved or locationFailed for
 * each outcome. A cached country is reused when new coordinates are within a distance threshold of
 * the cached ones. On failure the editor gets a fixed location, while devices fall back to the
 * cached country if one exists. The coordinates field holds the current run's position from
 * reception until OnCountryResolved stores it.
 */
using System;
using UnityEngine;

namespace A
{
#pragma warning disable 429
public sealed class PL
{
	private readonly Game game;
	private readonly SharedState sharedState;
	private readonly RL deviceLocation;
	private readonly YL geocoder;
	private ZL coordinates;
	private event Action<ZP> locationStarted;
	private event Action<ZP> locationProgress;
	private event Action<ZP> geocodingStarted;
	private event Action<ZP> geocodingProgress;
	private event Action<WL, UL> locationResolved;
	private event Action<SL, string> locationFailed;
	private static readonly WL[] fallbackLocations;
	private static readonly JM log;
	/// <summary>
	/// game.SharedState serves as the coroutine host for both stages. All handlers are subscribed
	/// once here and stay subscribed for the object's lifetime.
	/// </summary>
	public PL(Game game)
	{
		this.game = game;
		sharedState = game.SharedState;
		deviceLocation = new RL(game.SharedState);
		deviceLocation.add_C(new Action<ZP>(OnLocationStarted));
		deviceLocation.add_D(new Action<ZP>(OnLocationProgress));
		deviceLocation.add_C(new Action<ZL>(OnCoordinatesReceived));
		deviceLocation.add_C(new Action<TL, string>(OnLocationError));
		geocoder = new VL(game.SharedState);
		geocoder.add_E(new Action<ZP>(OnGeocodingStarted));
		geocoder.add_F(new Action<ZP>(OnGeocodingProgress));
		geocoder.add_E(new Action<WL>(OnCountryResolved));
		geocoder.add_E(new Action<string>(OnGeocodingError));
	}
	/// <summary>
	/// Builds a fixed table of WL entries. Its length comes from one constant and each slot index
	/// from its own constant.
	/// </summary>
	static PL()
	{
		log = OM.Null;
		WL[] array = new WL[XQ.C(52744)];
		array[XQ.C(52748)] = WL.C(WQ.C(36837), WQ.C(36848));
		array[XQ.C(52752)] = WL.C(WQ.C(36859), WQ.C(36874));
		array[XQ.C(52756)] = WL.C(WQ.C(36887), WQ.C(36894));
		array[XQ.C(52760)] = WL.C(WQ.C(36911), WQ.C(36940));
		array[XQ.C(52764)] = WL.C(WQ.C(36953), WQ.C(36964));
		array[XQ.C(52768)] = WL.C(WQ.C(36977), WQ.C(36992));
		array[XQ.C(52772)] = WL.C(WQ.C(36803), WQ.C(36822));
		array[XQ.C(52776)] = WL.C(WQ.C(36803), WQ.C(37005));
		array[XQ.C(52780)] = WL.C(WQ.C(37018), WQ.C(37031));
		array[XQ.C(52784)] = WL.C(WQ.C(37018), WQ.C(37044));
		array[XQ.C(52788)] = WL.C(WQ.C(37057), WQ.C(37070));
		array[XQ.C(52792)] = WL.C(WQ.C(37057), WQ.C(37083));
		array[XQ.C(52796)] = WL.C(WQ.C(37116), WQ.C(37129));
		array[XQ.C(52800)] = WL.C(WQ.C(37116), WQ.C(37140));
		array[XQ.C(52804)] = WL.C(WQ.C(37155), WQ.C(37166));
		array[XQ.C(52808)] = WL.C(WQ.C(37155), WQ.C(37183));
		array[XQ.C(52812)] = WL.C(WQ.C(37198), WQ.C(37209));
		array[XQ.C(52816)] = WL.C(WQ.C(37198), WQ.C(37218));
		array[XQ.C(52820)] = WL.C(WQ.C(37198), WQ.C(37229));
		array[XQ.C(52824)] = WL.C(WQ.C(37198), WQ.C(37246));
		fallbackLocations = array;
	}
	public void add_C(Action<ZP> value)
	{
		locationStarted += value;
	}
	public void remove_C(Action<ZP> value)
	{
		locationStarted -= value;
	}
	public void add_D(Action<ZP> value)
	{
		locationProgress += value;
	}
	public void remove_D(Action<ZP> value)
	{
		locationProgress -= value;
	}
	public void add_E(Action<ZP> value)
	{
		geocodingStarted += value;
	}
	public void remove_E(Action<ZP> value)
	{
		geocodingStarted -= value;
	}
	public void add_F(Action<ZP> value)
	{
		geocodingProgress += value;
	}
	public void remove_F(Action<ZP> value)
	{
		geocodingProgress -= value;
	}
	public void add_C(Action<WL, UL> value)
	{
		locationResolved += value;
	}
	public void remove_C(Action<WL, UL> value)
	{
		locationResolved -= value;
	}
	public void add_C(Action<SL, string> value)
	{
		locationFailed += value;
	}
	public void remove_C(Action<SL, string> value)
	{
		locationFailed -= value;
	}
	/// <summary>
	/// Only the device stage is started here; geocoding follows from OnCoordinatesReceived.
	/// </summary>
	public void C(ZP delay)
	{
		deviceLocation.C(delay);
	}
	private void UseFallbackLocation()
	{
		int num = GetFallbackLocationIndex();
		WL wL = fallbackLocations[num];
		coordinates = new ZL(ZP.D(XQ.C(52624)), ZP.D(XQ.C(52628)));
		OnCountryResolved(wL);
	}
	/// <summary>
	/// Derives a stable index from one character of game.GetUniqueDeviceID(), so the same value always maps to
	/// the same fallback entry; a short string takes a fixed default index.
	/// </summary>
	private int GetFallbackLocationIndex()
	{
		string str = game.GetUniqueDeviceID();
		// For example, if the chosen character has code 65 and the table held 20 entries, the
		// index would be 65 % 20 = 5.
		int result = str.Length > XQ.C(52632) ? str[XQ.C(52636)] % fallbackLocations.Length : XQ.C(52640);
		return result;
	}
	private void OnLocationStarted(ZP remaining)
	{
		// Cleared at each start so coordinates from an earlier run are not saved with a later
		// result.
		coordinates = null;
		EM.C(locationStarted, remaining);
	}
	private void OnLocationProgress(ZP remaining)
	{
		EM.C(locationProgress, remaining);
	}
	private void OnCoordinatesReceived(ZL received)
	{
		// Stored before geocoding so that OnCountryResolved can persist these coordinates with the
		// country. The cached country is reused, skipping the web request, only when one exists
		// and HasMovedFromCachedCoordinates returns false.
		coordinates = received;
		if (HasCachedCountry() && !HasMovedFromCachedCoordinates(received))
		{
			EM.C(locationResolved, sharedState.LastKnownDeviceLocation, (UL)XQ.C(52644));
		}
		else
		{
			geocoder.E(received);
		}
	}
	private bool HasCachedCountry()
	{
		// The 0/1 emptiness value is compared with a constant twice, once for the log and once for
		// the return value.
		log.C(WQ.C(36502) + sharedState.LastKnownDeviceLocationCountry + WQ.C(36571) + ((string.IsNullOrEmpty(sharedState.LastKnownDeviceLocationCountry) ? 1 : 0) == XQ.C(52668)));
		return (string.IsNullOrEmpty(sharedState.LastKnownDeviceLocationCountry) ? 1 : 0) == XQ.C(52672);
	}
	private bool HasMovedFromCachedCoordinates(ZL received)
	{
		ZL lastKnownDeviceCoordinates = sharedState.LastKnownDeviceCoordinates;
		// Distance runs from the cached coordinates to the received ones, and ZP.H compares it
		// with a threshold constant. The result decides whether geocoding runs again.
		ZP distance = ZL.E(lastKnownDeviceCoordinates, received);
		bool result = ZP.H(distance, ZP.D(XQ.C(52676)));
		log.C(WQ.C(36578) + lastKnownDeviceCoordinates + WQ.C(36633) + received);
		log.C(WQ.C(36648) + distance + WQ.C(36715) + result);
		return result;
	}
	private void OnLocationError(TL reason, string message)
	{
		// The TL reason is dropped; only the stage tag and the message are passed on.
		OnFailure(SL.C, message);
	}
	private void OnGeocodingError(string message)
	{
		OnFailure(SL.D, message);
	}
	/// <summary>
	/// In the editor a fixed coordinate and country pair is always substituted, and
	/// OnCountryResolved then caches it. On devices a cached country is reported instead of the
	/// error, and locationFailed is raised only when no country is cached.
	/// </summary>
	private void OnFailure(SL source, string error)
	{
		log.D(WQ.C(36760) + error);
		if (Platform.IsUnityEditor)
		{
			coordinates = new ZL(ZP.D(XQ.C(52728)), ZP.D(XQ.C(52732)));
			OnCountryResolved(WL.C(WQ.C(36803), WQ.C(36822)));
		}
		else if (HasCachedCountry())
		{
			EM.C(locationResolved, sharedState.LastKnownDeviceLocation, (UL)XQ.C(52736));
		}
		else
		{
			EM.C(locationFailed, source, error);
		}
	}
	private void OnGeocodingStarted(ZP remaining)
	{
		EM.C(geocodingStarted, remaining);
	}
	private void OnGeocodingProgress(ZP remaining)
	{
		EM.C(geocodingProgress, remaining);
	}
	private void OnCountryResolved(WL location)
	{
		// Coordinates and country are persisted together, so later distance checks compare against
		// the coordinates that produced this country.
		sharedState.LastKnownDeviceCoordinates = coordinates;
		sharedState.LastKnownDeviceLocation = location;
		EM.C(locationResolved, location, (UL)XQ.C(52740));
	}
}
#pragma warning restore 429
}
