/*
 * Checks whether a word shown in a TextMesh matches any of a play's accepted answers, and animates
 * the word to show the result. CheckingWords normalises the shown text and each answer with
 * CleaningWords, then compares them. A match plays a sound and runs the hop-and-squash tweens in
 * Despertar; no match starts the delayed ShakeWord coroutine. JugadaRespuestasLengua6c holds one
 * question with its answer list, and JugadaTextoLengua6c groups those questions under a text.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class CheckWordsLengua6c : MonoBehaviour {
	public GameObject geHojasError;
	/// <summary>
	/// Set only while CheckingWords runs; a call that finds it set returns false without checking.
	/// </summary>
	bool checking = false;
	bool wordFound = false;
	private AudioManager audioManager;
	// Use this for initialization
	void Start (){
		audioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
	}

	public bool CheckingWords(GameObject ge,JugadaRespuestasLengua6c jugadasDelTexto) {
		if (!checking){
			checking = true;
			string myWordClear = CleaningWords(ge.GetComponent<TextMesh>().text);
			// Despertar runs once for each matching answer, so duplicate answers replay the
			// animation.
			for (int i = 0; i < jugadasDelTexto.respuestas.Count; i++) {
				string respuesta = CleaningWords(jugadasDelTexto.respuestas[i]); 
				if (myWordClear.IsEqual(respuesta)){
					Despertar(ge);
					wordFound = true;
				}
			}
			if (!wordFound){
				BadAnimation(ge);
			}
			checking = false;
			// wordFound is cleared on both branches so the next call starts from false.
			if(wordFound){
				wordFound = false;
				return true;
			}else{
				wordFound = false;
				return false;
			}
		}else{
			return false;
		}
	}

	/// <summary>
	/// Lowercases the word, splits it on punctuation and keeps the first piece: "Casa," gives
	/// "casa", and "¡hola!" splits to "", "hola", "" and gives "hola".
	/// </summary>
	private string CleaningWords(string word, bool lvl4 = false ){
		word = word.ToLower();
		string[] crudeWords = new string[word.Length];
		char[] chars = new char[] {',', '.',':',';','(',')','!','¡' };
		crudeWords = word.Split(chars);

		if(crudeWords[0].IsEqual(string.Empty) && crudeWords.Length > 1){ //para que si se ha borrado todo te coja la palabra original sin la coma
			crudeWords[0] = crudeWords[1];
		}

		return crudeWords[0].ToLower();
	}

	public void Despertar(GameObject ge) {
		audioManager.PlayFX("AbreOjosAcierto");
		GameObject buscarGeUI = ge.gameObject;
		// Captured before any tween so the final moveY lands back at the starting height.
		float startYPos = buscarGeUI.transform.position.y;
		float time1 = 0.1f;
		LeanTween.moveY(buscarGeUI, buscarGeUI.transform.position.y - .05f, time1);
		LeanTween.scale(buscarGeUI, new Vector3(1.1f, 0.9f, 1f), time1);
		
		float time2 = 0.2f;
		
		// The target is read when the tween is set up, so the word rises 0.25 above its start;
		// delays then run at 0.1, 0.3, 0.5, 0.7 and 0.8 seconds.
		LeanTween.moveY(buscarGeUI, buscarGeUI.transform.position.y + .25f, time2).setDelay (time1).setEase (LeanTweenType.easeOutQuart);
		LeanTween.scale(buscarGeUI, new Vector3(.9f, 1.1f,  1), time1).setDelay (time1);
		LeanTween.scale(buscarGeUI, new Vector3(1.05f, .95f, 1f), time1).setDelay (time2 + time1);;
		LeanTween.scale(buscarGeUI, new Vector3(.9f, 1.1f, 1f), time1).setDelay(time2 + time2 + time1);
		LeanTween.moveY(buscarGeUI, startYPos, time2).setDelay (time2 + time2 + time1).setEase (LeanTweenType.easeInQuart);
		LeanTween.scale(buscarGeUI, new Vector3(1.1f, 0.9f, 1f), time1).setDelay(3f * time2 + time1);
		LeanTween.scale(buscarGeUI, new Vector3(1f, 1f, 1f), time1).setDelay(3f * time2 + time1 + time1);;
	}
	
	public void BadAnimation(GameObject ge){
		StartCoroutine (ShakeWord(0.25f,ge));
	}

	/// <summary>
	/// After waiting sec seconds, rocks the word between 8.58 and 354.46 degrees on z every 0.1
	/// seconds, then returns it to zero at 0.6 seconds.
	/// </summary>
	IEnumerator ShakeWord(float sec,GameObject ge){
		yield return new WaitForSeconds(sec);
		LeanTween.scale(ge, ge.transform.localScale, 0.25f);

		LeanTween.rotate(ge, new Vector3(0,0,8.58f),0.1f);
		LeanTween.rotate(ge, new Vector3(0,0,354.46f),0.1f).setDelay(0.1f);
		LeanTween.rotate(ge, new Vector3(0,0,8.58f),0.1f).setDelay(0.2f);
		LeanTween.rotate(ge, new Vector3(0,0,354.46f),0.1f).setDelay(0.3f);
		LeanTween.rotate(ge, new Vector3(0,0, 8.58f),0.1f).setDelay(0.4f);
		LeanTween.rotate(ge, new Vector3(0,0,354.46f), 0.1f).setDelay(0.5f);
		LeanTween.rotate(ge.gameObject, Vector3.zero, 0.1f).setDelay(0.6f);
	}
}

public class JugadaRespuestasLengua6c{
	public int id=0; //posición de la jugada dentro del listado JugadaPreguntaMates
	public string pregunta; //la operación a realizar.
	/// <summary>
	/// CheckingWords compares the shown word with each entry in this list.
	/// </summary>
	public List<string> respuestas; //Listado de respuestas
	public int indicerespuestacorrecta=0; //indicerespuestacorrecta dentro del listado de las respuestas como correcta

	public JugadaRespuestasLengua6c (int idJugada, string pregunta, List<string> respuestas, int indicerespuestacorrecta) {
		this.id = idJugada;
		this.pregunta = pregunta;
		this.indicerespuestacorrecta = indicerespuestacorrecta;
		this.respuestas = respuestas;
	}
}

public class JugadaTextoLengua6c{
	public int id=0; //posición de la jugada dentro del listado JugadaPreguntaMates
	public string texto; //la operación a realizar.
	public bool usado = false;
	public List<JugadaRespuestasLengua6c> miListadoRespuestas; //Listado de pregtas correspondientes al texto
	public JugadaTextoLengua6c (int idJugada, string texto , List<JugadaRespuestasLengua6c> milistadorespuestas,bool usado) {
		this.id = idJugada;
		this.texto = texto;
		this.miListadoRespuestas = milistadorespuestas;
		this.usado = usado;
	}
}
