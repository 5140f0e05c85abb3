/*
 * Drives one enemy. It picks a sprite and speed, then patrols back and forth between two screen
 * points by chaining tweens. A click on the enemy or an overlap with the answer ship kills it.
 * MoveToDie stops the patrol, spins the enemy, spawns effects and sends it off screen, and
 * DestroyEnemy then removes it. Each death is reported to the level controller through EnemyDie.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof(Rigidbody2D))]
public class EnemyControllerLengua3c : MonoBehaviour {
    [Header("LEVEL CONTROLLER")]
    public LevelControllerLengua3c lvlController;

    [Header("EFFECTS GAME")]
    public GameObject geEffect;
    public GameObject geEffectSmoke;
    public GameObject geEffectExplosion;

    [Header("SCREEN POSITIONS")]
    public bool directoToLeft;
    public Vector3 pointLeftScreen;
    public Vector3 pointRightScreen;
    /// <summary>
    /// Base seconds per leg; sprite index 1 cuts it by 20% and index 2 by 40%, e.g. 3 becomes 2.4
    /// or 1.8.
    /// </summary>
    public float timeToMove = 3f;

    [Header("SPRITES")]
    public List<Sprite> myListEnemiesSprites = new List<Sprite>();

    void Start () {
        // One index picks both the sprite and the speed reduction.
        int rndPosition = 0;

        if (lvlController.level == 2)
        {
            rndPosition = 0;
        }
        else if (lvlController.level == 2)
        {
            rndPosition = 1;
        }
        else if (lvlController.level == 3)
        {
            rndPosition = 2;
        }
		else
		{
			// The integer Random.Range excludes its upper bound, so this gives 0 to Count-1.
			rndPosition = Random.Range(0, myListEnemiesSprites.Count);
		}

        if (rndPosition == 1)
        {
            timeToMove = timeToMove - timeToMove * 0.2f;
        }
        else if (rndPosition == 2)
        {
            timeToMove = timeToMove - timeToMove * 0.4f;
        }
        // The list needs more entries than the chosen index, or this lookup throws.
        this.GetComponent<SpriteRenderer>().sprite = myListEnemiesSprites[rndPosition];

        // This collider, added at run time, is what click hits and the ship's trigger overlap
        // detect.
        this.gameObject.AddComponent<BoxCollider2D>();

        // First patrol leg; its completion callback starts the endless back-and-forth loop.
        if (directoToLeft)
        {
            LTDescr _aux = LeanTween.move(this.gameObject, pointLeftScreen, timeToMove).setEase(LeanTweenType.easeInOutQuad);
            _aux.setOnComplete(AnimationEnemy);
        }
        else
        {
            LTDescr _aux = LeanTween.move(this.gameObject, pointRightScreen, timeToMove).setEase(LeanTweenType.easeInOutQuad);
            _aux.setOnComplete(AnimationEnemy);
        }

        KeyListener.onLeftPressedWithGameObject += OnClick;
    }

    void AnimationEnemy()
    {
        // Each completed leg flips direction and schedules the next one, so patrol goes on until
        // MoveToDie cancels it.
        directoToLeft = !directoToLeft;

        if (directoToLeft)
        {
            LTDescr _aux = LeanTween.move(this.gameObject, pointLeftScreen, timeToMove).setEase(LeanTweenType.easeInOutQuad);
            _aux.setOnComplete(AnimationEnemy);
        }
        else
        {
            LTDescr _aux = LeanTween.move(this.gameObject, pointRightScreen, timeToMove).setEase(LeanTweenType.easeInOutQuad);
            _aux.setOnComplete(AnimationEnemy);
        }
    }

    void OnDestroy()
    {
        KeyListener.onLeftPressedWithGameObject -= OnClick;
    }

    private void OnClick(Vector3 position, GameObject clickedObject)
    {
        if (clickedObject == null || !clickedObject.transform.Equals(this.transform))
        {
            return;
        }

        MoveToDie();
        lvlController.EnemyDie(this.gameObject);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Matches the name that AnswerControllerLengua3c gives every spawned ship.
        if (other.gameObject.name.Equals("GEShipLengua3c"))
        {
            // Turning the collider off at once keeps a second overlap from reporting the same
            // death again.
            this.GetComponent<Collider2D>().enabled = false;
            MoveToDie();
            Instantiator.getInstance().InstantiateObjectAtPosition(geEffectExplosion, this.transform.position);
            lvlController.EnemyDie(this.gameObject);
        }
    }

    public void MoveToDie()
    {
        this.GetComponent<Collider2D>().enabled = false;
        // Cancelling the patrol tween keeps its completion callback from restarting the patrol.
        LeanTween.cancel(this.gameObject);

        lvlController.audioManager.PlayFX("Explosion");

        // Flipping direction sends the dying enemy toward the opposite point, and the spin
        // direction follows it.
        directoToLeft = !directoToLeft;

        if (directoToLeft)
        {
            LeanTweenController.getInstance().RotateAroundObjectLoopsClamp(this.gameObject, 360f, 1f);
        }
        else
        {
            LeanTweenController.getInstance().RotateAroundObjectLoopsClamp(this.gameObject, -360f, 1f);
        }

        Instantiator.getInstance().InstantiateAndDestroyAtPosition(geEffect, this.transform.position,1f);

        // The smoke is parented at the local origin at half scale, so it follows the enemy as it
        // falls away.
        GameObject aux= Instantiator.getInstance().InstantiateObjectAsChildren(geEffectSmoke, this.gameObject);
        aux.transform.localPosition = Vector3.zero;
        aux.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

        if (directoToLeft)
        {
            // After a 0.75 s pause the enemy eases out to the screen point over 2 s, then
            // DestroyEnemy runs.
            LTDescr _aux = LeanTween.move(this.gameObject, pointLeftScreen, 2f).setDelay(0.75f).setEase(LeanTweenType.easeInSine);
            _aux.setOnComplete(DestroyEnemy);
        }
        else
        {
            LTDescr _aux = LeanTween.move(this.gameObject, pointRightScreen, 2f).setDelay(0.75f).setEase(LeanTweenType.easeInSine);
            _aux.setOnComplete(DestroyEnemy);
        }
    }

    void DestroyEnemy()
    {
        // Any tweens still on the object are cancelled before it is destroyed.
        LeanTween.cancel(this.gameObject);
        Instantiator.getInstance().DestroyGameObjectByID(this.gameObject.GetInstanceID(), 0f);
    }
}
