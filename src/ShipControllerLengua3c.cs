/*
 * Drives one launched ship. Start gives it a random sprite, TakeOff plays the ignition sound and
 * shows its effect, and its trigger ends the level's turn. Touching an object named exactly
 * GEBlockUp counts as right; touching an enemy clone makes it explode and counts as wrong.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class ShipControllerLengua3c : MonoBehaviour {

    [Header("LEVEL CONTROLLER")]
	public LevelControllerLengua3c lvlController;

	[Header("EFFECTS GAME")]
	public GameObject geEffect;
	public GameObject geEffectExplosion;

	[Header("SPRITES")]
	public List<Sprite> myListShipsSprites = new List<Sprite>();
    // Use this for initialization
	void Start () {
		// The int range excludes the count, so the sprite index is always valid, but the list must
		// not be empty.
		gameObject.GetComponent<SpriteRenderer>().sprite = myListShipsSprites[UnityEngine.Random.Range(0,myListShipsSprites.Count)];
	}

	public void TakeOff(){
		lvlController.audioManager.PlayFX ("Ignicion");
		geEffect.SetActive (true);
	}

	void OnTriggerEnter2D(Collider2D other){		
		if(other.gameObject.name.Equals("GEBlockUp")){
			lvlController.FinishTurnGame(true);
            LeanTween.cancel (gameObject);
            // Tweens are cancelled first, so that none keep moving the destroyed ship.
            Instantiator.getInstance().DestroyGameObjectByID(gameObject.GetInstanceID(), 0.0f);

        }
        else if(other.gameObject.name.Equals("GEEnemyLengua3c(Clone)")){
            EffectDanger();			
            lvlController.FinishTurnGame(false);
            LeanTween.cancel (gameObject);
            Instantiator.getInstance().DestroyGameObjectByID(gameObject.GetInstanceID(), 0.0f);
		}
	}

    public void EffectDanger()
    {
        lvlController.audioManager.PlayFX("Explosion");
        Instantiator.getInstance().InstantiateAndDestroyAtPosition(geEffectExplosion, transform.position, 0.6f);
    }

}
