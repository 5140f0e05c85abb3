using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Game1Lengua2a : MonoBehaviour {

	private GameObject background; // Mueve el fondo
	private Vector3 levelpos;

	[Header ("ITEMS")]
	// Antes de empezar a crear las instancias de los objetos hay que crear la instancia global
	public GameObject word;
	public GameObject wordgo; // Se instancia la palabra en la escena

	private GameObject cube; // Crea el cubo(Box flotante => Silaba)
	private GameObject rope; // Crea la cuerda

	public Sprite[] ropesprite; // Tipos de cuerdas, la 0 es la cuerda sin hojas
	public Sprite[] fruitSprite;  // Array de los sprites de la fruta

	public GameObject[] cubes; 	// Se crea el vector de cubos para controlar los cubos
	private GameObject[] ropes; // Se crean las respectivas cuerdas de cada cubo => cuerdas => (0,1,2,3)

	private GameObject[] FlechasAyuda;

	private Vector2 distancelevel;
	private Vector2 distancebox;
	private Vector2 realleveldistance; 

	public GameObject geAnswerLevel1; //aquí se vincula el  gameobject que almacenara las respuestas

	private GameObject GETextAnswer; // gameobject que crea cada respuesta en el cubo

	private Vector2 vCenter; // vector que recoge el punto medio de la pantalla

	public List<int> ansidx; // Answer index
	public List<object> respuestas; // Almacena las respuestas
	public int tamristra; // Almacena el tamaño de la cadena

	public List<int> acentuar; // Silabas que necesitan acento
	bool firstaccentuate;

	bool brk;			//Controla que no se pueda destruir la misma cuerda mas de una vez
	private int destroyed; // Te da un numero de elementos destruidos
	private int nextstep; // Da opcion a escoger las sílabas que necesitan acento

	private bool paint; // Controla si es acentuable o no

	public LevelControllerLengua2a lvl1lengua2;
	BoxCollider2D ropecol;

	Vector2 mousePosition;

	public GameObject PrefabFlechas;
	private int IdFalloActual = -1;
	public int NumErroresSeguidos = 0;
	public int NumErroresParaAyuda = 3;

	public List<GameObject> Silabas;

	public bool YaHayError = false;

	public GameObject animationRight;
	public GameObject animationError;
	public AudioManager AudioManager;
	public AudioClip newWordSound;
	private bool finishQuestion;

	void Start () 
	{
		// The game clock is paused on level 5 until StartMove calls ContinueGameTime after the
		// word appears.
		lvl1lengua2.PauseGameTime (lvl1lengua2.level == 5);

		background 	= GameObject.Find ("paisaje");
		levelpos = background.transform.position - Camera.main.transform.position;

		GameObject vector = GameObject.Find ("VCenter");
		vCenter = vector.transform.position;

		/* INSTANCIAMOS LA PALABRA AQUÍ*/
		wordgo = Instantiator.getInstance ().InstantiateObject (word); //Instanciamos la palabra
		StartCoroutine (WaitForStartSpeak(1f));		
		AudioManager = GameObject.Find ("_AudioManager").GetComponent<AudioManager>();
		AudioManager.AddFX ("newWord", newWordSound, 1f);
		if(lvl1lengua2.touch)
		{
			lvl1lengua2.GetComponent<LevelControllerLengua2a>().EfectoCortar.SetActive(false);
		}
		lvl1lengua2.touch = false;
	}

	IEnumerator WaitForStartSpeak(float sec)
	{
		yield return new WaitForSeconds (sec);
		// The first question text is shown only if the player has not already moved on to a later
		// stage.
		if (nextstep == 0) 
		{
			lvl1lengua2.menuGames.menuGamesPanelGame.SetTextQuestion (LTController.getInstance ().getText ("lengua2a_question_type1"));
		}
		CreateAnswer ();
	}
	void Update (){
		if (lvl1lengua2.menuGames.GetComponent<MenuGames> ().actualScreen == StatusMenuGames.Game) {
			UpdateSinPause ();
		}
	}

	void UpdateSinPause()
	{
		if (lvl1lengua2.startGame) {
			if (lvl1lengua2.customController != null && lvl1lengua2.customController.playerInput.Take.WasReleased || Input.GetMouseButtonUp (0)) 
			{
				lvl1lengua2.touch = false;
				lvl1lengua2.GetComponent<LevelControllerLengua2a>().EfectoCortar.SetActive(true);
			}

			mousePosition = Input.mousePosition;

			switch (nextstep) {
			case 0:
				if (lvl1lengua2.customController != null && lvl1lengua2.customController.playerInput.Take.IsPressed && !lvl1lengua2.touch || Input.GetMouseButton (0)) {
					if (!YaHayError) {
						thereisrope ();
					}
				}
				break;

			case 1:
				if (firstaccentuate) {
					lvl1lengua2.menuGames.menuGamesPanelGame.SetTextQuestion (LTController.getInstance ().getText ("lengua2a_question_type2"));
					firstaccentuate = false;
					destroyed = 0;
					lvl1lengua2.GetComponent<LevelControllerLengua2a>().EfectoCortar.SetActive(false);
				}
				if (lvl1lengua2.customController != null && lvl1lengua2.customController.playerInput.Take.WasPressed && !lvl1lengua2.touch || Input.GetMouseButtonDown (0)) {
					lvl1lengua2.touch = true;
					accentuate ();
				}
				break;
			case 2:
				if (!finishQuestion) {
					finishQuestion = true;
					tothebag ();
				}
				break;
			}
		}
	}

	IEnumerator PlayingNewWordSound(float sec)
	{
		yield return new WaitForSeconds (sec);
		AudioManager.PlayFX ("newWord");
	}

	#region CONSTRUÇCIÓN DE LA RESPUESTA

	void CreateAnswer () {

		// There is one rope between each pair of cubes, so ropes has one element fewer than cubes;
		// tamristra must be at least 1 or the rope array size is negative.
		cubes = new GameObject[tamristra];
		ropes = new GameObject[tamristra - 1];
		FlechasAyuda = new GameObject[ropes.Length];

		SetAnswers(respuestas);

		//Aquí ponemos que algunos objetos sean estáticos
		for (int z = 0; z < tamristra; z++) 
		{
			cubes[z].transform.GetComponent <Rigidbody2D> ().isKinematic = true;
			if(z<ropes.Length && ropes[z]!=null)
			{
				ropes[z].GetComponent <Rigidbody2D>().isKinematic = true;
			}
		}
		wordgo.GetComponent <Animation>().Play ("newWord");

		YaHayError = false;
		StartCoroutine (StartMove(1f));
		StartCoroutine (PlayingNewWordSound (0.6f));
	}

	IEnumerator StartMove(float sec)
	{
		yield return new WaitForSeconds (sec);
		lvl1lengua2.ContinueGameTime ();

		// At difficulty 0 the word stays still; at any higher level it slides to one screen edge
		// and then moves back and forth.
		if (lvl1lengua2.getActualDifficulty () != 0) 
		{
			float leftMargin = Camera.main.ViewportToWorldPoint (new Vector3(1, 0,levelpos.z)).x;
			float distanceToLeftScreen = (wordgo.transform.GetChild (0).position.x - (wordgo.transform.GetChild (0).GetComponent<BoxCollider2D>().bounds.size.x/2)) + leftMargin;

			float rightMargin = Camera.main.ViewportToWorldPoint (new Vector3(0,0,levelpos.z)).x;
			// childCount-2 is used as the rightmost cube, assuming each cube is followed by a rope
			// and the last child is the last rope.
			float distanceToRightScreen = rightMargin+(wordgo.transform.GetChild (wordgo.transform.childCount-2).position.x + (wordgo.transform.GetChild (wordgo.transform.childCount-2).GetComponent<BoxCollider2D>().bounds.size.x/2));

			// The tween time grows as difficulty drops: it is |difficulty*0.5 - maxDifficulty| *
			// 0.12; e.g. difficulty 2 with maxDifficulty 5 gives 4 * 0.12 = 0.48 s.
			float timeMove = (lvl1lengua2.getActualDifficulty () * 0.5f)-lvl1lengua2.maxDifficulty;
			if (timeMove<0) 
			{
				timeMove *= -1;
			}
			timeMove *= 0.12f;
			LeanTweenController.getInstance ().MoveObjects (wordgo, wordgo.transform.position.x - distanceToLeftScreen, wordgo.transform.position.y, (timeMove*0.5f));
			LeanTweenController.getInstance ().MoveObjectsPingPongWithDelay (wordgo, wordgo.transform.position.x - distanceToRightScreen, wordgo.transform.position.y, timeMove, (timeMove*0.5f));
		}
	}

	void wordposition () { /* Calcula la posición de la palabra y la distancia entre cubos y cuerdas a lo largo del nivel */

		distancelevel = Camera.main.ScreenToWorldPoint (new Vector3 (0, Camera.main.pixelHeight/2, levelpos.z));// Recoge el punto izquierdo de la pantalla a media altura

		Vector2 totaldistance = - distancelevel * 2; // La distancia total de toda la pantalla => longitud del nivel
		// distancebox splits the full screen width into one slot per cube and per rope; e.g. 4
		// cubes and 3 ropes over 14 world units gives 2 units per slot.
		distancebox = totaldistance / (cubes.Length + ropes.Length); // Distancia entre cada cubo y cuerda

		// Two slots are taken off and the width is split again, so the row leaves a margin at the
		// edges; with the numbers above, 14 - 4 = 10 units over 7 slots gives about 1.43 per slot.
		realleveldistance = totaldistance - distancebox * 2; // Para dejar un espacio lateral al final de toda la pantalla
		distancebox = realleveldistance / (cubes.Length + ropes.Length); // Volvemos a ejecutar la fórmula de nuevo

	}

	void thereisrope () { /* Cuando pulsemos sobre una cuerda comprobaremos si es un corte correcto y destruiremos el objeto => cuerda */

		Vector3 mousePos = Camera.main.ScreenToWorldPoint (new Vector3 (mousePosition.x, mousePosition.y, levelpos.z));
		Vector2 mousePos2D = new Vector2 (mousePos.x, mousePos.y); // Convierte de vector 3 a vector 2
		if (ropes != null) { // si las cuerdas no son nulo
			for(int i=0;i<ropes.Length;i++){ // Recorrerá todas las cuerdas
				// OverlapPoint is tested again for every rope in the loop; when nothing is under
				// the pointer the last failed rope is forgotten, so the same wrong rope can count
				// as a new error on the next press.
				if (Physics2D.OverlapPoint (mousePos2D) != null) 
				{
					if (ropes [i] != null && ropes [i].transform.name == Physics2D.OverlapPoint (mousePos2D).transform.name) {  										
						// ansidx holds the rope indices that sit on syllable breaks; only those
						// ropes give a correct cut.
						for (int j = 0; j < ansidx.Count; j++) {											
							if (i == ansidx [j]) {									
								if (!brk) 
								{
									Instantiator.getInstance ().InstantiateObjectAtPosition (animationRight, ropes [i].transform.position);
								}

								// brk marks that this press already cut a correct rope, so the
								// error branch below is skipped and the success animation plays
								// only once per press.
								brk = true;										
								lvl1lengua2.AudioManager.PlayFX ("CortarRama");											
								Destroy (ropes [i]);											
								destroyed++;
								if (nextstep == 0) 
								{
									lvl1lengua2.menuGames.menuGamesPanelGame.SetTextQuestion (LTController.getInstance ().getText ("lengua2a_question_correct"));
								}
								NumErroresSeguidos = 0;
								DesactivarAyuda ();
							}
						}
						// A wrong rope counts once while the pointer stays on it; IdFalloActual
						// stops a held press from adding one error per frame.
						if (IdFalloActual != i && !brk && !lvl1lengua2.waitToFinish) {
							if (nextstep == 0) {
								lvl1lengua2.menuGames.menuGamesPanelGame.SetTextQuestion (LTController.getInstance ().getText ("lengua2a_question_incorrect"));
							}								
							Instantiator.getInstance ().InstantiateObjectAtPosition (animationError, ropes [i].transform.position);
							lvl1lengua2.AudioManager.PlayFX ("Fail");								
							lvl1lengua2.Fail (true);
							NumErroresSeguidos++;
							// The help arrows appear after NumErroresParaAyuda wrong cuts in a
							// row; a correct cut resets the count and hides them.
							if (NumErroresSeguidos >= NumErroresParaAyuda) {
								ActivarAyuda ();
							}
							IdFalloActual = i;
							// YaHayError stops any more cutting and also stops the word from being
							// thrown into the bag in tothebag.
							YaHayError = true;
						}
						brk = false;
						lvl1lengua2.touch = true;
						lvl1lengua2.GetComponent<LevelControllerLengua2a>().EfectoCortar.SetActive(false);
					}
				} else {
					IdFalloActual = -1;
				}
			}
		}
		// The cutting stage ends only when the number of correct cuts equals the number of breaks;
		// stage 1 then asks for the stressed syllable.
		if (destroyed == ansidx.Count) {
			nextstep = 1; // Escoger sílaba para acentuar
			lvl1lengua2.AudioManager.PlayFX ("Hit");			
			PararParpadeoRamas ();
			RecolocarLetrasEnSilabas ();
			firstaccentuate = true;
		}
	}

	/// <summary>
	/// Groups the cubes and remaining ropes into one parent object per syllable, using each break
	/// index in ansidx as the last cube of that syllable, then starts a pulsing animation on each
	/// group.
	/// </summary>
	void RecolocarLetrasEnSilabas () {
		Silabas = new List<GameObject>();
		int RamaActual = 0; //El índice de la sílaba a la que se mueven a continuación los cubos y las ramas.
		int IndiceObjetoSilabas = 0; //El índice del siguiente cubo que hay que mover de palabra a sílaba
		for (int i = 0; i < ansidx.Count; i++) {
			GameObject aux = new GameObject ();
			Silabas.Add (aux);
			Silabas[RamaActual].transform.parent = wordgo.transform;
			for (int k = IndiceObjetoSilabas; k < cubes.Length; k++) 
			{
				// Cubes up to and including the break index belong to this syllable; e.g. with
				// ansidx {1,3}, cubes 0-1 form the first syllable and cubes 2-3 the second.
				if(k<=ansidx[i]) //si no es la rama de la última sílaba
				{
					cubes[k].transform.parent = Silabas[RamaActual].transform; 			//Pasamos el cubo a la sílaba actual si no se ha ejecutado ya para el anterior, si no se ejecuta esto.Ya está en la posición correcta de la sílaba actual.
				}
			}
			for(int j = IndiceObjetoSilabas; j < ropes.Length; j++)
			{
				if(ropes[j]!=null)
				{
					if(j<=ansidx[i]) //si no es la rama de la última sílaba	
					{
						ropes[j].transform.parent = Silabas[RamaActual].transform;			//Pasamos la rama a la sílaba actual
						ropes[j].GetComponent <BoxCollider2D>().enabled = false;					//Y le quitamos la posibilidad de exista la rama (colisión), de poder cortarla

					}
					else{
						// The next syllable starts right after the break, for both cubes and
						// ropes.
						IndiceObjetoSilabas = j;
						break;
					}
				}
			}
			IndiceObjetoSilabas = ansidx[i] + 1;
			CentrarObjeto(RamaActual);
			RamaActual++;
		}

		// After the last break the remaining cubes form one more syllable, so there are
		// ansidx.Count + 1 syllables in all.
		Silabas.Add (new GameObject ());
		Silabas [RamaActual].transform.parent = wordgo.transform;
		for (int k = IndiceObjetoSilabas; k < cubes.Length; k++) 
		{
			cubes [k].transform.parent = Silabas [RamaActual].transform; 			//Pasamos el cubo a la sílaba actual si no se ha ejecutado ya para el anterior, si no se ejecuta esto.Ya está en la posición correcta de la sílaba actual.
		}
		for(int j = IndiceObjetoSilabas; j < ropes.Length; j++)
		{
			ropes [j].transform.parent = Silabas [RamaActual].transform;			//Pasamos la rama a la sílaba actual
			ropes [j].GetComponent <BoxCollider2D>().enabled = false;					//Y le quitamos la posibilidad de exista la rama (colisión), de poder cortarla

		}
		CentrarObjeto (RamaActual);
		for(int i=0; i < Silabas.Count; i++)
		{
			StartCoroutine (EsperarParaAnimacion (Silabas [i], Random.value));
		}
	}

	/// <summary>
	/// Moves a syllable's parent to the average position of its children without moving them: the
	/// children are detached, the parent is moved, then they are attached again.
	/// </summary>
	void CentrarObjeto (int IndexSilaba)
	{
		float X = 0;
      	float Y = 0;
      	int flag = Silabas[IndexSilaba].transform.childCount;
		List<GameObject> ListaDeLosObjetos = new List<GameObject>();
		int aux = flag;
		int n = 0;
		while (aux > 0) 
		{
			ListaDeLosObjetos.Add (Silabas[IndexSilaba].transform.GetChild (0).gameObject);
			GameObject aux2 = Silabas [IndexSilaba].transform.GetChild (0).gameObject;
			X = X + aux2.transform.position.x;
    		Y = Y + aux2.transform.position.y;
			Silabas[IndexSilaba].transform.GetChild (0).parent = null;
			aux--;
			n++;
		}
		// flag is the child count; a syllable with no children would divide by zero here.
		Silabas [IndexSilaba].transform.position = new Vector3(X/flag, Y/flag, 0);
		for (int i = 0; i < ListaDeLosObjetos.Count; i++) 
		{
			ListaDeLosObjetos [i].transform.parent = Silabas [IndexSilaba].transform;
		}
	}

	IEnumerator EsperarParaAnimacion(GameObject Objeto, float sec)
	{
		yield return new WaitForSeconds (sec);
		LeanTween.scale (Objeto, new Vector3 (0.9f, 0.9f, 0), 0.5f).setLoopPingPong().setRepeat(-1);
	}

	void SetAnswers(List<object> ListRespuestasAux){ /* 1º Crea la lista de respuestas correctamente para la palabra */

		/* CREACIÓN DE LAS RESPUESTAS EN UNA LISTA (ListRespuestasAux) */
		List<Answer> ListRespuestas = new List<Answer>();
		for (int i = 0; i < ListRespuestasAux.Count; i++)
		{
			Answer respuesta = new Answer ();
			respuesta.setAnswer (ListRespuestasAux [i].ToString ());
			respuesta.setAnswerIndex (i);

			ListRespuestas.Add (respuesta);
		}
		/* FIN CREACIÓN DE LAS RESPUESTAS (ListRespuestasAux) */

		int randomFruit = Random.Range (0, fruitSprite.Length);
		for (int i = 0; i < ListRespuestasAux.Count; i++){

			wordposition (); // Manda llamar a la distancia de las silabas(creación)
         	cube = Instantiator.getInstance ().InstantiateObject (geAnswerLevel1); //Instanciamos el cubo de la respuesta
			rope = new GameObject (); // Objeto nulo sin imagen
			creatingwords(i, cube, rope, ListRespuestas, randomFruit);
		}
	}

	void creatingwords(int i, GameObject cube, GameObject rope, List<Answer> ListRespuestas, int randomFruit){ //Recibe el índice, el cubo, la cuerda, las respuestas y la fruta

		/* CREACIÓN DEL CUBO (CON SU POSICIÓN Y TEXTO) */
		cube.name = "cube[" + i + "]";
		cube.AddComponent <BoxCollider2D>();
		BoxCollider2D CubeCollider = (BoxCollider2D)cube.GetComponent ("BoxCollider2D");

		if (i == 0){
			// The division is integer division, so for an even count the row is shifted by half a
			// slot; e.g. tamristra 4 gives (8-1)/2 = 3 slots left of centre, not 3.5.
			cube.transform.position = new Vector2 (vCenter.x - distancebox.x*(((tamristra*2)-1)/2) , distancelevel.y); // Primer objeto a la izquierda del centro
		}else{
			// Each cube after the first is placed one slot right of the previous rope, so
			// ropes[i-1] must already exist; cubes and ropes have to be built in index order.
			cube.transform.position = new Vector2 (ropes[i-1].transform.position.x + distancebox.x, distancelevel.y);
		}
		cube.AddComponent <Rigidbody2D>();
		SpriteRenderer cubeSprite = (SpriteRenderer)cube.GetComponent ("SpriteRenderer");
		cubeSprite.sprite = fruitSprite[randomFruit];

		cubes[i] = cube; // Guarda el cubo
		/* FIN CREACIÓN DEL CUBO */


		/* CREACIÓN DE LA CUERDA (CON SU POSICIÓN) */
		if (i != tamristra - 1) { 
			rope.name = "rope[" + i + "]";
			if (i == 0) {
				rope.transform.position = new Vector2 (cubes[i].transform.position.x + distancebox.x,distancelevel.y);
			}
			else{
				rope.transform.position = new Vector2 (cubes[i].transform.position.x + distancebox.x, distancelevel.y);
			}
			rope.AddComponent <SpriteRenderer> ();
			SpriteRenderer ropesprite = (SpriteRenderer)rope.GetComponent ("SpriteRenderer");
			int randomRope = Random.Range (0, this.ropesprite.Length); // random de cuerdas
			// Words longer than 7 syllables never use rope sprite 0, the one without leaves; this
			// loop needs at least two rope sprites or it never ends.
			if (tamristra > 7) {
				while (randomRope == 0) { // Cuerda sin hojas 
					randomRope = Random.Range (0, this.ropesprite.Length); // Random de nuevo
				}
			}
			ropesprite.sprite = this.ropesprite [randomRope];
			ropesprite.sortingOrder = -9;
			rope.AddComponent <Rigidbody2D> ();
			rope.AddComponent <BoxCollider2D> ();

			ropecol = (BoxCollider2D)rope.GetComponent ("BoxCollider2D");
			ropes [i] = rope; // Guarda la cuerda

			// Each rope owns its help arrow as a child, so cutting a rope also removes that arrow.
			FlechasAyuda[i] = Instantiator.getInstance().InstantiateObject(PrefabFlechas);
			FlechasAyuda[i].transform.parent= rope.transform;
			FlechasAyuda[i].transform.localPosition = new Vector3(0,5,0);
			FlechasAyuda[i].SetActive(false);
            // One coroutine per rope is started, and each shows all the arrows after one second.
            StartCoroutine(EsperaParaMostrarFlechasAyuda(1));
		}
		IniciarParpadeoRamas();
		/* FIN CREACIÓN DE LA CUERDA */

		/* TEXTO Y TAMAÑO DEL CUBO */
		if(cubes[i].transform.childCount>0)
		{
			foreach (Transform child in cubes[i].transform) {

				if(child.gameObject.name.Equals("answertext")){
					
					GETextAnswer = child.gameObject; // Encuentra el gameobject respuesta

					GETextAnswer.GetComponent<TextMesh>().text = UtilsCustom.getInstance().ResolveTextSize(ListRespuestas[i].getAnswer(),20); // Da el texto al textmesh
					//Tamaño de la tarjeta en función de la cantidad de letras:
					if(tamristra <= 6) {
						GETextAnswer.GetComponent<TextMesh>().fontSize = 60;
						cube.transform.localScale = new Vector2(0.35f,0.35f);
						CubeCollider.size = new Vector2(3,3);

						rope.transform.localScale = new Vector2(0.3f,0.3f);
						ropecol.size = new Vector2(5,3);
					} else if (tamristra > 6 && tamristra <= 8) {
						GETextAnswer.GetComponent<TextMesh>().fontSize = 45;
						cube.transform.localScale = new Vector2(0.3f,0.3f);
						CubeCollider.size = new Vector2(3,3);

						rope.transform.localScale = new Vector2(0.15f,0.3f);
						ropecol.size = new Vector2(4,3);
					} else if (tamristra > 8 && tamristra <= 12) {
						GETextAnswer.GetComponent<TextMesh>().fontSize = 50;
						cube.transform.localScale = new Vector2(0.2f,0.2f);
						CubeCollider.size = new Vector2(2,3);

						rope.transform.localScale = new Vector2(0.085f,0.4f);
						ropecol.size = new Vector2(4,4);
					} else {
						GETextAnswer.GetComponent<TextMesh>().fontSize = 60;
						cube.transform.localScale = new Vector2(0.15f,0.15f);
						CubeCollider.size = new Vector2(2,3);

						rope.transform.localScale = new Vector2(0.07f,0.4f);
						ropecol.size = new Vector2(4,4);
					} // En caso de que ocupe mucho el tamaño de la cadena el texmesh reduce su tamaño
				}
			}
		}
		/* FIN TEXTO Y TAMAÑO DEL CUBO */

		/* PONEMOS LAS RESPUESTAS COMO HIJOS DE LA PALABRA */
		cube.transform.parent = wordgo.transform;
		rope.transform.parent = wordgo.transform; // Se referencia a la palabra donde se crean sus hijos => las cuerdas
		/* FIN PONEMOS LAS RESPUESTAS */

		/* ARREGLO DE TAMAÑOS */
		if (tamristra == 10 || tamristra==9) { //Para que no se salgan los objetos por la derecha en 9 o 10 cubos
			GETextAnswer.GetComponent<TextMesh>().fontSize = 50;					//Tamaño del textmesh

			cube.transform.localScale = new Vector2(0.2f,0.2f);						//Tamaño del cubo entero
			CubeCollider.size = new Vector2(2,3);										//Tamaño del collider del cubo entero

			rope.transform.localScale = new Vector2(0.13f,0.4f);					//Tamaño de la rama entera
			ropecol.size = new Vector2(4,4);											//Tamaño del collider de la cuerda entera
		}
	}
	IEnumerator EsperaParaMostrarFlechasAyuda(float sec)
	{
        yield return new WaitForSeconds(sec);
		ActivarAyuda();
	}
	#endregion
	//END CONSTRUÇÃO DE LA RESPUESTA

	void PararParpadeoRamas ()
	{
		for (int i = 0; i < ropes.Length; i++) {
			if (ropes [i] != null) {
				LeanTween.cancel (ropes [i]);
			}
		}
	}

	void IniciarParpadeoRamas ()
	{
		for (int i = 0; i < ropes.Length; i++) {
			if (ropes [i] != null) {
				LeanTween.alpha (ropes [i], 0.6f, 0.5f).setLoopPingPong ().setRepeat (-1);
			}
		}
	}

	public void DesactivarAyuda ()
	{
		if (FlechasAyuda != null) {
			for (int i = 0; i < FlechasAyuda.Length; i++) {
				if (FlechasAyuda [i] != null) {
					FlechasAyuda [i].SetActive (false);
				}
			}
		}
	}

	public void ActivarAyuda ()
	{
		if (FlechasAyuda != null) {
			for (int i = 0; i < FlechasAyuda.Length; i++) {
				if (FlechasAyuda [i] != null) {
					FlechasAyuda[i].SetActive (true);
				}
			}
		}
	}

	#region ACENTUACIÓN
	void accentuate(){
		Vector3 mousePos = Camera.main.ScreenToWorldPoint (new Vector3 (mousePosition.x, mousePosition.y, levelpos.z));
		Vector2 mousePos2D = new Vector2 (mousePos.x, mousePos.y);
		for (int i = 0; i < cubes.Length; i++) { // Miraremos si el cubo donde se pulsa es igual al id en la situada en acentuar
			// A press on a cube counts as right if the cube index is in acentuar; paint stays true
			// once set, so no later press is counted as wrong.
			if (Physics2D.OverlapPoint (mousePos2D) != null && cubes [i].transform.name == Physics2D.OverlapPoint (mousePos2D).transform.name) {
				for (int j = 0; j < acentuar.Count; j++) {
					if (i == acentuar [j]) {						
						Instantiator.getInstance ().InstantiateObjectAtPosition (animationRight, mousePos); //Instanciamos la animación al pulsar en el objeto correcto
						painting ();
						lvl1lengua2.AudioManager.PlayFX ("Hit");						
						paint = true;					
					}
				}
				if (!paint) {
					lvl1lengua2.menuGames.menuGamesPanelGame.SetTextQuestion(LTController.getInstance().getText("lengua2a_question_incorrect"));
                    Instantiator.getInstance().InstantiateObjectAtPosition(animationError, mousePos); // Pulso en el objeto Incorrecto
					lvl1lengua2.AudioManager.PlayFX ("Fail");
					lvl1lengua2.Fail (false);
				}			
			}
		}
	}
	#endregion

	void painting(){ // Método que colorea el texto de las sílabas acentuadas
		for (int j = 0; j < acentuar.Count; j++) {
			int id = acentuar [j];
			foreach (Transform child in cubes[id].transform) {
				if(child.gameObject.name.Equals("answertext")){
					GameObject GETextAnswer = child.gameObject;
					GETextAnswer.GetComponent<TextMesh>().color = Color.yellow;
				}
			}
		}
		// Setting stage 2 makes the next Update throw the word into the bag exactly once, guarded
		// by finishQuestion.
		nextstep = 2; // Ha encontrado el acento y será como el final del juego
	}

	#region LANZAR A LA MOCHILA
	void tothebag(){
		// No throw and no Correct() while an error is pending or the level is finishing.
		if (!lvl1lengua2.waitToFinish && !YaHayError) {
			wordgo.GetComponent<Animation> ().Play ("throwtothebag");
			lvl1lengua2.AudioManager.PlayFX ("Lanzar");
			StartCoroutine (wordtothebag(1f)); 
			lvl1lengua2.Correct ();
		}
	}
	IEnumerator wordtothebag(float sec){
		yield return new WaitForSeconds (sec);

		for (int i = 0; i < cubes.Length; i++) 
		{
			Destroy (cubes [i]);
			// ropes[i-1] is destroyed with cube i, so every rope between two cubes is removed;
			// Destroy ignores ropes that were already cut.
			if (i > 0) 
			{
				Destroy (ropes[i - 1]);
			}
		}
		Instantiator.getInstance().DestroyGameObject (this.gameObject, 0);
		Instantiator.getInstance().DestroyGameObject (wordgo, 0);
	}

	public void DestruirPalabraErronea(){
		for (int i = 0; i < cubes.Length; i++) 
		{
			Destroy (cubes [i]);
			if (i > 0) 
			{
				Destroy (ropes[i - 1]);
			}
		}
		Instantiator.getInstance().DestroyGameObject (wordgo, 0);
		Instantiator.getInstance().DestroyGameObject (this.gameObject, 0);
	}
	#endregion
}
