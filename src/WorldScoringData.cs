/*
 * Keeps scores for countries and, per country, for their cities, and converts both tables to and
 * from two strings. The constructor parses the country string into one NamesWithScores and the
 * city string into a dictionary from country to its cities; Serialize writes both back. Adding a
 * score updates the country, then creates that country's city table if needed and updates the
 * city. Reads for a country without city data give zero or empty results rather than failing.
 * NameWithScoreComparer orders entries by score from highest to lowest, breaking ties by name.
 */
using System;
using System.Collections.Generic;


public class NameWithScoreComparer : IComparer<NameWithScore> {
     public static readonly NameWithScoreComparer Default = new NameWithScoreComparer();

     private NameWithScoreComparer() {}

     public int Compare(NameWithScore x, NameWithScore y) {
          // Negating the score comparison puts higher scores first; equal scores fall back to name
          // order, so (B,5), (A,5), (C,9) sort as C, A, B.
          int nResult = -x.Score.CompareTo(y.Score);
          if (nResult == 0) {
               nResult = x.Name.CompareTo(y.Name);
          }
          return nResult;
     }
}

public class WorldScoringData {
     /// <summary>
     /// Separator given to Serializer for the outer country-to-cities string; each inner city list
     /// uses the overload without a separator.
     /// </summary>
     private const string CountryDataSerializationSeparator = "}{";
     
     private readonly NamesWithScores m_countriesWithScores;
     private readonly Dictionary<string, NamesWithScores> m_citiesWithScoresByCountries;

     public WorldScoringData(string strSerializedCountriesWithScores, string strSerializedCountryCitiesWithScores) {
          m_countriesWithScores = DeserializeCountriesWithScores(strSerializedCountriesWithScores);
          m_citiesWithScoresByCountries = DeserializeSerializedCountryCitiesWithScores(strSerializedCountryCitiesWithScores);
     }

     /// <summary>
     /// Shared empty results returned for countries with no city table, so callers receive these
     /// same instances and must not change them.
     /// </summary>
     private static readonly List<NameWithScore> EmptyNamesWithScores = new List<NameWithScore>(); 
     private static readonly string[] NoCities = new string[] {};
     private static readonly int[] NoScores = new int[] {};

     private NamesWithScores DeserializeCountriesWithScores(string strSerializedData) {
          string[] astrCountries;
          int[] anScores;
          Serializer.Deserialize(strSerializedData, int.Parse, out astrCountries, out anScores);
          return new NamesWithScores(astrCountries, anScores);
     }
     
     private Dictionary<string, NamesWithScores> DeserializeSerializedCountryCitiesWithScores(string strSerializedData) {
          Dictionary<string, NamesWithScores> dictResult = new Dictionary<string, NamesWithScores>();
          
          string[] astrCountries;
          string[] astrSerializedCities;
          Serializer.Deserialize(strSerializedData, CountryDataSerializationSeparator, out astrCountries, out astrSerializedCities);
          // Countries and city strings are paired by index; a country listed twice makes
          // Dictionary.Add throw.
          for (int nIndex = 0, nLength = astrCountries.Length; nIndex < nLength; nIndex++) {
               string strCountry = astrCountries[nIndex];
               string strSerializedCities = astrSerializedCities[nIndex];

               string[] astrCities;
               int[] anCityScores;
               Serializer.Deserialize(strSerializedCities, int.Parse, out astrCities, out anCityScores);
               dictResult.Add(strCountry, new NamesWithScores(astrCities, anCityScores));
          }

          return dictResult;
     }

     public void Serialize(out string strSerializedCountriesWithScores, out string strSerializedCountryCitiesWithScores) {
          strSerializedCountriesWithScores = SerializeCountriesWithScores();
          strSerializedCountryCitiesWithScores = SerializeCountryCitiesWithScores();
     }

     private string SerializeCountriesWithScores() {
          string[] astrNames = m_countriesWithScores.GetNames();
          int[] anScores = m_countriesWithScores.GetScores();
          return Serializer.Serialize(astrNames, anScores);
     }

     /// <summary>
     /// Only countries present in the country table are written; a city table for a country missing
     /// from it is left out, and a country with no cities gets empty lists.
     /// </summary>
     private string SerializeCountryCitiesWithScores() {
          string[] astrCountries = m_countriesWithScores.GetNames();
          string[] astrSerializedCountries = new string[astrCountries.Length];
          for (int nIndex = 0; nIndex < astrCountries.Length; nIndex++) {
               string strCountry = astrCountries[nIndex];

               string[] astrCities = GetCities(strCountry);
               int[] anCityScores = GetCityScores(strCountry);
               string strSerializedCities = Serializer.Serialize(astrCities, anCityScores);
               
               astrSerializedCountries[nIndex] = strSerializedCities;
          }
          return Serializer.Serialize(CountryDataSerializationSeparator, astrCountries, astrSerializedCountries);
     }

     private string[] GetCities(string strCountry) {
          return !m_citiesWithScoresByCountries.ContainsKey(strCountry) ? NoCities : m_citiesWithScoresByCountries[strCountry].GetNames();
     }
     
     private int[] GetCityScores(string strCountry) {
          return !m_citiesWithScoresByCountries.ContainsKey(strCountry) ? NoScores : m_citiesWithScoresByCountries[strCountry].GetScores();
     }

     public void SetCountryScores(string[] strCountries, int[] nScores) {
          m_countriesWithScores.SetScores(strCountries, nScores);
     }

     /// <summary>
     /// Both additions always run, because &amp;= does not short-circuit; the result is true only
     /// when both report true.
     /// </summary>
     public bool AddScoreToCountryAndCity(string strCountry, string strCity, int nScore) {
          bool bResult = true;

          bResult &= AddScoreToCountry(strCountry, nScore);
          bResult &= AddScoreToCity(strCountry, strCity, nScore);
          
          return bResult;
     }

     public bool AddScoreToCountry(string strCountry, int nScore) {
          return m_countriesWithScores.AddScore(strCountry, nScore);
     }
     
     private bool AddScoreToCity(string strCountry, string strCity, int nScore) {
          NamesWithScores citiesWithScores = GetOrCreateCitiesWithScores(strCountry);
          return citiesWithScores.AddScore(strCity, nScore);
     }

     public void SetCityScores(string strCountry, string[] strCities, int[] nScores) {
          NamesWithScores citiesWithScores = GetOrCreateCitiesWithScores(strCountry);
          citiesWithScores.SetScores(strCities, nScores);
     }

     /// <summary>
     /// Creates an empty city table on first use so adds and sets have a target; the read methods
     /// check ContainsKey instead and never create one.
     /// </summary>
     private NamesWithScores GetOrCreateCitiesWithScores(string strCountry) {
          if (!m_citiesWithScoresByCountries.ContainsKey(strCountry)) {
               m_citiesWithScoresByCountries.Add(strCountry, new NamesWithScores());
          }
          return m_citiesWithScoresByCountries[strCountry];
     }

     public int GetCountryScore(string strCountry) {
          return m_countriesWithScores.GetScore(strCountry);
     }

     public int GetCityScore(string strCountry, string strCity) {
          return !m_citiesWithScoresByCountries.ContainsKey(strCountry) ? 0 : m_citiesWithScoresByCountries[strCountry].GetScore(strCity);
     }

     public int GetCountryCount() {
          return m_countriesWithScores.Count;
     }
     
     public int GetCityCount(string strCountry) {
          return !m_citiesWithScoresByCountries.ContainsKey(strCountry) ? 0 : m_citiesWithScoresByCountries[strCountry].Count;
     }

     public List<NameWithScore> GetCountriesWithScores() {
          return m_countriesWithScores.All;
     }
     
     public List<NameWithScore> GetCitiesWithScores(string strCountry) {
          return !m_citiesWithScoresByCountries.ContainsKey(strCountry) ? EmptyNamesWithScores : m_citiesWithScoresByCountries[strCountry].All;
     }
}
