/*
 * Handles a tap on a subject button: it plays the press animation and a sound, stores the chosen
 * subject in GamesManager, reloads that subject's games and opens the games panel.
 */
using UnityEngine;

public class ButtomControllerSubjects : MonoBehaviour {

	public MenuUIManager menuUIManager;
	public GamesManager.Asignaturas TipoAsignaturaActual = GamesManager.Asignaturas.Ingles;

    private void OnMouseDown()
    {
        if(GUIUtility.hotControl == 0 && !MenuUIManager.showHelp)
        {
			// Two tweens give a quick shrink to 0.33 and a return to 0.36 after 0.1 s.
			LeanTween.scale (gameObject, new Vector3 (0.33f, 0.33f, 0.33f), 0.1f).setEase (LeanTweenType.easeOutExpo);
			LeanTween.scale (gameObject, new Vector3 (0.36f, 0.36f, 0.36f), 0.1f).setDelay (0.1f);

			if (menuUIManager.audioManager != null) {
				menuUIManager.audioManager.PlayFX ("Siguiente");
			}

			// Stored as the integer value of the enum, next to the course chosen earlier.
			GamesManager.getInstance ().SubjectSelect = (int)TipoAsignaturaActual;

            GamesManager.getInstance().GetGamesSubject();
            menuUIManager.ShowPanelGames();
        }
    }
}
