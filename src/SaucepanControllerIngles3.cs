/*
 * Checks ingredients dropped on a saucepan against an ordered answer list and shows progress on a
 * blackboard. CortadaFruta accepts an item only if its answer index equals correctMove. A match
 * shows the word, shrinks the item above the pan and renames it so OnTriggerEnter2D destroys it
 * when it falls in, and finishing the list calls the level's Correct. A mismatch sets failed,
 * which blocks every later call here, calls Fail and flings the item away.
 */
using UnityEngine;
using System.Collections;

public class SaucepanControllerIngles3 : MonoBehaviour {

	public Level1Ingles3 lvl1;
	public int correctMove;
	public JugadaRespuestasGeneral jugada;


	public bool failed;



	/// <summary>
	/// Items get this name only after being accepted in CortadaFruta, so only accepted ingredients
	/// are destroyed on entry.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.name=="Destruir")
		{ 
			Destroy(other.gameObject);
			lvl1.AudioManager.PlayFX("SoltarEnCaldero");
			lvl1.AudioManager.PlayFX("FuegoOK");
		}

	}



	/// <summary>
	/// Words of the answers accepted so far, separated by spaces; cleared on a mismatch and by
	/// Reset.
	/// </summary>
	private string solutions = string.Empty; 
	public void CortadaFruta(GameObject other)
	{ 	
		if( lvl1.waitToFinish == false && failed == false && other.name.StartsWith("food")){
			if (other.GetComponent<AnswerControllerIngles3>().answerindex == correctMove) {
				Instantiate(lvl1.EfectoAcierto, other.transform.position, Quaternion.identity);
				correctMove++;

				//Just a visual feedback 
				string solutiondisplay = "<color=lime>";
				// Adds one placeholder per answer still missing: with 4 answers and correctMove
				// now 1, three underscores are appended.
				for(int i = correctMove; i < jugada.respuestas.Count; i++)
				{
					solutiondisplay +="  _";
				}
				solutiondisplay+="</color>";

				if(lvl1.blackboard.transform.childCount >0)
				{
					foreach (Transform child in lvl1.blackboard.transform) {
						if(child.name.Equals("Text"))
						{
							solutions += other.GetComponent<AnswerControllerIngles3>().word +" ";
							child.GetComponent<TextMesh>().text = solutions + solutiondisplay;
							// Rewraps the grown text so it fits inside the child's collider.
							UtilsCustom.getInstance().WrapTextToCollider(child.GetComponent<TextMesh>(), child.GetComponent<BoxCollider2D>(), 2.0f);
						}
					}
				}

				lvl1.EmitColumWhite.Play();
				other.gameObject.GetComponent<Reubicador>().SortingOrder = -2;


				other.gameObject.GetComponent<Rigidbody2D>().velocity= new Vector3(0f,0f,0f);
				other.gameObject.transform.position = this.transform.position + new Vector3(0,1.5f,0);
				other.gameObject.transform.localScale=new Vector3(0,0,0);
				other.gameObject.GetComponent<SpriteRenderer>().sortingOrder=-4;
				other.gameObject.GetComponent<Reubicador>().SortingOrder=-4;
				other.transform.GetChild(0).GetComponent<Reubicador>().SortingOrder=-3;
				
				other.GetComponent<ItemControllerIngles3>().used =true;
				lvl1.AudioManager.PlayFX("Corte");
				other.gameObject.name ="Destruir";
				LeanTween.scale(other.gameObject, new Vector3(0.22f,0.22f,0.2f), 0.3f);
				Instantiate(lvl1.EfectoAparicion, other.gameObject.transform.position,  Quaternion.identity);
				lvl1.AudioManager.PlayFX("SoltarIngrediente");
											
				// correctMove was already incremented, so equality means the last answer was just
				// accepted, and it is reset to 0 before Correct is called.
				if (correctMove == jugada.respuestas.Count) {
					correctMove=0;
					lvl1.Correct ();
				} else {
					//just a bit of extra smoke 
					lvl1.EmitColumWhite.Play();
					StartCoroutine(WaitforWhiteSmoke(1.5f));
				}
				
		}else{	
				Instantiate(lvl1.EfectoError, other.transform.position, Quaternion.identity);
				failed = true;
				lvl1.Fail ();
				solutions = string.Empty;
				// Tilts the item 30 to 40 degrees left or right at random, so the impulse along
				// its rotated up axis throws it up and sideways with a random spin.
				float igamt =  Random.Range(30f, 40f);
				float ev =  Random.Range(0f, 1f);
				other.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
				
				if (ev <= 0.5f) {
					other.transform.rotation = Quaternion.Euler (new Vector3 (0f, 0f, -igamt));
				} else {
					other.transform.rotation = Quaternion.Euler (new Vector3 (0f, 0f, igamt));
				}
				
				
				other.GetComponent<Rigidbody2D>().AddForce(other.transform.localRotation * Vector2.up * 6f, ForceMode2D.Impulse);
				other.GetComponent<Rigidbody2D>().AddTorque(Random.Range(5.1f,10.5f));				
				
			}


		}



	}


	private IEnumerator WaitforWhiteSmoke(float sec)
	{
		yield return new WaitForSeconds(sec);
		lvl1.EmitColumWhite.Stop();
	}



	private IEnumerator DisablingStarEffect(float sec)
	{
		yield return new WaitForSeconds(sec);

		LeanTween.scale(this.transform.parent.gameObject, new Vector2(1.0f,1.5f), 0.5f).setEase(LeanTweenType.easeInOutElastic);	
	}

	//This function is called from outside 
	public void Reset()
	{
		solutions = string.Empty;
	}



}
