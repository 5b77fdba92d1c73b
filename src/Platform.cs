using UnityEngine;

/// <summary>
/// Which platform the game runs on, read from the engine at the time of the call.
/// </summary>
public static class Platform
{
	public static bool IsUnityEditor
	{
		get { return Application.isEditor; }
	}

	public static bool IsUnityAndroid
	{
		get { return Application.platform == RuntimePlatform.Android; }
	}

	public static bool IsUnityIPhone
	{
		get { return Application.platform == RuntimePlatform.IPhonePlayer; }
	}

	public static bool IsUnityStandaloneWin
	{
		get { return Application.platform == RuntimePlatform.WindowsPlayer; }
	}

	public static bool IsUnityWebPlayer
	{
		get { return Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer; }
	}

	/// <summary>The engine has no Windows Store player value, so this is never the platform.</summary>
	public static bool IsUnityMetro
	{
		get { return false; }
	}

	/// <summary>The engine has no Windows Phone 8 player value, so this is never the platform.</summary>
	public static bool IsUnityWP8
	{
		get { return false; }
	}
}
