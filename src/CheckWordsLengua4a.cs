/*
 * Checks a tapped word against a play's list of accepted answers and animates the result.
 * CheckingWords reads the word's TextMesh text and normalises both it and each answer with
 * CleaningWords before comparing them with StringCompare.IsEqual. Each match makes the word hop,
 * tints it, attaches an Eyes object chosen by the play's id and spawns geDespertar. With no match
 * the word turns black, geHojasError is spawned and the word shakes. Sounds go through the
 * AudioManager that Start finds by name, so Start must run before the first check.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
public class CheckWordsLengua4a : MonoBehaviour
{
    public GameObject Adj;
    public GameObject Sust;
    public GameObject Agudas;
    public GameObject Llanas;
    public GameObject Esdr;
    public GameObject Acent;
    public GameObject geDespertar;
    public GameObject geHojasError;

    private GameObject Eyes;

    private bool checking = false;
    private bool wordFound = false;

    private AudioManager audioManager;

    private void Start() {
        audioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
    }

    /// <summary>
    /// Returns true when at least one answer matches and false otherwise, and returns false at once
    /// while the checking flag is set. The loop does not stop at the first match, so an answer
    /// listed twice runs the hop, paint and effect twice.
    /// </summary>
    public bool CheckingWords(GameObject ge ,JugadaRespuestasLengua4a jugadasDelTexto)
    {
        if(!checking){
            checking = true;
            string tempWord = CleaningWords(ge.GetComponent<TextMesh>().text);
            for (int i = 0; i < jugadasDelTexto.respuestas.Count; i++){                
                string compareWord = CleaningWords(jugadasDelTexto.respuestas[i]);
                if (StringCompare.IsEqual(tempWord, compareWord)) {
                    Despertar(ge);
                    Painting(ge, jugadasDelTexto.id);
                    Instantiator.getInstance().InstantiateObjectAtPosition(geDespertar, ge.transform.position);
                    wordFound = true;
                }
            }   
            if (!wordFound){
                BadAnimation(ge);
            }
            checking = false;

            // wordFound is cleared on both exits so the next call starts from false.
            if(wordFound){
                wordFound = false;
                return true;
            }
            wordFound = false;
            return false;
        }
        return false;
    }

    /// <summary>
    /// Lowercases the text, splits it on the characters in seps and keeps the first piece, or the
    /// second when the text starts with a separator. Example: "¡Hola!" splits into "", "hola", ""
    /// and gives "hola", and "casa," gives "casa". Only one leading separator is skipped, so "(¡sí"
    /// gives an empty string. Spaces are not separators, so "dos casas" stays whole.
    /// </summary>
    private string CleaningWords(string word, bool lvl4 = false)
    {
        word = word.ToLower();
        string[] wordsSeparated = new string[word.Length];
        char[] seps = { ',', '.', ':', ';', '(', ')', '!', '¡'};
        wordsSeparated = word.Split(seps);
        if (StringCompare.IsEqual(wordsSeparated[0],string.Empty) && wordsSeparated.Length > 1) {
            
            wordsSeparated[0] = wordsSeparated[1];
        }
        return wordsSeparated[0].ToLower();
    }

    #region Animations
    /// <summary>
    /// Hop timeline with t1 = 0.1 s and t2 = 0.2 s: a 0.05 dip and squash until 0.1 s, then a rise
    /// to 0.25 above the starting y until 0.3 s. The word falls back to the saved height from 0.5 s
    /// to 0.7 s and returns to normal scale by 0.9 s. Earlier tweens are cancelled first so they
    /// don't fight this sequence.
    /// </summary>
    private void Despertar(GameObject ge) {

        audioManager.PlayFX("AbreOjosAcierto");

        GameObject ojito = ge.gameObject;
        float height  = ojito.transform.position.y;

        LeanTween.cancel(ojito);
        float t1 = 0.1f;
        LeanTween.moveY(ojito, ojito.transform.position.y - 0.05f, t1);
        LeanTween.scale(ojito, new Vector3(1.1f, 0.9f, 1f), t1);

        float t2 = 0.2f;
        LeanTween.moveY(ojito, ojito.transform.position.y + 0.25f, t2).setDelay(t1).setEase(LeanTweenType.easeOutQuart);
        LeanTween.scale(ojito, new Vector3(0.9f, 1.1f, 1f), t1).setDelay(t1);

        LeanTween.scale(ojito, new Vector3(1.05f, 0.95f, 1f), t1).setDelay(t2 + t1);
        LeanTween.scale(ojito, new Vector3(0.9f, 1.1f, 1f), t1).setDelay(t2 + t2 + t1);

        LeanTween.moveY(ojito, height, t2).setDelay(t2 + t2 + t1).setEase(LeanTweenType.easeInQuart);
        LeanTween.scale(ojito, new Vector3(1.1f, 0.9f, 1f), t1).setDelay(3 * t2 + t1);
        LeanTween.scale(ojito, new Vector3(1f, 1f, 1f), t1).setDelay(3 * t2 + t1 + t1);
    }

    /// <summary>
    /// Ids 2 to 7 each pick one prefab and one tint, and the prefab spawns as a child 0.1 above the
    /// word.
    /// </summary>
    private void Painting(GameObject ge, int tipoJugada) {
       
        if (tipoJugada == 2) {
            Eyes = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(Sust, ge, new Vector3(ge.transform.position.x, ge.transform.position.y + 0.1f, ge.transform.position.z));
            ge.GetComponent<Renderer>().material.color = Color.blue;
        } else if (tipoJugada == 3) {
            Eyes = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(Adj, ge, new Vector3(ge.transform.position.x, ge.transform.position.y + 0.1f, ge.transform.position.z));
            ge.GetComponent<Renderer>().material.color = Color.red;
        } else if (tipoJugada == 4) {
            Eyes = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(Agudas, ge, new Vector3(ge.transform.position.x, ge.transform.position.y + 0.1f, ge.transform.position.z));
            ge.GetComponent<Renderer>().material.color = Color.green;
        } else if (tipoJugada == 5) {
            Eyes = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(Llanas, ge, new Vector3(ge.transform.position.x, ge.transform.position.y + 0.1f, ge.transform.position.z));
            ge.GetComponent<Renderer>().material.color = Color.magenta;
        } else if (tipoJugada == 6) {
            Eyes = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(Esdr, ge, new Vector3(ge.transform.position.x, ge.transform.position.y + 0.1f, ge.transform.position.z));
            ge.GetComponent<Renderer>().material.color = Color.grey;
        } else if (tipoJugada == 7) {
            Eyes = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(Acent, ge, new Vector3(ge.transform.position.x, ge.transform.position.y + 0.1f, ge.transform.position.z));
            ge.GetComponent<Renderer>().material.color = Color.cyan;
        }

        // The Eyes object starts at zero scale with a random tilt between -5 and 5 degrees. It
        // then grows elastically to 0.08 over 1.5 s while its Animator gets the "abrir" trigger.
        Eyes.name = "Eyes" + ge.transform.parent.name;
        Eyes.transform.localEulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(-5,  5f));
        Eyes.transform.localScale = new Vector3(0, 0, 0);
        LeanTween.scale(Eyes, new Vector3(0.08f ,0.08f ,0.0f), 1.5f).setEase(LeanTweenType.easeOutElastic);
        Eyes.GetComponent<Animator>().SetTrigger("abrir");
    }

    private void BadAnimation(GameObject ge)
    {
        audioManager.PlayFX("ArbolSacudeError");
        ge.GetComponent<Renderer>().material.color = Color.black;
        Instantiator.getInstance().InstantiateObjectAtPosition(geHojasError, ge.transform.position);
        // The shake starts 0.25 s later.
        StartCoroutine(ShakeWord(0.25f ,ge));   
    }

    /// <summary>
    /// Cancels the word's tweens and holds its current scale. It then rocks the word between two
    /// tilts every 0.1 s for six steps and turns it upright from 0.6 s to 0.7 s.
    /// </summary>
    IEnumerator ShakeWord(float sec, GameObject ge)
    {
        yield return new WaitForSeconds(sec); 
        LeanTween.cancel(ge);
        LeanTween.scale(ge, ge.transform.localScale, 0.25f);
        LeanTween.rotate(ge, new Vector3(0, 0, 8.58f), 0.1f);
        LeanTween.rotate(ge, new Vector3(0, 0, 354.46f), 0.1f).setDelay(0.1f);
        LeanTween.rotate(ge, new Vector3(0, 0, 8.58f), 0.1f).setDelay(0.2f);
        LeanTween.rotate(ge, new Vector3(0, 0, 354.46f), 0.1f).setDelay(0.3f);
        LeanTween.rotate(ge, new Vector3(0, 0, 8.58f), 0.1f).setDelay(0.4f);
        LeanTween.rotate(ge, new Vector3(0, 0, 354.46f), 0.1f).setDelay(0.5f);
        LeanTween.rotate(ge.gameObject, Vector3.zero, 0.1f).setDelay(0.6f);
    }
    #endregion
}
