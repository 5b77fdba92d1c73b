/// <summary>
/// postUpdate and performRequest return void, so request results never come back through this
/// contract.
/// </summary>
public interface ITwitterWrapper
{
    void postUpdate(string update);
    void showLoginDialog();
    bool isLoggedIn();
    void init(string consumerKey, string consumerSecret);
    void performRequest(string methodType, string path, System.Collections.Generic.Dictionary<string, string> parameters);

    // The obfuscated copy of this interface (A.IQ) names them C (isLoggedIn), D (postUpdate), E (showLoginDialog).
    bool C() { return isLoggedIn(); }
    void D(string update) { postUpdate(update); }
    void E() { showLoginDialog(); }
}
