using System;
using System.Net;
using System.Net.Sockets;

namespace A
{
	/// <summary>
	/// Before each read it drains pending datagrams with H(0), then waits up to the timeout only if
	/// nothing is buffered.
	/// </summary>
	public sealed class PN : VN
	{
		// Fields
		protected IAsyncResult receiveResult;

		// Methods
		public PN(string name, UdpClient client, IPEndPoint endPoint) : base(name, client, endPoint)
		{
			// A receive is started at construction so data can arrive before the first poll.
			receiveResult = udpClient.BeginReceive(null, null);
		}

		public override void C()
		{
			base.C();
			// After the base C step, a new receive is started only while the connection is still
			// in state C.
			if(state == QN.C)
				receiveResult = udpClient.BeginReceive(null, null);
		}

		protected bool H()
		{
			try
			{
				// The check holds clientLock and skips a null udpClient, so Available is never read on a client
				// that has been cleared.
				lock(clientLock)
				{
					if(udpClient != null)
						return udpClient.Available > 0;
				}
			}
			catch(Exception ex)
			{
				if(Global.Consts.DetailedLogs)
					Global.LogExceptionInfo(ex, "InterlockedUDP.HasData");
			}
			return false;
		}

		/// <summary>
		/// Takes one datagram from the pending receive, waiting up to timeout milliseconds (0 only
		/// checks), hands it to VN and starts the next receive.
		/// </summary>
		protected void H(int timeout)
		{
			IAsyncResult result = receiveResult;
			if(result == null)
				return;
			try
			{
				bool ready = timeout != 0 ? result.AsyncWaitHandle.WaitOne(timeout) : result.IsCompleted;
				if(!ready || !result.IsCompleted)
					return;
				IPEndPoint sender = null;
				byte[] bytes;
				lock(clientLock)
				{
					if(udpClient == null)
						return;
					bytes = udpClient.EndReceive(result, ref sender);
					receiveResult = udpClient.BeginReceive(null, null);
				}
				MO message = MO.Parse(System.Text.Encoding.ASCII.GetString(bytes));
				if(message != null)
					H(message, sender);
			}
			catch(Exception ex)
			{
				if(Global.Consts.DetailedLogs)
					Global.LogExceptionInfo(ex, "InterlockedUDP.Receive");
			}
		}

		public override string D(int timeout)
		{
			while(H())
				H(0);
			if(!base.IsNextMessageComplete())
				H(timeout);

			return base.D(0);
		}

		public override void E()
		{
			base.E();

			if(receiveResult != null)
			{
				try
				{
					receiveResult.AsyncWaitHandle.Close();
				}
				catch(Exception)
				{
				}
				finally
				{
					receiveResult = null;
				}
			}
		}
	}
}
