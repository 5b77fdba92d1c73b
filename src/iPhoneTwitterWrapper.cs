/*
 * Implements the Twitter wrapper interface without effect: the user always appears logged out, and
 * initialisation, login, posting and requests do nothing.
 */
using System.Collections.Generic;

public class iPhoneTwitterWrapper : ITwitterWrapper
{
    public iPhoneTwitterWrapper()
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
    public void performRequest(string methodType, string path, Dictionary<string, string> parameters)
    {
    }
}
