/// <summary>
/// Messages are typed as object, so any value can be logged at each level.
/// </summary>
public interface ILogger
{
    void Log(object message);
    void LogError(object message);
    void LogWarning(object message);

    // The obfuscated name of this interface (JM) calls them C, D and E.
    void C(object message) { Log(message); }
    void D(object message) { LogError(message); }
    void E(object message) { LogWarning(message); }
}
