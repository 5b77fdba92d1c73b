/*
 * Runs one stage at a time against the game's world, advancing it with clamped timesteps.
 * SwitchToStage queues a stage and applies any pending side change; the switch happens at once if
 * no stage is running, otherwise at the end of the next Update. A switch cleans up the old stage,
 * resets the world, sets up the new stage and runs it through two tiny updates.
 */
using UnityEngine;


public class StageManager {
    private readonly Game m_game;
    private Stage m_stageNext;

    public Stage StageCurrent {get; private set;}

    private float m_fDeltaTime;
    /// <summary>
    /// True at start and after every switch, so the next Update discards one frame's delta.
    /// </summary>
    private bool m_bSetDeltaTimeToZero = true;

    public StageManager(Game game) {
      m_game = game;
    }

    public void SwitchToStage(Stage stage) {
      m_stageNext = stage;

      // A pending side is applied when a stage is queued, then cleared so it applies once.
      if (m_game.SharedState.NextSide != ESide.Unknown) {
        m_game.SharedState.Side = m_game.SharedState.NextSide;
        m_game.SharedState.NextSide = ESide.Unknown;
      }
      if (StageCurrent == null) {
        SwitchToNextStage();
      }
    }
    public void CleanupCurrentStage() {
      if (StageCurrent != null) {
        StageCurrent.CleanupWorld(m_game.World);
      }  
    }

    private void SwitchToNextStage() {
      CleanupCurrentStage();

      StageCurrent = m_stageNext;
      m_stageNext = null;
      StageCurrent.Game = m_game;
      m_game.ResetWorld();
      StageCurrent.SetupWorld(m_game.World);
      StageCurrent.UpdateWorld(m_game.World, (FixedPoint)0.001f);
      StageCurrent.UpdateWorld(m_game.World, (FixedPoint)0.001f);
      m_bSetDeltaTimeToZero = true;
    }

    public void Update() {
      // No need for max sim rate unless we're running a lot faster than 120fps.
      const float fMaxSimRate = 120f;
      FixedPoint fixedMinTimestep = (FixedPoint)(1f / fMaxSimRate);
      // This is a very large timestep. We wouldn't want a giant timestep to cause the game to do anything bad.
      FixedPoint fixedMaxTimestep = (FixedPoint)1f;
      
      float fFrameDeltaTime = Time.deltaTime;
      if (m_bSetDeltaTimeToZero) {
        fFrameDeltaTime = 0f;
        m_bSetDeltaTimeToZero = false;
      }

      // Time builds up until it reaches the 1/120 s minimum; a step uses at most 1 s and the rest
      // carries over, so 2.5 s pending runs 1 s now and keeps 1.5 s.
      m_fDeltaTime += fFrameDeltaTime;
      FixedPoint timestep = MathFixed.Min((FixedPoint)m_fDeltaTime, fixedMaxTimestep);

      if (StageCurrent != null && timestep >= fixedMinTimestep) {
        m_fDeltaTime -= timestep.ToFloat();
        StageCurrent.UpdateWorld(m_game.World, timestep);
      }

      // The second check keeps a stage that is already running from being switched to again.
      if (m_stageNext != null && m_stageNext != StageCurrent) {
        SwitchToNextStage();
      }
    }
}
