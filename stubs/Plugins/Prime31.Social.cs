// Stands in for the Prime31 social plug-ins (Facebook, Twitter): the player is never logged in, requests fail.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public enum HTTPVerb
	{
		GET,
		POST,
		DELETE
	}

	public enum FacebookSessionDefaultAudience
	{
		None,
		OnlyMe,
		Friends,
		Everyone
	}

	public class P31Error
	{
		public string message;

		public P31Error(string message)
		{
			this.message = message;
		}

		public override string ToString()
		{
			return message;
		}
	}
}

/// <summary>No session: every request answers with an error.</summary>
public class Facebook
{
	public static readonly Facebook instance = new Facebook();

	private const string NotLoggedIn = "Not logged in to Facebook";

	public void graphRequest(string graphPath, Prime31.HTTPVerb httpMethod, Action<string, object> completionHandler)
	{
		graphRequest(graphPath, httpMethod, null, completionHandler);
	}

	public void graphRequest(string graphPath, Prime31.HTTPVerb httpMethod, Dictionary<string, object> parameters, Action<string, object> completionHandler)
	{
		if (completionHandler != null)
		{
			completionHandler(NotLoggedIn, null);
		}
	}

	public void postImage(byte[] image, string message, Action<string, object> completionHandler)
	{
		if (completionHandler != null)
		{
			completionHandler(NotLoggedIn, null);
		}
	}
}

/// <summary>Session events; the stand-in never raises them.</summary>
public static class FacebookManager
{
	public static event Action sessionOpenedEvent;
	public static event Action reauthorizationSucceededEvent;
	public static event Action<Prime31.P31Error> loginFailedEvent;
	public static event Action<Prime31.P31Error> reauthorizationFailedEvent;

	internal static void RaiseLoginFailed(Prime31.P31Error error)
	{
		if (loginFailedEvent != null)
		{
			loginFailedEvent(error);
		}
	}

	internal static void RaiseReauthorizationFailed(Prime31.P31Error error)
	{
		if (reauthorizationFailedEvent != null)
		{
			reauthorizationFailedEvent(error);
		}
	}
}

/// <summary>Login and session state through the game's own binding; the stand-in has no session.</summary>
public interface IFacebookBinding
{
	bool IsSessionValid();
	object GetSessionPermissions();
	void LoginWithReadPermissions(string[] permissions);
	void ReauthorizeWithPublishPermissions(string[] permissions, Prime31.FacebookSessionDefaultAudience defaultAudience);
}

/// <summary>The session binding the game hands to its server communication: never a valid session; a login fails.</summary>
public class FacebookBinding : IFacebookBinding
{
	public bool IsSessionValid()
	{
		return false;
	}

	public object GetSessionPermissions()
	{
		return new List<object>();
	}

	public void LoginWithReadPermissions(string[] permissions)
	{
		FacebookManager.RaiseLoginFailed(new Prime31.P31Error("Facebook is not available"));
	}

	public void ReauthorizeWithPublishPermissions(string[] permissions, Prime31.FacebookSessionDefaultAudience defaultAudience)
	{
		FacebookManager.RaiseReauthorizationFailed(new Prime31.P31Error("Facebook is not available"));
	}
}

/// <summary>Never logged in; a login attempt fails.</summary>
public static class TwitterAndroid
{
	public static bool isLoggedIn()
	{
		return false;
	}

	public static void init(string consumerKey, string consumerSecret, string pluginName)
	{
	}

	public static void showLoginDialog(bool useExternalBrowserForAuthentication)
	{
		TwitterManager.RaiseLoginFailed("Twitter is not available");
	}

	public static void postStatusUpdate(string status)
	{
	}

	public static void performRequest(string methodType, string path, Dictionary<string, string> parameters)
	{
	}
}

/// <summary>Login events; a login never succeeds.</summary>
public static class TwitterManager
{
	public static event Action<string> loginSucceededEvent;
	public static event Action<string> loginFailedEvent;

	internal static void RaiseLoginFailed(string error)
	{
		if (loginFailedEvent != null)
		{
			loginFailedEvent(error);
		}
	}
}
