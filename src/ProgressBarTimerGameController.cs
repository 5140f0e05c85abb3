/*
 * Drives the level's progress bar from LevelController time. Start picks the bonus exercise time
 * or the normal game time as the full length, passes it to the bar, and shows or hides the bar.
 * Update follows changes to showProgress and sets the bar's size to time left divided by that full
 * length.
 */
using UnityEngine;

public class ProgressBarTimerGameController : MonoBehaviour
{
    public GameObject Level;

    private LevelController lvlController;

    private float progress;

    public bool showProgress = true;

    public float startTime;

    private bool actualShowProgress;

    // Use this for initialization
    void Start()
    {
        lvlController = Level.GetComponent<LevelController>();

        // level5Bonus chooses which pair of total and remaining time fields is read here and in
        // Update.
        startTime = (lvlController.level5Bonus) ? lvlController.timelevel5BonusExercise : lvlController.timeGame;

        lvlController.menuGames.menuGamesPanelGame.progressBarGame.timeValue = startTime;

        actualShowProgress = showProgress;

        CheckViewProgress();
    }

    void CheckViewProgress()
    {
        if (actualShowProgress)
        {
            lvlController.menuGames.menuGamesPanelGame.progressBarGame.gameObject.SetActive(true);
        }
        else
        {
            lvlController.menuGames.menuGamesPanelGame.progressBarGame.gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (showProgress != actualShowProgress)
        {
            actualShowProgress = showProgress;

            CheckViewProgress();
        }

        if (showProgress)
        {
            // The bar is refreshed unless the level is waiting to finish and has not yet finished.
            if (!lvlController.waitToFinish || lvlController.finished)
            {
                // Fraction of time remaining: 15 s left of 60 gives 0.25.
                progress = ((lvlController.level5Bonus) ? lvlController.timeLeftlevel5BonusExercise : lvlController.timeLeft) / startTime;

                if (progress < 0)
                {
                    progress = 0;
                }

                lvlController.menuGames.menuGamesPanelGame.progressBarGame.pBar.size = ((lvlController.level5Bonus) ? lvlController.timeLeftlevel5BonusExercise : lvlController.timeLeft) / startTime;
            }
        }


    }

    

    public void ResetProgressTime()
    {
        // Switches to the bonus exercise time whatever level5Bonus is.
        startTime = lvlController.timelevel5BonusExercise;

        lvlController.menuGames.menuGamesPanelGame.progressBarGame.timeValue = startTime;
    }

}
