/// <summary>
/// Keeps the current side player's contribution scores, handing the base the two serialized strings
/// stored in shared state. Each added score updates m_worldScoringData and is written straight back
/// as both strings, so shared state matches after every add; the score getters read only the
/// in-memory data.
/// </summary>
public class PlayersScoreTracker : ScoreTracker {
     public PlayersScoreTracker(SharedState sharedState) : 
               base(sharedState, sharedState.CurrentSidePlayerContributionCountriesWithScores, sharedState.CurrentSidePlayerContributionCountryCitiesWithScores) {
     }

     public void AddScoreToCountryAndCity(string strCountry, string strCity, int nScore) {
          m_worldScoringData.AddScoreToCountryAndCity(strCountry, strCity, nScore);
          SaveToSharedState();
     }

     private void SaveToSharedState() {
          string strSerializedCountriesWithScores;
          string strSerializedCountryCitiesWithScores;
          m_worldScoringData.Serialize(out strSerializedCountriesWithScores, out strSerializedCountryCitiesWithScores);
          // Both serialized strings are stored together so the country totals and city entries
          // stay a matching pair.
          m_sharedState.CurrentSidePlayerContributionCountriesWithScores = strSerializedCountriesWithScores;
          m_sharedState.CurrentSidePlayerContributionCountryCitiesWithScores = strSerializedCountryCitiesWithScores;
     }

     public int GetCountryScore(string strCountry) {
          return m_worldScoringData.GetCountryScore(strCountry);
     }

     public int GetCountryCityScore(string strCountry, string strCity) {
          return m_worldScoringData.GetCityScore(strCountry, strCity);
     }
}
