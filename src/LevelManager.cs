/*
 * Scene switches for UI buttons: Exit loads DemoMembership and Restart loads Level01, both by
 * scene name.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public LevelManager()
    {

    }

    public void Exit()
    {
        Application.LoadLevel("DemoMembership");
    }

    public void Restart()
    {
        Application.LoadLevel("Level01");
    }

}
