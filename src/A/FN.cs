/*
 * Runs the client side of a link to an action server as a chain of Unity coroutines that Poll
 * starts. Run first asks the main server for the action server's address and opens a UDP channel.
 * It then sends the login lines and waits for the server's go-ahead, answers pings and lock
 * requests until the start message arrives, and finally queues incoming messages for the game to
 * take. The stage and the start flag are static, so every instance shares them, while the channel,
 * the queued messages and hasError belong to the instance. Restart only sets the flag, and a later
 * Poll begins the run; failures in sending, reading, connecting or logging in set hasError, which
 * Run checks before each step.
 */
using UnityEngine;
using UnityEngine.Diagnostics;
using System.Collections;
using P31RestKit;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;
using Random = UnityEngine.Random;

namespace A
{
	/// <summary>
	/// Contains a communication channel to an action-server.
	/// </summary>
	public sealed class FN
	{
		/// <summary>
		/// Stages as Run uses them: D while connecting, E while logging in, F while waiting for the
		/// start message, G while receiving, and H once ReceiveMessages stops; Run's error exits
		/// set E and its normal end sets D.
		/// </summary>
		public enum XM
		{
			C,
			D,
			E,
			F,
			G,
			H
		}
		
		/// <summary>
		/// Static, so a second FN instance sees and changes the same stage, and get_C and F read it
		/// without an instance.
		/// </summary>
		protected static XM connectionState;
		protected static bool startRequested;
		protected Game game;
		protected SN channel;
		protected object receivedLock;
		protected string receivedMessages;
		protected StreamWriter logWriter;
		protected DateTime lockTime;
		protected bool lockActive;
		protected bool unlockPending;
		protected DateTime lastSendTime;
		protected bool receiving;
		protected bool hasError;
		protected DateTime lastPingTime;
		protected static bool logTimerPending;
		
		public FN( Game game )
		{
			this.receivedLock = new object();
			this.receivedMessages = string.Empty;
			this.lockTime = new DateTime( 0L );
			this.hasError = false;
			this.game = game;
		}
		
		static FN()
		{
			FN.startRequested = false;
			FN.logTimerPending = true;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public static XM get_C()
		{
			return FN.connectionState;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public static bool get_StartRequested()
		{
			return FN.startRequested;
		}

		public static bool F()
		{
			return FN.connectionState == XM.F;
		}

		// The names the other versions call the action server by.
		public bool Playing { get { return receiving; } set { receiving = value; } }
		public string GetReceivedData() { return TakeReceivedMessages(); }
		public void SendData( string request ) { C( request ); }
		public bool IsConnected() { return H(); }
		public void Poll() { D(); }

		/// <summary>Asks for a new connection; the next Poll starts it.</summary>
		public void Restart()
		{
			FN.startRequested = true;
		}

		/// <summary>Set when a restart is wanted before its delay has passed; the battle clears it when it restarts.</summary>
		public bool RestartRequested { get; set; }

		/// <summary>Set when the player leaves the game on purpose (surrender), so the closing link is not an error.</summary>
		public bool Closing { get; set; }
		
		public bool G()
		{
			// lockTime starts at DateTime(0), so this is true until the server first asks for a
			// lock; e.g. with a LockCancelDuration of 3, it turns true 3 seconds after the latest
			// lock.
			bool flag = ( DateTime.Now - this.lockTime ).TotalSeconds > Global.Consts.ActionServer.LockCancelDuration;
			return flag;
		}
		
		/// <summary>
		/// Only flags the unlock; the "$C" reply is sent later by the waiting loop in HandleWaitingMessage.
		/// </summary>
		public void C()
		{
			// Does nothing unless a lock is active, so a second call, or one before any lock,
			// queues no extra reply.
			if ( this.lockActive )
			{
				this.lockActive = false;
				this.unlockPending = true;
			}
		}
		
		public string TakeReceivedMessages()
		{
			string result;
			lock ( this.receivedLock )
			{
				// Swapping under the same lock that D(string) uses means a message joined during
				// the take lands in the next take and is not lost.
				result = this.receivedMessages;
				this.receivedMessages = string.Empty;
			}
			return result;
		}
		
		public void C( string request )
		{
			try
			{
				// Nothing is sent unless the channel is in state C; a throwing send sets hasError,
				// so Run stops at its next step.
				if ( this.H() )
				{
					this.channel.G( request );
				}
			}
			catch ( Exception ex )
			{
				if ( Global.Consts.DetailedLogs )
				{
					Global.LogExceptionInfo( ex, "Error setting request." );
					Global.Log( "Error detected, shutting down." );
				}
				this.hasError = true;
			}
			// Updated even when nothing was sent, which delays the keep-alive ping in ReceiveMessages.
			this.lastSendTime = DateTime.Now;
		}
		
		protected IEnumerator LogTimeSinceLevelLoad()
		{
			while ( true )
			{
				if ( Global.Consts.DetailedLogs )
				{
					Global.Log( "[ActionServer] Current time since level load: " + Time.timeSinceLevelLoad + " seconds." );
				}
				yield return new WaitForSeconds( 5f );
			}
		}

		public void D()
		{
			if ( FN.startRequested )
			{
				// Cleared first so one request starts only one Run, and hasError is reset so an
				// earlier failure does not end the new run at once.
				FN.startRequested = false;
				this.hasError = false;
				game.SharedState.StartCoroutine( Run() );
			}

			// logTimerPending is static, so the time logger starts at most once for all instances.
			if ( FN.logTimerPending && Global.Consts.DetailedLogs )
			{
				game.SharedState.StartCoroutine( LogTimeSinceLevelLoad() );
				FN.logTimerPending = false;
			}
		}
		
		protected void D( string request )
		{
			lock ( this.receivedLock )
			{
				// e.g. with an empty queue "x" is stored as is, and a later "y" makes "x" +
				// separator + "y".
				if ( this.receivedMessages.Length == 0 )
				{
					this.receivedMessages = request;
				}
				else
				{
					// Messages are joined with RO.COMMAND_SEPARATOR, so a reader splits on that separator.
					this.receivedMessages = this.receivedMessages + RO.COMMAND_SEPARATOR + request;
				}
			}
		}
		
		protected UdpClient C( IPEndPoint iPEnd )
		{
			UdpClient udpClient = null;
			try
			{
				if ( Global.Consts.DetailedLogs )
				{
					Global.Log( "Attempting connection via UDP to " + iPEnd );
				}
				udpClient = new UdpClient();
				udpClient.Connect( iPEnd );
			}
			catch ( Exception ex )
			{
				if ( Global.Consts.DetailedLogs )
				{
					Global.LogExceptionInfo( ex, "Error on Udp client connect." );
				}
				udpClient = null;
			}
			return udpClient;
		}
		
		protected void C( ServerCommunication.ServerInfo actionServerInfo )
		{
			string actionServerAddress = actionServerInfo.get_C();
			IPEndPoint iPEnd = new IPEndPoint( IPAddress.Parse( actionServerAddress ), Global.Consts.ActionServer.PortUDP );
			UdpClient udpClient = this.C( iPEnd );
			if ( udpClient != null )
			{
				// Sixteen random bytes become a 32-character lowercase hex string: BitConverter
				// gives pairs such as "0A-1B-...", and removing the dashes and lowering the case
				// leaves "0a1b...".
				byte[] sessionBytes = new byte[16];
				new RNGCryptoServiceProvider().GetBytes( sessionBytes );
				string hexDigest = BitConverter.ToString( sessionBytes ).Replace( "-", string.Empty ).ToLower();
				this.channel = new PN( hexDigest, udpClient, iPEnd );
			}
		}
		
		protected TcpClient CreateTcpClient( string actionServerAddress )
		{
			TcpClient tcpClient = null;
			try
			{
				tcpClient = new TcpClient( actionServerAddress, Global.Consts.ActionServer.PortTCP );
			}
			catch ( Exception ex )
			{
				if ( Global.Consts.DetailedLogs )
				{
					Global.LogExceptionInfo( ex, "Error on TCP Client create." );
				}
			}
			return tcpClient;
		}
		
		protected void D( ServerCommunication.ServerInfo actionServerInfo )
		{
			TcpClient tcpClient = null;
			tcpClient = this.CreateTcpClient( actionServerInfo.get_C() );
			// A TcpClient that was built but is not connected is not kept, so channel stays as it
			// was.
			if ( tcpClient != null && tcpClient.Connected )
			{
				this.channel = new UN( tcpClient );
			}
		}
		
		public IEnumerator ConnectToActionServer()
		{
			ServerCommunication.ServerInfo actionServerInfo = null;
			// Polls the main server until it gives an address, waiting GetActionServerInfoDelay
			// seconds between tries.
			while ( actionServerInfo == null )
			{
				if ( Global.Consts.DetailedLogs )
				{
					Global.Log( "[NETWORK] Sending to MS for ASI" );
				}
				actionServerInfo = this.game.MainServerCommunications.GetServerInfo();
				if ( actionServerInfo == null )
				{
					yield return new WaitForSeconds( Global.Consts.ActionServer.GetActionServerInfoDelay );
				}
			}

			// The bound is inclusive, so a NumberOfConnectionAttempts of 3 makes up to four tries,
			// each followed by DelayToRequestAgainActionServerInfo seconds unless it succeeds.
			for ( int attempt = 0; attempt <= Global.Consts.ActionServer.NumberOfConnectionAttempts; attempt++ )
			{
				if ( Global.Consts.DetailedLogs )
				{
					Global.Log( "[NETWORK] Attempting to connect ot ASI, number: " + attempt );
				}
				this.C( actionServerInfo );
				if ( this.channel != null && this.channel.get_State() == SN.QN.C )
				{
					break;
				}
				yield return new WaitForSeconds( Global.Consts.ActionServer.DelayToRequestAgainActionServerInfo );
			}

			if ( this.channel == null || this.channel.get_State() != SN.QN.C )
			{
				// Clearing the stored server info makes the next run ask the main server for an
				// address again.
				this.game.MainServerCommunications.ResetServerInfo();
				if ( Global.Consts.DetailedLogs )
				{
					Global.Log( "[NETWORK] Action-Server connection entering error status." );
					Global.Log( "Error detected, shutting down." );
				}
				this.hasError = true;
			}
			else
			{
				// Moving to E is what lets Run leave its connect loop and start the login stage.
				FN.connectionState = FN.XM.E;
			}
		}

		protected IEnumerator E()
		{
			try
			{
				string playerId = this.game.SharedState.PlayerID;
				this.C( "MR_LOGIN " + playerId );
				// Order players send "$P" and all others "$E", and the same marker prefixes the
				// item data line.
				string side = ( this.game.SharedState.Side != ESide.Order ? "$E" : "$P" );
				this.C( side );
				string items = this.game.SharedState.ItemManager.GetDataString();
				this.C( "$Q " + side + "::" + Global.Helper.ConvertStringToHex( items ) );
				this.C( "$V:" + Global.Consts.Version );

				if ( this.game.SharedState.MultiplayerGameType == EMultiPlayerGameType.Global )
				{
					this.C( "$CN:" + this.game.SharedState.LastKnownDeviceLocationCountry );
					this.C( "$CC:" + this.game.SharedState.LastKnownDeviceLocationCity );
				}

				// With UsePrivatePassword false, "$R:" goes out with nothing after it.
				string password = ( !this.game.SharedState.UsePrivatePassword ? string.Empty : this.game.SharedState.PrivatePassword );
				this.C( "$R:" + password );
			}
			catch ( Exception ex )
			{
				if ( Global.Consts.DetailedLogs )
				{
					Global.LogExceptionInfo( ex, "Error at sending login request." );
					Global.Log( "Error detected, shutting down." );
				}
				this.hasError = true;
				// C(string) catches its own send errors, so this catch handles failures in reading
				// the player data, such as GetDataString or ConvertStringToHex throwing.
				yield break;
			}

			do
			{
				// Reads one message per frame until the go-ahead string arrives; any other
				// message, including an empty read, is dropped.
				string answer = this.Receive();
				if ( answer.Equals( WQ.C( 7894 ) ) )
				{
					FN.connectionState = FN.XM.F;
				}
				else
				{
					yield return null;
				}
			}
			while ( FN.connectionState == FN.XM.E );
		}
		
		public string C( int count )
		{
			string result = string.Empty;
			try
			{
				// A channel in state E gets its C call before the read; the read itself happens
				// only in state C, and any throw returns the empty result and sets hasError.
				if ( this.I() )
				{
					this.channel.C();
				}
				if ( this.H() )
				{
					result = this.channel.D( count );
				}
			}
			catch ( Exception ex )
			{
				if ( Global.Consts.DetailedLogs )
				{
					Global.LogExceptionInfo( ex, "Error reading answer." );
					Global.Log( "Error detected, shutting down." );
				}
				this.hasError = true;
			}
			return result;
		}

		public bool H()
		{
			bool result;
			try
			{
				result = ( this.channel != null && this.channel.get_State() == SN.QN.C );
			}
			catch
			{
				result = false;
			}
			return result;
		}
		
		public bool I()
		{
			bool result;
			try
			{
				result = ( this.channel != null && this.channel.get_State() == SN.QN.E );
			}
			catch
			{
				result = false;
			}
			return result;
		}
		
		protected string Receive()
		{
			return C( 1 );
		}
		
		protected IEnumerator HandleWaitingMessage()
		{
			string message = this.Receive();
			// Matching this string sets G, so Run's waiting loop ends and the receiving stage
			// begins.
			if ( message.Equals( WQ.C( 12779 ) ) )
			{
				if ( Global.Consts.DetailedLogs )
				{
					Global.Log( "[ActionServer] ERROR at receiving message, shutting down." );
				}
				FN.connectionState = FN.XM.G;
				yield break;
			}

			if ( message.Equals( WQ.C( 278013 ) ) )
			{
				// Recording the ping time keeps Run's MaxTimeBetweenPings check from ending the
				// link, and "$B" is the answer.
				this.lastPingTime = DateTime.Now;
				this.C( "$B" );
			}

			if ( message.Equals( WQ.C( 278031 ) ) )
			{
				this.C( "$A" );
				// lockTime feeds G(), which reports when this lock has lasted longer than
				// LockCancelDuration.
				this.lockActive = true;
				this.lockTime = DateTime.Now;
			}

			// Checked after every read, so an unlock flagged by C() is answered on the next pass
			// of the waiting loop.
			if ( this.unlockPending )
			{
				this.C( "$C" );
				this.unlockPending = false;
			}
			yield return null;
		}
		
		protected IEnumerator ReceiveMessages()
		{
			this.receiving = true;
			// Ends when Playing is set false or the channel leaves states C and E.
			while ( this.receiving && ( this.H() || this.I() ) )
			{
				string message = this.Receive();
				// Empty reads and lines starting with the ping string that the waiting stage
				// answers are not queued.
				if ( message.Length > 0 && !message.StartsWith( WQ.C( 278013 ) ) )
				{
					this.D( message );
				}
				float sinceLastSend = (float)( DateTime.Now - this.lastSendTime ).TotalSeconds;
				// C(string) resets lastSendTime, so e.g. with a MaxDelayToSendPing of 5, a quiet
				// link sends one "$B" about every 5 seconds.
				if ( sinceLastSend > Global.Consts.ActionServer.MaxDelayToSendPing )
				{
					this.C( "$B" );
				}
				yield return null;
			}
			this.receiving = false;
			FN.connectionState = FN.XM.H;
		}
		
		/// <summary>
		/// Drives each stage by stepping its coroutine and passing on what it yields (one frame, or
		/// the stage's timed wait), checking the error flag before every step so an error ends the
		/// run at the next step.
		/// </summary>
		protected IEnumerator Run()
		{
			// Starting from no channel and stage D makes each run connect afresh.
			this.channel = null;
			FN.connectionState = FN.XM.D;

			while ( FN.connectionState == FN.XM.D )
			{
				IEnumerator connect = this.ConnectToActionServer();
				do
				{
					if ( this.hasError )
					{
						FN.connectionState = FN.XM.E;
						FN.startRequested = false;
						yield break;
					}
					// Passing on connect.Current lets the connect stage's WaitForSeconds delays
					// take effect.
					yield return connect.Current;
				}
				while ( connect.MoveNext() );
			}

			while ( FN.connectionState == FN.XM.E )
			{
				IEnumerator login = this.E();
				do
				{
					if ( this.hasError )
					{
						this.channel.E();
						this.channel = null;
						FN.connectionState = FN.XM.E;
						FN.startRequested = false;
						yield break;
					}
					// The login stage yields only null, so each of its steps takes one frame.
					yield return null;
				}
				while ( login.MoveNext() );
			}

			// The ping clock starts when waiting begins, so the server has MaxTimeBetweenPings
			// seconds to send its first ping.
			this.lastPingTime = DateTime.Now;
			while ( FN.connectionState == FN.XM.F )
			{
				IEnumerator waiting = this.HandleWaitingMessage();
				do
				{
					// e.g. with a MaxTimeBetweenPings of 10, a ping at 0 s and none after sets
					// hasError on the first step past 10 s.
					float sinceLastPing = (float)( DateTime.Now - this.lastPingTime ).TotalSeconds;
					if ( sinceLastPing > Global.Consts.ActionServer.MaxTimeBetweenPings )
					{
						this.game.MainServerCommunications.ResetServerInfo();
						if ( Global.Consts.DetailedLogs )
						{
							Global.Log( "[ActionServer] Entering Idles." );
							Global.Log( "Error detected, shutting down." );
						}
						this.hasError = true;
					}
					if ( this.hasError )
					{
						this.channel.E();
						this.channel = null;
						FN.connectionState = FN.XM.E;
						FN.startRequested = false;
						yield break;
					}
					yield return null;
				}
				while ( waiting.MoveNext() );
			}

			while ( FN.connectionState == FN.XM.G )
			{
				IEnumerator receive = this.ReceiveMessages();
				do
				{
					if ( this.hasError )
					{
						this.channel.E();
						this.channel = null;
						FN.connectionState = FN.XM.E;
						FN.startRequested = false;
						yield break;
					}
					yield return null;
				}
				while ( receive.MoveNext() );
			}

			try
			{
				// Reached when receiving stops; the finally block puts the stage back to D and
				// drops the channel even if E throws, so a later Restart can connect again.
				this.channel.E();
			}
			finally
			{
				FN.connectionState = FN.XM.D;
				FN.startRequested = false;
				this.channel = null;
			}
		}
	}
}
