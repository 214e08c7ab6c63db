// Stands in for the Facebook plugin: a local session that login and logout turn on and off.
public static class FacebookAndroid
{
	static bool sesion;

	public static void login() { sesion = true; }
	public static void logout() { sesion = false; }
	public static bool isSessionValid() { return sesion; }
}
