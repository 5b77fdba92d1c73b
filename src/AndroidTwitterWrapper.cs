using UnityEngine;
using Prime31;
using System.Collections.Generic;

/// <summary>
/// Passes each Twitter call straight to the Prime31 TwitterAndroid plugin. The login dialog always
/// gets false, and init adds the fixed third argument "twitterplugin".
/// </summary>
public class AndroidTwitterWrapper : ITwitterWrapper
	{
	public AndroidTwitterWrapper()
		{
		}

	public bool isLoggedIn()
		{
		return TwitterAndroid.isLoggedIn();
		}

	public void postUpdate(string update)
		{
		TwitterAndroid.postStatusUpdate(update);
		}

	public void showLoginDialog()
		{
		TwitterAndroid.showLoginDialog(false);
		}

	public void init(string consumerKey, string consumerSecret)
		{
		TwitterAndroid.init(consumerKey, consumerSecret, "twitterplugin");
		}

	public void performRequest(string methodType, string path, Dictionary<string,string> parameters)
		{
		TwitterAndroid.performRequest(methodType, path, parameters);
		}
	}
