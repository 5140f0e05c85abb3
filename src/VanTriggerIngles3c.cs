/*
 * When a collider whose parent's name contains Anim enters, that parent is moved under this
 * object's grandparent. Its animations stop, and its answer and animal indices go to CheckAnswers.
 */
using UnityEngine;

public class VanTriggerIngles3c : MonoBehaviour {

    public LevelControllerIngles3c lvl;
	
    void OnTriggerEnter2D(Collider2D col) {

        if (col.transform.parent.transform.name.Contains("Anim"))
        {
            col.transform.parent.transform.parent = transform.parent.transform.parent;

            col.GetComponent<AnimalAnimatorControllerIngles3c>().StopAllAnimations();
            
            lvl.CheckAnswers(col.GetComponentInParent<AnswerControllerIngles3c>().answerIndex, col.GetComponentInParent<AnswerControllerIngles3c>().animalIndex);
        }
    }
}
