using UnityEngine;
using System.Collections.Generic;


public class Tactician
{
	/// <summary>
	/// Our side & its rules for fighting
	/// </summary>
	protected ERules m_eRules = ERules.NormalAI;
	public ERules Rules { get { return m_eRules; } 
		set { 
			// Spawning only changes when the rules actually change. SitInCastle stops spawning and
			// ForceAttacks keeps it on for good, because Update does nothing under those two
			// rules.
			if ( m_eRules != value ) {
				m_eRules = value;
				switch ( m_eRules ) {
				case ERules.SitInCastle: m_battle.SetSpawningWarriors(m_eOurSide,false); break;
				case ERules.ForceAttacks: m_battle.SetSpawningWarriors(m_eOurSide,true); break;
				}
			}
		} 
	}
	public enum ERules
	{
		NormalAI,           // normal AI
		DefensiveAI,		// basic AI, just defends when attacked
		ForceAttacks,       // attacks as soon as they can
		SitInCastle         // does nothing
	}
	
	/// <summary>
	/// Match & our side
	/// </summary>
	protected Battle m_battle;
	protected ESide m_eOurSide;
	
	/// <summary>
	/// Tactician States
	/// </summary>
	protected EState m_eState = EState.WaitForArmyToAssemble;
	protected enum EState
	{
		WaitForArmyToAssemble,
		WaitToAttack,
		SpawnWarriorsForAttack,
		WaitToRetreat,
		WaitForWarriorsToReturn,
		WaitForWarriorsToHeal,
	}
	
	/// <summary>
	/// Action delay
	/// </summary>
	protected Phase m_actionPhase = new Phase();
	protected FixedPoint m_fActionDelay = 1f;
	
	/// <summary>
	/// Retreating condition
	/// </summary>
	protected FixedPoint m_fDamageDoneToRetreat = 1f;
		
	/// <summary>
	/// Waiting phase used to delay attack at the start of the battle
	/// </summary>
	protected Phase m_initialWaitPhase = new Phase();
	
	public Tactician( Battle match, ESide eOurSide, FixedPoint fAIStrength )
	{
		m_battle = match;
		m_eOurSide = eOurSide;
		
		// A higher fAIStrength moves the delay from ActionDelayMax toward ActionDelayMin, so a
		// stronger AI acts more often.
		m_fActionDelay = MathFixed.Lerp( Global.Consts.Battle.AI.Tactician.ActionDelayMax, 
                                 Global.Consts.Battle.AI.Tactician.ActionDelayMin, fAIStrength );
    }

    /// <summary>
    /// bWaiting is not used. Both calls get the total warriors inside buildings for our side's
    /// three warrior types.
    /// </summary>
    protected int GetWarriorsAtHome( bool bWaiting )
	{
		int iTotalWarriors = 0;
		if ( m_eOurSide == ESide.Order ) {
			iTotalWarriors += m_battle.God.GetWarriorsInBuildingsCount( EWarrior.Mercenary );
			iTotalWarriors += m_battle.God.GetWarriorsInBuildingsCount( EWarrior.Knight );
			iTotalWarriors += m_battle.God.GetWarriorsInBuildingsCount( EWarrior.Paladin );
		} else {
            iTotalWarriors += m_battle.God.GetWarriorsInBuildingsCount(EWarrior.Goblin);
            iTotalWarriors += m_battle.God.GetWarriorsInBuildingsCount(EWarrior.Orc);
            iTotalWarriors += m_battle.God.GetWarriorsInBuildingsCount(EWarrior.Mutant);
        }
        return iTotalWarriors;
    }

    protected bool EnemiesInOurTerritory( ESide eEnemySide )
    {
		// go through all living enemy warriors
        LinkedList<WarriorModel> allWarriors = m_battle.Game.World.Warriors.List( eEnemySide );
        foreach ( WarriorModel warrior in allWarriors ) {
			if ( warrior.IsAlive ) {
				// Each side owns half the map split at x = 0. Order warriors are counted as
				// intruders when x > 0, and the other side's warriors when x < 0.
				if ( eEnemySide == ESide.Order ? warrior.Position.x > 0f : warrior.Position.x < 0f ) {
					// got one and they're in our half
					return true;					
				}
			}
		}	
		
		return false;
	}
	
	protected bool HaveOurWarriorsOnField()
	{
		// go through all our living warriors
        LinkedList<WarriorModel> allWarriors = m_battle.Game.World.Warriors.List( m_eOurSide );
        foreach ( WarriorModel warrior in allWarriors ) {
			if ( warrior.IsAlive ) {
				return true; // got one
			}
		}	
		return false;
	}
	
	
	/// <summary>
	/// Checks health only for the warriors that can heal at home
	/// </summary>
	protected bool AllWarriorsAtHomeHealthy()
	{
		foreach ( LevelObjModel building in m_battle.Game.World.LevelObjs.List(m_eOurSide) ) {
			switch ( building.LevelObj ) {
			case ELevelObj.Castle:
			case ELevelObj.MainCamp:
				foreach ( WarriorInBuilding warriors in building.Soul.AllWarriorsWaiting.List ) {
					// HP is a fraction of the maximum, which is compared with
					// MinHPForHealthyWarrior.
					FixedPoint hp = warriors.HealthNow / warriors.HealthMax;
					// if one warrior still needs healing, return false
					if ( hp < Global.Consts.Battle.AI.Tactician.MinHPForHealthyWarrior && warriors.HealAtHome > 0f ) {
						return false;
					}
				}
				break;
			}
		}
		return true;
	}


    protected bool IsHomeLowOnHealth()
	{
		ELevelObj eBuilding = m_eOurSide == ESide.Order ? ELevelObj.Castle : ELevelObj.MainCamp;
		
		LevelObjModel building = m_battle.Game.World.LevelObjs.FindFirstLevelObj( eBuilding );
		if ( building != null ) {
			FixedPoint hp = building.HealthNow / building.HealthMax;	
			return hp <= Global.Consts.Battle.AI.Tactician.HomeLowOnHP;
		} else {
			// When our HQ is missing, home counts as low, so with intruders present the retreat
			// and heal logic treats this as an emergency.
			return true;
		}
	}
	
	
	protected int HaveTotalWarriorsCount()
	{
		int count = 0;
		
		if ( m_eOurSide == ESide.Order ) {
			count += m_battle.God.GetWarriorsTotalCount( EWarrior.Mercenary );
			count += m_battle.God.GetWarriorsTotalCount( EWarrior.Knight );
			count += m_battle.God.GetWarriorsTotalCount( EWarrior.Paladin );
		} else {
            count += m_battle.God.GetWarriorsTotalCount(EWarrior.Goblin);
            count += m_battle.God.GetWarriorsTotalCount(EWarrior.Orc);
            count += m_battle.God.GetWarriorsTotalCount(EWarrior.Mutant);
        }
        return count;
    }

    protected FixedPoint GetTotalWarriorsOnFieldHP()
    {
        FixedPoint count = 0f;

        foreach (WarriorModel warrior in m_battle.Game.World.Warriors.List(m_eOurSide))
        {
            count += warrior.HealthNow;
        }

        // count the warriors in the cages too
        if ( m_eOurSide == ESide.Order ) {
			foreach ( LevelObjModel cages in m_battle.Game.World.LevelObjs.List(ELevelObj.SlavesCage) ) {
				foreach ( WarriorInBuilding warrior in cages.Soul.AllWarriorsWaiting.List ) {
					count += warrior.HealthNow;
				}
				foreach ( WarriorInBuilding warrior in cages.Soul.AllWarriorsSpawning.List ) {
					count += warrior.HealthNow;
				}				
			}
		}
        return count;	
	}
	protected FixedPoint GetTotalEnemyBuildingsHP()
	{
		FixedPoint count = 0f;
		ESide eEnemySide = ItemDataManager.GetEnemySide( m_eOurSide );
		
        foreach (LevelObjModel building in m_battle.Game.World.LevelObjs.List(eEnemySide))
        {
            count += building.HealthNow;
        }
        return count;
    }


    /// <summary>
    /// checks against a timer
    /// </summary>

    protected bool IsAttackTooSoon()
	{
		// Stays true until InitialDelay seconds have built up in the phase. The phase only
		// advances while Update runs with NormalAI or DefensiveAI rules.
		return !m_initialWaitPhase.IsAtMax();
	}
	
	protected bool IsNowBestTimeToAttack()
	{
		// The side's best attack time: Day for Order, Night for the other side. It only counts
		// after the initial wait phase has filled.
		EDayTime evilCityTime = m_eOurSide == ESide.Order ? EDayTime.Noon : EDayTime.Night;
		bool b = ! IsAttackTooSoon() && m_battle.BattleTime.CurrentDayTime == evilCityTime;
		return b;
	}
	
	protected bool IsNowOKTimeToAttack()
	{
		EDayTime evilCityTime = m_eOurSide == ESide.Order ? EDayTime.Evening : EDayTime.Morning;

        bool b = false;
		// OK time is only the early part of the matching day phase. The window is Difficulty *
		// 0.25 of the phase value, so a higher difficulty gives a longer window.
		if ( m_battle.BattleTime.CurrentDayTime == evilCityTime && m_battle.BattleTime.DayTimePhase.Value < m_battle.Game.SharedState.Difficulty * 0.25f ) {
			b = true;
		}
		
		bool d = ! IsAttackTooSoon() && ( b );
		return d;
	}
	
	protected bool IsEnemyWeak()
	{
		FixedPoint fOurWarriorsHP = GetTotalWarriorsOnFieldHP();
		FixedPoint fEnemyBuildingsHP = GetTotalEnemyBuildingsHP();
		// Compares our total field and cage HP with the total HP of enemy buildings. If we have
		// more, the retreat is aborted.
		return fEnemyBuildingsHP < fOurWarriorsHP;
	}


    protected void TargetSomeEnemyBuildings()
    {
        // only for AI without "brains"
        if ( m_eRules != ERules.NormalAI || m_battle.BattleType != EBattleType.Normal ) {
            return;
        }

        ESide eEnemySide = ItemDataManager.GetEnemySide( m_eOurSide );

        int iTargetedBuildings = 0;

        // are we winning?
        bool bEnemiesInOurTerritory = m_battle.Game.World.Warriors.HaveEnemyWarriorsInOurTerritory( eEnemySide );
        if ( !bEnemiesInOurTerritory ) {

            int iTotalWarriors = HaveTotalWarriorsCount();
            if ( m_eOurSide == ESide.Order ) {
                // For Order, one is taken off per slave cage, so the count used here excludes
                // cage-linked warriors.
                iTotalWarriors -= m_battle.Game.World.LevelObjs.List( ELevelObj.SlavesCage ).Count;
            }

            if ( iTotalWarriors > 0 ) {
                // Targets grow with the square root of the army, divided by 3 and rounded: 36
                // warriors give round(6/3) = 2 and 9 warriors give round(1) = 1. With no
                // intruders, fewer than 3 warriors give round(<=0.58) = 0, and when intruders are
                // present the target count stays 0.
                iTargetedBuildings = Mathf.RoundToInt( Mathf.Pow(iTotalWarriors, 0.5f ) / 3 );
            }
        }

        // check how many buildings are targeted now?
        int iCurrentTargetedBuildings = m_battle.TargetingManager.EffectivellyRegularlyTargetedModelsCount( eEnemySide );

        // if we're targeting less than should be targeted
        if ( iTargetedBuildings > iCurrentTargetedBuildings ) {
            // choose a target building starting from our HQ
            ELevelObj hqTarget = m_eOurSide == ESide.Order ? ELevelObj.Castle : ELevelObj.MainCamp;
            LevelObjModel hqBuilding = m_battle.Game.World.LevelObjs.FindFirstLevelObj( hqTarget );

            if ( hqBuilding != null ) {
                LevelObjModel building = m_battle.World.LevelObjs.ChooseTargetBuilding( hqBuilding.Position, eEnemySide, null, false );
                if ( building != null && !building.EffectiveTargeted ) {
                    m_battle.TargetingManager.SetEffectiveTargeting( building, true );
                    iCurrentTargetedBuildings++;
                }
            }
        }

        // if we're targeting more than should be targeted
        if ( iCurrentTargetedBuildings > iTargetedBuildings ) {
            // untarget the first one unless its health is low
            LevelObjModel targetedBuilding = m_battle.TargetingManager.GetFirstTargetedModel( eEnemySide ) as LevelObjModel;
            if ( targetedBuilding != null ) {
                bool bIsHPLow = ( targetedBuilding.IsAlive && targetedBuilding.HealthNow <= targetedBuilding.HealthMax * Global.Consts.Battle.LevelObjs.LowHPMult);
                if ( !bIsHPLow ) {
                    m_battle.TargetingManager.SetEffectiveTargeting( targetedBuilding, false );
                    iCurrentTargetedBuildings--;
                }
            }
        }
    }



    protected bool AreWeAttackingLowHPbuilding()
    {
        foreach ( WarriorModel warrior in m_battle.Game.World.Warriors.List( m_eOurSide ) ) {
            if ( warrior.IsDead ) {
                continue;
            }

            if ( warrior.Soul.State != EWarriorState.Attacking ) {
                continue;
            }

            Model target = warrior.Soul.Target;
            if ( target == null || !( target is LevelObjModel ) ) {
                continue;
            }

            bool bIsHPLow = ( target.IsAlive && target.HealthNow <= target.HealthMax * Global.Consts.Battle.LevelObjs.LowHPMult );
            if ( bIsHPLow ) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// gets ticked by heartbeat
    /// </summary>

    public void Update( FixedPoint fDeltaTime )
	{
		// are we supposed to do something
		if ( m_eRules == ERules.SitInCastle || m_eRules == ERules.ForceAttacks ) {
			return; 
		}
		
		// increment the waiting phase
		m_initialWaitPhase.Increment( fDeltaTime, Global.Consts.Battle.AI.Tactician.InitialDelay );

		// real time logic during the battle
		if ( m_actionPhase.IncrementCycled( fDeltaTime, m_fActionDelay ) ) {
			ESide eEnemySide = ItemDataManager.GetEnemySide( m_eOurSide );
			
			switch ( m_eState ) {
                //-----------------------------------------------------------

                // waiting until enough warriors assemble at the her own home				
                case EState.WaitForArmyToAssemble: {
                        // are enemy warriors in our territory
                        bool enemyWarriors = m_battle.Game.World.Warriors.HaveEnemyWarriorsInOurTerritory( eEnemySide );

                        // check the total strength of our army
                        int armyStrength = m_battle.God.GetLiveWarriorsTotalStrength( m_eOurSide );

                        // check soul strength
                        int soulStrength = m_battle.Game.World.DeadWarriorSoulsManager.GetSoulStrength( m_eOurSide );

                        // get ready to attack if our army is stronger
                        if ( armyStrength > soulStrength || ( enemyWarriors && armyStrength > 0 ) ) {
                            m_eState = EState.WaitToAttack;
                        }
                    }
                    break;
                //-----------------------------------------------------------

                // we already have a formed an army, now we're waiting for the more opportune time
                case EState.WaitToAttack: {
                        // do we have building left to destroy?
                        bool bBuildingsLeft = m_battle.Game.World.LevelObjs.HasBuildingsLeft( eEnemySide );

                        // check if enemy has warriors in our base
                        bool bEnemyInOurTerritory = m_battle.Game.World.Warriors.HaveEnemyWarriorsInOurTerritory( eEnemySide );

                        // check if now is a good time or the enemy came down
                        bool bGoodTimeToAttack = IsNowBestTimeToAttack() || IsNowOKTimeToAttack();
                        bool bShouldSwitchToAttack = false;
                        // DefensiveAI only moves to attack when enemies are in our half, while
                        // NormalAI also attacks at a good time of day.
                        if ( ( m_eRules == ERules.NormalAI && bGoodTimeToAttack ) || bEnemyInOurTerritory ) {
                            bShouldSwitchToAttack = true;
                        }

                        // attack only if there are buildings left
                        if ( bShouldSwitchToAttack && bBuildingsLeft ) {
                            SwitchIntoAttackMode( bGoodTimeToAttack );
                        }
                        break;
                    }
                //-----------------------------------------------------------
                case EState.SpawnWarriorsForAttack: {
                        // counting the spawning warriors
                        int iSpawningWarriors = GetWarriorsAtHome( false );

                        // all warriors spawned, now wait for them to kill enemies
                        if ( iSpawningWarriors == 0 ) {
                            m_battle.BattleStatistics.PoisonedEnemiesOnThisAttack = 0;
                            m_eState = EState.WaitToRetreat;
                        }

                        // target more buildings if needed
                        TargetSomeEnemyBuildings();
                        break;
                    }
                //-----------------------------------------------------------
                //-----------------------------------------------------------

                // now send them and wait for either the enemy to start attacking our base or retreat after number of kills
                case EState.WaitToRetreat: {
                        // if no warriors were spawned, just switch to waiting for an army
                        if ( m_battle.God.HealthStatistics( m_eOurSide ).m_fSpawnedHP == 0 ) {
                            m_eState = EState.WaitForArmyToAssemble;
                            break;
                        }

                        // retreat if we did all the damage
                        FixedPoint fDamagePercent = m_battle.God.HealthStatistics( m_eOurSide ).m_fDamageHP /
                                                      m_battle.God.HealthStatistics( m_eOurSide ).m_fSpawnedHP;

                        bool bDamageDone = fDamagePercent >= m_fDamageDoneToRetreat;
                        // return if enemy came down to our base
                        bool bEnemyInOurTerritory = m_battle.Game.World.Warriors.HaveEnemyWarriorsInOurTerritory( eEnemySide );

                        // retreat if our base is low on hp
                        bool bRetreatBaseLow = IsHomeLowOnHealth() && bEnemyInOurTerritory;

                        // check if we're either really strong now or the enemy came down
                        bool bShouldAbortRetreat = false;
                        // Abort the retreat if a good attack time or an intruder comes before the
                        // damage goal is met, or at any time if the enemy is weak, a low-HP
                        // building is under attack, or home is failing while attacked.
                        if( ( ( ( m_eRules == ERules.NormalAI && ( 
                                IsNowBestTimeToAttack() || IsNowOKTimeToAttack() ) ) || bEnemyInOurTerritory ) && !bDamageDone ) || 
                                IsEnemyWeak() || AreWeAttackingLowHPbuilding() || bRetreatBaseLow ) {
                            bShouldAbortRetreat = true;
                        }

                        // should we retreat away or return to waiting at home?
                        if (!bShouldAbortRetreat) {
                            // Spawning is stopped on both retreat paths, so warriors stay in their
                            // buildings until the next SwitchIntoAttackMode.
                            m_battle.SetSpawningWarriors( m_eOurSide, false );

                            // Go straight to healing when the damage goal was not met or home is
                            // failing; only a finished attack waits for the warriors to come home
                            // first.
                            if (bDamageDone && !bRetreatBaseLow ) {
                                m_eState = EState.WaitForWarriorsToReturn;
                            } else {
                                m_eState = EState.WaitForWarriorsToHeal;
                            }
                        } else {
                            // we're not waiting and not retreating and should continue targeting buildings
                            TargetSomeEnemyBuildings();
                        }
                    }
                    break;
                //-----------------------------------------------------------

                // wait for all warriors to return home before switching to next state
                case EState.WaitForWarriorsToReturn: {
                        // check if any of our warriors left
                        if ( !HaveOurWarriorsOnField() ) {
                            m_eState = EState.WaitForWarriorsToHeal;
                        }
                    }
                    break;
                //-----------------------------------------------------------
                case EState.WaitForWarriorsToHeal: {
                        // return if enemy came down to our base
                        bool bEnemiesInOurBase = m_battle.Game.World.Warriors.HaveEnemyWarriorsInOurTerritory( eEnemySide );

                        // retreat if our base is low on hp
                        bool bRetreatBaseLow = IsHomeLowOnHealth() && bEnemiesInOurBase;

                        // Home is failing under attack, so start spawning again at once. The
                        // retreat goal is set to 1 after the switch so that it overrides the value
                        // the switch picks.
                        if ( bRetreatBaseLow ) {
                            SwitchIntoAttackMode( true );
                            m_fDamageDoneToRetreat = 1;

                        } else if ( !HaveOurWarriorsOnField() && AllWarriorsAtHomeHealthy() ) {
                            m_eState = EState.WaitForArmyToAssemble;
                        }
                    }
                    break;
                    //-----------------------------------------------------------
            }
		}
	}
	
	
	protected void SwitchIntoAttackMode( bool bNowIsBestTimeToAttack )
	{
		m_battle.SetSpawningWarriors( m_eOurSide, true );
		m_eState = EState.SpawnWarriorsForAttack;
		// The HP we send out sets the denominator of the retreat ratio, and damage is reset to 0
		// so the count starts again for this attack.
		m_battle.God.HealthStatistics( m_eOurSide ).m_fSpawnedHP = GetTotalWarriorsOnFieldHP();
		m_battle.God.HealthStatistics( m_eOurSide ).m_fDamageHP = 0f;
		if ( bNowIsBestTimeToAttack ) {
			// when we attack while being on our best time, destroy less of the enemy and retreat sooner
			
			// figure out how long we should enjoy our strength
			int iWarriorsAtHome = GetWarriorsAtHome( true );
			// The retreat goal at the best time depends on the home count: 4 or fewer use the Low
			// constant and 5 to 7 the High one. More than 7 pick a random value between Low and 1.
			if ( iWarriorsAtHome <= 4 ) {
				m_fDamageDoneToRetreat = Global.Consts.Battle.AI.Tactician.DamageDoneToRetreatLow;
			} else if ( iWarriorsAtHome <= 7 ) {
				m_fDamageDoneToRetreat = Global.Consts.Battle.AI.Tactician.DamageDoneToRetreatHigh;
			} else {
				m_fDamageDoneToRetreat = UnityEngine.Random.Range( Global.Consts.Battle.AI.Tactician.DamageDoneToRetreatLow.ToFloat(), 1f );
			}
		} else {
			// otherwise retreat after the default amount of damage
			m_fDamageDoneToRetreat = Global.Consts.Battle.AI.Tactician.DamageDoneToRetreatDefault;
		}		
	}

}
