using System.Collections;
using System.IO;
using System.Net.Sockets;
using UnityEngine;

namespace A
{
	public sealed partial class ON
	{
		/// <summary>
		/// The connect phase of Run: waits for the action server's address from the main server,
		/// connects over TCP and opens the line reader and writer, then moves on to
		/// authentication (D). A failed connect sets the error flag, which ends Run.
		/// </summary>
		protected IEnumerator ConnectToActionServer()
		{
			ServerCommunication.ServerInfo serverInfo = game.MainServerCommunications.GetServerInfo();
			while(serverInfo == null)
			{
				yield return new WaitForSeconds(Global.Consts.ActionServer.GetActionServerInfoDelay);
				serverInfo = game.MainServerCommunications.GetServerInfo();
			}

			tcpClient = Connect(serverInfo.Address);
			if(tcpClient == null || !tcpClient.Connected)
			{
				hasError = true;
				yield break;
			}

			NetworkStream stream = tcpClient.GetStream();
			reader = new StreamReader(stream);
			writer = new StreamWriter(stream);
			writer.AutoFlush = true;
			readLineHandler = reader.ReadLine;
			readResult = null;
			state = GN.D;
		}
	}
}
