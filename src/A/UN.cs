using System;
using System.IO;
using System.Net.Sockets;

namespace A
{
	public sealed class UN : SN
	{
		protected delegate string ReadLineHandler();

		// Fields
		protected TcpClient tcpClient;
		protected StreamReader reader;
		protected StreamWriter writer;
		protected object sendLock;
		protected object receiveLock;
		protected ReadLineHandler readLineHandler;
		protected IAsyncResult readResult;

		// Methods
		/// <summary>
		/// A line-based channel over a connected TCP client: lines are written with WriteLine and
		/// read one at a time by an asynchronous ReadLine.
		/// </summary>
		public UN(TcpClient client)
		{
			tcpClient = client;
			NetworkStream stream = client.GetStream();
			reader = new StreamReader(stream);
			writer = new StreamWriter(stream);
			writer.AutoFlush = true;
			sendLock = new object();
			receiveLock = new object();
			readLineHandler = reader.ReadLine;
			state = QN.C;
		}

		public override string F()
		{
			return "TCPConnection[" + get_H() + "]";
		}

		public override string D(int timeout)
		{
			string res = string.Empty;

			try
			{
				// Reads and writes happen only in state C; otherwise an empty string comes back.
				if(state == QN.C)
				{
					// The receive lock keeps callers from starting or ending the same async read
					// at the same time.
					lock(receiveLock)
					{
						if(readResult == null)
							readResult = readLineHandler.BeginInvoke(null, null);

						// As in ON, one outstanding read is kept, a timeout of 0 only polls, and a
						// null line at end of stream is returned as empty.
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
			}
			catch(IOException)
			{
				if(Global.Consts.DetailedLogs)
					Global.Log(F() + " is closed, because of exception");
				// Any read or write failure closes the connection, and state D then makes later
				// calls return empty or do nothing.
				E();
			}
			catch(Exception ex)
			{
				Global.LogExceptionInfo(ex, "TCPConnection.Get");
				E();
			}
			
			return res;
		}

		public override void G(string message)
		{
			try
			{
				if(state == QN.C)
				{
					lock(sendLock)
						writer.WriteLine(message);
				}
			}
			catch(IOException)
			{
				if(Global.Consts.DetailedLogs)
					Global.Log(F() + " is closed, because of exception");
				E();
			}
			catch(Exception ex)
			{
				Global.LogExceptionInfo(ex, "TCPConnection.Send");
				E();
			}
		}

		public override void E()
		{
			// The check outside the lock avoids waiting for it after a close; the check inside
			// stops two threads from closing the same connection twice. The lock is the static
			// idLock, so this close is serialized with every connection's id assignment.
			if(state == QN.D)
				return;

			lock(SN.idLock)
			{
				if(state != QN.D)
				{
					if(Global.Consts.DetailedLogs)
						Global.Log("Closing " + F() + "...");

					if(readLineHandler != null)
						readLineHandler = null;
					if(readResult != null)
					{
						try
						{
							readResult.AsyncWaitHandle.Close();
						}
						catch(Exception)
						{
						}
						readResult = null;
					}
					reader = null;
					writer = null;
					if(tcpClient != null)
					{
						try
						{
							tcpClient.Close();
						}
						catch(Exception ex)
						{
							Global.LogExceptionInfo(ex, "Closing TCP client for " + F());
						}
						tcpClient = null;
					}
					state = QN.D;

					if(Global.Consts.DetailedLogs)
						Global.Log(F() + " successfully closed!");
				}
			}
		}
	}
}
