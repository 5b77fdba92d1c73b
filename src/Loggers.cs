using UnityEngine;

/// <summary>
/// The two loggers the code picks from: Null drops every message, Debug writes to the engine log.
/// </summary>
public static class Loggers
{
    public static readonly ILogger Null = new NullLogger();

    public static readonly ILogger Debug = new DebugLogger();

    private sealed class NullLogger : ILogger
    {
        public void Log(object message) { }
        public void LogError(object message) { }
        public void LogWarning(object message) { }
    }

    private sealed class DebugLogger : ILogger
    {
        public void Log(object message) { UnityEngine.Debug.Log(message); }
        public void LogError(object message) { UnityEngine.Debug.LogError(message); }
        public void LogWarning(object message) { UnityEngine.Debug.LogWarning(message); }
    }
}
