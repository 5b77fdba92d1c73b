/*
 * No-op ITwitterWrapper: every method is empty and isLoggedIn always returns false.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class NullTwitterWrapper : ITwitterWrapper
	{
	public NullTwitterWrapper()
		{
		}
		
	public bool isLoggedIn()
		{
		return false;
		}

	public void postUpdate(string update)
		{
		}

	public void showLoginDialog()
		{
		}

	public void init(string consumerKey, string consumerSecret)
		{
		}

	public void performRequest(string methodType, string path, Dictionary<string,string> parameters)
		{
		}
	}
