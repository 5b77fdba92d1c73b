using System;

/// <summary>SafeRaise: A.EM.C (raise when anyone listens) under the descriptive name.</summary>
public static class EventLetters
{
	public static void SafeRaise(this EventHandler handler, object sender)
	{
		A.EM.C(handler, sender);
	}
}
