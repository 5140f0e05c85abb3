/*
 * Builds letter blocks from the characters of answer.pregunta once the level has started, and
 * groups them into words. Each character gets a cube from geAnswerLevel1 with a shadow child; the
 * cubes are laid out left to right under a group object, turned 180 degrees and given a head,
 * middle or tail sprite, and spaces become hidden cubes. When a word's tail is built, its first
 * cube gets a HeadFollowLineControllerLengua5 holding the word's cubes, letters and answer index,
 * plus a circle collider. The group then moves just off the right edge of the view. The public
 * methods show the text, start or stop head animations and destroy everything.
 */
using UnityEngine;
using System.Collections.Generic;

public class fallingandcuttingLetrisLengua5 : MonoBehaviour
{

	bool create;

	public GameObject GroupWordsLengua5;

	GameObject wordgo;

	GameObject cube;

	public Sprite[] letrisSprite;

	public Sprite[] sombrasSprite;

	GameObject[] cubes;

	public GameObject geAnswerLevel1;

	GameObject GETextAnswer;

	public LevelControllerLengua5 lvl1lengua5;

	private Vector2 distancebox = new Vector2 (0.2f, 0);

	public JugadaRespuestasGeneral answer;

    float distance;

	public GameObject GEAlphaHeadLetris;

	public GameObject GEEffectDetroy;

	/// <summary>
	/// Counts the spaces seen so far, and each word takes the current value as its answer index:
	/// for "ab cd", "ab" gets 0 and "cd" gets 1.
	/// </summary>
	int groupLetris;

	void Start ()
	{
		wordgo = Instantiate (GroupWordsLengua5) as GameObject;
		GameObject backgroundCenter = GameObject.Find("fondo_level");
        distance = (backgroundCenter.transform.position - Camera.main.transform.position).z;
	}

	void Update ()
	{

		if (lvl1lengua5 != null && !lvl1lengua5.waitToFinish) {
			// Runs only on the game screen, after the level has started.
			if (lvl1lengua5.menuGames.actualScreen == StatusMenuGames.Game && lvl1lengua5.startGame) {
				this.RealUpdate ();
			}
			
		}
	}

	void RealUpdate ()
	{
	
			if (!(create)) {
				this.SetAnswers ();
				create = true;			
			}

	}

	public void ShowText(string namegameobject)
	{
		for (int i = 0; i < cubes.Length; i++) {	
			if (((GameObject)cubes [i].gameObject).name.StartsWith ("Headcube")) {
				cubes [i].GetComponent<HeadFollowLineControllerLengua5> ().canTouch = true;
				cubes [i].GetComponent<HeadFollowLineControllerLengua5> ().SetColorHead ();
			}
			if (cubes [i].transform.childCount > 0) {
				foreach (Transform c in cubes [i].transform) {

					if (((GameObject)(c.gameObject)).name.Equals ("answertext")) {
						LeanTween.alpha (c.gameObject, 1.0f, 0.5f).setEase (LeanTweenType.easeOutSine);
					}
				}
			}
		}	
	}

	void SetAnswers ()
	{
		// There is one slot per character, and creatingwords fills slot i before RecolocateHead
		// reads the word's slots.
		this.cubes = new GameObject[(answer.pregunta.Length)];


		bool head = false;
		bool tail = false;
		bool white = false;
		int headindex = 0;
		List<string> list = new List<string> ();



		for (int i = 0; i < answer.pregunta.Length; i++) {	
		
			this.cube = Instantiate (geAnswerLevel1)as GameObject;
			head = false;
			tail = false;
			white = false;
			if (answer.pregunta [i].ToString ().Equals (" ")) {
				white = true;
			}
			// A head is the first character or a non-space right after a space; a tail is a
			// character followed by a space, or the last character. For "ab cd": a is a head, b a
			// tail, the space neither, c a head and d a tail.
			if (i == 0 || (!white && answer.pregunta [i - 1].ToString ().Equals (" "))) {	
				head = true;
				headindex = i;
			}
			if (i != answer.pregunta.Length - 1) {		

				if (answer.pregunta [i + 1].ToString ().Equals (" ")) {
					tail = true;
				} else {
					if (i != 0) {
						if (!answer.pregunta [i].ToString ().Equals (" ") && !white) { //crear una lista, y si el body esntonces borrar la lista, si la lsia es mayor a 1
							if (answer.pregunta [i - 1].ToString ().Equals (" ")) {						
								tail = false;
								head = true;
								headindex = i;
							}
						}
					}
				}
			} else if (i == answer.pregunta.Length - 1) {
				tail = true;
			}


			creatingwords (i, this.cube, answer, head, tail);

			// list holds the letters of the current word and a space clears it, so at the tail of
			// "cd" it holds c and d.
			if (!white || head) {
				list.Add (answer.pregunta [i].ToString ());
			} else {
				list.Clear ();
			}

			// A one-letter word is both head and tail: its name gets only the Head prefix, but
			// creatingwords gives it the tail sprite.
			if (head) {
		
				cube.name = "Head" + cube.name;

			} else if (tail) {
				cube.name = "Tail" + cube.name;
			}
			if (tail) {


				// Runs at each tail, once all of the word's cubes exist.
				RecolocateHead (headindex, i, list);

			}
			//get true if there is a blank spaces
			if (answer.pregunta [i].ToString ().Equals (" ")) {
							//it which means the answer content "blank spaces" cubes will not display
							cube.SetActive (false);
							groupLetris++;
		
			}
		}


		PlaceToStartPosition ();

	}
	//this need all answer created
	void RecolocateHead (int indexHead, int actualIndex, List<string> textGroup)
	{
		GameObject head = cubes [indexHead];		
		
		head.AddComponent<HeadFollowLineControllerLengua5> ();
		// Holds the cubes from head to tail inclusive; for "cd" at indices 3 and 4 that is 2
		// cubes.
		head.GetComponent<HeadFollowLineControllerLengua5> ().geGroupLetris = new GameObject[(actualIndex - indexHead) + 1];
			//assigning the group of words
		int cont = 0;
		for (int i = indexHead; i <= actualIndex; i++) {
		
			head.GetComponent<HeadFollowLineControllerLengua5> ().geGroupLetris [cont] = cubes [i];
				cont++;
		
		}

		// Letters are added last first, so "cd" is stored as d, then c.
		for (int i =  textGroup.Count-1; i >=0; i--) {
		
			head.GetComponent<HeadFollowLineControllerLengua5> ().textGroup.Add( textGroup [i]);
		}

		head.GetComponent<HeadFollowLineControllerLengua5> ().answerindex = groupLetris;
		
		if (lvl1lengua5 != null) {		
			head.GetComponent<HeadFollowLineControllerLengua5> ().levelControllerLengua5 = lvl1lengua5;
			head.GetComponent<HeadFollowLineControllerLengua5> ().lineFollowColliderLengua5 = lvl1lengua5.lineFollowColliderLengua5;
		}	

		head.GetComponent<HeadFollowLineControllerLengua5> ().GEAlphaHeadLetris = this.GEAlphaHeadLetris;	
	
		// Adds a circle collider of radius 0.66 on top of the box collider from creatingwords.
		CrearDetectorDedo (head);
		
	}

	void CrearDetectorDedo (GameObject cube)
	{
		cube.AddComponent<CircleCollider2D> ();
		cube.GetComponent<CircleCollider2D> ().radius = 0.66f;
	}
	




	GameObject creatingwords (int i, GameObject cube, JugadaRespuestasGeneral answerAux, bool head, bool tail)
	{
		// The Head prefix added later turns this into names such as "Headcube[3]", which the
		// StartsWith("Headcube") checks rely on.
		cube.name = "cube[" + i + "]";
		cube.AddComponent<BoxCollider2D> ();
		BoxCollider2D boxclid = (BoxCollider2D)cube.GetComponent ("BoxCollider2D");
		boxclid.isTrigger = true;
		if (i == 0) {
			cube.transform.localPosition = new Vector2 (this.distancebox.x, 0);
		} else {
			// The cube has no parent yet, so its local position equals its world position, and
			// each cube sits 0.6 units right of the previous one: x is 0.2, 0.8, 1.4 and so on.
			cube.transform.localPosition = new Vector2 (cubes [i - 1].transform.position.x + 0.6f, 0);
		}
		cube.AddComponent<Rigidbody2D> ();
		cube.transform.GetComponent<Rigidbody2D> ().isKinematic = true;
		SpriteRenderer sprcube = (SpriteRenderer)cube.GetComponent ("SpriteRenderer");
		GameObject sombra = new GameObject ();
		sombra.transform.parent = cube.transform;
		sombra.transform.localScale = new Vector3 (1, 1, 1);
		// The shadow sits 0.08 units left of the cube and 0.04 units up, and is drawn at sorting
		// order -3.
		sombra.transform.position = cube.transform.position - new Vector3 (0.08f, -0.04f, 0f);
	
		sombra.name = "Sombra";
		SpriteRenderer sprsombra = sombra.AddComponent<SpriteRenderer> ();
		if (sombra.GetComponent<SpriteRenderer> () != null) {
			sombra.GetComponent<SpriteRenderer> ().color = new Color (255, 255, 255, 0.6f);
			sombra.GetComponent<SpriteRenderer> ().sortingOrder = -3;
		}
		// Sprite index 2 is the tail shape, 0 the head and 1 the middle, with matching shadows;
		// tail is tested first.
		if (i == answerAux.pregunta.Length - 1 || tail) {
			sprcube.sprite = letrisSprite [2];
			sprsombra.sprite = sombrasSprite [2];
		} else if (i == 0 || head) {
			sprcube.sprite = letrisSprite [0];
			sprsombra.sprite = sombrasSprite [0];
		} else {
			sprcube.sprite = letrisSprite [1];
			sprsombra.sprite = sombrasSprite [1];
		}
		cubes [i] = cube;
		this.cubes [i].GetComponent<SpriteRenderer> ().sortingOrder = 50 + i;
		if (cubes [i].transform.childCount > 0) {
		
			foreach (Transform c in cubes[i].transform) {
				// The answertext child shows the character; when that child is present, the cube
				// is also scaled to 0.45 and its box collider is set to 1 by 1.
				if (((GameObject)(c.gameObject)).name.Equals ("answertext")) {
					this.GETextAnswer = c.gameObject;	
					TextMesh txmsh = GETextAnswer.GetComponent<TextMesh> ();
					txmsh.text = answerAux.pregunta [i].ToString ();	
					GETextAnswer.GetComponent<TextMesh> ().fontSize = 45;
					cube.transform.localScale = new Vector2 (0.45f, 0.45f);
					boxclid.size = new Vector2 (1.0f, 1.0f);
				}
			}
		}
	
		cube.transform.parent = wordgo.transform;
		cube.transform.transform.localEulerAngles=new Vector3(0,0,180);
		// Turning the first child back by 180 degrees cancels the cube's turn, so that child shows
		// upright.
		cube.transform.GetChild(0).transform.localEulerAngles=new Vector3(0,0,180);
		//focus on number of cubes
		if (i != this.answer.pregunta.Length) {		
			// Each cube gets a LetrisBodyLengua5 with the level controller, its shadow and its
			// tail flag.
			cube.AddComponent<LetrisBodyLengua5> ();
			if (lvl1lengua5 != null) {//enable functions animation
				cube.GetComponent<LetrisBodyLengua5> ().levelControllerLengua5 = lvl1lengua5;
			}
			cube.GetComponent<LetrisBodyLengua5> ().Sombra = sombra;
			if (tail) {				
				cube.GetComponent<LetrisBodyLengua5> ().tail = true;
			}
		}
	
		return sombra;
	}

	void PlaceToStartPosition ()
	{
		// Viewport x 1.02 is just past the right edge; the height comes from the level's
		// GELetrisPosition.
		Vector3 firstPlace = Camera.main.ViewportToWorldPoint (new Vector3 (1.02f, 0.50f, this.distance));

		if (lvl1lengua5 != null) {
			wordgo.transform.position = new Vector3 (firstPlace.x, lvl1lengua5.GELetrisPosition.transform.position.y, lvl1lengua5.GELetrisPosition.transform.position.z);
		}
	}

	public void StartAllAnimation ()
	{

		for (int i = 0; i < cubes.Length; i++) {	
			if (((GameObject)cubes [i].gameObject).name.StartsWith ("Headcube")) {
				// Only head cubes hold a HeadFollowLineControllerLengua5; they start animating and
				// are allowed to move.
				cubes [i].GetComponent<HeadFollowLineControllerLengua5> ().StartAnimationLetris ();
				cubes [i].GetComponent<HeadFollowLineControllerLengua5> ().canMove = true;
			}

		}

	}

	public void StopAllAnimation (string nameGameObject)
	{
		for (int i = 0; i < cubes.Length; i++) {
			// Every head except the named one is stopped and locked, and the named one keeps its
			// state.
			if (((GameObject)cubes [i].gameObject).name.StartsWith ("Headcube") && !((GameObject)cubes [i].gameObject).name.Equals (nameGameObject)) {
				cubes [i].GetComponent<HeadFollowLineControllerLengua5> ().StopAnimationLetris ();
				cubes [i].GetComponent<HeadFollowLineControllerLengua5> ().canMove = false;

			}

		}

	}

	public void DestroyAll() {
		if (cubes != null) {		
			for (int i = 0; i < cubes.Length; i++) {	
				// Word cubes are destroyed through their head's group, and a destroy effect is
				// spawned for each cube of a word whose goToDraw is false. Hidden space cubes are
				// children of wordgo and go with it below.
				if (((GameObject)cubes [i]) != null && cubes [i].GetComponent<HeadFollowLineControllerLengua5> () != null) {
				
					for (int index = 0; index < cubes [i].GetComponent<HeadFollowLineControllerLengua5> ().geGroupLetris.Length; index++) {					

						if (((GameObject)cubes [i].GetComponent<HeadFollowLineControllerLengua5> ().geGroupLetris [index]) != null && !cubes [i].GetComponent<HeadFollowLineControllerLengua5> ().goToDraw) {

							Instantiate (GEEffectDetroy, cubes [i].GetComponent<HeadFollowLineControllerLengua5> ().geGroupLetris [index].transform.position, Quaternion.identity);
						}
						Destroy (cubes [i].GetComponent<HeadFollowLineControllerLengua5> ().geGroupLetris [index]);
					}
					Destroy (((GameObject)cubes [i]));
				}

			}
			}
		Destroy (this.wordgo);

		Destroy (this.gameObject);
	}
}
