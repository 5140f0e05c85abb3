/*
 * Passes a collision from a scoring ball to the level's LevelAnswersControllerMatematicas3Lv1 as a
 * click on this answer, unless the level is waiting to finish.
 */
using UnityEngine;

public class AnswerControllerMatematicas3 : MonoBehaviour 
{
	public int answerindex;
	public GameObject GELevel;
	public bool moveRight;

	void OnCollisionEnter2D(Collision2D collision){
	
		if(GELevel.GetComponent<LevelAnswersControllerMatematicas3Lv1>() != null){
			
			if(GELevel.GetComponent<LevelAnswersControllerMatematicas3Lv1>().waitToFinish == false){
				// A ball only counts if its name starts with GEBall and its canScore flag is set.
				if(collision.transform.name.StartsWith ("GEBall") == true && collision.transform.GetComponent<BallControllerMatematicas3>().canScore){
					GELevel.GetComponent<LevelAnswersControllerMatematicas3Lv1>().OnClickButton(this.gameObject,answerindex);
				}
			}
		}
	}
}
