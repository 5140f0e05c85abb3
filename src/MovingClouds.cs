/*
 * Spawns drifting background clouds at random intervals until stopped, using the day or night
 * prefabs. Update starts one waiting Clouds coroutine at a time. When its wait ends, the coroutine
 * gets a moving cloud from LeanTweenController, attaches an AutoDestroyScreen set up for the drift
 * direction and records the cloud in a list. StopClouds fades the recorded clouds, and
 * DestroyClouds then removes them and empties the list. StartClouds lets Update resume spawning.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MovingClouds : MonoBehaviour {

    [Header("GameObjects")]
    public GameObject cloud1;
    public GameObject cloud2;
    public GameObject cloud1Night;
    public GameObject cloud2Night;
    private Vector3 distance;
    private bool stopClouds;

    [Header("Others")]
    public bool isDay = true;
    private bool clouds = true;
    public float minY = 0.5f;
    public float maxY = 1.0f;
    public float minVel = 40;
    public float maxVel = 45;
    public float destroyClouds = 25.0f;
    public float minTimeToRespawn = 1.0f;
    public float maxTimeToRespawn = 6.0f;
    public bool cloudsToLeft = true;
    private List<GameObject> myListClouds = new List<GameObject>();

    void Start () {
        // The offset from the camera is measured once, at Start. Its z is later handed to each
        // cloud's AutoDestroyScreen.
        distance = transform.position - Camera.main.transform.position;
    }

    public void StartClouds() {
        stopClouds = false;
    }
	
    public void StopClouds() {
        stopClouds = true;

        foreach(GameObject g in myListClouds)
        {
            if (g != null)
            {
                LeanTween.alpha(g, 0.0f, 0.7f);
            }
        }

        // The 0.8 s delay lets the 0.7 s fade finish before the clouds are destroyed.
        Invoke("DestroyClouds", 0.8f);
    }

    public void DestroyClouds()
    {
        StopCoroutine("Clouds");
        
        foreach (GameObject g in myListClouds)
        {
            // Clouds already destroyed elsewhere compare equal to null in Unity, so they are
            // skipped.
            if (g != null)
            {
                LeanTween.cancel(g);
                Destroy(g);
            }
        }

        myListClouds = new List<GameObject>();
    }

    private void Update()
    {
        // The clouds flag lets only one Clouds coroutine wait at a time. The coroutine sets it
        // back to true when its wait ends, whether or not the clouds were stopped meanwhile.
        if (clouds && !stopClouds)
        {
            clouds = false;
            float sec = Random.Range(minTimeToRespawn, maxTimeToRespawn);
            StartCoroutine(Clouds(sec));
        }
    }

    private IEnumerator Clouds(float sec)
    {
        yield return new WaitForSeconds(sec);

        // A stop during the wait cancels this spawn, but the flag below is still reset.
        if (!stopClouds) {

            GameObject go = null;

            if (isDay)
            {
                go = LeanTweenController.getInstance().MovingCloudsNormal(cloud1, cloud2, minY, maxY, minVel, maxVel, destroyClouds, distance, cloudsToLeft);
            }
            else
            {
                go = LeanTweenController.getInstance().MovingCloudsNormal(cloud1Night, cloud2Night, minY, maxY, minVel, maxVel, destroyClouds, distance, cloudsToLeft);
            }

            go.AddComponent<AutoDestroyScreen>();
            go.GetComponent<AutoDestroyScreen>().distance = distance.z;

            // Leftward drift gets a limit 0.35 below 0 with destroyLeft set. Rightward drift gets
            // a limit 0.35 above 1 with destroyRight set.
            if (cloudsToLeft)
            {
                go.GetComponent<AutoDestroyScreen>().screenMax = -0.35f;
                go.GetComponent<AutoDestroyScreen>().destroyLeft = true;
            }
            else
            {
                go.GetComponent<AutoDestroyScreen>().screenMax = 1.35f;
                go.GetComponent<AutoDestroyScreen>().destroyRight = true;
            }

            myListClouds.Add(go);

            // Each new cloud's sorting order is lowered by the list's size, so later clouds draw
            // behind earlier ones. The third cloud since the last DestroyClouds gets 3 less than
            // its prefab order.
            go.GetComponent<SpriteRenderer>().sortingOrder -= myListClouds.Count;
        }

        clouds = true;
    }
}
