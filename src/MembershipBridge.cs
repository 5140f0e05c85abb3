using UnityEngine;

public class MembershipBridge : MonoBehaviour
{

    AndroidJavaClass javaClass;
    AndroidJavaObject activity;

    public static string myStatus;

    void Start()
    {
        javaClass = new AndroidJavaClass("com.pelnelor.npaybridge.UnityBridge");
        // activity is set only here, so getSubStatus must not run before Start.
        activity = javaClass.GetStatic<AndroidJavaObject>("mContext");
        myStatus = null;
    }

    //Obtenemos estatus de suscripción del plugin nativo
    public void getSubStatus()
    {
        // The native status query runs on the Android UI thread.
        activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            // call this on the activity thread
            activity.Call("getSubscriptionStatus");
        }));
    }

    /// <summary>
    /// Validar status de usuario
    /// </summary>
    /// <param name="subStatus"></param>
    public void ValidateAccess(string subStatus)
    {
        // Only "Active" and "Fail" are logged; other values are ignored, and myStatus is never
        // updated here.
        if (subStatus == "Active")
        {
            Debug.Log("Membresía activa");
        }
        if (subStatus == "Fail")
        {
            Debug.Log("Acceso denegado");
        }
    }
}
