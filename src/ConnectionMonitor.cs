using UnityEngine;

/// <summary>
/// Whether the device is online, and the state of the link to the action server. The obfuscated
/// code calls the same checks NO.C() and NO.C(game).
/// </summary>
public static class ConnectionMonitor
{
	public enum ConnectionState
	{
		Disconnected,
		Connecting,
		Connected,
		Ready,
		Playing
	}

	public static bool IsOnline
	{
		get { return Application.internetReachability != NetworkReachability.NotReachable; }
	}

	/// <summary>
	/// The action server's state: not started or ended reads as Disconnected, then connecting,
	/// connected (logging in), ready (logged in, waiting for the game) and playing.
	/// </summary>
	public static ConnectionState State
	{
		get
		{
			switch (A.FN.get_C())
			{
			case A.FN.XM.D:
				return ConnectionState.Connecting;
			case A.FN.XM.E:
				return ConnectionState.Connected;
			case A.FN.XM.F:
				return ConnectionState.Ready;
			case A.FN.XM.G:
				return ConnectionState.Playing;
			default:
				return ConnectionState.Disconnected;
			}
		}
	}

	public static bool C()
	{
		return IsOnline;
	}

	public static bool C(Game game)
	{
		return IsOnline;
	}

	/// <summary>The clear name of C(game) (Network.EnsureIsReachable).</summary>
	public static bool EnsureIsReachable(Game game)
	{
		return C(game);
	}
}
