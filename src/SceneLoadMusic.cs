/*
 * Looks up the AudioManager on the object named SoundManagerBackGround, registers the Siguiente
 * and Anterior effects and the login music on it, then starts playing the music.
 */
using UnityEngine;

public class SceneLoadMusic : MonoBehaviour {

    public AudioClip SiguienteSound;
    public AudioClip AnteriorSound;
    public AudioClip MusicaLogin;
    // Use this for initialization
    void Start () {

        GameObject mymManager = GameObject.Find("SoundManagerBackGround");
        mymManager.GetComponent<AudioManager>().AddFX("Siguiente", SiguienteSound, 1.0f);
        mymManager.GetComponent<AudioManager>().AddFX("Anterior", AnteriorSound, 1.0f);
        mymManager.GetComponent<AudioManager>().AddMusica(MusicaLogin);
        mymManager.GetComponent<AudioManager>().PlayMusica();
    }
	



}
