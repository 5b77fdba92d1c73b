/*
 * Gets the device's coordinates from Unity's location service, then turns them into a country and
 * language by fetching and parsing XML from a web request. RL and YL each run their work as a
 * coroutine on a MonoBehaviour the caller supplies. Each polls at a fixed interval while a
 * countdown value is recomputed, and reports through started, progress, success and failure
 * events. VL supplies YL's two abstract steps: building the request URL from a ZL, and reading the
 * XML reply into a WL or an error text. ZL carries coordinates and measures the distance between
 * two of them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Globalization;
using System.Xml;

namespace A
{
	/// <summary>
	/// Runs one device-location request at a time. The isRunning flag is assigned as the coroutine
	/// starts, fails or succeeds, and C checks it before launching another coroutine.
	/// </summary>
	public sealed class RL {
		private static readonly ZP timeout = ZP.D(XQ.csv(52840));
		private static readonly ZP pollInterval = ZP.D(XQ.csv(52844));
		private static readonly JM log = OM.Null;
		private readonly MonoBehaviour host;
		private bool isRunning;
		
		/// <summary>
		/// Each event has an explicit add/remove pair below. The pairs named add_C and remove_C
		/// share a name and differ only by delegate type.
		/// </summary>
		private event Action<ZP> started;
		private event Action<ZP> progress;
		private event Action<ZL> located;
		private event Action<TL, string> failed;

		public RL(MonoBehaviour mb) {
			this.host = mb;
		}

		public void add_C(Action<ZP> value) {
			started += value;
		}

		public void remove_C(Action<ZP> value) {
			started -= value;
		}

		public void add_D(Action<ZP> value) {
			progress += value;
		}

		public void remove_D(Action<ZP> value) {
			progress -= value;
		}

		public void add_C(Action<ZL> value) {
			located += value;
		}

		public void remove_C(Action<ZL> value) {
			located -= value;
		}

		public void add_C(Action<TL, string> value) {
			failed += value;
		}

		public void remove_C(Action<TL, string> value) {
			failed -= value;
		}
		
		/// <summary>
		/// Uses the static Input.location service. The request itself begins only after the
		/// coroutine has waited for interval.
		/// </summary>
		public void C(ZP interval) {
			if (!isRunning) {
				host.StartCoroutine(RequestLocation(interval, Input.location));
			}
		}

		IEnumerator RequestLocation(ZP interval, LocationService service) {
			yield return new WaitForSeconds(interval.ToFloat());

			// remaining starts at the fixed timeout and is reported before any work, so started
			// handlers always receive the full budget.
			ZP remaining = RL.timeout;
			this.OnStarted(remaining);

			// When the user has disabled location, the service is never started and the failure is
			// reported at once.
			if(service.isEnabledByUser == false) {
				Fail(TL.C);
			}
			else {
				service.Start( XQ.csv(72022) );
				
				// Polls only while the service is still initializing and the countdown test
				// passes. Each pass logs the status, waits one poll interval, recomputes remaining
				// from itself and the interval through EQ.Max with a constant, and raises progress
				// with the new value.
				while( service.status == LocationServiceStatus.Initializing && ZP.H(remaining, ZP.D(XQ.C(72038))) ) {
					RL.log.C(WQ.C(277045) + service.status);
					yield return new WaitForSeconds(RL.pollInterval.ToFloat());

					remaining = EQ.Max(ZP.D(XQ.C(72030)), ZP.F(remaining, RL.pollInterval));

					EM.C(progress, remaining);
				}
				
				RL.log.C(WQ.C(277154) + service.status);
				
				// This test is checked before the status, so when it holds the result is TL.D
				// whatever status the service reached. Failed and Stopped map to TL.E only
				// otherwise.
				if( ZP.C(remaining, ZP.D(XQ.C(72042))) ){
					Fail(TL.D);
				}
				else if ( service.status == LocationServiceStatus.Failed || service.status == LocationServiceStatus.Stopped ){
					Fail(TL.E);
				}
				else {
					service.Stop();
					this.OnLocated(service.lastData);
				}
			}
		}

		/// <summary>
		/// OnStarted, Fail and OnLocated each assign isRunning from their own constant before
		/// raising their event, so handlers observe the updated flag.
		/// </summary>
		void OnStarted(ZP remaining) {
			isRunning = XQ.C(52828) != 0;
			EM.C(started, remaining);
		}

		/// <summary>
		/// Every failure path in RL goes through here. The message is looked up once, then logged
		/// and passed with its reason to the failed listeners.
		/// </summary>
		private  void Fail(TL reason) {
			string message = GetErrorMessage(reason);
			isRunning = XQ.C(52832) != 0;
			RL.log.D(message);
			EM.C(failed, reason, message);
		}

		/// <summary>
		/// Each of the three named TL values maps to its own text; any other value gets the default
		/// text.
		/// </summary>
		private string GetErrorMessage (TL key) {
			switch(key)
			{
				case TL.C:    return WQ.C(37259);
				case TL.D:   return WQ.C(37378);
				case TL.E:  return WQ.C(37467);
				default: return WQ.C(37558);
			}
		}

		private void OnLocated(LocationInfo location) {
			isRunning = XQ.C(52836) != 0;
			// The float latitude and longitude from LocationInfo are converted separately with
			// ZP.D and paired into a ZL.
			ZL zL = new ZL(ZP.D(location.latitude), ZP.D(location.longitude));
			RL.log.C(WQ.C(37585) + zL);
			EM.C(located, zL);
		}
	}

	/// <summary>
	/// Concrete geocoder. It builds the request URL from coordinates and turns the XML reply into
	/// either a WL or a formatted error through the base class's E overloads.
	/// </summary>
	public sealed class VL : YL {
		public VL(MonoBehaviour mb) : base(mb) {
		}

		protected override string C(ZL coordinates) {
			// A new NumberFormatInfo is culture-independent, so only the chosen decimal separator
			// shapes the numbers and the device's regional settings cannot change the URL.
			NumberFormatInfo format = new NumberFormatInfo();
			format.NumberDecimalSeparator = WQ.C(37648);
			string longitude = coordinates.Longitude.ToDouble().ToString(format);
			string latitude = coordinates.Latitude.ToDouble().ToString(format);
			// Latitude is the first format argument and longitude the second; two further constant
			// strings fill the remaining placeholders.
			return string.Format(WQ.C(37651), latitude, longitude, WQ.C(37851), WQ.C(37872));
		}

		/// <summary>
		/// Checks for a status element first, then a country element, and returns after each, so
		/// exactly one outcome is reported. A reply with neither element yields a generic error.
		/// </summary>
		protected override void D(XmlDocument xmlDoc) {
			XmlElement status = xmlDoc.DocumentElement[WQ.C(37877)];
			if (status != null) {
				string value = status.Attributes[WQ.C(37890)].InnerText;
				string message = status.Attributes[WQ.C(37901)].InnerText;
				// The parsed code selects a description; description, code and the raw message are
				// then combined by YL's three-argument E.
				int code = int.Parse(value);
				string description = GetStatusDescription(code);
				this.E(description, code, message);
				return;
			}
			XmlElement country = xmlDoc.DocumentElement[WQ.C(37916)];
			if (country != null) {
				string languages = country[WQ.C(37931)].InnerText;
				string countryCode = country[WQ.C(37954)].InnerText;
				// Both texts must be non-empty to build a WL; otherwise an error text is reported
				// instead of a partial result.
				if (!string.IsNullOrEmpty(languages) && !string.IsNullOrEmpty(countryCode)) {
					this.E(WL.C(languages, countryCode));
				}
				else {
					this.E(WQ.C(37963));
				}
				return;
			}
			this.E(WQ.C(38048), WQ.C(38121));
		}

		private string GetStatusDescription(int code) {
			// Codes are offset by a constant base, so base + 0 through base + 13 each get their
			// own description. For example, base + 3 selects case 3. Any code outside that range,
			// including values below the base, gets the default text.
			switch (code - XQ.C(52868))
			{
				case 0: return WQ.C(38226);
				case 1: return WQ.C(38275);
				case 2: return WQ.C(38320);
				case 3: return WQ.C(38345);
				case 4: return WQ.C(38380);
				case 5: return WQ.C(38417);
				case 6: return WQ.C(38450);
				case 7: return WQ.C(38491);
				case 8: return WQ.C(38536);
				case 9: return WQ.C(38601);
				case 10: return WQ.C(38668);
				case 11: return WQ.C(38735);
				case 12: return WQ.C(38764);
				case 13: return WQ.C(38821);
				default: return WQ.C(7649);
			}
		}
	}

	/// <summary>
	/// Language and country pair whose fields never change after construction. The private
	/// constructor means instances come only from C, which passes each code through
	/// Global.Helper.Truncate with its own length constant.
	/// </summary>
	public sealed class WL {
		private readonly string language;
		private readonly string country;

		public string get_C() {
			return this.language;
		}

		public string get_D() {
			return this.country;
		}

		private WL(string langCode, string countryCode) {
			this.language = langCode;
			this.country = countryCode;
		}

		public static WL C(string langCode, string countryCode) {
			string l = Global.Helper.Truncate(langCode, XQ.C(52872));
			string c = Global.Helper.Truncate(countryCode, XQ.C(52876));
			return new WL(l, c);
		}

		public override string ToString() {
			return string.Format(WQ.C(38870), this.language, this.country);
		}
	}

	/// <summary>
	/// Base geocoding runner. Each E call starts its own Resolve coroutine on the host; there is no
	/// running flag here, so overlapping calls proceed independently.
	/// </summary>
	public abstract class YL {
		private static readonly ZP timeout = ZP.D(XQ.csv(52880));
		private static readonly ZP pollInterval = ZP.D(XQ.csv(52884));
		private static readonly JM log = OM.Null;
		private readonly MonoBehaviour host;
		private event Action<ZP> started;
		private event Action<ZP> progress;
		private event Action<WL> countryResolved;
		private event Action<string> failed;

		public void add_E(Action<ZP> value) {
			this.started += value;
		}
		public void remove_E(Action<ZP> value) {
			this.started -= value;
		}
		public void add_F(Action<ZP> value) {
			this.progress += value;
		}
		public void remove_F(Action<ZP> value) {
			this.progress -= value;
		}
		public void add_E(Action<WL> value) {
			this.countryResolved += value;
		}
		public void remove_E(Action<WL> value) {
			this.countryResolved -= value;
		}
		public void add_E(Action<string> value) {
			this.failed += value;
		}
		public void remove_E(Action<string> value) {
			this.failed -= value;
		}
		protected YL(MonoBehaviour mb) {
			this.host = mb;
		}

		public void E(ZL location) {
			this.host.StartCoroutine(this.Resolve(location));
		}

		/// <summary>
		/// The URL comes from the subclass before the request starts. The countdown and progress
		/// loop then works like RL's, ending when the download finishes or the countdown test
		/// fails.
		/// </summary>
		private IEnumerator Resolve(ZL coords) {
			string url = this.C(coords);
			WWW www = new WWW(url);
			ZP remaining = YL.timeout;
			this.OnStarted(remaining);
			while (!www.isDone && ZP.H(remaining, ZP.D(XQ.C(72086))))
			{
				yield return new WaitForSeconds(YL.pollInterval.ToFloat());
				remaining = EQ.Max(ZP.D(XQ.C(72082)), ZP.F(remaining, YL.pollInterval));
				EM.C(progress, remaining);
			}
			if (ZP.C(remaining, ZP.D(XQ.C(72090))))
			{
				this.E(WQ.C(277279));
			}
			else if (www.error != null)
			{
				this.E(WQ.C(277324), www.error);
			}
			else
			{
				// ParseXml swallows load errors, so malformed text leaves DocumentElement null and
				// becomes an error here instead of reaching the subclass.
				XmlDocument doc = this.ParseXml(www.text);
				if (doc.DocumentElement == null)
				{
					this.E(WQ.C(277397));
				}
				else
				{
					this.D(doc);
				}
			}
			yield break;
		}

		private void OnStarted(ZP remaining) {
			EM.C(started, remaining);
		}

		/// <summary>
		/// All outcomes go through these protected E overloads. The WL overload raises success; the
		/// string overloads all end in E(string), which logs the text and raises failed.
		/// </summary>
		protected void E(WL country) {
			EM.C(countryResolved, country);
		}

		protected void E(string error) {
			log.D(error);
			EM.C(failed, error);
		}
		
		protected void E(string message, string details) {
			string text = string.Format(WQ.C(38917), message, details);
			this.E(text);
		}

		protected void E(string description, int code, string message) {
			string text = string.Format(WQ.C(38964), description, message, code);
			this.E(text);
		}

		private XmlDocument ParseXml(string xmlStr) {
			XmlDocument xmlDocument = new XmlDocument();
			// Clearing XmlResolver stops the parser from fetching external resources, such as
			// DTDs, that the reply references.
			xmlDocument.XmlResolver = null;
			try
			{
				xmlDocument.LoadXml(xmlStr);
			}
			catch (System.Exception)
			{
			}
			return xmlDocument;
		}

		protected abstract string C(ZL zL);
		protected abstract void D(XmlDocument xmlDoc);
	} 

	/// <summary>
	/// Latitude and longitude pair that never changes after construction. E reads properties of
	/// both arguments, so neither may be null.
	/// </summary>
	public sealed class ZL {
		private static readonly ZP earthRadius = ZP.D(XQ.C(52912));
		private readonly ZP latitude;
		private readonly ZP longitude;
		public ZP Latitude {
			get {
				return this.latitude;
			}
		}
		public ZP Longitude {
			get {
				return this.longitude;
			}
		}
		public ZL(ZP latitude, ZP longitude) {
			this.latitude = latitude;
			this.longitude = longitude;
		}

		/// <summary>
		/// Great-circle (haversine) distance between two points; coordinates are scaled by EQ.Deg2Rad
		/// before use, and the result is in the units of earthRadius.
		/// </summary>
		public static ZP E(ZL from, ZL to) {
			ZP fromLat = ZP.C(EQ.Deg2Rad, from.Latitude);
			ZP toLat = ZP.C(EQ.Deg2Rad, to.Latitude);
			ZP fromLon = ZP.C(EQ.Deg2Rad, from.Longitude);
			ZP toLon = ZP.C(EQ.Deg2Rad, to.Longitude);
			ZP deltaLon = ZP.F(toLon, fromLon);
			ZP deltaLat = ZP.F(toLat, fromLat);
			ZP haversine = ZP.E(ZP.C(EQ.Sin(ZP.D(deltaLat, ZP.D(XQ.C(52888)))), EQ.Sin(ZP.D(deltaLat, ZP.D(XQ.C(52892))))), ZP.C(ZP.C(ZP.C(EQ.Cos(fromLat), EQ.Cos(toLat)), EQ.Sin(ZP.D(deltaLon, ZP.D(XQ.C(52896))))), EQ.Sin(ZP.D(deltaLon, ZP.D(XQ.C(52900))))));
			ZP centralAngle = ZP.C(ZP.D(XQ.C(52904)), EQ.Atan2(EQ.Sqrt(haversine), EQ.Sqrt(ZP.F(ZP.D(XQ.C(52908)), haversine))));
			ZP distance = ZP.C(earthRadius, centralAngle);
			return distance;
		}

		public override string ToString() {
			return string.Format(WQ.C(39045), this.latitude, this.longitude);
		}
	}
}
