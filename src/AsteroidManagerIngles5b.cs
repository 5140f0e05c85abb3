/*
 * Spawns nAsteroids asteroid objects, each with a random sprite, size and position and an impulse
 * from lvlController.GetForceToCenter; the size range comes from the level, read once in Start.
 * Update passes each asteroid to ReallocateFromLimits every frame until RemoveAsteroids sets
 * gointOut, pushes them with GetForceToOuterSpace and disables their colliders. The next
 * GenerateAsteroids clears gointOut and replaces the whole set.
 */
using System.Collections.Generic;
using UnityEngine;

public class AsteroidManagerIngles5b : MonoBehaviour {

    //Number of asteroids generated
    public int nAsteroids;
    public GameObject asteroidTemplate;
    public Sprite[] asteroidTextures;

    private bool gointOut = false;

    private List<GameObject> instantiatedAsteroids = new List<GameObject>();

    public LevelControllerIngles5b lvlController;

    public float maxVelocity = 1.7f, minVelocity = .7f;
    public float bigSize = 1.88f, midSize = 1.44f, smallSize = .88f;
    private float maxSize = 2f, minSize = .5f;

    /// <summary>
    /// Level 1 fixes every size at midSize (1.44); levels 2 and 3 draw from 1.44 to 1.88; any other
    /// level draws from 0.88 to 1.88. Before Start runs, the 0.5 to 2 defaults apply.
    /// </summary>
    private void Start() {
        switch (lvlController.level) {
            case 1:
                maxSize = midSize;
                minSize = midSize;
                break;
            case 2:
            case 3:
                maxSize = bigSize;
                minSize = midSize;
                break;
            default:
                maxSize = bigSize;
                minSize = smallSize;
                break;
        }
    }

    private void Update() {

        if (gointOut)
            return;

        for (int i = 0; i < instantiatedAsteroids.Count; i++) {
            lvlController.ReallocateFromLimits(instantiatedAsteroids[i]);
        }
    }

    ///<summary>
    /// Instantiates random asteroids at random positions with random sizes
    ///</summary>  
    public void GenerateAsteroids() {
        gointOut = false;
        DestroyAsteroids();
        GameObject ast;
        for (int i = 0; i < nAsteroids; i++) {

            ast = Instantiator.getInstance().InstantiateObject(asteroidTemplate);
            ast.name = "Asteroid_" + i;
            ast.transform.position = lvlController.GetRandomPosition();
            float randomSize = Random.Range(minSize, maxSize);
            ast.transform.localScale = new Vector3(randomSize, randomSize); 
            // Mass grows with size: an asteroid scaled 1.44 gains 2.88 over the template's mass.
            ast.GetComponent<Rigidbody2D>().mass += 2f*randomSize;
            ast.GetComponent<AsteroidControllerIngles5b>().lvlController = lvlController;
            // The integer Random.Range excludes its upper bound, so the index runs from 0 to
            // Length−1; asteroidTextures needs at least one entry or this indexing throws.
            ast.GetComponent<SpriteRenderer>().sprite = asteroidTextures[Random.Range(0,asteroidTextures.Length)];

            ast.GetComponent<Rigidbody2D>().AddForce(lvlController.GetForceToCenter(ast.transform.position,minVelocity,maxVelocity),ForceMode2D.Impulse); 

            instantiatedAsteroids.Add(ast);
        }
    }

    ///<summary>
    /// Pushes the current asteroids out of the play area and disables their colliders
    ///</summary>  
    public void RemoveAsteroids() {
        gointOut = true;
        foreach (GameObject ast in instantiatedAsteroids) {
            ast.GetComponent<Rigidbody2D>().AddForce(lvlController.GetForceToOuterSpace(ast.transform.position), ForceMode2D.Impulse);
            ast.GetComponent<Collider2D>().enabled = false;
        }
    }

    /// <summary>
    /// Hands every current asteroid to DestroyGameObject with 2f and empties the list, so only the
    /// new set is tracked.
    /// </summary>
    private void DestroyAsteroids() {
        foreach (GameObject ast in instantiatedAsteroids) {
            Instantiator.getInstance().DestroyGameObject(ast, 2f);
        }
        instantiatedAsteroids.Clear();
    }
}
