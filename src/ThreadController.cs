/*
 * Keeps one persistent controller object and gives each background job its own child object built
 * from the geSimpleThread prefab, which must carry a SimpleThread that runs the job and then
 * removes itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ThreadController : MonoBehaviour
{
    public GameObject geSimpleThread;
    private static ThreadController threadController;
    public static ThreadController getInstance()
    {
        if (threadController == null)
        {
            GameObject go = GameObject.Find("ThreadController");
            if (go == null)
            {
                // With no such object in the scene, the prefab is loaded and renamed so later Find
                // calls locate it instead of creating another.
                go = Instantiate(Resources.Load("Prefabs/General/ThreadController"), Vector3.zero, Quaternion.identity) as GameObject;
                go.name = "ThreadController";
            }
            threadController = go.GetComponent<ThreadController>();
        }
        return threadController;
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void ExecuteThread(Func<List<object>> func, Action<List<object>> callback)
    {
        GameObject go = Instantiate(geSimpleThread, Vector3.zero, Quaternion.identity) as GameObject;
        go.transform.parent = transform;
        go.GetComponent<SimpleThread>().ExecuteThread(func,callback);
    }
}
