using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoadController : MonoBehaviour
{
    private static SceneLoadController sceneLoadController;
    AsyncOperation async;

    public SceneLoadController()
    {

    }

    /// <summary>
    /// Reuses a scene object named GESceneLoadController if one exists, otherwise instantiates the
    /// prefab from Resources; either must carry this component.
    /// </summary>
    public static SceneLoadController getInstance()
    {
        if (sceneLoadController == null)
        {
            GameObject l_GEsceneLoad;
            l_GEsceneLoad = GameObject.Find("GESceneLoadController");
            if (l_GEsceneLoad == null)
            {
                l_GEsceneLoad = Instantiate(Resources.Load("Prefabs/General/GESceneLoadController"), Vector3.zero, Quaternion.identity) as GameObject;
                l_GEsceneLoad.name = "GESceneLoadController";
            }
            sceneLoadController = l_GEsceneLoad.GetComponent<SceneLoadController>();
        }
        return sceneLoadController;
    }

    public void StartLoading(String scene, Boolean autoLoad=true)
    {
        if (SystemConfig.getInstance().ModeDebug)
            Debug.Log("StartLoading " + scene + " " + autoLoad);
        StartCoroutine(load(scene, autoLoad));
    }

    IEnumerator load(String levelName, Boolean autoLoad)
    {
        if (SystemConfig.getInstance().ModeDebug)
            Debug.Log("load " + levelName + " " + autoLoad);
        //The Application loads the Scene in the background at the same time as the current Scene.
        //This is particularly good for creating loading screens. You could also load the Scene by build number.
        async = SceneManager.LoadSceneAsync(levelName);
        //Don't let the Scene activate until you allow it to
        async.allowSceneActivation = false;
        while (!async.isDone)
        {
            // While activation is held back, progress stops at 0.9 and isDone stays false, so the
            // loop must break on progress.
            if (async.progress >= 0.9f)
                break;                
            yield return null;
        }
        // With autoLoad false, the scene waits for ActivateScene, which only works after
        // StartLoading has set async.
        if (autoLoad)
            async.allowSceneActivation = true;
        if (SystemConfig.getInstance().ModeDebug)
            Debug.Log("Loading complete");
    }

    public void ActivateScene()
    {
        async.allowSceneActivation = true;
    }
}
