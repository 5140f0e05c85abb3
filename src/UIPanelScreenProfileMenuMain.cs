/// <summary>
/// Screens of the profile scene (MenuManagerUISceneManagerProfile.ChangeScreen).
/// </summary>
public enum UIPanelScreenProfileMenuMain
{
	Home,
	MyAccount,
	NewProfile,
	EditProfile
}
