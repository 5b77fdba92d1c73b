/*
 * Reads the mission list for the player's side and current map from the shared state, and reports
 * each mission's state on demand without storing any of it. GetState chooses a measure for each
 * mission kind: warrior totals, own level-object counts, battle statistics or days elapsed. It
 * then passes that measure to AtLeast or AtMost, whose result depends on victory.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Judges the current map's missions (also named ZJ) against what has happened in this battle.
/// Counting missions complete once their count is reached; "without" and "less than" missions
/// fail as soon as they are broken and complete with the victory; missions whose measure the
/// battle does not keep stay in progress.
/// </summary>
public class MissionTracker
{
    public enum MissionState
    {
        InProgress,
        Completed,
        Failed
    }

    protected Battle m_battle;

    public MissionTracker(Battle battle)
    {
        m_battle = battle;
    }

    protected List<Mission> Missions
    {
        get
        {
            SharedState state = m_battle.Game.SharedState;
            // The side picks between the Chaos and Order lists, and the map number indexes into
            // the chosen one.
            List<MissionList> lists = state.Side == ESide.Chaos ? state.ChaosMissionLists : state.OrderMissionLists;
            return lists[state.MapNumber].Missions;
        }
    }

    public int Count()
    {
        // The count is capped per battle; for example, 5 missions with a cap of 3 give 3. Get
        // itself applies no cap.
        return Math.Min(Missions.Count, Global.Consts.Battle.Missions.MissionsPerBattle);
    }

    public Mission Get(int nIndex)
    {
        return Missions[nIndex];
    }

    /// <summary>
    /// The first mission is the map's main objective.
    /// </summary>
    public bool IsPrimaryComplete()
    {
        // The Count check keeps GetState(0) from being reached when there are no missions.
        return Count() > 0 && GetState(0) == MissionState.Completed;
    }

    protected bool IsVictory()
    {
        // Counts as victory only once the battle is over and the last game was recorded as a
        // victory.
        return m_battle.IsInGameOverState() && m_battle.Game.SharedState.LastGame == ELastGame.Victory;
    }

    protected MissionState AtLeast(int nValue, int nCount)
    {
        // Never reports Failed; it stays InProgress until the count is reached.
        return nValue >= nCount ? MissionState.Completed : MissionState.InProgress;
    }

    protected MissionState AtMost(int nValue, int nCount)
    {
        // Fails as soon as the count is exceeded; otherwise it waits for victory. For example,
        // with a count of 2, a value of 3 fails, and a value of 2 stays InProgress until the win.
        if (nValue > nCount)
        {
            return MissionState.Failed;
        }
        return IsVictory() ? MissionState.Completed : MissionState.InProgress;
    }

    protected int CountOwnLevelObjs(ELevelObj eLevelObj)
    {
        Measure fUnused = (Measure)0;
        // The delta written through the ref parameter is discarded; only the returned count is
        // used.
        return m_battle.CountLevelObjsWithDelta(eLevelObj, m_battle.Game.SharedState.Side, ref fUnused);
    }

    protected int CountWarriors(EWarrior eWarrior)
    {
        return m_battle.God.GetWarriorsTotalCount(eWarrior);
    }

    public MissionState GetState(int nIndex)
    {
        Mission mission = Get(nIndex);
        BattleStats stats = m_battle.BattleStatistics;
        int nCount = mission.Count;
        switch (mission.Mission)
        {
        case EMission.DestroyAllBuildings:
            // Completes with the victory alone and cannot fail.
            return IsVictory() ? MissionState.Completed : MissionState.InProgress;
        case EMission.BuyMercenaries: return AtLeast(CountWarriors(EWarrior.Mercenary), nCount);
        case EMission.BuyKnights: return AtLeast(CountWarriors(EWarrior.Knight), nCount);
        case EMission.BuyPaladins: return AtLeast(CountWarriors(EWarrior.Paladin), nCount);
        case EMission.BuyGoblins: return AtLeast(CountWarriors(EWarrior.Goblin), nCount);
        case EMission.BuyOrcs: return AtLeast(CountWarriors(EWarrior.Orc), nCount);
        case EMission.BuyMutants: return AtLeast(CountWarriors(EWarrior.Mutant), nCount);
        case EMission.LevelUpWarriors: return AtLeast(stats.LevelUps, nCount);
        case EMission.BuildCottages: return AtLeast(CountOwnLevelObjs(ELevelObj.Cottage), nCount);
        case EMission.BuildTemples: return AtLeast(CountOwnLevelObjs(ELevelObj.Temple), nCount);
        case EMission.BuildGuardTowers: return AtLeast(CountOwnLevelObjs(ELevelObj.GuardTower), nCount);
        case EMission.BuildSlaughterhouses: return AtLeast(CountOwnLevelObjs(ELevelObj.Slaughterhouse), nCount);
        case EMission.BuildSlaveCages: return AtLeast(CountOwnLevelObjs(ELevelObj.SlavesCage), nCount);
        case EMission.BuildScoutTowers: return AtLeast(CountOwnLevelObjs(ELevelObj.ScoutTower), nCount);
        case EMission.DestroyLessBuildings: return AtMost(stats.EnemyBuildingsDestroyed, nCount);
        case EMission.UseSpells: return AtLeast(stats.SpellsUsed, nCount);
        case EMission.UseEnchants: return AtLeast(stats.EnchantmentsUsed, nCount);
        case EMission.DontLoseBuildings: return AtMost(stats.OwnBuildingsLost, 0);
        case EMission.WinWithoutMercenaries: return AtMost(CountWarriors(EWarrior.Mercenary), 0);
        case EMission.WinWithoutKnights: return AtMost(CountWarriors(EWarrior.Knight), 0);
        case EMission.WinWithoutPaladins: return AtMost(CountWarriors(EWarrior.Paladin), 0);
        case EMission.WinWithoutGoblins: return AtMost(CountWarriors(EWarrior.Goblin), 0);
        case EMission.WinWithoutOrcs: return AtMost(CountWarriors(EWarrior.Orc), 0);
        case EMission.WinWithoutMutants: return AtMost(CountWarriors(EWarrior.Mutant), 0);
        case EMission.BuyLessWarriors: return AtMost(stats.WarriorsBought, nCount);
        case EMission.BuildLessBuildings: return AtMost(stats.BuildingsBought, nCount);
        // Allows at most one elapsed day, so a win on day 2 fails.
        case EMission.WinInOneDay: return AtMost(m_battle.BattleTime.DaysInGame, 1);
        case EMission.WinFast:
        // Both kinds fail once the battle's days exceed the mission count.
        case EMission.DestroyFast: return AtMost(m_battle.BattleTime.DaysInGame, nCount);
        case EMission.KillEnemies: return AtLeast(stats.Kills, nCount);
        case EMission.DontBuyWarriors: return AtMost(stats.WarriorsBought, 0);
        default:
            // Mission kinds not listed here never complete or fail.
            return MissionState.InProgress;
        }
    }

}
