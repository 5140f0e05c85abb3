/*
 * Builds a random patient look when it starts and shows the candidate body parts for one question.
 * The level controller creates a new instance for each question and calls SetAnswers right away,
 * which stores the right part id and picks the part list for the question type. Once the patient
 * is in place, ShowDangers fades in the right part plus a number of random decoys. ShowHappy or
 * ShowUnhappy then sets the face and fades all shown parts out.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PersonControllerScience1a : MonoBehaviour {

	public LevelControllerScience1a levelControllerScience1a;

	[Header("Body")]
	public GameObject GEBody;
	public List<Color> ListColorBody;

	[Header("Face")]
	public List<Color> ListColorEyes;
	public List<Face> ListFace;

	[Header("Hair")]
	public List<GameObject> ListHair;
	public List<GameObject> ListTailHair;
	public List<Color> ListColorHair;

	[Header("Trousers")]
	public List<GameObject> ListTrousers;
	public List<Color> ListColorTrousers;

	[Header("Shirts")]
	public List<GameObject> ListShirts;
	public List<Color> ListColorShirts;

	private int actualFace;
	private int actualColorHair;

	[Header("List Types Answers")]
	public List<GameObject> listType1;
	public List<GameObject> listType2;
	public List<GameObject> listType3;
	public List<GameObject> listType4;
	/// <summary>
	/// Points at one of the listTypeN lists, not a copy, so picks removed here leave that
	/// instance's list. This is why each part is shown at most once per patient.
	/// </summary>
	private List<GameObject> listPartsDangers;
	/// <summary>
	/// Parts revealed for the current question, kept so HideDangers can fade out exactly those.
	/// </summary>
	private List<GameObject> listPartsSelected;

	private int answerRight;


	void Start()					
	{	
		ChangePerson();
	}

	public void SetAnswers(int AnswerRightAux, int TypeQuestion)					
	{	
		// Unknown types keep this fresh empty list, so ShowDangers finds no right part.
		listPartsDangers = new List<GameObject>();
		listPartsSelected = new List<GameObject>();

		answerRight = AnswerRightAux;

		switch(TypeQuestion){
			case 1:
				listPartsDangers = listType1;
				break;
			case 2:
				listPartsDangers = listType2;
				break;
			case 3:
				listPartsDangers = listType3;
				break;
			case 4:
				listPartsDangers = listType4;
				break;
		}
	}

	public void ShowDangers()					
	{	
		// Looks for the right part first so it is always among those shown. The loop stops right
		// after Remove, as a foreach cannot continue once its list has changed.
		foreach(GameObject geObjectAux in listPartsDangers){
			if(geObjectAux.GetComponent<AnswerLevelScience1a>().idAnswer == answerRight){
				LeanTween.alpha(geObjectAux, 0.75f, 1.5f).setEase(LeanTweenType.easeInOutBack);
				geObjectAux.SetActive(true);
				listPartsSelected.Add(geObjectAux);
				listPartsDangers.Remove(geObjectAux);
				break;
			}
		}
		// Adds totalAnswersFails distinct decoys drawn from the parts left over; with 2 fails, 3
		// parts appear in total.
		for(int i = 0; i < levelControllerScience1a.totalAnswersFails; i++){
			int randomIndex = UnityEngine.Random.Range(0, listPartsDangers.Count);
			LeanTween.alpha(listPartsDangers[randomIndex], 0.75f, 1.5f).setEase(LeanTweenType.easeInOutBack);
			listPartsDangers[randomIndex].SetActive(true);
			listPartsSelected.Add(listPartsDangers[randomIndex]);
			listPartsDangers.RemoveAt(randomIndex);
		}
	}

	private void HideDangers()					
	{	
		for(int i = 0; i < listPartsSelected.Count; i++){
			// Only alpha is tweened to 0; the parts stay active.
			LeanTween.alpha(listPartsSelected[i], 0, 1.5f).setEase(LeanTweenType.easeInOutBack);
		}
	}

	/// <summary>
	/// Higher sorting orders draw on top: tail hair 10, body 11, face, brow and trousers 12, hair
	/// and eyes 13, shirt 14.
	/// </summary>
	public void ChangePerson ()
	{
		int randomIndex = UnityEngine.Random.Range(0,ListColorBody.Count);
		GEBody.GetComponent<SpriteRenderer> ().color = ListColorBody [randomIndex];
		GEBody.GetComponent<SpriteRenderer>().sortingOrder =  11;

		foreach(GameObject GEobject in ListHair){
			GEobject.SetActive(false);
		}

		UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
		int randomIndex2 = UnityEngine.Random.Range(0,ListHair.Count);

		// Every hair is turned off first, so exactly one is visible.
		ListHair[randomIndex2].SetActive(true);
		ListHair[randomIndex2].GetComponent<SpriteRenderer>().sortingOrder = 13;

		UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
		actualColorHair = UnityEngine.Random.Range(0,ListColorHair.Count);

		ListHair[randomIndex2].GetComponent<SpriteRenderer> ().color = ListColorHair [actualColorHair];

		// A null entry in the tail list is a valid pick and leaves the patient without a tail.
		foreach(GameObject GEobject in ListTailHair){
			if(GEobject != null){
				GEobject.SetActive(false);
			}
		}

		UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
		randomIndex = UnityEngine.Random.Range(0,ListTailHair.Count);

		if(ListTailHair[randomIndex] != null){
			ListTailHair[randomIndex].SetActive(true);
			ListTailHair[randomIndex].GetComponent<SpriteRenderer>().sortingOrder = 10;
			// The tail uses the same colour as the hair; the brow below does too.
			ListTailHair[randomIndex].GetComponent<SpriteRenderer> ().color = ListColorHair [actualColorHair];
		}


		foreach(Face faceAux in ListFace){
			faceAux.GEHappy.SetActive(false);
			faceAux.GEUnhappy.SetActive(false);
			faceAux.GEBrow.SetActive(false);
			// Some faces have no eyes object, hence the null check.
			if(faceAux.GEEyes != null){
				faceAux.GEEyes.SetActive(false);
			}
		}

		UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
		actualFace = UnityEngine.Random.Range(0,ListFace.Count);

		ListFace[actualFace].GEHappy.SetActive(true);
		ListFace[actualFace].GEHappy.GetComponent<SpriteRenderer>().sortingOrder = 12;

		ListFace[actualFace].GEBrow.GetComponent<SpriteRenderer>().sortingOrder = 12;
		ListFace[actualFace].GEBrow.GetComponent<SpriteRenderer>().color = ListColorHair [actualColorHair];

		// Faces with isChinese true keep their eyes hidden and get no eye colour.
		if(ListFace[actualFace].isChinese == false){
			ListFace[actualFace].GEEyes.SetActive(true);
			ListFace[actualFace].GEEyes.GetComponent<SpriteRenderer>().sortingOrder = 13;
			randomIndex = UnityEngine.Random.Range(0, ListColorEyes.Count);
			ListFace[actualFace].GEEyes.GetComponent<SpriteRenderer>().color = ListColorEyes [randomIndex];
		}


		foreach(GameObject GEobject in ListTrousers){
			GEobject.SetActive(false);
		}
		UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
		randomIndex2 = UnityEngine.Random.Range(0,ListTrousers.Count);
		ListTrousers[randomIndex2].SetActive(true);
		ListTrousers[randomIndex2].GetComponent<SpriteRenderer>().sortingOrder = 12;

		UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
		randomIndex = UnityEngine.Random.Range(0,ListColorTrousers.Count);
		ListTrousers[randomIndex2].GetComponent<SpriteRenderer> ().color = ListColorTrousers [randomIndex];


		foreach(GameObject GEobject in ListShirts){
			GEobject.SetActive(false);
		}
		UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
		int randomIndex3 = UnityEngine.Random.Range(0,ListShirts.Count);
		ListShirts[randomIndex3].SetActive(true);
		ListShirts[randomIndex3].GetComponent<SpriteRenderer>().sortingOrder = 14;

		UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
		randomIndex = UnityEngine.Random.Range(0,ListColorShirts.Count);
		ListShirts[randomIndex3].GetComponent<SpriteRenderer> ().color = ListColorShirts [randomIndex];
	}

	public void ShowHappy()					
	{	
		// The happy face also hides the brow, which only the unhappy face shows.
		ListFace [actualFace].GEHappy.SetActive (true);
		ListFace [actualFace].GEUnhappy.SetActive (false);
		ListFace [actualFace].GEBrow.SetActive (false);
		HideDangers ();
	}
	public void ShowUnhappy()					
	{	
		ListFace [actualFace].GEBrow.SetActive (true);
		ListFace [actualFace].GEUnhappy.SetActive (true);
		ListFace [actualFace].GEHappy.SetActive (false);
		HideDangers ();
	}
}
