/*
 * Holds both sides' achievements in two dictionaries keyed by the Order and Chaos enums, and ties
 * them to one battle. C(Game, ESide, bool, EventHandler) attaches the game, side and handler.
 * C(Achievement) raises the handler, credits the reward and reports it to the main server. C()
 * pushes the current side's progress to Game Center and then detaches. Progress is saved and
 * restored as int arrays by walking the same dictionary's Values in both directions, so positions
 * match only while that enumeration order stays the same.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace A
{
	public sealed class OH
	{
		/// <summary>
		/// Event arguments for unlock handlers, carrying the unlocked Achievement.
		/// </summary>
		public sealed class NH : EventArgs
		{
			private Achievement achievement;

			public Achievement Achievement
			{
				get
				{
					return this.achievement;
				}
				private set
				{
					this.achievement = value;
				}
			}

			public NH( Achievement achievement )
			{
				this.Achievement = achievement;
			}
		}
		private Game game;

		private EventHandler achievementUnlocked;

		private ESide currentSide;

		private bool automatch;

		private readonly Dictionary<EOrderAchievementType,Achievement> orderAchievements;

		private readonly Dictionary<EChaosAchievementType,Achievement> chaosAchievements;

		public ESide CurrentSide
		{
			get
			{
				return this.currentSide;
			}
			private set
			{
				this.currentSide = value;
			}
		}

		public bool Automatch
		{
			get
			{
				return this.automatch;
			}
			private set
			{
				this.automatch = value;
			}
		}

		public OH()
		{
			this.orderAchievements = new Dictionary<EOrderAchievementType,Achievement>();
			this.chaosAchievements = new Dictionary<EChaosAchievementType,Achievement>();
		}

		public void C( Game game , ESide side , bool automatch , EventHandler handler )
		{
			this.game = game;
			this.CurrentSide = side;
			this.Automatch = automatch;
			if ( handler != null )
			{
				// Handlers accumulate over repeated calls and a null handler is skipped. Only C()
				// removes them, and it removes all of them at once.
				this.achievementUnlocked += handler;
			}
		}

		public void C()
		{
			// Pushes progress while CurrentSide still holds the battle's side; the force flag is
			// XQ.C(25796) being nonzero. The game reference is kept.
			this.C( this.CurrentSide , XQ.C( 25796 ) != 0 );
			this.CurrentSide = ESide.Unknown;
			this.achievementUnlocked = null;
		}

		public void C( Achievement achievement )
		{
			if ( this.achievementUnlocked != null )
			{
				NH args = new NH( achievement );
				this.achievementUnlocked( this , args );
			}
			// Handlers run first. Crediting needs game set by the attach call, because game is
			// dereferenced without a check. Any currency other than Diamonds is credited as gold.
			Achievement.Reward reward = achievement.GetReward();
			if ( reward.Currency == ECurrency.Diamonds )
			{
				this.game.SharedState.PlayerDiamonds.E( reward.Amount );
			}
			else
			{
				this.game.SharedState.PlayerGold.E( reward.Amount );
			}
			this.game.MainServerCommunications.C( WQ.C( 7582 ) , WQ.C( 7604 ) , WQ.C( 21732 ) , achievement.Type , reward.Amount , reward.Currency.ToString() );
		}

		public void C<T>( T type , Achievement achievement ) where T : struct
		{
			achievement.AchievementsCollection = this;
			// The runtime type chooses the dictionary. Any other struct type is not stored,
			// although its back-reference is already set.
			if ( type.GetType() == typeof( EOrderAchievementType ) )
			{
				this.orderAchievements.Add( ( ( EOrderAchievementType )( ( Enum )( object )type ) ) , achievement );
			}
			else
			{
				if ( type.GetType() == typeof( EChaosAchievementType ) )
				{
					this.chaosAchievements.Add( ( ( EChaosAchievementType )( ( Enum )( object )type ) ) , achievement );
				}
			}
		}

		public Achievement C( EOrderAchievementType type )
		{
			if ( !this.orderAchievements.ContainsKey( type ) )
			{
				return null;
			}
			return this.orderAchievements[ type ];
		}

		public Achievement Get( EOrderAchievementType type ) { return this.C( type ); }

		public Achievement Get( EChaosAchievementType type ) { return this.C( type ); }

		public int[] GetProgressValues( ESide side ) { return this.C( side ); }

		public void SetProgressValues( ESide side , int[] values ) { this.C( side , values ); }

		/// <summary>
		/// Ends the attachment to the battle that is over: progress is pushed and handlers dropped.
		/// </summary>
		public void ResetSession() { this.C(); }

		public Achievement C( EChaosAchievementType type )
		{
			if ( !this.chaosAchievements.ContainsKey( type ) )
			{
				return null;
			}
			return this.chaosAchievements[ type ];
		}

		public List<Achievement> C( EAchievmentGroup group )
		{
			List<Achievement> list = new List<Achievement>();
			// Every side other than Order searches the Chaos dictionary.
			ESide eSide = Achievement.GetSideForGroup( group );
			if ( eSide == ESide.Order )
			{
				foreach ( Achievement current in this.orderAchievements.Values )
				{
					if ( current.Group == group )
					{
						list.Add( current );
					}
				}
			}
			else
			{
				foreach ( Achievement current2 in this.chaosAchievements.Values )
				{
					if ( current2.Group == group )
					{
						list.Add( current2 );
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Sends only achievements whose WasChanged is set, unless force is true. A side that is neither
		/// Order nor Chaos sends nothing. A repeated GameCenterID within one side throws.
		/// </summary>
		public void C( ESide side , bool force )
		{
			Dictionary<string,float> dictionary = new Dictionary<string,float>();
			ESide eSide = side;
			switch ( eSide )
			{
				case ESide.Order:
				{
					foreach ( Achievement current in this.orderAchievements.Values )
					{
						if ( current.WasChanged || force )
						{
							dictionary.Add( current.GameCenterID , current.GetProgressPercent() );
						}
					}
					break;
				}
				case ESide.Chaos:
				{
					foreach ( Achievement current2 in this.chaosAchievements.Values )
					{
						if ( current2.WasChanged || force )
						{
							dictionary.Add( current2.GameCenterID , current2.GetProgressPercent() );
						}
					}
					break;
				}
			}
			// Game Center is called only when the number of collected entries exceeds XQ.C(25820).
			if ( dictionary.Count > XQ.C( 25820 ) )
			{
				GameCenter.UpdateAchievements( dictionary );
			}
		}

		public int[] C( ESide side )
		{
			List<int> list;
			// Every side other than Order, Unknown included, returns Chaos progress.
			if ( side == ESide.Order )
			{
				list = new List<int>( this.orderAchievements.Count );
				foreach ( Achievement current in this.orderAchievements.Values )
				{
					list.Add( current.Progress );
				}
			}
			else
			{
				list = new List<int>( this.chaosAchievements.Count );
				foreach ( Achievement current2 in this.chaosAchievements.Values )
				{
					list.Add( current2.Progress );
				}
			}
			return list.ToArray();
		}

		public void C( ESide side , int[] values )
		{
			int num = XQ.C( 25828 );
			if ( side == ESide.Order )
			{
				foreach ( Achievement current in this.orderAchievements.Values )
				{
					// Values beyond the achievement count are ignored, and achievements past the
					// end of values keep their progress.
					if ( num < values.Length )
					{
						int position = num;
						num += XQ.C( 25836 );
						current.SetProgressClamped( values[ position ] );
					}
				}
			}
			else
			{
				foreach ( Achievement current2 in this.chaosAchievements.Values )
				{
					if ( num < values.Length )
					{
						int position = num;
						num += XQ.C( 25840 );
						current2.SetProgressClamped( values[ position ] );
					}
				}
			}
		}
	}
}
