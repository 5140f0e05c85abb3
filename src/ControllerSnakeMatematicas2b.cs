/*
 * Builds and animates a chain of segment objects under one container. The cubes list runs from the
 * tail at index 0 to the head at the last index, and every grow, blink, pulse and destroy step
 * relies on that order. Update drags each segment to sit behind the one ahead of it. Eating plays
 * a head-to-tail pulse whose coroutine then calls AddBodySnake. DestroyAll removes the pieces head
 * first and then resets the level.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class ControllerSnakeMatematicas2b : MonoBehaviour {
	private bool create = false;
	public GameObject GroupWordsMatematicas2b;
	private GameObject wordgo;
	private GameObject cube;
	List<GameObject> cubes = new List<GameObject>();
	public int minStartSnake = 4;
	/// <summary>
	/// Index 0 is used for the head, 1 for body pieces and 2 for the tail.
	/// </summary>
	public Sprite[] letrisSprite;
	public GameObject geAnswerLevel1;
	public LevelControllerMatematicas2b lvl1Matematicas2b;
	public GameObject EfectoEstrellaPrefab;
	private GameObject EfectoEstrella;
	private GameObject Cabeza;

	void Start () {
		wordgo = Instantiator.getInstance().InstantiateObject(GroupWordsMatematicas2b);
		wordgo.transform.parent = lvl1Matematicas2b.transform;
		CreateSnake();
	}

	void Update () 
	{

        if(create)
		{
			// Walks from the head toward the tail, so each segment follows a neighbour that has
			// already moved this frame; the head itself is skipped because it moves on its own.
			for(int x = cubes.Count - 1; x > -1; x--)
			{
				if(x != cubes.Count-1 && cubes[x] != null && cubes[x+1] != null)
				{					
					Vector3 pos = cubes[x].transform.position - cubes[x+1].transform.position;
					// Keeps the segment on the line from the segment ahead of it, exactly its own
					// scale.y away, like a chain link.
					pos = pos.normalized * cubes[x].transform.localScale.y;
					cubes[x].transform.position = pos + cubes[x+1].transform.position;

					
					Vector3 _currentPosition = cubes[x].transform.position;
					Vector3 _lastPosition = cubes[x+1].transform.position;
					
					if (_currentPosition != _lastPosition)
					{
						// Atan2 takes x before y here, so the angle is measured from +Y. For
						// example, a segment directly right of the one ahead gives atan2(1, 0) =
						// 90 degrees, so Z = -90 + 270 = 180.
						var rado = Mathf.Atan2(_currentPosition.x - _lastPosition.x, _currentPosition.y - _lastPosition.y);
						var grad = rado * Mathf.Rad2Deg;

						cubes[x].transform.eulerAngles = new Vector3(0,0,-grad+90f+180f);
					}
				}
			}
		}
		
		if(cubes!=null)
		{
			for(int x = cubes.Count - 1; x > cubes.Count; x--)
			{
				FacingSprite(cubes[x], cubes[x+1], false);
				Debug.Log(cubes[x].name + " - " + cubes[x].transform.eulerAngles);
			}
		}

		if (EfectoEstrella != null && Cabeza != null) {
			EfectoEstrella.transform.position = Cabeza.transform.position;
			EfectoEstrella.transform.rotation = Cabeza.transform.rotation;
		}
    }
	
	/// <summary>
	/// Turns child 0 to point from s2 toward s1 in the XY plane. The zero check skips the turn when
	/// both positions coincide, and tail pieces use a local angle offset by -200 degrees.
	/// </summary>
	void FacingSprite(GameObject s1, GameObject s2, bool tail){
		Vector3 dir = s1.transform.position - s2.transform.position;
		
		dir = new Vector3(dir.x, dir.y, 0);
		dir.Normalize();
		if (dir != Vector3.zero)
		{
			var rado = Mathf.Atan2(dir.y, dir.x);
			var grad = rado * Mathf.Rad2Deg;
			
			if(!tail)
			{
				s1.transform.GetChild(0).eulerAngles = new Vector3(0, 0, grad);
			}
			else
			{
				s1.transform.GetChild(0).localEulerAngles = new Vector3(0, 0, grad-200f);
			}


		}
	}
	
	void CreateSnake()
	{
		// A new list drops the references to any earlier segments but does not destroy them.
		cubes = new List<GameObject>();
		bool lastcube = false;
		bool oneItem = false;

		// Index 0 becomes the tail, index minStartSnake-1 the head and the rest body. With
		// minStartSnake 1, the single piece takes the tail branch and no head is made.
		for(int i=0; i<(minStartSnake); i++)
		{
			cube = Instantiator.getInstance().InstantiateObject(geAnswerLevel1);

			oneItem = false;

			if(i==0)
			{
				oneItem=true;
				lastcube = false;
			}
			else if(i==minStartSnake-1)
			{
				lastcube = true;
			}
			if(!lastcube)
			{
				cube.GetComponent<Animator>().enabled = false;
			}
			
			
			if(!lastcube)
			{
				// Body sorting orders climb toward the head, and the head is fixed at 200. For
				// example, minStartSnake 4 gives the tail 95, then 96 and 97 for the body.
				cube.transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().GetComponent<Renderer>().sortingOrder = 99 - minStartSnake + i;
				foreach (Transform child in cube.transform) 
				{
					if(child.name.StartsWith("EyesAgudas"))
					{
						child.gameObject.SetActive(false);
					}
				}
				
			}
			else
			{
				cube.transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().GetComponent<Renderer>().sortingOrder = 200;
			}
			
			
			cube.name = "cube["+i+"]";
			cube.transform.localScale = new Vector2(0.3f, 0.3f);

            
			SpriteRenderer setLetriSprite = (SpriteRenderer) cube.transform.GetChild(1).GetComponent("SpriteRenderer");
            SpriteRenderer borderSprite = (SpriteRenderer) cube.transform.GetChild(2).GetComponent("SpriteRenderer");


			if(i==0 || oneItem)
			{
				setLetriSprite.sprite = letrisSprite[2];
				borderSprite.sprite = letrisSprite[2];
			}
			else if(lastcube)
			{
				setLetriSprite.sprite = letrisSprite[0];
				borderSprite.sprite = letrisSprite[0];
			}
			else
			{
				setLetriSprite.sprite = letrisSprite[1];
				borderSprite.sprite = letrisSprite[1];
			}
			
			
			
			
			setLetriSprite.gameObject.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
			borderSprite.gameObject.transform.localScale = new Vector3(1.23f, 1.23f, 1.23f);
			
			
			if(i==0)
			{
				cube.transform.localPosition = new Vector2(0f,0f);
			}
			else if(i!=minStartSnake-1 && i != 1)
			{
				// Each piece is laid out along X, the previous sprite's width times 0.65 past the
				// last piece. The piece after the tail and the head use 0.75, which leaves a wider
				// gap.
				cube.transform.localPosition = new Vector2(cubes[i-1].transform.position.x+(cubes[i-1].transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().bounds.size.x*0.65f),0f);
			}
			else
			{
				cube.transform.localPosition = new Vector2(cubes[i-1].transform.position.x+(cubes[i-1].transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().bounds.size.x*0.75f),0f);
			}
			cube.transform.parent = wordgo.transform;
			
			
			if(lastcube)
			{
				cube.name = "Head"+cube.name;
				// Only the head gets the line-follow component and the star effect; body pieces
				// get a smaller collider radius instead.
				cube.AddComponent<HeadFollowLineControllerMatematicas2b>();
				cube.GetComponent<HeadFollowLineControllerMatematicas2b>().levelControllerMatematicas2b = lvl1Matematicas2b;
				Cabeza = cube;

				EfectoEstrella = Instantiator.getInstance().InstantiateObjectAtPosition(EfectoEstrellaPrefab, cube.transform.position);
				EfectoEstrella.transform.localScale = new Vector3(0,0,0);
				EfectoEstrella.transform.parent = lvl1Matematicas2b.transform;
				LeanTween.alpha(EfectoEstrella, 0.6f, 0.01f);
				EfectoEstrella.SetActive(false);
			}
			else
			{
				cube.GetComponent<CircleCollider2D>().radius = 0.47f;
			}
			
			
			// Every piece except the head gets a body component, and only index 0 is flagged as
			// the tail.
			if(i!=(minStartSnake-1))
			{
				cube.AddComponent<SnakeBodyMatematicas2b>();
				cube.GetComponent<SnakeBodyMatematicas2b>().levelControllerMatematicas2b = lvl1Matematicas2b;
				if(i==0)
				{
					cube.GetComponent<SnakeBodyMatematicas2b>().tail = true;
				}
			}
			
			cubes.Add(cube);
		}
		
		wordgo.transform.position = lvl1Matematicas2b.GESnakePosition.transform.position;
		
		create = true;
	}


	/// <summary>
	/// Grows the chain by one tail piece at the current tail's position and rotation. It needs at
	/// least two segments because it reads cubes[1].
	/// </summary>
	public void AddBodySnake()
	{
		if(cubes[0] != null)
		{
			cube = Instantiator.getInstance().InstantiateObjectAtPosition(geAnswerLevel1, cubes[0].transform.position);
			cube.transform.rotation = cubes[0].transform.rotation;
			cube.GetComponent<Animator>().enabled = false;
			
			cube.name = "cube["+(cubes.Count+1)+"]";
			

            
			SpriteRenderer setLetriSprite = (SpriteRenderer) cube.transform.GetChild(1).GetComponent("SpriteRenderer");
			SpriteRenderer borderSprite = (SpriteRenderer) cube.transform.GetChild(2).GetComponent("SpriteRenderer");


			
			setLetriSprite.sprite = letrisSprite[2];
			borderSprite.sprite = letrisSprite[2];
			
			
			
			
			setLetriSprite.gameObject.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
			borderSprite.gameObject.transform.localScale = new Vector3(1.23f, 1.23f, 1.23f);
			
			cube.AddComponent<SnakeBodyMatematicas2b>();
			cube.GetComponent<SnakeBodyMatematicas2b>().levelControllerMatematicas2b = lvl1Matematicas2b;
			cube.GetComponent<SnakeBodyMatematicas2b>().tail = true;
			
			cube.transform.localScale = new Vector2(0f,0f);
			
			LeanTween.scale(cube, new Vector2(0.3f, 0.3f), 1f).setEase(LeanTweenType.easeOutElastic);
			
			cube.transform.parent = wordgo.transform;
			
			// This is read before the Insert below, so it copies the state of the piece just ahead
			// of the old tail, and a blinking tail stays blinking.
			cube.GetComponent<SnakeBodyMatematicas2b>().Intocable = cubes[1].GetComponent<SnakeBodyMatematicas2b>().Intocable;
			if(cube.GetComponent<SnakeBodyMatematicas2b>().Intocable)
			{
				LeanTween.alpha(cube, 0.5f, 0.1f);
				LeanTween.alpha(cube, 0.2f, 0.5f).setLoopPingPong().setDelay(0.21f);
			}
			// The new piece becomes index 0. The old tail, now at index 1, loses its tail flag and
			// takes the body sprite.
			cubes.Insert(0,cube);
			
			

			
			//quitar tail
			cubes[1].GetComponent<SnakeBodyMatematicas2b>().tail = false;

			cubes[1].transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().sprite = letrisSprite[1];
			cubes[1].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().sprite = letrisSprite[1];
			
			
			lvl1Matematicas2b.AudioManager.PlayFX("NuevaBola");
			// ORDER		
			bool lastcube = false;

			// Sorting orders are recomputed for the shifted indices. For example, five segments
			// with minStartSnake 4 give 95, 96, 97, 98, and 200 for the head.
			for (int i=0; i<(cubes.Count); i++)
			{
				lastcube = false;
				if(i==cubes.Count-1)
				{
					lastcube=true;
				}
				
				
				if(!lastcube)
				{
					if(cubes[i]!=null)
					{
						cubes[i].transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().GetComponent<Renderer>().sortingOrder = 99 - minStartSnake + i;
					}
				}
				else if(cubes[i]!=null)
				{
					cubes[i].transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().GetComponent<Renderer>().sortingOrder = 200;
				}
			}
			
			foreach (Transform child in cube.transform) 
			{
				if(child.name.StartsWith("EyesAgudas"))
				{
					child.gameObject.SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Pulses from head to tail, each piece starting 0.15 s after the one ahead of it. Body
	/// colliders stay off during the pulse.
	/// </summary>
	public void AnimationEatSnake()
	{
		int retardo=1;
		for(int i=cubes.Count-1; i>=0; i--)
		{
			if(i!=cubes.Count-1)
			{
				cubes[i].GetComponent<CircleCollider2D>().enabled = false;
			}
			
			if(i==cubes.Count-1)
			{
				LeanTween.scale(cubes[i], new Vector3(0.25f,0.35f,0.25f), 0.1f).setEase(LeanTweenType.easeOutSine);
				LeanTween.scale(cubes[i], new Vector3(0.4f,0.4f,0.4f), 0.15f).setEase(LeanTweenType.easeOutSine).setDelay(0.1f);
				LeanTween.scale(cubes[i], new Vector3(0.3f,0.3f,0.3f), 0.15f).setEase(LeanTweenType.easeInSine).setDelay(0.25f);
			}
			else
			{
				LeanTween.scale(cubes[i], new Vector3(0.4f,0.4f,0.4f), 0.15f).setEase(LeanTweenType.easeOutSine).setDelay(retardo*0.15f);
				LeanTween.scale(cubes[i], new Vector3(0.3f,0.3f,0.3f), 0.15f).setEase(LeanTweenType.easeInSine).setDelay((0.15f)+(retardo*0.15f));
				if(i==0)
				{
					// Fires when the tail starts shrinking. With four segments the tail has
					// retardo 4, so the wait is 0.15 + 0.6 = 0.75 s.
					StartCoroutine(ActivarCubosEn(0.15f+(retardo*0.15f)));
				}
			}
			
			retardo++;
		}
	}

	/// <summary>
	/// Re-enables each surviving segment's collider and then grows the chain, so each pulse ends
	/// with one more piece.
	/// </summary>
	IEnumerator ActivarCubosEn(float Segundos)
	{
		yield return new WaitForSeconds(Segundos);
		
		for(int i=cubes.Count-1; i>=0; i--)
		{
			if(cubes[i]!=null)
			{
				cubes[i].GetComponent<CircleCollider2D>().enabled = true;
			}

		}
		
		AddBodySnake();
	}

	/// <summary>
	/// Makes every non-head piece kinematic and untouchable and sets it blinking between 0.5 and
	/// 0.2 alpha. The random delays keep pieces out of step. After Tiempo seconds it reverts them
	/// and clears the level's bonusStarActive flag.
	/// </summary>
	public void HacerColaIntocable(float Tiempo)
	{
		int retardo=1;
		for(int i=cubes.Count-1; i>=0; i--)
		{
			if(i!=cubes.Count-1)
			{
				cubes[i].GetComponent<Rigidbody2D>().isKinematic = true;

				cubes[i].GetComponent<SnakeBodyMatematicas2b>().Intocable = true;

				LeanTween.alpha(cubes[i], 0.5f, 0.1f);
				LeanTween.alpha(cubes[i], 0.2f, 0.5f).setLoopPingPong().setDelay(UnityEngine.Random.Range(0.1f,0.9f));				
			}
			retardo++;
		}

		StartCoroutine(EsperarParaLaColaNormal(Tiempo));
	}

	IEnumerator EsperarParaLaColaNormal(float Secs)
	{
		yield return new WaitForSeconds(Secs);
		HacerColaNormal();
		lvl1Matematicas2b.bonusStarActive = false;
	}
	
	public void HacerColaNormal()
	{
		int retardo=1;
		for(int i=cubes.Count-1; i>=0; i--)
		{
			if(i!=cubes.Count-1)
			{
				if (cubes[i] && cubes[i].GetComponent<SnakeBodyMatematicas2b>())
				{
					cubes[i].GetComponent<SnakeBodyMatematicas2b>().Intocable = false;
					// Cancelling stops the blink and any grow tween mid-way, which is why both
					// alpha and scale are set back to normal afterwards.
					LeanTween.cancel(cubes[i]);
					LeanTween.alpha(cubes[i], 1f, 0.1f);
					LeanTween.scale(cubes[i], new Vector3(0.3f, 0.3f, 0.3f), 0.1f).setEase(LeanTweenType.easeInSine);
				}
			}
			retardo++;
		}
	}
	
	
	/// <summary>
	/// Destroys pieces head first, 0.05 s apart, each with a copy of the fail effect. With four
	/// pieces, retardo ends at 5, so the reset comes at 0.75 s.
	/// </summary>
	public void DestroyAll(GameObject GEEffectFailAnswer)
	{
		int retardo=1;
		for(int i=cubes.Count-1; i>=0; i--)
		{
			StartCoroutine(WaitForDestroyBody(GEEffectFailAnswer, cubes[i], retardo*0.05f));
			retardo++;
		}
		
		StartCoroutine(WaitForDestroyAll(retardo*0.15f));
	}
	
	
	IEnumerator WaitForDestroyAll(float sec)
	{
		yield return new WaitForSeconds(sec);
		lvl1Matematicas2b.ResetGame();
		Instantiator.getInstance().DestroyGameObjectByID(gameObject.GetInstanceID(), 0f);
		Instantiator.getInstance().DestroyGameObjectByID(wordgo.GetInstanceID(), 0f);
	}
	
	
	
	IEnumerator WaitForDestroyBody(GameObject GEEffectFailAnswer, GameObject itemcube, float sec)
	{
		yield return new WaitForSeconds(sec);
		
		// The piece may have been destroyed during the wait, so both steps check it.
		if(itemcube!=null)
		{
			var geInstantiateEffectFailAnswer = Instantiator.getInstance().InstantiateObjectAtPosition(GEEffectFailAnswer, itemcube.transform.position);
			geInstantiateEffectFailAnswer.transform.localEulerAngles = new Vector3(90f, 0f, 0f);
		}

		if(itemcube!=null)
		{
			Instantiator.getInstance().DestroyGameObjectByID(itemcube.GetInstanceID(), 0f);
		}
	}

}
