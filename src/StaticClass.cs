/// <summary>
/// Holds a shared format string showing FPS with two decimal places.
/// </summary>
public static class StaticClass {
    public static string m_strFPSFormat = "FPS: {0:0.00}";
}
