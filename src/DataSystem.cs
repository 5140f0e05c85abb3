/// <summary>
/// The player's data for the session: login and token, the session credentials the cover logs in
/// with, the family account (userManager) and the current child profile (_enanoActual), the level
/// reached in the chosen game (_level) and the level being played (_levelActualPlay).
/// PlayerController saves and loads it.
/// </summary>
public class DataSystem
{
	//**********
	// ATTRIBUTES
	//**********
	public string usernameSession = string.Empty;
	public string passwordSession = string.Empty;
	public string _access_token;
	public bool _login;
	// True when the login is a family account holding several child profiles.
	public bool loginUserManager;
	public ObjectUserManager userManager = new ObjectUserManager();
	public Enano _enanoActual = new Enano();
	public int _level = 1;
	public int _levelActualPlay = 1;
	// Key and value a mobile operator leaves for the registration (read from the Android plugin).
	public string keyMobileStore = string.Empty;
	public string valueMobileStore = string.Empty;
	// Asset bundle version of each course as the server gives it (GetUserInfo); -1 while unknown.
	public int bundleVersionPrimaryServer = -1;
	public int bundleVersionSecondaryServer = -1;
	public int bundleVersionThirdServer = -1;
	public int bundleVersionFourthServer = -1;
	public int bundleVersionFifthServer = -1;
	public int bundleVersionSixthServer = -1;

	//**********
	// GETTER AND SETTER
	//**********
	// The versions the bundle checks compare the cache with: the last ones the server gave.
	public int bundleVersionPrimaryCache { get { return bundleVersionPrimaryServer; } }
	public int bundleVersionSecondaryCache { get { return bundleVersionSecondaryServer; } }
	public int bundleVersionThirdCache { get { return bundleVersionThirdServer; } }
	public int bundleVersionFourthCache { get { return bundleVersionFourthServer; } }
	public int bundleVersionFifthCache { get { return bundleVersionFifthServer; } }
	public int bundleVersionSixthCache { get { return bundleVersionSixthServer; } }

	//**********
	// METHODS
	//**********
	/// <summary>
	/// True when a mobile operator left a key and value for a registration not yet done.
	/// </summary>
	public bool IsMobileOperatorPendingRegister()
	{
		return !keyMobileStore.Equals(string.Empty) && !valueMobileStore.Equals(string.Empty);
	}
}
