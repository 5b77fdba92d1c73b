/*
 * Replays a per-side script of timed text lines to an action server over a line-based TCP
 * connection, driven as a Unity coroutine. C() loads the script into pendingMessages through D()
 * and then starts Run on the shared state's MonoBehaviour. Run moves through phases in order:
 * connect, authenticate and wait for "ok", wait for "pong", then Communicate, which sends each
 * scripted line once its delay has passed. If hasError is seen at any step check, Run closes the
 * client, sets state to H and stops.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace A
{
	public sealed partial class ON
	{
		public enum GN
		{
			C,
			D,
			E,
			F,
			G,
			H
		}

		/// <summary>
		/// Delay is in DateTime ticks (100 ns units) measured from sessionStartTime, so 20000000
		/// means two seconds after the pong. Text is sent as one line.
		/// </summary>
		protected struct ScheduledMessage
		{
			public long Delay;
			public string Text;

			public ScheduledMessage(long delay, string text)
			{
				Delay = delay;
				Text = text;
			}
		}

		/// <summary>
		/// Lets ReadLine run through BeginInvoke, so a read can be polled or waited on with a
		/// timeout instead of blocking the frame.
		/// </summary>
		protected delegate string ReadLineHandler();

		// Fields
		protected GN state;
		protected TcpClient tcpClient;
		protected bool canStart;
		protected Game game;
		protected ESide side;
		protected StreamWriter writer;
		protected StreamReader reader;
		protected DateTime baseTime;
		protected bool flag1;
		protected bool flag2;
		protected DateTime lastSendTime;
		protected bool isRunning;
		protected bool hasError;
		/// <summary>
		/// Static and keyed by side, so each side's script file is parsed once per process and
		/// shared by every instance. Entries are never removed.
		/// </summary>
		protected static Dictionary<ESide, LinkedList<ScheduledMessage>> scriptCache = new Dictionary<ESide, LinkedList<ScheduledMessage>>();
		/// <summary>
		/// A per-instance copy of the script that Communicate consumes from the front.
		/// </summary>
		protected LinkedList<ScheduledMessage> pendingMessages;
		protected DateTime sessionStartTime;
		protected DateTime lastPingTime;
		protected ReadLineHandler readLineHandler;
		protected IAsyncResult readResult;

		// Methods
		public ON(Game game, ESide side)
		{
			canStart = XQ.C(61910) != 0;
			baseTime = new DateTime(XQ.C(61914));
			hasError = XQ.C(61918) != 0;
			pendingMessages = new LinkedList<ScheduledMessage>();

			this.game = game;
			this.side = side;
		}

		/// <summary>
		/// lastSendTime is updated even when there is no writer or the write failed, because
		/// Communicate's keepalive timer only measures time since the last attempt.
		/// </summary>
		public void C(string message)
		{
			if(writer != null)
			{
				lock(writer)
				{
					try
					{
						writer.WriteLine(message);
					}
					catch(Exception)
					{
						hasError = XQ.C(61886) != 0;
					}
				}
			}
			
			lastSendTime = DateTime.Now;
		}

		public void C()
		{
			if(canStart)
			{
				canStart = XQ.C(61890) != 0;
				hasError = XQ.C(61894) != 0;
				D();
				game.SharedState.StartCoroutine(Run());
			}
		}

		/// <summary>
		/// The file holds pairs of lines: a delay parsed as long, then the text. The cache entry is
		/// added before parsing, so if parsing throws, later calls reuse whatever was already
		/// added.
		/// </summary>
		public void D()
		{
			if(!scriptCache.ContainsKey(side))
			{
				scriptCache.Add(side, new LinkedList<ScheduledMessage>());
				StreamReader sr = new StreamReader(GetScriptPath());
				while(!sr.EndOfStream)
				{
					string longStr = sr.ReadLine();
					long l = long.Parse(longStr);
					string s = sr.ReadLine();
					scriptCache[side].AddLast(new ScheduledMessage(l, s));
				}
				sr.Close();
			}

			// The lines are copied rather than shared, so consuming pendingMessages never empties
			// the cached list.
			pendingMessages.Clear();
			foreach(ScheduledMessage message in scriptCache[side])
				pendingMessages.AddLast(new ScheduledMessage(message.Delay, message.Text));
		}

		protected string GetScriptPath()
		{
			if(Platform.IsUnityStandaloneWin || Platform.IsUnityEditor)
				return @"/debug/" + side + ".txt";
			if(Platform.IsUnityAndroid)
				return @"/debug" + "/" + side + ".txt";
			return string.Empty;
		}

		protected void HandleMessage(string message)
		{
		}

		protected TcpClient Connect(string host)
		{
			TcpClient tc = null;
			try
			{
				tc = new TcpClient(host, Global.Consts.ActionServer.PortTCP);
			}
			catch(Exception)
			{
			}
			return tc;
		}

		/// <summary>
		/// Any exception while building or sending the login lines sets hasError and ends the step.
		/// After that, each call to MoveNext reads one line, and any line other than "ok" is
		/// dropped.
		/// </summary>
		protected IEnumerator Authenticate()
		{
			try
			{
				string playerId = game.SharedState.PlayerID;
				C("Auth" + playerId);

				string ss = side == ESide.Neutral ? "noSpawn" : "normal";
				C(ss);

				string items = game.SharedState.ItemManager.GetDataString();
				C("Data" + ss + "," + Global.Helper.ConvertStringToHex(items));

				C("version" + Global.Consts.Version);

				string loginType = "password";
				C("loginType" + loginType);
			}
			catch(Exception)
			{
				hasError = XQ.C(72550) != 0;
				yield break;
			}

			do
			{
				string res = Receive();
				if(res.Equals("ok"))
					state = GN.E;
				else
					yield return null;
			} while(state == GN.D);
		}

		/// <summary>
		/// At most one ReadLine is outstanding. A timeout of 0 only checks IsCompleted, and any
		/// other value waits up to that many milliseconds. Once a line is taken, the next read
		/// starts at once. An empty result means nothing was ready or the stream ended.
		/// </summary>
		public string C(int timeout)
		{
			string res = string.Empty;

			try
			{
				if(reader != null)
				{
					if(readResult == null)
						readResult = readLineHandler.BeginInvoke(null, null);
					bool ready = timeout != 0 ? readResult.AsyncWaitHandle.WaitOne(timeout) : readResult.IsCompleted;
					if(ready && readResult.IsCompleted)
					{
						res = readLineHandler.EndInvoke(readResult);
						readResult.AsyncWaitHandle.Close();
						readResult = readLineHandler.BeginInvoke(null, null);

						if(res == null)
							res = string.Empty;
					}
				}
			}
			catch(Exception)
			{
				hasError = XQ.C(61898) != 0;
			}

			return res;
		}

		protected string Receive()
		{
			return C(0);
		}

		/// <summary>
		/// Makes one poll per run. Run recreates it every frame while state is E. A "ping"
		/// refreshes lastPingTime, and that value is what Run's ping timeout measures.
		/// </summary>
		protected IEnumerator WaitForPong()
		{
			string received = Receive();
			if(received.Equals("pong"))
			{
				sessionStartTime = DateTime.Now;
				state = GN.F;
			}
			else
			{
				if(received.Equals("ping"))
				{
					lastPingTime = DateTime.Now;
					C("pong");
				}

				if(received.Equals("EXIT"))
				{
					C("FailedConnecting");
					C("EXITcomplete");
				}

				yield return null;
			}
		}

		protected void SendScheduledMessages()
		{
			// Only the head is checked, so at most one line goes out per frame, even when several
			// delays have already passed.
			if(pendingMessages.Count > 0)
			{
				ScheduledMessage message = pendingMessages.First.Value;
				long relative = (DateTime.Now - sessionStartTime).Ticks;
				if(relative > message.Delay)
				{
					C(message.Text);
					pendingMessages.RemoveFirst();
				}
			}
		}

		protected IEnumerator Communicate()
		{
			isRunning = XQ.C(72614) != 0;
			while(isRunning && tcpClient.Connected)
			{
				string received = Receive();
				// In this phase a "ping" gets no reply. The idle timer below sends "pong" instead.
				if(received.Length > 0 && !received.StartsWith("ping"))
					HandleMessage(received);

				SendScheduledMessages();

				float f = (float)(DateTime.Now - lastSendTime).TotalSeconds;
				if(f > Global.Consts.ActionServer.MaxDelayToSendPing)
					C("pong");

				// The loop ends once the script is used up, or earlier if the socket disconnects.
				isRunning = pendingMessages.Count > 0;

				yield return null;
			}

			readResult = null;
			readLineHandler = null;
			writer = null;
			reader = null;
			isRunning = false;
			state = GN.G;
		}

		protected IEnumerator Run()
		{
			// On these platforms, Run waits one frame before connecting.
			if(Platform.IsUnityMetro || Platform.IsUnityWP8)
				yield return null;

			tcpClient = null;
			state = GN.C;
			while(state == GN.C)
			{
				IEnumerator connect = ConnectToActionServer();
				do
				{
					if(hasError)
					{
						state = GN.H;
						canStart = XQ.C(72670) != 0;
						yield break;
					}
					// hasError is checked before each step, so an error raised during a step is
					// acted on in the next frame.
					yield return connect.Current;
				} while(connect.MoveNext());
			}

			while(state == GN.D)
			{
				IEnumerator authenticate = Authenticate();
				do
				{
					if(hasError)
					{
						tcpClient.GetStream().Close();
						tcpClient.Close();
						tcpClient = null;
						state = GN.H;
						canStart = XQ.C(72686) != 0;
						yield break;
					}
					yield return null;
				} while(authenticate.MoveNext());
			}

			// Sets the timeout baseline when the pong wait begins, so a stale value cannot end
			// this phase at once.
			lastPingTime = DateTime.Now;
			while(state == GN.E)
			{
				IEnumerator waitForPong = WaitForPong();
				do
				{
					float num = (float)(DateTime.Now - lastPingTime).TotalSeconds;
					// After MaxTimeBetweenPings seconds without a ping, the server info is reset
					// and hasError is reassigned. The check below then decides whether to abort.
					if(num > Global.Consts.ActionServer.MaxTimeBetweenPings)
					{
						game.MainServerCommunications.ResetServerInfo();
						hasError = XQ.C(72698) != 0;
					}

					if(hasError)
					{
						tcpClient.GetStream().Close();
						tcpClient.Close();
						tcpClient = null;
						state = GN.H;
						canStart = XQ.C(72706) != 0;
						yield break;
					}
					yield return null;
				} while(waitForPong.MoveNext());
			}

			while(state == GN.F)
			{
				IEnumerator communicate = Communicate();
				do
				{
					if(hasError)
					{
						tcpClient.GetStream().Close();
						tcpClient.Close();
						tcpClient = null;
						state = GN.H;
						canStart = XQ.C(72722) != 0;
						yield break;
					}
					yield return null;
				} while(communicate.MoveNext());
			}

			// The finally block sets the final state even if closing the stream throws.
			try
			{
				tcpClient.GetStream().Close();
				tcpClient.Close();
			}
			finally
			{
				state = GN.H;
				canStart = XQ.C(72738) != 0;
				tcpClient = null;
			}
		}
	}
}
