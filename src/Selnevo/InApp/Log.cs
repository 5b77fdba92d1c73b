namespace Selnevo.InApp
{
	/// <summary>
	/// The in-app layer's log: any method taking the message (Global.Log is the one used), with
	/// Debug, Error and Warning called on it.
	/// </summary>
	public delegate void Log(string message);

	public static class LogLevels
	{
		public static void Debug(this Log log, string message)
		{
			log(message);
		}

		public static void Error(this Log log, string message)
		{
			log("Error: " + message);
		}

		public static void Warning(this Log log, string message)
		{
			log("Warning: " + message);
		}
	}
}
