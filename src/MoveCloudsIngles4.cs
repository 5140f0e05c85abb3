/*
 * Scrolls the renderer's main texture left by scroolspeed per second of game time, keeping its
 * vertical offset unchanged.
 */
using UnityEngine;

public class MoveCloudsIngles4 : MonoBehaviour
{
    Renderer rendererCustom;
    public float scroolspeed = 0.25F;

    void Start()
    {
        rendererCustom = GetComponent<Renderer>();
    }

    void Update()
    {
        float offset = Time.time * scroolspeed;
        rendererCustom.material.mainTextureOffset = new Vector2(-offset, rendererCustom.material.mainTextureOffset.y);
    }

}
