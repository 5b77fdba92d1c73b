/// <summary>
/// Messages are typed as object, so any value can be logged at each level.
/// </summary>
public interface ILogger
{
    void Log(object message);
    void LogError(object message);
    void LogWarning(object message);
}
