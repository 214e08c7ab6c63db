/// <summary>
/// Signs the player in and out of Facebook through the plugin.
/// </summary>
public static class FacebookTacoManager
{
    public static void Login()
    {
        FacebookAndroid.login();
    }

    public static void Logout()
    {
        FacebookAndroid.logout();
    }
}
