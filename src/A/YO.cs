using System;
using System.Collections.Generic;

namespace A
{
	/// <summary>
	/// The world's scores for the player's side: every country's total and, per country, its
	/// cities. Kept in the shared state, refreshed from the main server's rankings, and raised by
	/// the player's own wins.
	/// </summary>
	public sealed class YO : ScoreTracker
	{
		private readonly Game game;
		private bool countriesReady;
		private bool countriesPending;
		private readonly List<string> citiesReady = new List<string>();
		private readonly List<string> citiesPending = new List<string>();

		/// <summary>Any score changed.</summary>
		private event EventHandler scoresChanged;

		/// <summary>The cities of one country arrived from the server.</summary>
		private event EventHandler<CountryCitiesWithScoresRefreshEndedEventArgs> countryCitiesRefreshEnded;

		public YO(Game game)
			: base(game.SharedState, game.SharedState.CurrentSideLastKnownCountriesWithScores, game.SharedState.CurrentSideLastKnownCountryCitiesWithScores)
		{
			this.game = game;
			game.MainServerCommunications.RankingReceived += OnRankingReceived;
			game.MainServerCommunications.RankingFailed += OnRankingFailed;
			game.MainServerCommunications.PlayerRankingReceived += OnCountryRankingReceived;
			game.MainServerCommunications.PlayerRankingFailed += OnCountryRankingFailed;
		}

		public void add_C(EventHandler value)
		{
			scoresChanged += value;
		}

		public void remove_C(EventHandler value)
		{
			scoresChanged -= value;
		}

		public void add_C(EventHandler<CountryCitiesWithScoresRefreshEndedEventArgs> value)
		{
			countryCitiesRefreshEnded += value;
		}

		public void remove_C(EventHandler<CountryCitiesWithScoresRefreshEndedEventArgs> value)
		{
			countryCitiesRefreshEnded -= value;
		}

		/// <summary>A win counted for the player's country and city.</summary>
		public void C(string country, string city, int score)
		{
			m_worldScoringData.AddScoreToCountryAndCity(country, city, score);
			SaveToSharedState();
			EM.C(scoresChanged, this);
		}

		/// <summary>Asks the server for every country's score; one request at a time.</summary>
		public void C()
		{
			if (!countriesPending)
			{
				countriesPending = true;
				game.MainServerCommunications.RequestRanking(m_sharedState.Side);
			}
		}

		/// <summary>Asks the server for the cities of the country; one request per country at a time.</summary>
		public void C(string country)
		{
			if (!string.IsNullOrEmpty(country) && !citiesPending.Contains(country))
			{
				citiesPending.Add(country);
				game.MainServerCommunications.RequestPlayerRanking(country, m_sharedState.Side);
			}
		}

		/// <summary>Makes sure the country is listed, with no score of its own yet if it was not.</summary>
		public void E(string country)
		{
			m_worldScoringData.AddScoreToCountry(country, 0);
		}

		/// <summary>Makes sure the country's city is listed, with no score of its own yet if it was not.</summary>
		public void E(string country, string city)
		{
			m_worldScoringData.AddScoreToCountryAndCity(country, city, 0);
		}

		/// <summary>Whether the countries' scores came from the server in this session.</summary>
		public bool AreCountriesReady()
		{
			return countriesReady;
		}

		/// <summary>The countries with their scores, highest first.</summary>
		public List<NameWithScore> GetCountriesWithScores()
		{
			return m_worldScoringData.GetCountriesWithScores();
		}

		/// <summary>Whether the country's cities came from the server in this session.</summary>
		public bool AreCitiesReady(string country)
		{
			return country != null && citiesReady.Contains(country);
		}

		/// <summary>The country's cities with their scores, highest first.</summary>
		public List<NameWithScore> GetCitiesWithScores(string country)
		{
			return m_worldScoringData.GetCitiesWithScores(country);
		}

		public int GetCountryScore(string country)
		{
			return m_worldScoringData.GetCountryScore(country);
		}

		public int C(string country, string city)
		{
			return m_worldScoringData.GetCityScore(country, city);
		}

		private void OnRankingReceived(object sender, HO args)
		{
			if (args.Side != m_sharedState.Side)
			{
				return;
			}
			countriesPending = false;
			countriesReady = true;
			m_worldScoringData.SetCountryScores(args.Names, args.Scores);
			SaveToSharedState();
			EM.C(scoresChanged, this);
		}

		private void OnRankingFailed(object sender, IO args)
		{
			countriesPending = false;
			Logger.LogWarning(args.Message);
		}

		private void OnCountryRankingReceived(object sender, JO args)
		{
			citiesPending.Remove(args.Player);
			if (args.Side != m_sharedState.Side)
			{
				return;
			}
			if (!citiesReady.Contains(args.Player))
			{
				citiesReady.Add(args.Player);
			}
			m_worldScoringData.SetCityScores(args.Player, args.Names, args.Scores);
			SaveToSharedState();
			EM.C(countryCitiesRefreshEnded, this, new CountryCitiesWithScoresRefreshEndedEventArgs(args.Player));
			EM.C(scoresChanged, this);
		}

		private void OnCountryRankingFailed(object sender, KO args)
		{
			citiesPending.Remove(args.Player);
			Logger.LogWarning(args.Message);
		}

		private void SaveToSharedState()
		{
			string countries;
			string countryCities;
			m_worldScoringData.Serialize(out countries, out countryCities);
			m_sharedState.CurrentSideLastKnownCountriesWithScores = countries;
			m_sharedState.CurrentSideLastKnownCountryCitiesWithScores = countryCities;
		}
	}
}
