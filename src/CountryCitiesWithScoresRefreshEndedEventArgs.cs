/*
 * Event data carrying one country name, set at construction and readable only through Country.
 */
using System;


public class CountryCitiesWithScoresRefreshEndedEventArgs : EventArgs {
     private readonly string m_strCountry;

     public CountryCitiesWithScoresRefreshEndedEventArgs(string strCountry) {
          m_strCountry = strCountry;
     }

     public string Country {
          get { return m_strCountry; }
     }
}
