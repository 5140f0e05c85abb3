using UnityEngine;

/// <summary>
/// A strip of water of Ingles4b: while scroll is on, its texture slides sideways at speed (texture
/// widths per second).
/// </summary>
public class ScrollControllerIngles4b : MonoBehaviour
{
	public float speed;
	public bool scroll;

	void Update()
	{
		if (scroll)
		{
			Material material = GetComponent<Renderer>().material;
			material.mainTextureOffset = new Vector2(material.mainTextureOffset.x + speed * Time.deltaTime, material.mainTextureOffset.y);
		}
	}
}
