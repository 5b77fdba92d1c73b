using System;

namespace A
{
	/// <summary>The countries' ranking of one side arrived (ServerCommunication.RankingReceived).</summary>
	public sealed class HO : EventArgs
	{
		public readonly string[] Names;
		public readonly int[] Scores;
		public readonly ESide Side;

		public HO(string[] names, int[] scores, ESide side)
		{
			Names = names;
			Scores = scores;
			Side = side;
		}
	}

	/// <summary>The countries' ranking request failed (ServerCommunication.RankingFailed).</summary>
	public sealed class IO : EventArgs
	{
		public readonly string Message;
		public readonly ESide Side;

		public IO(string message, ESide side)
		{
			Message = message;
			Side = side;
		}
	}

	/// <summary>The ranking inside one country (its cities) arrived (ServerCommunication.PlayerRankingReceived).</summary>
	public sealed class JO : EventArgs
	{
		public readonly string Player;
		public readonly string[] Names;
		public readonly int[] Scores;
		public readonly ESide Side;

		public JO(string player, string[] names, int[] scores, ESide side)
		{
			Player = player;
			Names = names;
			Scores = scores;
			Side = side;
		}
	}

	/// <summary>The ranking request for one country failed (ServerCommunication.PlayerRankingFailed).</summary>
	public sealed class KO : EventArgs
	{
		public readonly string Message;
		public readonly string Player;
		public readonly ESide Side;

		public KO(string message, string player, ESide side)
		{
			Message = message;
			Player = player;
			Side = side;
		}
	}
}
