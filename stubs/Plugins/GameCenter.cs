// Stands in for the Game Center plug-in: the player is never logged in, so achievements and scores are not reported anywhere.
using System.Collections.Generic;

public static class GameCenter
{
	public static void UpdateAchievements(Dictionary<string, float> percentCompleteById)
	{
	}

	public static void UpdateLeaderboards(int score)
	{
	}
}
