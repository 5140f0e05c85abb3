/*
 * Drives the pause panel that MenuGames opens for GamePausa. Its buttons resume play, reset or
 * leave the level, and toggle sound effects and music in SystemConfig. Each path that loads a
 * scene first unpauses or restores Time.timeScale, since the time scale carries over between
 * scenes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuGamesPanelPause : PanelFragmentManagerMenuGames
{
    [Header("Panel Game Pause")]
    public GameObject geButtonLevels;
    public GameObject geButtonReset;
    public Sprite sprtButtonSoundOn;
    public Sprite sprtButtonSoundOff;
    public Sprite sprtButtonMusicOn;
    public Sprite sprtButtonMusicOff;
    public Text labelTitle;
    public GameObject geSubjectAndCourse;
    public Image buttonImageSound;
    public Image buttonImageMusic;

    public override void ShowPanel()
    {
        // The levels button appears only outside Freemium and off the GamesDrop platform. Freemium
        // builds also show the reset button, while other builds leave it as set in the scene.
        if (SystemConfig.getInstance().modeCompile != SystemConfig.ModeCompile.Freemium)
        {
            if (SystemConfig.getInstance().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.GamesDrop)
            {
                geButtonLevels.SetActive(true);
            }
            else
            {
                geButtonLevels.SetActive(false);
            }
        }
        else
        {
            geButtonLevels.SetActive(false);
            geButtonReset.SetActive(true);
        }
    }
    
    public void BackHomeGameCenter()
    {
        menuGames.geSoundManagerBackGround.GetComponent<AudioManager>().PlayFX("Anterior");
        // Developer-levels mode reloads the current scene instead of leaving it.
        if (!SystemConfig.getInstance().ModeDeveloperLevels)
        {
            menuGames.ExitGame();
        }
        else
        {
            menuGames.SetPause(false);
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    public void OnClickLevels()
    {
        menuGames.SetPause(false);
        if (!SystemConfig.getInstance().ModeDeveloperLevels)
        {
            SceneManager.LoadScene("SceneLevels");
        }
        else
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    public void OnClickPlay()
    {
        // ChangeScreen(Game) hides this panel, shows the game panel without reinitialising it and
        // unpauses.
        menuGames.ChangeScreen(StatusMenuGames.Game);
    }

    public void OnClickReset()
    {
        // Restored directly because WaitForSeconds runs on scaled time and would never finish at a
        // time scale of 0.
        Time.timeScale = 1;
        StartCoroutine(WaitToRestartGame(0.5f));
    }

    IEnumerator WaitToRestartGame(float secs)
    {
        yield return new WaitForSeconds(secs);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void OnClickSound()
    {
        // The setting is toggled only when GUI touch is allowed, but the icon is refreshed to the
        // current setting either way.
        if (!SystemConfig.getInstance().DisableTouchOnGUI)
        {
            SystemConfig.getInstance().SoundFXActivos = !SystemConfig.getInstance().SoundFXActivos;
        }
        
        if (!SystemConfig.getInstance().SoundFXActivos)
        {
            buttonImageSound.sprite = sprtButtonSoundOff;
        }
        else
        {
			buttonImageSound.sprite = sprtButtonSoundOn;
        }
    }

    public void OnClickMusic()
    {
        SystemConfig.getInstance().MusicaActiva = !SystemConfig.getInstance().MusicaActiva;

        if (!SystemConfig.getInstance().MusicaActiva)
        {
			buttonImageMusic.sprite = sprtButtonMusicOff;
        }
        else
        {
			buttonImageMusic.sprite = sprtButtonMusicOn;
        }
    }
    
  
}
