/*
 * Runs an on-screen jump button placed near the bottom-left of the view. Each Jumping call pushes
 * the ship with the current force, then adds VariacionFuerza to its y, so repeated calls push
 * harder. SoltarBoton restores the starting force and sprite and stops upward motion.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class JumpControllerMatematicas6 : MonoBehaviour
{

    public GameObject nave;

    public Vector2 jumpForce;
    public Vector2 jumpForceInit;
    public float VariacionFuerza;
	public Sprite spriteOn;
	public Sprite spriteOff;

	void Start()
    {
        float distance = (gameObject.transform.position - Camera.main.transform.position).z;
        // Viewport point (0.06, 0.08) is 6% from the left and 8% from the bottom, at the button's
        // own depth.
        transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.06f, 0.08f, distance));
        // Saves the inspector force as the reset value. With (0,5) and VariacionFuerza 1, jumps
        // push 5, 6, 7 until release.
        jumpForceInit = jumpForce;
    }

    public void SoltarBoton()
    {
		gameObject.GetComponent<SpriteRenderer>().sprite = spriteOn;
		jumpForce = jumpForceInit;
		// Velocity is zeroed only while rising, so release cuts a jump short but leaves a falling
		// ship falling.
		if (nave.GetComponent<Rigidbody2D>().velocity.y > 0)
            nave.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
    }
    public void Jumping()
    {
        if (nave != null)
        {
            nave.GetComponent<NaveControllerMatematicas6>().Jump(jumpForce);
            jumpForce += new Vector2(0, VariacionFuerza);

			gameObject.GetComponent<SpriteRenderer>().sprite = spriteOff;
		}
        else
        {
			gameObject.GetComponent<SpriteRenderer>().sprite = spriteOn;
			jumpForce = jumpForceInit;
        }
    }
    public void HideSpritePC()
    {
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
    }
    public void ShowSprite()
    {
        gameObject.GetComponent<SpriteRenderer>().enabled = true;
    }
}
