/// <summary>
/// Base for score trackers: builds WorldScoringData once from two serialized strings chosen by the
/// subclass and keeps the SharedState for subclasses to update.
/// </summary>
public abstract class ScoreTracker {
     protected static readonly ILogger Logger = Loggers.Null;

     protected readonly SharedState m_sharedState;
     protected readonly WorldScoringData m_worldScoringData;

     protected ScoreTracker(SharedState sharedState, string strSerializedCountriesWithScores, string strSerializedCountryCitiesWithScores) {
          m_sharedState = sharedState;
          m_worldScoringData = new WorldScoringData(strSerializedCountriesWithScores, strSerializedCountryCitiesWithScores);
     }
}
