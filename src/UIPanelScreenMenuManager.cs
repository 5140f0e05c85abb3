/// <summary>
/// Panels of the main menu (MenuUIManager.ChangePanel): the courses (planets), the subjects of the
/// opened course, the games of a subject, and none while a new medal is shown.
/// </summary>
public enum UIPanelScreenMenuManager
{
	Planets,
	Subjects,
	Games,
	NuevaMedalla
}
