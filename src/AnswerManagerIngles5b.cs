/*
 * Spawns one floating object per entry of an answer list: the first is named and sized as the
 * right answer, the rest as wrong. Each starts at a position from lvlController.GetRandomPosition
 * and gets an impulse from GetForceToCenter. Update passes every answer to ReallocateFromLimits
 * each frame until RemoveAnswers sets gointOut, pushes them with GetForceToOuterSpace and turns
 * off their colliders. GenerateAnswers first clears the earlier set and stores the list so ReSpawn
 * can rebuild it.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnswerManagerIngles5b : MonoBehaviour {

    public GameObject answerTemplate;

    /// <summary>
    /// Set by RemoveAnswers and cleared by GenerateAnswers; while true, Update skips
    /// ReallocateFromLimits so the pushed answers are left to move freely.
    /// </summary>
    private bool gointOut = false;

    private List<GameObject> instantiatedAnswers = new List<GameObject>();

    public LevelControllerIngles5b lvlController;

    private List<Answer> actualMove;

    public float maxVelocity = 1f, minVelocity = .5f;

    private void Update() {

        if (gointOut)
            return;

        for (int i = 0; i < instantiatedAnswers.Count; i++) {
            lvlController.ReallocateFromLimits(instantiatedAnswers[i]);
        }
    }

    ///<summary>
    /// Arguments an array of answers, instantiates an answer for each answer;
    /// the first one is the right answer and the rest are wrong
    ///</summary> 
    public void GenerateAnswers(List<Answer> answers) {
        gointOut = false;
        this.actualMove = answers;
        // Hands each earlier answer to DestroyGameObject with 2f and empties the list, so Update
        // and RemoveAnswers only see the new set.
        DestroyAnswers();
        GameObject ans;
        for (int index = 0; index < answers.Count; index++) {

            ans = Instantiator.getInstance().InstantiateObject(answerTemplate);
            ans.name = "Answer_" + ((index == 0) ? "RIGHT" : "WRONG");
            // Only index 0 gets the larger 1.3 collider radius; every other answer gets 1.
            ans.GetComponent<CircleCollider2D>().radius = (index == 0) ? 1.3f : 1f;
            ans.transform.position = lvlController.GetRandomPosition();
            ans.GetComponent<AsteroidControllerIngles5b>().lvlController = lvlController;
            ans.GetComponent<Rigidbody2D>().AddForce(lvlController.GetForceToCenter(ans.transform.position, minVelocity, maxVelocity), ForceMode2D.Impulse);
            ans.transform.GetChild(0).GetComponentInChildren<TextMesh>().text = answers[index].getAnswer();

            LeanTween.alpha(ans.transform.GetChild(0).gameObject, 0.3f, 1.5f).setLoopPingPong();

            instantiatedAnswers.Add(ans);
        }
    }

    ///<summary>
    /// Pushes the current answers out of the play area and disables their colliders
    ///</summary>  
    public void RemoveAnswers() {
        gointOut = true;
        foreach (GameObject ans in instantiatedAnswers) {
            if (ans.GetComponent<Rigidbody2D>()) {
                ans.GetComponent<Rigidbody2D>().AddForce(lvlController.GetForceToOuterSpace(ans.transform.position), ForceMode2D.Impulse);
                ans.GetComponent<Collider2D>().enabled = false;
            }
        }
    }

    ///<summary>
    /// Generates the current answers again
    ///</summary>  
    public void ReSpawn() {
        // Needs an earlier GenerateAnswers call: before one, actualMove is null and
        // GenerateAnswers throws on answers.Count.
        GenerateAnswers(actualMove);
    }

    private void DestroyAnswers() {
        foreach (GameObject ans in instantiatedAnswers) {
            Instantiator.getInstance().DestroyGameObject(ans, 2f);
        }
        instantiatedAnswers.Clear();
    }
}
