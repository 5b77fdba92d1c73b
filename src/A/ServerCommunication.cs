/*
 * Keeps a game client in touch with its HTTP back end. Telemetry messages are built as string
 * dictionaries, serialized with configured separators and queued twice in the shared state: once
 * as one concatenated string and once as a linked list. A loop started by the constructor sends
 * them, and the server's "key:value" reply lines update version info, acknowledgement counts, open
 * graph and extra reward times. One-shot coroutines post signed "Pingpong" requests for server
 * info, player requests and rankings, then set static state or raise events. Facebook login runs
 * as a further coroutine that waits on flags set by event handlers. Nearly all state is static, so
 * every instance shares the queue, the flags and the cached server info.
 */
using Prime31;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using UnityEngine;

namespace A
{
	public sealed partial class ServerCommunication
	{
		/// <summary>
		/// Result of FetchServerInfo: the address and two ports from the reply, plus the password
		/// sent with that request. The caller can then present the same password the server
		/// received.
		/// </summary>
		public sealed class ServerInfo
		{
			protected int port;
			protected int secondPort;
			protected string address = string.Empty;
			protected string password = string.Empty;

			public string Address
			{
				get
				{
					return this.address;
				}
				set
				{
					this.address = value;
				}
			}

			public int Port
			{
				get
				{
					return this.port;
				}
				set
				{
					this.port = value;
				}
			}

			public int SecondPort
			{
				get
				{
					return this.secondPort;
				}
				set
				{
					this.secondPort = value;
				}
			}

			public string Password
			{
				get
				{
					return this.password;
				}
				set
				{
					this.password = value;
				}
			}

			/// <summary>
			/// Reads the same field as Password; there is no separate storage behind it.
			/// </summary>
			public string CompatiblePassword { get { return this.password; } }

			/// <summary>
			/// The versions read the answer's first entries as get_C (the address, or as an int the
			/// port, the first side's value) and get_D (the second port, the other side's value).
			/// </summary>
			public struct Entry
			{
				private readonly string text;
				private readonly int number;

				public Entry(string text, int number)
				{
					this.text = text;
					this.number = number;
				}

				public static implicit operator string(Entry entry) { return entry.text; }

				public static implicit operator int(Entry entry) { return entry.number; }
			}

			/// <summary>
			/// Entry holds both address and port, so the caller's target type picks which one it
			/// gets. get_C always builds it from the current fields, so an unset address converts
			/// to the empty string, not null.
			/// </summary>
			public Entry get_C() { return new Entry(this.address, this.port); }

			public int get_D() { return this.secondPort; }
		}

		/// <summary>
		/// RunPlayerRequest and IsRequestPending assign and compare states through numeric casts.
		/// The member order (None = 0 up to Failed = 4) therefore fixes their meaning, and
		/// reordering members changes what those casts yield.
		/// </summary>
		public enum RequestState
		{
			None,
			Pending,
			Completed,
			Declined,
			Failed
		}

		/// <summary>
		/// Built only by ParseResponse. Failed and Text are assigned only when no reply line was
		/// kept as a key/value entry; Text then holds the whole raw body.
		/// </summary>
		public sealed class ServerResponse
		{
			protected bool failed;
			protected string text = string.Empty;
			protected Dictionary<string, string> values = new Dictionary<string, string>();

			public bool Failed
			{
				get
				{
					return this.failed;
				}
				set
				{
					this.failed = value;
				}
			}

			public string Text
			{
				get
				{
					return this.text;
				}
				set
				{
					this.text = value;
				}
			}

			public Dictionary<string, string> Values
			{
				get
				{
					return this.values;
				}
				set
				{
					this.values = value;
				}
			}
		}

		/// <summary>
		/// Used by both request builders, placed between a prefix string and the "?action=" query.
		/// </summary>
		public static readonly string ServerUrl = Global.Consts.MainServerCommunications.ServerUrl;

		private static readonly JM Log = OM.Null;

		protected static Game game;

		/// <summary>
		/// Written by RunMessageLoop before it yields and read by ProcessServerResponse after the
		/// yield, so the two must run in that order.
		/// </summary>
		protected static WWW pendingRequest;

		protected static bool startMessageLoop = (XQ.C(62558) != 0);

		protected static bool clientInitSent = (XQ.C(62562) != 0);

		protected static bool updateAvailable = (XQ.C(62566) != 0);

		/// <summary>
		/// Starts as the client's own version, so the update comparison starts from equal versions
		/// until the server reports another.
		/// </summary>
		protected static string lastUpdateVersion = Global.Consts.Version;

		protected static string lastVersion = string.Empty;

		protected static string downloadUrl = string.Empty;

		protected static bool extraRewardPending = (XQ.C(62570) != 0);

		/// <summary>
		/// Holds a DateTime in ToBinary form, parsed from the server's OpenGraphDelivery line.
		/// GetOpenGraphDeliveryTime turns it back with FromBinary.
		/// </summary>
		protected static long openGraphDeliveryTime = XQ.C(62574);

		/// <summary>
		/// Raw time text of the last ExtraRewardPlayer line. A repeated line with the same text
		/// does not set extraRewardPending again.
		/// </summary>
		protected static string extraRewardTime = string.Empty;

		protected static bool stopMessageLoop = (XQ.C(62578) != 0);

		protected static bool startOpenGraphLoop = (XQ.C(62582) != 0);

		public static bool openGraphReady = (XQ.C(62586) != 0);

		protected static bool facebookLoginRunning = (XQ.C(62590) != 0);

		protected static bool facebookLoginPending = (XQ.C(62594) != 0);

		protected static int extraMessagesId = XQ.C(62598);

		protected static char extraMessageChar = (char)XQ.C(62602);

		protected static int extraMessageValue = XQ.C(62606);

		protected static ServerInfo serverInfo;

		/// <summary>
		/// ResetServerInfo and ResetServerInfoTimer both put this back to QM.MAX, its starting
		/// value.
		/// </summary>
		protected static QM serverInfoTimer = new QM(QM.MAX);

		/// <summary>
		/// Guards the server info fetch. GetServerInfo reassigns it before starting
		/// FetchServerInfo, and FetchServerInfo reassigns it on each of its exit paths.
		/// </summary>
		protected static bool serverInfoRequestAllowed = (XQ.C(62610) != 0);

		protected static RequestState requestState = (RequestState)XQ.C(62614);

		protected static string requestMessage = string.Empty;

		protected static string requestValue;

		protected static bool requestFlag;

		/// <summary>
		/// Set by LoginToFacebook, invoked at the end of a completed RunFacebookLogin, then
		/// cleared.
		/// </summary>
		protected Action facebookLoginCallback;

		public event EventHandler<HO> RankingReceived;

		public event EventHandler<IO> RankingFailed;

		public event EventHandler<JO> PlayerRankingReceived;

		public event EventHandler<KO> PlayerRankingFailed;

		private IFacebookBinding facebookBinding;

		private readonly QM openGraphTimer = new QM();

		public IFacebookBinding FacebookBinding
		{
			get
			{
				return this.facebookBinding;
			}
			set
			{
				this.facebookBinding = value;
			}
		}

		private HQ Wrappers
		{
			get
			{
				return Game.Wrappers;
			}
		}

		/// <summary>
		/// game is static and every method reaches the shared state through it. A new instance
		/// therefore replaces it for all instances before the two start methods run.
		/// </summary>
		public ServerCommunication(Game currentGame)
		{
			game = currentGame;
			StartMessageLoop();
			StartOpenGraphLoop();
		}

		/// <summary>
		/// With serverInfo null, GetServerInfo returns null and waits the first-get delay, not the
		/// refetch delay, before fetching again.
		/// </summary>
		public void ResetServerInfo()
		{
			serverInfo = null;
			serverInfoTimer.C = QM.MAX;
		}

		public void ResetServerInfoTimer()
		{
			serverInfoTimer.C = QM.MAX;
		}

		/// <summary>
		/// Meant to be polled every frame, since each call adds Time.deltaTime to the timer. It
		/// returns the cached info right away, which may be null; a fetch started here only shows
		/// up in a later call.
		/// </summary>
		public ServerInfo GetServerInfo()
		{
			ZP a = (serverInfo != null) ? Global.Consts.MainServerCommunications.ActionServerInfoRefetchDelay : Global.Consts.MainServerCommunications.ActionServerInfoFirstGetDelay;
			if (serverInfoRequestAllowed && serverInfoTimer.IncrementCycled(ZP.D(Time.deltaTime), a))
			{
				serverInfoRequestAllowed = (XQ.C(62166) != 0);
				game.SharedState.StartCoroutine(FetchServerInfo());
			}
			return serverInfo;
		}

		public bool IsRequestPending()
		{
			bool result = (int)requestState == XQ.C(62170);
			return result;
		}

		/// <summary>
		/// The value and flag go into statics that RunPlayerRequest reads after it starts. The
		/// request message is cleared first, so a stale text from an earlier request is not shown.
		/// </summary>
		public bool SendPlayerRequest(string value, bool flag)
		{
			if (IsRequestPending())
			{
				return XQ.C(62174) != 0;
			}
			requestState = (RequestState)XQ.C(62178);
			requestValue = value;
			requestFlag = flag;
			requestMessage = string.Empty;
			game.SharedState.StartCoroutine(RunPlayerRequest());
			return XQ.C(62182) != 0;
		}

		public RequestState GetRequestState()
		{
			return requestState;
		}

		public string GetRequestMessage()
		{
			return requestMessage;
		}

		/// <summary>
		/// Coroutine behind SendPlayerRequest. Every exit path assigns requestState, and the
		/// failing ones also assign requestMessage, so callers poll GetRequestState and
		/// GetRequestMessage for the outcome. The value is sent hex-encoded.
		/// </summary>
		protected IEnumerator RunPlayerRequest()
		{
			if (!NO.C())
			{
				// When NO.C() is false, no request is made: a localized text is shown through
				// Wrappers.QB and kept as the message.
				requestMessage = game.SharedState.Texts.C(WQ.C(265956));
				Wrappers.QB(requestMessage);
				requestState = (RequestState)XQ.C(72798);
				yield break;
			}
			Dictionary<string, string> values = new Dictionary<string, string>();
			values.Add("ClientViewFlag", WQ.C(278202));
			values.Add(WQ.C(278225), Global.Helper.ConvertStringToHex(requestValue));
			values.Add(WQ.C(278230), requestFlag ? WQ.C(34777) : WQ.C(12884));
			WWW request = CreatePingpongRequest(values);
			yield return request;
			// Any answered pingpong clears the cached server info, so later GetServerInfo polls
			// return null until a new fetch completes.
			serverInfo = null;
			if (!string.IsNullOrEmpty(request.error))
			{
				requestState = (RequestState)XQ.C(72806);
				requestMessage = request.error;
				yield break;
			}
			ServerResponse response = ParseResponse(request);
			if (response.Failed)
			{
				requestState = (RequestState)XQ.C(72810);
				requestMessage = response.Text;
			}
			else if (response.Values.ContainsKey(WQ.C(278235)))
			{
				string result = response.Values[WQ.C(278235)];
				// Only an exact match of the reply value with the expected text counts as
				// accepted; any other value gives the other state.
				bool accepted = result.Equals(WQ.C(278256));
				requestState = (RequestState)(accepted ? XQ.C(72814) : XQ.C(72818));
			}
			else
			{
				requestState = (RequestState)XQ.C(72822);
				requestMessage = WQ.C(278267);
			}
		}

		/// <summary>
		/// Signs the serialized values with an MD5 over the salt, the device ID and the message,
		/// concatenated in that order. All three go in form fields "message", "player_id" and
		/// "check_md5", so changing that order or the salt changes every checksum sent. The stored
		/// cookie is attached only when its length passes the threshold check.
		/// </summary>
		protected WWW CreatePingpongRequest(Dictionary<string, string> values)
		{
			string strA = "<REQUEST_SIGNING_SALT>";
			string playerId = game.GetUniqueDeviceID();
			string text = SerializeMessage(values);
			string md5Sum = Global.Helper.GetMd5Sum(strA + playerId + text);
			WWWForm wWWForm = new WWWForm();
			wWWForm.AddField("message", text);
			wWWForm.AddField("player_id", playerId);
			wWWForm.AddField("check_md5", md5Sum);
			Hashtable headers = wWWForm.headers;
			string tenukiCookie = game.SharedState.TenukiCookie;
			if (tenukiCookie.Length > XQ.C(62186))
			{
				headers.Add("Cookie", tenukiCookie);
			}
			string url = WQ.C(264693) + ServerUrl + "?action=Pingpong";
			WWW result = new WWW(url, wWWForm.data, headers);
			return result;
		}

		/// <summary>
		/// Only the first header whose key matches "set-cookie" under the given comparison is kept.
		/// Its raw value replaces the stored cookie and is sent back on later requests.
		/// </summary>
		protected void StoreCookie(Dictionary<string, string> responseHeaders)
		{
			foreach (KeyValuePair<string, string> item in responseHeaders)
			{
				if (string.Equals(item.Key, "set-cookie", (StringComparison)XQ.C(62190)))
				{
					game.SharedState.TenukiCookie = item.Value;
					break;
				}
			}
		}

		/// <summary>
		/// Stores the cookie before parsing, so a new cookie is kept even when the body yields no
		/// values. The body is split at CRLF and each line at ":". A line is kept only when its
		/// part count equals the expected count, so a value that itself holds a colon changes the
		/// count. A key that appears twice makes Dictionary.Add throw ArgumentException.
		/// </summary>
		protected ServerResponse ParseResponse(WWW request)
		{
			StoreCookie(request.responseHeaders);
			ServerResponse response = new ServerResponse();
			string text = request.text;
			string[] array = Regex.Split(text, "\r\n");
			foreach (string input in array)
			{
				string[] keyAndValue = Regex.Split(input, ":");
				if (keyAndValue.Length == XQ.C(62198))
				{
					response.Values.Add(keyAndValue[XQ.C(62202)], keyAndValue[XQ.C(62206)]);
				}
			}
			if (response.Values.Count == 0)
			{
				response.Failed = (XQ.C(62214) != 0);
				response.Text = text;
			}
			return response;
		}

		/// <summary>
		/// When NO.C(game) allows it, asks for server info using a password: the stored private
		/// password if its length is inside the accepted range, otherwise a fresh session password.
		/// A ServerInfo is built only when all three keys are present and not Failed, and both port
		/// values must be integer text for int.Parse.
		/// </summary>
		protected IEnumerator FetchServerInfo()
		{
			if (!NO.C(game))
			{
				serverInfoRequestAllowed = (XQ.C(72846) != 0);
				yield break;
			}
			Dictionary<string, string> values = new Dictionary<string, string>();
			values.Add("ClientViewFlag", WQ.C(278330));
			string privatePassword = game.SharedState.PrivatePassword;
			string password = (privatePassword.Length < XQ.C(72850) || privatePassword.Length > XQ.C(72854)) ? CreateSessionPassword() : privatePassword;
			values.Add(WQ.C(278349), password);
			WWW request = CreatePingpongRequest(values);
			yield return request;
			serverInfo = null;
			if (!string.IsNullOrEmpty(request.error))
			{
				serverInfoRequestAllowed = (XQ.C(72862) != 0);
				yield break;
			}
			ServerResponse response = ParseResponse(request);
			if (!response.Failed && response.Values.ContainsKey(WQ.C(278356)) && response.Values.ContainsKey(WQ.C(278373)) && response.Values.ContainsKey(WQ.C(278404)))
			{
				serverInfo = new ServerInfo();
				serverInfo.Address = response.Values[WQ.C(278356)];
				serverInfo.Port = int.Parse(response.Values[WQ.C(278373)]);
				serverInfo.SecondPort = int.Parse(response.Values[WQ.C(278404)]);
				serverInfo.Password = password;
			}
			serverInfoRequestAllowed = (XQ.C(72866) != 0);
		}

		/// <summary>
		/// Reads four bytes from the cryptographic generator as an unsigned int and divides by
		/// 2^32, giving a value in [0, 1). For example, 2147483648 gives 0.5 and the text "0.5".
		/// The float cast can round values near 2^32 up to 1. ToString uses the current culture's
		/// decimal separator.
		/// </summary>
		private static string CreateSessionPassword()
		{
			byte[] bytes = new byte[4];
			RandomNumberGenerator generator = RandomNumberGenerator.Create();
			generator.GetBytes(bytes);
			float value = (float)(BitConverter.ToUInt32(bytes, 0) / 4294967296.0);
			return value.ToString();
		}

		/// <summary>
		/// RunMessageLoop checks the flag only at the top of each pass, so the loop ends after its
		/// current wait or send.
		/// </summary>
		public static void StopMessageLoop()
		{
			stopMessageLoop = (XQ.C(62218) != 0);
		}

		/// <summary>
		/// Compares openGraphDeliveryTime against a constant only when NO.C() is true; otherwise it
		/// returns a fixed value.
		/// </summary>
		public bool CanDeliverOpenGraph()
		{
			bool flag = (openGraphDeliveryTime == XQ.C(62222) ? 1 : 0) == XQ.C(62226);
			return NO.C() ? flag : XQ.C(62230) != 0;
		}

		public DateTime GetOpenGraphDeliveryTime()
		{
			return DateTime.FromBinary(openGraphDeliveryTime);
		}

		public string GetDownloadUrl()
		{
			return downloadUrl;
		}

		/// <summary>
		/// The static flag is reassigned before the coroutine starts. Later instances see the
		/// reassigned value, so their constructors do not start a second open graph loop.
		/// </summary>
		protected void StartOpenGraphLoop()
		{
			if (startOpenGraphLoop)
			{
				startOpenGraphLoop = (XQ.C(62234) != 0);
				game.SharedState.StartCoroutine(DeliverOpenGraphMessages());
			}
		}

		/// <summary>
		/// Same guard as StartOpenGraphLoop, applied to the message loop.
		/// </summary>
		protected void StartMessageLoop()
		{
			if (startMessageLoop)
			{
				startMessageLoop = (XQ.C(62238) != 0);
				game.SharedState.StartCoroutine(RunMessageLoop());
			}
		}

		/// <summary>
		/// Runs forever on the shared state object. Each pass with queued messages and NO.C() true
		/// does one of three things. When openGraphReady, it hands one entry, counted back from the
		/// end of the list, to game.OpenGraph.C and removes it. Otherwise it checks
		/// openGraphTimer.D() to reassign the ready flag, or else advances the timer toward the
		/// delivery timeout.
		/// </summary>
		protected IEnumerator DeliverOpenGraphMessages()
		{
			while (true)
			{
				if (game.SharedState.UnsentOpenGraphMessages.Count > XQ.C(72890) && NO.C())
				{
					if (openGraphReady)
					{
						JH message = game.SharedState.UnsentOpenGraphMessages[game.SharedState.UnsentOpenGraphMessages.Count - XQ.C(72894)];
						game.OpenGraph.C(message);
						game.SharedState.UnsentOpenGraphMessages.RemoveAt(game.SharedState.UnsentOpenGraphMessages.Count - XQ.C(72898));
						openGraphReady = (XQ.C(72902) != 0);
						this.openGraphTimer.C = QM.MIN;
					}
					else if (this.openGraphTimer.D())
					{
						this.openGraphTimer.C = QM.MIN;
						openGraphReady = (XQ.C(72906) != 0);
					}
					else
					{
						this.openGraphTimer.Increment(ZP.D(XQ.csv(72910)), Global.Consts.MainServerCommunications.OpenGraphDeliveryTimeOut);
					}
				}
				yield return new WaitForSeconds(Global.Consts.MainServerCommunications.DelayBetweenOpenGraphChecks.ToFloat());
			}
		}

		/// <summary>
		/// Static handler for session opened and reauthorization success. Reassigning
		/// facebookLoginPending ends the wait loops in RunFacebookLogin.
		/// </summary>
		protected static void OnFacebookLoginSucceeded()
		{
			facebookLoginPending = (XQ.C(62242) != 0);
		}

		/// <summary>
		/// Instance handler, so UnsubscribeFacebookEvents must be called on the same instance for
		/// -= to remove it.
		/// </summary>
		protected void OnFacebookLoginFailed(P31Error error)
		{
			Wrappers.QB(error.ToString());
			facebookLoginPending = (XQ.C(62246) != 0);
		}

		/// <summary>
		/// Returns fixed values when NO.C() is false or the session is invalid. Otherwise the
		/// permissions object must be a List&lt;object&gt;, or the cast throws
		/// InvalidCastException.
		/// </summary>
		public bool HasPublishPermission()
		{
			if (!NO.C())
			{
				return XQ.C(62250) != 0;
			}
			if (!FacebookBinding.IsSessionValid())
			{
				return XQ.C(62254) != 0;
			}
			return ((List<object>)FacebookBinding.GetSessionPermissions()).Contains("publish_actions");
		}

		/// <summary>
		/// Paired with UnsubscribeFacebookEvents. Both reassign facebookLoginRunning, the flag
		/// LoginToFacebook checks before it starts another login.
		/// </summary>
		protected void SubscribeFacebookEvents()
		{
			facebookLoginRunning = (XQ.C(62258) != 0);
			FacebookManager.sessionOpenedEvent += OnFacebookLoginSucceeded;
			FacebookManager.reauthorizationSucceededEvent += OnFacebookLoginSucceeded;
			FacebookManager.loginFailedEvent += OnFacebookLoginFailed;
			FacebookManager.reauthorizationFailedEvent += OnFacebookLoginFailed;
		}

		protected void UnsubscribeFacebookEvents()
		{
			facebookLoginRunning = (XQ.C(62262) != 0);
			FacebookManager.sessionOpenedEvent -= OnFacebookLoginSucceeded;
			FacebookManager.reauthorizationSucceededEvent -= OnFacebookLoginSucceeded;
			FacebookManager.loginFailedEvent -= OnFacebookLoginFailed;
			FacebookManager.reauthorizationFailedEvent -= OnFacebookLoginFailed;
		}

		/// <summary>
		/// Each early exit unsubscribes first, so handlers do not pile up and facebookLoginRunning
		/// is reassigned for the next LoginToFacebook. The order is: read permission if no valid
		/// session, then publish permission if missing, then the callback.
		/// </summary>
		protected IEnumerator RunFacebookLogin()
		{
			SubscribeFacebookEvents();
			if (!NO.C(game))
			{
				UnsubscribeFacebookEvents();
				yield break;
			}
			if (!FacebookBinding.IsSessionValid())
			{
				facebookLoginPending = (XQ.C(72938) != 0);
				FacebookBinding.LoginWithReadPermissions(new string[] { WQ.C(265516) });
				// There is no timeout here: the loop keeps polling until a subscribed handler
				// reassigns facebookLoginPending.
				while (facebookLoginPending)
				{
					yield return new WaitForSeconds(Global.Consts.MainServerCommunications.ExtraDelayForFacebookLogin.ToFloat());
				}
				yield return new WaitForSeconds(Global.Consts.MainServerCommunications.DelayFacebookLoginChecks.ToFloat());
				if (!FacebookBinding.IsSessionValid())
				{
					UnsubscribeFacebookEvents();
					yield break;
				}
			}
			if (!NO.C(game))
			{
				UnsubscribeFacebookEvents();
				yield break;
			}
			if (!HasPublishPermission())
			{
				facebookLoginPending = (XQ.C(72958) != 0);
				FacebookBinding.ReauthorizeWithPublishPermissions(new string[] { "publish_actions" }, (FacebookSessionDefaultAudience)XQ.C(72970));
				while (facebookLoginPending)
				{
					yield return new WaitForSeconds(Global.Consts.MainServerCommunications.ExtraDelayForFacebookLogin.ToFloat());
				}
				yield return new WaitForSeconds(Global.Consts.MainServerCommunications.DelayFacebookLoginChecks.ToFloat());
			}
			// Runs whether or not the reauthorization granted publish_actions. Only the session
			// check above can stop it.
			this.facebookLoginCallback();
			this.facebookLoginCallback = null;
			UnsubscribeFacebookEvents();
		}

		/// <summary>
		/// While a login is running, the call is ignored and its callback is dropped, not queued.
		/// </summary>
		public void LoginToFacebook(Action callback)
		{
			if (!facebookLoginRunning)
			{
				this.facebookLoginCallback = callback;
				facebookLoginRunning = (XQ.C(62266) != 0);
				game.SharedState.StartCoroutine(RunFacebookLogin());
			}
		}

		/// <summary>
		/// Parses with the current culture, the same culture GetUnixTimestamp().ToString() used
		/// when the message was built. Returns the whole seconds from now to the timestamp, so a
		/// message stamped 60 s ago yields "-60".
		/// </summary>
		protected string ToRelativeTime(string timestamp)
		{
			double num = double.Parse(timestamp);
			double unixTimestamp = Global.Math.GetUnixTimestamp();
			int seconds = Mathf.RoundToInt((float)(num - unixTimestamp));
			string result = seconds.ToString();
			return result;
		}

		/// <summary>
		/// Every message must carry "_Sent", which CreateMessage always adds; otherwise the indexer
		/// throws KeyNotFoundException. The offsets are taken when the batch is built, so they are
		/// relative to the moment of sending, not of queueing.
		/// </summary>
		protected string PrepareMessagesForSending(string messages)
		{
			string[] array = messages.Split(new string[]
			{
				Global.Consts.MainServerCommunications.MessagesSeparator
			}, (StringSplitOptions)XQ.C(62278));
			string text = string.Empty;
			foreach (string message in array)
			{
				Dictionary<string, string> dictionary = ParseMessage(message);
				dictionary["_Sent"] = ToRelativeTime(dictionary["_Sent"]);
				if (dictionary.ContainsKey("_Received"))
				{
					dictionary["_Received"] = ToRelativeTime(dictionary["_Received"]);
				}
				if (text.Length > XQ.C(62286))
				{
					text += Global.Consts.MainServerCommunications.MessagesSeparator;
				}
				text += SerializeMessage(dictionary);
			}
			return text;
		}

		/// <summary>
		/// Uses the same signing and cookie scheme as CreatePingpongRequest but posts to
		/// "?action=ClientMessage". Only the first list entry is sent; later entries wait until
		/// acknowledgements remove it.
		/// </summary>
		protected WWW CreateClientMessageRequest()
		{
			string text = "<REQUEST_SIGNING_SALT>";
			string playerId = game.GetUniqueDeviceID();
			string preparedMessages = PrepareMessagesForSending(game.SharedState.UnsentServerMessagesList.First.Value);
			string md5Sum = Global.Helper.GetMd5Sum(text + playerId + preparedMessages);
			WWWForm wWWForm = new WWWForm();
			wWWForm.AddField("message", preparedMessages);
			wWWForm.AddField("player_id", playerId);
			wWWForm.AddField("check_md5", md5Sum);
			Hashtable headers = wWWForm.headers;
			string tenukiCookie = game.SharedState.TenukiCookie;
			if (tenukiCookie.Length > XQ.C(62294))
			{
				headers.Add("Cookie", tenukiCookie);
			}
			string url = WQ.C(264693) + ServerUrl + "?action=ClientMessage";
			WWW result = new WWW(url, wWWForm.data, headers);
			return result;
		}

		/// <summary>
		/// sinceLastMessage is combined with checkDelay through ZP.E after every wait and reset
		/// from a constant after every send. While the queue string is empty, ZP.F against
		/// pingDelay decides when a ServerInfoRequest message is queued. When ProcessServerResponse
		/// returns false, the loop also waits DelayForServerError before the normal wait.
		/// </summary>
		protected IEnumerator RunMessageLoop()
		{
			ZP checkDelay = Global.Consts.MainServerCommunications.MessageCheckDelay;
			ZP pingDelay = Global.Consts.MainServerCommunications.DelayBeforePing;
			ZP sinceLastMessage = ZP.D(XQ.csv(73002));
			while (!stopMessageLoop)
			{
				if (NO.C())
				{
					if (game.SharedState.UnsentServerMessages.Length == 0 && ZP.F(sinceLastMessage, pingDelay))
					{
						QueueMessage(CreateServerInfoRequestMessage());
					}
					if (game.SharedState.UnsentServerMessages.Length > XQ.C(73006))
					{
						pendingRequest = CreateClientMessageRequest();
						yield return pendingRequest;
						if (!ProcessServerResponse())
						{
							yield return new WaitForSeconds(Global.Consts.MainServerCommunications.DelayForServerError.ToFloat());
						}
						sinceLastMessage = ZP.D(XQ.csv(73018));
					}
				}
				yield return new WaitForSeconds(checkDelay.ToFloat());
				sinceLastMessage = ZP.E(sinceLastMessage, checkDelay);
			}
		}

		/// <summary>
		/// The inverse of SerializeMessage. Keys and values are never escaped, so text holding
		/// either separator splits differently than it was built. A repeated key makes
		/// Dictionary.Add throw.
		/// </summary>
		protected Dictionary<string, string> ParseMessage(string message)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			string[] array = message.Split(new string[]
			{
				Global.Consts.MainServerCommunications.MessageElementSeparator
			}, (StringSplitOptions)XQ.C(62306));
			foreach (string text in array)
			{
				string[] keyAndValue = text.Split(new string[]
				{
					Global.Consts.MainServerCommunications.MessageValueSeparator
				}, (StringSplitOptions)XQ.C(62322));
				dictionary.Add(keyAndValue[XQ.C(62326)], keyAndValue[XQ.C(62330)]);
			}
			return dictionary;
		}

		/// <summary>
		/// Emits pairs in the dictionary's enumeration order. For example, {D: "5", _Sent: "123"}
		/// becomes "D", value separator, "5", element separator, "_Sent", value separator, "123".
		/// </summary>
		protected string SerializeMessage(Dictionary<string, string> message)
		{
			string text = string.Empty;
			foreach (KeyValuePair<string, string> current in message)
			{
				if (text.Length > XQ.C(62338))
				{
					text += Global.Consts.MainServerCommunications.MessageElementSeparator;
				}
				text = text + current.Key + Global.Consts.MainServerCommunications.MessageValueSeparator + current.Value;
			}
			return text;
		}

		/// <summary>
		/// Queues ClientInit before the first other message. ReportClientInit takes its ID first,
		/// so ClientInit gets the lower "D" value. "D" must keep increasing, because
		/// RemoveAcknowledgedMessages compares it with the server's received count.
		/// </summary>
		protected Dictionary<string, string> CreateMessage(string viewFlag)
		{
			if (!clientInitSent)
			{
				ReportClientInit();
			}
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			SharedState sharedState = game.SharedState;
			int messageId = sharedState.NextSendMessageID;
			sharedState.NextSendMessageID = messageId + XQ.C(62342);
			dictionary.Add("D", messageId.ToString());
			dictionary.Add("_Sent", Global.Math.GetUnixTimestamp().ToString());
			dictionary.Add("ClientViewFlag", viewFlag);
			return dictionary;
		}

		protected string CreateServerInfoRequestMessage()
		{
			Dictionary<string, string> message = this.CreateMessage("ServerInfoRequest");
			return SerializeMessage(message);
		}

		/// <summary>
		/// Price is sent as integer text; everything else is passed through as given.
		/// </summary>
		public void ReportInappPurchase(string transaction, string transactionId, string item, string currency, int price, string receipt)
		{
			Dictionary<string, string> dictionary = this.CreateMessage("InappPurchased");
			dictionary.Add("Txn", transaction);
			dictionary.Add("Tid", transactionId);
			dictionary.Add("Itm", item);
			dictionary.Add("Cur", currency);
			dictionary.Add("Pri", price.ToString());
			dictionary.Add("Rcp", receipt);
			string message = SerializeMessage(dictionary);
			QueueMessage(message);
		}

		/// <summary>
		/// Removing older ClientEnded entries first keeps at most one of them in the queue.
		/// WinsVolume is the sum of won order and won chaos maps.
		/// </summary>
		public void ReportClientEnded()
		{
			RemoveClientEndedMessages();
			Dictionary<string, string> dictionary = this.CreateMessage("ClientEnded");
			int num = game.SharedState.WonOrderMaps + game.SharedState.WonChaosMaps;
			dictionary.Add("SavedGamesCount", game.SharedStateManager.GetSharedStateDataForSending());
			dictionary.Add("GoldVolume", game.SharedState.PlayerGold.GetSaferInt().ToString());
			dictionary.Add("DiamondVolume", game.SharedState.PlayerDiamonds.GetSaferInt().ToString());
			dictionary.Add("StarsVolume", game.SharedState.PlayerStars.GetSaferInt().ToString());
			dictionary.Add("WinsVolume", num.ToString());
			string message = SerializeMessage(dictionary);
			QueueMessage(message);
		}

		/// <summary>
		/// Rebuilds the concatenated string from the surviving nodes, so string and list stay in
		/// the same order. Next is read before Remove, since a removed node no longer links to the
		/// rest of the list.
		/// </summary>
		protected void RemoveClientEndedMessages()
		{
			game.SharedState.UnsentServerMessages = string.Empty;
			LinkedList<string> unsentServerMessagesList = game.SharedState.UnsentServerMessagesList;
			LinkedListNode<string> linkedListNode = unsentServerMessagesList.First;
			while (linkedListNode != null)
			{
				LinkedListNode<string> next = linkedListNode.Next;
				string value = linkedListNode.Value;
				Dictionary<string, string> dictionary = ParseMessage(value);
				if (dictionary["ClientViewFlag"].Equals("ClientEnded"))
				{
					unsentServerMessagesList.Remove(linkedListNode);
				}
				else
				{
					if (game.SharedState.UnsentServerMessages.Length > XQ.C(62346))
					{
						game.SharedState.UnsentServerMessages += Global.Consts.MainServerCommunications.MessagesSeparator;
					}
					game.SharedState.UnsentServerMessages += value;
				}
				linkedListNode = next;
			}
		}

		/// <summary>
		/// socialityFlag and errorMessage go under the keys "WinsVolume" and "Rcp", as written. The
		/// server port is hex-encoded.
		/// </summary>
		public void ReportSmartfoxInit(int socialityFlag, ZP startDelay, int pingDelay, int pingTimeout, string errorMessage, string serverIP, string serverPort, string dns)
		{
			Dictionary<string, string> dictionary = this.CreateMessage("SmartfoxInit");
			dictionary.Add("WinsVolume", socialityFlag.ToString());
			dictionary.Add("StartDelay", startDelay.ToString());
			dictionary.Add("PingDelay", pingDelay.ToString());
			dictionary.Add("PingTimeout", pingTimeout.ToString());
			dictionary.Add("Rcp", errorMessage);
			dictionary.Add("ServerIP", serverIP);
			dictionary.Add("ServerPort", Global.Helper.ConvertStringToHex(serverPort));
			dictionary.Add("DNS", dns);
			string message = SerializeMessage(dictionary);
			QueueMessage(message);
		}

		public void ReportKickedFromServer(string reason)
		{
			Dictionary<string, string> dictionary = this.CreateMessage("KickedFromServer");
			dictionary.Add("Reason", reason);
			string message = SerializeMessage(dictionary);
			QueueMessage(message);
		}

		/// <summary>
		/// Takes the first interface whose address text is non-empty. BitConverter.ToString gives
		/// dash-separated hex pairs such as "00-1A-2B-3C-4D-5E". Returns empty when no interface
		/// has an address.
		/// </summary>
		protected string GetMacAddress()
		{
			NetworkInterface[] allNetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
			NetworkInterface[] array = allNetworkInterfaces;
			foreach (NetworkInterface networkInterface in array)
			{
				PhysicalAddress physicalAddress = networkInterface.GetPhysicalAddress();
				if (physicalAddress.ToString() != string.Empty)
				{
					string result = BitConverter.ToString(physicalAddress.GetAddressBytes()).Replace(":", "-");
					return result;
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Unity platforms not listed fall through to "Unknown".
		/// </summary>
		protected string GetPlatformName()
		{
			switch (Application.platform)
			{
			case RuntimePlatform.Android:
				return "Android";
			case RuntimePlatform.FlashPlayer:
				return "Flash";
			case RuntimePlatform.IPhonePlayer:
				return "IOS";
			case RuntimePlatform.LinuxPlayer:
				return "Linux-Desktop";
			case RuntimePlatform.NaCl:
				return "NaCL";
			case RuntimePlatform.OSXEditor:
			case RuntimePlatform.OSXPlayer:
			case RuntimePlatform.OSXDashboardPlayer:
				return "MacOSX";
			case RuntimePlatform.OSXWebPlayer:
			case RuntimePlatform.WindowsWebPlayer:
				return WQ.C(265189);
			case RuntimePlatform.PS3:
				return WQ.C(265196);
			case RuntimePlatform.WindowsPlayer:
			case RuntimePlatform.WindowsEditor:
				return "Windows-Desktop";
			case RuntimePlatform.XBOX360:
				return WQ.C(265218);
			case RuntimePlatform.WiiPlayer:
				return WQ.C(265233);
			default:
				return "Unknown";
			}
		}

		/// <summary>
		/// Builds through CreateMessage, so it gets its ID and _Sent time like every other message.
		/// The MAC address is added only when it passes the length check.
		/// </summary>
		protected string CreateClientInitMessage()
		{
			Dictionary<string, string> dictionary = this.CreateMessage("ClientInit");
			dictionary.Add("ClientVersion", Global.Consts.Version);
			string value = GetDeviceId();
			string value2 = GetDeviceMacAddress();
			dictionary.Add("DeviceUIN", value);
			if (value2.Length > XQ.C(62366))
			{
				dictionary.Add("MACAddress", value2);
			}
			dictionary.Add("Platform", GetPlatformName());
			dictionary.Add("ResolutionHor", Screen.width.ToString());
			dictionary.Add("ResolutionVer", Screen.height.ToString());
			dictionary.Add("DPI", Screen.dpi.ToString());
			dictionary.Add("FPS", EQ.RoundToInt(game.SharedState.AverageFramesPerSecond).ToString());
			return SerializeMessage(dictionary);
		}

		private string GetDeviceId()
		{
			string text = Game.Wrappers.V();
			return text;
		}

		private string GetDeviceMacAddress()
		{
			// On an Android device outside the editor, the address comes from Wrappers.EB();
			// everywhere else it comes from the network interfaces.
			string result = ((!Platform.IsUnityAndroid || Platform.IsUnityEditor) ? GetMacAddress() : Game.Wrappers.EB());
			return result;
		}

		/// <summary>
		/// _Received is now minus total seconds played. For example, now 1,000,000 and played 3,600
		/// give 996,400, which PrepareMessagesForSending later turns into a relative offset.
		/// </summary>
		protected string CreateClientStartedMessage()
		{
			Dictionary<string, string> dictionary = this.CreateMessage("ClientStarted");
			dictionary.Add("_Received", (Global.Math.GetUnixTimestamp() - game.SharedState.TotalSecondsPlayed.ToDouble()).ToString());
			dictionary.Add("PlayerSide", game.SharedState.Side.ToString());
			dictionary.Add("MapNumber", game.SharedState.MapNumber.ToString());
			dictionary.Add("DifficultyLevel", game.SharedState.Difficulty.ToString());
			dictionary.Add("LastGameResult", (int)game.SharedState.LastGame != XQ.C(62370) ? "Loss" : "Win");
			return SerializeMessage(dictionary);
		}

		protected string CreateFacebookConnectedMessage()
		{
			Dictionary<string, string> dictionary = this.CreateMessage("FacebookConnected");
			dictionary.Add("FBID", game.SharedState.FacebookID);
			dictionary.Add("FBEMail", game.SharedState.FacebookEmail);
			return SerializeMessage(dictionary);
		}

		/// <summary>
		/// Updates the string and the list together. RemoveAcknowledgedMessages trims the string by
		/// the lengths of removed list nodes, so both must always hold the same messages in the
		/// same order.
		/// </summary>
		protected void QueueMessage(string message)
		{
			if (game.SharedState.UnsentServerMessages.Length > XQ.C(62374))
			{
				game.SharedState.UnsentServerMessages += Global.Consts.MainServerCommunications.MessagesSeparator;
			}
			game.SharedState.UnsentServerMessages += message;
			game.SharedState.UnsentServerMessagesList.AddLast(message);
		}

		/// <summary>
		/// Reassigns clientInitSent before building the message. That build passes through
		/// CreateMessage, which checks the flag again, so the reassignment must stay first.
		/// </summary>
		public void ReportClientInit()
		{
			clientInitSent = (XQ.C(62378) != 0);
			string text = CreateClientInitMessage();
			QueueMessage(text);
		}

		public void ReportClientStarted()
		{
			string text = CreateClientStartedMessage();
			QueueMessage(text);
		}

		protected string CreatePlayerLocatedMessage()
		{
			Dictionary<string, string> dictionary = this.CreateMessage("PlayerLocated");
			dictionary.Add("_Received", (Global.Math.GetUnixTimestamp() - game.SharedState.TotalSecondsPlayed.ToDouble()).ToString());
			dictionary.Add("Country", game.SharedState.LastKnownDeviceLocationCountry);
			dictionary.Add("City", game.SharedState.LastKnownDeviceLocationCity);
			dictionary.Add("StarsVolume", (int)game.SharedState.Side != XQ.C(62382) ? "Loss" : "Win");
			return SerializeMessage(dictionary);
		}

		public void ReportPlayerLocated()
		{
			string text = CreatePlayerLocatedMessage();
			QueueMessage(text);
		}

		protected void ReportFacebookConnected()
		{
			string text = this.CreateFacebookConnectedMessage();
			QueueMessage(text);
		}

		/// <summary>
		/// Requests the profile fields only when NO.C() and HasPublishPermission both succeed; the
		/// reply goes to C.
		/// </summary>
		public void RequestFacebookProfile()
		{
			if (NO.C() && HasPublishPermission())
			{
				Facebook.instance.graphRequest("me?fields=third_party_id,link,id,name", (HTTPVerb)XQ.C(62386), C);
			}
		}

		/// <summary>
		/// Pops messages from the front while their "D" is at most the server's received count.
		/// Each popped message adds its length plus the separator's to num; a 20-character message
		/// with a 1-character separator adds 21. That many characters are then cut from the front
		/// of the string, or the string is emptied when no message remains.
		/// </summary>
		protected void RemoveAcknowledgedMessages()
		{
			int num = XQ.C(62394);
			LinkedList<string> unsentServerMessagesList = game.SharedState.UnsentServerMessagesList;
			while (unsentServerMessagesList.Count > XQ.C(62398))
			{
				string value = unsentServerMessagesList.First.Value;
				Dictionary<string, string> dictionary = ParseMessage(value);
				int messageId = int.Parse(dictionary["D"]);
				if (messageId <= game.SharedState.ServerReceivedMessagesCount)
				{
					unsentServerMessagesList.RemoveFirst();
					num += value.Length + Global.Consts.MainServerCommunications.MessagesSeparator.Length;
					continue;
				}
				break;
			}
			if (unsentServerMessagesList.Count == 0)
			{
				game.SharedState.UnsentServerMessages = string.Empty;
			}
			else if (num > XQ.C(62402))
			{
				game.SharedState.UnsentServerMessages = game.SharedState.UnsentServerMessages.Substring(num);
			}
		}

		/// <summary>
		/// The pair waits until ProcessServerResponse sees an ExtraMessagesID above the stored one.
		/// </summary>
		public void SetExtraMessage(char messageChar, int messageValue)
		{
			extraMessageChar = messageChar;
			extraMessageValue = messageValue;
		}

		/// <summary>
		/// Its return value tells RunMessageLoop whether to wait the extra error delay. It reads
		/// the body of pendingRequest, skips the line parsing when the body is "OK", and otherwise
		/// acts on each known key line.
		/// </summary>
		protected bool ProcessServerResponse()
		{
			if (pendingRequest == null || !pendingRequest.isDone)
			{
				return XQ.C(62406) != 0;
			}
			if (pendingRequest.error != null)
			{
				return XQ.C(62410) != 0;
			}
			StoreCookie(pendingRequest.responseHeaders);
			string text = pendingRequest.text;
			if (text.Equals("OK"))
			{
				return XQ.C(62414) != 0;
			}
			string[] array = Regex.Split(text, "\r\n");
			foreach (string input in array)
			{
				string[] fields = Regex.Split(input, ":");
				if (Platform.IsUnityAndroid)
				{
					if (string.Equals(fields[XQ.C(62422)], "LastUpdateVersionAndroid"))
					{
						lastUpdateVersion = fields[XQ.C(62426)];
					}
					if (string.Equals(fields[XQ.C(62430)], "LastVersionAndroid"))
					{
						lastVersion = fields[XQ.C(62434)];
					}
				}
				else if (Platform.IsUnityIPhone)
				{
					if (string.Equals(fields[XQ.C(62438)], "LastUpdateVersionIphone"))
					{
						lastUpdateVersion = fields[XQ.C(62442)];
					}
					if (string.Equals(fields[XQ.C(62446)], "LastVersionIphone"))
					{
						lastVersion = fields[XQ.C(62450)];
					}
				}
				if (string.Equals(fields[XQ.C(62454)], "LastDownloadUrl"))
				{
					downloadUrl = fields[XQ.C(62458)];
				}
				if (string.Equals(fields[XQ.C(62462)], "ExtraMessagesID"))
				{
					int num = int.Parse(fields[XQ.C(62466)]);
					if (num > extraMessagesId)
					{
						// A pending pair is handed to game.C only on an Android device outside the
						// editor. It is reset on every platform, and the new ID is stored either
						// way.
						if (extraMessageValue > XQ.C(62470))
						{
							if (Platform.IsUnityAndroid && !Platform.IsUnityEditor)
							{
								game.C(extraMessageChar, extraMessageValue);
							}
							extraMessageChar = (char)XQ.C(62474);
							extraMessageValue = XQ.C(62478);
						}
						extraMessagesId = num;
					}
				}
				if (string.Equals(fields[XQ.C(62482)], "ExtraMessageChecksum"))
				{
					string sharedStateData = fields[XQ.C(62486)];
					string checksumError;
					// Data from the server replaces the local shared state only when the field
					// passes the length check and FailedChecksumCheck reports no failure.
					if (sharedStateData.Length > XQ.C(62490) && !Global.Helper.FailedChecksumCheck(sharedStateData, out checksumError))
					{
						game.SharedStateManager.LoadSharedStateFromServer(sharedStateData);
						Wrappers.QB(game.SharedState.Texts.C("SaveGameServerCodeAvailable"));
						int wins = game.SharedState.WonChaosMaps + game.SharedState.WonOrderMaps;
						Wrappers.TB(wins);
					}
				}
				if (string.Equals(fields[XQ.C(62494)], "OpenGraphDelivery"))
				{
					// The date and time of this value contain colons, so the split broke them
					// apart; Join puts the trailing fields back together with ":" before
					// ParseExact.
					openGraphDeliveryTime = DateTime.ParseExact(string.Join(":", fields, XQ.C(62498), fields.Length - XQ.C(62498)), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture).ToBinary();
				}
				if (string.Equals(fields[XQ.C(62502)], "ExtraRewardPlayer") && !extraRewardTime.Equals(string.Join(":", fields, XQ.C(62506), fields.Length - XQ.C(62506))))
				{
					extraRewardTime = string.Join(":", fields, XQ.C(62510), fields.Length - XQ.C(62510));
					extraRewardPending = (XQ.C(62514) != 0);
				}
				if (string.Equals(fields[XQ.C(62518)], "ServerMessageReceived"))
				{
					try
					{
						game.SharedState.ServerReceivedMessagesCount = int.Parse(fields[XQ.C(62522)]);
						// Raising NextSendMessageID above the acknowledged count keeps new IDs
						// above the ones already removed. A bad count is ignored, and
						// RemoveAcknowledgedMessages then runs with the old one.
						game.SharedState.NextSendMessageID = Math.Max(game.SharedState.NextSendMessageID, game.SharedState.ServerReceivedMessagesCount + XQ.C(62526));
					}
					catch (Exception)
					{
					}
					RemoveAcknowledgedMessages();
				}
				if (string.Equals(fields[XQ.C(62530)], "YourPlayerID"))
				{
					game.SharedState.PlayerID = fields[XQ.C(62534)];
				}
			}
			try
			{
				// The update flag comes from ZP.H on the parsed server and client versions. A
				// version or date parse failure anywhere in this block leads to the catch.
				ZP a = ZP.Parse(Global.Consts.Version);
				ZP b = ZP.Parse(lastUpdateVersion);
				updateAvailable = ZP.H(b, a);
				if (extraRewardPending && openGraphDeliveryTime != 0L && extraRewardTime.Length > XQ.C(62542))
				{
					// The span from delivery time to reward time, both server times, is added to
					// the local clock. For example, a reward two hours after delivery gives an
					// offer valid until now plus two hours.
					DateTime dateTime = DateTime.ParseExact(extraRewardTime, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
					TimeSpan timeSpan = dateTime - GetOpenGraphDeliveryTime();
					DateTime dateTime2 = DateTime.Now + timeSpan;
					game.SharedState.TrippleOfferValidUntil = dateTime2.ToBinary();
					extraRewardPending = (XQ.C(62546) != 0);
				}
			}
			catch (Exception)
			{
				return XQ.C(62550) != 0;
			}
			return XQ.C(62554) != 0;
		}

		public bool IsUpdateAvailable()
		{
			return updateAvailable;
		}

		public string GetLastUpdateVersion()
		{
			return lastUpdateVersion;
		}

		public string GetLastVersion()
		{
			return lastVersion;
		}

		public void RequestRanking(ESide side)
		{
			game.SharedState.StartCoroutine(FetchRanking(side));
		}

		/// <summary>
		/// Each failure path raises RankingFailed with a message built around the error or the raw
		/// body. On success, int.Parse is passed to TM.C, which returns names and scores through
		/// out parameters.
		/// </summary>
		private IEnumerator FetchRanking(ESide side)
		{
			if (!NO.C(game))
			{
				OnRankingFailed(WQ.C(278435), side);
				yield break;
			}
			Dictionary<string, string> values = new Dictionary<string, string>();
			values.Add("ClientViewFlag", WQ.C(278476));
			values.Add("StarsVolume", (int)side != XQ.C(73046) ? "Loss" : "Win");
			WWW request = CreatePingpongRequest(values);
			yield return request;
			if (!string.IsNullOrEmpty(request.error))
			{
				OnRankingFailed(WQ.C(278501) + request.error + WQ.C(278542), side);
				yield break;
			}
			ServerResponse response = ParseResponse(request);
			if (response.Failed)
			{
				OnRankingFailed(WQ.C(278547) + response.Text + WQ.C(278542), side);
			}
			else if (!response.Values.ContainsKey(WQ.C(278598)))
			{
				OnRankingFailed(WQ.C(278617), side);
			}
			else
			{
				string ranking = response.Values[WQ.C(278598)];
				string[] names;
				int[] scores;
				TM.C<int>(ranking, new Converter<string, int>(int.Parse), out names, out scores);
				OnRankingReceived(names, scores, side);
			}
		}

		/// <summary>
		/// Logs the message through Log.D, then hands the event, this instance and an IO with
		/// message and side to EM.C.
		/// </summary>
		private void OnRankingFailed(string message, ESide side)
		{
			Log.D(message);
			EM.C(this.RankingFailed, this, new IO(message, side));
		}

		private void OnRankingReceived(string[] names, int[] scores, ESide side)
		{
			EM.C(this.RankingReceived, this, new HO(names, scores, side));
		}

		public void RequestPlayerRanking(string player, ESide side)
		{
			game.SharedState.StartCoroutine(FetchPlayerRanking(player, side));
		}

		/// <summary>
		/// Same flow as FetchRanking, with the player name added to the request and to every event
		/// it raises. Its failures go through OnPlayerRankingFailed, which does not log.
		/// </summary>
		private IEnumerator FetchPlayerRanking(string player, ESide side)
		{
			if (!NO.C(game))
			{
				OnPlayerRankingFailed(WQ.C(278435), player, side);
				yield break;
			}
			Dictionary<string, string> values = new Dictionary<string, string>();
			values.Add("ClientViewFlag", WQ.C(278712));
			values.Add(WQ.C(278731), player);
			values.Add("StarsVolume", (int)side != XQ.C(73074) ? "Loss" : "Win");
			WWW request = CreatePingpongRequest(values);
			yield return request;
			if (!string.IsNullOrEmpty(request.error))
			{
				OnPlayerRankingFailed(WQ.C(278501) + request.error + WQ.C(278542), player, side);
				yield break;
			}
			ServerResponse response = ParseResponse(request);
			if (response.Failed)
			{
				OnPlayerRankingFailed(WQ.C(278547) + response.Text + WQ.C(278542), player, side);
			}
			else if (!response.Values.ContainsKey(WQ.C(278736)))
			{
				OnPlayerRankingFailed(WQ.C(278749), player, side);
			}
			else
			{
				string ranking = response.Values[WQ.C(278736)];
				string[] names;
				int[] scores;
				TM.C<int>(ranking, new Converter<string, int>(int.Parse), out names, out scores);
				OnPlayerRankingReceived(player, names, scores, side);
			}
		}

		private void OnPlayerRankingFailed(string message, string player, ESide side)
		{
			EM.C(this.PlayerRankingFailed, this, new KO(message, player, side));
		}

		private void OnPlayerRankingReceived(string player, string[] names, int[] scores, ESide side)
		{
			EM.C(this.PlayerRankingReceived, this, new JO(player, names, scores, side));
		}
	}
}
