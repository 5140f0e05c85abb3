/*
 * Runs one function on a background thread and returns its list on the main thread: a coroutine
 * starts the thread, checks a lock-guarded flag once per frame, then calls the callback and
 * destroys its own object, so each instance serves one job.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SimpleThread : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void ExecuteThread(System.Func<List<object>> func, System.Action<List<object>> callback)
    {
        StartCoroutine(LoadData(func,callback));
    }

    IEnumerator LoadData(System.Func<List<object>> func, System.Action<List<object>> callback)
    {
        object lockHandle = new object();
        bool done = false;
        List<object> result = null;
        System.Threading.Thread myThread = new System.Threading.Thread(() =>
        {

            try
            {
                result = func();
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                // The lock publishes result along with done; if func threw, the callback gets
                // null.
                lock (lockHandle)
                {
                    done = true;
                }
            }
        });

        myThread.Start();
        while (true)
        {
            yield return null;
            lock (lockHandle)
            {
                if (done) break;
            }
        }


        callback(result);
        Destroy(gameObject);
    }
}
